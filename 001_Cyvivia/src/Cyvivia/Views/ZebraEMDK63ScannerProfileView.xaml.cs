/*
 * Code-behind for a scanner profile view; its constructor only loads the XAML-defined content
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyvivia.Views
{
    /// <summary>
    /// Interaction logic for ZebraEMDK63ScannerProfileView.xaml
    /// </summary>
    public partial class ZebraEMDK63ScannerProfileView : UserControl
    {
        public ZebraEMDK63ScannerProfileView()
        {
            InitializeComponent();
        }
    }
}
