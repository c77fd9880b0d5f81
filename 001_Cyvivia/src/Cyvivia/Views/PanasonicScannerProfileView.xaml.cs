/*
 * Code-behind that only builds this scanner profile view's XAML-defined controls.
 */
using System.Windows.Controls;

namespace Cyvivia.Views
{
  public partial class PanasonicScannerProfileView : UserControl
  {
    public PanasonicScannerProfileView() => this.InitializeComponent();
  }
}
