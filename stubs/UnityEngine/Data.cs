// Stand-in for the Unity engine (UnityEngine): PlayerPrefs kept in a JSON file in persistentDataPath,
// Resources.Load of TextAssets from the resources folder (other asset types as blank placeholders),
// and WWW doing real HTTP through System.Net.Http on a background task.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        // The file: {"key": {"int": 1}, "key2": {"float": 0.5}, "key3": {"string": "x"}}
        public static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return values;
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
                {
                    foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    {
                        foreach (JsonProperty v in p.Value.EnumerateObject())
                        {
                            if (v.Name == "int") values[p.Name] = v.Value.GetInt32();
                            else if (v.Name == "float") values[p.Name] = v.Value.GetSingle();
                            else values[p.Name] = v.Value.GetString();
                        }
                    }
                }
                return values;
            }
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }

        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        // Every change is written at once, so nothing is lost when the host stops without quitting.
        public static void Save()
        {
            StringBuilder sb = new StringBuilder("{");
            foreach (KeyValuePair<string, object> kv in Values)
            {
                if (sb.Length > 1) sb.Append(',');
                sb.Append('\n').Append(JsonSerializer.Serialize(kv.Key)).Append(": {");
                if (kv.Value is int i) sb.Append("\"int\": ").Append(i.ToString(CultureInfo.InvariantCulture));
                else if (kv.Value is float f) sb.Append("\"float\": ").Append(f.ToString("R", CultureInfo.InvariantCulture));
                else sb.Append("\"string\": ").Append(JsonSerializer.Serialize((string)kv.Value));
                sb.Append('}');
            }
            sb.Append("\n}\n");
            File.WriteAllText(FilePath, sb.ToString());
        }

        // Forget the values held in memory; they are read again from the file (PlayerLoop.Reset).
        internal static void DropCache() { values = null; }
    }

    public class TextAsset : Object
    {
        private readonly byte[] data;

        internal TextAsset(byte[] data) { this.data = data; }

        public string text { get { return new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF'); } }

        public override string ToString() { return text; }
    }

    public static class Resources
    {
        private static readonly string[] TextExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv", "" };
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        // The resources folder; the game's build copies its Resources there.
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        // A TextAsset (or an untyped load) reads Root/path with a text asset's extension: null when there is
        // no such file. Other types (sprite collections, animations, textures, ...) have no file here: they
        // come as a blank placeholder of the asked type, named after the path, the same one for each path.
        public static Object Load(string path, Type type)
        {
            if (path == null) return null;
            string key = type.FullName + ":" + path;
            if (cache.TryGetValue(key, out Object hit) && !Object.IsNull(hit)) return hit;
            Object asset;
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                string file = FindFile(path);
                if (file == null) return null;
                asset = new TextAsset(File.ReadAllBytes(file));
            }
            else if (type == typeof(GameObject))
            {
                asset = new GameObject(Path.GetFileName(path), true);
            }
            else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                GameObject holder = new GameObject(Path.GetFileName(path), true);
                asset = holder.AddComponent(type);
            }
            else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract
                && type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                asset = (Object)Activator.CreateInstance(type, true);
            }
            else
            {
                return null;
            }
            asset.name = Path.GetFileName(path);
            cache[key] = asset;
            return asset;
        }

        private static string FindFile(string path)
        {
            foreach (string ext in TextExtensions)
            {
                string file = Path.Combine(Root, path + ext);
                if (File.Exists(file)) return file;
            }
            return null;
        }

        /// <summary>
        /// Nothing is unloaded here and the cache keeps every asset; the operation comes back
        /// already complete, while Unity frees unreferenced assets and finishes over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.Complete();
            return op;
        }

        internal static void ClearCache() { cache.Clear(); }
    }

    // Real HTTP on a background task: GET, or POST when there is a body. file:// URLs read the file.
    public class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient();
        private volatile bool done;
        private byte[] result = new byte[0];
        private string failure;
        private Texture2D tex;

        public string url { get; private set; }
        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Task.Run(() => Fetch(postData, headers));
        }

        private async Task Fetch(byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile)
                {
                    result = File.ReadAllBytes(uri.LocalPath);
                    return;
                }
                using (HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri))
                {
                    if (postData != null)
                    {
                        request.Content = new ByteArrayContent(postData);
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                    }
                    if (headers != null)
                    {
                        foreach (KeyValuePair<string, string> h in headers)
                        {
                            if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                            {
                                request.Content.Headers.Remove(h.Key);
                                request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                        }
                    }
                    using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
                    {
                        foreach (var h in response.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        result = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                failure = e.GetBaseException().Message;
            }
            finally
            {
                done = true;
            }
        }

        public bool isDone { get { return done; } }
        public string error { get { return done ? failure : null; } }
        public byte[] bytes { get { return done ? result : new byte[0]; } }

        public Texture2D texture
        {
            get
            {
                // The texture is made once and kept, even when first read before the download
                // ends, in which case it stays empty; Unity's WWW gives a new Texture2D on each
                // read.
                if (tex == null)
                {
                    tex = new Texture2D(2, 2);
                    tex.LoadImage(bytes);   // a loaded PNG gives the texture its size
                }
                return tex;
            }
        }

        public static string EscapeURL(string s)
        {
            return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+");
        }

        /// <summary>
        /// Dispose does nothing here, so a pending request runs on to its end; Unity's Dispose
        /// aborts the download.
        /// </summary>
        public void Dispose() { }
    }
}
