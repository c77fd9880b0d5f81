namespace HostProfiles_Shared
{
    /// <summary>
    /// A private key for SSH sign-on, with the passphrase that unlocks it when it is encrypted.
    /// </summary>
    public class SshPrivateKey
    {
        /// <summary>
        /// What HostProfileUtils.IsValidPrivateKey finds in a key file.
        /// </summary>
        public enum PrivateKeyStates
        {
            OK,
            MissingPassphrase,
            PrivateKeyNotSupported,
            PrivateKeyInvalid
        }

        public SshPrivateKey(string privateKey)
        {
            PrivateKey = privateKey;
        }

        /// <summary>
        /// The key file's text.
        /// </summary>
        public string PrivateKey { get; }
        public string Passphrase { get; set; }
    }
}
