// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm; a file:// address is read from disk, an http address on this
// machine is fetched (posting the form's fields), any other is never called.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    // Keeps the text fields it posts; binary data is not sent.
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            m_Fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddBinaryData(string fieldName, byte[] contents)
        {
        }
    }

    // Done as soon as it is made: the answer's contents, or an error.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient();

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            Uri uri;
            if (url.StartsWith("file://"))
            {
                string path = Uri.UnescapeDataString(url.Substring("file://".Length));
                if (File.Exists(path))
                {
                    bytes = File.ReadAllBytes(path);
                }
                else
                {
                    error = "Couldn't open file " + path;
                }
            }
            else if (Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.Scheme == "http" && uri.IsLoopback)
            {
                HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, uri);
                if (form != null)
                {
                    request.Content = new FormUrlEncodedContent(form.m_Fields);
                }
                try
                {
                    using (HttpResponseMessage response = s_Client.Send(request))
                    {
                        bytes = response.Content.ReadAsByteArrayAsync().Result;
                        if (!response.IsSuccessStatusCode)
                        {
                            error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
                catch (HttpRequestException e)
                {
                    error = e.Message;
                }
            }
            else
            {
                error = "no network";
            }
        }

        public bool isDone
        {
            get { return true; }
        }

        public string error { get; private set; }

        public byte[] bytes { get; private set; } = new byte[0];

        public string text
        {
            get { return new StreamReader(new MemoryStream(bytes), true).ReadToEnd(); }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public void Dispose()
        {
        }
    }
}
