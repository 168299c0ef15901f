// Stand-in for UnityEngine's PlayerPrefs (one JSON file in the data folder), Resources (files
// under src/Resources), TextAsset, ScriptableObject and JsonUtility (handed on to Newtonsoft.Json),
// and the art types, which are blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, JToken> values;

        static string FilePath { get { return Path.Combine(Runtime.DataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, JToken> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, JToken>();
                    if (File.Exists(FilePath))
                    {
                        foreach (var p in JObject.Parse(File.ReadAllText(FilePath)).Properties()) values[p.Name] = p.Value;
                    }
                }
                return values;
            }
        }

        /// <summary>Drops what is held in memory; the next read loads the file again.</summary>
        internal static void Unload() { values = null; }

        public static void SetInt(string key, int value) { Values[key] = new JValue(value); }
        public static void SetFloat(string key, float value) { Values[key] = new JValue(value); }
        public static void SetString(string key, string value) { Values[key] = new JValue(value); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out JToken v) && v.Type == JTokenType.Integer ? v.Value<int>() : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            return Values.TryGetValue(key, out JToken v) && (v.Type == JTokenType.Float || v.Type == JTokenType.Integer) ? v.Value<float>() : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out JToken v) && v.Type == JTokenType.String ? v.Value<string>() : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }

        /// <summary>Every key held (the stand-in's view of the store, for save-data transfer and tests).</summary>
        public static string[] Keys() { return Values.Keys.ToArray(); }

        public static void Save()
        {
            Directory.CreateDirectory(Runtime.DataPath);
            var o = new JObject();
            foreach (var kv in Values) o[kv.Key] = kv.Value;
            File.WriteAllText(FilePath, o.ToString());
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this("") { }
        public TextAsset(string text) { data = System.Text.Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { data = bytes; }

        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return System.Text.Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
    }

    public static class Resources
    {
        static string Find(string path)
        {
            string dir = Path.Combine(Runtime.ResourcesPath, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string baseName = Path.GetFileName(path);
            return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == baseName).OrderBy(f => f).FirstOrDefault();
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        /// <summary>
        /// When no file matches, every type other than TextAsset and ScriptableObject kinds still
        /// gets a blank placeholder from here instead of null, which Unity gives for any path with
        /// no asset; a file found under a type that is neither also turns into a placeholder.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            string file = Find(path);
            if (file != null)
            {
                if (typeof(ScriptableObject).IsAssignableFrom(type) && type != typeof(ScriptableObject))
                {
                    var so = ScriptableObject.CreateInstance(type);
                    JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
                    so.name = Path.GetFileName(path);
                    return so;
                }
                if (type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            else if (type == typeof(TextAsset) || typeof(ScriptableObject).IsAssignableFrom(type))
            {
                return null;
            }
            return Placeholder(type, Path.GetFileName(path));
        }

        // Art is not part of the project: a blank object of the asked type stands in for it.
        internal static Object Placeholder(Type type, string name)
        {
            if (type == typeof(Object) || type == typeof(GameObject))
            {
                var g = new GameObject(name);
                Runtime.MarkAsset(g);
                return g;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                var g = new GameObject(name);
                Runtime.MarkAsset(g);
                return g.AddComponent(type);
            }
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        /// <summary>
        /// Nothing is unloaded: the returned operation reports isDone at once, while Unity's
        /// completes only after the unload has run.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public static class JsonUtility
    {
        // Unity serializes public fields and [SerializeField] private ones, never properties.
        class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var list = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsNotSerialized || f.IsInitOnly) continue;
                        if (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) list.Insert(0, f);
                    }
                }
                return list;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                return p;
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnly(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            Error = (s, e) => e.ErrorContext.Handled = true
        };

        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            return JsonConvert.SerializeObject(obj, Formatting.None, settings);
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        /// <summary>
        /// A type derived from UnityEngine.Object is still created and filled here, whereas Unity's
        /// FromJson rejects such types with an ArgumentException and only FromJsonOverwrite may
        /// fill them.
        /// </summary>
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            object target = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            JsonConvert.PopulateObject(json, target, settings);
            return target;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json)) return;
            JsonConvert.PopulateObject(json, objectToOverwrite, settings);
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public static Texture2D whiteTexture { get; } = new Texture2D();
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; } = new Texture2D();
    }

    public class Font : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public void SetFloat(string name, float value) { properties[name] = value; }
        public void SetInt(string name, int value) { properties[name] = value; }
        public void SetVector(string name, Vector4 value) { properties[name] = value; }
        public void SetTexture(string name, Texture value) { properties[name] = value; }
    }

    public class AudioClip : Object { }

    public class AnimationClip : Object { }
}
