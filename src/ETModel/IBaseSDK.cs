namespace ETModel
{
    /// <summary>
    /// The native app's side, one implementation a platform.
    /// </summary>
    public interface IBaseSDK
    {
        string GetInitData();

        void QuitUnity();

        void SendGameRecord(string data);

        void UploadErrLog(string json);

        void ShowToast(string content);

        void GoReport();
    }
}
