// Stand-in for the Unity engine (UnityEngine): objects, components and the scene hierarchy.
// No renderer and no physics; lifecycle messages follow Unity's order (see Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName;

        public virtual string name { get { return objName; } set { objName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && !this; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // An Object that is neither a GameObject nor a Component comes back as the same
            // instance here, unlike Unity, which returns a copy.
            if (source == null) return original;
            GameObject copy = Cloner.Clone(source, parent);
            if (original is GameObject) return copy as T;
            int index = source.components.IndexOf(original as Component);
            return copy.components[index] as T;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (obj) Engine.QueueDestroy(obj, Time.time + t);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Searches only the components of active GameObjects, so
            // FindObjectsOfType<GameObject>() gives an empty array here, whereas Unity returns the
            // active GameObjects.
            return Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the root of the target's hierarchy, unlike Unity, which applies
            // DontDestroyOnLoad only to root GameObjects and warns for a child.
            if (go) go.transform.root.gameObject.keepOnLoad = true;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; if (go != null) Engine.Refresh(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledState;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutine(routine); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvoke(this); }
        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset, keepOnLoad;
        [SerializeField] bool m_Active = true;

        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset, bool rect = false)
        {
            this.name = name;
            this.asset = asset;
            AddRaw(rect ? typeof(RectTransform) : typeof(Transform));
            if (!asset) Engine.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get { return !asset && !destroyed && m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            m_Active = value;
            Engine.Refresh(this);
        }

        internal Component AddRaw(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            if (c is Transform && components.Count > 0) components[0] = c;
            else components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = AddRaw(type);
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && c) return t;
            return default(T);
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && c); }

        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && c); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            foreach (GameObject g in transform.Subtree().Select(t => t.gameObject))
                if (includeInactive || g.activeInHierarchy)
                    foreach (Component c in g.components) if (c is T t && c) found.Add(t);
            return found.ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !Engine.Call(mb, methodName, value == null ? new object[0] : new[] { value }))
                    Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            return Engine.Objects.FirstOrDefault(g => g.activeInHierarchy && (g.name == name || Engine.PathOf(g).EndsWith("/" + name)));
        }

        public static GameObject FindWithTag(string tag)
        {
            return Engine.Objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        }
    }

    public class Transform : Component, IEnumerable
    {
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;
        [SerializeField] Vector3 m_LocalEulerAngles;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Vector3 localEulerAngles { get { return m_LocalEulerAngles; } set { m_LocalEulerAngles = value; } }

        public Vector3 lossyScale
        {
            get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            // Rotation is ignored here: localEulerAngles never enters the position maths, unlike
            // Unity, where the parent's rotation turns the local offset.
            get { return parent == null ? localPosition : parent.position + Vector3.Scale(localPosition, parent.lossyScale); }
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 s = parent.lossyScale, d = value - parent.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
        public Transform root { get { return parent == null ? this : parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                // Also accepts a child whose name has a (Clone) suffix, which Unity's
                // Transform.Find does not.
                t = t.children.FirstOrDefault(c => c.name == part || c.name == part + "(Clone)");
                if (t == null) return null;
            }
            return t;
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Attach(p);
            if (worldPositionStays)
            {
                position = pos;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
            }
            Engine.Refresh(gameObject);
        }

        internal void Attach(Transform p)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
        }

        public void SetAsFirstSibling() { Move(0); }
        public void SetAsLastSibling() { Move(parent == null ? 0 : parent.children.Count - 1); }

        void Move(int index)
        {
            if (parent == null) return;
            parent.children.Remove(this);
            parent.children.Insert(index, this);
        }

        internal IEnumerable<Transform> Subtree()
        {
            yield return this;
            foreach (Transform c in children.ToArray())
                foreach (Transform t in c.Subtree()) yield return t;
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta;
        [SerializeField] Vector2 m_OffsetMin;
        [SerializeField] Vector2 m_OffsetMax;

        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
        public Vector2 offsetMin { get { return m_OffsetMin; } set { m_OffsetMin = value; } }
        public Vector2 offsetMax { get { return m_OffsetMax; } set { m_OffsetMax = value; } }

        public Vector2 anchoredPosition
        {
            // Returns localPosition as it is, ignoring the anchors and pivot that Unity takes into
            // account.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
