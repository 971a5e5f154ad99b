/*
 * Drives the tips panel. Awake wires the quit button to close the panel and quit the app. It also
 * subscribes to "DownloadPanel.RefreshTips", so posted strings replace the tip text until Dispose
 * unsubscribes.
 */
using UnityEngine.UI;

namespace ETModel
{
    [ObjectSystem]
    public class TipsPanelComponentAwakeSystem : AwakeSystem<TipsPanelComponent>
    {
        public override void Awake(TipsPanelComponent self)
        {
            self.Awake();
        }
    }

    public class TipsPanelComponent : Entity
    {
        private Text mTipsText;
        private Button mQuitBtn; 
        public void Awake()
        {
            ReferenceCollector rc = this.GetParent<UI>().GameObject.GetComponent<ReferenceCollector>();
            mTipsText = rc.Get<Text>("TipsText");
            mQuitBtn = rc.Get<Button>("QuitBtn");

            mQuitBtn.Add(() => 
            {
                // Removing the panel before quitting disposes this component, which unsubscribes
                // its tips handler.
                Game.Scene.GetComponent<UIComponent>().Remove("TipsPanel_NS");
                AppHelper.QuitUnity();
            });

            MessageSystem<string>.Add<string>("DownloadPanel.RefreshTips", RefreshTips);
        }

        public override void Dispose()
        {
            base.Dispose();
            MessageSystem<string>.Remove<string>("DownloadPanel.RefreshTips", RefreshTips);
        }

        public void RefreshTips(string tips)
        {
            mTipsText.text = tips;
        }
    }
}
