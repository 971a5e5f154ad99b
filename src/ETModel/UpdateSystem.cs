/*
 * Lets code holding only an object run a typed Update: Type reports T, and Run casts its argument
 * to T before calling Update.
 */
using System;

namespace ETModel
{
    public interface IUpdate
    {
        void Run(object o);
    }

    public abstract class UpdateSystem<T> : ISystemType, IUpdate
    {
        public Type Type()
        {
            return typeof(T);
        }

        public void Run(object o)
        {
            this.Update((T)o);
        }

        public abstract void Update(T self);
    }
}
