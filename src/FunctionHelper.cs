namespace POS
{
    public static class FunctionHelper
    {
        /// <summary>
        /// 移动支付方式：值同付款方式的 mpayindex（8 支付宝，9 微信），11 银联钱包，12 百度，13 京东
        /// </summary>
        public enum BillPayType
        {
            Weixin = 9,
            Alipay = 8,
            BaiduWallet = 12,
            JDWallet = 13
        }
    }
}
