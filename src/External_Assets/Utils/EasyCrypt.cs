using System;
using System.Security.Cryptography;
using System.Text;

namespace Assets.External_Assets.Utils
{
    /// <summary>
    /// Password-keyed text decryption, used for the coupon server's reply. The cipher text is
    /// Base64 of a 16-byte IV followed by the AES-256-CBC (PKCS7) encryption of the UTF-8 text; the
    /// key is the SHA-256 of the UTF-8 password, so an empty password is a valid key too.
    /// </summary>
    public static class EasyCrypt
    {
        private const int IV_LENGTH = 16;

        public static string Decrypt(string cipherText, string password)
        {
            byte[] data = Convert.FromBase64String(cipherText);

            using (Aes aes = Aes.Create())
            {
                aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(password));

                byte[] plain = aes.DecryptCbc(data.AsSpan(IV_LENGTH), data.AsSpan(0, IV_LENGTH), PaddingMode.PKCS7);

                return Encoding.UTF8.GetString(plain);
            }
        }
    }
}
