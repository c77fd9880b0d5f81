/*
 * Collects a name, a company and a type for a new project and asks the shared ProjectManager to
 * create it. The default constructor offers the project types, leaving out Oracle SIM when the
 * manager disallows it. The file-path constructor fixes the single type read from a zip file and
 * fills in the name from the file name. On Done the input is checked in this order: not empty, a
 * valid file name, not already existing. Each failure shows an error, refocuses the name box and
 * stops. Success creates the project and raises DoneNewProjectHandler, and Cancel raises
 * CancelNewProjectHandler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using AppResources;
using Cyvivia.Classes;
using Cyvivia.Resources.Controls;
using Cyvivia.Util;
using Cyvivia.ViewModels;

namespace Cyvivia.Views
{
    /// <summary>
    /// Interaction logic for NewProjectView.xaml
    /// </summary>
    public partial class NewProjectView : UserControl
    {
        #region Delegate methods

        public event EventHandler CancelNewProjectHandler;
        public event EventHandler DoneNewProjectHandler;

        #endregion

        #region Public properties

        /// <summary>
        /// Holds the types on offer; when it has exactly one entry, Done uses that entry instead of
        /// the clicked button's Tag.
        /// </summary>
        public List<string> ProjectTypes;

        #endregion

        #region Private properties

        private readonly ProjectManager _projectManager;

        #endregion

        #region Constructor

        public NewProjectView()
        {            
            InitializeComponent();
            _projectManager = ProjectManager.Instance;

            SetNewProjectTypes();

            this.DataContext = ProjectTypes;
        }

        public NewProjectView(string filePath)
        {
            InitializeComponent();
            _projectManager = ProjectManager.Instance;
            // In this constructor the data context is a one-item list holding the OK label, while
            // ProjectTypes holds only the type read from the zip.
            this.DataContext = new List<String> {AppResources.Properties.Resources.OK};

            var projectType = FileHelper.GetProjectTypeFromZip(filePath);
            ProjectTypes = new List<string> { projectType };
            _projectName.Text = Path.GetFileNameWithoutExtension(filePath);
        }

        #endregion

        #region Event handler

        private void SetNewProjectTypes()
        {
            // Global is added under its localized label; the Done handler maps that label back to
            // the fixed string "Global".
            ProjectTypes = new List<string> { "TE", "Web", "Oracle SIM", AppResources.Properties.Resources.Global };

            if (!ProjectManager.Instance.AllowOracleProjectType)
            {
                ProjectTypes.Remove("Oracle SIM");
            }            
        }

        private void OnClickedCancelButton(object sender, RoutedEventArgs e)
        {
            if (CancelNewProjectHandler != null)
            {
                CancelNewProjectHandler(this, EventArgs.Empty);
            }
        }

        private void OnClickedDoneButton(object sender, RoutedEventArgs e)
        {
            // Both values are trimmed first, so a name made only of spaces counts as empty.
            var projectName = _projectName.Text.Trim();
            var companyName = _companyName.Text.Trim();
            if (string.IsNullOrEmpty(projectName))
            {
                MessageBox.Show(AppResources.Properties.Resources.PleaseProvideProjectName + ".", AppResources.Properties.Resources.NewProjectError, MessageBoxButton.OK, MessageBoxImage.Error);
                _projectName.Focus();
                return;
            }

            if (!Utils.IsValidFileName(projectName))
            {
                MessageBox.Show(AppResources.Properties.Resources.AProjectNameCantContain + ":\n\t\\ / : * ? \" < > |", AppResources.Properties.Resources.NewProjectError, MessageBoxButton.OK, MessageBoxImage.Error);
                _projectName.Focus();
                _projectName.SelectAll();
                return;
            }

            if (_projectManager.ExistProject(projectName))
            {
                MessageBox.Show(AppResources.Properties.Resources.AProjectWithTheSameNameAlreadyExists + ".", AppResources.Properties.Resources.NewProjectError, MessageBoxButton.OK, MessageBoxImage.Error);
                _projectName.Focus();
                _projectName.SelectAll();
                return;
            }

            string projectType;
            if (ProjectTypes.Count == 1)
            {
                projectType = ProjectTypes[0];
            }
            else
            {
                Button theButton = sender as Button;
                // If the Tag equals the localized Global label, the type becomes "Global"; other
                // Tags such as "TE" or "Web" pass through unchanged.
                projectType = (string)theButton.Tag == AppResources.Properties.Resources.Global ? "Global" : ((string)theButton.Tag);
            }

            _projectManager.CreateProject(projectName, companyName, projectType);

            if (DoneNewProjectHandler != null)
            {
                DoneNewProjectHandler(this, EventArgs.Empty);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Focusing the name box on load lets the user start typing right away.
            _projectName.Focus();
        }

        #endregion
    }
}
