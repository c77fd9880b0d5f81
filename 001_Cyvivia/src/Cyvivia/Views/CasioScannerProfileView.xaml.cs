/*
 * Code-behind that only loads the control's XAML layout; its data context must come from the
 * parent or the XAML.
 */
using Cyvivia.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Cyvivia.Views
{
    /// <summary>
    /// CasioScannerProfileView.xaml 的交互逻辑
    /// </summary>
    public partial class CasioScannerProfileView : UserControl
    {
        public CasioScannerProfileView()
        {
            InitializeComponent();
        }
    }
}
