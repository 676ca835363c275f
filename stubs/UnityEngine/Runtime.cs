// Stand-in for Unity's runtime services (Time, Input, Application, Debug, PlayerPrefs, Camera,
// SceneManager) and for the parts that only render or play sound, kept plain. Not Unity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's runtime services with plain static fields that the host sets, a file-backed
    /// PlayerPrefs and play flags for sound and particles.
    /// </summary>
    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime;
        public static float timeScale = 1, fixedDeltaTime = 0.02f;
    }

    public static class Input
    {
        internal static bool pressed;
        public static Vector3 mousePosition;
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Kept in memory; Save writes a plain text file, PLAYERPREFS_FILE or playerprefs.txt in the
    // working directory. A change of that path reads the other file.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;
        static string path => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        static Dictionary<string, string> data
        {
            get
            {
                if (path != loadedFrom)
                {
                    loadedFrom = path;
                    values = File.Exists(path)
                        ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => data.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0)
            => data.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
        public static void SetInt(string key, int value) => data[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => data[key] = value.ToString("R", CultureInfo.InvariantCulture);
        public static void Save() => File.WriteAllLines(path, data.Select(p => p.Key + "=" + p.Value));
        public static void DeleteAll() => data.Clear();
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// This returns the first active camera of any tag, unlike Unity, where Camera.main looks
        /// for the MainCamera tag.
        /// </summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault();
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class SpriteRenderer : Component { public Sprite sprite; }
    public class TextMesh : Component { public string text = ""; }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true after Play, unlike Unity, where it turns false when a non-looping
        /// clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loaded at the end of the frame by the player loop (Host).
        public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;
    }
}
