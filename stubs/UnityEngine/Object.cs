// Stand-in for the Unity engine (UnityEngine): Object, the base of every engine object. It keeps Unity's
// equality: ==, != and the bool conversion treat a destroyed object as null. Destroy takes effect at the end
// of the frame (PlayerLoop), DestroyImmediate at once; Instantiate clones objects and whole GameObject trees.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int nextId;
        private int instanceId = ++nextId;
        private string objectName = string.Empty;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value ?? string.Empty; }
        }

        internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object o)
        {
            if (o != null && !(o is Object)) return false;
            return this == (Object)o;
        }

        public override int GetHashCode() { return instanceId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object o) { Destroy(o, 0f); }

        public static void Destroy(Object o, float delay)
        {
            if (!IsNull(o)) PlayerLoop.ScheduleDestroy(o, delay);
        }

        public static void DestroyImmediate(Object o)
        {
            if (!IsNull(o)) PlayerLoop.DestroyNow(o);
        }

        // The object's root survives Application.LoadLevel.
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o is Component c ? c.gameObject : null);
            if (IsNull(go)) return;
            go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            return Clone(original, null, null);
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        private static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original is Component oc ? oc.gameObject : null);
            if (source == null)
            {
                // This is a shallow copy that shares reference fields with the original, while
                // Unity copies through serialization.
                Object copy = (Object)original.MemberwiseClone();
                copy.instanceIdReset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            // Clone the whole tree, then point references inside the tree at the copies, as Unity does.
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<MonoBehaviour> added = new List<MonoBehaviour>();
            GameObject root = CloneTree(source, null, map, added);
            root.name = source.name + "(Clone)";
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            foreach (Object copy in map.Values)
            {
                if (!(copy is Component) || copy is Transform) continue;
                for (Type t = copy.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.DeclaringType.Assembly == typeof(Object).Assembly && f.DeclaringType.Namespace == "UnityEngine") continue;
                        // Only a field that holds an Object directly is pointed at the copy; Unity
                        // also remaps references held in serialized arrays and lists.
                        if (f.GetValue(copy) is Object value && map.TryGetValue(value, out Object mapped)) f.SetValue(copy, mapped);
                    }
                }
            }
            foreach (MonoBehaviour b in added) PlayerLoop.ComponentAdded(b);
            return original is Component c ? map[c] : root;
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<MonoBehaviour> added)
        {
            GameObject copy = new GameObject(source.name);
            copy.activeSelfFlag = source.activeSelfFlag;
            copy.tag = source.tag;
            copy.layer = source.layer;
            map[source] = copy;
            Transform t = copy.transform, st = source.transform;
            map[st] = t;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            if (parent != null) t.SetParent(parent, false);
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                // MemberwiseClone copies every field, private non-serialized ones included, and
                // leaves arrays, lists and other reference fields shared with the original; Unity
                // copies only serialized fields and gives the clone its own arrays and lists.
                Component cc = (Component)c.MemberwiseClone();
                cc.instanceIdReset();
                cc.destroyed = false;
                cc.go = copy;
                if (cc is MonoBehaviour mb)
                {
                    mb.ResetLifeCycle();
                    added.Add(mb);
                }
                copy.components.Add(cc);
                map[c] = cc;
            }
            for (int i = 0; i < st.childCount; i++) CloneTree(st.GetChild(i).gameObject, t, map, added);
            return copy;
        }

        private void instanceIdReset() { instanceId = ++nextId; }
    }
}
