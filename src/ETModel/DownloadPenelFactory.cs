/*
 * Builds the loading panel registered under "DownloadPanel_NS". It loads the prefab from Resources
 * at "UI/<type>", instantiates it on the UI layer, wraps it in a UI entity and attaches the
 * download panel component. Any exception is logged and null is returned.
 */
using System;
using UnityEngine;

namespace ETModel
{
    [UIFactory("DownloadPanel_NS")]
    public class DownloadPenelFactory : IUIFactory
    {

        /// <summary>
        /// Records whether Create used an asset bundle; Remove reads it to decide whether to unload
        /// "ui/&lt;type&gt;.unity3d".
        /// </summary>
        private bool isAB = false;
        public UI Create(Scene scene, string type, GameObject parent)
        {
            try
            {
                GameObject bundleGameObject = null;

                if (bundleGameObject == null)
                {
                    Log.Debug("NO Have DownloadPanel AB");
                    isAB = false;
                    bundleGameObject = ResourcesHelper.Load<GameObject>("UI/" + type);
                }
                else
                {
                    isAB = true;
                    Log.Debug("Have DownloadPanel AB");
                }

                GameObject go = GameObjectHelper.Create(bundleGameObject);
                go.name = bundleGameObject.name;
                go.layer = LayerMask.NameToLayer("UI");

                UI ui = ComponentFactory.Create<UI, string, GameObject>(type, go);

                ui.AddComponent<DownLoadPanelComponent>();

                return ui;
            }
            catch (Exception e)
            {
                Log.Error(e);
                // Callers get null on any failure and must check for it.
                return null;
            }
        }

        public void Remove(string type)
        {
            if (isAB)
            {
                ResourcesComponent.Instance.UnloadBundle($"ui/{type}.unity3d");
            }
        }
    }
}
