/*
 * Code-behind for a user control that only loads its XAML layout and adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyvivia.Resources.Controls
{
    /// <summary>
    /// Interaction logic for ApplicationItemControl.xaml
    /// </summary>
    public partial class ApplicationItemControl : System.Windows.Controls.UserControl
    {

        public ApplicationItemControl()
        { 
            InitializeComponent();
        }

    }
}
