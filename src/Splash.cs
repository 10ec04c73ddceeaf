using UnityEngine;
using UnityEngine.SceneManagement;

/* used to Load the Main menu after the game is loaded 
 * Logo Disply Sreen*/
public class Splash : MonoBehaviour {
    public float timeToLoad;
    public string sceneName;
	// Use this for initialization
	void Start ()
    {
        Time.timeScale = 1;
        AddsCalling.SplasAds();
        // The screen stays awake for the rest of the session, since no scene shown here resets it.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.orientation = ScreenOrientation.AutoRotation;
        // The menu loads after a fixed two seconds.
        Invoke("LoadLevel", 2f);
    }

    void LoadLevel()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
