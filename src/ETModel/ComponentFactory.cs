/*
 * Creates components in a fixed order. Fetch either takes one from Pool or creates one, clears its
 * disposed flag and registers it with EventSystem for Update and Load. The caller then sets Parent
 * and runs the matching awake systems. Parent is set before Awake so awake systems can read it.
 * The argument overloads never use the pool and leave Parent null.
 */
namespace ETModel
{
    public static class ComponentFactory
    {
        public static T CreateWithParent<T>(Component parent, bool fromPool = false) where T : Component
        {
            T component = Fetch<T>(fromPool);
            component.Parent = parent;
            Game.EventSystem.Awake(component);
            return component;
        }

        public static T Create<T, A, B>(A a, B b) where T : Component
        {
            T component = Fetch<T>(false);
            Game.EventSystem.Awake(component, a, b);
            return component;
        }

        public static T Create<T, A, B, C>(A a, B b, C c) where T : Component
        {
            T component = Fetch<T>(false);
            Game.EventSystem.Awake(component, a, b, c);
            return component;
        }

        private static T Fetch<T>(bool fromPool) where T : Component
        {
            T component = (T)(fromPool ? Pool.Fetch(typeof(T)) : Pool.Create(typeof(T)));
            component.IsFromPool = fromPool;
            component.IsDisposed = false;
            Game.EventSystem.Register(component);
            return component;
        }
    }
}
