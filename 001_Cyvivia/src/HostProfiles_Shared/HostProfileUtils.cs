using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace HostProfiles_Shared
{
    /// <summary>
    /// Checks of host profile values that the app runs before it saves or deploys a profile.
    /// </summary>
    public static class HostProfileUtils
    {
        /// <summary>
        /// The PEM key kinds that SSH.NET reads, the library the client signs on with.
        /// </summary>
        private static readonly string[] SupportedKeyLabels = { "RSA PRIVATE KEY", "DSA PRIVATE KEY", "EC PRIVATE KEY", "OPENSSH PRIVATE KEY" };

        private static readonly Regex PemBlock = new Regex(@"^-----BEGIN (?<label>[A-Z0-9 ]+)-----\n(?<body>.*)\n-----END \k<label>-----$", RegexOptions.Singleline);

        private const string OpenSshMagic = "openssh-key-v1\0";

        /// <summary>
        /// An absolute http or https address with a host; an empty one passes only when
        /// allowEmpty is set.
        /// </summary>
        public static bool IsValidURL(string url, bool allowEmpty)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return allowEmpty;
            }
            return Uri.TryCreate(url.Trim(), UriKind.Absolute, out Uri uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                && !string.IsNullOrEmpty(uri.Host);
        }

        /// <summary>
        /// 25 to 500 percent, the range browsers offer.
        /// </summary>
        public static bool IsValidZoomLevel(int percent)
        {
            return percent >= 25 && percent <= 500;
        }

        /// <summary>
        /// 1 to 300 seconds.
        /// </summary>
        public static bool IsValidConnectTimeout(int seconds)
        {
            return seconds >= 1 && seconds <= 300;
        }

        /// <summary>
        /// Reads the PEM text of a private key file; it does not decrypt the key, so a
        /// passphrase is not verified, only required when the key is encrypted. Line ends become
        /// "\n" and outer blanks are trimmed in privateKey, the form to store. PuTTY files and PEM
        /// kinds other than SupportedKeyLabels (PKCS#8 "PRIVATE KEY", for instance) are not
        /// supported; other text, or a body that is not base64, is invalid.
        /// </summary>
        public static SshPrivateKey.PrivateKeyStates IsValidPrivateKey(ref string privateKey, string passphrase)
        {
            if (string.IsNullOrWhiteSpace(privateKey))
            {
                return SshPrivateKey.PrivateKeyStates.PrivateKeyInvalid;
            }
            privateKey = privateKey.Replace("\r\n", "\n").Replace('\r', '\n').Trim();
            if (privateKey.StartsWith("PuTTY-User-Key-File-", StringComparison.Ordinal))
            {
                return SshPrivateKey.PrivateKeyStates.PrivateKeyNotSupported;
            }

            Match pem = PemBlock.Match(privateKey);
            if (!pem.Success || !pem.Groups["label"].Value.EndsWith("PRIVATE KEY", StringComparison.Ordinal))
            {
                return SshPrivateKey.PrivateKeyStates.PrivateKeyInvalid;
            }
            string label = pem.Groups["label"].Value;
            if (!SupportedKeyLabels.Contains(label))
            {
                return SshPrivateKey.PrivateKeyStates.PrivateKeyNotSupported;
            }

            // Legacy PEM puts "Name: value" headers, such as "Proc-Type: 4,ENCRYPTED", before the
            // base64 lines.
            string[] lines = pem.Groups["body"].Value.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            byte[] body;
            try
            {
                body = Convert.FromBase64String(string.Concat(lines.Where(l => l.IndexOf(':') < 0)));
            }
            catch (FormatException)
            {
                return SshPrivateKey.PrivateKeyStates.PrivateKeyInvalid;
            }

            bool encrypted;
            if (label == "OPENSSH PRIVATE KEY")
            {
                string cipher = ReadOpenSshCipher(body);
                if (cipher == null)
                {
                    return SshPrivateKey.PrivateKeyStates.PrivateKeyInvalid;
                }
                encrypted = cipher != "none";
            }
            else
            {
                encrypted = lines.Any(l => l.StartsWith("Proc-Type:", StringComparison.Ordinal) && l.EndsWith("ENCRYPTED", StringComparison.Ordinal));
            }

            return encrypted && string.IsNullOrEmpty(passphrase)
                ? SshPrivateKey.PrivateKeyStates.MissingPassphrase
                : SshPrivateKey.PrivateKeyStates.OK;
        }

        /// <summary>
        /// The cipher name that follows the magic text of an OpenSSH key ("none" when it is not
        /// encrypted), or null when the body is not an OpenSSH key.
        /// </summary>
        private static string ReadOpenSshCipher(byte[] body)
        {
            int start = OpenSshMagic.Length;
            if (body.Length < start + 4 || Encoding.ASCII.GetString(body, 0, start) != OpenSshMagic)
            {
                return null;
            }
            int length = (body[start] << 24) | (body[start + 1] << 16) | (body[start + 2] << 8) | body[start + 3];
            if (length <= 0 || length > body.Length - start - 4)
            {
                return null;
            }
            return Encoding.ASCII.GetString(body, start + 4, length);
        }
    }
}
