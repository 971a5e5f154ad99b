/*
 * Acts as the static entry point to the native bridge. The static constructor picks the platform
 * implementation. InitSDK ensures a persistent "SDKCall" GameObject exists to receive native
 * callbacks. Each forwarding method passes its request to the chosen bridge and does nothing if
 * none exists.
 */
using UnityEngine;

namespace ETModel
{
    public static partial class SDKManager
    {
        /// <summary>
        /// Shared by all forwarding methods. The static constructor sets it, and InitSDK sets it
        /// again if it is still null.
        /// </summary>
        private static IBaseSDK mSdk;

        static SDKManager()
        {
            InstancemSdk();
        }


        /// <summary>
        /// Creates the bridge of the platform: Android, iOS, or the default one elsewhere.
        /// </summary>
        private static void InstancemSdk()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Log.Debug("InitSDK 安卓平台");
                mSdk = new AndroidSDK();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                mSdk = new IOSSDK();
            }
            else
            {
                mSdk = new DefaultSDK();
            }
        }

        public static void InitSDK()
        {
            if (mSdk == null)
            {
                InstancemSdk();
            }
           string objName = "SDKCall"; 
           // Reuses an existing object with this name, so repeated calls create no duplicates.
           // DontDestroyOnLoad keeps the object alive across scene loads.
           var go = GameObject.Find(objName) ?? new GameObject(objName);
            Object.DontDestroyOnLoad(go);

            // Adds the receiver only when the object does not already have one.
            if (!go.GetComponent<SDKCall>())
            {
                go.AddComponent<SDKCall>();
            }
        }

        public static string GetInitData()
        {
           // Returns null when no bridge exists.
           return mSdk?.GetInitData();
        }

        public static void QuitUnity()
        {
            mSdk?.QuitUnity();
        }
        
        public static void SendGameRecord(string data)
        {
            mSdk?.SendGameRecord(data);
        }

        public static void UploadLogError(string data)
        {
            mSdk?.UploadErrLog(data);
        }

        public static void ShowToast(string content)
        {
            mSdk?.ShowToast(content);
        }

        public static void GoReport()
        {
            mSdk?.GoReport();
        }
        
    }
}
