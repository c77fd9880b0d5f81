/*
 * Single browser screen that shows a local HTML page, exposes a TemplateEditApi object to its
 * JavaScript as "templateApi", and reloads itself whenever ScreenService reports new green-screen
 * content.
 */
using System.Windows;
using System.Windows.Controls;
using CefSharp;
using Cyvivia.Classes;
using Cyvivia.Classes.JavaScript;
using Cyvivia.ViewModels;
using Cyvivia.Classes.Controls;

namespace Cyvivia.Resources.Controls
{
    public class GreenScreen : ModernScreen
    {
        private const string address = "local://web/safeModeDocument.html";

        /// <summary>
        /// Created on first use of the class; the constructor is private, so this is the only
        /// instance and only one handler is attached to the service event.
        /// </summary>
        private static GreenScreen _screen = new GreenScreen();
        public static GreenScreen Screen
        {
            get { return _screen; }
        }

        private GreenScreen()
            : base(address)
        {
            Title = "Green Screen";

            // Legacy binding is switched on before Register, so the page script can reach
            // templateApi without binding it itself.
            JavascriptObjectRepository.Settings.LegacyBindingEnabled = true;
            JavascriptObjectRepository.Register("templateApi", new TemplateEditApi(this), false);
            ScreenService.GreenScreenContentUpdated += Service_GreenScreenContentUpdated;
        }

        private void Service_GreenScreenContentUpdated(object sender, string greenHtml)
        {
            // The HTML passed with the event is not used; the screen just reloads the page.
            this.Reload();
        }
    }
}
