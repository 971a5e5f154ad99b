/*
 * Drives one scripted pass through client startup. It builds the Init and LanchLogo objects, steps
 * frames, and calls AppHelper methods through the Hotfix AppDomain. It then sends messages to the
 * SDKCall object, taps QuitBtn and prints whether the DownloadPanel_NS UI is open. Every step is
 * followed by Frames, so Start, Update and timer callbacks run before the next step begins.
 */
using System;
using System.Threading;
using ETModel;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Video;

namespace Example
{
    /// <summary>
    /// Plays the host: Unity's scene and frames, the script layer's calls through the bindings,
    /// and the native app's and the user's input. What the program logs goes to the console.
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            // Set before any object is created, so every later read of Application.platform sees
            // Android.
            Application.platform = RuntimePlatform.Android;
            // Adding Init only schedules its Start. Systems and scene components are built during
            // the frames run below, not on this line.
            new GameObject("Init").AddComponent<Init>();
            GameObject logo = new GameObject("LanchLogo");
            GameObject video = new GameObject("VideoPlayer");
            // The VideoPlayer object is a child of the logo, so ReferenceCollector on the logo can
            // return it by name, since that class searches the logo's descendants.
            video.transform.SetParent(logo.transform);
            VideoPlayer player = video.AddComponent<VideoPlayer>();
            player.length = 1;
            player.targetTexture = ResourcesHelper.LoadVideoTexture();
            logo.AddComponent<ReferenceCollector>();
            LanchLogo lanchLogo = logo.AddComponent<LanchLogo>();
            // Frames(30) sleeps at least 30 × 16 = 480 ms of wall time. That matters because
            // TimerComponent measures due times with DateTime.UtcNow.
            Frames(2);

            ILRuntime.Runtime.Enviorment.AppDomain domain = Game.Hotfix.AppDomain;
            domain.Invoke(typeof(AppHelper).GetMethod("UpdateLoadingPregress"), null, 0.5f);
            Frames(30);
            domain.Invoke(typeof(AppHelper).GetMethod("UpdateLoadingPregress"), null, 1f);
            Frames(20);

            lanchLogo.PlayLogo();
            Frames(70);
            // get_CanStartGame is the name C# gives the getter of a CanStartGame property, so this
            // reads that property through the domain.
            Console.WriteLine("CanStartGame: " + domain.Invoke(typeof(AppHelper).GetMethod("get_CanStartGame"), null));
            AppHelper.ShowTipsPanel("网络异常，请检查网络状态！");
            Frames(2);

            // SDKCall must exist by now. Otherwise Find returns null and the SendMessage calls
            // below throw NullReferenceException.
            GameObject sdkCall = GameObject.Find("SDKCall");
            // SendMessage calls the method of that name on every MonoBehaviour of SDKCall, in the
            // order listed here.
            sdkCall.SendMessage("LanchLogoEnd", "");
            sdkCall.SendMessage("UniversalCall", "{\"type\":\"pause\"}");
            sdkCall.SendMessage("QuitUnity", "");

            // Expects QuitBtn to exist; Find returns null otherwise and Click throws.
            Click(GameObject.Find("QuitBtn"));
            Frames(2);

            sdkCall.SendMessage("InitGame", "");
            Frames(2);
            // Get returns null when that UI was never created or was removed, so this prints False
            // in those cases.
            Console.WriteLine("Loading panel open again: " + (Game.Scene.GetComponent<UIComponent>().Get("DownloadPanel_NS") != null));
            return 0;
        }

        /// <summary>
        /// Each frame advances the engine by 1/60 s and also sleeps about 16 ms, so game time and
        /// wall-clock time stay roughly in step.
        /// </summary>
        private static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Engine.Frame(1 / 60f);
                Thread.Sleep(16);
            }
        }

        /// <summary>
        /// Imitates one tap by calling down, then up, then click on every matching component of the
        /// object, all with the same event data. If the object has no such components, nothing
        /// happens.
        /// </summary>
        private static void Click(GameObject go)
        {
            PointerEventData data = new PointerEventData();
            foreach (IPointerDownHandler handler in go.GetComponents<IPointerDownHandler>())
            {
                handler.OnPointerDown(data);
            }
            foreach (IPointerUpHandler handler in go.GetComponents<IPointerUpHandler>())
            {
                handler.OnPointerUp(data);
            }
            foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>())
            {
                handler.OnPointerClick(data);
            }
        }
    }
}
