// The start: loads scene 0 and plays it from commands read one a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const float frame = 1 / 60f;

    public static void Main()
    {
        Scenes.start();
        Console.WriteLine("Scene 0 loaded. Commands: tap [X Y], wait S, click NAME, type TEXT, press LABEL, pause, resume, scene N, show");
        for (string line; (line = Console.ReadLine()) != null;)
            try { run(line.Trim()); }
            catch (FormatException) { Console.WriteLine("Not a number in: " + line); }
    }

    /// <summary>Runs one command; tap, type, press and click run the next frame with their input.</summary>
    public static void run(string line)
    {
        var words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "": break;
            case "tap":
                var at = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(number).ToArray();
                Host.press(at.Length == 2 ? at[0] : 540, at.Length == 2 ? at[1] : 960);
                Host.runFrame(frame);
                break;
            case "wait":
                for (int i = (int)Math.Round(number(rest) / frame); i > 0; i--) Host.runFrame(frame);
                break;
            case "click":
                Host.runFrame(frame); // a click lands on what the last frame showed: a new scene's buttons have started
                var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == rest);
                if (button != null && button.interactable) button.onClick.Invoke();
                else Console.WriteLine(rest + " is not clickable");
                Host.runFrame(frame);
                break;
            case "type":
                Host.type(rest);
                Host.runFrame(frame);
                break;
            case "press":
                Host.pressGuiButton(rest);
                Host.runFrame(frame);
                break;
            case "pause":
            case "resume":
                Host.sendPause(words[0] == "pause");
                break;
            case "scene":
                SceneManager.LoadScene((int)number(rest));
                Host.runFrame(frame);
                break;
            case "show":
                show();
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
    }

    static float number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    // The screen: the active UI texts, the world texts in the camera's view, and what OnGUI drew.
    static void show()
    {
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>()) Console.WriteLine("  " + text.name + ": " + text.text);
        var camera = Camera.main;
        foreach (var mesh in UnityEngine.Object.FindObjectsOfType<TextMesh>())
            if (camera == null || Math.Abs(mesh.transform.position.y - camera.transform.position.y) <= camera.orthographicSize)
                Console.WriteLine("  " + mesh.name + " at " + mesh.transform.position.y.ToString("0.0", CultureInfo.InvariantCulture) + ": " + mesh.text);
        if (Host.gui.Count > 0) Console.WriteLine("  GUI: " + string.Join(" ", Host.gui));
    }
}
