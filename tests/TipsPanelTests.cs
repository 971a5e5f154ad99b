/*
 * Tests of the tips panel that AppHelper.ShowTipsPanel opens. Showing it puts the message in the
 * panel, drops the download panel and sets the download-finished flag. Its quit button then tears
 * down the panel, the write thread and the UI component, and runs the hotfix quit hook.
 */
using ETModel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class TipsPanelTests : GameTest
    {
        [Fact]
        public void ShowTipsPanelShowsTheTipsAndClosesTheLoadingPanel()
        {
            this.StartGame();
            AppHelper.ShowTipsPanel("请检查网络");
            // The text is reached through the panel's ReferenceCollector by the key "TipsText",
            // not by its place in the hierarchy.
            ReferenceCollector rc = UIs.Get("TipsPanel_NS").GameObject.GetComponent<ReferenceCollector>();
            Assert.Equal("请检查网络", rc.Get<Text>("TipsText").text);
            Assert.Null(UIs.Get("DownloadPanel_NS"));
            Assert.True(AppHelper.DownLoadEnd);
            this.WaitForUnload();
        }

        [Fact]
        public void TheQuitButtonRemovesThePanelAndQuits()
        {
            this.StartGame();
            bool quitHook = false;
            // The hook only flips a flag, so the assert after the click shows that the quit path
            // called it.
            Game.Hotfix.OnApplicationQuit = () => quitHook = true;
            AppHelper.ShowTipsPanel("tips");
            GameObject panel = UIs.Get("TipsPanel_NS").GameObject;
            this.WaitForUnload();

            Click(GameObject.Find("QuitBtn"));
            // Unity's overloaded == makes a destroyed object equal null while this reference is
            // still held.
            Assert.True(panel == null);
            Assert.True(quitHook);
            Assert.Contains("currentActivity.finishActivity", this.Logged);
            Assert.Null(WriteFileHelper.writeThread);
            Assert.Null(Game.Scene.GetComponent<UIComponent>());

            // A refresh broadcast sent after the UI is gone must log no exception.
            MessageSystem<string>.Broadcast("DownloadPanel.RefreshTips", "later");
            Assert.DoesNotContain("Exception", this.Logged);
        }
    }
}
