using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Cyvivia.Util
{
    /// <summary>
    /// Encrypts the entries of a deployment with AES. The key is derived from the project's
    /// copyright notice and a random salt (PBKDF2, SHA-256); Save writes the salt and the IV, the
    /// "encrypt.bin" entry from which the client derives the same key.
    /// </summary>
    public class SecureBundle
    {
        private const int Iterations = 10000;
        private byte[] _salt;
        private byte[] _iv;
        private byte[] _key;

        /// <summary>
        /// salt may be null for a new random one.
        /// </summary>
        public void Init(string copyrightNotice, byte[] salt)
        {
            _salt = salt ?? RandomBytes(16);
            _iv = RandomBytes(16);
            using (var derive = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(copyrightNotice ?? ""), _salt, Iterations, HashAlgorithmName.SHA256))
            {
                _key = derive.GetBytes(32);
            }
        }

        public void Save(Stream stream)
        {
            stream.Write(_salt, 0, _salt.Length);
            stream.Write(_iv, 0, _iv.Length);
        }

        /// <summary>
        /// The caller writes the plain data and calls FlushFinalBlock before reading the output.
        /// </summary>
        public CryptoStream EncryptStream(Stream output)
        {
            var aes = Aes.Create();
            return new CryptoStream(output, aes.CreateEncryptor(_key, _iv), CryptoStreamMode.Write);
        }

        private static byte[] RandomBytes(int count)
        {
            var bytes = new byte[count];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            return bytes;
        }
    }
}
