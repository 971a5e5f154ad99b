/*
 * Drives the loading panel. The awake and update systems pass entity lifecycle calls into the
 * component. The component takes progress values posted on "DownloadPanel.LoadingProgress" and
 * eases the slider and label toward them every frame. When progress reaches 1, the panel flags the
 * download as finished, removes itself through the UI component and frees unused assets after a
 * short wait. Dispose kills the background tweens and unsubscribes the handler.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ETModel
{
    [ObjectSystem]
    public class DownloadPanelComponentAwakeSystem : AwakeSystem<DownLoadPanelComponent>
    {
        public override void Awake(DownLoadPanelComponent self)
        {
            self.Awake();
        }
    }

    [ObjectSystem]
    public class DownloadPanelComponentUpdateSystem : UpdateSystem<DownLoadPanelComponent>
    {
        public override void Update(DownLoadPanelComponent self)
        {
            self.Update();
        }
    }

    public class DownLoadPanelComponent : Entity
    {
        private Text mProgressText;
        private Slider mSlider;
        private GameObject mAnimBG;
        /// <summary>
        /// Sized for two animated background children; InitPanel fills one slot per child of
        /// AnimBG.
        /// </summary>
        private Tween[] tweens = new Tween[2];

        public void Awake()
        {
            ReferenceCollector rc = this.GetParent<UI>().GameObject.GetComponent<ReferenceCollector>();
            mProgressText = rc.Get<Text>("ProgressText");
            mSlider = rc.Get<Slider>("Slider");
            mAnimBG = rc.Get<GameObject>("AnimBG");
            InitPanel();
        }

        private float Progress
        {
            get
            {
                return mSlider.value;
            }
            set
            {
                // The label truncates to a whole percent, so 0.456 shows 45%.
                mProgressText.text = $"加载中···{(int)(value * 100)}%";
                mSlider.value = value;
            }
        }

        public void InitPanel()
        {
            Progress = 0;
            MessageSystem<string>.Add<float>("DownloadPanel.LoadingProgress", RefreshProgress);
            for (int i = 0; i < mAnimBG.transform.childCount; i++)
            {
                // SetSpeedBased turns 200 into a speed, so each child moves its anchored X toward
                // 0 at 200 units per second. It loops forever with linear easing.
                tweens[i] = mAnimBG.transform.GetChild(i).GetComponent<RectTransform>().DOAnchorPos3DX(0, 200, false)
                .SetSpeedBased()
                .SetLoops(-1)
                .SetEase(Ease.Linear);
            }
        }

        public override void Dispose()
        {
            if (this.IsDisposed)
                return;

            for (int i = 0; i < tweens.Length; i++)
            {
                tweens[i].Kill();
            }

            this.GameObject?.SetActive(false);
            base.Dispose();
            mProgressText = null;
            mSlider = null;
            mAnimBG = null;

            Log.Debug("~~~~~ downloadpanel disposed ~~~~~ ");

            MessageSystem<string>.Remove<float>("DownloadPanel.LoadingProgress", RefreshProgress);
        }

        public void Update()
        {
            if (this.IsDisposed)
                return;
            if (!mProgressText)
                return;
            // Using Time.deltaTime as the lerp factor closes a fraction of the remaining gap each
            // frame. At 60 fps that is about 1/60 of it, so the bar creeps toward the target
            // rather than jumping.
            Progress = Mathf.Lerp(Progress, targetProgress, Time.deltaTime);
        }

        private float targetProgress;
        private void RefreshProgress(float progress)
        {
            Log.Debug("progress " + progress);
            targetProgress = progress;
            if (progress >= 1)
            {
                // Snaps the bar full before the panel is removed, so the final frame shows 100%.
                Progress = 1;
                AppHelper.DownLoadEnd = true;
                Game.Scene.GetComponent<UIComponent>().Remove("DownloadPanel_NS");
                this.UnLoadAssets();
            }
            else if (targetProgress <= 0.05 || targetProgress >= 0.95)
            {
                // Near either end (at most 0.05 or at least 0.95) the value is applied at once
                // instead of eased. For example, 0.97 shows immediately.
                Progress = targetProgress;
            }
        }

        private async void UnLoadAssets()
        {
            // Waits before unloading, because Unity destroys the removed panel's GameObject only
            // at the end of the frame. After that its assets can count as unused.
            await TimerComponent.Instance.WaitAsync(200);
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
    }
}
