// Stand-in for Unity's engine services and components that the game's scripts call: Time, Input,
// Screen, Cursor, Camera, Application, Resources, Debug, assets, renderers, colliders, physics,
// audio, animation, GUI and inspector attributes. State only: nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Input
    {
        internal static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>(), held = new HashSet<string>();
        internal static float wheel;
        public static Vector3 mousePosition;
        internal static void fClear() { down.Clear(); up.Clear(); wheel = 0; }
        public static bool anyKeyDown { get { return down.Count > 0; } }
        /// <summary>
        /// Any string is accepted as a key name here, while Unity throws for a key name it does not
        /// know.
        /// </summary>
        public static bool GetKeyDown(string key) { return down.Contains(key); }
        public static bool GetMouseButtonDown(int b) { return down.Contains("mouse" + b); }
        public static bool GetMouseButtonUp(int b) { return up.Contains("mouse" + b); }
        public static bool GetMouseButton(int b) { return held.Contains("mouse" + b); }
        /// <summary>
        /// Any axis other than the scroll wheel reads 0 here. Unity reads the axis as it is set up
        /// in the input settings, and throws for a name that is not set up.
        /// </summary>
        public static float GetAxis(string axis) { return axis == "Mouse ScrollWheel" ? wheel : 0f; }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static bool fullScreen;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum CursorMode { Auto }
    public static class Cursor
    {
        public static bool visible = true;
        public static Texture2D texture;
        public static void SetCursor(Texture2D t, Vector2 hotspot, CursorMode mode) { texture = t; }
    }

    public class Camera : Behaviour
    {
        internal static Camera mainCamera;
        public float orthographicSize = 5f;
        public static Camera main
        {
            get
            {
                if (mainCamera != null && mainCamera.go.live) return mainCamera;
                foreach (GameObject g in Host.fObjects())
                    if (g.live && g.tag == "MainCamera" && g.GetComponent<Camera>() != null) return mainCamera = g.GetComponent<Camera>();
                return null;
            }
        }
        /// <summary> Orthographic: screen pixels to world units around the camera's position </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // This always maps as for an orthographic camera and ignores the camera's rotation,
            // while Unity uses the camera's projection and its full transform.
            float unit = 2f * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, p.z + c.z);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        /// <summary>
        /// The direction is kept as given, while Unity's Ray normalizes it. So distances and
        /// maxDistance here count in lengths of the given direction.
        /// </summary>
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }
    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        /// <summary> Tests 3D colliders only, as Unity does: the nearest box the ray enters </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            // Only the collider of the hit is set, and each collider counts as its world-aligned
            // box. Unity also fills in point, normal and distance, and tests the collider's own
            // shape. Unity also does not report a collider the ray starts inside, which here is
            // hit at distance 0.
            hit = new RaycastHit();
            float best = maxDistance;
            foreach (GameObject g in Host.fObjects())
                if (g.live)
                    foreach (Collider c in g.GetComponents<Collider>())
                    {
                        float d;
                        if (c.enabled && fEnters(ray, c.bounds, out d) && d <= best) { best = d; hit.collider = c; }
                    }
            return hit.collider != null;
        }
        static bool fEnters(Ray r, Bounds b, out float near)
        {
            near = 0f;
            float far = float.PositiveInfinity;
            float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
            float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
                float a = (lo[i] - o[i]) / d[i], c = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(a, c));
                far = Math.Min(far, Math.Max(a, c));
            }
            return near <= far;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static string dataPath { get; internal set; }
        public static string productName = "Solitaire";
        public static bool isQuitting;
        internal static void fRaise(string condition, string stack, LogType type)
        {
            if (logMessageReceived != null) logMessageReceived(condition, stack, type);
        }
        public static void Quit()
        {
            // Every script gets OnApplicationQuit at once and the program keeps running, while
            // Unity's player quits.
            isQuitting = true;
            foreach (GameObject g in Host.fObjects())
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour) Host.fCall(c, "OnApplicationQuit", null);
        }
    }

    public static class Debug
    {
        internal static void fLog(string message, string stack, LogType type) { Application.fRaise(message, stack ?? Environment.StackTrace, type); }
        public static void Log(object message) { fLog(message + "", null, LogType.Log); }
        public static void LogWarning(object message) { fLog(message + "", null, LogType.Warning); }
        public static void LogError(object message) { fLog(message + "", null, LogType.Error); }
        public static void LogException(Exception e) { fLog(e.Message, e.StackTrace, LogType.Exception); }
    }

    public static class Resources
    {
        internal static string folder = "Resources";
        /// <summary> A TextAsset from .xml or .txt, a Texture2D from .png; null when missing </summary>
        public static Object Load(string path)
        {
            // Only .xml or .txt text and .png files are found here, while Unity loads any asset
            // type kept under a Resources folder.
            string f = Path.Combine(folder, path);
            foreach (string ext in new[] { ".xml", ".txt" })
                if (File.Exists(f + ext)) return new TextAsset(File.ReadAllText(f + ext)) { name = Path.GetFileName(path) };
            if (File.Exists(f + ".png")) return Texture2D.fFromFile(f + ".png");
            return null;
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Texture : Object
    {
        public int width, height;
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary> Reads a PNG's size from its header </summary>
        internal static Texture2D fFromFile(string file)
        {
            byte[] b = File.ReadAllBytes(file);
            int w = b.Length > 24 ? b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19] : 0;
            int h = b.Length > 24 ? b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23] : 0;
            return new Texture2D(w, h) { name = Path.GetFileNameWithoutExtension(file) };
        }
    }
    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name };
        }
    }
    /// <summary> Loads a local file, done from the next frame on: a PNG becomes its texture </summary>
    public class WWW : IDisposable
    {
        public string url, error;
        int frame = Host.frame;
        Texture2D loaded;
        public bool isDone { get { return Host.frame > frame; } }
        /// <summary> Before the load is done, an empty placeholder </summary>
        public Texture2D texture { get { return isDone ? loaded : new Texture2D(8, 8); } }
        public WWW(string url)
        {
            this.url = url;
            string file = url.StartsWith("file://") ? url.Substring(7).TrimStart('/') : url;
            if (!Path.IsPathRooted(file) && url.StartsWith("file://")) file = "/" + file;
            if (File.Exists(file)) loaded = Texture2D.fFromFile(file); else error = "not found";
        }
        public void Dispose() { }
    }
    public class AudioClip : Object
    {
        public float length = 1f;
    }
    public class Font : Object { public Material material = new Material(); }
    public class Material : Object { }
    public class RuntimeAnimatorController : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public Material material, sharedMaterial;
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class MeshRenderer : Renderer { }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
        public int fontSize;
        public TextAnchor anchor;
        public Font font;
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Vector3 center, size = Vector3.one;
        /// <summary> The world box of the local box, turned and scaled with its transform </summary>
        public Bounds bounds { get { return Collider2D.fBox(transform, center - size * 0.5f, center + size * 0.5f); } }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Bounds fLocal() { return new Bounds(); }
        public Bounds bounds { get { Bounds l = fLocal(); return fBox(transform, l.min, l.max); } }
        internal static Bounds fBox(Transform t, Vector3 min, Vector3 max)
        {
            Bounds b = new Bounds { min = t.TransformPoint(min), max = t.TransformPoint(min) };
            for (int i = 1; i < 8; i++)
                b.fEncapsulate(t.TransformPoint(new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z)));
            return b;
        }
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Bounds fLocal()
        {
            Vector3 o = offset, h = new Vector3(size.x / 2f, size.y / 2f, 0f);
            return new Bounds { min = o - h, max = o + h };
        }
    }
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];
        internal override Bounds fLocal()
        {
            if (points.Length == 0) return new Bounds();
            Bounds b = new Bounds { min = points[0] + offset, max = points[0] + offset };
            foreach (Vector2 p in points) b.fEncapsulate(p + offset);
            return b;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Nothing is heard, and isPlaying stays true until Stop. In Unity it turns false when a
        /// clip that does not loop comes to its end.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary> The state last asked to play </summary>
        public string state;
        public float speed = 1f;
        public void Play(string name) { state = name; }
    }

    public static class GUI
    {
        /// <summary> What OnGUI asked to draw this frame, as text </summary>
        public static List<string> labels = new List<string>();
        public static void Label(Rect position, string text) { labels.Add(text); }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public Type type; public RequireComponent(Type t) { type = t; } }
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; }
}
