using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the program as a player does: the start's own loop fed with typed commands.
static class Play
{
    internal static readonly string[] ToVehicles = { "wait 2.1", "click MainMenu playButtonClick", "wait 1.1" };

    // From vehicle selection to a race whose cars have just been given control.
    internal static string[] ToRace(int level) => new[] { "click VehicleSelection NextButton", "click LevelSelection ButtonClick " + level,
        "wait 4.1", "click GameManager ReadyButton", "wait 5" };

    // A new run of the program: PlayerPrefs and time as at launch, then the commands from the splash.
    internal static string New(params string[] commands)
    {
        PlayerPrefs.values.Clear();
        Time.timeScale = AudioListener.volume = 1;
        Application.quit = false;
        Console.SetIn(new StringReader(string.Join("\n", commands)));
        return Capture(Program.Main);
    }

    // More commands in the same run.
    internal static string Run(params string[] commands) => Capture(() => Array.ForEach(commands, Program.Command));

    static string Capture(Action action)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        action();
        return output.ToString();
    }

    internal static string Scene => SceneManager.GetActiveScene().name;

    internal static bool Shown(string name) => SceneManager.Active().Any(o => o.name == name);

    internal static string Text(string name) => SceneManager.Active().First(o => o.name == name).GetComponent<Text>().text;

    internal static T Find<T>() where T : class => SceneManager.Active().Select(o => o.GetComponent<T>()).First(c => c != null);
}
