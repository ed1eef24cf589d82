// Stands in for the maker's framework PrineNex.Common (not available): symmetric encryption with a pass phrase, and hashes.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PrineNex.Common.Security
{
    /// <summary>
    /// AES encryption (CBC, PKCS7) with key and IV derived from a pass phrase (PBKDF2), and hashes.
    /// <see cref="Instance"/> uses this framework's own pass phrase; data it encrypted can only be
    /// read back by it.
    /// </summary>
    public class IQSecurity
    {
        private const string OwnPassPhrase = "PrineNex.Common stand-in: local key for settings, views and tokens";
        private const int OwnIterations = 1000;
        private const int OwnKeySize = 8;

        private static IQSecurity _instance;

        private readonly byte[] _key;
        private readonly byte[] _iv;

        /// <param name="passPhrase">The secret the key is derived from.</param>
        /// <param name="saltValue">Salt of the key derivation; null derives one from the pass phrase.</param>
        /// <param name="passwordIterations">Iterations of the key derivation.</param>
        /// <param name="keySize">Key length in 32-bit words: 4 = AES-128, 6 = AES-192, 8 = AES-256.</param>
        public IQSecurity(string passPhrase, string saltValue, int passwordIterations, int keySize)
        {
            if (passPhrase == null)
                throw new ArgumentNullException("passPhrase");
            if (keySize != 4 && keySize != 6 && keySize != 8)
                throw new ArgumentOutOfRangeException("keySize", keySize, "The key size must be 4, 6 or 8 words.");

            byte[] salt;
            if (string.IsNullOrEmpty(saltValue))
            {
                using (var sha = SHA256.Create())
                {
                    salt = sha.ComputeHash(Encoding.UTF8.GetBytes("salt:" + passPhrase));
                }
            }
            else
            {
                salt = Encoding.UTF8.GetBytes(saltValue.PadRight(8, '\0'));
            }

            using (var derive = new Rfc2898DeriveBytes(passPhrase, salt, Math.Max(1, passwordIterations)))
            {
                _key = derive.GetBytes(keySize * 4);
                _iv = derive.GetBytes(16);
            }
        }

        public static IQSecurity Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new IQSecurity(OwnPassPhrase, null, OwnIterations, OwnKeySize);
                return _instance;
            }
        }

        /// <summary>
        /// Encrypts the UTF-8 bytes of the text; Base64 of the cipher.
        /// </summary>
        public string Encrypt(string plainText)
        {
            if (plainText == null)
                return null;
            return Convert.ToBase64String(EncryptToBytes(plainText));
        }

        /// <summary>
        /// Reverses <see cref="Encrypt"/>.
        /// </summary>
        public string Decrypt(string cipherText)
        {
            if (cipherText == null)
                return null;
            return Encoding.UTF8.GetString(DecryptToBytes(Convert.FromBase64String(cipherText)));
        }

        public byte[] EncryptToBytes(string plainText)
        {
            if (plainText == null)
                throw new ArgumentNullException("plainText");
            return EncryptToBytes(Encoding.UTF8.GetBytes(plainText));
        }

        public byte[] EncryptToBytes(byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            using (var aes = CreateAlgorithm())
            using (var encryptor = aes.CreateEncryptor())
            {
                return Transform(encryptor, data);
            }
        }

        public byte[] DecryptToBytes(byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            using (var aes = CreateAlgorithm())
            using (var decryptor = aes.CreateDecryptor())
            {
                return Transform(decryptor, data);
            }
        }

        /// <summary>
        /// Base64 of the SHA-1 hash of the UTF-8 text (null counts as empty).
        /// </summary>
        public static string ComputeSHA1Hash(string text)
        {
            using (var sha = SHA1.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)));
            }
        }

        /// <summary>
        /// Checks a block whose last two bytes carry bytes 3 and 8 of the MD5 hash of the bytes
        /// before them.
        /// </summary>
        public static bool CheckHashSum(byte[] data)
        {
            if (data == null || data.Length < 3)
                return false;

            int length = data.Length - 2;
            byte[] hash;
            using (var md5 = MD5.Create())
            {
                hash = md5.ComputeHash(data, 0, length);
            }
            return hash[3] == data[length] && hash[8] == data[length + 1];
        }

        private Aes CreateAlgorithm()
        {
            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = _key;
            aes.IV = _iv;
            return aes;
        }

        private static byte[] Transform(ICryptoTransform transform, byte[] data)
        {
            using (var output = new MemoryStream())
            {
                using (var crypto = new CryptoStream(output, transform, CryptoStreamMode.Write))
                {
                    crypto.Write(data, 0, data.Length);
                    crypto.FlushFinalBlock();
                }
                return output.ToArray();
            }
        }
    }
}
