using System;
using System.IO;
using ETModel;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class WWWComponentTests : GameTest
    {
        /// <summary>
        /// The "N" format gives a GUID of 32 hex digits with no hyphens, so each test instance gets
        /// a fresh folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public WWWComponentTests()
        {
            Directory.CreateDirectory(this.folder);
            this.StartGame();
        }

        /// <summary>
        /// The file is written first, so the returned URL is a real download source for the loader.
        /// </summary>
        private string Url(string name, byte[] data)
        {
            string path = Path.Combine(this.folder, name);
            File.WriteAllBytes(path, data);
            return "file://" + path;
        }

        private static string CacheFile(string url, string assetType)
        {
            // The expected cache name is the MD5 of the whole URL plus a type suffix, for example
            // ".png".
            return Path.Combine(PathHelper.WWWCachePath, MD5Helper.StringMd5(url) + assetType);
        }

        private static T Wait<T>(ETTask<T> task)
        {
            // The frames are driven until the task completes, so GetResult then reads a finished
            // result.
            FramesUntil(() => task.IsCompleted);
            return task.GetResult();
        }

        [Fact]
        public void ATextureLoadsOnceAndThenFromTheCaches()
        {
            string url = this.Url("icon.png", Png);
            Texture2D got = null;
            Texture2D texture = Wait(WWWComponent.Instance.LoadTexture(url, t => got = t));
            Assert.Equal(1, texture.width);
            // The callback gets the same texture instance the task returns.
            Assert.Same(texture, got);
            Assert.Contains("WWW 加载图片... from 远程", this.Logged);
            FramesUntil(() => File.Exists(CacheFile(url, ".png")));

            // The sprite for the same URL comes from the cache entry the texture load left, as the
            // "from cache" log shows.
            Sprite sprite = Wait(WWWComponent.Instance.LoadSprite(url));
            Assert.NotNull(sprite);
            Assert.Contains("WWW Load Asset url(from cache):" + url, this.Logged);
            Assert.True(WWWComponent.Instance.UnLoad(url));
            // The first UnLoad removes the entry and returns true, so a second one finds nothing
            // and returns false.
            Assert.False(WWWComponent.Instance.UnLoad(url));

            // A restart drops the in-memory entries, so this third load must read the disk file
            // written above.
            Game.Close();
            this.StartGame();
            Assert.Equal(1, Wait(WWWComponent.Instance.LoadTexture(url)).height);
            Assert.Contains("WWW 加载图片... from 本地", this.Logged);
        }

        [Fact]
        public void TwoLoadsOfOneUrlShareOneDownload()
        {
            string url = this.Url("data.bytes", new byte[] { 1, 2, 3 });
            ETTask<byte[]> first = WWWComponent.Instance.LoadBytes(url);
            // Both loads start before any frame runs, so the second joins the first's download.
            ETTask<byte[]> second = WWWComponent.Instance.LoadBytes(url);
            Assert.Equal(new byte[] { 1, 2, 3 }, Wait(first));
            Assert.Equal(new byte[] { 1, 2, 3 }, Wait(second));
            // Splitting on the marker gives 2 pieces only if "from www):" was logged exactly once,
            // so a single download took place.
            Assert.Equal(2, this.Logged.Split(new[] { "from www):" }, StringSplitOptions.None).Length);
            FramesUntil(() => File.Exists(CacheFile(url, ".bytes")));

            Game.Close();
            this.StartGame();
            Assert.Equal(new byte[] { 1, 2, 3 }, Wait(WWWComponent.Instance.LoadBytes(url)));
            // The expected log text keeps two spaces after "from".
            Assert.Contains("加载 .bytes ... from  本地", this.Logged);
        }

        [Fact]
        public void AnAudioClipLoadsFromFloatBytes()
        {
            // Empties the pool, so this clip's entry is the one the next start reuses.
            while (Pool.Fetch<WWWInfo>().IsDisposed)
            {
            }
            // Two floats become 8 bytes, and the clip built from them keeps both samples.
            string url = this.Url("voice.bytes", new[] { 0.5f, -0.25f }.ToBytes());
            AudioClip clip = Wait(WWWComponent.Instance.LoadAudioClip(url));
            float[] samples = new float[2];
            clip.GetData(samples, 0);
            Assert.Equal(new[] { 0.5f, -0.25f }, samples);
            Assert.Equal(12000, clip.frequency);
            FramesUntil(() => File.Exists(CacheFile(url, ".audioclip")));

            // After the quit and the new start, the reused pool entry must give the new file's 3
            // samples (12 bytes), not the old clip's 2.
            AppHelper.QuitUnity();
            this.StartGame();
            Assert.Equal(3, Wait(WWWComponent.Instance.LoadAudioClip(this.Url("other.bytes", new float[3].ToBytes()))).samples);
        }

        [Fact]
        public void AFailedOrEmptyUrlGivesNull()
        {
            string url = "file://" + Path.Combine(this.folder, "missing.png");
            int calls = 0;
            // The callback adds 1 for null and 10 for a texture, so a total of 1 means it ran
            // once, with null.
            Assert.Null(Wait(WWWComponent.Instance.LoadTexture(url, t => calls += t == null ? 1 : 10)));
            Assert.Equal(1, calls);
            Assert.Contains("WWW Load Error", this.Logged);
            Assert.False(WWWComponent.Instance.UnLoad(url));
            Assert.Null(Wait(WWWComponent.Instance.LoadBytes(url)));

            // An empty URL logs both the empty-URL error and the error for a null WWWInfo, and
            // gives null.
            Assert.Null(Wait(WWWComponent.Instance.LoadAudioClip("")));
            Assert.Contains("下载资源 URL Is Null Or Empty", this.Logged);
            Assert.Contains("加载资源 Error:wwwInfo == null", this.Logged);
            Assert.False(WWWComponent.Instance.UnLoad("unknown"));
        }

        [Fact]
        public void LoadVideoStreamsDownloadsAndNeedsTheNetwork()
        {
            string name = Guid.NewGuid().ToString("N");
            string url = this.Url(name + ".mp4", new byte[] { 9, 9 });
            // Without the download flag, LoadVideo returns the URL for streaming; with it, the
            // first call also returns the URL while the download starts.
            Assert.Equal(url, WWWComponent.Instance.LoadVideo(url));
            Assert.Equal(url, WWWComponent.Instance.LoadVideo(url, true));
            // The video cache is named by the MD5 of the bare name, not of the whole URL as
            // CacheFile uses.
            string path = Path.Combine(PathHelper.WWWCachePath, MD5Helper.StringMd5(name) + ".mp4");
            FramesUntil(() => File.Exists(path));
            // Once the file exists, the download form returns the local path.
            Assert.Equal(path, WWWComponent.Instance.LoadVideo(url, true));

            // With no network, streaming and an uncached download both return an empty string,
            // while a cached video still gives its path.
            Application.internetReachability = NetworkReachability.NotReachable;
            Assert.Equal(string.Empty, WWWComponent.Instance.LoadVideo(url));
            Assert.Equal(string.Empty, WWWComponent.Instance.LoadVideo(this.Url(Guid.NewGuid().ToString("N") + ".mp4", new byte[1]), true));
            Assert.Equal(path, WWWComponent.Instance.LoadVideo(url, true));
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Assert.Contains("currentActivity.showToast(网络异常，请检查网络状态！)", this.Logged);
        }

        [Fact]
        public void AFailedVideoDownloadIsLoggedAndFramesGoOn()
        {
            string url = "file://" + Path.Combine(this.folder, "missing.mp4");
            // xunit gives each test method a context of its own; a frame makes the main thread's current again.
            Frames(1);
            Assert.Equal(url, WWWComponent.Instance.LoadVideo(url, true));
            // The missing file makes the download fail with a logged exception.
            FramesUntil(() => this.Logged.Contains("Exception: "));
            Assert.Contains("request error", this.Logged);
            // A zero-length timer still completes, so frames keep running after the failure.
            ETTask wait = TimerComponent.Instance.WaitAsync(0);
            FramesUntil(() => wait.IsCompleted);
        }

        [Fact]
        public void ALoadAfterAFailureAQuitAndANewStartGetsItsOwnBytes()
        {
            // Empties the pool, so the failed load's entry is the one the next start reuses.
            while (Pool.Fetch<WWWInfo>().IsDisposed)
            {
            }
            string missing = "file://" + Path.Combine(this.folder, "missing.bytes");
            // The failed load leaves a pooled entry behind, and the next start takes it up again.
            Assert.Null(Wait(WWWComponent.Instance.LoadBytes(missing)));
            AppHelper.QuitUnity();
            this.StartGame();
            Assert.Equal(new byte[] { 5 }, Wait(WWWComponent.Instance.LoadBytes(this.Url("good.bytes", new byte[] { 5 }))));
        }

        [Fact]
        public void SaveToLocalWritesTheCacheAndServesTheAsset()
        {
            Texture2D texture = Wait(WWWComponent.Instance.LoadTexture(this.Url("a.png", Png)));
            // New names each run, so the files are this run's own writes.
            string saved = "http://host/" + Guid.NewGuid().ToString("N");
            string pngPath = WWWComponent.Instance.SaveToLocal(saved + ".png", texture);
            // SaveToLocal also registers the asset in memory, so the same texture instance comes
            // back.
            Assert.Same(texture, Wait(WWWComponent.Instance.LoadTexture(saved + ".png")));

            string bytesPath = WWWComponent.Instance.SaveToLocal(saved, new byte[] { 7 });
            AudioClip clip = AudioClip.Create("clip", 3, 1, 8000, false);
            string clipPath = WWWComponent.Instance.SaveToLocal("http://host/clip", clip);
            // Three mono samples are stored as 3 floats of 4 bytes, which makes 12 bytes.
            Assert.Equal(12, File.ReadAllBytes(clipPath).Length);

            FramesUntil(() => File.Exists(pngPath) && File.Exists(bytesPath));
            // The PNG is written asynchronously, so the test waits until the file reaches the full
            // length.
            FramesUntil(() => new FileInfo(pngPath).Length == Png.Length);
            Assert.Equal(new byte[] { 7 }, File.ReadAllBytes(bytesPath));
        }

        [Fact]
        public void SubUrlStringCutsAVideoName()
        {
            // A URL with ".mp4" is cut to the name between the last '/' and the extension; the
            // other two inputs come back unchanged.
            Assert.Equal("clip", WWWComponent.Instance.SubUrlString("http://host/videos/clip.mp4?v=1"));
            Assert.Equal("http://host/a.png", WWWComponent.Instance.SubUrlString("http://host/a.png"));
            Assert.Equal("clip.mp4", WWWComponent.Instance.SubUrlString("clip.mp4"));
        }

        [Fact]
        public void WWWInfoBuildsItsAssetsAndResetsOnDispose()
        {
            // Built from bytes, the info starts in Begin with RefCount 1, gives a 2-sample clip
            // and has no sprite.
            WWWInfo info = ComponentFactory.Create<WWWInfo, string, byte[]>("bytes", new[] { 1f, 0f }.ToBytes());
            Assert.Equal(WWWInfo.StateType.Begin, info.State);
            Assert.Equal(1, info.RefCount);
            Assert.Equal(2, info.AudioClip.samples);
            Assert.Null(info.Sprite);

            Texture2D texture = Wait(WWWComponent.Instance.LoadTexture(this.Url("b.png", Png)));
            info = ComponentFactory.Create<WWWInfo, string, Texture2D>("texture", texture);
            Assert.Same(texture, info.Texture);
            Assert.Null(info.Bytes);
            Assert.Null(info.AudioClip);
            // Reading Sprite twice gives the same instance.
            Assert.Same(info.Sprite, info.Sprite);

            info.State = WWWInfo.StateType.Finish;
            // Dispose resets State to Begin, sets Url to "" and clears the texture and the sprite.
            info.Dispose();
            Assert.Equal(WWWInfo.StateType.Begin, info.State);
            Assert.Equal("", info.Url);
            Assert.Null(info.Texture);
            Assert.Null(info.Sprite);
        }

        public override void Dispose()
        {
            // The base Dispose runs first, then the temp folder is deleted with everything in it.
            base.Dispose();
            Directory.Delete(this.folder, true);
        }
    }
}
