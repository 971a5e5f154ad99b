/*
 * A Unity component that forwards pointer enter, down, up and exit to delegate fields, and builds
 * click, double-click and long-press on top of them. Down records the time for double-click
 * detection and arms IsPress. While a long-press handler is set, Update adds frame time and fires
 * the long press once PressTimes is exceeded. It then clears IsPress, so the following up gives no
 * click; otherwise up fires a click whenever IsPress is still set.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ETModel
{
    public class PointerHandler : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        public PointerAction OnPointerDownAction;
        public PointerAction OnPointerUpAction;
        public PointerAction OnPointerEnterAction;
        public PointerAction OnPointerExitAction;
        public Action OnPointerClick;
        public Action OnPointerDoubleClick;
        public Action OnPointerLongPress;
        public bool IsLongPress;
        
        [Range(0.2f,2f)]
        public float PressTimes = 0.8f;//长按时间范围
        [Range(0.3f,1f)]
        public float DoubleInterval = 0.5f;

        public bool IsPress;
        private float PressTimer;
        private float FirstClickTime;
        private float SecondClickTime;

        public delegate void PointerAction(PointerEventData eventData);

        public void OnPointerDown(PointerEventData eventData)
        {
            OnPointerDownAction?.Invoke(eventData);
            SecondClickTime = Time.realtimeSinceStartup;
            // With downs at 10.0 and 10.3 and DoubleInterval 0.5, the gap of 0.3 fires the
            // double-click. FirstClickTime is then reset to 0, so a third down at 10.6 starts a
            // new pair.
            if (SecondClickTime - FirstClickTime < DoubleInterval)
            {
                OnPointerDoubleClick?.Invoke();
                FirstClickTime = 0;
            }
            else
            {
                FirstClickTime = SecondClickTime;
            }
            
            PressTimer = 0;
            IsPress = true;
            IsLongPress = false;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            OnPointerUpAction?.Invoke(eventData);
            if (IsPress)
            {
                OnPointerClick?.Invoke();
            }

            PressTimer = 0;
            IsPress = false;
        }

        public void Update()
        {
            // Without a long-press handler, timing never runs, so every up produces a click.
            if (IsPress && OnPointerLongPress != null)
            {
                PressTimer += Time.deltaTime;
                if (PressTimer > PressTimes)
                {
                    OnPointerLongPress?.Invoke();
                    IsLongPress = true;
                    IsPress = false;
                    PressTimer = 0;
                }
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            OnPointerEnterAction?.Invoke(eventData);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            OnPointerExitAction?.Invoke(eventData);
        }
    }
}
