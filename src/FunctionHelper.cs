namespace POS
{
    public static class FunctionHelper
    {
        /// <summary>
        /// 移动支付方式
        /// </summary>
        public enum BillPayType
        {
            Weixin,
            Alipay,
            BaiduWallet,
            JDWallet
        }
    }
}
