using System;

namespace ETModel
{
    /// <summary>
    /// Marks the IUIFactory that builds the UI of this type name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class UIFactoryAttribute : UIAttribute
    {
        public UIFactoryAttribute(string type) : base(type)
        {
        }
    }
}
