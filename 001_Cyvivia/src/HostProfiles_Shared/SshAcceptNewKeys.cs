/*
 * Three-way setting with fixed values; No is 0, Prompt is 2.
 */
namespace HostProfiles_Shared
{
    public enum SshAcceptNewKeys
    {
        No = 0,
        Yes = 1,
        Prompt = 2
    }
}
