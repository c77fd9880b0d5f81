using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using Cyvivia.Classes;
using Cyvivia.Views;

namespace Cyvivia
{
    /// <summary>
    /// The one window: it shows the splash page, the project list, the new and clone project views,
    /// or a project, with What's New over them, and moves between them on the events the views raise.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Reads everything in an archive dropped on the project list into the new project.
        /// </summary>
        private class WholeArchiveFilter : IProjectResourceFilter
        {
            public bool AcceptFile(string pathToFile) => true;
        }

        public MainWindow()
        {
            InitializeComponent();
            _content.Content = new SplashPage();
            ProjectManager.Instance.OnSelectProject += OpenProject;
        }

        /// <summary>
        /// The open project's view, or null while no project is open.
        /// </summary>
        public static ProjectView ProjectView { get; private set; }

        public void ShowProjectList()
        {
            var projectList = new ProjectListView();
            projectList.OnNewProject += (sender, e) => ShowNewProject(new NewProjectView(), null);
            projectList.OnNewFileDropped += zipPath => ShowNewProject(new NewProjectView(zipPath), zipPath);
            projectList.OnCloneProject += CloneProject;
            _content.Content = projectList;
        }

        private void ShowNewProject(NewProjectView newProject, string zipPath)
        {
            newProject.CancelNewProjectHandler += (sender, e) => ShowProjectList();
            newProject.DoneNewProjectHandler += (sender, e) =>
            {
                if (zipPath != null)
                {
                    BundleService.ImportProject(ProjectManager.Instance.CurrentProject, zipPath, new WholeArchiveFilter());
                }
                ShowProject();
            };
            _content.Content = newProject;
        }

        private void CloneProject(string oldName)
        {
            var cloneProject = new CloneProjectView(oldName);
            cloneProject.CancelCloneProjectHandler += (sender, e) => ShowProjectList();
            cloneProject.DoneCloneProjectHandler += (sender, e) => ShowProjectList();
            _content.Content = cloneProject;
        }

        private void OpenProject(string projectName)
        {
            if (ProjectManager.Instance.LoadProjectByName(projectName))
            {
                ShowProject();
            }
        }

        private void ShowProject()
        {
            var projectView = new ProjectView();
            projectView.OnBackNavigation += (sender, e) =>
            {
                ProjectView = null;
                ShowProjectList();
            };
            ProjectView = projectView;
            _content.Content = projectView;
        }

        /// <summary>
        /// Opens the help page of the view that is shown, as ProjectManager.CurrentView names it.
        /// </summary>
        private void Help_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(HelpUrlHandler.GetHelpUrl(ProjectManager.Instance.CurrentView));
        }

        /// <summary>
        /// What's New covers the current content, which stays loaded as it is under it.
        /// </summary>
        private void WhatsNew_Click(object sender, RoutedEventArgs e)
        {
            var whatsNew = new WhatsNewView { Background = SystemColors.WindowBrush };
            whatsNew.CancelWhatsNewHandler += (s, args) => _overlay.Content = null;
            _overlay.Content = whatsNew;
        }

        private void About_Click(object sender, RoutedEventArgs e)
        {
            new AboutDialog { Owner = this }.ShowDialog();
        }

        /// <summary>
        /// An open project with unsaved changes asks first; Cancel keeps the window open.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (ProjectView != null && !ProjectView.SavePrompt())
            {
                e.Cancel = true;
            }
        }
    }
}
