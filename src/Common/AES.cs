/*
 * Encrypts and decrypts strings with AES in ECB mode with PKCS7 padding, using the UTF-8 bytes of
 * the key string as the key and Base64 for the ciphertext. Decrypt undoes Encrypt only with the
 * same key string.
 */
using System.Security.Cryptography;
using System;
using System.Text;

namespace POS.Common
{
    /// <summary>
    /// Class AES.
    /// </summary>
    public static class AES
    {
        /// <summary>
        /// 明文加密为密文
        /// </summary>
        /// <param name="encryptStr">待加密的明文</param>
        /// <param name="key">加密秘钥</param>
        /// <returns>加密后的密文</returns>
        public static string Encrypt(string encryptStr, string key)
        {
            // The key string must encode to 16, 24 or 32 UTF-8 bytes; a non-ASCII character takes
            // several bytes, and any other length makes the Key setter throw
            // CryptographicException.
            byte[] encryptByte = Encoding.UTF8.GetBytes(key);
            byte[] srcByte = Encoding.UTF8.GetBytes(encryptStr);
            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = encryptByte;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;
            ICryptoTransform cTransform = rDel.CreateEncryptor();
            // PKCS7 always pads, so 5 bytes of text become 16 bytes and 24 Base64 characters, and
            // exactly 16 bytes become 32.
            byte[] retByte = cTransform.TransformFinalBlock(srcByte, 0, srcByte.Length);
            return Convert.ToBase64String(retByte, 0, retByte.Length);
        }
        /// <summary>
        /// 密文解密为明文
        /// </summary>
        /// <param name="decryptStr">带解密的密文</param>
        /// <param name="key">解密密钥</param>
        /// <returns>解密后的明文</returns>
        public static string Decrypt(string decryptStr, string key)
        {
            byte[] decryptByte = Encoding.UTF8.GetBytes(key);
            // Text that is not valid Base64 throws FormatException here.
            byte[] encryptStr = Convert.FromBase64String(decryptStr);
            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = decryptByte;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;
            ICryptoTransform cTransform = rDel.CreateDecryptor();
            // A wrong key or altered ciphertext usually fails the padding check and throws
            // CryptographicException.
            byte[] retByte = cTransform.TransformFinalBlock(encryptStr, 0, encryptStr.Length);
            return Encoding.UTF8.GetString(retByte);
        }
    }
}
