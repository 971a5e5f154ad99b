/*
 * Caches downloaded assets to disk on a background thread. Callers build a WriteFile, which
 * derives its target path from an MD5 of the processed URL. AddFile queues it and ignores URLs
 * already waiting. Start launches a worker that polls the queue, converts each entry to bytes by
 * asset type and writes the file; Dispose aborts that worker. The queue is static, so entries
 * added before Start wait until a worker runs.
 */
using System.IO;
using System.Threading;
using System.Collections.Concurrent;
using UnityEngine;

namespace ETModel
{
    public static class WriteFileHelper
    {
        /// <summary>
        /// Only one worker is kept; Start aborts any earlier one before creating another.
        /// </summary>
        public static Thread writeThread;
        private static ConcurrentQueue<WriteFile> writeQueue = new ConcurrentQueue<WriteFile>();

        public class WriteFile
        {
            public string Url;
            public string FilePath;
            public object Source;
            public bool IsByte;
            public string AssetType;

            public WriteFile(string url, object source, string type, bool isByte = false)
            {
                this.Url = url;
                this.Source = source;
                this.AssetType = type;
                this.IsByte = isByte;
                // The path is the cache folder plus the MD5 of the URL as returned by
                // SubUrlString, with AssetType appended. The same processed URL therefore always
                // maps to the same file.
                this.FilePath = Path.Combine(PathHelper.WWWCachePath, MD5Helper.StringMd5(WWWComponent.Instance.SubUrlString(this.Url)) + this.AssetType);
                
            }
        }

        public static void Start()
        {
            if (writeThread != null)
            {
                writeThread.Abort();
                writeThread = null;
            }
            writeThread = new Thread(WriteFileToLocal);
            // Runs as a background thread, so it does not keep the process alive at exit.
            writeThread.IsBackground = true;
            writeThread.Start();
        }

        public static void Dispose()
        {
            if (writeThread != null)
            {
                writeThread.Abort();
                writeThread = null;
            }
        }

        public static bool AddFile(WriteFile fileInfo)
        {
            // Checks only entries still in the queue, so a URL that was already written can be
            // queued again.
            if (IsWrite(fileInfo.Url))
                return false;
            
            writeQueue.Enqueue(fileInfo);
            return true;
        }

        private static bool IsWrite(string url)
        {
            foreach (var item in writeQueue)
            {
                if (item.Url == url)
                {
                    return true;
                }
            }
            return false;
        }

        private static void WriteFileToLocal()
        {
            WriteFile waitWriteFile;
            while (true)
            {
                // The worker sleeps 100 ms after a successful write or an empty poll. A failed
                // conversion skips the sleep and goes straight to the next entry.
                if (writeQueue.TryDequeue(out waitWriteFile))
                {
                    if (!WriteFileToLocal(waitWriteFile))
                        continue;
                }
                Thread.Sleep(100);
            }
        }

        public static bool WriteFileToLocal(WriteFile writeFile)
        {
            // Starts empty, so an asset type that matches no branch leaves length 0 and is
            // rejected below.
            byte[] bytes = new byte[0];
            if (writeFile.IsByte)
            {
                bytes = writeFile.Source as byte[];
            }
            else
            {
                if (writeFile.AssetType == WWWInfo.AssetType.Texture)
                {
                    // Textures are stored as PNG-encoded data.
                    bytes = (writeFile.Source as Texture2D).EncodeToPNG();
                }
                else if (writeFile.AssetType == WWWInfo.AssetType.AudioClip)
                {
                    AudioClip audioClip = writeFile.Source as AudioClip;
                    // Holds all samples interleaved across channels; for example, 44100 samples in
                    // stereo give 88200 floats, which ToBytes then converts.
                    float[] samples = new float[audioClip.samples * audioClip.channels];
                    Log.Debug($"Write Floats Length:{samples.Length}");
                    audioClip.GetData(samples, 0);
                    bytes = samples.ToBytes();
                    Log.Debug($"Write Bytes Length:{bytes.Length}");
                }
                else if (writeFile.AssetType == WWWInfo.AssetType.Bytes)
                {
                    bytes = writeFile.Source as byte[];
                }
            }

            // Empty data counts as a failure, which the worker follows with no pause.
            if (bytes.Length == 0)
            {
                Log.Warning("Is Write Local Data Length is Zero");
                return false;
            }
            Log.Debug($"缓存资源到本地 size:{bytes.Length / 8}bit url:{writeFile.Url} path:{writeFile.FilePath}");
            StringHelper.CreateDirectory(Path.GetDirectoryName(writeFile.FilePath));
            try
            {
                using (FileStream fs = new FileStream(writeFile.FilePath, FileMode.Create))
                {
                    fs.Write(bytes, 0, bytes.Length);
                }
            }
            catch
            {
                // A write error deletes any partial file. The method still returns true, so only
                // empty data counts as a failure.
                if (File.Exists(writeFile.FilePath))
                    File.Delete(writeFile.FilePath);
            }
            return true;
        }
    }
}
