// Stand-in for the Unity engine (UnityEngine): Transform, the named tree of GameObjects with local and world
// position, rotation and scale (world = parent's world transform applied to the local one, as in Unity).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        // Setting the parent keeps the world position, rotation and scale, as Unity's `parent` setter does.
        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentT != null) t = t.parentT;
                return t;
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (IsNull(p)) p = null;
            if (p == parentT) return;
            for (Transform a = p; a != null; a = a.parentT)
            {
                if (a == this)
                {
                    Debug.LogError("Cannot make " + name + " a child of itself or of its own child.");
                    return;
                }
            }
            Vector3 wp = position;
            Quaternion wr = rotation;
            Vector3 ws = lossyScale;
            PlayerLoop.ChangeHierarchy(go, () =>
            {
                if (parentT != null) parentT.children.Remove(this);
                parentT = p;
                if (p != null) p.children.Add(this);
            });
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = parentT != null ? parentT.lossyScale : Vector3.one;
                localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.parentT)
            {
                if (t == p) return true;
            }
            return false;
        }

        // A child by name, or a path of names "a/b/c"; inactive children are found too, as in Unity.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.children)
                {
                    if (c.name == part) { next = c; break; }
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Vector3 position
        {
            get { return parentT != null ? parentT.TransformPoint(localPosition) : localPosition; }
            set { localPosition = parentT != null ? parentT.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return parentT != null ? parentT.rotation * localRotation : localRotation; }
            set { localRotation = parentT != null ? Quaternion.Inverse(parentT.rotation) * value : value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return parentT != null ? Vector3.Scale(parentT.lossyScale, localScale) : localScale; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            for (Transform t = this; t != null; t = t.parentT)
            {
                p = t.localRotation * Vector3.Scale(t.localScale, p) + t.localPosition;
            }
            return p;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentT != null) p = parentT.InverseTransformPoint(p);
            p = Quaternion.Inverse(localRotation) * (p - localPosition);
            Vector3 s = localScale;
            return new Vector3(Div(p.x, s.x), Div(p.y, s.y), Div(p.z, s.z));
        }

        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

        private static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
