/*
 * Keeps one shared browser screen that loads a local HTML page and exposes a context-menu editing
 * object to that page's script under the name "contextEdit". It starts from the screen service's
 * current template and re-renders when modern-screen content is updated.
 */
using AppResources;
using Cyvivia.Classes;
using Cyvivia.Classes.JavaScript;
using System.Windows;
using Cyvivia.Classes.Controls;

namespace Cyvivia.Resources.Controls
{
    public class ConvertedScreen : ModernScreen
    {
        private const string address = "local://web/formattedDocument.html";

        /// <summary>
        /// Built once when the class is first used; the constructor is private, so this is the only
        /// instance and every caller shares its state and event subscription.
        /// </summary>
        private static readonly ConvertedScreen _screen = new ConvertedScreen();

        public static ConvertedScreen Screen
        {
            get { return _screen; }
        }

        public ContextMenuEditApi ContextMenuApi { get; private set; }

        private ConvertedScreen()
            : base(address)
        {
            Title = "Modern Screen";
            ContextMenuApi = new ContextMenuEditApi(this);
            // Turned on before the registration below so that the object registered next is
            // reachable through legacy binding.
            JavascriptObjectRepository.Settings.LegacyBindingEnabled = true;
            this.JavascriptObjectRepository.Register("contextEdit", this.ContextMenuApi, isAsync: false, options: null);
            _screenTemplate = ScreenService.Service.CurrentScreenTemplate;

            ScreenService.ModernScreenContentUpdated += Service_ModernScreenContentUpdated;
        }
    }
}
