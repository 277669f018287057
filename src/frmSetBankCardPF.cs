/*
 * Adapts the base card dialog to a terminal that takes the amount in fen and a teller number.
 * GetSignInPos signs the terminal in through the same port exchange, at most once per successful
 * day, keeping the date in the local Parameter table.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 银行卡刷卡（浦发机具），开机时签到
    /// </summary>
    public partial class frmSetBankCardPF : frmSetBankCard
    {
        /// <summary>
        /// 1234 fen becomes "12.34"; 100m keeps the division decimal.
        /// </summary>
        public frmSetBankCardPF(string sTransType, string sTellerNo, int iAmount) : base(sTransType, (iAmount / 100m).ToString("0.00"), "")
        {
            InitializeComponent();
            lblMsg.Text = "柜员：" + sTellerNo;
        }

        /// <summary>
        /// 浦发机具每天签到一次
        /// </summary>
        public void GetSignInPos()
        {
            if (SysVar.POSTypeID != 3 || SysVar.IPComPort == 0) return;
            DataTable dt = DataHelperLocal.GetDataTable("SELECT mFSignInPosDate FROM Parameter");
            // A stored date of today means today's sign-in already succeeded.
            if (dt != null && dt.Rows.Count > 0 && CommFunc.ConvertDBNullToDateTime(dt.Rows[0]["mFSignInPosDate"]).Date == DateTime.Today) return;
            string sErr = "";
            // The date is written only after success, so a failed sign-in is tried again on the
            // next call.
            if (BankPosPort.Exchange(sTransType, sAmount, "", "", ref sErr) == null)
            {
                MessageBox.Show("银行卡终端签到失败：" + sErr);
                return;
            }
            SysClass.SetPayResultNull();
            DataHelperLocal.ExecuteSQL("UPDATE Parameter SET mFSignInPosDate = GETDATE()");
        }
    }
}
