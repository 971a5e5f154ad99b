/*
 * Tags a class as handler of a named event; one class may carry several names.
 */
using System;

namespace ETModel
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class EventAttribute : BaseAttribute
    {
        public string Type { get; }

        public EventAttribute(string type)
        {
            this.Type = type;
        }
    }
}
