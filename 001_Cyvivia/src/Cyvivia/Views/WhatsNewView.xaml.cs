/*
 * Shows the what's new screen and lets the user dismiss it or open the online release notes.
 * Dismissal by button or key is reported to the host through one event.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Velocity;
using AppResources.Properties;

namespace Cyvivia.Views
{
    public partial class WhatsNewView : UserControl
    {
        public event EventHandler CancelWhatsNewHandler;

        public WhatsNewView()
        {
            InitializeComponent();
            DataContext = new Cyvivia.ViewModels.WhatsNewViewModel();
            // The content is taken from a shared static screen object.
            WhatsNewContent.Content = Cyvivia.Resources.Controls.WhatsNewScreen.Screen;
        }

        private void OnClickedDismissButton(object sender, RoutedEventArgs e)
        {
            CancelWhatsNewHandler?.Invoke(this, EventArgs.Empty);
        }

        private void WhatsNewBtn_Click(object sender, RoutedEventArgs e)
        {
            // The help address embeds the resource language code in its path.
            Process.Start("https://help.example/wl/help/" + AppResources.Properties.Resources.LanguageCode + "/Velocity/2.1/admin/whatsNew.htm");
        }

        private void UIElement_OnKeyUp(object sender, KeyEventArgs e)
        {
            // Escape raises the same event as the dismiss button, so the host handles both alike.
            if (e.Key == Key.Escape)
            {
                CancelWhatsNewHandler?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
