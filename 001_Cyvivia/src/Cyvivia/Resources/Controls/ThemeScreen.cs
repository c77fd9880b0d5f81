/*
 * Keeps one shared browser screen that loads a local theme HTML page, starts from the screen
 * service's theme template, and re-renders through the shared handler whenever theme screen
 * content is updated.
 */
using AppResources;
using Cyvivia.Classes;
using Cyvivia.Classes.JavaScript;
using System.Windows;
using Cyvivia.Classes.Controls;

namespace Cyvivia.Resources.Controls
{
    public class ThemeScreen : ModernScreen
    {
        private const string address = "local://web/themeDocument.html";

        private static readonly ThemeScreen _screen = new ThemeScreen();

        public static ThemeScreen Screen
        {
            get { return _screen; }
        }

        private ThemeScreen()
            : base(address)
        {
            Title = "Theme Screen";
            _screenTemplate = ScreenService.Service.ThemeTemplate;

            // Hooked to the theme event rather than the modern-screen event, so only theme updates
            // reach this instance.
            ScreenService.ThemeScreenContentUpdated += Service_ModernScreenContentUpdated;
        }
    }
}
