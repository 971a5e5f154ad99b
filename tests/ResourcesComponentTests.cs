/*
 * Loads bundles written by MakeBundle through ResourcesComponent and reads their assets by bundle
 * and name, or by name alone. Loading a bundle that is already loaded is logged and replaces its
 * assets, so earlier references become destroyed objects. Unloading destroys them as well.
 */
using ETModel;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ResourcesComponentTests : GameTest
    {
        [Fact]
        public void ABundlesAssetsAreServedUntilUnloaded()
        {
            this.StartGame();
            MakeBundle("ui.unity3d", "poping.wav", Wav(0, 16384, -16384));
            ResourcesComponent.Instance.LoadBundle("ui.unity3d");
            AudioClip clip = (AudioClip)ResourcesComponent.Instance.GetAsset("ui.unity3d", "poping");
            Assert.Equal(3, clip.samples);
            Assert.Same(clip, ResourcesComponent.Instance.GetGlobalAssets<AudioClip>("poping"));

            ResourcesComponent.Instance.LoadBundle("ui.unity3d");
            Assert.Contains("重复资源加载: ui.unity3d", this.Logged);
            // Unity's overloaded == reports the old clip as destroyed after the repeated load, so
            // the clip is fetched again for the unload check.
            Assert.True(clip == null);
            clip = (AudioClip)ResourcesComponent.Instance.GetAsset("ui.unity3d", "poping");

            ResourcesComponent.Instance.UnloadBundle("ui.unity3d");
            Assert.True(clip == null);
            Assert.Null(ResourcesComponent.Instance.GetAsset("ui.unity3d", "poping"));
            // After the unload the lookup logs an error naming the bundle it could not find.
            Assert.Contains("没有找到资源: ui.unity3d", this.Logged);
        }

        [Fact]
        public void AMissingAssetOrNameIsNull()
        {
            this.StartGame();
            MakeBundle("textures.unity3d", "icon.png", Png);
            ResourcesComponent.Instance.LoadBundle("textures.unity3d");
            // Assets are found by name alone, without the extension the entry was written with.
            Assert.Equal(1, ResourcesComponent.Instance.GetGlobalAssets<Texture2D>("icon").width);
            Assert.Null(ResourcesComponent.Instance.GetAsset("textures.unity3d", "none"));
            Assert.Contains("没有找到资源: none", this.Logged);
            Assert.Null(ResourcesComponent.Instance.GetGlobalAssets<AudioClip>("none"));
        }

        [Fact]
        public void ResourcesHelperLoadsFromResources()
        {
            // Load reads from the built-in Resources folder, not from bundles, and returns null
            // for a path that does not exist.
            GameObject prefab = ResourcesHelper.Load<GameObject>("UI/TipsPanel_NS");
            Assert.Equal("TipsPanel_NS", prefab.name);
            Assert.Null(ResourcesHelper.Load<GameObject>("UI/None"));
            Assert.NotNull(ResourcesHelper.LoadVideoTexture());
        }
    }
}
