/*
 * Dialog that packages the current project and posts it to an Avalanche deploy URL with the user's
 * credentials, then reports the result. A deploy click saves the URL and user name to the project
 * and raises DeployForAvalancheHandler so subscribers build the package in the TEMP folder under
 * the client's external storage. It then opens that package as a read stream and passes it with
 * the credentials to the view model's POSTToAvalanche. The view model reports the outcome through
 * AvalancheDeployComplete, whose handler closes the shared stream, deletes the package files and,
 * on success, shows a toast and closes the dialog. The deploy button is enabled only while the URL
 * and user name fields are non-empty.
 */
using Cyvivia.Classes;
using Cyvivia.Views;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Net.Http;
using AppResources.Properties;
using ConsoleClientComm_Shared;

namespace Cyvivia.Resources.Controls
{
    /// <summary>
    /// Interaction logic for DeployControl.xaml
    /// </summary>
    public partial class DeployControl : System.Windows.Window
    {
        /// <summary>
        /// Raised synchronously before a package is opened; the deploy methods open the package
        /// file as soon as the invoke returns, so subscribers must have written it into TEMP by
        /// then.
        /// </summary>
        public event EventHandler DeployForAvalancheHandler;

        /// <summary>
        /// Created once in the constructor and used as the DataContext, so bindings, progress and
        /// status messages all go through this one instance.
        /// </summary>
        private DeployControlViewModel deployControlViewModel;

        private ProjectManager _projectManager;

        /// <summary>
        /// Package stream that stays open while the POST runs;
        /// DeployControlViewModel_DeployComplete closes and clears it before deleting the package
        /// files.
        /// </summary>
        private FileStream _dataStream;

