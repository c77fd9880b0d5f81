/*
 * Loads the XAML layout, then sets a fresh DeploymentViewModel as DataContext, replacing any
 * inherited context.
 */
using System.Windows.Controls;
using Cyvivia.ViewModels;
using Cyvivia.Util;

namespace Cyvivia.Views
{
    public partial class DeploymentView : UserControl
    {
        public DeploymentView()
        {
            InitializeComponent();
            this.DataContext = new DeploymentViewModel();
     
        }
    }
}
