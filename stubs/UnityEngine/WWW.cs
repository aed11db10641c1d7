// Stand-in for the Unity engine (UnityEngine.WWW, WWWForm). A file path or file:// address is read
// at once; an http(s) address is fetched in the background (a form is posted as multipart data).
// Yielding a WWW in a coroutine waits until it is done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();
        internal readonly List<KeyValuePair<string, byte[]>> mFiles = new List<KeyValuePair<string, byte[]>>();

        public void AddField(string fieldName, string value) { mFields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public void AddBinaryData(string fieldName, byte[] contents) { mFiles.Add(new KeyValuePair<string, byte[]>(fieldName, contents)); }
    }

    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient sClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        readonly string mUrl;
        volatile bool mDone;
        byte[] mBytes = new byte[0];
        string mError;

        public WWW(string url) : this(url, (WWWForm)null) { }

        public WWW(string url, WWWForm form)
        {
            mUrl = url;
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                Task.Run(() => Fetch(form));
                return;
            }
            string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring(7) : url;
            try
            {
                mBytes = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                mError = e.Message;
            }
            mDone = true;
        }

        async Task Fetch(WWWForm form)
        {
            try
            {
                HttpResponseMessage reply;
                if (form == null) reply = await sClient.GetAsync(mUrl);
                else
                {
                    MultipartFormDataContent content = new MultipartFormDataContent();
                    foreach (KeyValuePair<string, string> f in form.mFields) content.Add(new StringContent(f.Value), f.Key);
                    foreach (KeyValuePair<string, byte[]> f in form.mFiles) content.Add(new ByteArrayContent(f.Value), f.Key, f.Key + ".dat");
                    reply = await sClient.PostAsync(mUrl, content);
                }
                mBytes = await reply.Content.ReadAsByteArrayAsync();
                if (!reply.IsSuccessStatusCode) mError = (int)reply.StatusCode + " " + reply.ReasonPhrase;
            }
            catch (Exception e)
            {
                mError = e.Message;
            }
            mDone = true;
        }

        public string url { get { return mUrl; } }

        public bool isDone { get { return mDone; } }

        /// <summary>
        /// This stub gives only 0 until the request is done and 1 after it, unlike Unity, whose
        /// progress rises between 0 and 1 as the download goes on.
        /// </summary>
        public float progress { get { return mDone ? 1f : 0f; } }

        public string error { get { return mDone ? mError : null; } }

        public byte[] bytes { get { return mDone ? mBytes : new byte[0]; } }

        public string text { get { return mDone ? Encoding.UTF8.GetString(mBytes) : ""; } }

        public override bool keepWaiting { get { return !mDone; } }

        /// <summary>
        /// The body is empty in this stub, so a background fetch still running carries on after
        /// disposal; Unity's Dispose aborts a download in progress.
        /// </summary>
        public void Dispose() { }
    }
}
