/*
 * Moves its object by the pointer's movement while dragged and fires callbacks at the start and
 * end of a drag. isEnable gates all three handlers, and startPosition carries the drag's origin
 * from begin to end.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ETModel
{
    /// <summary>
    /// Moves its object with the pointer while dragged, and can put it back where the drag began.
    /// </summary>
    public class DragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public Action startDragAction;
        public Action endDragAction;
        /// <summary>
        /// When true, the object returns to where the last enabled OnBeginDrag found it.
        /// </summary>
        public bool restorePostion;

        private bool isEnable = true;
        /// <summary>
        /// Written only in OnBeginDrag. A drag that began while disabled keeps the previous drag's
        /// value, or the zero vector if none.
        /// </summary>
        private Vector3 startPosition;

        public void SetEnable(bool enable)
        {
            this.isEnable = enable;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!this.isEnable)
            {
                return;
            }
            this.startPosition = this.transform.position;
            this.startDragAction?.Invoke();
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!this.isEnable)
            {
                return;
            }
            Vector3 position = this.transform.position;
            // Adds the pointer delta straight to the world position and keeps z. For example,
            // (100, 50, 0) with delta (3, -2) becomes (103, 48, 0).
            this.transform.position = new Vector3(position.x + eventData.delta.x, position.y + eventData.delta.y, position.z);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (!this.isEnable)
            {
                return;
            }
            // The end callback runs before any restore, so it sees the dropped position.
            this.endDragAction?.Invoke();
            if (this.restorePostion)
            {
                this.transform.position = this.startPosition;
            }
        }
    }
}
