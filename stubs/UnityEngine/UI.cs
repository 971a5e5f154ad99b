// Stand-in for Unity: UnityEngine.Events (UnityEvent, UnityAction) and the UnityEngine.UI controls.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        private readonly List<Delegate> calls = new List<Delegate>();

        public void RemoveAllListeners() => this.calls.Clear();

        protected void Add(Delegate call) => this.calls.Add(call);

        // Delegates are equal when they name the same method on the same target.
        protected void Remove(Delegate call) => this.calls.RemoveAll(c => c.Equals(call));

        protected Delegate[] Calls() => this.calls.ToArray();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => this.Add(call);

        public void RemoveListener(UnityAction call) => this.Remove(call);

        public void Invoke()
        {
            foreach (UnityAction call in this.Calls())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => this.Add(call);

        public void RemoveListener(UnityAction<T0> call) => this.Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in this.Calls())
            {
                call(arg0);
            }
        }

        // A control's value setter: a change is stored and announced.
        internal void Change(ref T0 field, T0 value)
        {
            if (!EqualityComparer<T0>.Default.Equals(field, value))
            {
                field = value;
                this.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>
        /// Unity's Button also requires the left button and an interactable control; this stub
        /// checks only enabled and active.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (this.enabled && this.gameObject.live)
            {
                this.onClick.Invoke();
            }
        }
    }

    public class Slider : MonoBehaviour
    {
        private float current;

        public UnityEvent<float> onValueChanged { get; set; } = new UnityEvent<float>();

        // Between the default minValue 0 and maxValue 1.
        public float value
        {
            get => this.current;
            set => this.onValueChanged.Change(ref this.current, Mathf.Clamp(value, 0, 1));
        }
    }

    public class Toggle : MonoBehaviour
    {
        private bool on;

        public Graphic graphic;

        public UnityEvent<bool> onValueChanged { get; set; } = new UnityEvent<bool>();

        /// <summary>
        /// Unity's Toggle fades graphic in or out as isOn changes; this stub never touches graphic,
        /// so only listeners react.
        /// </summary>
        public bool isOn
        {
            get => this.on;
            set => this.onValueChanged.Change(ref this.on, value);
        }
    }

    public class Dropdown : MonoBehaviour
    {
        private int current;

        public UnityEvent<int> onValueChanged { get; set; } = new UnityEvent<int>();

        /// <summary>
        /// Unity clamps value to the option count and ignores a set while there are no options;
        /// this stub has no options and stores any int.
        /// </summary>
        public int value
        {
            get => this.current;
            set => this.onValueChanged.Change(ref this.current, value);
        }
    }

    public class InputField : MonoBehaviour
    {
        private string current = "";

        public UnityEvent<string> onValueChanged { get; set; } = new UnityEvent<string>();

        public UnityEvent<string> onEndEdit { get; set; } = new UnityEvent<string>();

        public string text
        {
            get => this.current;
            set => this.onValueChanged.Change(ref this.current, value ?? "");
        }
    }

    public class GraphicRaycaster : MonoBehaviour
    {
    }

    public class CanvasScaler : MonoBehaviour
    {
        public enum ScaleMode
        {
            ConstantPixelSize,
            ScaleWithScreenSize,
        }

        public ScaleMode uiScaleMode { get; set; }

        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);

        public float matchWidthOrHeight { get; set; }
    }
}
