/*
 * Code-behind for a scanner profile view; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace Cyvivia.Views
{
  public partial class BluebirdScannerProfileView : UserControl
  {
    public BluebirdScannerProfileView() => this.InitializeComponent();
  }
}
