/*
 * Maps each editor view to a help page address in the app's current UI language. The addresses are
 * built once, at type initialization, by formatting a topic id into a template that holds the
 * resource language code and a fixed version. The scripting view uses a fixed address instead.
 * GetHelpUrl only looks the view up in this map.
 */
using System.Collections.Generic;
using AppResources;

namespace Cyvivia.Classes;
internal class HelpUrlHandler
{
    /// <summary>
    /// Must stay above defaultUrl, because static initializers run in text order; if the order were
    /// reversed, the concatenation would see null and the version would be left out of every
    /// address.
    /// </summary>
    private static string currentVersion = "2.1";
    /// <summary>
    /// The {0} placeholder receives the topic id; "screens", for example, makes the address end in
    /// cshid=screens.
    /// </summary>
    private static string defaultUrl = "https://help.vendor.example/help/" + AppResources.Properties.Resources.LanguageCode +
        "/Velocity/" + currentVersion + "/Default.htm#cshid={0}";

    /// <summary>
    /// Initialized after defaultUrl for the same ordering reason; the language code is read only
    /// once, so a later language change is not reflected here.
    /// </summary>
    private static Dictionary<ViewType, string> ViewTypeToUrl = new Dictionary<ViewType, string>()
        {
            { ViewType.ProfileList, string.Format(defaultUrl, "profile_list") },
            { ViewType.HostProfile, string.Format(defaultUrl, "host_host_profile") },
            { ViewType.ProxyServer, string.Format(defaultUrl, "host_proxy_server") },
            { ViewType.AutoLogin, string.Format(defaultUrl, "host_auto_login") },
            { ViewType.Authorization, string.Format(defaultUrl, "host_authorization") },
            { ViewType.Keyboard, string.Format(defaultUrl, "host_keyboard") },
            { ViewType.Logging, string.Format(defaultUrl, "host_logging") },
            { ViewType.Mode, string.Format(defaultUrl, "host_mode") },
            { ViewType.Navigation, string.Format(defaultUrl, "host_navigation") },
            { ViewType.Security, string.Format(defaultUrl, "host_security") },
            { ViewType.Scanner, string.Format(defaultUrl, "host_scanner") },
            { ViewType.Printing, string.Format(defaultUrl, "host_printing") },
            { ViewType.Voice, string.Format(defaultUrl, "host_voice") },
            { ViewType.ModernTheme, string.Format(defaultUrl, "settings_modern_theme") },
            { ViewType.NativeTheme, string.Format(defaultUrl, "settings_native_theme") },
            { ViewType.Resources, string.Format(defaultUrl, "settings_resources") },
            { ViewType.Scripts, "https://help.vendor.example/help/en_US/Vscript/1.2/Using/Scripting.htm" },
            { ViewType.KeyboardEditor, string.Format(defaultUrl, "keyboard_editor") },
            { ViewType.Screens, string.Format(defaultUrl, "screens") },
            { ViewType.GlobalPreferences, string.Format(defaultUrl, "global_preferences") },
            { ViewType.DeploymentSettings, string.Format(defaultUrl, "deployment_settings") }
        };

    public static string GetHelpUrl(ViewType type)
    {
        var result = string.Empty;

        // An unmapped view returns the literal text "default", not an address.
        if(!ViewTypeToUrl.TryGetValue(type, out result))
            return "default";

        return result;
    }
}
