/*
 * Checks core runtime pieces without going through the hotfix domain. These are object pooling,
 * the range of RandomHelper, web requests finished by frame updates, an empty BundleDownloader,
 * and MonoObject's lifecycle logging. Only the tests that need scene components call StartGame;
 * the rest run with no game started.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ETModel;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CoreTests : GameTest
    {
        [Fact]
        public void PoolHandsBackWhatWasRecycled()
        {
            // Recycling clears the list before it is pooled. The first Fetch returns that same
            // list, and the second builds a new one because the pool held only one.
            List<int> list = new List<int> { 1 };
            Pool.Recycle(list);
            Assert.Empty(list);
            Assert.Same(list, Pool.Fetch<List<int>>());
            Assert.NotSame(list, Pool.Fetch<List<int>>());

            // With the last argument true, a disposed component is handed back by the next such
            // create and is no longer disposed. A create with false does not reuse it.
            UnityWebRequestAsync request = ComponentFactory.CreateWithParent<UnityWebRequestAsync>(Game.Scene, true);
            request.Dispose();
            Assert.True(request.IsDisposed);
            UnityWebRequestAsync again = ComponentFactory.CreateWithParent<UnityWebRequestAsync>(Game.Scene, true);
            Assert.Same(request, again);
            Assert.False(again.IsDisposed);
            Assert.NotSame(request, ComponentFactory.CreateWithParent<UnityWebRequestAsync>(Game.Scene, false));
        }

        [Fact]
        public void RandomStaysInItsRange()
        {
            // The upper bound is excluded, so Random(3, 5) yields only 3 or 4. Equal bounds yield
            // that value, and a lower bound above the upper throws.
            for (int i = 0; i < 20; i++)
            {
                Assert.InRange(RandomHelper.Random(3, 5), 3, 4);
            }
            Assert.Equal(2, RandomHelper.Random(2, 2));
            Assert.Throws<ArgumentOutOfRangeException>(() => RandomHelper.Random(5, 3));
            // 100 draws over the whole non-negative int range should almost never repeat. More
            // than 90 distinct values is a loose check that the results vary.
            var values = new HashSet<int>();
            for (int i = 0; i < 100; i++)
            {
                values.Add(RandomHelper.Random(0, int.MaxValue));
            }
            Assert.True(values.Count > 90, $"{values.Count} distinct values in 100 calls");
        }

        [Fact]
        public void WebRequestsCompleteFromTheirUpdateSystems()
        {
            this.StartGame();
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, new byte[] { 4, 2 });
            UnityWebRequestAsync request = Game.Scene.AddComponent<UnityWebRequestAsync>();
            ETTask done = request.DownloadAsync("file://" + path);
            FramesUntil(() => done.IsCompleted);
            done.GetResult();
            Assert.Equal(new byte[] { 4, 2 }, request.Request.downloadHandler.data);

            UnityWebRequestRenewalAsync renewal = Game.Scene.AddComponent<UnityWebRequestRenewalAsync>();
            // A missing file makes the renewal request fail. Its task then completes with an
            // exception whose message starts with "request error: ".
            ETTask failed = renewal.DownloadAsync("file://" + path + ".missing");
            FramesUntil(() => failed.IsCompleted);
            Assert.StartsWith("request error: ", Assert.ThrowsAny<Exception>(() => failed.GetResult()).Message);
            File.Delete(path);
        }

        [Fact]
        public void BundleDownloaderStartsEmpty()
        {
            this.StartGame();
            BundleDownloader downloader = Game.Scene.AddComponent<BundleDownloader>();
            Assert.Empty(downloader.bundles);
            Assert.Empty(downloader.downloadedBundles);
            Assert.Empty(downloader.downloadedErrors);
        }

        [Fact]
        public void MonoObjectLogsItsLifecycle()
        {
            // Disabling the child and destroying the parent are expected to log each lifecycle
            // step with the child's name. The enable step also names the parent.
            GameObject parent = new GameObject("Parent");
            GameObject child = new GameObject("Child");
            child.transform.SetParent(parent.transform);
            child.AddComponent<MonoObject>();
            child.SetActive(false);
            UnityEngine.Object.Destroy(parent);
            Assert.Contains("MonoObject Awake : Child", this.Logged);
            Assert.Contains("MonoObject OnEnable : Child Parent", this.Logged);
            Assert.Contains("MonoObject OnDisable : Child", this.Logged);
            Assert.Contains("MonoObject OnDestroy : Child", this.Logged);
        }
    }
}
