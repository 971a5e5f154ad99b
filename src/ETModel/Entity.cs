/*
 * Component that owns at most one child component per type, keyed by typeof(T). AddComponent
 * creates the child through ComponentFactory with this entity as parent. Dispose disposes the
 * entity, then all its children.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ETModel
{
    public class Entity : Component
    {
        private readonly Dictionary<Type, Component> components = new Dictionary<Type, Component>();

        public T AddComponent<T>() where T : Component
        {
            // The child inherits the entity's pooling flag. A second AddComponent of the same T
            // throws ArgumentException from Dictionary.Add.
            T component = ComponentFactory.CreateWithParent<T>(this, this.IsFromPool);
            this.components.Add(typeof(T), component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            Component component;
            // The key is the exact T used when adding, so asking for a base type does not find a
            // component added under a derived type.
            this.components.TryGetValue(typeof(T), out component);
            return component as T;
        }

        public override void Dispose()
        {
            if (this.IsDisposed)
            {
                return;
            }
            base.Dispose();

            // Children are disposed after this entity's own flag is set, working from a snapshot
            // of the values.
            foreach (Component component in this.components.Values.ToArray())
            {
                component.Dispose();
            }
            this.components.Clear();
        }
    }
}
