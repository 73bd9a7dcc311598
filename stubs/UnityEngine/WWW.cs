// Stand-in for Unity's WWW and WWWForm: real HTTP through HttpClient. With WWW_BASE set, every
// request goes to that address, keeping its path and query.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task task;
        byte[] bytes;
        public string error;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) { task = Send(url, postData, headers); }

        public bool isDone { get { return task.IsCompleted; } }

        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }

        /// <summary>
        /// A new empty Texture2D on each read; Unity decodes the downloaded image into the texture.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(); } }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }

        internal static string Address(string url)
        {
            string baseUrl = Environment.GetEnvironmentVariable("WWW_BASE");
            return string.IsNullOrEmpty(baseUrl) ? url : baseUrl.TrimEnd('/') + new Uri(url).PathAndQuery;
        }

        // error is null on a 2xx answer, else the status or the failure; a header HTTP refuses is left out.
        async Task Send(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, Address(url));
                if (postData != null) request.Content = new ByteArrayContent(postData);
                if (headers != null)
                {
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null) request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
                HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false);
                bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
        }
    }

    public class WWWForm
    {
        readonly List<string> fields = new List<string>();

        public void AddField(string fieldName, string value) { fields.Add(WWW.EscapeURL(fieldName) + "=" + WWW.EscapeURL(value)); }

        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }

        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
    }
}
