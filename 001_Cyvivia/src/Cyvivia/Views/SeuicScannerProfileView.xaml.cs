/*
 * Code-behind for a user control that only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyvivia.Views
{
    public partial class SeuicScannerProfileView : UserControl
    {
        public SeuicScannerProfileView()
        {
            InitializeComponent();
        }
    }
}
