/*
 * Serializable key choices; EnterAndTab and TabAndEnter differ only in order.
 */
using System;

namespace HostProfiles_Shared
{
    [Serializable]
    public enum ScannerAutoKeys
    {
        NoKey = 0,
        Enter = 1,
        Tab = 2,
        EnterAndTab = 3,
        TabAndEnter = 4
    }
}
