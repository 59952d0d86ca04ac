/*
 * Converts each licence value to Base64 AES cipher text and back. Both directions build the cipher
 * through Cipher, so a value decrypts only with the key that encrypted it. With the same key and
 * text the output is always the same. Scan.readlicence decrypts the type and expiry, and treats a
 * decrypt failure as expired.
 */
namespace pridelin.Implementation
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Encrypts the values of the licence record with a key. The result is Base64, so it never
    /// holds a quote and goes into SQL and the registry as it is.
    /// </summary>
    public static class EncryptStrings
    {
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("pridelin.licence");

        private static SymmetricAlgorithm Cipher(string key)
        {
            Rfc2898DeriveBytes derived = new Rfc2898DeriveBytes(key, Salt, 1000);
            Aes aes = Aes.Create();
            // The key and then the IV come from one derived stream, in this order; swapping them
            // changes every output, and stored values stop decrypting.
            aes.Key = derived.GetBytes(32);
            aes.IV = derived.GetBytes(16);
            return aes;
        }

        public static string Encrypt(string plain, string key)
        {
            using (SymmetricAlgorithm aes = Cipher(key))
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] data = Encoding.UTF8.GetBytes(plain);
                    cs.Write(data, 0, data.Length);
                }
                // Read only after the CryptoStream closes, which writes the last padded block: 5
                // bytes of text become 16, which is 24 Base64 characters.
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static string Decrypt(string cipher, string key)
        {
            using (SymmetricAlgorithm aes = Cipher(key))
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    byte[] data = Convert.FromBase64String(cipher);
                    cs.Write(data, 0, data.Length);
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }
    }
}
