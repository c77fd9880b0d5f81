/*
 * Keyboard states with fixed values; Show is 0 and so the default.
 */
namespace HostProfiles_Shared
{
    public enum KeyboardVisibility
    {
        Show = 0,
        Hide = 1,
        Disable = 2
    }
}
