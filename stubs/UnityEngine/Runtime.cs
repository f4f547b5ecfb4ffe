// Stands in for the Unity engine API (UnityEngine): Time, Input, Application, Screen, Debug and small types.
// A plain stand-in: no rendering, physics or sound output.
using System;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Seconds of the current frame, as given to Engine.Step.</summary>
        public static float deltaTime { get; internal set; }

        public static float fixedDeltaTime { get { return 0.02f; } }

        /// <summary>Game seconds since start (the sum of the steps; Engine.Reset sets it back to 0).</summary>
        public static float time { get { return (float)Engine.Now; } }

        /// <summary>The same game clock (a plain stand-in keeps no wall clock).</summary>
        public static float realtimeSinceStartup { get { return (float)Engine.Now; } }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        /// <summary>True during the Step that follows Engine.PressKey(key).</summary>
        public static bool GetKey(KeyCode key)
        {
            return Engine.HeldKeys.Contains(key);
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        Android = 11
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
    }

    public static class Application
    {
        /// <summary>The name of the last scene loaded.</summary>
        public static string loadedLevelName { get; internal set; } = string.Empty;

        /// <summary>Settable so that a run can choose its language; English by default.</summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        /// <summary>At the end of the current frame: destroys every object not kept by DontDestroyOnLoad and builds the scene.</summary>
        public static void LoadLevel(string name)
        {
            Engine.RequestLoad(name);
        }

        /// <summary>Asks the host to end the loop (Engine.QuitRequested).</summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>The design screen, 800x480 pixels unless the host sets it.</summary>
    public static class Screen
    {
        public static int width { get; set; } = 800;
        public static int height { get; set; } = 480;
        public static int sleepTimeout { get; set; }
    }

    /// <summary>Writes to standard output.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message ?? "Null");
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + (message ?? "Null"));
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + (message ?? "Null"));
        }

        /// <summary>The exception and its stack trace, as a script's uncaught exception is reported.</summary>
        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception.ToString());
        }

        /// <summary>Pauses the editor; a player ignores it.</summary>
        public static void Break()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>The game only imports this namespace.</summary>
    internal static class Namespace
    {
    }
}
