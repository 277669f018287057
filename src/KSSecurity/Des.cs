using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace KSSecurity
{
    /// <summary>
    /// 与总部通讯的加密：文本 DES 加密后转 Base64，及其解密
    /// </summary>
    public static class Des
    {
        //程序固定密钥
        private static readonly byte[] mKey = Encoding.ASCII.GetBytes("KSPosRmo");
        private static readonly byte[] mIV = Encoding.ASCII.GetBytes("RmoKSPos");

        public static string Encode(string sText)
        {
            using (DES des = DES.Create())
            using (ICryptoTransform enc = des.CreateEncryptor(mKey, mIV))
            {
                byte[] data = Encoding.UTF8.GetBytes(sText ?? "");
                return Convert.ToBase64String(enc.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string Decode(string sText)
        {
            using (DES des = DES.Create())
            using (ICryptoTransform dec = des.CreateDecryptor(mKey, mIV))
            {
                byte[] data = Convert.FromBase64String(sText);
                return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
