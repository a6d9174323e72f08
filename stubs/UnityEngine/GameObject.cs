// Stand-in for the Unity engine (UnityEngine): GameObject, Component, Behaviour and MonoBehaviour.
// A GameObject holds its Transform and components; AddComponent runs Awake/OnEnable through the PlayerLoop
// (deferred while a scene is being built), and the PlayerLoop drives Start/Update/LateUpdate/OnDestroy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool isAsset;       // loaded through Resources: not in the scene, no life cycle
        internal bool keepOnLoad;    // DontDestroyOnLoad
        private readonly Transform tr;
        private string tagName = "Untagged";

        /// <summary>
        /// Any int is kept here; Unity rejects a layer outside 0 to 31 with an error.
        /// </summary>
        public int layer;

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            tr = new Transform();
            tr.go = this;
            components.Add(tr);
            if (!asset) PlayerLoop.Register(this);
        }

        public Transform transform { get { return tr; } }

        public string tag
        {
            get { return tagName; }
            // Any non-empty tag is taken here, and an empty or null one becomes Untagged; Unity
            // throws when the tag is not defined in the project.
            set { tagName = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset || !activeSelfFlag) return false;
                Transform p = tr.parentT;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        // Unity 4's `active`: reads activeInHierarchy, writes like SetActive.
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value || destroyed) return;
            PlayerLoop.ChangeHierarchy(this, () => activeSelfFlag = value);
        }

        public Component AddComponent(Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
            {
                Debug.LogError("AddComponent: cannot add component of type " + type);
                return null;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in req.types)
                {
                    if (t != null && GetComponent(t) == null) AddComponent(t);
                }
            }
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                throw e.InnerException;
            }
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                FillSerializedDefaults(mb);
                PlayerLoop.ComponentAdded(mb);
            }
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        // As Unity's serializer leaves a new script: its serialized strings, arrays and lists are empty, not null.
        private static void FillSerializedDefaults(MonoBehaviour mb)
        {
            for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.GetValue(mb) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(mb, "");
                    else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(mb, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) f.SetValue(mb, Activator.CreateInstance(ft));
                }
            }
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            }
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        // Searches the live, active scene objects; a name with '/' is a path ("/Root/Child" from a root).
        public static GameObject Find(string name) { return PlayerLoop.FindObject(name); }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go != null ? go.transform : null; } }

        public override string name
        {
            get { return go != null ? go.name : base.name; }
            set { if (go != null) go.name = value; else base.name = value; }
        }

        public Component GetComponent(Type type) { return go != null ? go.GetComponent(type) : null; }
        public T GetComponent<T>() { return go != null ? go.GetComponent<T>() : default(T); }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb) PlayerLoop.EnabledChanged(mb);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;        // Awake called
        internal bool started;       // Start called
        internal bool enableCalled;  // OnEnable called and OnDisable not yet
        internal bool queued;        // added while a scene is being built: Awake waits for EndScene

        internal void ResetLifeCycle() { awoken = started = enableCalled = queued = false; }

        // The first step runs at once; the rest in the PlayerLoop. Null when the object is inactive, as in Unity.
        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }
    }
}
