// Stand-in for the Unity player loop: not a Unity API but the host-facing part of the stand-in.
// The host registers the code that builds each scene, loads one, and runs frames; it can also
// press keys, move and press the mouse, and send mouse or pointer messages to an object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal class Timer { public string method; public float due, repeat; }
        class Async { public string scene; public AsyncOperation op; }

        static List<GameObject> objects = new List<GameObject>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static List<Async> loads = new List<Async>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static HashSet<string> touching = new HashSet<string>();
        static string building, pending;
        static float fixedTime;
        internal static bool buildingPrefab;
        internal static string active = "";
        internal static int frame;
        /// <summary> Exceptions the scripts threw inside messages, as Unity logs and survives them </summary>
        public static List<Exception> errors = new List<Exception>();

        /// <summary> Clears every object, scene and timer, for a fresh start </summary>
        public static void fReset()
        {
            objects.Clear(); scenes.Clear(); doomed.Clear(); loads.Clear(); touching.Clear(); errors.Clear();
            building = pending = null; active = ""; frame = 0; fixedTime = 0;
            Time.time = 0; Application.isQuitting = false; Input.fClear(); Input.held.Clear(); SceneManager.sceneLoadedHandlers = null;
            Camera.mainCamera = null;
        }
        public static void fSetPaths(string dataPath, string resourcesPath)
        {
            Application.dataPath = dataPath;
            Resources.folder = resourcesPath;
        }
        public static void fRegisterScene(string name, Action build) { scenes[name] = build; }
        public static bool fHasScene(string name) { return scenes.ContainsKey(name); }
        /// <summary> Builds a prefab: objects made inside belong to no scene and get no messages </summary>
        public static GameObject fPrefab(Func<GameObject> build)
        {
            buildingPrefab = true;
            try { return build(); } finally { buildingPrefab = false; }
        }

        /// <summary> Runs frames of the given length until the time has passed </summary>
        public static void fRun(float seconds, float dt = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) fFrame(dt);
        }
        /// <summary> Runs frames until the condition holds; false when it never did in time </summary>
        public static bool fRunUntil(Func<bool> done, float seconds = 30f, float dt = 1f / 60f)
        {
            for (float t = 0; t < seconds; t += dt)
            {
                if (done()) return true;
                fFrame(dt);
            }
            return done();
        }

        public static void fFrame(float dt = 1f / 60f)
        {
            frame++;
            Time.time += dt;
            Time.deltaTime = dt;
            fStarts();
            while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                fEach("FixedUpdate");
                fTriggers();
                Time.deltaTime = dt;
            }
            fStarts();
            fEach("Update");
            foreach (MonoBehaviour b in fBehaviours(false)) fTimers(b);
            foreach (MonoBehaviour b in fBehaviours(true))
                foreach (Coroutine c in b.routines.ToArray()) if (!b.destroyed && b.go.live) c.fStep();
            foreach (MonoBehaviour b in fBehaviours(false)) b.routines.RemoveAll(c => c.done);
            fEach("LateUpdate");
            fEach("OnGUI");
            fEndOfFrame();
            Input.fClear();
        }

        // ---- keys, mouse and messages the host sends ----
        public static void fPressKey(string key) { Input.down.Add(key); }
        public static void fMouse(Vector3 position) { Input.mousePosition = position; }
        public static void fMouseButton(int button, bool down)
        {
            if (down) { Input.down.Add("mouse" + button); Input.held.Add("mouse" + button); }
            else { Input.up.Add("mouse" + button); Input.held.Remove("mouse" + button); }
        }
        public static void fScroll(float wheel) { Input.wheel = wheel; }
        /// <summary> Sends a message (OnMouseDown, OnPointerEnter, ...) to every script on an active object </summary>
        public static bool fMessage(GameObject go, string method, object arg = null)
        {
            return go.activeInHierarchy && fSend(go, method, arg);
        }

        // ---- objects ----
        internal static void fRegister(GameObject go) { if (!go.prefab) objects.Add(go); }
        internal static IEnumerable<GameObject> fObjects() { return objects.Where(g => !g.destroyed); }
        internal static string fSceneOfNewObjects() { return building ?? active; }
        internal static bool fDeferred(GameObject go) { return building != null && go.transform.root.gameObject.scene == building; }

        static IEnumerable<MonoBehaviour> fBehaviours(bool liveOnly)
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && (!liveOnly || g.live))
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour && !c.destroyed) yield return (MonoBehaviour)c;
        }
        static void fEach(string message)
        {
            foreach (MonoBehaviour b in fBehaviours(true))
                if (b.started && b.enabled && b.go.live && !b.destroyed) fMessage(b, message);
        }
        static void fStarts()
        {
            foreach (MonoBehaviour b in fBehaviours(true))
                if (!b.started && b.awoken && b.enabled && b.go.live)
                {
                    b.started = true;
                    object r = fMessage(b, "Start");
                    if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
                }
        }
        static void fTimers(MonoBehaviour b)
        {
            foreach (Timer t in b.timers.Where(t => t.due <= Time.time + 1e-5f).OrderBy(t => t.due).ToArray())
            {
                if (b.destroyed || !b.timers.Contains(t)) continue;
                if (t.repeat > 0) t.due += t.repeat; else b.timers.Remove(t);
                fCall(b, t.method, null);
            }
        }

        /// <summary> Awake, then OnEnable, as an object comes alive </summary>
        internal static void fWake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                fMessage(b, "Awake");
            }
            if (b.enabled && b.go.live && !b.destroyed) fMessage(b, "OnEnable");
        }
        internal static void fActivation(GameObject go, bool on)
        {
            if (fDeferred(go)) return;
            foreach (Component c in go.components.ToArray())
            {
                if (on) fWake(c);
                else if (c is Behaviour && ((Behaviour)c).awoken)
                {
                    if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
                    if (((Behaviour)c).enabled) fMessage((Behaviour)c, "OnDisable");
                }
            }
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject.activeSelf) fActivation(t.gameObject, on);
        }

        // ---- destruction ----
        internal static void fDestroyLater(Object o, float time) { doomed.Add(new KeyValuePair<Object, float>(o, Time.time + time)); }
        static void fEndOfFrame()
        {
            List<KeyValuePair<Object, float>> due = doomed.Where(d => d.Value <= Time.time + 1e-5f).ToList();
            doomed.RemoveAll(d => due.Contains(d));
            foreach (KeyValuePair<Object, float> d in due) fDestroyNow(d.Key);
            foreach (Async a in loads.ToArray())
            {
                a.op.progress = Math.Min(0.9f, a.op.progress + 0.3f);
                if (a.op.progress >= 0.9f && a.op.allowSceneActivation)
                {
                    loads.Remove(a);
                    fLoad(a.scene);
                    a.op.progress = 1f;
                    a.op.isDone = true;
                }
            }
            if (pending != null)
            {
                string s = pending;
                pending = null;
                fLoad(s);
            }
        }
        internal static void fDestroyNow(Object o)
        {
            if (o == null) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = (Component)o;
                if (c is Behaviour && ((Behaviour)c).awoken && c.go.live)
                {
                    if (((Behaviour)c).enabled) fMessage((Behaviour)c, "OnDisable");
                    fMessage((Behaviour)c, "OnDestroy");
                }
                c.destroyed = true;
                c.go.components.Remove(c);
                return;
            }
            if (go.live && !go.prefab) fActivation(go, false);
            fDestroyTree(go);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }
        static void fDestroyTree(GameObject go)
        {
            foreach (Transform t in go.transform.children.ToArray()) fDestroyTree(t.gameObject);
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour && ((Behaviour)c).awoken) fMessage((Behaviour)c, "OnDestroy");
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        // ---- scenes ----
        internal static void fLoadScene(string name)
        {
            if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            pending = name;
        }
        internal static AsyncOperation fLoadSceneAsync(string name)
        {
            if (name == null || !scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return null; }
            AsyncOperation op = new AsyncOperation();
            loads.Add(new Async { scene = name, op = op });
            return op;
        }
        static void fLoad(string name)
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parent == null && g.scene == active && g.scene != null) fDestroyNow(g);
            active = name;
            building = name;
            try { scenes[name](); }
            finally { building = null; }
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.scene == name && g.transform.parent == null && g.live) fActivation(g, true);
            SceneManager.fRaiseLoaded(name);
        }

        // ---- 2D triggers ----
        static void fTriggers()
        {
            List<Collider2D> all = new List<Collider2D>();
            foreach (GameObject g in objects.ToArray())
                if (g.live) foreach (Component c in g.components) if (c is Collider2D && ((Collider2D)c).enabled) all.Add((Collider2D)c);
            Bounds[] box = all.Select(c => c.bounds).ToArray();   // one world box a collider a step
            HashSet<string> now = new HashSet<string>();
            List<KeyValuePair<Collider2D, Collider2D>> stay = new List<KeyValuePair<Collider2D, Collider2D>>(), enter = new List<KeyValuePair<Collider2D, Collider2D>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    // Here a pair meets when either side is a trigger and their world boxes
                    // overlap, with no Rigidbody2D needed. Unity needs a Rigidbody2D on one side
                    // of the pair and tests each collider's own shape.
                    if (!(a.isTrigger || b.isTrigger) || a.go == b.go || !box[i].fOverlaps2D(box[j])) continue;
                    string key = fKey(a) + "|" + fKey(b);
                    now.Add(key);
                    (touching.Contains(key) ? stay : enter).Add(new KeyValuePair<Collider2D, Collider2D>(a, b));
                }
            // No OnTriggerExit2D is ever sent when a pair stops touching, unlike Unity.
            touching = now;
            foreach (KeyValuePair<Collider2D, Collider2D> p in enter) { fTrigger(p.Key, p.Value, "OnTriggerEnter2D"); fTrigger(p.Value, p.Key, "OnTriggerEnter2D"); }
            foreach (KeyValuePair<Collider2D, Collider2D> p in stay) { fTrigger(p.Key, p.Value, "OnTriggerStay2D"); fTrigger(p.Value, p.Key, "OnTriggerStay2D"); }
        }
        static string fKey(Collider2D c) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(c).ToString(); }
        static void fTrigger(Collider2D self, Collider2D other, string message)
        {
            if (self.go.live && other.go.live) fSend(self.go, message, other);
        }

        // ---- reflection ----
        static MethodInfo fFind(Type t, string name)
        {
            string key = t.FullName + ":" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type k = t; k != null && m == null; k = k.BaseType)
                m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[key] = m;
        }
        internal static object fMessage(Behaviour b, string name) { return fCall(b, name, null); }
        internal static object fCall(Component c, string name, object arg)
        {
            MethodInfo m = fFind(c.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg }); }
            catch (TargetInvocationException e) { fError(e.InnerException); return null; }
        }
        internal static bool fSend(GameObject go, string name, object arg)
        {
            bool found = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && fFind(c.GetType(), name) != null)
                {
                    found = true;
                    object r = fCall(c, name, arg);
                    if (r is IEnumerator && !c.destroyed) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
                }
            return found;
        }
        internal static void fError(Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine(e);
            Debug.fLog(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception);
        }

        // ---- Instantiate ----
        internal static GameObject fClone(GameObject source, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = fCloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (Object o in map.Values.ToArray())
                if (o is Component) fFixFields(o, o.GetType(), map);
            clone.transform.fAttach(parent);
            if (clone.live) fActivation(clone, true);
            return clone;
        }
        static GameObject fCloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = (GameObject)source.fShallowCopy();
            map[source] = go;
            go.prefab = false;
            go.scene = active;
            go.components = new List<Component>();
            foreach (Component c in source.components)
            {
                Component k = (Component)c.fShallowCopy();
                k.go = go;
                map[c] = k;
                go.components.Add(k);
                if (k is Behaviour) { ((Behaviour)k).awoken = false; ((Behaviour)k).started = false; }
                if (k is MonoBehaviour) { ((MonoBehaviour)k).timers = new List<Timer>(); ((MonoBehaviour)k).routines = new List<Coroutine>(); }
            }
            Transform t = go.transform;
            t.children = new List<Transform>();
            t.fAttach(null);
            objects.Add(go);
            foreach (Transform child in source.transform.children)
            {
                GameObject c = fCloneTree(child.gameObject, map);
                c.transform.fAttach(t);
            }
            return go;
        }
        static void fFixFields(object target, Type type, Dictionary<Object, Object> map)
        {
            for (Type k = type; k != null && k != typeof(Component) && k != typeof(object); k = k.BaseType)
                foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType.IsPrimitive || f.FieldType == typeof(string) || f.Name == "children" || f.Name == "timers" || f.Name == "routines") continue;
                    object v = f.GetValue(target);
                    object n = fCopy(v, map);
                    if (!ReferenceEquals(v, n)) f.SetValue(target, n);
                }
        }
        static object fCopy(object v, Dictionary<Object, Object> map)
        {
            if (v == null || v is string) return v;
            Object o = v as Object;
            if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : v; }
            Array a = v as Array;
            if (a != null)
            {
                Array c = (Array)a.Clone();
                if (a.Rank == 1 && !a.GetType().GetElementType().IsPrimitive)
                    for (int i = 0; i < c.Length; i++) c.SetValue(fCopy(c.GetValue(i), map), i);
                return c;
            }
            Type t = v.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) l.Add(fCopy(e, map));
                return l;
            }
            if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !(v is Delegate))
            {
                object c = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
                fFixFields(c, t, map);
                return c;
            }
            return v;
        }
    }

    public sealed class Coroutine
    {
        Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        bool fresh = true;
        int frame;
        float until;
        MonoBehaviour owner;
        internal bool done;

        internal Coroutine(IEnumerator routine, MonoBehaviour owner) { stack.Push(routine); this.owner = owner; }

        bool fReady()
        {
            if (fresh) return true;
            if (wait is WaitForSeconds) return Time.time + 1e-5f >= until;
            if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
            if (wait is WWW) return ((WWW)wait).isDone;
            if (wait is Coroutine) return ((Coroutine)wait).done;
            // WaitForEndOfFrame, null and any other yielded value all resume on the next frame
            // here. Unity resumes a WaitForEndOfFrame at the end of the same frame.
            return Host.frame > frame;
        }
        internal void fStep()
        {
            while (!done && fReady())
            {
                fresh = false;
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Host.fError(e); done = true; return; }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    else fresh = true;
                    continue;
                }
                wait = top.Current;
                frame = Host.frame;
                if (wait is IEnumerator) { stack.Push((IEnumerator)wait); fresh = true; }
                if (wait is WaitForSeconds) until = Time.time + ((WaitForSeconds)wait).seconds;
            }
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public struct Scene
    {
        /// <summary>
        /// Only the name is kept, while Unity's Scene also carries buildIndex, isLoaded and its
        /// root objects.
        /// </summary>
        public string name { get; internal set; }
    }
    public static class SceneManager
    {
        internal static Action<Scene, LoadSceneMode> sceneLoadedHandlers;
        public static event Action<Scene, LoadSceneMode> sceneLoaded
        {
            add { sceneLoadedHandlers += value; }
            remove { sceneLoadedHandlers -= value; }
        }
        internal static void fRaiseLoaded(string name)
        {
            // Handlers always get Single as the mode, whatever mode the load asked for.
            if (sceneLoadedHandlers != null) sceneLoadedHandlers(new Scene { name = name }, LoadSceneMode.Single);
        }
        public static Scene GetActiveScene() { return new Scene { name = Host.active }; }
        public static void LoadScene(string name) { Host.fLoadScene(name); }
        /// <summary>
        /// The mode is ignored, so Additive also replaces the active scene here. Unity keeps the
        /// scenes already loaded.
        /// </summary>
        public static void LoadScene(string name, LoadSceneMode mode) { Host.fLoadScene(name); }
        public static AsyncOperation LoadSceneAsync(string name) { return Host.fLoadSceneAsync(name); }
        /// <summary>
        /// The mode is ignored here too, so an Additive load replaces the active scene when it
        /// finishes.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode) { return Host.fLoadSceneAsync(name); }
    }
}
