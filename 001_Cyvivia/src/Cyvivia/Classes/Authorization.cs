/*
 * Shared declarations: a callback taking an old name, a filter that accepts or rejects a file by
 * its path, and the fixed list of named views.
 */
namespace Cyvivia.Classes
{
    public delegate void CloneProjectEventHandler(string oldName);

    public interface IProjectResourceFilter
    {
        bool AcceptFile(string pathToFile);
    }

    public enum ViewType
    {
        ProfileList,
        HostProfile,
        ProxyServer,
        AutoLogin,
        Authorization,
        Keyboard,
        Logging,
        Mode,
        Navigation,
        Security,
        Scanner,
        Printing,
        Voice,
        ModernTheme,
        NativeTheme,
        Resources,
        Scripts,
        KeyboardEditor,
        Screens,
        GlobalPreferences,
        DeploymentSettings
    }
}
