/*
 * Card-payment form built on frmSetBankCard; it passes card number, amount and transaction type to
 * the base in a different order and overrides only the pay-info string.
 */
using System;

namespace POS
{
    /// <summary>
    /// 银行卡刷卡（通联机具）
    /// </summary>
    public partial class frmSetAllInPay : frmSetBankCard
    {
        public frmSetAllInPay(string sCardNo, string sAmount, string sTransType) : base(sTransType, sAmount, sCardNo)
        {
            InitializeComponent();
        }

        /// <summary>
        /// 交易类型+卡号(19位，右靠齐用0补齐)+收款方名称(20位，左靠齐用空格补齐)
        /// </summary>
        protected override string A_GetUnitPayInfo()
        {
            return sTransType + sReply[2].PadLeft(19, '0') + sReply[1].PadRight(20);
        }
    }
}
