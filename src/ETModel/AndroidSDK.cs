/*
 * Implements the native bridge for Android by forwarding each call, by method name, to the current
 * Unity activity through JNI. The activity is looked up the first time it is needed and then
 * cached. Every call is skipped when the activity resolves to null.
 */
using UnityEngine;

namespace ETModel
{
    public class AndroidSDK : IBaseSDK
    {
        private AndroidJavaClass javaClass;
        /// <summary>
        /// Holds the cached current activity, so the lookup happens once and all later calls reuse
        /// it.
        /// </summary>
        private AndroidJavaObject javaObject;

        private AndroidJavaClass JavaClass
        {
            get
            {
                if (null == javaClass)
                {
                    javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                }
                return javaClass;
            }
        }

        private AndroidJavaObject JavaObject
        {
            get
            {
                if (null == javaObject)
                {
                    javaObject = JavaClass.GetStatic<AndroidJavaObject>("currentActivity");
                }
                return javaObject;
            }
        }

        public string GetInitData()
        {
            // Returns null, not an empty string, when no activity could be obtained.
            return JavaObject?.Call<string>("getData");
        }

        public void QuitUnity()
        {
            JavaObject?.Call("finishActivity");
        }

        public void SendGameRecord(string data)
        {
            JavaObject?.Call("sendData", data);
        }

        public void UploadErrLog(string json)
        {
            JavaObject?.Call("uploadErrLog", json);
        }

        public void ShowToast(string content)
        {
            JavaObject?.Call("showToast", content);
        }

        public void GoReport()
        {
           JavaObject?.Call("goReport");
        }
    }
}
