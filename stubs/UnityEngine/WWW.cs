// Stand-in for Unity's UnityEngine.WWW: a real HTTP GET through HttpClient (so http_proxy applies), or a read of a
// file:// path; a coroutine that yields it waits until it is done.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task<byte[]> task;

        public string url { get; }

        public WWW(string url)
        {
            this.url = url;
            task = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)
                ? Task.Run(() => File.ReadAllBytes(new Uri(url).LocalPath))
                : Fetch(url);
        }

        static async Task<byte[]> Fetch(string url)
        {
            using HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false);
            byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            if (!response.IsSuccessStatusCode) throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
            return body;
        }

        /// <summary>Nothing is cached: the file or address is read as a plain WWW would.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);

        public bool isDone => task.IsCompleted;
        public override bool keepWaiting => !isDone;
        public float progress => isDone ? 1f : 0f;
        public byte[] bytes => task.IsCompletedSuccessfully ? task.Result : new byte[0];
        public string text => System.Text.Encoding.UTF8.GetString(bytes);
        public string error
        {
            get
            {
                if (!task.IsCompleted || task.IsCompletedSuccessfully) return null;
                Exception e = task.Exception?.GetBaseException();
                return e?.Message ?? "Request failed";
            }
        }
        public void Dispose() { }
    }
}
