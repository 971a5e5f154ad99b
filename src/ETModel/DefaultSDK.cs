/*
 * Serves as the bridge on platforms without a native host: every call does nothing, except that
 * game records and toast text go to the log and init data comes back as an empty string.
 */
using UnityEngine;

namespace ETModel
{
    public class DefaultSDK : IBaseSDK
    {
        public string GetInitData()
        {
            return string.Empty;
        }

        public void GoReport()
        {
        }

        public void QuitUnity()
        {
        }

        public void SendGameRecord(string data)
        {
            Log.Debug(" 游戏结束 recordData : " + data + " ");
        }

        public void ShowToast(string content)
        {
            Log.Error("showToast : " + content);
        }

        public void UploadErrLog(string json)
        {
        }
    }
}
