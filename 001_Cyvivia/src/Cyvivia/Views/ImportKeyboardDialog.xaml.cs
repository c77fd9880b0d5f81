/*
 * Dialog that asks how to import a keyboard and reports the answer through UserClicked as
 * "<Rename>%%" plus the new name, "<Overwrite>%%" or "<Cancel>%%". ButtonClicked connects the
 * button handlers to Window_Closing, so each close reports a single message.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Cyvivia.Views
{
    /// <summary>
    /// Interaction logic for ImportKeyboardDialog.xaml
    /// </summary>
	public partial class ImportKeyboardDialog : Window
    {
        public delegate void UserClickReceived(string s);
        public event Action<string> UserClicked;

        private RenameValidationErrorDelegate _validator;
        
        public bool ButtonClicked = false;

        public ImportKeyboardDialog(RenameValidationErrorDelegate validator)
        {
            InitializeComponent();
            _validator = validator;
        }

        /// <summary>
        /// The validator returns null for an acceptable name. Any other string is shown in
        /// ErrorMessage with a warning sound, and the dialog stays open. A null validator accepts
        /// any name.
        /// </summary>
        private void Rename_Click(object sender, RoutedEventArgs e)
        {
            if (_validator != null)
            {
                string validationResult = _validator(CreateNewText.Text);
                if (validationResult != null)
                {
                    ErrorMessage.Text = validationResult;
                    System.Media.SystemSounds.Exclamation.Play();
                    return;
                }
            }

            UserClicked("<Rename>%%" + CreateNewText.Text);
            // Set before Close, because Window_Closing also runs for this Close call and would
            // otherwise send a second message.
            ButtonClicked = true;
            Close();
        }

        private void OverwriteExisting_Click(object sender, RoutedEventArgs e)
        {
            UserClicked("<Overwrite>%%");
            ButtonClicked = true;
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            UserClicked("<Cancel>%%");
            ButtonClicked = true;
            Close();
        }

        /// <summary>
        /// Reports Cancel when the window closes without a button, for example through the
        /// title-bar close.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!ButtonClicked)
            {
                UserClicked("<Cancel>%%");
            }
        }
    }
}
