/*
 * Code-behind for the script parameter dialog, which only loads its XAML.
 */
using System.Windows.Controls;

namespace Cyvivia.Views
{
    public partial class ScriptParameterDialog : UserControl
    {
        public ScriptParameterDialog()
        {
            this.InitializeComponent();
        }
    }
}
