/*
 * Collects the customer's payment code for the shown amount and sends a WeixinNative charge
 * through the TPay client shared in SysVar.pay, which is created on first use and then reused.
 * Each pay attempt makes a new order code in sOrderCode. A failed charge is followed at once by a
 * query of that same code, and the query button or F5 can repeat it. On success, the transaction
 * numbers go into TransactionID and SysVar, and the dialog closes with OK. Enter pays and Esc
 * cancels.
 */
using System;
using System.Windows.Forms;
using TPaySDK;

namespace POS.WxPay
{
    /// <summary>
    /// 微信刷卡支付：扫顾客付款码收款
    /// </summary>
    public partial class frmMicroPay : BaseLib.BaseForm
    {
        /// <summary>
        /// Set from Wosai_No only on success and stays empty otherwise.
        /// </summary>
        public string TransactionID = "";
        /// <summary>
        /// Order code of the latest pay attempt. While it is empty, querying is refused.
        /// </summary>
        private string sOrderCode = "";

        public frmMicroPay(string title, string amount)
        {
            InitializeComponent();
            lblDesc.Text = title;
            lblAmount.Text = amount;
        }

        private bool A_Start()
        {
            // The shared client is reused. If starting it fails, it is reset to null so the next
            // call tries again.
            if (SysVar.pay != null) return true;
            try
            {
                SysVar.pay = new TPay(SysVar.mbPay_storeid, SysVar.mbPay_appid, SysVar.mbPay_appkey);
                SysVar.pay.isUI = false;
                SysVar.pay.Start();
                return true;
            }
            catch (Exception ex)
            {
                SysVar.pay = null;
                lblMsg.Text = "错误：" + ex.Message;
                return false;
            }
        }

        private void btnPay_Click(object sender, EventArgs e)
        {
            string sPayCode = txtPayCode.Text.Trim();
            // Codes shorter than 18 characters after trimming are rejected before any network
            // call.
            if (sPayCode.Length < 18)
            {
                lblMsg.Text = "错误：输入的支付码无效。";
                txtPayCode.Focus();
                return;
            }
            if (!A_Start()) return;
            sOrderCode = SysFunction.GetMobilePayClientSn("WX" + SysVar.sPosNumber);
            PayParam input = new PayParam();
            input.Mark = lblDesc.Text;
            input.OrderCode = sOrderCode;
            input.Operator = SysVar.iUserID.ToString();
            input.type = PayType.WeixinNative;
            input.Shopid = SysVar.mbPay_shopid;
            // The label amount in yuan becomes whole fen, for example "12.34" becomes 1234.
            input.Amount = Convert.ToInt32(CommFunc.ConvertDBNullToDecimal(lblAmount.Text) * 100);
            input.PayCode = sPayCode;
            PayResult result = new PayResult();
            // The returned log id is passed back with the outcome entry below.
            int iLogid = SysFunction.WriteWxPayLog("微信支付,单号[" + sOrderCode + "]，支付金额[" + lblAmount.Text + "]", 0, 0, false);
            try
            {
                SysVar.pay.PayCreate(input, ref result);
            }
            catch (Exception ex)
            {
                result.isSuccess = false;
                result.Error_Text = ex.Message;
            }
            txtPayCode.Text = "";
            SysFunction.WriteWxPayLog(result.isSuccess ? "交易单号：" + result.Wosai_No : result.Error_Text, 1, iLogid, result.isSuccess);
            // When the pay result is a failure, a query of the same order code follows, and its
            // result decides the dialog.
            if (!A_SetResult(result)) btnQuery_Click(null, null);
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            if (sOrderCode == "" || !A_Start())
            {
                lblMsg.Text = "错误：没有支付完成.";
                return;
            }
            PayResult result = new PayResult();
            try
            {
                SysVar.pay.QueryAgin(sOrderCode, ref result);
            }
            catch (Exception ex)
            {
                result.isSuccess = false;
                result.Error_Text = ex.Message;
            }
            A_SetResult(result);
        }

        private bool A_SetResult(PayResult result)
        {
            if (!result.isSuccess)
            {
                lblMsg.Text = "支付失败：" + result.Error_Text;
                txtPayCode.Focus();
                return false;
            }
            TransactionID = result.Wosai_No;
            SysVar.mPOS_Refno = sOrderCode;
            SysVar.mPOS_Trace = result.Wosai_No;
            SysVar.mPOS_POSID = result.Pay_No;
            SysVar.mPOS_CardType = "微信支付";
            this.DialogResult = DialogResult.OK;
            return true;
        }

        private void frmMicroPay_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Suppressing the key keeps Enter from also reaching the focused control.
                e.SuppressKeyPress = true;
                btnPay_Click(null, null);
            }
            else if (e.KeyCode == Keys.F5)
                btnQuery_Click(null, null);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
