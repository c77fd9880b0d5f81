using System.Windows.Controls;

namespace Cyvivia.Resources.Controls
{
    /// <summary>
    /// Interaction logic for ListenWorkflowItemControl.xaml
    /// </summary>
    public partial class ListenWorkflowItemControl : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML, which holds only an empty grid.
        /// </summary>
        public ListenWorkflowItemControl()
        {
            InitializeComponent();
        }
    }
}
