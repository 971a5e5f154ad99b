/*
 * Marker base: EventSystem.Add keeps only types carrying an attribute derived from it.
 */
using System;

namespace ETModel
{
    [AttributeUsage(AttributeTargets.Class)]
    public abstract class BaseAttribute : Attribute
    {
    }
}
