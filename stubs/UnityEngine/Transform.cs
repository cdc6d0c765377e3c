// Stand-in for the Unity engine (UnityEngine): not Unity's code; plain behaviour for running the game outside Unity.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Local position, rotation and scale under a parent. World position =
    /// parent.position + parent.rotation * Scale(parent.lossyScale, localPosition); scale is combined per axis.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Vector3 lpos;
        internal Quaternion lrot = Quaternion.identity;
        internal Vector3 lscale = Vector3.one;
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => lpos; set => lpos = value; }
        public Quaternion localRotation { get => lrot; set => lrot = value; }
        public Vector3 localScale { get => lscale; set => lscale = value; }
        public Vector3 localEulerAngles { get => lrot.eulerAngles; set => lrot = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parentT is null ? lpos : parentT.TransformPoint(lpos);
            set => lpos = parentT is null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT is null ? lrot : parentT.rotation * lrot;
            set => lrot = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentT is null ? lscale : Vector3.Scale(parentT.lossyScale, lscale);


        public Transform parent { get => parentT; set => SetParent(value, true); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Internal here, so game code cannot call it; Unity's Transform.IsChildOf is public.
        /// </summary>
        internal bool IsChildOf(Transform p)
        {
            for (Transform t = this; !(t is null); t = t.parentT) if (ReferenceEquals(t, p)) return true;
            return false;
        }

        public void SetParent(Transform p) => SetParent(p, true);
        /// <summary>Reparents; with worldPositionStays the world position, rotation and (roughly) scale are kept.</summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p is object && p.destroyed) p = null;
            if (ReferenceEquals(p, parentT) || destroyed) return;
            if (p is object && p.IsChildOf(this)) { Debug.LogError("Cannot make a transform a child of itself or of its own child."); return; }
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                lscale = p is null ? ws : Divide(ws, p.lossyScale);
            }
            Engine.RefreshHierarchy(this);
        }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p) => Divide(Quaternion.Inverse(rotation) * (p - position), lossyScale);

        /// <summary>Moves along the object's own rotated axes (Space.Self) or the world axes.</summary>
        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) =>
            position += relativeTo == Space.Self ? rotation * translation : translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
        public void Translate(float x, float y, float z, Space relativeTo) => Translate(new Vector3(x, y, z), relativeTo);

        public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) lrot = lrot * q;
            else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
        public void Rotate(float x, float y, float z, Space relativeTo) => Rotate(new Vector3(x, y, z), relativeTo);

        /// <summary>Child by name or "A/B" path; inactive children are found too.</summary>
        public Transform Find(string path)
        {
            Transform cur = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in cur.children) if (c.go.name == part) { next = c; break; }
                if (next is null) return null;
                cur = next;
            }
            return cur;
        }
        public Transform FindChild(string path) => Find(path);

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        static Vector3 Divide(Vector3 a, Vector3 b) =>
            new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
    }

    /// <summary>Transform of UI objects; nothing more than a Transform here.</summary>
    public class RectTransform : Transform { }
}
