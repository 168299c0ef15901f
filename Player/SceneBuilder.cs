// Builds a scene as Unity loads one from its scene file: one GameObject per root component of the
// scene table, then every serialized Unity-object field that is still null is filled, with the
// scene's own component of that type if there is one, otherwise with a new child object carrying
// it (an asset template, outside the scene, where the code clones it). Then Awake and OnEnable run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
    public static class SceneBuilder
    {
        const int MaxDepth = 4;
        static readonly Assembly game = Assembly.Load("Shogi");
        static string building;

        /// <summary>Types named in the table that are not in the build (yet); they are skipped.</summary>
        public static readonly List<string> Missing = new List<string>();

        static Dictionary<string, Type> byName;

        /// <summary>A type by full name, or by short name: the game's own first, then the stand-ins'.</summary>
        public static Type FindType(string name)
        {
            if (byName == null)
            {
                byName = new Dictionary<string, Type>();
                var assemblies = new[] { game, typeof(Object).Assembly, Assembly.Load("Plugins") };
                foreach (Assembly a in assemblies.Distinct())
                {
                    foreach (Type t in a.GetTypes().OrderBy(t => t.Namespace == null ? 0 : 1))
                    {
                        string full = t.FullName.Replace('+', '.');
                        if (!byName.ContainsKey(full)) byName[full] = t;
                        string shortName = t.IsNested ? full.Substring((t.Namespace == null ? 0 : t.Namespace.Length + 1)) : t.Name;
                        if (!byName.ContainsKey(shortName)) byName[shortName] = t;
                    }
                }
            }
            return byName.TryGetValue(name.Replace('+', '.'), out Type found) ? found : null;
        }

        public static void Build(string sceneName)
        {
            building = sceneName;
            if (!Scenes.Table.TryGetValue(sceneName, out string[] roots))
            {
                Debug.LogWarning("No scene named " + sceneName + " in the Player's table");
                return;
            }
            var created = new List<Component>();
            Runtime.Suspend();
            try
            {
                foreach (string typeName in roots)
                {
                    Type t = FindType(typeName);
                    if (t == null)
                    {
                        if (!Missing.Contains(typeName)) Missing.Add(typeName);
                        continue;
                    }
                    // A kept object of an earlier scene stays the only one, as with DontDestroyOnLoad.
                    if (Scenes.Kept.Contains(typeName) && Runtime.RootObjects().Any(g => g.GetComponent(t) != null)) continue;
                    var go = new GameObject(typeName);
                    if (Scenes.Closed.Contains(typeName) || Scenes.Closed.Contains(sceneName + ":" + typeName)) go.SetActive(false);
                    created.Add(go.AddComponent(t));
                }
                var scope = Runtime.RootObjects().SelectMany(g => g.GetComponents<Component>()).ToList();
                foreach (Component c in created) Fill(c, scope, 0);
            }
            finally { Runtime.Resume(); }
            foreach (Component c in created) if (c) Runtime.Refresh(c.gameObject);
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || f.IsLiteral) return false;
            return f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                if (t.Assembly != game) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f)) yield return f;
                }
            }
        }

        /// <summary>Fills the serialized fields of one object (a component or a [Serializable] class).</summary>
        public static void Fill(object target, List<Component> scope, int depth)
        {
            Component owner = target as Component;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                object value = f.GetValue(target);
                Type ft = f.FieldType;
                string key = f.DeclaringType.Name + "." + f.Name;
                if (Scenes.Empty.Contains(key) || Scenes.Empty.Contains(target.GetType().Name + "." + f.Name)) continue;
                if (Scenes.Values.TryGetValue(building + ":" + key, out string v) || Scenes.Values.TryGetValue(key, out v))
                {
                    f.SetValue(target, Value(v, ft));
                    continue;
                }
                if (typeof(Object).IsAssignableFrom(ft))
                {
                    if (ReferenceEquals(value, null)) f.SetValue(target, Provide(ft, owner, f.Name, key, scope, depth));
                }
                else if (ft.IsArray && ft.GetArrayRank() == 1)
                {
                    Type et = ft.GetElementType();
                    // An array the code sizes itself keeps its slots unless the table gives the scene's.
                    if (value != null && ((Array)value).Length > 0 && !Scenes.Lengths.ContainsKey(key)) continue;
                    Scenes.Lengths.TryGetValue(key, out int n);
                    Array arr = Array.CreateInstance(et, n);
                    for (int i = 0; i < n; i++) arr.SetValue(Element(et, owner, f.Name + i, key, scope, depth), i);
                    ElementValues(arr, key);
                    f.SetValue(target, arr);
                }
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                {
                    if (value != null && !Scenes.Lengths.ContainsKey(key)) continue;
                    IList list = (IList)Activator.CreateInstance(ft);
                    Scenes.Lengths.TryGetValue(key, out int n);
                    Type et = ft.GetGenericArguments()[0];
                    for (int i = 0; i < n; i++) list.Add(Element(et, owner, f.Name + i, key, scope, depth));
                    ElementValues(list, key);
                    f.SetValue(target, list);
                }
                else if (ft == typeof(string))
                {
                    if (value == null) f.SetValue(target, "");
                }
                else if (value == null && ft.IsClass && !ft.IsAbstract && ft.GetCustomAttribute<SerializableAttribute>() != null && depth < MaxDepth)
                {
                    // Unity's serializer makes the object without a constructor where it has no default one.
                    object inner = ft.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(ft) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(ft);
                    Fill(inner, scope, depth + 1);
                    f.SetValue(target, inner);
                }
            }
        }

        static object Value(string text, Type t)
        {
            return t.IsEnum ? Enum.Parse(t, text) : Convert.ChangeType(text, t, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Sets "Type.field[].member" of the table on each element, the i-th of its comma-separated values.</summary>
        static void ElementValues(IList items, string key)
        {
            foreach (var pair in Scenes.Values.Where(p => p.Key.StartsWith(key + "[].")))
            {
                string[] values = pair.Value.Split(',');
                for (int i = 0; i < items.Count && i < values.Length; i++)
                {
                    FieldInfo f = items[i].GetType().GetField(pair.Key.Substring(key.Length + 3), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    f.SetValue(items[i], Value(values[i], f.FieldType));
                }
            }
        }

        static object Element(Type et, Component owner, string name, string key, List<Component> scope, int depth)
        {
            if (typeof(Object).IsAssignableFrom(et)) return Provide(et, owner, name, key, scope, depth, false);
            if (et == typeof(string)) return "";
            if (et.IsValueType) return Activator.CreateInstance(et);
            if (!et.IsAbstract && et.GetConstructor(Type.EmptyTypes) != null)
            {
                object inner = Activator.CreateInstance(et);
                if (depth < MaxDepth) Fill(inner, scope, depth + 1);
                return inner;
            }
            return null;
        }

        static object Provide(Type t, Component owner, string name, string key, List<Component> scope, int depth, bool lookUp = true)
        {
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                if (lookUp && t != typeof(GameObject) && t != typeof(Transform) && t != typeof(RectTransform) && t.Assembly == game)
                {
                    Component existing = scope.FirstOrDefault(c => c && t.IsInstanceOfType(c));
                    // A part of a manager refers back to the manager it sits in.
                    for (Transform up = owner != null ? owner.transform : null; existing == null && up != null; up = up.parent)
                    {
                        existing = up.gameObject.GetComponent(t);
                    }
                    if (existing != null) return existing;
                    // A game controller of another scene, or a link the table names, is not in this one: it stays empty.
                    if (FindType("GameControllerBase").IsAssignableFrom(t) || Scenes.OwnOnly.Contains(key) || Scenes.OwnOnly.Contains(building + ":" + key)) return null;
                }
                if (depth >= MaxDepth || (t.IsAbstract && t != typeof(GameObject))) return null;
                bool template = Scenes.IsTemplate(key, name) && !Scenes.Framed.Contains(key);
                var go = new GameObject(name);
                if (Scenes.Closed.Contains(key)) go.SetActive(false);
                if (template) Runtime.MarkAsset(go);
                else if (owner != null)
                {
                    Transform parent = owner.transform;
                    // An object the code shows and hides through its parent sits in a frame of its own.
                    if (Scenes.Framed.Contains(key))
                    {
                        parent = new GameObject(name + "Frame").transform;
                        parent.SetParent(owner.transform, false);
                    }
                    go.transform.SetParent(parent, false);
                    // A framed original (a row the code clones) is the scene's own object, kept hidden.
                    if (Scenes.IsTemplate(key, name)) go.SetActive(false);
                }
                // A carried component finds the one its object is made for.
                Component c = t == typeof(GameObject) || t == typeof(Transform) || t == typeof(RectTransform) ? null : go.AddComponent(t);
                if (Scenes.Carries.TryGetValue(key, out string carried))
                {
                    // A dialog held as a GameObject starts hidden until the code opens it; a prefab's
                    // component keeps its references inside the prefab.
                    if (t == typeof(GameObject) && !template) go.SetActive(false);
                    Fill(go.AddComponent(FindType(carried)), template ? new List<Component>() : scope, depth + 1);
                }
                if (t == typeof(GameObject)) return go;
                if (t == typeof(Transform) || t == typeof(RectTransform)) return go.transform;
                // A template's own references stay inside it, as in a prefab.
                List<Component> innerScope = template ? new List<Component>() : scope;
                if (t.Assembly == game) Fill(c, innerScope, depth + 1);
                return c;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(t))
            {
                if (Scenes.Assets.TryGetValue(key, out string path)) return Resources.Load(path, t);
                return ScriptableObject.CreateInstance(t);
            }
            if (t == typeof(TextAsset))
            {
                return Scenes.Assets.TryGetValue(key, out string path) ? Resources.Load<TextAsset>(path) : null;
            }
            if (t.IsAbstract) return null;
            // Art (sprites, clips, fonts, materials) is a blank placeholder.
            var art = (Object)Activator.CreateInstance(t, true);
            art.name = name;
            return art;
        }
    }
}
