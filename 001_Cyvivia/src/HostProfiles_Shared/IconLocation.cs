/*
 * Icon corners with fixed values; 3 is unassigned, so TopLeft is 4.
 */
namespace HostProfiles_Shared
{
    public enum IconLocation
    {
        TopRight = 0,
        BottomRight = 1,
        BottomLeft = 2,
        TopLeft = 4       
    }
}
