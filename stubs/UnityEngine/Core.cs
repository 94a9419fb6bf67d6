// Stand-in for the Unity engine (UnityEngine): time, input, logging, application, resources and the
// plain components the game touches (cameras, canvases, sprites, audio). Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Fixed at the frame length and read-only here, whereas Unity lets scripts set
        /// Time.fixedDeltaTime.
        /// </summary>
        public static float fixedDeltaTime { get { return Engine.FrameTime; } }
        public static float fixedTime { get { return time; } }
        /// <summary>
        /// Simulated game time here, while Unity's realtimeSinceStartup follows the wall clock.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(Line(message)); }
        public static void LogError(object message) { Console.WriteLine("Error: " + Line(message)); }
        static string Line(object message) { return (message ?? "Null").ToString().Replace("\r", "").Replace("\n", " "); }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly bool[] down = new bool[3], held = new bool[3], up = new bool[3];

        public static bool multiTouchEnabled { get; set; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }

        /// <summary>Host side: the key reads as pressed during the next frame.</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        /// <summary>Host side: presses (true) or releases (false) a mouse button for the next frame.</summary>
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed) down[button] = true; else up[button] = true;
            held[button] = pressed;
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            Array.Clear(down, 0, 3);
            Array.Clear(up, 0, 3);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Always "1.0" here, while Unity gives the version set in the player settings.
        /// </summary>
        public static string version { get { return "1.0"; } }
        public static int targetFrameRate { get; set; }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        public static string persistentDataPath
        {
            get { return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(dataPath, "persistent"); }
        }

        /// <summary>Raised by Quit; the host ends the program.</summary>
        public static event Action Quitting;
        public static void Quit() { Debug.Log("Application.Quit"); Quitting?.Invoke(); }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable fields here, while Unity's Screen.width and Screen.height are
        /// read-only and report the real display size.
        /// </summary>
        public static int width = 720;
        public static int height = 1280;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        internal static Object Load(string path, Type type)
        {
            string file = FindFile(path);
            if (file == null) return null;
            string ext = Path.GetExtension(file).ToLowerInvariant();
            bool component = typeof(Component).IsAssignableFrom(type);
            string key = file + "|" + File.GetLastWriteTimeUtc(file).Ticks + "|" + (type == typeof(Sprite) ? "sprite" : component ? "GameObject" : "");
            if (!loaded.TryGetValue(key, out Object asset))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                if (ext == ".prefab") asset = Cloner.LoadPrefab(file);
                else if (ext == ".png" && type == typeof(Sprite)) asset = Sprite.Create((Texture2D)Load(path, typeof(Texture2D)), default(Rect), new Vector2(0.5f, 0.5f));
                else if (ext == ".png") asset = Texture2D.FromPng(File.ReadAllBytes(file));
                else if (ext == ".wav") asset = new AudioClip();
                else asset = new TextAsset(File.ReadAllText(file));
                asset.name = name;
                loaded[key] = asset;
            }
            if (component) return (asset as GameObject)?.GetComponent(type);
            // Only the first file with a matching name is tried, so a wrong type gives null even
            // where another file of that name would fit, while Unity filters the candidates by
            // type.
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        static string FindFile(string path)
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(path);
            foreach (string f in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(f) == name) return f;
            return null;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        internal static Texture2D FromPng(byte[] png)
        {
            if (png.Length < 24) return new Texture2D();
            return new Texture2D { width = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19], height = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23] };
        }
    }

    public class Sprite : Object
    {
        public Rect textureRect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot argument is ignored here, while Unity's sprites keep it.
            if (rect.width == 0 && texture != null) rect = new Rect(Vector2.zero, new Vector2(texture.width, texture.height));
            return new Sprite { textureRect = rect, name = texture?.name };
        }
    }

    public class Font : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true here until Stop, while in Unity it turns false when a clip that
        /// does not loop ends.
        /// </summary>
        public void Play() { isPlaying = true; Debug.Log("Play audio " + (clip ? clip.name : "none")); }
        public void Stop() { isPlaying = false; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Rect r = sprite ? sprite.textureRect : default(Rect);
                return new Bounds(transform.position, new Vector3(r.width / 100f * s.x, r.height / 100f * s.y, 0));
            }
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); }
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { Debug.Log("Animator " + this.name + " trigger " + name); }
    }

    public class ParticleSystem : Component
    {
        [Obsolete] public Color startColor { get; set; }
    }

    [Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        bool done;
        public float progress { get; private set; }
        public bool allowSceneActivation { get; set; } = true;
        public virtual bool isDone { get { return done; } }

        /// <summary>One frame to load, then activation as soon as it is allowed.</summary>
        internal void Progress()
        {
            progress = 0.9f;
            if (!allowSceneActivation) return;
            Engine.ActivateScene(this);
            progress = 1f;
            done = true;
        }
    }
}
