/*
 * Window that creates its own DeployFailedViewModel as DataContext and closes when its close
 * button is clicked or when the model's DialogVisible property changes to false.
 */
using System.ComponentModel;
using System.Windows;
using Cyvivia.ViewModels;

namespace Cyvivia.Views.Dialogs {
	/// <summary>
	/// Interaction logic for DeployFailedDialog.xaml
	/// </summary>
	public partial class DeployFailedDialog : Window {
		private DeployFailedViewModel viewModel;

		public DeployFailedDialog() {
			this.InitializeComponent();

			viewModel = new DeployFailedViewModel();
			viewModel.PropertyChanged += this.ViewModel_PropertyChanged;

			this.DataContext = viewModel;
		}

		private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			// Other property changes are ignored, and DialogVisible changing to true does nothing.
			if(e.PropertyName != nameof(viewModel.DialogVisible)) {
				return;
			}

			if(!viewModel.DialogVisible) {
				Close();
			}
		}

		private void CloseBtn_Click(object sender, RoutedEventArgs e) {
			Close();
		}
	}
}
