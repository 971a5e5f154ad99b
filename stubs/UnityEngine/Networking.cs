// Stand-in for Unity: UnityEngine.Networking web requests (a real transfer on a worker thread) and download handlers.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private readonly string url;
        private volatile bool done;
        private volatile WebRequest web;

        private UnityWebRequest(string url) => this.url = url;

        public DownloadHandler downloadHandler { get; set; }

        public bool isDone => this.done;

        public string error { get; private set; }

        public static UnityWebRequest Get(string url) => new UnityWebRequest(url) { downloadHandler = new DownloadHandlerBuffer() };

        /// <summary>
        /// Unity's SendWebRequest returns an async operation to yield on; this returns nothing, so
        /// callers must poll isDone, which the worker thread sets.
        /// </summary>
        public void SendWebRequest()
        {
            new Thread(this.Transfer) { IsBackground = true }.Start();
        }

        public void Dispose() => this.web?.Abort();

        private void Transfer()
        {
            try
            {
                byte[] data = this.url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? File.ReadAllBytes(LocalPath(this.url)) : this.Download();
                this.downloadHandler?.Receive(data);
            }
            catch (Exception e)
            {
                this.error = e.Message;
            }
            this.done = true;
        }

        // However many slashes follow "file:", the rest is an absolute path.
        private static string LocalPath(string url)
        {
            string path = url.Substring("file:".Length).TrimStart('/');
            return Path.DirectorySeparatorChar == '/' ? "/" + path : path;
        }

        private byte[] Download()
        {
            this.web = WebRequest.Create(this.url);
            using (WebResponse response = this.web.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                MemoryStream data = new MemoryStream();
                stream.CopyTo(data);
                return data.ToArray();
            }
        }
    }

    public abstract class DownloadHandler
    {
        public byte[] data { get; private set; }

        internal virtual void Receive(byte[] bytes) => this.data = bytes;
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        public Texture2D texture { get; private set; }

        internal override void Receive(byte[] bytes)
        {
            base.Receive(bytes);
            this.texture = Texture2D.FromPng(bytes);
        }
    }
}
