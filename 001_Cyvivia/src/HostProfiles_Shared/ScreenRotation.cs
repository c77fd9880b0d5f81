/*
 * Four locked orientations valued 0 to 3, then Dynamic at 4.
 */
namespace HostProfiles_Shared
{
    public enum ScreenRotation
    {
        LockPortrait = 0,
        LockLandscape = 1,
        LockReversePortrait = 2,
        LockReverseLandscape = 3,
        Dynamic = 4
    }
}
