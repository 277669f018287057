using System;
using System.Data;
using POS.Common;

namespace KSSecurity
{
    /// <summary>
    /// 密码、金额等敏感数据的加密解密
    /// </summary>
    public static class Security
    {
        private const string KEY = "KSPos#Security16";

        public static string Encrypt(string s)
        {
            return AES.Encrypt(s, KEY);
        }

        public static string Decrypt(string s)
        {
            if (string.IsNullOrEmpty(s))
                return "";
            return AES.Decrypt(s, KEY);
        }

        public static decimal DecryptToDecimal(string s)
        {
            string sValue = Decrypt(s);
            if (sValue == "")
                return 0;
            return Convert.ToDecimal(sValue);
        }

        /// <summary>
        /// 解密行中的加密列，写入明文列
        /// </summary>
        public static void DecryptRow(DataRow row, string encryptColumn, string valueColumn)
        {
            row[valueColumn] = DecryptToDecimal(Convert.ToString(row[encryptColumn]));
        }
    }
}
