/*
 * Serializable policy with fixed values, from Never at 0 to Always at 3.
 */
using System;

namespace HostProfiles_Shared
{
    [Serializable]
    public enum TerminateConnectProSession
    {
        Never = 0,
        OnNetworkError = 1,
        OnSessionExit = 2,
        Always = 3
    }
}
