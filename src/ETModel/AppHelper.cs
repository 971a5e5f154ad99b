/*
 * Holds global startup state and helpers for the loading and quit flow. Two flags, set elsewhere,
 * gate start-up: CanStartGame is true only when both the logo sequence and the download have
 * finished. The tip and progress helpers create their panel on first use and then send it data
 * through MessageSystem broadcasts.
 */
using System;
using UnityEngine;
using UnityEngine.Video;

namespace ETModel
{
    public static class AppHelper
    {
        public static string InitGameJson = null;
        public static bool LanchLogoEnd = false;
        public static bool DownLoadEnd = false;

        public static bool HasNetwork
        {
            get
            {
                return UnityEngine.Application.internetReachability != NetworkReachability.NotReachable;
            }
        }

        public static bool CanStartGame
        {
            get
            {
                return LanchLogoEnd && DownLoadEnd;
            }
        }

        public static void ShowTipsPanel(string tips)
        {
            UIComponent uiComponent = Game.Scene.GetComponent<UIComponent>();
            if (uiComponent.Get("TipsPanel_NS") == null)
            {
                uiComponent.Create("TipsPanel_NS");
            }
            // Pushes progress to 1 first, so the download panel exists and shows complete before
            // the tip text is broadcast.
            UpdateLoadingPregress(1f);
            MessageSystem<string>.Broadcast("DownloadPanel.RefreshTips",tips);
        }

        public static void UpdateLoadingPregress(float pregress)
        {
            UIComponent uiComponent = Game.Scene.GetComponent<UIComponent>();
            if (uiComponent.Get("DownloadPanel_NS") == null)
            {
                uiComponent.Create("DownloadPanel_NS");
            }
            MessageSystem<string>.Broadcast("DownloadPanel.LoadingProgress", pregress);
        }

   

        public static void QuitUnity()
        {
            SDKManager.QuitUnity();
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            ResourcesComponent.Instance.Dispose();
            Game.Hotfix.OnApplicationQuit?.Invoke();
            Game.Close();
            // Passing true also unloads objects already loaded from every bundle, not only the
            // bundles themselves.
            AssetBundle.UnloadAllAssetBundles(true);
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }

    }
}
