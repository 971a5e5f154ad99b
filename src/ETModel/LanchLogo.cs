/*
 * Plays the launch logo video. Awake prepares the player and hooks the prepare and loop-point
 * callbacks. PlayLogo clears the shared end flag, shows the object and starts playback. Reaching
 * the loop point sets AppHelper.LanchLogoEnd, fires the "LanchLogoEnd" event and hides the object.
 */
using UnityEngine;
using UnityEngine.Video;

namespace ETModel
{
    public class LanchLogo : MonoBehaviour
    {
        private VideoPlayer mVideoPlayer;
        
        private void Awake()
        {
            if (mVideoPlayer == null)
                mVideoPlayer = this.gameObject.GetComponent<ReferenceCollector>().Get<VideoPlayer>("VideoPlayer"); 
            mVideoPlayer.Prepare();
            Log.Debug(" LanchLogo  Prepare ");
            mVideoPlayer.AddLoopPointReached(OnPlayFinish);
            mVideoPlayer.AddPrepareCompleted(PrepareFinish);
        }

        public void PlayLogo()
        {
            AppHelper.LanchLogoEnd = false;
            if (mVideoPlayer == null)
                mVideoPlayer = this.gameObject.GetComponent<ReferenceCollector>().Get<VideoPlayer>("VideoPlayer"); 
            this.gameObject.SetActive(true);
            // Releasing the render texture drops its current contents before playback starts
            // again.
            mVideoPlayer.targetTexture.Release();
            mVideoPlayer.Play();
           
        }

        private void PrepareFinish(VideoPlayer obj)
        {
            Log.Debug("Logo 视频加载成功");
        }

        private void OnPlayFinish(VideoPlayer obj)
        {
            Log.Debug(" logo 视频播放完成 ");
            AppHelper.LanchLogoEnd = true;
            Game.EventSystem.Run("LanchLogoEnd");
            this.gameObject.SetActive(false);
        }
    }
}
