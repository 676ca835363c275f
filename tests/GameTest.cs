using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts scene 0 as the example does, from cleared PlayerPrefs in a file of its own, and keeps the log.</summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter log = new StringWriter();
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        Console.SetOut(log);
        Scenes.start();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefsFile);
    }

    protected static void play(params string[] commands)
    {
        foreach (var command in commands) Program.run(command);
    }

    protected static void waitFor(Func<bool> done, float seconds = 40)
    {
        for (float t = 0; !done(); t += 1 / 60f)
        {
            Assert.True(t < seconds, "timed out");
            Host.runFrame(1 / 60f);
        }
    }

    protected static string text(string name) => UnityEngine.Object.FindObjectsOfType<Text>().First(t => t.name == name).text;
    protected static Player player => Player.instance;
    protected static Vector2 velocity => player.GetComponent<Rigidbody2D>().velocity;

    /// <summary>A perfect tap at the top of the bar.</summary>
    protected static void launch() => play("wait 1", "tap");

    /// <summary>Waits for the next tap phase and taps the wings through to the top stage.</summary>
    protected static void boost(int taps = 14)
    {
        waitFor(() => player.tapTap.activeSelf);
        for (int i = 0; i < taps; i++) play("tap");
        waitFor(() => !player.tapTap.activeSelf);
    }
}
