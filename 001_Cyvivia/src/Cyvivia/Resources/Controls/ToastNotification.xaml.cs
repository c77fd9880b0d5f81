/*
 * Topmost toast window placed at the top-right of the main window and closed by its button or when
 * its storyboard finishes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Cyvivia.Resources.Controls
{
    /// <summary>
    /// Interaction logic for ToastNotification.xaml
    /// </summary>
    public partial class ToastNotification : Window
    {
        public ToastNotification()
        {
            InitializeComponent();

            Window mainWindow = Application.Current.MainWindow;
            Topmost = true;

            // When the main window is maximized, its Left and Top are ignored and the toast goes
            // to x = ActualWidth - Width, y = 0; e.g. 1920 - 300 = 1620.
            if (mainWindow.WindowState == WindowState.Maximized)
            {
                Left = mainWindow.ActualWidth - Width;
                Top = 0;
            }
            else
            {
                Left = mainWindow.Left + mainWindow.ActualWidth - Width;
                Top = mainWindow.Top;
            }

        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Storyboard_Completed(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
