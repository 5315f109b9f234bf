// Stand-in for the Unity engine: the network and the Android device.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    // file:// reads the file; http and https are fetched in the background by HttpClient, which takes
    // the process's proxy setting (http_proxy, or HttpClient.DefaultProxy) each time one is made.
    public class WWW
    {
        readonly string url;
        readonly Task fetch;
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);

        public WWW(string url)
        {
            this.url = url;
            if (!url.StartsWith("file://")) { fetch = Fetch(); return; }
            try { bytes = File.ReadAllBytes(new Uri(url).LocalPath); }
            catch (Exception e) { error = e.Message; }
            fetch = Task.CompletedTask;
        }

        async Task Fetch()
        {
            using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
            try
            {
                using HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false);
                byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                bytes = body;
            }
            catch (Exception e) { error = e.Message; }
        }

        // The frame that asks waits for the fetch, as on a fast network, so a run goes the same each time.
        public bool isDone => fetch.Wait(TimeSpan.FromSeconds(15));

        // The PNG decoded, with its real size; named after the file.
        public Texture2D texture
        {
            get
            {
                if (!isDone || error != null) return null;
                Texture2D tex = Texture2D.Decode(bytes);
                tex.name = Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath);
                return tex;
            }
        }
    }

    // The device is not here: a call is logged; the Android side's answer is the host's part (SendMessage).
    public class AndroidJavaObject
    {
        internal readonly string name;
        internal AndroidJavaObject(string name) { this.name = name; }
        public void Call(string methodName, params object[] args) =>
            Host.Log("android call " + name + "." + methodName + "(" + string.Join(", ", args) + ")");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public FieldType GetStatic<FieldType>(string fieldName) => (FieldType)(object)new AndroidJavaObject(name + "." + fieldName);
    }
}
