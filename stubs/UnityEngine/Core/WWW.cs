// Stand-in for UnityEngine.WWW and WWWForm (Unity engine): real HTTP in the background (file:// from disk); UNITY_HOST_MAP sends a named host to this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<(string name, byte[] value, string file, string mime)> fields = new List<(string, byte[], string, string)>();
        readonly string boundary = "----UnityForm" + Guid.NewGuid().ToString("N");
        public void AddField(string fieldName, string value) => fields.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, null));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        bool Multipart => fields.Any(f => f.file != null);
        public Dictionary<string, string> headers => new Dictionary<string, string> { ["Content-Type"] = Multipart ? "multipart/form-data; boundary=" + boundary : "application/x-www-form-urlencoded" };
        public byte[] data
        {
            get
            {
                if (!Multipart)
                    return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.name) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(f.value)))));
                var ms = new MemoryStream();
                void W(string s) { var b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
                foreach (var f in fields)
                {
                    W("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\"" + (f.file != null ? "; filename=\"" + f.file + "\"\r\nContent-Type: " + f.mime : "") + "\r\n\r\n");
                    ms.Write(f.value, 0, f.value.Length);
                    W("\r\n");
                }
                W("--" + boundary + "--\r\n");
                return ms.ToArray();
            }
        }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task task;
        byte[] result;
        string err;
        Dictionary<string, string> respHeaders = new Dictionary<string, string>();

        public WWW(string url) : this(url, (byte[])null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            task = Task.Run(() => Fetch(url, postData, headers));
        }

        async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                var uri = MapHost(new Uri(url));
                if (uri.IsFile) { result = File.ReadAllBytes(uri.LocalPath); return; }
                var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
                if (postData != null) req.Content = new ByteArrayContent(postData);
                foreach (var h in headers ?? new Dictionary<string, string>())
                    if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) { if (req.Content != null) req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value); }
                    else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using var resp = await client.SendAsync(req);
                result = await resp.Content.ReadAsByteArrayAsync();
                respHeaders = resp.Headers.Concat(resp.Content.Headers).ToDictionary(h => h.Key.ToUpperInvariant(), h => string.Join(", ", h.Value));
                if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (Exception e) { err = e.InnerException?.Message ?? e.Message; result ??= new byte[0]; }
        }

        // UNITY_HOST_MAP="name=127.0.0.1:port,..."
        static Uri MapHost(Uri uri)
        {
            foreach (var entry in (Environment.GetEnvironmentVariable("UNITY_HOST_MAP") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                var kv = entry.Split('=', 2);
                if (kv.Length < 2 || !kv[0].Trim().Equals(uri.Host, StringComparison.OrdinalIgnoreCase)) continue;
                var to = kv[1].Trim().Split(':');
                var b = new UriBuilder(uri) { Host = to[0] };
                b.Port = to.Length > 1 ? int.Parse(to[1]) : -1;
                return b.Uri;
            }
            return uri;
        }

        internal bool WaitDone() { task.Wait(TimeSpan.FromSeconds(60)); return true; }

        public string url { get; }
        public bool isDone => task.IsCompleted;
        /// <summary>
        /// Unity reports fractional download progress; here it stays 0 until the request finishes,
        /// then jumps to 1.
        /// </summary>
        public float progress => isDone ? 1 : 0;
        public string error => isDone ? err : null;
        public byte[] bytes => isDone && result != null ? result : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
        /// <summary>
        /// Unity decodes the downloaded image; this returns a new 1×1 texture named after the URL
        /// on each call and ignores the downloaded bytes.
        /// </summary>
        public Texture2D texture => new Texture2D(1, 1) { name = url };
        public void LoadImageIntoTexture(Texture2D tex) => tex.LoadImage(bytes);
        /// <summary>
        /// Does nothing, so an unfinished request keeps running, whereas Unity's Dispose aborts it.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) => s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+");
    }
}
