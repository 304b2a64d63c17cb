// Stand-in for the Unity engine's WWW and WWWForm, over HttpClient (which follows the http_proxy
// setting), one connection a request. error is null on success, "Could not connect ..." when no connection is made and
// "CODE Reason" on an HTTP error status.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Runs each request as a task on one shared HttpClient with a 30-second timeout and counts
    /// started and pending requests; isDone, error and bytes read the task's result once it
    /// completes.
    /// </summary>
    public class WWW : IDisposable
    {
        private static HttpClient client;
        internal static int pending;
        internal static int started;

        private readonly Task<Result> _task;

        private class Result
        {
            public byte[] bytes = new byte[0];
            public string error;
        }

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            client = client ?? new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
            System.Threading.Interlocked.Increment(ref pending);
            System.Threading.Interlocked.Increment(ref started);
            _task = Send(url, postData, headers);
            _task.ContinueWith(t => System.Threading.Interlocked.Decrement(ref pending), TaskContinuationOptions.ExecuteSynchronously);
        }

        private static async Task<Result> Send(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var result = new Result();
            try
            {
                if (url.StartsWith("file://"))
                {
                    result.bytes = File.ReadAllBytes(new Uri(url).LocalPath);
                    return result;
                }
                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                request.Headers.ConnectionClose = true;
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    if (headers != null)
                    {
                        foreach (var h in headers) request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
                using (var response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    result.bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode) result.error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                result.error = "Could not connect to host: " + e.Message;
            }
            return result;
        }

        public string url { get; }
        public bool isDone { get { return _task.IsCompleted; } }
        public string error { get { return isDone ? _task.Result.error : null; } }
        public byte[] bytes { get { return isDone ? _task.Result.bytes : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Texture2D textureNonReadable { get { return Texture2D.FromBytes(bytes); } }

        /// <summary>
        /// Does nothing, so a started request runs on; Unity's Dispose aborts it.
        /// </summary>
        public void Dispose() { }
    }

    public class WWWForm
    {
        private readonly StringBuilder _body = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            if (_body.Length > 0) _body.Append('&');
            _body.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? string.Empty));
        }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public byte[] data { get { return Encoding.UTF8.GetBytes(_body.ToString()); } }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }
    }
}
