using System;

namespace ETModel
{
    /// <summary>
    /// An [ObjectSystem] class: the component type it serves.
    /// </summary>
    public interface ISystemType
    {
        Type Type();
    }
}
