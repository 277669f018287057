using System;

namespace POS.MobilePay
{
    /// <summary>
    /// 通联机具扫码支付：由终端扫顾客付款码
    /// </summary>
    public partial class frmMobilePay_AllInPay : frmSetBankCard
    {
        public string TransactionID = "";

        public frmMobilePay_AllInPay(string sDesc, string sRealAmt, string sBillNo, int iPayType) : base("03", sRealAmt, "")
        {
            InitializeComponent();
            this.Text = sDesc;
            lblMsg.Text = "单号：" + sBillNo + "，请在终端上扫顾客付款码";
        }

        protected override string A_GetUnitPayInfo()
        {
            TransactionID = sReply[3];
            return base.A_GetUnitPayInfo();
        }
    }
}
