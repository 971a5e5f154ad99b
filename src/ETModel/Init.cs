/*
 * Start awaits StartAsync, whose order matters. Systems are registered before any component is
 * added, so each component finds its awake, update and load systems. The four scene components
 * exist before Load runs their load systems. SDK init data is stored in AppHelper before the
 * script domain is created. LoadingBegin fires last. Update then drives every registered update
 * system once per frame.
 */
using UnityEngine;

namespace ETModel
{
    /// <summary>
    /// The behaviour Unity starts: builds the scene's components and runs their updates each
    /// frame.
    /// </summary>
    public class Init : MonoBehaviour
    {
        private async void Start()
        {
            await StartAsync();
        }

        private void Update()
        {
            Game.EventSystem.Update();
        }

        public static async ETTask StartAsync()
        {
            Game.EventSystem.Add(typeof(Init).Assembly);

            Game.Scene.AddComponent<TimerComponent>();
            ResourcesComponent.Instance = Game.Scene.AddComponent<ResourcesComponent>();
            Game.Scene.AddComponent<UIComponent>();
            Game.Scene.AddComponent<WWWComponent>();
            Game.EventSystem.Load();

            SDKManager.InitSDK();
            AppHelper.InitGameJson = SDKManager.GetInitData();

            Game.Hotfix.CreateAppDomain();

            Game.EventSystem.Run("LoadingBegin");
        }
    }
}
