/*
 * Declares the contract for panel factories, which create a UI entity for a type name and release
 * its resources on removal. Also declares the string names used for panel states.
 */
using DG.Tweening;
using UnityEngine;

namespace ETModel
{
    /// <summary>
    /// 使用接口，避免立即加载场景所有UI带来的瞬间卡机现象
    /// </summary>
    public interface IUIFactory
    {
        /// <summary>
        /// 创建UI
        /// </summary>
        UI Create(Scene scene, string type, GameObject parent);

        void Remove(string type);
    }

    public class PanelState
    {
        public const string Node = "Node";
        public const string CreateIn = "CreateIn";//创建中过程
        public const string Hide = "Hide";
        public const string Show = "Show";
    }
}
