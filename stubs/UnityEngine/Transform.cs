// Stand-in for UnityEngine.Transform and RectTransform: the hierarchy, with positions, rotations
// and scales kept as plain values (nothing is laid out or drawn).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentValue;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        internal void CopyFrom(Transform t)
        {
            localPosition = t.localPosition;
            localScale = t.localScale;
            localRotation = t.localRotation;
            if (t is RectTransform rs && this is RectTransform rd) rd.sizeDelta = rs.sizeDelta;
        }

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value, true); }
        }

        public Transform root { get { return parentValue == null ? this : parentValue.root; } }

        public Vector3 position
        {
            // World position here is the parent's position plus localPosition, ignoring the
            // parent's rotation and scale, unlike Unity, which applies the parent's whole
            // transform.
            get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
            set { localPosition = parentValue == null ? value : value - parentValue.position; }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            SetParentRaw(p);
            // Only the world position is kept here, while Unity also keeps the world rotation and
            // scale when worldPositionStays is true.
            if (worldPositionStays) position = world;
            Runtime.Refresh(gameObject);
        }

        internal void SetParentRaw(Transform p)
        {
            if (parentValue != null) parentValue.children.Remove(this);
            parentValue = p;
            if (p != null) p.children.Add(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (parentValue == null) return;
            List<Transform> list = parentValue.children;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }


        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    }
}
