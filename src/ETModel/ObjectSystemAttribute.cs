/*
 * Marks a system class for EventSystem.Add to instantiate and index by type.
 */
using System;

namespace ETModel
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ObjectSystemAttribute : BaseAttribute
    {
    }
}
