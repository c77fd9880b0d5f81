/*
 * Code-behind for a UserControl that only loads its XAML layout; no data context is set here.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyvivia.Views
{
    /// <summary>
    /// CameraScannerProfileView.xaml 的交互逻辑
    /// </summary>
    public partial class CameraScannerProfileView : UserControl
    {
        public CameraScannerProfileView()
        {
            InitializeComponent();
        }
    }
}
