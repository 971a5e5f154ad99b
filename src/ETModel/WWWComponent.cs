/*
 * Downloads textures, sprites, audio clips, raw bytes and videos by URL. It keeps one WWWInfo
 * entry per URL in memory and a copy of the data on disk. Every public loader goes through
 * LoadFromWeb, which either waits on an existing entry or creates one and fills it through
 * DownloadTexture or DownloadBytes. Those two read the disk copy, named by the MD5 of the URL,
 * when it exists, and otherwise fetch remotely and queue the bytes to WriteFileHelper. Awake must
 * run first: it publishes Instance and starts WriteFileHelper, which Dispose stops after disposing
 * every entry.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace ETModel
{
    /// <summary>
    /// Forwards the awake event to WWWComponent.Awake, which sets up the singleton and starts the
    /// file writer.
    /// </summary>
    [ObjectSystem]
    public class WWWComponentAwakeSystem : AwakeSystem<WWWComponent>
    {
        public override void Awake(WWWComponent self)
        {
            self.Awake();
        }
    }

    /// <summary>
    /// 用UnityWebRequest替换www
    /// </summary>
    public class WWWComponent : Entity
    {
        /// <summary>
        /// Set only in Awake, so it refers to the most recently awakened component.
        /// </summary>
        public static WWWComponent Instance { get; private set; }

        /// <summary>
        /// Cache keyed by the exact URL string. Entries remain here after a failed load and after
        /// UnLoad, and only Dispose removes them. The key ignores asset type, so a later load with
        /// another type gets the entry filled by the first load.
        /// </summary>
        private readonly  Dictionary<string, WWWInfo> wwwInfos = new Dictionary<string, WWWInfo>();


        public void Awake()
        {
            Instance = this;
            
            //用来把下载的文件写入本地
            WriteFileHelper.Start();
        }

        public override void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }
            
            base.Dispose();
            
            // Each entry is disposed and the map cleared before the writer is stopped.
            foreach(var info in wwwInfos)
            {
                info.Value.Dispose();
            }
            wwwInfos.Clear();

            WriteFileHelper.Dispose();
        }

        /// <summary>
        /// Drops one reference to a cached entry and returns true. It returns false for an unknown
        /// URL, an entry carrying an Error message, or an entry whose RefCount is already 0. The
        /// entry stays cached even at 0.
        /// </summary>
        public bool UnLoad(string url)
        {
            WWWInfo wwwInfo;
            if (wwwInfos.TryGetValue(url, out wwwInfo))
            {
                if (!string.IsNullOrEmpty(wwwInfo.Error))
                {
                    return false;
                }
                // In this class RefCount is raised only when a load hits a finished cache entry.
                // An entry loaded just once therefore sits at 0, and UnLoad returns false for it.
                if (wwwInfo.RefCount <= 0)
                {
                    return false;
                }
                wwwInfo.RefCount--;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 加载图片资源 
        /// </summary>
        /// <param name="url">本地资源地址</param>
        /// <param name="callBack">回调</param>
        public async ETTask<Sprite> LoadSprite(string url, System.Action<Sprite> callBack = null)
        {
            // LoadFromWeb passes the shared entry through this callback, or null for an empty URL.
            // Sprite and texture loads both use ".png", so they share one entry and one disk file
            // per URL.
            WWWInfo wwwInfo = null;
            await LoadFromWeb(url, (info) => { wwwInfo = info; }, ".png");
       
            // The Sprite getter builds and caches a sprite from the entry's texture on first
            // access, so this check also creates it.
            if (wwwInfo == null || !string.IsNullOrEmpty(wwwInfo.Error) || wwwInfo.Sprite == null)
            {
                Log.Error("加载资源 Error URL:" + url);
                callBack?.Invoke(null);
                return null;
            }

            callBack?.Invoke(wwwInfo.Sprite);
            return wwwInfo.Sprite;
        }

        /// <summary>
        /// 加载Texture资源 
        /// </summary>
        /// <param name="url">本地资源地址</param>
        /// <param name="callback">回调</param>
        public async ETTask<Texture2D> LoadTexture(string url, System.Action<Texture2D> callback = null)
        {
            WWWInfo wwwInfo = null;
            // Same path as LoadSprite, but the caller gets the cached Texture2D that every other
            // load of this URL also receives.
            await LoadFromWeb(url, (info) => { wwwInfo = info; }, ".png");
           
            if (wwwInfo == null || !string.IsNullOrEmpty(wwwInfo.Error) || wwwInfo.Texture == null)
            {
                Log.Error("加载资源 Error URL:" + url);
                callback?.Invoke(null);
                return null;
            }

            callback?.Invoke(wwwInfo.Texture);
            return wwwInfo.Texture;
        }

        /// <summary>
        /// 加载AudioClip
        /// 日志显示的错误请查找代码别处错误
        /// </summary>
        /// <param name="url">本地资源地址</param>
        /// <param name="callback">回调</param>
        public async ETTask<AudioClip> LoadAudioClip(string url, System.Action<AudioClip> callback = null)
        {
            WWWInfo wwwInfo = null;
            // Audio is fetched as raw bytes under the ".audioclip" suffix. The clip itself is
            // decoded from those bytes by the AudioClip getter during the check below.
            await LoadFromWeb(url, (info) => { wwwInfo = info; }, ".audioclip");
           

            if (wwwInfo == null || !string.IsNullOrEmpty(wwwInfo.Error) || wwwInfo.AudioClip == null)
            {
                if (wwwInfo == null)
                {
                    Log.Error("加载资源 Error:wwwInfo == null");
                }
                else
                    Log.Error("加载资源 Error:" + url);
                // The null-conditional operators let this line run when wwwInfo is null; it then
                // prints empty values.
                Log.Error($"加载资源 Error URL:{wwwInfo?.Error} clip is null:{wwwInfo?.AudioClip == null}");
                callback?.Invoke(null);
                return null;
            }

            callback?.Invoke(wwwInfo.AudioClip);
            return wwwInfo.AudioClip;
        }

        /// <summary>
        /// 加载byte []
        /// BT数据或  图片 或  音频
        /// 目录和  本地 不一样
        /// 根据需求  来给加后缀
        /// </summary>
        /// <param name="url">URL.</param>
        public async ETTask<byte[]> LoadBytes(string url, System.Action<byte[]> callback = null)
        {
            WWWInfo wwwInfo = null;
            // Bytes hold the raw response body, or the disk copy stored under the URL's MD5 plus
            // ".bytes".
            await LoadFromWeb(url, (info) => { wwwInfo = info; }, ".bytes");
    
            if (wwwInfo == null || !string.IsNullOrEmpty(wwwInfo.Error) || wwwInfo.Bytes == null)
            {
                Log.Error("加载资源 Error URL:" + url);
                callback?.Invoke(null);
                return null;
            }
            callback?.Invoke(wwwInfo.Bytes);
            return  wwwInfo.Bytes;
        }

        public string SubUrlString(string url)
        {
            try
            {
                int EndIndex = url.IndexOf(".mp4");
                int StartIndex = 0;
                for (int i = EndIndex - 1; i >= 0; i--)
                {
                    if (url[i].Equals('/'))
                    {
                        StartIndex = i;
                        break;
                    }
                }
                // When ".mp4" is absent, IndexOf gives -1, the loop never runs and StartIndex
                // stays 0, so the whole URL is returned. The same happens when the only '/' found
                // is at index 0.
                if (EndIndex == 0 || StartIndex == 0)
                    return url;
                return url.Substring(StartIndex + 1, EndIndex - StartIndex - 1);
            }
            catch (Exception e)
            {
                Log.Error(" SubUrlString "+e);
                return url;
            }
        }

        /// <summary>
        /// 本地没有就返回远程URL 远程URL不存在 就返回空URL
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public string LoadVideo(string url, bool download = false)
        {
            // Without download, the remote URL is returned only while a network is present.
            // Offline, a toast is shown and an empty string is returned.
            if (!download)
            {//不需要下载
                if (AppHelper.HasNetwork)
                    return url;
                else
                {
                    SDKManager.ShowToast("网络异常，请检查网络状态！");
                    return string.Empty;
                }
            }

            // The disk name is the MD5 of the bare file name, not of the full URL. The same video
            // name under different hosts or folders therefore maps to one file.
            string videoName = SubUrlString(url);
            string path = Path.Combine(PathHelper.WWWCachePath, MD5Helper.StringMd5(videoName) + ".mp4");
            bool exist = File.Exists(path);
            Log.Debug(" ~~~ LoadVideo url:" + url + " videoName:" + videoName + " from " + (exist ? "本地" : "远程下载"));
            if (exist)
            {
                return path;
            }
            else
            {
                // On a miss, the download starts in the background and the remote URL is returned
                // at once, without waiting for it.
                if (AppHelper.HasNetwork)
                    DownLoadVideo(url);
                else
                {
                    SDKManager.ShowToast("网络异常，请检查网络状态！");
                    url = string.Empty;
                }
                return url;
            }
        }

        /// <summary>
        /// Being async void, this cannot be awaited by callers and does not hand its exceptions
        /// back to them. The downloaded body is queued to WriteFileHelper under the URL with the
        /// ".mp4" suffix.
        /// </summary>
        private async void DownLoadVideo(string url)
        {
            using (UnityWebRequestAsync webRequest = ComponentFactory.CreateWithParent<UnityWebRequestAsync>(this, true))
            {
                Log.Debug(" video " + url + " 本地没有,异步开启下载线程写入本地 ");
                await webRequest.DownloadAsync(url);
                byte[] bytes = webRequest.Request.downloadHandler.data;
                WriteFileHelper.AddFile(new WriteFileHelper.WriteFile(url, bytes, ".mp4", true));
            }
        }
        
        /// <summary>
        /// 从网络获取对象  
        /// </summary>
        /// <param name="url"></param>
        /// <param name="callback">获得对象后 进行的自定义后续操作</param>
        /// <param name="assetType">
        /// .bytes -接受一个WWWInfo 后面自定义读取info.bytes
        /// .png .jpg - texture2d 或 Sprite 
        /// .audioclip - audioclip
        /// 强烈建议 用路径匹配方式  读取WWWInfo 此方法给中途需要过度特效的需求
        /// </param>
        /// <returns> 可以return 也可以在CallBack里面 获得资源 </returns>
        private async ETTask<WWWInfo> LoadFromWeb(string url, System.Action<WWWInfo> callback,string assetType)
        {
            // An empty URL reports null through the callback and creates no cache entry.
            if (string.IsNullOrEmpty(url))
            {
                Log.Error("下载资源 URL Is Null Or Empty");
                callback(null);
                return null;
            }
            //曾经下载过  或  正在下载
            if (wwwInfos.TryGetValue(url, out var info))
            {
                Log.Debug($"WWW Load Asset url(from cache):{url}");
                // This caller's callback is appended to the entry's delegate, which is invoked
                // at the end of this call and then removed, so later loads do not call it again.
                info.CallBack += callback;
                //重复的下载可以享受到进度
                while (info.State == WWWInfo.StateType.Begin)
                {
                    await TimerComponent.Instance.WaitAsync(100);
                }
                // Only a finished hit adds a reference. Waiting on an entry that failed leaves
                // RefCount unchanged.
                if (info.State == WWWInfo.StateType.Finish)
                {
                    info.RefCount++;
                }
                Log.Debug($"WWW Load Asset url(from cache) End State:{info.State} {url}");
            }
            else
            {
                Log.Debug($"WWW Load Asset url(from www):{url}");
                //从网络获取 
                info = ComponentFactory.CreateWithParent<WWWInfo>(this, true);
                // The entry is added before any await. Concurrent loads of the same URL then find
                // it in Begin state and wait instead of downloading again.
                wwwInfos.Add(url, info);
                info.Url = url;
                info.CallBack = callback;
                try
                {
                    // The suffix picks the fetch. ".png" decodes a texture, ".audioclip" and
                    // ".bytes" keep the raw body, and any other value, ".mp4" included, marks the
                    // entry failed.
                    switch (assetType)
                    {
                        case ".png":
                            info.Texture = await DownloadTexture(url);
                            // A null result marks the entry failed without setting Error. The
                            // typed loaders also check the asset for null.
                            info.State = info.Texture == null ? WWWInfo.StateType.Error : WWWInfo.StateType.Finish;
                            break;
                        case ".audioclip":
                        case ".bytes":
                            info.Bytes = await DownloadBytes(url, assetType);
                            info.State = info.Bytes == null ? WWWInfo.StateType.Error : WWWInfo.StateType.Finish;
                            break;
                        default:
                            info.Error = "资源类型参数异常 " + assetType;
                            info.State = WWWInfo.StateType.Error;
                            break;
                    }
                    Log.Debug($"WWW Asset url(from www) End State:{info.State} {url}");
                }
                catch (Exception e)
                {
                    // After an exception the entry stays cached in Error with the exception
                    // message. Later loads of this URL get it back without a new request.
                    info.State = WWWInfo.StateType.Error;
                    info.Error = e.Message;
                    Log.Error("WWW Load Error Web加载异常:" + info.Error + "/n " + url);
                }
            }
            // Invokes the entry's whole delegate. At this point it holds this caller's callback
            // plus any appended by cached loads that have not yet removed theirs.
            info.CallBack(info);
            info.CallBack -= callback;
            return info;
        }


        /// <summary>
        /// 只从网络获取Texture2D 
        /// 一般getWWWInfo 直接取缓存 来源都从CallBack 处理
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private async ETTask<Texture2D> DownloadTexture(string url)
        {
            using (UnityWebRequestAsync webRequest = ComponentFactory.CreateWithParent<UnityWebRequestAsync>(this, true))
            {
                string fileName = Path.Combine(PathHelper.WWWCachePath, MD5Helper.StringMd5(url) + ".png");
                bool find = File.Exists(fileName);
                string webUrl = find ? "file://" + fileName : url;
                Log.Debug("WWW 加载图片... from " + (find ? "本地" : "远程"));
                DownloadHandlerTexture texture = new DownloadHandlerTexture();
                await webRequest.DownloadAsync(webUrl, texture);
                // Only a remote fetch is queued for writing, so a disk hit is not written again.
                // texture.data is the raw downloaded body, not the decoded pixels.
                if (!find)
                    WriteFileHelper.AddFile(new WriteFileHelper.WriteFile(url, texture.data, ".png", true));
                return texture.texture;
            }
        }
    
        /// <summary>
        /// 只从网络获取字节码数据
        ///将字节码  保存成文件 
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private async ETTask<byte[]> DownloadBytes(string url, string assetType = ".bytes")
        {
            using (UnityWebRequestAsync webRequest = ComponentFactory.CreateWithParent<UnityWebRequestAsync>(this, true))
            {
                // Same disk lookup as DownloadTexture, but the suffix comes from assetType, so
                // ".bytes" and ".audioclip" copies of one URL are separate files.
                string fileName = Path.Combine(PathHelper.WWWCachePath, MD5Helper.StringMd5(url) + assetType);
                bool find = File.Exists(fileName);
                string webUrl = find ? "file:///" + fileName : url;
                Log.Debug("加载 " + assetType + " ... from  " + (find ? "本地" : "远程"));
                await webRequest.DownloadAsync(webUrl);
                byte[] bytes = webRequest.Request.downloadHandler.data;
                if (!find)
                    WriteFileHelper.AddFile(new WriteFileHelper.WriteFile(url, bytes, assetType, true));
                return bytes;
            }
        }


        /// <summary>
        /// 本地WWWInfo存在请求
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private WWWInfo GetWWWInfo(string url)
        {
            // Returns null for an unknown URL and logs it. SaveToLocal uses the null to decide
            // whether to create an entry.
            if (!wwwInfos.TryGetValue(url, out var wwwInfo))
            {
                Log.Debug($"资源:{url} 还没加载");
            }
            return wwwInfo;
        }

        #region 写文件
        /// <summary>
        /// 保存本地的png图
        /// </summary>
        /// <param name="url"></param>
        /// <param name="texture"></param>
        public string SaveToLocal(string url, Texture2D texture)
        {
            // An existing entry is left unchanged. Only a new URL gets an entry marked loaded
            // (Finish), so later loads of it are served from memory.
            WWWInfo info = GetWWWInfo(url);
            if (info == null)
            {
                info = ComponentFactory.CreateWithParent<WWWInfo>(this, true);
                wwwInfos.Add(url, info);
                info.Url = url;
                info.State = WWWInfo.StateType.Finish;
                info.Texture = texture;
            }
            // The texture is encoded to PNG and queued for writing even when an entry for the URL
            // already existed.
            WriteFileHelper.WriteFile file = new WriteFileHelper.WriteFile(url, texture.EncodeToPNG(), ".png", true);
            WriteFileHelper.AddFile(file);
            return file.FilePath;
        }

        /// <summary>
        /// Same rule as the texture overload: a new URL gets a finished entry holding these bytes,
        /// an existing entry is left as is, and the bytes are queued under assetType.
        /// </summary>
        public string SaveToLocal(string url, byte[] bytes, string assetType = ".bytes")
        {
            WWWInfo info = GetWWWInfo(url);
            if (info == null)
            {
                info = ComponentFactory.CreateWithParent<WWWInfo>(this, true);
                wwwInfos.Add(url, info);
                info.Url = url;
                info.State = WWWInfo.StateType.Finish;
                info.Bytes = bytes;
            }

            WriteFileHelper.WriteFile file = new WriteFileHelper.WriteFile(url, bytes, assetType, true);
            WriteFileHelper.AddFile(file);
            return file.FilePath;
        }

        public string SaveToLocal(string url, AudioClip audio)
        {
            WWWInfo info = GetWWWInfo(url);
            if (info == null)
            {
                info = ComponentFactory.CreateWithParent<WWWInfo>(this, true);
                wwwInfos.Add(url, info);
                info.Url = url;
                info.State = WWWInfo.StateType.Finish;
                // The public AudioClip property has no setter, so the backing field is set. The
                // getter then returns this clip without decoding Bytes.
                info.audioClip = audio;
            }
            // Unlike the other overloads, this passes the clip object rather than bytes and hands
            // it to WriteFileToLocal instead of AddFile.
            WriteFileHelper.WriteFile file = new WriteFileHelper.WriteFile(url, audio, ".audioclip", false);
            WriteFileHelper.WriteFileToLocal(file);
            return file.FilePath;
        }
        #endregion
    }
}
