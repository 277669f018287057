/*
 * Encrypts and decrypts strings with DES in the provider's default mode, using fixed key and IV
 * constants turned into ASCII bytes, and carries the ciphertext as Base64 text. Decode reverses
 * Encode only for data made with the same key, IV and text encoding.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace POS
{
    public static class Encry     
    {
        //默认密钥向量 
         private const string KEY_64 = "CHANGEME";
         private const string IV_64 = "CHANGEME";

        public static string Encode(string data)        //加密数据
        {
            // An empty input is encrypted as this marker text, so Decode of the result gives the
            // marker and not an empty string.
            if (data == "")
            {
                data = "*Null*";
            }
            byte[] byKey = System.Text.ASCIIEncoding.ASCII.GetBytes(KEY_64);
            byte[] byIV = System.Text.ASCIIEncoding.ASCII.GetBytes(IV_64);
            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            MemoryStream ms = new MemoryStream();
            CryptoStream cst = new CryptoStream(ms, cryptoProvider.
           CreateEncryptor(byKey, byIV), CryptoStreamMode.Write);
            StreamWriter sw = new StreamWriter(cst);
            sw.Write(data);
            sw.Flush();
            // The writer is flushed first so all the text reaches the CryptoStream before
            // FlushFinalBlock pads and writes the last block.
            cst.FlushFinalBlock();
            sw.Flush();
            // GetBuffer can be longer than the data written, so only ms.Length bytes are encoded.
            return Convert.ToBase64String(ms.GetBuffer(), 0, (int)ms.Length);
        }
        /// <summary>  DES解密字符串
         ///  </summary >  解密数据
        public static string Decode(string data)
        {
            if (data == "")
            {
                return "";
            }
            byte[] byKey = System.Text.ASCIIEncoding.ASCII.GetBytes(KEY_64);
            byte[] byIV = System.Text.ASCIIEncoding.ASCII.GetBytes(IV_64);

            //把字符串放到byte数组中  
            byte[] byEnc;
            try
            {
                byEnc = Convert.FromBase64String(data);
            }
            catch
            {
                // Input that is not valid Base64 gives null, while an empty input gives an empty
                // string.
                return null;
            }
            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            MemoryStream ms = new MemoryStream(byEnc);
            CryptoStream cst = new CryptoStream(ms, cryptoProvider.CreateDecryptor(byKey, byIV), CryptoStreamMode.Read);
            StreamReader sr = new StreamReader(cst);
            return sr.ReadToEnd();
        }
    }

}
