/*
 * Follows the download panel from the start of the game. It opens once, eases its slider toward
 * the reported progress each frame, moves its background, and closes itself at full progress.
 * Panel reads the ReferenceCollector of the panel currently registered with the UI component, so
 * it can be read only while that panel is open.
 */
using ETModel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LoadingPanelTests : GameTest
    {
        private static ReferenceCollector Panel => UIs.Get("DownloadPanel_NS").GameObject.GetComponent<ReferenceCollector>();

        [Fact]
        public void TheStartOpensOneLoadingPanel()
        {
            this.StartGame();
            UI panel = UIs.Get("DownloadPanel_NS");
            Assert.NotNull(panel);
            // The starting text shows 0%.
            Assert.Equal("加载中···0%", Panel.Get<Text>("ProgressText").text);

            // Running LoadingBegin again keeps the existing panel instead of opening a second one.
            Game.EventSystem.Run("LoadingBegin");
            Assert.Same(panel, UIs.Get("DownloadPanel_NS"));
        }

        [Fact]
        public void ProgressEasesSnapsAndClosesAtOne()
        {
            this.StartGame();
            // After the entry is removed, the progress call below is expected to open the panel
            // again, since Panel is read right after it.
            UIs.Remove("DownloadPanel_NS");
            AppHelper.UpdateLoadingPregress(0.5f);
            Slider slider = Panel.Get<Slider>("Slider");
            RectTransform background = Panel.Get<GameObject>("AnimBG").transform.GetChild(0).GetComponent<RectTransform>();

            // One frame of 0.1 s moves the slider from 0 toward the target of 0.5, reaching 0.05,
            // and the text shows 5%.
            Frames(1, 0.1f);
            Assert.Equal(0.05f, slider.value, 3);
            Assert.Equal("加载中···5%", Panel.Get<Text>("ProgressText").text);
            Assert.Equal(-1260, background.anchoredPosition3D.x, 1);

            // These two calls set the slider straight to the given value, with no easing frame in
            // between.
            AppHelper.UpdateLoadingPregress(0.03f);
            Assert.Equal(0.03f, slider.value, 3);
            AppHelper.UpdateLoadingPregress(0.96f);
            Assert.Equal(0.96f, slider.value, 3);

            GameObject view = UIs.Get("DownloadPanel_NS").GameObject;
            // At 1 the panel's entry is removed, its GameObject destroyed and DownLoadEnd set. A
            // later progress broadcast must not be logged after the line for 1, which shows the
            // panel no longer handles it.
            AppHelper.UpdateLoadingPregress(1f);
            Assert.True(AppHelper.DownLoadEnd);
            Assert.Null(UIs.Get("DownloadPanel_NS"));
            Assert.True(view == null);
            MessageSystem<string>.Broadcast("DownloadPanel.LoadingProgress", 0.5f);
            Assert.DoesNotContain("progress 0.5", this.Logged.Substring(this.Logged.IndexOf("progress 1")));

            this.WaitForUnload();
        }

        [Fact]
        public void LoadingFinishFillsAndClosesThePanel()
        {
            this.StartGame();
            // LoadingFinish has the same effect as a progress of 1.
            Game.EventSystem.Run("LoadingFinish");
            Assert.True(AppHelper.DownLoadEnd);
            Assert.Null(UIs.Get("DownloadPanel_NS"));
            this.WaitForUnload();
        }
    }
}
