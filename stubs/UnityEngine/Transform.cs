// Stand-in for UnityEngine.Transform and RectTransform: the hierarchy, with positions, rotations
// and scales kept as plain values (nothing is laid out or drawn).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentValue;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        internal override void ResetForClone(GameObject g)
        {
            base.ResetForClone(g);
            children = new List<Transform>();
            parentValue = null;
        }

        internal void CopyFrom(Transform t)
        {
            localPosition = t.localPosition;
            localScale = t.localScale;
            localRotation = t.localRotation;
            if (t is RectTransform rs && this is RectTransform rd) rd.CopyRect(rs);
        }

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value, true); }
        }

        public Transform root { get { return parentValue == null ? this : parentValue.root; } }

        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
            set { localPosition = parentValue == null ? value : value - parentValue.position; }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScale;
                for (Transform p = parentValue; p != null; p = p.parentValue) s = Vector3.Scale(s, p.localScale);
                return s;
            }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            SetParentRaw(p);
            if (worldPositionStays) position = world;
            Runtime.Refresh(gameObject);
        }

        internal void SetParentRaw(Transform p)
        {
            if (parentValue != null) parentValue.children.Remove(this);
            parentValue = p;
            if (p != null) p.children.Add(this);
        }

        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string n) { return Find(n); }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.parentValue) if (t == p) return true;
            return false;
        }

        public int GetSiblingIndex() { return parentValue == null ? 0 : parentValue.children.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            if (parentValue == null) return;
            List<Transform> list = parentValue.children;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        public void DetachChildren()
        {
            foreach (Transform c in children.ToArray()) c.SetParent(null);
        }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Translate(Vector3 translation) { localPosition += translation; }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
        public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }

        internal void CopyRect(RectTransform r)
        {
            sizeDelta = r.sizeDelta;
            anchorMin = r.anchorMin;
            anchorMax = r.anchorMax;
            pivot = r.pivot;
            offsetMin = r.offsetMin;
            offsetMax = r.offsetMax;
        }

        public enum Axis { Horizontal, Vertical }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
        }
    }
}
