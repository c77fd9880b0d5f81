using Cyvivia.Classes;
using log4net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyvivia.Resources.Controls
{
    /// <summary>
    /// Interaction logic for ProjectItemControl.xaml
    /// </summary>
    public partial class ProjectItemControl : UserControl
    {
        static readonly ILog log = LogManager.GetLogger("velocity.console.ProjectItem");
        /// <summary>
        /// Cerates the system project item control.
        /// </summary>
        public ProjectItemControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the project bound to the clicked panel. The panel's DataContext supplies the
        /// project, and a panel with no ProjectItemViewModel is logged and ignored. The project is
        /// looked up by its Name.
        /// </summary>
        private void OpenProjectPanel_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Grid g = sender as Grid;
            if (g is Grid)
            {
                ProjectItemViewModel ProjectItemViewModel = g.DataContext as ProjectItemViewModel;
                if (ProjectItemViewModel == null)
                {
                    log.Error("Failed find selected Project");
                    return;
                }
                ProjectManager.Instance.OpenProjectByName(ProjectItemViewModel.Name);
            }
        }

        /// <summary>
        /// Handles when keys are pressed in the rename box, such as the return for a name change and submit
        /// </summary>
        /// <param name="sender">The textbox that sent the event</param>
        /// <param name="e">The event from pressing a key</param>
        private void Rename_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            //get the name box and the view model it is associated with
            var projectVM = DataContext as ProjectItemViewModel;
            if (projectVM == null)
            {
                return;
            }

            // Escape runs OpenMenuCommand without copying the typed text. Return copies both boxes
            // into NewName and NewCompany first, then runs EditCommand. Other keys pass through
            // untouched.
            if (e.Key == Key.Escape)
            { // revert the changes made
                projectVM.OpenMenuCommand.Execute(null);
            }else if (e.Key == Key.Return)
            { //submit the change that was made
                projectVM.NewName = NameTextBox.Text;
                projectVM.NewCompany = CompanyTextBox.Text;
                projectVM.EditCommand.Execute(null);
            }
        }
    }
}
