namespace KSSecurity
{
    /// <summary>
    /// 与总部通讯的加密：程序的 DES 加密(POS.Encry)，文本加密后为 Base64，及其解密
    /// </summary>
    public static class Des
    {
        public static string Encode(string sText)
        {
            return POS.Encry.Encode(sText);
        }

        public static string Decode(string sText)
        {
            return POS.Encry.Decode(sText);
        }
    }
}
