/*
 * Implements the native bridge for iOS by calling C functions linked into the app. The
 * "__Internal" import name makes the runtime resolve them from the main executable instead of a
 * separate library. Each interface method passes its argument unchanged to the matching native
 * function; GoReport maps to lookReport.
 */
using System.Runtime.InteropServices;

namespace ETModel
{
    public class IOSSDK : IBaseSDK
    {
        [DllImport("__Internal")]
        public static extern void quitUnity();
        [DllImport("__Internal")]
        public static extern string getInitData();
        [DllImport("__Internal")]
        public static extern void sendGameRecord(string data);
        [DllImport("__Internal")]
        public static extern void uploadErrLog(string data);
        [DllImport("__Internal")]
        public static extern void showToast(string content);
        [DllImport("__Internal")]
        public static extern void lookReport();
        

        public string GetInitData()
        {
            return getInitData();
        }

        public void QuitUnity()
        {
            quitUnity();
        }

        public void SendGameRecord(string data)
        {
            sendGameRecord(data);
        }

        public void UploadErrLog(string json)
        {
            uploadErrLog(json);
        }

        public void ShowToast(string content)
        {
            showToast(content);
        }

        public void GoReport()
        {
            lookReport();
        }
    }
}
