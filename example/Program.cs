// The start: the host's part of the engine. It holds the game's four scenes, loads Splash and runs
// frames while it reads typed commands, one a line (see README.md).
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static Program() => Scenes.Add();

    public static void Main()
    {
        // Only marks Splash to load; the scene is built by the first Frame, which a wait or load
        // command runs.
        SceneManager.LoadScene("Splash");
        string line;
        // Quit is checked before each read, so lines after a quitting command are never run; end
        // of input also stops the loop.
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            try { Command(line); }
            catch (Exception e) { Console.WriteLine("Bad command: " + e.Message); }
        }
    }

    internal static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "wait":
                // Seconds become whole frames at 60 a second, so wait 2.1 runs 126 frames,
                // stopping early if the program quits.
                for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60); i > 0 && !Application.quit; i--)
                    SceneManager.Frame();
                break;
            case "click":
                // The method goes to the first enabled behaviour of an active object whose class
                // name matches, with the remaining words as int arguments; no frame runs for a
                // click.
                var target = SceneManager.Active().SelectMany(o => o.components.OfType<MonoBehaviour>())
                    .FirstOrDefault(b => b.enabled && b.GetType().Name == words[1]);
                if (target == null) Console.WriteLine("No active " + words[1]);
                else target.Send(words[2], words.Skip(3).Select(w => (object)int.Parse(w)).ToArray());
                break;
            case "key":
                // Frame clears the key at its end, so the key is down only during the next frame
                // that a wait or load runs.
                Input.down = Enum.Parse<KeyCode>(words[1]);
                break;
            case "load":
                SceneManager.LoadScene(words[1]);
                // One frame builds the scene and runs its first Start and Update.
                SceneManager.Frame();
                break;
            case "show":
                Show();
                break;
        }
    }

    static void Show()
    {
        Console.WriteLine("Scene " + SceneManager.GetActiveScene().name);
        foreach (var o in SceneManager.Active())
        {
            var indent = "";
            // Two spaces per level, counting the object itself, so a root gets two.
            for (var t = o.transform; t != null; t = t.parent) indent += "  ";
            var text = o.GetComponent<Text>();
            var button = o.GetComponent<Button>();
            var slider = o.GetComponent<Slider>();
            var texture = o.GetComponent<MeshRenderer>()?.material.textures.GetValueOrDefault("_MainTex");
            Console.WriteLine(indent + o.name + (text != null ? $" \"{text.text}\"" : "")
                + (button != null ? " interactable=" + button.interactable : "")
                + (slider != null ? $" value={slider.value:0.000}" : "") + (texture != null ? " _MainTex=" + texture.name : ""));
        }
    }
}
