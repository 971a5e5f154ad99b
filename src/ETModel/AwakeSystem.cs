/*
 * Typed awake systems. EventSystem indexes each one by Type(), then calls the untyped Run that
 * matches the argument count. Run casts the component to T and forwards it to Awake. A non-T
 * object throws InvalidCastException.
 */
using System;

namespace ETModel
{
    public interface IAwake
    {
        void Run(object o);
    }

    /// <summary>
    /// Generic interfaces match only on exact type arguments. A call made with string and object
    /// arguments never reaches a system declared for string and GameObject, and it is skipped
    /// without error.
    /// </summary>
    public interface IAwake<A, B>
    {
        void Run(object o, A a, B b);
    }

    public interface IAwake<A, B, C>
    {
        void Run(object o, A a, B b, C c);
    }

    public abstract class AwakeSystem<T> : ISystemType, IAwake
    {
        public Type Type()
        {
            return typeof(T);
        }

        public void Run(object o)
        {
            this.Awake((T)o);
        }

        public abstract void Awake(T self);
    }

    public abstract class AwakeSystem<T, A, B> : ISystemType, IAwake<A, B>
    {
        public Type Type()
        {
            return typeof(T);
        }

        public void Run(object o, A a, B b)
        {
            this.Awake((T)o, a, b);
        }

        public abstract void Awake(T self, A a, B b);
    }

    public abstract class AwakeSystem<T, A, B, C> : ISystemType, IAwake<A, B, C>
    {
        public Type Type()
        {
            return typeof(T);
        }

        public void Run(object o, A a, B b, C c)
        {
            this.Awake((T)o, a, b, c);
        }

        public abstract void Awake(T self, A a, B b, C c);
    }
}
