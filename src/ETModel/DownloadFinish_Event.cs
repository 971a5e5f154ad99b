/*
 * When the "LoadingFinish" event runs, this sets AppHelper.DownLoadEnd and sends a float progress
 * value of 1 to "DownloadPanel.LoadingProgress" as a one-argument broadcast.
 */
namespace ETModel
{
    [Event("LoadingFinish")]
    public class DownloadFinish_Event : AEvent
    {
        public override void Run()
        {
            AppHelper.DownLoadEnd = true;
            MessageSystem<string>.Broadcast("DownloadPanel.LoadingProgress", 1f);
        }
    }
}
