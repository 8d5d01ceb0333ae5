// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour, ScriptableObject): just what the game's scripts call, run by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string ownName;
        /// <summary> A component's name is its object's, as in Unity </summary>
        public string name
        {
            get { Component c = this as Component; return c != null && c.go != null ? c.go.name : ownName; }
            set { Component c = this as Component; if (c != null && c.go != null) c.go.name = value; else ownName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }

        internal Object fShallowCopy() { return (Object)MemberwiseClone(); }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original is Component ? ((Component)(Object)original).gameObject : (GameObject)(Object)original;
            GameObject clone = Host.fClone(source, parent);
            if (original is GameObject) return (T)(Object)clone;
            return (T)(Object)clone.components[source.components.IndexOf((Component)(Object)original)];
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T clone = Instantiate(original, parent);
            Transform t = clone is GameObject ? ((GameObject)(Object)clone).transform : ((Component)(Object)clone).transform;
            t.position = position;
            t.rotation = rotation;
            return clone;
        }
        public static void Destroy(Object o) { Destroy(o, 0f); }
        public static void Destroy(Object o, float time) { if (o != null) Host.fDestroyLater(o, time); }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o is Component ? ((Component)o).gameObject : o as GameObject;
            // Given a child object, this stub marks its whole root hierarchy as kept. Unity acts
            // only on root objects and only warns for any other object.
            if (go != null) go.transform.root.gameObject.scene = null;
        }
        public override string ToString() { return name; }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// This stub builds the instance with its constructor only. Unity calls Awake and OnEnable
        /// on a ScriptableObject made this way.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal string scene;
        internal bool prefab, awakeDone;
        bool self = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            prefab = Host.buildingPrefab;
            scene = prefab ? null : Host.fSceneOfNewObjects();
            fAdd(types != null && Array.IndexOf(types, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform));
            Host.fRegister(this);
            if (types != null) foreach (Type t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        internal bool live { get { return !destroyed && !prefab && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = live;
            self = value;
            if (was != live) Host.fActivation(this, live);
        }

        Component fAdd(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            components.Add(c);
            return c;
        }
        public Component AddComponent(Type t)
        {
            foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            Component c = fAdd(t);
            if (live && !Host.fDeferred(this)) Host.fWake(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type t)
        {
            foreach (Component c in components) if (!c.destroyed && t.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { return fCollect<T>(false, true).ToArray(); }
        public T GetComponentInChildren<T>() { List<T> l = fCollect<T>(true, false); return l.Count > 0 ? l[0] : default(T); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return fCollect<T>(true, includeInactive).ToArray(); }

        internal List<T> fCollect<T>(bool children, bool includeInactive)
        {
            List<T> list = new List<T>();
            if (!includeInactive && !activeInHierarchy) return list;
            foreach (Component c in components) if (!c.destroyed && c is T) list.Add((T)(object)c);
            if (children)
                foreach (Transform t in transform.children) list.AddRange(t.gameObject.fCollect<T>(true, includeInactive));
            return list;
        }

        public static GameObject Find(string name)
        {
            // This stub compares whole names only. Unity's Find reads a name containing a slash as
            // a path through the hierarchy.
            foreach (GameObject g in Host.fObjects()) if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }

        public void SendMessage(string method) { SendMessage(method, null); }
        public void SendMessage(string method, object value)
        {
            if (!Host.fSend(this, method, value)) Debug.LogError("SendMessage " + method + " has no receiver!");
        }
        public void BroadcastMessage(string method) { BroadcastMessage(method, null); }
        public void BroadcastMessage(string method, object value)
        {
            if (!activeInHierarchy) return;
            // This stub drops the receiver result, so no error is ever logged. Unity's
            // BroadcastMessage by default logs an error when nothing in the hierarchy receives the
            // message.
            Host.fSend(this, method, value);
            foreach (Transform t in transform.children.ToArray()) t.gameObject.BroadcastMessage(method, value);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type t) { return go.GetComponent(t); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string method) { go.SendMessage(method); }
        public void SendMessage(string method, object value) { go.SendMessage(method, value); }
        public void BroadcastMessage(string method) { go.BroadcastMessage(method); }
        public void BroadcastMessage(string method, object value) { go.BroadcastMessage(method, value); }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (go.live && awoken) Host.fMessage(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return on && go.activeInHierarchy; } }
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Host.Timer> timers = new List<Host.Timer>();
        internal List<Coroutine> routines = new List<Coroutine>();

        public void Invoke(string method, float time) { InvokeRepeating(method, time, -1f); }
        public void InvokeRepeating(string method, float time, float repeatRate)
        {
            timers.Add(new Host.Timer { method = method, due = Time.time + time, repeat = repeatRate });
        }
        public void CancelInvoke() { timers.Clear(); }
        public void CancelInvoke(string method) { timers.RemoveAll(t => t.method == method); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // This stub starts the coroutine even on an inactive object. Unity refuses to start it
            // there and logs an error.
            Coroutine c = new Coroutine(routine, this);
            routines.Add(c);
            c.fStep();
            return c;
        }
        public void StopAllCoroutines() { foreach (Coroutine c in routines) c.done = true; }
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        Transform up_;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return up_; }
            set { SetParent(value, true); }
        }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool was = go.live;
            if (up_ != null) up_.children.Remove(this);
            up_ = p;
            if (p != null) { p.children.Add(this); go.scene = p.go.scene; }
            else if (!go.prefab) go.scene = Host.fSceneOfNewObjects();
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (was != go.live) Host.fActivation(go, go.live);
        }
        internal void fAttach(Transform p)
        {
            up_ = p;
            if (p != null) p.children.Add(this);
        }
        public Transform root { get { return up_ == null ? this : up_.root; } }
        public Transform GetChild(int i) { return children[i]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
        void fSibling(int i)
        {
            if (up_ == null) return;
            up_.children.Remove(this);
            up_.children.Insert(i < 0 ? up_.children.Count : 0, this);
        }
        public void SetAsLastSibling() { fSibling(-1); }
        public void SetAsFirstSibling() { fSibling(0); }

        public Vector3 lossyScale { get { return up_ == null ? localScale : Vector3.Scale(up_.lossyScale, localScale); } }
        public Vector3 position
        {
            get { return up_ == null ? localPosition : up_.TransformPoint(localPosition); }
            set { localPosition = up_ == null ? value : up_.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return up_ == null ? localRotation : up_.rotation * localRotation; }
            set { localRotation = up_ == null ? value : Quaternion.Inverse(up_.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
        }
        public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta, pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        /// <summary>
        /// This stub builds the rect from sizeDelta and pivot alone. That matches Unity only when
        /// the anchors meet at one point, because Unity's rect otherwise also depends on the
        /// anchors and the parent's size.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
    }
}
