/*
 * Wraps one UnityWebRequest so a caller can await it. DownloadAsync creates a GET request, sends
 * it at once and returns a fresh ETTask. The caller must keep calling Update, which completes that
 * task once the request is done. The object holds one request and one task at a time, and Dispose
 * releases the request.
 */
using System;
using UnityEngine.Networking;

namespace ETModel
{
    /// <summary>
    /// One request, sent at once and awaited until a frame's Update sees it done.
    /// </summary>
    public class UnityWebRequestAsync : Entity
    {
        public UnityWebRequest Request;

        private ETTask tcs;

        public void Update()
        {
            // tcs is null before any download and after completion, so each task is completed only
            // once.
            if (this.tcs == null || !this.Request.isDone)
            {
                return;
            }
            // The field is cleared before the task completes, so a download started from within
            // that completion keeps its new task.
            ETTask task = this.tcs;
            this.tcs = null;
            // Any error text fails the task with that text in the message. Otherwise the task
            // succeeds and the response stays on Request for the caller to read.
            if (!string.IsNullOrEmpty(this.Request.error))
            {
                task.SetException(new Exception($"request error: {this.Request.error}"));
                return;
            }
            task.SetResult();
        }

        public ETTask DownloadAsync(string url)
        {
            // Expects no download pending on this object, since a new call overwrites both Request
            // and the task.
            this.tcs = new ETTask();
            this.Request = UnityWebRequest.Get(url);
            this.Request.SendWebRequest();
            return this.tcs;
        }

        public ETTask DownloadAsync(string url, DownloadHandler downloadHandler)
        {
            this.tcs = new ETTask();
            this.Request = UnityWebRequest.Get(url);
            this.Request.downloadHandler = downloadHandler;
            this.Request.SendWebRequest();
            return this.tcs;
        }

        public override void Dispose()
        {
            if (this.IsDisposed)
            {
                return;
            }
            base.Dispose();

            // Request is null when no download was started, and a pending task is dropped without
            // completing.
            this.Request?.Dispose();
            this.Request = null;
            this.tcs = null;
        }
    }
}
