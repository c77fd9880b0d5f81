using System.Windows.Controls;

namespace Cyvivia.Resources.Controls
{
    /// <summary>
    /// Interaction logic for ListenWorkflowItemControl.xaml
    /// </summary>
    public partial class ListenWorkflowItemControl : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML, which shows the name of the listen action's script.
        /// </summary>
        public ListenWorkflowItemControl()
        {
            InitializeComponent();
        }
    }
}
