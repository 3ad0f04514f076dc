// Stand-in of Unity's WWW and WWWForm: real HTTP (GET, or POST of the form: urlencoded, multipart
// when it holds binary data) and file:// reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        internal readonly List<KeyValuePair<string, byte[]>> binaries = new List<KeyValuePair<string, byte[]>>();

        public void AddField(string fieldName, string value)
        {
            Encoding.UTF8.GetBytes(value); // a null value throws here, as in Unity
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddBinaryData(string fieldName, byte[] contents)
        {
            binaries.Add(new KeyValuePair<string, byte[]>(fieldName, contents));
        }

        internal HttpContent Content()
        {
            if (binaries.Count == 0)
            {
                string body = string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)));
                return new StringContent(body, Encoding.UTF8, "application/x-www-form-urlencoded");
            }
            var multipart = new MultipartFormDataContent();
            foreach (var f in fields) multipart.Add(new StringContent(f.Value, Encoding.UTF8), f.Key);
            foreach (var b in binaries)
            {
                bool png = b.Value.Length > 3 && b.Value[0] == 0x89 && b.Value[1] == 'P';
                var part = new ByteArrayContent(b.Value);
                part.Headers.ContentType = new MediaTypeHeaderValue(png ? "image/png" : "application/octet-stream");
                multipart.Add(part, b.Key, b.Key + (png ? ".png" : ".dat"));
            }
            return multipart;
        }
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly string url;
        readonly Task task;
        byte[] bytes = new byte[0];
        string mError;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url ?? throw new ArgumentNullException(nameof(url));
            if (url.StartsWith("file://"))
            {
                // The file is read at once in the constructor, so isDone is already true. Unity's
                // WWW completes such reads asynchronously.
                string path = url.Substring("file://".Length);
                if (File.Exists(path)) bytes = File.ReadAllBytes(path);
                else mError = "Couldn't open file " + path;
                task = Task.CompletedTask;
                return;
            }
            task = Fetch(form);
            Scene.requests.Add(this);
        }

        async Task Fetch(WWWForm form)
        {
            try
            {
                var response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, form.Content());
                bytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) mError = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                mError = e.Message;
            }
        }

        internal void Wait()
        {
            try { task.Wait(); } catch (AggregateException) { }
        }

        public bool isDone { get { return task.IsCompleted; } }
        public string error { get { return isDone ? mError : null; } }
        public string text { get { return isDone ? Encoding.UTF8.GetString(bytes) : ""; } }
        public Texture2D texture { get { return new Texture2D(isDone ? bytes : new byte[0], url); } }

        /// <summary>Releases the downloaded bytes; text and texture are empty afterwards.</summary>
        public void Dispose() { bytes = new byte[0]; }
    }
}
