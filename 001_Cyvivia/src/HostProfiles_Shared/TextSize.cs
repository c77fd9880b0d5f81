using System;

namespace HostProfiles_Shared
{
    /// <summary>
    /// Serializable size steps; NoChange is 0, then Smallest 1 up to Largest 5.
    /// </summary>
    [Serializable]
    public enum TextSize
    {
        NoChange = 0,
        Smallest = 1,
        Smaller = 2,
        Medium = 3,
        Larger = 4,
        Largest = 5
    }
}
