// Stand-ins for the analytics plug-in and the ad plug-ins: each call writes out what was asked
// and shows nothing.
public class GoogleAnalytics
{
    public static readonly GoogleAnalytics instance = new GoogleAnalytics();
    public void LogScreen(string name) => Console.WriteLine("Analytics screen: " + name);
}

public static class AdmobScript
{
    public static void Hidee() => Console.WriteLine("Ad: Hidee");
}

public static class AddsCalling
{
    public static void SmartBanner() => Console.WriteLine("Ad: SmartBanner");
    public static void GameOver() => Console.WriteLine("Ad: GameOver");
    public static void PauseAds() => Console.WriteLine("Ad: PauseAds");
    public static void LevelSelected() => Console.WriteLine("Ad: LevelSelected");
    public static void PlayPress() => Console.WriteLine("Ad: PlayPress");
    public static void SplasAds() => Console.WriteLine("Ad: SplasAds");
}

public static class UnityAdsHelper
{
    public static void ShowAd() => Console.WriteLine("Ad: ShowAd");
}
