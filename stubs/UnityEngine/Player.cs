/*
 * Stand-in for Unity's player services: time, input, saved preferences, the console, the
 * application and screen, sound (a device: it plays nothing and prints what starts), particle
 * data, gizmos (editor drawing: nothing) and the inspector attributes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// In this stub fixedDeltaTime is fixed at 0.02 and read-only, whereas Unity's defaults to
        /// 0.02 but can be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static bool mouseButtonDown;
        internal static KeyCode heldKey;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only button 0 is ever reported pressed here; Unity reports each mouse button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;

        public static bool GetKey(KeyCode key) => key != KeyCode.None && heldKey == key;
    }

    /// <summary>Keys kept in memory; Save writes them to PLAYERPREFS_PATH, else PlayerPrefs.txt.</summary>
    public static class PlayerPrefs
    {
        public class Data
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static Data data;

        private static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt";

        private static Data Keys => data ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(FilePath)) : new Data();

        internal static void Reload() => data = null;

        public static bool HasKey(string key) => Keys.ints.ContainsKey(key) || Keys.strings.ContainsKey(key);

        public static int GetInt(string key, int defaultValue = 0) => Keys.ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Keys.strings.TryGetValue(key, out string value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Keys.strings.Remove(key);
            Keys.ints[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Keys.ints.Remove(key);
            Keys.strings[key] = value;
        }

        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Keys));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// This stub gives LAN reachability whenever any network interface is up and never reports
        /// the carrier case, which Unity can.
        /// </summary>
        public static NetworkReachability internetReachability =>
            NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        /// <summary>The phone would open its browser: the URL is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine("Opening URL: " + url);

        public static void Quit()
        {
            Console.WriteLine("Application quit");
            EngineHost.quitRequested = true;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is a fixed 800×600 in this stub; Unity reports the real display size.
        /// </summary>
        public static int width => 800;
        public static int height => 600;
        public static int sleepTimeout { get; set; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Once set, isPlaying stays true here, since nothing ends the clip; in Unity it turns
            // false when a non-looping clip finishes.
            isPlaying = clip != null;
            Console.WriteLine("Sound: " + clip?.name + (loop ? " (loop)" : "") + (mute ? " (muted)" : ""));
        }

        public void PlayOneShot(AudioClip oneShot) => Console.WriteLine("Sound: " + oneShot?.name + (mute ? " (muted)" : ""));
    }

    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            public float duration;
        }

        public MainModule main;
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireSphere(Vector3 center, float radius) { }

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}
