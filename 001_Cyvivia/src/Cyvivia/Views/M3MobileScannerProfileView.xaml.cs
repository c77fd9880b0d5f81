/*
 * Code-behind that only builds this scanner profile view's XAML-defined controls.
 */
using System.Windows.Controls;

namespace Cyvivia.Views
{
  public partial class M3MobileScannerProfileView : UserControl
  {
    public M3MobileScannerProfileView() => this.InitializeComponent();
  }
}
