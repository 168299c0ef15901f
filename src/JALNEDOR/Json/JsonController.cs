using System;
using System.Collections;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace JALNEDOR.Json
{
    /// <summary>
    /// One request to the server: the constructor posts the key/value pairs as form fields, and the
    /// reply, read as T, is handed to success in the frame loop (failure on any other outcome).
    /// </summary>
    public class JsonController<T>
    {
        private readonly Action<T> success;
        private readonly Action failure;

        public JsonController(string url, Action<T> success, Action failure, params object[] keyValues)
        {
            this.success = success;
            this.failure = failure;

            WWWForm form = new WWWForm();
            for (int i = 0; i + 1 < keyValues.Length; i += 2)
            {
                form.AddField(keyValues[i].ToString(), ToField(keyValues[i + 1]));
            }
            UnityWebRequest request = UnityWebRequest.Post(url, form);
            JsonRequestRunner.Run(Wait(request));
        }

        /// <summary>
        /// Arrays are joined by commas, dates written as yyyy-MM-dd HH:mm:ss and enums by name.
        /// </summary>
        private static string ToField(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            if (value is DateTime)
            {
                return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            if (value is string)
            {
                return (string)value;
            }
            if (value is IEnumerable)
            {
                StringBuilder sb = new StringBuilder();
                foreach (object v in (IEnumerable)value)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(',');
                    }
                    sb.Append(ToField(v));
                }
                return sb.ToString();
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private IEnumerator Wait(UnityWebRequest request)
        {
            yield return request.SendWebRequest();

            T json = default(T);
            bool ok = request.responseCode == 200;
            if (ok)
            {
                try
                {
                    json = JsonUtility.FromJson<T>(request.downloadHandler.text);
                    ok = json != null;
                }
                catch (Exception e)
                {
                    Debug.LogError(request.url + " : " + e.Message);
                    ok = false;
                }
            }
            if (ok)
            {
                if (success != null)
                {
                    success(json);
                }
            }
            else if (failure != null)
            {
                failure();
            }
        }
    }

    /// <summary>
    /// The hidden object, kept across scenes, whose coroutines wait for the server's replies.
    /// </summary>
    internal class JsonRequestRunner : MonoBehaviour
    {
        private static JsonRequestRunner instance;

        public static void Run(IEnumerator routine)
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("JsonRequestRunner");
                obj.hideFlags = HideFlags.HideInHierarchy;
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<JsonRequestRunner>();
            }
            instance.StartCoroutine(routine);
        }
    }
}
