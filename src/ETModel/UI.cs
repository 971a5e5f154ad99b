/*
 * Defines the UI building blocks. Attributes tag classes with a UI type name. Awake and load
 * systems pass entity creation into UICanvas, UIComponent and UI. The canvas entity sets the sort
 * order and scaling to suit the screen's aspect ratio. The UI entity owns a panel's GameObject and
 * destroys it on dispose.
 */
using System;
using UnityEngine;

namespace ETModel
{
    [AttributeUsage(AttributeTargets.Class)]
    public abstract class UIAttribute : BaseAttribute
    {
        /// <summary>
        /// The setter is protected, so only subclasses assign the type name.
        /// </summary>
        public string Type { get; protected set; }

        public UIAttribute(string type)
        {
            this.Type = type;
        }
    }

    /// <summary>
    /// 组件界面的表示，和逻辑分离
    /// 编写代码无需关心表现层是否有动画过渡点击特效等，可根据当前业务环境随时变化UI
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class UIMediatorAttribute : UIAttribute
    {
        public UIMediatorAttribute(string type) : base(type)
        {
            this.Type = type;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class UIComponentAttribute : UIAttribute
    {
        public UIComponentAttribute(string type) : base(type)
        {
            this.Type = type;
        }
    }


    [ObjectSystem]
    public class UICanvasAwakeSystem : AwakeSystem<UICanvas, string, GameObject, int>
    {
        public override void Awake(UICanvas self, string canvasType, GameObject go, int orderInLayer)
        {
            self.Awake(go, canvasType, orderInLayer);
        }
    }

    /// <summary>
    /// 创建自定义Canvava载体，提供其他UI元素父节点
    /// </summary>
    public class UICanvas : Entity
    {
        /// <summary>
        /// The same name is also given to the canvas GameObject.
        /// </summary>
        public string CanvasType;

        //理想的宽高
        private const int IdealWide = 1280;
        private const int IdealHigh = 720;

        public void Awake(GameObject go, string canvasType, int orderInLayer)
        {
            this.CanvasType = canvasType;
            this.GameObject = go;
            this.GameObject.name = this.CanvasType;

            // 16:9 is the reference aspect ratio, matching the 1280x720 reference resolution.
            float idealScale = 16f / 9;
            float realScale = (Screen.width * 1f) / Screen.height;

            int wideOrHigh = 0;
            // Screens wider than 16:9 match height (1); all others match width (0). A 2340x1080
            // screen gives about 2.17, which is above 1.78, so height is matched. A 1920x1080
            // screen equals 16:9 and matches width.
            if (realScale > idealScale)
            {
                wideOrHigh = 1;
            }

            // Needs a Canvas component on the GameObject; a missing one throws here.
            this.GameObject.GetComponent<Canvas>().sortingOrder = orderInLayer;  //设置 UICanvas 的sorting Order类型 原来的typesorting为排序层级类型。 
            var canvasScale =  this.GameObject.GetComponent<UnityEngine.UI.CanvasScaler>(); //canvaScalerd 脚本控制UIcanvas下ui显示缩放的参数
            // Scaling is set only when a CanvasScaler is present.
            if (canvasScale != null)
            {
                canvasScale.referenceResolution = new Vector2(IdealWide, IdealHigh);
                canvasScale.matchWidthOrHeight = wideOrHigh;
            }
        }
    }

    [ObjectSystem]
    public class UIComponentAwakeSystem : AwakeSystem<UIComponent>
    {
        public override void Awake(UIComponent self)
        {
            self.Awake();
        }
    }

    [ObjectSystem]
    public class UiComponentLoadSystem : LoadSystem<UIComponent>
    {
        public override void Load(UIComponent self)
        {
            self.Load();
        }
    }

    [ObjectSystem]
    public class UiAwakeSystem : AwakeSystem<UI, string, GameObject>
    {
        public override void Awake(UI self, string type, GameObject gameObject)
        {
            self.Awake(type, gameObject);
        }
    }

    /// <summary>
    /// An open panel: its type name, its GameObject and the components that drive it.
    /// </summary>
    public sealed class UI : Entity
    {
        public void Awake(string type, GameObject gameObject)
        {
            this.GameObject = gameObject;
        }

        public override void Dispose()
        {
            if (this.IsDisposed)
            {
                return;
            }
            base.Dispose();

            // Destroys the panel's GameObject after base disposal; the IsDisposed check stops a
            // second Dispose from repeating this.
            UnityEngine.Object.Destroy(this.GameObject);
        }
    }
}
