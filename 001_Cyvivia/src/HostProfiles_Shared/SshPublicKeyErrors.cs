/*
 * Error codes with fixed values; None is 0 and so the default.
 */
namespace HostProfiles_Shared
{
    public enum SshPublicKeyErrors
    {
        None = 0,
        Duplicate = 1,
        BadFormat = 2,
        Invalid = 3
    }
}
