/*
 * Load systems: EventSystem.Load calls Run, which casts to T and forwards to Load.
 */
using System;

namespace ETModel
{
    public interface ILoad
    {
        void Run(object o);
    }

    public abstract class LoadSystem<T> : ISystemType, ILoad
    {
        public Type Type()
        {
            return typeof(T);
        }

        public void Run(object o)
        {
            this.Load((T)o);
        }

        public abstract void Load(T self);
    }
}
