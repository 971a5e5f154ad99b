/*
 * Receives calls from the native layer as methods on the "SDKCall" GameObject and turns each into
 * an event-system event. UniversalCall forwards its string argument with the event.
 */
using System;
using UnityEngine;

namespace ETModel
{
    public class SDKCall : MonoBehaviour
    {
        public void QuitUnity()
        {
            Log.Debug(" 原生层请求退出游戏 ");
            Game.EventSystem.Run("NativeCallQuitUnity");
        }

        public void LanchLogoEnd()
        {
            Log.Debug(" SDKCall  LanchLogoEnd ");
            AppHelper.LanchLogoEnd = true;
            Game.EventSystem.Run("LanchLogoEnd");
        }

        public async void InitGame()
        {
            Log.Debug(" IOS 二次进入发事件手动调用初始化 ");
            // The event fires only after Init.StartAsync has completed.
            await Init.StartAsync();
            Game.EventSystem.Run("IOSCallInitGame");
        }

        public void UniversalCall(string data)
        {
            Game.EventSystem.Run("UniversalCall",data);
        }
    }

}
