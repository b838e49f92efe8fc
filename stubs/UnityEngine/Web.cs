// Stand-in for Unity's networking: UnityWebRequest and WWW fetch for real, from the file that
// the web-root setting maps https://HOST/PATH to; Caching keeps a bundle by URL and version in
// the data folder. An AssetBundle is a text file listing its assets' names, each a blank
// GameObject of that name. JsonUtility reads public fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using Stubs;

namespace UnityEngine
{
    static class Web
    {
        // Returns the bytes of the file behind the URL, or sets the error.
        internal static byte[] Fetch(string url, out string error)
        {
            error = null;
            var uri = new Uri(url);
            string path = Path.Combine(Engine.WebRoot, uri.Host, uri.AbsolutePath.TrimStart('/'));
            if (File.Exists(path)) return File.ReadAllBytes(path);
            error = "404 Not Found";
            return null;
        }
    }

    public class WWW : IDisposable
    {
        public string url { get; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);
        public Texture2D texture => new Texture2D { name = Path.GetFileName(new Uri(url).AbsolutePath), bytes = bytes };
        public AssetBundle assetBundle { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            // The file is read in the constructor, so the result is complete at once; Unity's WWW
            // downloads over later frames while the caller yields on it.
            bytes = Web.Fetch(url, out string e);
            error = e;
        }
        WWW(string url, byte[] bytes) { this.url = url; this.bytes = bytes; }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            string cached = Path.Combine(Engine.DataPath, "Cache", Uri.EscapeDataString(url) + "." + version);
            WWW www;
            if (File.Exists(cached))
            {
                Debug.Log("Caching: " + url + " version " + version + " from the cache");
                www = new WWW(url, File.ReadAllBytes(cached));
            }
            else
            {
                www = new WWW(url);
                if (www.error == null)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(cached));
                    File.WriteAllBytes(cached, www.bytes);
                }
            }
            if (www.error == null) www.assetBundle = new AssetBundle(www.text);
            return www;
        }

        public void Dispose() { }
    }

    public static class Caching
    {
        public static bool ready => true;
    }

    public class AssetBundle : Object
    {
        readonly GameObject holder = new GameObject("AssetBundle");
        readonly List<GameObject> assets = new List<GameObject>();

        internal AssetBundle(string listing)
        {
            holder.SetActive(false);
            DontDestroyOnLoad(holder);
            foreach (string line in listing.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                var asset = new GameObject(line);
                asset.transform.SetParent(holder.transform);
                assets.Add(asset);
            }
        }

        public Object mainAsset => assets.FirstOrDefault();
        public string[] GetAllAssetNames() => assets.Select(a => a.name).ToArray();
        public Object LoadAsset(string name) => assets.FirstOrDefault(a => a.name == name);
        /// <summary>
        /// Does nothing here; Unity unloads the bundle, and its loaded assets too when the argument
        /// is true.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? "" : System.Text.Encoding.UTF8.GetString(data);
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest
    {
        public string url { get; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        UnityWebRequest(string url) { this.url = url; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);
        // A file behind the web root has no use for headers.
        public void SetRequestHeader(string name, string value) { }

        public UnityWebRequestAsyncOperation Send()
        {
            // The read finishes before Send returns and the error is not kept, so a missing file
            // only leaves data null; Unity's request finishes over frames and reports the error on
            // the request.
            downloadHandler.data = Web.Fetch(url, out _);
            return new UnityWebRequestAsyncOperation();
        }
    }
}

namespace UnityEngine.AI
{
    // Moves straight toward its destination at its speed.
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        public Vector3 destination { get; private set; }
        bool hasPath;
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0f;
        public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }
        void Update()
        {
            if (hasPath) transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
        }
    }
}
