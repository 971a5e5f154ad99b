/*
 * Extension methods that attach input and UI callbacks to Unity objects. Pointer, drag and
 * collision handlers are taken from the GameObject, or added if absent, so repeated calls on one
 * object share one component. Button helpers route click, long-press, double-click and down/up
 * callbacks through that shared PointerHandler. Its single down and up slots are overwritten by
 * whichever helper runs last. The other methods wrap UnityEvent and VideoPlayer events in lambdas
 * that forward their arguments.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.EventSystems;

namespace ETModel
{
    public static class ActionHelper
    {
        /// <summary>
        ///让Transform 可以注册事件
        ///需要配合EventSystem和GraphicRaycaster组件一起使用，不能拖拽
        /// </summary>
        public static PointerHandler GetPointerHandler(this Transform trans)
        {
            return trans.gameObject.GetPointerHandler();
        }

        /// <summary>
        /// Returns the existing PointerHandler or adds one, so every caller on the same GameObject
        /// registers on the same instance.
        /// </summary>
        public static PointerHandler GetPointerHandler(this GameObject obj)
        {
            PointerHandler handler = obj.GetComponent<PointerHandler>();
            if (handler == null)
            {
                handler = obj.AddComponent<PointerHandler>();
            }
            return handler;
        }

        ///让GameObject 可以注册拖拽事件
        ///需要配合EventSystem和GraphicRaycaster组件一起使用
        public static DragHandler AddDragHandler(this GameObject obj, Action startDrag = null, Action endDrag = null, bool restorePostion = false)
        {
            DragHandler handler = obj.GetComponent<DragHandler>();
            if (handler == null)
            {
                handler = obj.AddComponent<DragHandler>();
            }
            // The callbacks and the restore flag are overwritten on every call, so a second
            // AddDragHandler replaces the first call's actions rather than adding to them.
            handler.startDragAction = startDrag;
            handler.endDragAction = endDrag;
            handler.restorePostion = restorePostion;
            return handler;
        }

        /// <summary>
        ///启用或禁用拖拽 
        /// </summary>
        public static void EnableDragHandler(this GameObject obj, bool enable)
        {
            DragHandler handler = obj.GetComponent<DragHandler>();
            if (handler != null)
            {
                handler.SetEnable(enable);
            }
            else
            {
                // When no DragHandler exists this only logs and does not add one, so
                // AddDragHandler must have run on this object first.
                Log.Error(" EnableDragHandler obj.name:" + obj.name + "  DragHandler == null");
            }
        }

        /// <summary>
        ///让GameObject 可以进行碰撞检测
        ///GameObject 需要加组件PolygonCollider2D或Rigidbody2D
        /// </summary>
        public static CollsionHandler GetCollsionHandler(this GameObject obj)
        {
            CollsionHandler handler = obj.GetComponent<CollsionHandler>();
            if (handler == null)
            {
                handler = obj.AddComponent<CollsionHandler>();
            }
            return handler;
        }

        //注意点击事件时需要播放的声音请自行添加到Global下面
        /// <summary>
        /// 注册按钮点击
        /// 非长按时触发播放按钮点击音效以及其他按钮反馈
        /// </summary>
        public static void Add(this Button button, Action action, bool isAnim = true, bool sound = true)
        {
            if (button == null)
            {
                Log.Error("Button add Listener is null");
                return;
            }
            // Clears every earlier onClick listener, so right after this call the lambda below is
            // the button's only click listener.
            button.onClick.RemoveAllListeners();
            var pointerHandler = button.gameObject.GetPointerHandler();

            button.onClick.AddListener(() =>
            {
                // The handler is fetched again at click time and its IsLongPress flag decides the
                // path. If a long press just fired, both the sound and the action are skipped, so
                // the press does not also count as a click.
                pointerHandler = button.GetComponent<PointerHandler>();
                if (!pointerHandler.IsLongPress)
                {
                    // The "poping" clip comes from the global assets. If it is missing, the action
                    // still runs, only without sound.
                    var audioClip =ResourcesComponent.Instance.GetGlobalAssets<AudioClip>("poping");
                    if (audioClip)
                    {
                        UnityEngine.AudioSource.PlayClipAtPoint(audioClip, Vector3.zero, 1f);
                    }
                    action.Invoke();
                }
            });

            //Button 放大效果
            if (isAnim)
            {
                // Scales the button to 1.1 while pressed and back to 1 on release. These
                // assignments replace the handler's down and up slots, so a later AddDownAndUp
                // discards this effect, and this call discards one set earlier.
                pointerHandler.OnPointerDownAction = (data) =>
                {
                    button.transform.localScale = 1.1f * Vector3.one;
                };
                pointerHandler.OnPointerUpAction = (data) =>
                {
                    button.transform.localScale = Vector3.one;
                };
            }
        }

        public static void RemoveAll(this Button button)
        {
            if (button == null)
            {
                Log.Error("Button add Listener is null");
                return;
            }
            button.onClick.RemoveAllListeners();
        }

        public static void Remove(this Button button, Action action)
        {
            if (button == null)
            {
                Log.Error("Button add Listener is null");
                return;
            }
            button.onClick.RemoveListener(action.Invoke);
        }

        /// <summary>
        /// Button注册长按事件,需长按和点击共存时 点击请在 AddLongPressPerformed 的I nput参数判断
        /// </summary>
        public static void AddLongPress(this Button button, Action action, float longTimes = 0.8f)
        {
            PointerHandler handle = button.GetComponent<PointerHandler>() ?? button.gameObject.AddComponent<PointerHandler>();
            //长按时间
            handle.PressTimes = Mathf.Clamp(longTimes, 0.2f, 2);
            //事件
            handle.OnPointerLongPress = action;
        }

        /// <summary>
        /// Button注册按下抬起事件
        /// </summary>
        public static void AddDownAndUp(this Button button, Action downAction, Action upAction)
        {
            PointerHandler handle = button.GetComponent<PointerHandler>() ?? button.gameObject.AddComponent<PointerHandler>();
            // Both slots are assigned, which overwrites any scale effect set by Button.Add. The
            // PointerEventData is dropped because the callbacks take no arguments.
            handle.OnPointerDownAction = (data) =>
            {
                downAction.Invoke();
            };
            handle.OnPointerUpAction = (data) =>
            {
                upAction.Invoke();
            };
        }

        /// <summary>
        /// Button 绑定双击事件
        /// </summary>
        public static void AddDoubleClick(this Button button, Action action, float times = 0.3f)
        {
            PointerHandler handle = button.GetComponent<PointerHandler>() ?? button.gameObject.AddComponent<PointerHandler>();
            //设置两次点击的时间间隔
            handle.DoubleInterval = Mathf.Clamp(times, 0.2f, 1);
            //事件
            handle.OnPointerDoubleClick = action;
        }

        /// <summary>
        /// Unlike Button.Add, this and the Slider, Dropdown and InputField helpers append a
        /// listener without clearing earlier ones. Calling one twice makes its action run twice per
        /// change.
        /// </summary>
        public static void Add(this Toggle toggle, Action<bool> action)
        {
            // Syncs the graphic's visibility with isOn at once, because the listener only runs on
            // later changes.
            toggle.graphic.gameObject.SetActive(toggle.isOn);
            toggle.onValueChanged.AddListener((bol) =>
            {
                toggle.graphic.gameObject.SetActive(toggle.isOn);
                action.Invoke(bol);
            });
        }

        public static void Add(this Slider slider, Action<float> action)
        {
            slider.onValueChanged.AddListener((float value) =>
            {
               
                    action.Invoke(value);
                

            });
        }

        public static void Add(this Dropdown dropdown, Action<int> action)
        {
            dropdown.onValueChanged.AddListener((value) =>
            {
                action.Invoke(value);
            });
        }

        public static void Add(this InputField self, Action<string> action)
        {
            self.onValueChanged.AddListener((value) =>
            {
                action.Invoke(value);
            });
        }

        /// <summary>
        /// Fires when editing ends, while Add on an InputField fires on every value change.
        /// </summary>
        public static void AddEditEnd(this InputField self, Action<string> action)
        {
            self.onEndEdit.AddListener((value) =>
            {
                action.Invoke(value);
            });
        }

        public static void AddLoopPointReached(this VideoPlayer self, Action<VideoPlayer> loopPointReached)
        {
            self.loopPointReached += (source) =>
            {
                // The null-conditional call means a null callback can be registered without
                // throwing when the event fires.
                loopPointReached?.Invoke(source);
            };
        }

        public static void AddErrorReceived(this VideoPlayer self, Action<VideoPlayer, string> errorReceived)
        {
            self.errorReceived += (source, message) =>
            {
                errorReceived?.Invoke(source, message);
            };
        }

        public static void AddPrepareCompleted(this VideoPlayer self, Action<VideoPlayer> prepareCompleted)
        {
            self.prepareCompleted += (source) =>
            {
                prepareCompleted?.Invoke(source);
            };
        }

        public static void Add(this Button.ButtonClickedEvent buttonClickedEvent,Action action)
        {
            // Appends without clearing, unlike the Button overload of Add.
            buttonClickedEvent.AddListener(action.Invoke);
        }
    }
}
