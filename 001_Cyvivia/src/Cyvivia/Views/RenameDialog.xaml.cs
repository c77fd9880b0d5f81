/*
 * Provides a modal name-entry window whose OK button runs an optional validator on the typed text.
 * A null message from the validator, or no validator at all, closes the window with DialogResult
 * true. Any other message is shown in the window, an exclamation sound plays, and the window stays
 * open. Callers read RenameResult after the dialog closes. Callers can also push an error through
 * ErrorMessage.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyvivia.Views
{
    /// <summary>
    /// Interaction logic for renamedialog.xaml
    /// </summary>
    public partial class RenameDialog : Window
    {
        private string _renameResult;
        public string RenameResult
        {
            get { return _renameResult; }
        } 
        
        /// <summary>
        /// May be null, in which case any text is accepted.
        /// </summary>
        RenameValidationErrorDelegate _validator;

        public RenameDialog(RenameValidationErrorDelegate validator)
        {
            InitializeComponent();
            KeyboardNameTextBox.Focus();
            this.Title = AppResources.Properties.Resources.Rename;
            _validator = validator;
        }

        public RenameDialog(RenameValidationErrorDelegate validator, TitleType titleType)
        {
            InitializeComponent();
            KeyboardNameTextBox.Focus();
            switch(titleType)
            {
                case TitleType.NewKeyboard:
                    this.Title = AppResources.Properties.Resources.New + " "
                        + AppResources.Properties.Resources.Keyboard + " " + AppResources.Properties.Resources.Name;
                    break;
                case TitleType.NewProject:
                    this.Title = AppResources.Properties.Resources.New + " "
                        + AppResources.Properties.Resources.Project + " " + AppResources.Properties.Resources.Name;
                    break;
                // Any TitleType value other than the two named ones falls back to the plain Rename
                // title.
                default:
                    this.Title = AppResources.Properties.Resources.Rename;
                    break;
            }
            
            _validator = validator;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The text is stored before validation, so RenameResult holds the last submitted text
            // even when it was rejected.
            _renameResult = KeyboardNameTextBox.Text;
            if (_validator != null)
            {
                var message = _validator(_renameResult);
                if (message != null)
                {
                    ErrorMsg.Text = message;
                    System.Media.SystemSounds.Exclamation.Play();
                    return;
                }
                this.DialogResult = true;
                this.Close();
            }
            else
            {
                this.DialogResult = true;
                this.Close();
            }
        }

        public string ErrorMessage
        {
            set
            {
                ErrorMsg.Text = value;
                // Selects the whole entry so the user can overwrite the rejected name by typing.
                KeyboardNameTextBox.SelectAll();
            }
        }

        public enum TitleType
        {
            NewKeyboard,
            NewProject
        }
    }
}
