/*
 * Shows the totals of one cashier shift and closes that shift once the user confirms. BindData
 * must run first. It loads the shift through pr_GetClassData, fills the label and the payment
 * grid, and keeps the shift id and bill number for later. btnOK_Click asks for confirmation and
 * then calls A_SetClass. A_SetClass marks the shift ended in the local database, clears this
 * terminal's cashier and prints the shift bill. When the finance interface is NC5, it also uploads
 * the shift and submits it to finance. The dialog returns OK only when A_SetClass does not throw.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 交班：显示当前班次的收款汇总，确认后结束班次，本机交由下一位收银员当班
    /// </summary>
    public partial class frmSetClass : Form
    {
        /// <summary>
        /// Stays "0" until BindData runs, and A_SetClass closes whatever id this holds.
        /// </summary>
        private string sClassID = "0";
        private string sClassBillNo = "";

        public frmSetClass()
        {
            InitializeComponent();
            gridPay.AutoGenerateColumns = false;
        }

        /// <summary>
        /// 取班次的交班数据
        /// </summary>
        public void BindData(string classId)
        {
            // The id passes through an integer conversion, so the SQL built from it carries only
            // integer text.
            sClassID = CommFunc.ConvertDBNullToInt32(classId).ToString();
            DataTable dt = DataHelperLocal.GetDataTable("EXEC pr_GetClassData " + sClassID);
            if (dt == null || dt.Rows.Count == 0)
            {
                lblInfo.Text = "当前班次不存在！";
                btnOK.Enabled = false;
                return;
            }
            DataRow dr = dt.Rows[0];
            sClassBillNo = dr["FClassBillNo"].ToString();
            lblInfo.Text = "单号：" + dr["FClassBillNo"] + "    班次：" + dr["FClassName"] + "    收银员：" + dr["FHanderName"]
                + "\r\n开始：" + CommFunc.ConvertDBNullToDateTime(dr["FDate_Begin"]).ToString("yyyy-MM-dd HH:mm") + "    单数：" + dr["FBillCount"]
                + "\r\n钱箱金额：" + CommFunc.ConvertDBNullToDecimal(dr["BeginBoxMoney"]).ToString("#0.00")
                + "    会员充值：" + CommFunc.ConvertDBNullToDecimal(dr["FVIPSpareAmount"]).ToString("#0.00")
                + "\r\n应收合计：" + CommFunc.ConvertDBNullToDecimal(dr["FAmountTotal"]).ToString("#0.00")
                + "    实收合计：" + CommFunc.ConvertDBNullToDecimal(dr["FRealAmountTotal"]).ToString("#0.00");
            // The same result feeds the grid, but rows with a null mpayname are left out.
            gridPay.DataSource = new DataView(dt, "mpayname is not null", "", DataViewRowState.CurrentRows);
            btnOK.Enabled = true;
        }

        /// <summary>
        /// 交班：结束班次，清除本机的当班收银员，打印交班单
        /// </summary>
        public void A_SetClass()
        {
            new SysClass().setPosClassBillCount(CommFunc.ConvertDBNullToInt32(sClassID));
            // Both statements run in one batch. Every Parameter_Pos row that points at this shift
            // loses its cashier and shift id.
            string sSql = string.Format(@"Update Pr_PosClass Set EndTime = getdate(), FOffWorkFlag = 1 Where KInterID = {0}
                Update Parameter_Pos Set ClassUser = '', PosClassInterID = 0 Where PosClassInterID = {0}", sClassID);
            string sErr = DataHelperLocal.ExecuteSQL(sSql);
            // A non-empty return is an error text. Throwing here skips printing and the finance
            // upload, and btnOK_Click shows the message and keeps the dialog open.
            if (sErr != "") throw new Exception(sErr);
            frmPrintClassBill frmPrint = new frmPrintClassBill();
            frmPrint.txtSendKey.Text = sClassBillNo;
            // The print form is disposed even if printing throws. That exception still reaches
            // btnOK_Click, although the shift is already closed.
            try { frmPrint.DoOK(); }
            finally { frmPrint.Dispose(); }
            //财务接口为 NC 时：本班先上传总部，再向财务提交班次销售订单和交款单（班次已结束，出错只提示）
            if (SysVar.financeID != Convert.ToInt32(sysEnum.enumFinance.NC5)) return;
            try
            {
                frmDataExchange.A_SetUpData();
                // The local shift id is mapped to the headquarters id before the order is
                // submitted.
                NccController.SetClassOrderToAPI(SysFunction.GetHeaQClassID(CommFunc.ConvertDBNullToInt32(sClassID)));
                string sMsg = "";
                NccController.SetReceiveData(1, ref sMsg);
                // A message from the receipt submission is only shown and does not count as a
                // failure.
                if (sMsg != "") MessageBox.Show(sMsg, "提示");
            }
            catch (Exception ex)
            {
                MessageBox.Show("交班已完成，提交财务失败：" + ex.Message, "提示");
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Any answer but Yes leaves the shift untouched.
            if (MessageBox.Show("确定要交班吗?", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            try
            {
                A_SetClass();
            }
            catch (Exception ex)
            {
                MessageBox.Show("交班失败：" + ex.Message, "提示");
                return;
            }
            // Set only after success, which closes the modal form with OK.
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
