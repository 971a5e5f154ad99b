/*
 * When the "LoadingBegin" event runs, this opens the "DownloadPanel_NS" UI panel through the
 * scene's UIComponent, unless that panel already exists.
 */
namespace ETModel
{
    [Event("LoadingBegin")]
    public class DownloadBegin_Event : AEvent
    {
        public override void Run()
        {
            UIComponent uiComponent = Game.Scene.GetComponent<UIComponent>();
            if (uiComponent.Get("DownloadPanel_NS") == null)
            {
                uiComponent.Create("DownloadPanel_NS");
            }
        }
    }
}
