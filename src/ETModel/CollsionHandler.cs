/*
 * Forwards Unity's 2D trigger and collision callbacks to public Action fields that other code
 * assigns. If a field is unassigned, its callback does nothing.
 */
using System;
using UnityEngine;

namespace ETModel
{
    /// <summary>
    /// Hands Unity's 2D trigger and collision messages on to callbacks.
    /// </summary>
    public class CollsionHandler : MonoBehaviour
    {
        /// <summary>
        /// Each field is a delegate: assigning with = replaces every earlier subscriber, while +=
        /// adds one more.
        /// </summary>
        public Action<Collider2D> OnTriggerEnter2DAction;
        public Action<Collider2D> OnTriggerExit2DAction;
        public Action<Collision2D> OnCollisionEnter2DAction;
        public Action<Collision2D> OnCollisionExit2DAction;

        /// <summary>
        /// Unity finds these messages by name, so they run even though they are private; renaming
        /// one silences it.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D collider)
        {
            this.OnTriggerEnter2DAction?.Invoke(collider);
        }

        private void OnTriggerExit2D(Collider2D collider)
        {
            this.OnTriggerExit2DAction?.Invoke(collider);
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            this.OnCollisionEnter2DAction?.Invoke(collision);
        }

        private void OnCollisionExit2D(Collision2D collision)
        {
            this.OnCollisionExit2DAction?.Invoke(collision);
        }
    }
}
