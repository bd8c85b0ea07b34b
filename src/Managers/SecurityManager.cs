/*
 * Encrypts and decrypts a password string with AES-128 in CBC mode with PKCS7 padding, using a key
 * and IV built from constant strings. Encryption turns the UTF-16 bytes of the text into Base64
 * ciphertext. Composite reverses this, so only text produced by Encryption with the same constants
 * decodes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace EigerPcClient.Managers
{
    internal static class SecurityManager
    {
        #region 暗号用のキー
        /// <summary>
        /// 暗号化の初期化ベクタ（16byte）
        /// </summary>
        private const string AesIV = "PLACEHOLDER_IV__";

        /// <summary>
        /// 暗号化のための鍵（16byte = 128bit)
        /// </summary>
        private const string AesKey = "PLACEHOLDER_KEY_";
        #endregion

        /// <summary>
        /// 暗号化処理
        /// </summary>
        public static string Encryption(string password)
        {
            if (string.IsNullOrEmpty(password))
                return string.Empty;

            // The IV's UTF-8 bytes must come to exactly 16 to match the 128-bit block, or
            // assigning it throws.
            using (var aes = new AesCryptoServiceProvider()
            {
                BlockSize = 128,
                KeySize = 128,
                IV = Encoding.UTF8.GetBytes(AesIV),
                Key = Encoding.UTF8.GetBytes(AesKey),
                Mode = CipherMode.CBC,
                Padding = PaddingMode.PKCS7
            })
            {
                // Encoding.Unicode is UTF-16, so each character becomes two bytes; Composite must
                // decode with the same encoding.
                var src = Encoding.Unicode.GetBytes(password);

                using (var encrypt = aes.CreateEncryptor())
                {
                    var encrypted = encrypt.TransformFinalBlock(src, 0, src.Length);
                    return Convert.ToBase64String(encrypted);
                }
            }
        }

        /// <summary>
        /// 複合化処理
        /// </summary>
        public static string Composite(string password)
        {
            // Null or empty input returns null here, while Encryption returns an empty string for
            // the same input.
            if (string.IsNullOrEmpty(password))
                return null;

            using (var aes = new AesCryptoServiceProvider()
            {
                BlockSize = 128,
                KeySize = 128,
                IV = Encoding.UTF8.GetBytes(AesIV),
                Key = Encoding.UTF8.GetBytes(AesKey),
                Mode = CipherMode.CBC,
                Padding = PaddingMode.PKCS7
            })
            {
                // Input that is not valid Base64 throws FormatException; ciphertext made with
                // other keys typically fails the padding check and throws CryptographicException.
                var src = Convert.FromBase64String(password);

                using (var decrypt = aes.CreateDecryptor())
                {
                    var decrypted = decrypt.TransformFinalBlock(src, 0, src.Length);
                    return Encoding.Unicode.GetString(decrypted);
                }
            }
        }
    }
}
