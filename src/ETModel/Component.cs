/*
 * Base of every component here. It tracks the parent, whether the instance came from Pool, and a
 * disposed flag. Dispose acts only once and passes pooled instances to Pool.Recycle.
 */
using System;
using UnityEngine;

namespace ETModel
{
    public abstract class Component : IDisposable
    {
        public bool IsFromPool { get; set; }

        public bool IsDisposed { get; set; }

        public Component Parent { get; set; }

        public GameObject GameObject { get; set; }

        public T GetParent<T>() where T : Component
        {
            return this.Parent as T;
        }

        public virtual void Dispose()
        {
            if (this.IsDisposed)
            {
                return;
            }
            // The flag is set before recycling, so a second Dispose returns at once.
            this.IsDisposed = true;

            if (this.IsFromPool)
            {
                Pool.Recycle(this);
            }
        }
    }
}
