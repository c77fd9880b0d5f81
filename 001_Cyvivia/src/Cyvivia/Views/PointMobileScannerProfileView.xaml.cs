/*
 * Backs a WPF user control whose constructor does nothing but load its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyvivia.Views
{
    /// <summary>
    /// Interaction logic for PointMobileScannerProfileView.xaml
    /// </summary>
    public partial class PointMobileScannerProfileView : UserControl
    {
        public PointMobileScannerProfileView()
        {
            // Named elements declared in the markup stay null until this call has run.
            InitializeComponent();
        }
    }
}
