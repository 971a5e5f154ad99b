/*
 * Builds the tips panel registered under "TipsPanel_NS". The prefab at Resources "UI/<type>" is
 * instantiated on the UI layer, wrapped in a UI entity and given a TipsPanelComponent. Any
 * exception is logged and yields null.
 */
using System;
using UnityEngine;

namespace ETModel
{
    [UIFactory("TipsPanel_NS")]
    public class TipsPanelFactory : IUIFactory
    {
        /// <summary>
        /// Set by Create; Remove unloads the "ui/&lt;type&gt;.unity3d" bundle only when it is true.
        /// </summary>
        private bool isAB = false;
        public UI Create(Scene scene, string type, GameObject parent)
        {
            try
            {
                GameObject bundleGameObject = null;
                if (bundleGameObject == null)
                {
                    isAB = false;
                    bundleGameObject = ResourcesHelper.Load<GameObject>("UI/" + type);
                }
                else
                {
                    isAB = true;
                }

                GameObject go = GameObjectHelper.Create(bundleGameObject);
                go.name = bundleGameObject.name;
                go.layer = LayerMask.NameToLayer("UI");

                UI ui = ComponentFactory.Create<UI, string, GameObject>(type, go);

                ui.AddComponent<TipsPanelComponent>();

                return ui;
            }
            catch (Exception e)
            {
                Log.Error(e);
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
