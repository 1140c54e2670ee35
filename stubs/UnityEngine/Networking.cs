// Stand-in for the Unity engine's web requests (UnityEngine.Networking.UnityWebRequest,
// UnityWebRequestTexture, DownloadHandlerTexture, and UnityEngine.WWWForm): real HTTP through
// HttpClient. SendWebRequest runs the request to its end and returns a done operation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
        private readonly HttpMethod method;
        private readonly string url;
        private readonly WWWForm form;

        public bool useHttpContinue = true;
        /// <summary>Seconds; 0 waits as long as it takes.</summary>
        public int timeout;
        public bool isDone;
        public bool isHttpError;
        public bool isNetworkError;
        public string error;
        public DownloadHandler downloadHandler = new DownloadHandler();

        private UnityWebRequest(HttpMethod method, string url, WWWForm form)
        {
            this.method = method;
            this.url = url;
            this.form = form;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(HttpMethod.Get, uri, null);
        }

        /// <summary>The form goes as application/x-www-form-urlencoded.</summary>
        public static UnityWebRequest Post(string uri, WWWForm form)
        {
            return new UnityWebRequest(HttpMethod.Post, uri, form);
        }

        /// <summary>
        /// This blocks the caller until the response arrives, unlike Unity, whose SendWebRequest
        /// returns at once while the request goes on in the background.
        /// </summary>
        public AsyncOperation SendWebRequest()
        {
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(method, url);
                if (form != null)
                {
                    request.Content = new FormUrlEncodedContent(form.fields);
                    request.Headers.ExpectContinue = useHttpContinue;
                }
                using (CancellationTokenSource cancel = timeout > 0 ? new CancellationTokenSource(timeout * 1000) : new CancellationTokenSource())
                using (HttpResponseMessage response = client.Send(request, cancel.Token))
                {
                    MemoryStream body = new MemoryStream();
                    response.Content.ReadAsStream().CopyTo(body);
                    downloadHandler.data = body.ToArray();
                    if (!response.IsSuccessStatusCode)
                    {
                        isHttpError = true;
                        error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
            isDone = true;
            return new AsyncOperation();
        }

        /// <summary>
        /// Empty in this stub, unlike Unity, where Dispose frees the request's native resources.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class DownloadHandler
    {
        internal byte[] data = new byte[0];

        public string text => Encoding.UTF8.GetString(data);
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        /// <summary>A texture of the downloaded bytes.</summary>
        public static Texture GetContent(UnityWebRequest www)
        {
            // Unity decodes the downloaded image into a Texture2D; this stub keeps the raw bytes
            // undecoded.
            return new Texture(www.downloadHandler.data);
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            UnityWebRequest request = UnityWebRequest.Get(uri);
            request.downloadHandler = new DownloadHandlerTexture();
            return request;
        }
    }
}
