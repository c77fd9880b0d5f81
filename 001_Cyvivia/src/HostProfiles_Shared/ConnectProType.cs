/*
 * Serializable choice: None at 0, the default, or one of two versions.
 */
using System;

namespace HostProfiles_Shared
{
    [Serializable]
    public enum ConnectProType
    {
        None,
        V3x,
        V4x
    }
}
