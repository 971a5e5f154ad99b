/*
 * Bit flags for app roles: None sets no bit and Client sets the lowest.
 */
using System;

namespace ETModel
{
    [Flags]
    public enum AppType
    {
        None = 0,
        Client = 1
    }
}
