/*
 * Collects a name and an SSH public key and passes them to the HostProfileViewModel held in
 * DataContext, which does the adding. The key can be prefilled by fetching the host's current key
 * through the same model. Both fields are checked for blank input before the add is tried, the
 * result is reported in a toast, and the panel hides itself by collapsing. Both button handlers do
 * nothing unless DataContext is a HostProfileViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AppResources.Properties;
using Cyvivia.Classes;
using Cyvivia.Resources.Controls;
using Cyvivia.ViewModels;
using HostProfiles_Shared;

namespace Cyvivia.Views.Dialogs {
	public partial class AddSshPublicKeyDialog : UserControl {
		public AddSshPublicKeyDialog() {
			InitializeComponent();
		}

		/// <summary>
		/// Selecting all text on focus lets typing replace the earlier value in either box type.
		/// </summary>
		private void TextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
			if(e.Source is TextBox) {
				(e.Source as TextBox).SelectAll();
			} else if(e.Source is PasswordBox) {
				(e.Source as PasswordBox).SelectAll();
			}
		}

		private void GetCurrentKey_OnClick(object sender, RoutedEventArgs e) {
			if(!(this.DataContext is HostProfileViewModel model)) {
				return;
			}

			// The wait cursor stays while GetHostKey runs on the UI thread and is disposed even if
			// the call throws.
			using(new WaitCursor()) {
				var key = model.GetHostKey();
				this.NewKeyTextBox.Text = key;
			}
		}

		private void AddKey_OnClick(object sender, RoutedEventArgs e) {
			if(!(this.DataContext is HostProfileViewModel model)) {
				return;
			}

			// Both fields are checked before anything returns, so a click with both blank shows
			// both markers at once.
			var error = false;
			if(string.IsNullOrWhiteSpace(this.NameTextBox.Text)) {
				error = true;
				this.nameRequired.Visibility = Visibility.Visible;
			} else {
				this.nameRequired.Visibility = Visibility.Collapsed;
			}

			if(string.IsNullOrWhiteSpace(this.NewKeyTextBox.Text)) {
				error = true;
				this.keyRequired.Visibility = Visibility.Visible;
			} else {
				this.keyRequired.Visibility = Visibility.Collapsed;
			}

			// Once both fields are filled, the panel collapses after any result, including
			// Duplicate or BadFormat, so a bad key must be entered again.
			if(!error) {
				switch(model.AddSshPublicKey(this.NameTextBox.Text, this.NewKeyTextBox.Text)) {
				case SshPublicKeyErrors.None:
					this.ShowToast(AppResources.Properties.Resources.SshKeyAdded);
					break;
				case SshPublicKeyErrors.Duplicate:
					this.ShowToast(AppResources.Properties.Resources.SshKeyDup);
					break;
				case SshPublicKeyErrors.BadFormat:
				case SshPublicKeyErrors.Invalid:
					this.ShowToast(AppResources.Properties.Resources.PleaseEnterValidPublicKey);
					break;
				// Any other result gets the same success toast as None.
				default:
					this.ShowToast(AppResources.Properties.Resources.SshKeyAdded);
					break;
				}

				// close out
				this.Visibility = Visibility.Collapsed;
			}
		}

		private void ShowToast(string text) {
			var toast = new ToastNotification {
				NotificationTextBlock = {
					Text = text
				}
			};
			toast.Show();
		}

		/// <summary>
		/// Only hides the panel; the typed values are not cleared.
		/// </summary>
		private void Cancel_OnClick(object sender, RoutedEventArgs e) {
			this.Visibility = Visibility.Collapsed;
		}
	}
}
