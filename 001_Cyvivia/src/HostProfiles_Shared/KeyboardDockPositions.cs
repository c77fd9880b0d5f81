/*
 * Dock sides with fixed values; Bottom is 0 and so the default.
 */
namespace HostProfiles_Shared
{
    public enum KeyboardDockPositions
    {
        Bottom = 0,
        Top = 1,
        Left = 2,
        Right = 3
    }
}
