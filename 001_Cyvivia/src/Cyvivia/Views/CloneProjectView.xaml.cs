/*
 * Copies an existing project under a new name and company while a progress bar shows how far it
 * has got. The Done button checks the new name, then Clone runs the copy on a worker thread.
 * Progress reports from that thread are passed to the UI thread, and the host learns the outcome
 * through the cancel and done events.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using System.Threading;
using Cyvivia.Classes;

namespace Cyvivia.Views
{
    public partial class CloneProjectView : UserControl
    {
        private string _oldName;
        private readonly ProjectManager _projectManager;

        public event EventHandler CancelCloneProjectHandler;
        public event EventHandler DoneCloneProjectHandler;

        public CloneProjectView(string oldName)
        {
            InitializeComponent();
            _oldName = oldName;
            _projectManager = ProjectManager.Instance;
            _projectManager.onCloneProgressUpdate += _projectManager_onCloneProgressUpdate;
        }

        private void _projectManager_onCloneProgressUpdate(int value)
        {
            // Reports can arrive from Clone's worker thread, and WPF controls may only be changed
            // on their own thread, hence the dispatcher.
            this.Dispatcher.Invoke(() =>
            {
                progressbar.Value = value;
            });
        }

        private void OnClickedCancelButton(object sender, RoutedEventArgs e)
        {
            CancelCloneProjectHandler?.Invoke(this, EventArgs.Empty);
        }

        private void OnClickedDoneButton(object sender, RoutedEventArgs e)
        {
            // Gives immediate feedback; each validation failure below resets the bar to 0.
            progressbar.Value = 10;
            var name = _projectName.Text.Trim();
            var company = _companyName.Text.Trim();

            if (string.IsNullOrEmpty(name))
            {
                MessageBox.Show(AppResources.Properties.Resources.PleaseProvideProjectName + ".", AppResources.Properties.Resources.NewProjectError, MessageBoxButton.OK, MessageBoxImage.Error);
                _projectName.Focus();
                progressbar.Value = 0;                    return;
            }
            if (_projectManager.ExistProject(name))
            {
                MessageBox.Show(AppResources.Properties.Resources.AProjectWithTheSameNameAlreadyExists + ".", AppResources.Properties.Resources.NewProjectError, MessageBoxButton.OK, MessageBoxImage.Error);
                _projectName.Focus();
                _projectName.SelectAll();
                progressbar.Value = 0;
                return;
            }

            // Clone is not awaited, so the click handler returns while the copy continues.
            Clone(name, company);
        }

        public async Task Clone(string name, string company)
        {
            try
            {
                await Task.Run(() =>
                {
                    _projectManager.CloneProject(_oldName, name, company);
                });
            }
            catch (Exception ex)
            {
                // Exceptions thrown by CloneProject resurface at the await, and the done event is
                // then skipped.
                MessageBox.Show(ex.Message, AppResources.Properties.Resources.NewProjectError, MessageBoxButton.OK, MessageBoxImage.Error);
                progressbar.Value = 0;
                return;
            }
            // Execution is back on the UI thread after the await, and the 250 ms sleep holds the
            // full bar on screen before the host is told.
            progressbar.Value = 100;
            Thread.Sleep(250);
            DoneCloneProjectHandler?.Invoke(this, EventArgs.Empty);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            _projectName.Focus();                }
    }
}