        /// <summary>
        /// False until the view model exists and reports valid; DeployHostProfile reads the same
        /// view-model flag after raising the package event.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return deployControlViewModel != null && deployControlViewModel.IsValid;
            }
        }

        public DeployControl()
        {
            InitializeComponent();

            // Always true at construction because no initializer sets the view model, so the
            // completion handler is subscribed exactly once per dialog.
            if (deployControlViewModel == null)
            {
                deployControlViewModel = new DeployControlViewModel();

                deployControlViewModel.AvalancheDeployComplete += DeployControlViewModel_DeployComplete;
            }

            this.DataContext = deployControlViewModel;

            // Sets the initial button state from the current text boxes, so deploy starts disabled
            // while both fields are empty.
            SetDeployButton();

            _projectManager = ProjectManager.Instance;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var parentWindow = Application.Current.MainWindow;

            // Centers the dialog over the main window using the parent's outer size; e.g. parent
            // Left 100 and Width 1000 with an ActualWidth of 400 gives Left 100 + 300 = 400.
            Left = parentWindow.Left + ((parentWindow.Width - this.ActualWidth) / 2);
            Top = parentWindow.Top + ((parentWindow.Height - this.ActualHeight) / 2);
        }

        private void SetDeployButton()
        {
            // Runs on the UI dispatcher so completion callbacks can update the button from any
            // thread; the password is not part of the check.
            Application.Current.Dispatcher.Invoke(() =>
            {
                deployButton.IsEnabled = URLTextBox.Text.Length > 0 && UserNameTextBox.Text.Length > 0;
            });
        }

        public void AddErrorMessage(string errorMessage)
        {
            deployControlViewModel.AddErrorMessage(errorMessage);
        }

        public void UpdateProgress(int progress)
        {
            // Out-of-range values are dropped rather than clamped, so the 15 set on click shows
            // only if Minimum ≤ 15 ≤ Maximum.
            if (progress >= DeployProgress.Minimum && progress <= DeployProgress.Maximum)
            {
                deployControlViewModel.UpdateProgress(progress);
            }
        }

        private void DeployHostProfile()
        {
            // The package name is the profile name plus .wldep, looked up in the TEMP folder that
            // the package event fills.
            string profilePackage = ProjectManager.Instance.CurrentProject.Profile.Name + ".wldep";

            string destinationPath = System.IO.Path.Combine(VelocityClientHelpers.GetVelocityClientExternalStoragePath(), "TEMP");
            // Raise event to zip host profile
            DeployForAvalancheHandler?.Invoke(this, null);

            // Post to avalanche if the package is valid, otherwise fail
            if (deployControlViewModel.IsValid)
            {
                // Opening a missing file throws here, and DeployButton_Click turns that into a
                // failure completion.
                string unSignedProfilePackage = System.IO.Path.Combine(destinationPath, profilePackage);
                _dataStream = File.OpenRead(unSignedProfilePackage);
                // Credentials are the user name, a colon and the password, ASCII-encoded and then
                // Base64, the form used by HTTP Basic authentication; non-ASCII characters become
                // '?'.
                string convertedUserName = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(deployControlViewModel.UserName + @":" + PasswordTextBox.Password));
                deployControlViewModel.POSTToAvalanche(convertedUserName, _dataStream);
            }
            else
                DeployControlViewModel_DeployComplete(this, false, AppResources.Properties.Resources.DeploymentFailure);
        }

        /// <summary>
        /// Global deploy: unlike DeployHostProfile it does not check IsValid, and it reads the
        /// fixed file name global.wlxgp from TEMP.
        /// </summary>
        private void DeployGlobal()
        {
            // Raise event to zip host profile
            DeployForAvalancheHandler?.Invoke(this, null);

            string path = System.IO.Path.Combine(VelocityClientHelpers.GetVelocityClientExternalStoragePath(), 
                "TEMP", "global.wlxgp");
            _dataStream = File.OpenRead(path);
            string convertedUserName = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(deployControlViewModel.UserName + @":" + PasswordTextBox.Password));
            deployControlViewModel.POSTToAvalanche(convertedUserName, _dataStream);
        }

        private void DeployButton_Click(object sender, RoutedEventArgs e)
        {
            // Disabled first so a second click can't start another deploy; SetDeployButton
            // re-enables it when the completion handler runs.
            deployButton.IsEnabled = false;
            deployControlViewModel.ResetStatusMessages();
            deployControlViewModel.ProgressVisibility = Visibility.Visible;
            UpdateProgress(15);

            try
            {
                // Save off avalanche info to project
                _projectManager.CurrentProject.AvalancheDeployURL = URLTextBox.Text;
                // URL and user name are stored on the project before packaging, so they persist
                // even if the deploy fails; the password is not stored.
                _projectManager.CurrentProject.AvalancheDeployUserName = UserNameTextBox.Text;

                // Exact, case-sensitive match on the manifest type; any other value takes the
                // host-profile path.
                if(Cyvivia.Classes.ProjectManager.Instance.CurrentProject.Manifest.Type == "Global")
                    DeployGlobal();
                else
                    DeployHostProfile();
            }
            catch (Exception)
            {
                // Synchronous errors, such as a missing package file, become a failure completion
                // that still closes the stream and deletes the package files.
                DeployControlViewModel_DeployComplete(this, false, AppResources.Properties.Resources.DeploymentFailure);
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// PasswordBox raises no TextChanged, so this forwards to the shared handler with null
        /// arguments.
        /// </summary>
        private void PasswordTextBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            DeployInformationChanged(sender, null);
        }

        /// <summary>
        /// Any edit clears old status messages and rechecks whether deploy may be enabled.
        /// </summary>
        private void DeployInformationChanged(object sender, TextChangedEventArgs e)
        {
            deployControlViewModel.ResetStatusMessages();
            SetDeployButton();
        }

        /// <summary>
        /// The stream is closed before the package files are deleted, because its open read handle
        /// would block the deletion.
        /// </summary>
        private void DeployControlViewModel_DeployComplete(object sender, bool? success, string message)
        {
            if (_dataStream != null)
            {
                _dataStream.Close();
                _dataStream.Dispose();
                _dataStream = null;
            }

            string destinationPath = System.IO.Path.Combine(VelocityClientHelpers.GetVelocityClientExternalStoragePath(), "TEMP");
            // Cleanup package. we can rebuild it if the project has been modified since this
            // packaging
            if (Cyvivia.Classes.ProjectManager.Instance.CurrentProject.Manifest.Type == "Global")
            {
                string globPackage = System.IO.Path.Combine(destinationPath, Cyvivia.Classes.ProjectManager.Instance.CurrentProject.Profile.Name + ".wlxgp");

                if (File.Exists(globPackage))
                    File.Delete(globPackage);
            }
            else
            {
                // Host profiles clean up both the .wldep and the .wlvpk files named after the
                // profile, each deleted only if it exists.
                string hostPackage = System.IO.Path.Combine(destinationPath, Cyvivia.Classes.ProjectManager.Instance.CurrentProject.Profile.Name + ".wldep");

                if (File.Exists(hostPackage))
                    File.Delete(hostPackage);

                hostPackage = System.IO.Path.Combine(destinationPath, Cyvivia.Classes.ProjectManager.Instance.CurrentProject.Profile.Name + ".wlvpk");

                if (File.Exists(hostPackage))
                    File.Delete(hostPackage);                
            }

            // A null or false result keeps the dialog open, and only the button state is refreshed
            // so the user can retry.
            if (success.HasValue && success.Value)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // Toast and Close are dispatched to the UI thread so they work even if this
                    // callback arrives on a worker thread.
                    ToastNotification tn = new ToastNotification() {
                        NotificationTextBlock = { Text = AppResources.Properties.Resources.DeploymentSuccessful }
                    };
                    tn.Show();
                    this.Close();
                });
            }

            SetDeployButton();
        }
    }
}
