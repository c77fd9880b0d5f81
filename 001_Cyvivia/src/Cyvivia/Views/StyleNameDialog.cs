/*
 * Asks for a style name and, on submit, passes the typed text untrimmed to the StyleName callback,
 * then closes.
 */
using Cyvivia.Resources;
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using Cyvivia.ViewModels;
using AppResources.Properties;

namespace Cyvivia.Views
{
    using Resources = AppResources.Properties.Resources;

    public partial class StyleNameDialog : Window
    {
        /// <summary>
        /// Receives the raw text box content on submit; closing the window any other way never
        /// invokes it.
        /// </summary>
        public Action<String> StyleName;

        public StyleNameDialog()
        {
            InitializeComponent();
            String style = AppResources.Properties.Resources.Style;
            String name = AppResources.Properties.Resources.Name;
            TextBlockMsg.Text = style + " " + name;
        }

        private void SubmitButton_Click(Object sender, RoutedEventArgs e)
        {
            StyleName(NewStyleName.Text);
            this.Close();
        }

    }
}
