using System;
using System.IO;
using System.Text;
using System.Windows;
using HostProfiles_Shared;
using Renci.SshNet;

namespace Cyvivia.Views.Dialogs
{
    /// <summary>
    /// Asks for the passphrase of an encrypted SSH private key. OK keeps the dialog open until the
    /// passphrase opens the key, then stores it in the key's Passphrase and closes with
    /// DialogResult true; Cancel leaves the key as it was.
    /// </summary>
    public partial class SshPassphraseDialog : Window
    {
        private readonly SshPrivateKey _key;

        public SshPassphraseDialog(SshPrivateKey key)
        {
            InitializeComponent();
            _key = key;
            PassphraseBox.Focus();
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The key is read the way the client's SSH library reads it; a wrong or empty
                // passphrase throws.
                using (var stream = new MemoryStream(Encoding.ASCII.GetBytes(_key.PrivateKey)))
                using (new PrivateKeyFile(stream, PassphraseBox.Password))
                {
                }
            }
            catch (Exception)
            {
                MessageBox.Show(this, AppResources.Properties.Resources.ThePassphraseIsIncorrect, AppResources.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
                PassphraseBox.Focus();
                PassphraseBox.SelectAll();
                return;
            }

            _key.Passphrase = PassphraseBox.Password;
            DialogResult = true;
        }
    }
}
