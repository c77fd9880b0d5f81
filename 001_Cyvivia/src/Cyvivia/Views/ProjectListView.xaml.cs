/*
 * A WPF control that shows the project list and lets the user re-sort it by name, date, customer
 * or project type. The constructor sets a view model as the data context and subscribes to its
 * delete-confirmation, refresh and clone events, passing clone requests on through this control's
 * own event. Each sort handler restyles the four header text blocks, reloads the list through the
 * view model and stores the mode in the shared ProjectManager singleton, so a later refresh uses
 * the same order. A dropped zip file that passes the project check is handed to the host through
 * an event.
 */
using Cyvivia.Classes;
using Cyvivia.Util;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Cyvivia.Views
{
	public partial class ProjectListView : UserControl
	{
		public ProjectListView()
		{
			InitializeComponent();

			_viewModel = new ProjectsListControlViewModel();
			DataContext = _viewModel;

			LoadProject(ProjectManager.Instance.ProjectSortingMode.ToString());
			// This must be assigned before the refresh call below, because every sort handler
			// writes the mode back through this field.
			_projectManager = ProjectManager.Instance;
			_projectManager.CurrentView = ViewType.ProfileList;

			_viewModel.ConfirmDeleteProject += ConfirmDeleteProject;
			_viewModel.OnRefreshHostList += ViewModelOnRefreshHostList;
			// Clone requests from the view model are passed on to whoever subscribes to
			// OnCloneProject; nothing happens if no one does.
			_viewModel.CloneEvent += (o) =>
			{
				OnCloneProject?.Invoke(o);
			};

			ViewModelOnRefreshHostList(null, null);
		}

		public event NewFileDropped OnNewFileDropped;
		public event EventHandler OnNewProject;
		public event CloneProjectEventHandler OnCloneProject;

		/// <summary>
		/// Replays the header click that matches the stored mode. Any mode other than Date,
		/// Customer or ProjectType falls back to sorting by name. The handlers ignore their
		/// arguments, so null is passed for both.
		/// </summary>
		private void ViewModelOnRefreshHostList(object sender, EventArgs eventArgs)
		{
			switch (_projectManager.ProjectSortingMode)
			{
				case ProjectManager.CurrentSortMode.Date:
					OnMouseUpDateText(null, null);
					break;
				case ProjectManager.CurrentSortMode.Customer:
					OnMouseUpCustomerText(null, null);
					break;
				case ProjectManager.CurrentSortMode.ProjectType:
					OnMouseUpProjectTypeText(null, null);
					break;
				default:
					OnMouseUpNameText(null, null);
					break;
			}
		}

		private void OnMouseUpNameText(object sender, MouseButtonEventArgs e)
		{
			// The load is started but not awaited, so the mode below is stored while the list may
			// still be loading.
			SwitchTextBlockStyle(ProjectsListControlViewModel.ORDER_BY_NAME);
			LoadProject(ProjectsListControlViewModel.ORDER_BY_NAME);
			_projectManager.ProjectSortingMode = ProjectManager.CurrentSortMode.Name;
		}

		private void OnMouseUpDateText(object sender, MouseButtonEventArgs e)
		{
			SwitchTextBlockStyle(ProjectsListControlViewModel.ORDER_BY_DATE);
			LoadProject(ProjectsListControlViewModel.ORDER_BY_DATE);
			_projectManager.ProjectSortingMode = ProjectManager.CurrentSortMode.Date;
		}

		private void OnMouseUpCustomerText(object sender, MouseButtonEventArgs e)
		{
			SwitchTextBlockStyle(ProjectsListControlViewModel.ORDER_BY_COMPANY);
			LoadProject(ProjectsListControlViewModel.ORDER_BY_COMPANY);
			_projectManager.ProjectSortingMode = ProjectManager.CurrentSortMode.Customer;
		}

		private void OnMouseUpProjectTypeText(object sender, MouseButtonEventArgs e)
		{
			SwitchTextBlockStyle(ProjectsListControlViewModel.ORDER_BY_TYPE);
			LoadProject(ProjectsListControlViewModel.ORDER_BY_TYPE);
			_projectManager.ProjectSortingMode = ProjectManager.CurrentSortMode.ProjectType;
		}

		private void OnClickedNewProjectButton(object sender, RoutedEventArgs e)
		{
			OnNewProject.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Returns true only when the user picks OK. Cancel, or closing the box, gives false.
		/// </summary>
		private bool ConfirmDeleteProject()
		{
			return MessageBoxResult.OK == MessageBox.Show(Application.Current.MainWindow, AppResources.Properties.Resources.DoYouWantToDeleteThisProject,
				AppResources.Properties.Resources.Confirm, MessageBoxButton.OKCancel);
		}

		/// <summary>
		/// The spinner is shown before the awaited load and hidden by ProjectsListLoaded once it
		/// finishes. After that, the empty-list placeholder shows only when the view model reports
		/// no projects.
		/// </summary>
		private async Task LoadProject(string orderBy)
		{
			_loadingSpinner.Visibility = Visibility.Visible;
			await _viewModel.LoadProjectList(orderBy);
			ProjectsListLoaded();
			_emptyProjectList.Visibility = _viewModel.ContainsProject ? Visibility.Collapsed : Visibility.Visible;
		}

		private void ProjectsListLoaded()
		{
			_loadingSpinner.Visibility = Visibility.Collapsed;

			// The storyboard comes from this control's resources and is begun with the control as
			// its scope, so the animation targets are looked up inside it.
			Storyboard story = (Storyboard)Resources["projectListTransitionIn"];
			story.Begin(this);
		}

		/// <summary>
		/// The active header is drawn black and underlined, and the other three blue with no
		/// decoration. Any key that is not name, date or company is treated as project type.
		/// </summary>
		private void SwitchTextBlockStyle(string orderType)
		{
			if (orderType.Equals(ProjectsListControlViewModel.ORDER_BY_NAME))
			{
				_name.Foreground = new SolidColorBrush(Colors.Black);
				_name.TextDecorations = TextDecorations.Underline;

				_date.Foreground = new SolidColorBrush(Colors.Blue);
				_date.TextDecorations = null;

				_custom.Foreground = new SolidColorBrush(Colors.Blue);
				_custom.TextDecorations = null;

				_projectType.Foreground = new SolidColorBrush(Colors.Blue);
				_projectType.TextDecorations = null;
			}
			else if (orderType.Equals(ProjectsListControlViewModel.ORDER_BY_DATE))
			{
				_name.Foreground = new SolidColorBrush(Colors.Blue);
				_name.TextDecorations = null;

				_date.Foreground = new SolidColorBrush(Colors.Black);
				_date.TextDecorations = TextDecorations.Underline;

				_custom.Foreground = new SolidColorBrush(Colors.Blue);
				_custom.TextDecorations = null;

				_projectType.Foreground = new SolidColorBrush(Colors.Blue);
				_projectType.TextDecorations = null;
			}
			else if (orderType.Equals(ProjectsListControlViewModel.ORDER_BY_COMPANY))
			{
				_name.Foreground = new SolidColorBrush(Colors.Blue);
				_name.TextDecorations = null;

				_date.Foreground = new SolidColorBrush(Colors.Blue);
				_date.TextDecorations = null;

				_custom.Foreground = new SolidColorBrush(Colors.Black);
				_custom.TextDecorations = TextDecorations.Underline;

				_projectType.Foreground = new SolidColorBrush(Colors.Blue);
				_projectType.TextDecorations = null;
			}
			else
			{
				_name.Foreground = new SolidColorBrush(Colors.Blue);
				_name.TextDecorations = null;

				_date.Foreground = new SolidColorBrush(Colors.Blue);
				_date.TextDecorations = null;

				_custom.Foreground = new SolidColorBrush(Colors.Blue);
				_custom.TextDecorations = null;

				_projectType.Foreground = new SolidColorBrush(Colors.Black);
				_projectType.TextDecorations = TextDecorations.Underline;
			}
		}

		private void OnProjectZipDrop(object sender, DragEventArgs e)
		{
			// Only the first dropped file is checked. A drop that carries no file list returns
			// silently with no message.
			var fileList = (string[])e.Data.GetData(DataFormats.FileDrop);
			if (fileList == null || fileList.Length == 0)
				return;

			var fileName = fileList[0];
			// The extension check ignores case, so "Backup.ZIP" passes. The file must also pass
			// FileHelper.IsValidProject; otherwise the error box below is shown.
			if (System.IO.Path.GetExtension(fileName).Equals(".zip", StringComparison.CurrentCultureIgnoreCase) &&
				FileHelper.IsValidProject(fileName))
			{
				OnNewFileDropped?.Invoke(fileName);
				return;
			}

			MessageBox.Show(AppResources.Properties.Resources.InvalidProjectFile + "!", AppResources.Properties.Resources.Error,
				MessageBoxButton.OK, MessageBoxImage.Hand);
		}

		private ProjectsListControlViewModel _viewModel;
		private ProjectManager _projectManager;

		/// <summary>
		/// Signature of OnNewFileDropped. It receives the path of the dropped zip file.
		/// </summary>
		public delegate void NewFileDropped(string fileName);
	}
}
