/*
 * Awake builds an overlay canvas GameObject and wraps it in a UICanvas component. Load fills the
 * factory table from EventSystem types tagged with UIFactoryAttribute. Create, Get and Remove
 * track open UIs by their type string. Load must have run before Create, because Create looks
 * factories up in that table. Dispose removes every open UI, then disposes the canvas and destroys
 * its GameObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace ETModel
{
    /// <summary>
    /// Opens and closes UIs through their [UIFactory] factories, under one canvas.
    /// </summary>
    public class UIComponent : Component
    {
        private UICanvas canvas;
        private readonly Dictionary<string, IUIFactory> factories = new Dictionary<string, IUIFactory>();
        private readonly Dictionary<string, UI> uis = new Dictionary<string, UI>();

        public void Awake()
        {
            GameObject go = new GameObject("UICanvas");
            go.AddComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
            go.AddComponent<CanvasScaler>().uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            go.AddComponent<GraphicRaycaster>();
            // The explicit type arguments select the awake systems implementing IAwake<string,
            // GameObject, int> for UICanvas; any other argument types would match none.
            this.canvas = ComponentFactory.Create<UICanvas, string, GameObject, int>("UICanvas", go, 0);
        }

        public void Load()
        {
            // Cleared first so a repeated Load does not hit duplicate keys. Two factory classes
            // sharing a Type string still make Add throw ArgumentException.
            this.factories.Clear();
            foreach (Type type in Game.EventSystem.GetTypes(typeof(UIFactoryAttribute)))
            {
                UIFactoryAttribute attribute = (UIFactoryAttribute)type.GetCustomAttributes(typeof(UIFactoryAttribute), false)[0];
                this.factories.Add(attribute.Type, (IUIFactory)Activator.CreateInstance(type));
            }
        }

        public UI Create(string type)
        {
            // An unknown type throws KeyNotFoundException. The parent passed is null unless this
            // component's parent is a Scene.
            UI ui = this.factories[type].Create(this.GetParent<Scene>(), type, this.canvas.GameObject);
            if (ui == null)
            {
                return null;
            }
            ui.GameObject.transform.SetParent(this.canvas.GameObject.transform);
            // Creating a type that is already open throws ArgumentException here, after the
            // factory has built it and the result is parented under the canvas.
            this.uis.Add(type, ui);
            return ui;
        }

        public UI Get(string type)
        {
            UI ui;
            this.uis.TryGetValue(type, out ui);
            return ui;
        }

        public void Remove(string type)
        {
            UI ui;
            if (!this.uis.TryGetValue(type, out ui))
            {
                return;
            }
            // The factory's Remove runs before the entry is dropped and the object disposed.
            this.factories[type].Remove(type);
            this.uis.Remove(type);
            ui.Dispose();
        }

        public override void Dispose()
        {
            if (this.IsDisposed)
            {
                return;
            }
            base.Dispose();

            // Keys are copied first because Remove changes the dictionary.
            foreach (string type in this.uis.Keys.ToArray())
            {
                this.Remove(type);
            }
            this.canvas.Dispose();
            UnityEngine.Object.Destroy(this.canvas.GameObject);
        }
    }
}
