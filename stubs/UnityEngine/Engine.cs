// Stand-in for the Unity 4 engine: the static services that src/ calls, fed by the host's frames.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public enum KeyCode { W, A, S, D, LeftShift, RightShift, UpArrow, DownArrow, LeftArrow, RightArrow, Escape }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    /// <summary>The stand-in runs 60 frames a second.</summary>
    public static class Time {
        public static float timeScale { get; set; } = 1;
        /// <summary>
        /// Fixed at a sixtieth of a second times timeScale, where Unity measures the real frame
        /// time.
        /// </summary>
        public static float deltaTime { get { return timeScale / 60; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get; internal set; }
    }

    /// <summary>What the host gives each frame: keys held, a click in GUI pixels and mouse movement.</summary>
    public static class Input {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        internal static Vector2? click;
        static Vector2 movement;

        internal static void Next(IEnumerable<KeyCode> keys, Vector2? frameClick, Vector2 mouse) {
            before = held;
            held = new HashSet<KeyCode>(keys);
            click = frameClick;
            movement = mouse;
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }
        public static bool anyKeyDown { get { return click != null || held.Any(key => !before.Contains(key)); } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && click != null; }
        public static float GetAxis(string axisName) {
            // Any other axis name gives 0 here, while Unity throws for an axis that is not set up.
            return axisName == "Mouse X" ? movement.x : axisName == "Mouse Y" ? movement.y : 0;
        }
    }

    public static class Screen {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        static bool locked;

        /// <summary>The host shows the cursor's lock when it changes.</summary>
        public static bool lockCursor {
            get { return locked; }
            set {
                if (value != locked)
                    Host.Print(value ? "cursor: locked" : "cursor: released");
                locked = value;
            }
        }
    }

    public static class Application {
        public static int loadedLevel { get; internal set; }

        /// <summary>The level loads at the end of the frame.</summary>
        public static void LoadLevel(int index) {
            if (index < 0 || index >= Host.levels.Count)
                Debug.LogError("Level " + index + " is not in the build");
            else
                Host.pendingLoad = index;
        }

        public static void LoadLevel(string name) {
            int index = Host.levels.FindIndex(level => level.name == name);
            if (index < 0)
                Debug.LogError("Level '" + name + "' is not in the build");
            else
                LoadLevel(index);
        }

        public static void Quit() { Host.quitAsked = true; }
        public static void CancelQuit() { Host.quitCancelled = true; }
    }

    public static class Debug {
        public static void Log(object message) { Host.Print("log: " + message); }
        public static void LogError(object message) { Host.Print("error: " + message); }
    }

    public static class Physics {
        // There is no level geometry, so a ray hits nothing.
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return false; }
    }

    /// <summary>Collects what OnGUI draws in a frame; a button is clicked by the frame's click.</summary>
    public static class GUI {
        internal static readonly List<(string name, Rect rect)> drawn = new List<(string, Rect)>();

        public static void DrawTexture(Rect position, Texture2D image) { drawn.Add((image.name, position)); }
        public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode) { DrawTexture(position, image); }
        /// <summary>
        /// Scale mode, alpha blending and aspect are ignored here; Unity fits and blends the image
        /// by them.
        /// </summary>
        public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) {
            DrawTexture(position, image);
        }

        /// <summary>
        /// Text and style are ignored here: the entry is named by the rectangle, and the frame's
        /// click alone decides the result.
        /// </summary>
        public static bool Button(Rect position, string text, GUIStyle style) {
            drawn.Add((position.ToString(), position));
            return Input.click is Vector2 at && position.Contains(at);
        }
    }

    public static class GL {
        internal static bool revertBackfacing;
        public static void SetRevertBackfacing(bool revertBackFaces) { revertBackfacing = revertBackFaces; }
    }
}
