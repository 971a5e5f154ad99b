/*
 * Add scans an assembly once and keeps the attributed types. It instantiates each [ObjectSystem]
 * class, grouping systems by the component type they serve, and creates one handler instance per
 * [Event] name. ComponentFactory calls Register and then Awake for each new component. Register
 * puts the component in the update or load list if any of its systems implements IUpdate or ILoad.
 * Update and Load run those systems over the lists and drop disposed components lazily. Run
 * dispatches named events to handlers whose base class matches the argument count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ETModel
{
    /// <summary>
    /// Finds the [ObjectSystem] systems and [Event] handlers of an assembly and runs them.
    /// </summary>
    public sealed class EventSystem
    {
        /// <summary>
        /// Every type that carries any BaseAttribute-derived attribute, kept so GetTypes can filter
        /// later, as UIComponent.Load does.
        /// </summary>
        private readonly List<Type> types = new List<Type>();
        /// <summary>
        /// Keyed by the type each system's Type() returns. Lookups use the component's exact
        /// runtime type, so a system written for a base class never serves derived components.
        /// </summary>
        private readonly Dictionary<Type, List<ISystemType>> systems = new Dictionary<Type, List<ISystemType>>();
        /// <summary>
        /// Each class is instantiated once per [Event] attribute, so a class with two event names
        /// gets two separate instances.
        /// </summary>
        private readonly Dictionary<string, List<object>> allEvents = new Dictionary<string, List<object>>();
        private readonly List<Component> updates = new List<Component>();
        private readonly List<Component> loaders = new List<Component>();

        /// <summary>
        /// Adding the same assembly twice duplicates every system and handler. Each class needs a
        /// public parameterless constructor for Activator.CreateInstance.
        /// </summary>
        public void Add(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes())
            {
                if (!type.IsDefined(typeof(BaseAttribute), false))
                {
                    continue;
                }
                this.types.Add(type);

                if (type.IsDefined(typeof(ObjectSystemAttribute), false))
                {
                    // An [ObjectSystem] class that does not implement ISystemType makes this cast
                    // throw InvalidCastException.
                    ISystemType system = (ISystemType)Activator.CreateInstance(type);
                    if (!this.systems.TryGetValue(system.Type(), out List<ISystemType> list))
                    {
                        list = new List<ISystemType>();
                        this.systems.Add(system.Type(), list);
                    }
                    list.Add(system);
                }

                foreach (EventAttribute attribute in type.GetCustomAttributes(typeof(EventAttribute), false))
                {
                    if (!this.allEvents.TryGetValue(attribute.Type, out List<object> list))
                    {
                        list = new List<object>();
                        this.allEvents.Add(attribute.Type, list);
                    }
                    list.Add(Activator.CreateInstance(type));
                }
            }
        }

        public List<Type> GetTypes(Type attributeType)
        {
            return this.types.Where(type => type.IsDefined(attributeType, false)).ToList();
        }

        private List<ISystemType> GetSystems(Component component)
        {
            this.systems.TryGetValue(component.GetType(), out List<ISystemType> list);
            // Returns an empty list instead of null so every caller can loop without checks.
            return list ?? new List<ISystemType>();
        }

        /// <summary>
        /// Keeps a new component for Update and Load when systems serve its type.
        /// </summary>
        public void Register(Component component)
        {
            // Add must already have run when a component is created. Otherwise no systems are
            // found, the component never enters either list, and its awake systems never run.
            // Init.StartAsync calls Add first for this reason. Contains prevents duplicates at the
            // cost of a linear search.
            List<ISystemType> list = this.GetSystems(component);
            if (list.Any(system => system is IUpdate) && !this.updates.Contains(component))
            {
                this.updates.Add(component);
            }
            if (list.Any(system => system is ILoad) && !this.loaders.Contains(component))
            {
                this.loaders.Add(component);
            }
        }

        public void Awake(Component component)
        {
            // Only systems implementing the matching IAwake run. Update and load systems of the
            // same component are skipped here.
            foreach (ISystemType system in this.GetSystems(component))
            {
                (system as IAwake)?.Run(component);
            }
        }

        public void Awake<A, B>(Component component, A a, B b)
        {
            foreach (ISystemType system in this.GetSystems(component))
            {
                (system as IAwake<A, B>)?.Run(component, a, b);
            }
        }

        public void Awake<A, B, C>(Component component, A a, B b, C c)
        {
            foreach (ISystemType system in this.GetSystems(component))
            {
                (system as IAwake<A, B, C>)?.Run(component, a, b, c);
            }
        }

        public void Update()
        {
            // Works from a snapshot, so systems can create components during Update. New ones
            // first run on the next call.
            foreach (Component component in this.updates.ToArray())
            {
                // Disposed components are removed only here, so they stay in the list until the
                // next Update.
                if (component.IsDisposed)
                {
                    this.updates.Remove(component);
                    continue;
                }
                foreach (ISystemType system in this.GetSystems(component))
                {
                    (system as IUpdate)?.Run(component);
                }
            }
        }

        /// <summary>
        /// Init.StartAsync calls this once, after the scene components are added. Components
        /// registered later run only if Load is called again.
        /// </summary>
        public void Load()
        {
            foreach (Component component in this.loaders.ToArray())
            {
                if (component.IsDisposed)
                {
                    this.loaders.Remove(component);
                    continue;
                }
                foreach (ISystemType system in this.GetSystems(component))
                {
                    (system as ILoad)?.Run(component);
                }
            }
        }

        public void Run(string type)
        {
            // An event name with no handlers does nothing.
            if (!this.allEvents.TryGetValue(type, out List<object> list))
            {
                return;
            }
            foreach (object handler in list)
            {
                (handler as AEvent)?.Run();
            }
        }

        public void Run<A>(string type, A a)
        {
            if (!this.allEvents.TryGetValue(type, out List<object> list))
            {
                return;
            }
            foreach (object handler in list)
            {
                (handler as AEvent<A>)?.Run(a);
            }
        }
    }
}
