/*
 * Code-behind for a user control that only loads its XAML layout and holds no logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyvivia.Views
{
    public partial class PointMobileTabbedScannerProfilesView : UserControl
    {
        public PointMobileTabbedScannerProfilesView()
        {
            InitializeComponent();
        }
    }
}
