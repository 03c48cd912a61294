// Stand-in for the Unity engine's services: time, screen, application, player prefs, resources,
// audio, the activity indicator and the physics components (their values only: no physics runs).
// What the engine does outside the scripts is printed, a line each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum AndroidActivityIndicatorStyle
    {
        Large = 0
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }

        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Screen
    {
        public static int width => 1280;

        public static int height => 720;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>The scene is replaced at the end of the current frame.</summary>
        public static void LoadLevel(int index) => Engine.pendingLevel = index;

        public static void LoadLevel(string name) => LoadLevel(Engine.IndexOf(name));

        public static void OpenURL(string url) => Console.WriteLine("url: " + url);

        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.quit = true;
        }
    }

    /// <summary>
    /// Kept in a plain text file, a "key=value" line each: PLAYERPREFS_FILE names it, else
    /// playerprefs.txt in the working directory. Read at the first use, written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        private static readonly Dictionary<string, string> values = File.Exists(file)
            ? File.ReadLines(file).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1))
            : new Dictionary<string, string>();

        public static string GetString(string key) => values.TryGetValue(key, out string value) ? value : string.Empty;

        public static void SetString(string key, string value) => values[key] = value;

        public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;

        public static void SetInt(string key, int value) => values[key] = value.ToString();

        public static void DeleteAll() => values.Clear();

        public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
    }

    /// <summary>Finds src/Resources (copied beside the build): a .png gives a Texture2D, a .wav an AudioClip.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".png"))
            {
                return new Texture2D(1, 1) { name = path };
            }

            return File.Exists(file + ".wav") ? new AudioClip { name = path } : null;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
        {
        }

        public static void StartActivityIndicator() => Console.WriteLine("spinner: on");

        public static void StopActivityIndicator() => Console.WriteLine("spinner: off");
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;

        public void Play() => Console.WriteLine("music: play");

        public void Stop() => Console.WriteLine("music: stop");

        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Rigidbody : Component
    {
        public Vector3 centerOfMass;

        public Vector3 velocity;

        public float drag;
    }

    public class Collider : Component
    {
    }

    public class WheelCollider : Collider
    {
        public float rpm;

        public float motorTorque;

        public float brakeTorque;

        public float steerAngle;
    }

    public class Collision
    {
        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
    }
}
