/*
 * Deletes the local data the cashier picks, after a confirmation prompt. Sales and log tables are
 * cleared in one SQL batch inside a transaction. Base data is handled by a separate call that
 * resets its download time. A_ClearData reports failure as a message and success as an empty
 * string, and the OK handler closes the dialog with OK only on success.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 清理数据：重新连接数据库(如新装)后清除本机的销售数据、日志，并重新下载基础资料
    /// </summary>
    public partial class frmClearData : Form
    {
        public frmClearData()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 按选择清理数据，返回错误信息，成功时返回空串
        /// </summary>
        public string A_ClearData(bool bSaleData, bool bLogData, bool bBaseData)
        {
            string sSql = "";
            // The statements are joined with spaces into one batch. Besides the sales tables, the
            // sales part also blanks the shift user and zeroes the shift ID in Parameter_Pos.
            if (bSaleData)
                sSql += @"Delete Pr_PosMx Delete Pr_PosPay Delete Pr_PosTakeOut Delete Pr_PosK
                    Delete Temp_Pr_PosMx Delete Temp_Pr_PosK Delete VIP_SpareJe Delete Pr_PosClass
                    Update Parameter_Pos Set ClassUser = '', PosClassInterID = 0 ";
            if (bLogData)
                sSql += "Delete t_UserLog Delete t_WebServiceLog ";
            // With only base data chosen the string stays empty, so no connection is opened.
            if (sSql != "")
            {
                using (SqlConnection conn = new SqlConnection(SysVar.sLocalCon))
                {
                    SqlTransaction trans = null;
                    try
                    {
                        conn.Open();
                        trans = conn.BeginTransaction();
                        // The whole batch runs as one command, so an error in any statement rolls
                        // back every delete, including the Parameter_Pos update.
                        new SqlCommand(sSql, conn, trans).ExecuteNonQuery();
                        trans.Commit();
                    }
                    catch (Exception ex)
                    {
                        // trans is still null when Open or BeginTransaction threw, and then there
                        // is nothing to roll back.
                        if (trans != null) trans.Rollback();
                        return ex.Message;
                    }
                }
            }
            // Reached only after the deletes committed or were skipped. A zero result counts as
            // failure, but deletes that were already committed stay.
            if (bBaseData && new SysClass().RestoreUpdateTime() == 0)
                return "恢复基础资料下载时间失败!";
            return "";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!chkSaleData.Checked && !chkLogData.Checked && !chkBaseData.Checked)
            {
                MessageBox.Show("请选择要清理的数据!", "提示");
                return;
            }
            if (MessageBox.Show("清理后数据不能恢复，确定要清理吗?", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            string sErr = A_ClearData(chkSaleData.Checked, chkLogData.Checked, chkBaseData.Checked);
            if (sErr != "")
            {
                MessageBox.Show("清理失败：" + sErr, "提示");
                return;
            }
            MessageBox.Show("清理完成！", "提示");
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
