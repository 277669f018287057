/*
 * Runs one bank-card sale through a serial terminal and returns the result as a single text value.
 * The dialog shows the amount, then starts the exchange as soon as it appears. BankPosPort writes
 * one pipe-separated request line, waits a bounded time for one reply line, and checks it. On
 * success it copies reply fields into SysVar and returns them. The form builds sUnitPayInfo
 * through the virtual A_GetUnitPayInfo and closes with OK. On failure the dialog stays open with
 * the error so the user can retry or cancel.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 银行卡刷卡（JSJ机具）；通联、浦发机具和通联扫码的窗口由此派生
    /// </summary>
    public partial class frmSetBankCard : BaseLib.BaseForm
    {
        public string sUnitPayInfo = "";
        public string sOldRefno = "";           //退货时的原参考号
        protected string sTransType = "00";     //交易类型
        protected string sAmount = "";
        protected string sCardNo = "";
        protected string[] sReply = null;       //终端应答

        public frmSetBankCard(string sAmount) : this("00", sAmount, "")
        {
        }

        protected frmSetBankCard(string sTransType, string sAmount, string sCardNo)
        {
            InitializeComponent();
            this.sTransType = sTransType;
            this.sAmount = sAmount;
            this.sCardNo = sCardNo;
            // An empty amount means the amount is keyed on the terminal, so a prompt is shown
            // instead of a number.
            lblAmount.Text = sAmount == "" ? "在终端上输入" : sAmount;
        }

        protected override void FormShowed(object sender, EventArgs e)
        {
            // The exchange starts without a click; btnOK only serves as a retry.
            btnOK_Click(null, null);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            btnOK.Enabled = false;
            btnCancel.Enabled = false;
            lblMsg.Text = "请在银行卡终端上操作，等待终端应答……";
            // Exchange blocks the UI thread, so the message is repainted before the call or it
            // would not appear.
            lblMsg.Refresh();
            string sErr = "";
            sReply = BankPosPort.Exchange(sTransType, sAmount, sCardNo, sOldRefno, ref sErr);
            btnOK.Enabled = true;
            btnCancel.Enabled = true;
            // Buttons are enabled again before this check so a failed attempt can be retried or
            // cancelled.
            if (sReply == null)
            {
                lblMsg.Text = "交易失败：" + sErr;
                return;
            }
            // Set before DialogResult, which closes the dialog, so the caller can read it
            // afterwards.
            sUnitPayInfo = A_GetUnitPayInfo();
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 交易返回信息：卡号(19位，右靠齐用0补齐)+参考号+流水号
        /// </summary>
        protected virtual string A_GetUnitPayInfo()
        {
            // Card "6222" becomes fifteen zeros plus "6222"; the reference and trace numbers
            // follow unpadded.
            return sReply[2].PadLeft(19, '0') + sReply[3] + sReply[4];
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }

    /// <summary>
    /// 银行卡终端：经串口发一行请求、收一行应答。端口为 COM+参数中的端口号，同打印机一样经 Set.Ini [Port] 指到本机的设备或文件。
    /// 请求：交易类型|金额(分,12位)|终端号|柜员|卡号|原参考号
    /// 应答：应答码|信息|卡号|参考号|流水号|终端号，应答码 00 为交易成功
    /// 交易类型：00 消费，02 充值，03 扫码支付，04 退货；浦发机具：0 消费，1 签到，3 退货
    /// </summary>
    internal static class BankPosPort
    {
        public static string[] Exchange(string sTransType, string sAmount, string sCardNo, string sOldRefno, ref string sErr)
        {
            // Yuan to fen, e.g. "12.34" gives 1234, sent as "000000001234".
            long lFen = (long)Math.Round(CommFunc.ConvertDBNullToDecimal(sAmount) * 100);
            string sRequest = string.Join("|", sTransType, lFen.ToString("000000000000"), SysVar.POSID, SysVar.iUserID.ToString(), sCardNo, sOldRefno);
            // Setting is in seconds; zero or negative falls back to 60.
            int iTimeOut = (SysVar.IPComTimeOut > 0 ? SysVar.IPComTimeOut : 60) * 1000;
            string sPort = SysPrint.GetPortPath("COM" + SysVar.IPComPort.ToString());
            string sLine = null;
            Stream st = null;
            try
            {
                // Opened as a plain file, so the mapped path may be a device or an ordinary file.
                st = new FileStream(sPort, FileMode.Open, FileAccess.ReadWrite);
                byte[] bRequest = Encoding.UTF8.GetBytes(sRequest + "\r\n");
                st.Write(bRequest, 0, bRequest.Length);
                st.Flush();
                StreamReader sr = new StreamReader(st, Encoding.UTF8);
                Task<string> tRead = Task.Run(() => sr.ReadLine());
                // ReadLine runs on a task so the wait can be bounded; on timeout sLine stays null.
                if (tRead.Wait(iTimeOut)) sLine = tRead.Result;
            }
            catch (Exception ex)
            {
                sErr = "无法连接银行卡终端(" + sPort + ")：" + ex.Message;
                return null;
            }
            finally
            {
                if (st != null) st.Dispose();
            }
            // A timeout and an empty line are both reported as no reply.
            if (string.IsNullOrEmpty(sLine))
            {
                sErr = "银行卡终端没有应答";
                return null;
            }
            string[] sFields = sLine.Split('|');
            // A reply such as "51|message" fails here and shows its second field; a reply with no
            // '|' shows the whole line.
            if (sFields.Length < 6 || sFields[0] != "00")
            {
                sErr = sFields.Length > 1 ? sFields[1] : sLine;
                return null;
            }
            // Later code reads the last transaction's reference, trace, terminal and card field
            // from these.
            SysVar.mPOS_Refno = sFields[3];
            SysVar.mPOS_Trace = sFields[4];
            SysVar.mPOS_POSID = sFields[5];
            SysVar.mPOS_CardType = sFields[2];
            return sFields;
        }
    }
}
