/*
 * Shows this terminal's and store's IDs with the lease end date the head office holds for the
 * terminal. The lease button opens the payment dialog, and the text is reloaded when that dialog
 * closes, whatever its result.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 系统注册：显示本机的注册(租约)状态，可向总部申请租用
    /// </summary>
    public partial class frmVerification : Form
    {
        public frmVerification()
        {
            InitializeComponent();
        }

        private void frmVerification_Load(object sender, EventArgs e)
        {
            lblInfo.Text = A_GetLeaseInfo();
        }

        /// <summary>
        /// 取本机在总部的租约状态
        /// </summary>
        public string A_GetLeaseInfo()
        {
            string sInfo = "机台：" + SysVar.iClientPosID + "    门店：" + SysVar.iStockID + "\r\n";
            // An unreachable head office and a null query result both give the same cannot-connect
            // text.
            if (!RmoWebService.GetRmoState(true))
                return sInfo + "无法连接总部，不能查询租约。";
            // Rows are sorted newest end date first, so row 0 holds the latest lease. No row, or a
            // null end date in row 0, counts as not leased.
            string sql = string.Format("Select FEndTime from B_POSTerminal where FClientID = {0} order by FEndTime desc", SysVar.iClientPosID);
            DataTable dt = RmoWebService.GetPosDataTableBySql(sql);
            if (dt == null)
                return sInfo + "无法连接总部，不能查询租约。";
            if (dt.Rows.Count == 0 || dt.Rows[0]["FEndTime"] == DBNull.Value)
                return sInfo + "本机尚未租用。";
            return sInfo + "租约到期日：" + CommFunc.ConvertDBNullToDateTime(dt.Rows[0]["FEndTime"]).ToString("yyyy-MM-dd");
        }

        private void btnPay_Click(object sender, EventArgs e)
        {
            frmVerificationPay fv = new frmVerificationPay();
            fv.ShowDialog();
            fv.Dispose();
            lblInfo.Text = A_GetLeaseInfo();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
