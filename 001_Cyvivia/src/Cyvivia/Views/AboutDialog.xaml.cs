/*
 * Shows the application's About window: when the window loads it fills the version label from the
 * executing assembly, and its two buttons either close the window or open the patent address kept
 * in the shared resources.
 */
using System;
using System.Reflection;
using System.Windows;
using AppResources;
using Cyvivia.Classes;

namespace Cyvivia.Views
{
    /// <summary>
    /// AboutDialog.xaml 的交互逻辑
    /// </summary>
    public partial class AboutDialog : Window
    {        
        public AboutDialog()
        {
            InitializeComponent();
        }

        void Ok_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;

            // The informational version attribute wins because it can hold free text; without it
            // the label falls back to the four numeric parts, e.g. 1.2.0.5.
            var attribute = Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyInformationalVersionAttribute)) as AssemblyInformationalVersionAttribute;

            if (attribute != null)
            {
                TheVersion.Content = attribute.InformationalVersion;
            }
            else
            {
                TheVersion.Content = string.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);
            }
        }

        private void PatentURL_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(AppResources.Properties.Resources.PatentUrl);
        }
    }
}
