// Stand-in for the Unity engine's runtime services: time, input, screen, application, log,
// PlayerPrefs (in memory for the run), immediate-mode GUI buttons and the inspector attributes.
// The host (EngineHost) drives all of them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }

    public static class Time
    {
        internal static float frameDelta;
        internal static float unscaledFrameDelta;
        internal static float gameTime;
        internal static float realTime;
        internal static bool inFixedStep;
        internal const float FixedStep = 0.02f;

        /// <summary>The frame's scaled time, or the fixed step inside FixedUpdate.</summary>
        public static float deltaTime => inFixedStep ? FixedStep : frameDelta;
        public static float unscaledDeltaTime => unscaledFrameDelta;
        public static float time => gameTime;
        public static float unscaledTime => realTime;
        public static float timeScale { get; set; } = 1f;

        internal static void Reset()
        {
            frameDelta = unscaledFrameDelta = gameTime = realTime = 0f;
            inFixedStep = false;
            timeScale = 1f;
        }
    }

    public static class Input
    {
        internal static Vector3 pointer;
        internal static bool buttonDown;
        internal static bool buttonUp;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition => pointer;
        /// <summary>
        /// Only button 0 is ever down or up in this stub; Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && buttonUp;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 in this stub, unlike Unity, which reports the real display or
        /// window size.
        /// </summary>
        internal static int screenWidth = 1920;
        internal static int screenHeight = 1080;

        public static int width => screenWidth;
        public static int height => screenHeight;
    }

    public static class Application
    {
        internal static bool quitRequested;
        internal static readonly List<string> openedUrls = new List<string>();

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Sets a flag that the host reads.</summary>
        public static void Quit() => quitRequested = true;

        /// <summary>Records the address; nothing is opened.</summary>
        public static void OpenURL(string url) => openedUrls.Add(url);
    }

    public static class Debug
    {
        internal static readonly List<string> lines = new List<string>();

        public static void Log(object message) => Write(message?.ToString() ?? "Null");

        public static void LogWarning(object message) => Write("Warning: " + (message?.ToString() ?? "Null"));

        /// <summary>
        /// Draws nothing in this stub; in Unity the ray shows in the editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        internal static void Write(string line)
        {
            lines.Add(line);
            Console.WriteLine(line);
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class GUI
    {
        internal static string clickedLabel;

        /// <summary>True once for the label that the host clicked.</summary>
        public static bool Button(Rect position, string text)
        {
            // The position is ignored and nothing is drawn; unlike Unity, a button is matched by
            // its text alone, so the first button with the clicked label takes the click.
            if (clickedLabel is null || clickedLabel != text) return false;
            clickedLabel = null;
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static int? pending;

        /// <summary>The scene changes at the end of this frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
    }
}

namespace UnityEngine.Analytics
{
    /// <summary>Stand-in for the analytics service: records each event's name.</summary>
    public static class Analytics
    {
        internal static readonly List<string> events = new List<string>();

        public static void CustomEvent(string customEventName) => events.Add(customEventName);
    }
}

namespace UnityEngine.UI
{
    // The game names this namespace but uses none of its types.
    internal static class Namespace
    {
    }
}

namespace UnityEngine.Audio
{
    // The game names this namespace but uses none of its types.
    internal static class Namespace
    {
    }
}
