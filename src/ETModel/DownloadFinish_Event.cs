namespace ETModel
{
    [Event("LoadingFinish")]
    public class DownloadFinish_Event : AEvent
    {
        public override void Run()
        {
            AppHelper.DownLoadEnd = true;
            // The 1 is sent as an int, so only Action<int> handlers under this key receive it.
            MessageSystem<string>.Broadcast("DownloadPanel.LoadingProgress", 1);
        }
    }
}
