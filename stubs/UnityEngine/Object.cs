// Stand-in for UnityEngine.Object, GameObject, Component and Behaviour: the object model the
// game's scripts run on (hierarchy, components, cloning, destruction, fake null).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int instanceId = ++nextId;
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() { return instanceId; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return instanceId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null); }

        public static Object Instantiate(Object original) { return Clone(original, null); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T clone = (T)Clone(original, parent);
            SetPose(clone, position, rotation);
            return clone;
        }

        static void SetPose(Object clone, Vector3 position, Quaternion rotation)
        {
            Transform t = clone is GameObject g ? g.transform : (clone as Component)?.transform;
            if (t == null) return;
            t.position = position;
            t.rotation = rotation;
        }

        static Object Clone(Object original, Transform parent)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceRoot = original is GameObject go ? go : (original as Component)?.gameObject;
            if (sourceRoot == null)
            {
                // In this stub an object that is neither a GameObject nor a Component is copied
                // field by field, so any reference it holds is shared with the original. Unity
                // instead copies the object's serialized data.
                Object copy = (Object)original.MemberwiseCloneObject();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Runtime.Suspend();
            GameObject cloneRoot;
            try
            {
                cloneRoot = CloneTree(sourceRoot, map);
                foreach (var pair in map)
                {
                    if (pair.Value is MonoBehaviour mb) RemapFields(mb, map);
                }
                cloneRoot.name = sourceRoot.name + "(Clone)";
                if (parent != null) cloneRoot.transform.SetParent(parent, false);
            }
            finally { Runtime.Resume(); }
            Runtime.Refresh(cloneRoot);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var clone = new GameObject(source.name, false);
            clone.SetActiveRaw(source.activeSelf);
            map[source] = clone;
            Transform st = source.transform, ct = clone.transform;
            map[st] = ct;
            ct.CopyFrom(st);
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                // This copies every field of the component, private and non-serialized ones
                // included. Unity's Instantiate carries over only serialized fields and leaves the
                // rest at their initial values.
                Component cc = (Component)c.MemberwiseCloneObject();
                cc.ResetForClone(clone);
                clone.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in st.children.ToArray())
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.transform.SetParentRaw(ct);
            }
            return clone;
        }

        // References that point inside the copied tree are pointed at the copies, as Unity does.
        static void RemapFields(object target, Dictionary<object, object> map)
        {
            for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(target);
                    if (v == null) continue;
                    if (v is Object && map.TryGetValue(v, out object mapped))
                    {
                        f.SetValue(target, mapped);
                    }
                    else if (v is Array arr && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        Array copy = (Array)arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            object e = copy.GetValue(i);
                            if (e != null && map.TryGetValue(e, out object m)) copy.SetValue(m, i);
                        }
                        f.SetValue(target, copy);
                    }
                    else if (v is IList list && f.FieldType.IsGenericType && typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]))
                    {
                        IList copy = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (object e in list) copy.Add(e != null && map.TryGetValue(e, out object m) ? m : e);
                        f.SetValue(target, copy);
                    }
                    else if (v is Array || v is IList)
                    {
                        // Unity serializes arrays and lists by value: each copy has its own.
                        f.SetValue(target, v is Array a ? a.Clone() : Activator.CreateInstance(f.FieldType, v));
                    }
                }
            }
        }

        internal object MemberwiseCloneObject() { return MemberwiseClone(); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Runtime.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Runtime.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target is GameObject go ? go : (target as Component)?.gameObject;
            if (g == null) return;
            // In this stub a child object keeps its whole hierarchy, from the root down, across
            // scene loads. Unity's DontDestroyOnLoad only works on root GameObjects and warns when
            // it is given anything else.
            g.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

        static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject g in Runtime.SceneObjects())
            {
                if (!g.activeInHierarchy) continue;
                if (type == typeof(GameObject)) { found.Add(g); continue; }
                foreach (Component c in g.components)
                {
                    if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) found.Add(c);
                }
            }
            return found.ToArray();
        }
    }

    /// <summary>
    /// In this stub only None and HideInHierarchy exist. Unity's HideFlags also has other flags,
    /// such as HideInInspector, DontSave and NotEditable.
    /// </summary>
    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool activeSelfValue = true;
        internal bool keepOnLoad;
        internal bool isAsset;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool unused)
        {
            this.name = name;
            // In this stub every GameObject gets a RectTransform. In Unity a new GameObject gets a
            // plain Transform.
            Transform t = new RectTransform();
            t.Attach(this);
            components.Add(t);
            Runtime.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfValue) return false;
                Transform p = transform.parent;
                return p == null ? !isAsset : p.gameObject.activeInHierarchy;
            }
        }

        internal void SetActiveRaw(bool value) { activeSelfValue = value; }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            Runtime.Refresh(this);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }

        public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }

        static void Collect<T>(GameObject g, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !g.activeSelfValue) return;
            list.AddRange(g.GetComponents<T>());
            foreach (Transform c in g.transform.children) Collect(c.gameObject, list, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            // The components a type requires come with it.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            Runtime.Refresh(this);
            return c;
        }
    }

    public class Component : Object
    {
        GameObject owner;

        internal void Attach(GameObject g) { owner = g; }

        internal virtual void ResetForClone(GameObject g) { owner = g; destroyed = false; }

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) owner.name = value; else base.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (gameObject != null) Runtime.Refresh(gameObject);
            }
        }

        public bool isActiveAndEnabled { get { return enabledValue && gameObject != null && gameObject.activeInHierarchy; } }
    }
}
