// Stand-in for UnityEngine.WWW and WWWForm (the engine's web requests): a real fetch of http(s):// and file:// URLs,
// started at construction and finished in the background; a form makes it a POST. When the environment variable
// WWW_REDIRECT holds a base address (http://127.0.0.1:PORT), every http(s) request goes there with its own path and
// query.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient();

        private readonly object gate = new object();
        private bool done;
        private byte[] data;
        private string errorText;
        private Texture2D textureValue;

        public string url { get; private set; }

        public WWW(string url)
            : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            Task.Run(() => Fetch(url, form));
        }

        public bool isDone
        {
            get { lock (gate) { return done; } }
        }

        // Null while loading and on success.
        public string error
        {
            get { lock (gate) { return errorText; } }
        }

        public byte[] bytes
        {
            get { lock (gate) { return data ?? new byte[0]; } }
        }

        public string text
        {
            get
            {
                byte[] b = bytes;
                int start = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, start, b.Length - start);
            }
        }

        public Texture2D texture
        {
            get
            {
                lock (gate)
                {
                    if (textureValue == null && done)
                    {
                        textureValue = new Texture2D(0, 0);
                        textureValue.LoadImage(data);
                    }
                    return textureValue;
                }
            }
        }

        private async Task Fetch(string address, WWWForm form)
        {
            byte[] result = null;
            string failure = null;
            try
            {
                Uri uri = new Uri(address);
                if (uri.IsFile)
                {
                    result = await File.ReadAllBytesAsync(uri.LocalPath);
                }
                else
                {
                    string redirect = Environment.GetEnvironmentVariable("WWW_REDIRECT");
                    if (!string.IsNullOrEmpty(redirect) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                    {
                        uri = new Uri(redirect.TrimEnd('/') + uri.PathAndQuery);
                    }
                    HttpResponseMessage response;
                    if (form != null)
                    {
                        response = await client.PostAsync(uri, new FormUrlEncodedContent(form.fields));
                    }
                    else
                    {
                        response = await client.GetAsync(uri);
                    }
                    using (response)
                    {
                        result = await response.Content.ReadAsByteArrayAsync();
                        if (!response.IsSuccessStatusCode)
                        {
                            failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
            lock (gate)
            {
                data = result;
                errorText = failure;
                done = true;
            }
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)));
        }

        // The form as the body of a POST (application/x-www-form-urlencoded).
        public byte[] data
        {
            get { return new FormUrlEncodedContent(fields).ReadAsByteArrayAsync().Result; }
        }
    }
}
