/*
 * Covers the start-up path and the native bridge. It checks what Init puts on the scene, the logo
 * video, native messages arriving through the SDKCall object, the AppHelper flags, quitting, and
 * SDKManager on Android and on the desktop. RecordEvent and RecordUniversalCall are registered by
 * adding this assembly to the event system. They append to one shared list that each test clears
 * first, so the order of its entries shows the order the events were raised.
 */
using System.Collections.Generic;
using System.IO;
using ETModel;
using UnityEngine;
using UnityEngine.Video;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each of these three events is recorded as "event". Raised is static and shared with
    /// RecordUniversalCall, so it must be cleared before use.
    /// </summary>
    [Event("LanchLogoEnd")]
    [Event("NativeCallQuitUnity")]
    [Event("IOSCallInitGame")]
    public class RecordEvent : AEvent
    {
        public static readonly List<string> Raised = new List<string>();

        public override void Run()
        {
            Raised.Add("event");
        }
    }

    /// <summary>
    /// Records the string that the UniversalCall event carries.
    /// </summary>
    [Event("UniversalCall")]
    public class RecordUniversalCall : AEvent<string>
    {
        public override void Run(string data)
        {
            RecordEvent.Raised.Add(data);
        }
    }

    public class StartTests : GameTest
    {
        [Fact]
        public void TheStartBuildsTheSceneComponents()
        {
            this.StartGame();
            Assert.NotNull(TimerComponent.Instance);
            Assert.Same(Game.Scene.GetComponent<ResourcesComponent>(), ResourcesComponent.Instance);
            Assert.Same(Game.Scene.GetComponent<WWWComponent>(), WWWComponent.Instance);
            // Start is expected to launch the file-writing thread, create the SDKCall object,
            // request the Android activity's data and open the download panel, while CanStartGame
            // stays false.
            Assert.NotNull(WriteFileHelper.writeThread);
            Assert.NotNull(GameObject.Find("SDKCall").GetComponent<SDKCall>());
            Assert.Contains("currentActivity.getData", this.Logged);
            Assert.Equal(false, Game.Hotfix.AppDomain.Invoke(typeof(AppHelper).GetMethod("get_CanStartGame"), null));
            Assert.NotNull(UIs.Get("DownloadPanel_NS"));
        }

        [Fact]
        public void TheLogoPlaysToItsEndAndHides()
        {
            this.StartGame();
            // Registers the Record handlers so that the logo's end event is counted.
            Game.EventSystem.Add(typeof(StartTests).Assembly);
            RecordEvent.Raised.Clear();
            GameObject logo = new GameObject("LanchLogo");
            GameObject video = new GameObject("VideoPlayer");
            video.transform.SetParent(logo.transform);
            VideoPlayer player = video.AddComponent<VideoPlayer>();
            // A half-second video; 30 frames of 0.02 s (0.6 s) run past its end.
            player.length = 0.5;
            player.targetTexture = ResourcesHelper.LoadVideoTexture();
            logo.AddComponent<ReferenceCollector>();
            LanchLogo lanchLogo = logo.AddComponent<LanchLogo>();
            Frames(1);
            Assert.Contains("Logo 视频加载成功", this.Logged);

            // PlayLogo is expected to reset the flag, so it is set beforehand to show the reset.
            AppHelper.LanchLogoEnd = true;
            lanchLogo.PlayLogo();
            Assert.False(AppHelper.LanchLogoEnd);
            Assert.True(player.isPlaying);
            Frames(30);
            Assert.True(AppHelper.LanchLogoEnd);
            Assert.Single(RecordEvent.Raised);
            Assert.False(logo.activeSelf);
            Object.Destroy(logo);
        }

        [Fact]
        public void NativeCallsReachTheGame()
        {
            this.StartGame();
            Game.EventSystem.Add(typeof(StartTests).Assembly);
            RecordEvent.Raised.Clear();
            GameObject sdkCall = GameObject.Find("SDKCall");
            // SendMessage calls the SDKCall method of that name with the string argument, as a
            // call from the native side would.
            sdkCall.SendMessage("LanchLogoEnd", "");
            Assert.True(AppHelper.LanchLogoEnd);
            sdkCall.SendMessage("UniversalCall", "data");
            sdkCall.SendMessage("QuitUnity", "");
            // LanchLogoEnd and QuitUnity each raise an event recorded as "event", and
            // UniversalCall records its data between them.
            Assert.Equal(new[] { "event", "data", "event" }, RecordEvent.Raised);

            // After Game.Close the event system is given this assembly again. InitGame then starts
            // the game anew, opens the panel and raises its own event, which becomes the fourth
            // entry.
            Game.Close();
            Game.EventSystem.Add(typeof(StartTests).Assembly);
            sdkCall.SendMessage("InitGame", "");
            Assert.NotNull(UIs.Get("DownloadPanel_NS"));
            Assert.Equal(4, RecordEvent.Raised.Count);
            Assert.Contains(" IOS 二次进入发事件手动调用初始化 ", this.Logged);
        }

        [Fact]
        public void CanStartGameNeedsBothFlags()
        {
            // CanStartGame is true only while both flags are set.
            AppHelper.LanchLogoEnd = true;
            Assert.False(AppHelper.CanStartGame);
            AppHelper.DownLoadEnd = true;
            Assert.True(AppHelper.CanStartGame);
            AppHelper.LanchLogoEnd = false;
            Assert.False(AppHelper.CanStartGame);
        }

        [Fact]
        public void HasNetworkFollowsReachability()
        {
            Assert.True(AppHelper.HasNetwork);
            // Reachability is set back to a local network at the end, so later tests see a
            // network.
            Application.internetReachability = NetworkReachability.NotReachable;
            Assert.False(AppHelper.HasNetwork);
            Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
            Assert.True(AppHelper.HasNetwork);
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        [Fact]
        public void QuitUnityClosesTheGame()
        {
            this.StartGame();
            bool quitHook = false;
            Game.Hotfix.OnApplicationQuit = () => quitHook = true;
            // Set to 0 so the change back to the system setting can be seen.
            Screen.sleepTimeout = 0;
            AppHelper.QuitUnity();
            // The hook call, the restored sleep timeout, the removed UI component, the stopped
            // write thread and the destroyed canvas are all expected effects of QuitUnity.
            Assert.Contains("currentActivity.finishActivity", this.Logged);
            Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
            Assert.True(quitHook);
            Assert.Null(Game.Scene.GetComponent<UIComponent>());
            Assert.Null(WriteFileHelper.writeThread);
            Assert.True(GameObject.Find("UICanvas") == null);
        }

        [Fact]
        public void SDKManagerCallsReachTheAndroidActivity()
        {
            SDKManager.SendGameRecord("record");
            SDKManager.UploadLogError("log");
            SDKManager.ShowToast("toast");
            SDKManager.GoReport();
            Assert.Contains("currentActivity.sendData(record)", this.Logged);
            Assert.Contains("currentActivity.uploadErrLog(log)", this.Logged);
            Assert.Contains("currentActivity.showToast(toast)", this.Logged);
            Assert.Contains("currentActivity.goReport", this.Logged);
            // GetInitData is expected to return null here.
            Assert.Null(SDKManager.GetInitData());
        }

        [Fact]
        public void ADesktopStartUsesTheDefaultSDK()
        {
            // The new AppDomain has its own statics, so GameTest's static constructor never runs
            // there. Results come back through SetData and GetData, and the domain is unloaded
            // after the checks.
            System.AppDomain desktop = System.AppDomain.CreateDomain("Desktop", null, new System.AppDomainSetup { ApplicationBase = System.AppDomain.CurrentDomain.BaseDirectory });
            desktop.DoCallBack(StartOnTheDesktop);
            Assert.Equal(string.Empty, desktop.GetData("InitGameJson"));
            string logged = (string)desktop.GetData("Logged");
            Assert.Contains(" 游戏结束 recordData : record ", logged);
            Assert.Contains("showToast : toast", logged);
            // On the desktop no call reaches currentActivity. The default SDK logs its own lines
            // instead, and InitGameJson stays empty.
            Assert.DoesNotContain("currentActivity", logged);
            System.AppDomain.Unload(desktop);
        }

        // Runs in a domain of its own, where SDKManager first meets the desktop platform.
        private static void StartOnTheDesktop()
        {
            StringWriter log = new StringWriter();
            // Console is redirected inside this domain because the test's log writer belongs to
            // the other domain.
            System.Console.SetOut(log);
            new GameObject("Init").AddComponent<Init>();
            Engine.Frame(0.02f);
            SDKManager.SendGameRecord("record");
            SDKManager.ShowToast("toast");
            Game.Close();
            System.AppDomain.CurrentDomain.SetData("InitGameJson", AppHelper.InitGameJson);
            System.AppDomain.CurrentDomain.SetData("Logged", log.ToString());
        }
    }
}
