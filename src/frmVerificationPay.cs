/*
 * Records a lease payment locally, reports it to the head office, and then asks the head office
 * whether a valid lease now exists. On OK, SaveSysLeasePay inserts the bill and returns its key.
 * SendSysLeasePay then sends that row, with the requested days written into FExplanation, and
 * queries B_POSTerminal. Only when that query finds a row is the local bill marked sent and the
 * dialog closed with OK. Each failure shows a message and leaves the dialog open.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 系统租用：保存租用单(t_SysLeasePay)并报总部，总部确认本机租约后才算租用成功
    /// </summary>
    public partial class frmVerificationPay : Form
    {
        public frmVerificationPay()
        {
            InitializeComponent();
        }

        private void frmVerificationPay_Load(object sender, EventArgs e)
        {
            lblPos.Text = "机台：" + SysVar.iClientPosID + "    门店：" + SysVar.iStockID;
            cboPayType.DisplayMember = "mpayname";
            cboPayType.ValueMember = "mpayid";
            // Payment types come from the local PayTypeInfo table; with none, nothing can be
            // selected and OK refuses to go on.
            cboPayType.DataSource = DataHelperLocal.GetDataTable("SELECT mpayid, mpayname FROM PayTypeInfo ORDER BY mpayid");
        }

        /// <summary>
        /// 保存租用单，返回单据内码，失败时返回 0
        /// </summary>
        public int SaveSysLeasePay(string sBillNo, int iPayType, int iAmount)
        {
            // GetMaxID supplies the new key; a result of 0 counts as failure and nothing is
            // inserted.
            int iBillID = new SysFunction().GetMaxID("t_SysLeasePay", "KInterID");
            if (iBillID == 0) return 0;
            SqlParameterList paraList = new SqlParameterList();
            paraList.Add("@KInterID", SqlDbType.Int, iBillID);
            paraList.Add("@FBillNo", SqlDbType.VarChar, sBillNo);
            paraList.Add("@FStockID", SqlDbType.Int, SysVar.iStockID);
            paraList.Add("@FAmount", SqlDbType.Decimal, iAmount);
            paraList.Add("@FPayType", SqlDbType.Int, iPayType);
            // FSendFlag starts at 0 and is set to 1 only by SendSysLeasePay after the head office
            // confirms a lease.
            string sErr = DataHelperLocal.ExecuteSQL(@"Insert into t_SysLeasePay(KInterID, FBillNo, FStockID, FDate, FAmount, FPayType, FSendFlag, FHeaQ_InterID, FExplanation)
                values(@KInterID, @FBillNo, @FStockID, getdate(), @FAmount, @FPayType, 0, 0, '')", paraList.Get_List());
            // ExecuteSQL returns an empty string on success; any other text means failure and
            // gives 0.
            return sErr == "" ? iBillID : 0;
        }

        /// <summary>
        /// 把租用单报总部，申请 iDays 天的租约；总部确认本机有有效租约时返回 true
        /// </summary>
        public bool SendSysLeasePay(int iBillID, int iDays)
        {
            // The bill is re-read from the local table so the row sent matches the row saved. If
            // there is no row or no head-office connection, the method returns false before
            // anything is sent.
            DataTable dt = DataHelperLocal.GetDataTable("select * from t_SysLeasePay where KInterID = " + iBillID);
            if (dt == null || dt.Rows.Count == 0 || !RmoWebService.GetRmoState(true))
                return false;
            // The days note is written into a copy, so only the outgoing row carries it and the
            // local table keeps an empty FExplanation. The table name selects which entry of
            // htParm the head office uses.
            DataTable dtBill = dt.Copy();
            dtBill.TableName = "t_SysLeasePay";
            dtBill.Rows[0]["FExplanation"] = "租用" + iDays + "天,机台" + SysVar.iClientPosID;
            DataSet ds = new DataSet();
            ds.Tables.Add(dtBill);
            Hashtable htParm = new Hashtable();
            htParm.Add("t_SysLeasePay", "select * from t_SysLeasePay");
            // Whether this save succeeded is judged only by the lease query that follows.
            RmoWebService.SaveDataEx(ds, htParm);

            //以总部的租约为准
            string sql = "Select FClientID from B_POSTerminal where pwdcompare(CONVERT(varchar(10),DATEADD(DAY,FItemID,FEndTime),112), FUserPW)=1" +
                " and (FClientID = {0} or FStockID = {1}) and FEndTime >= CONVERT(varchar(10),Getdate(),112)";
            DataTable dtLease = RmoWebService.GetPosDataTableBySql(string.Format(sql, SysVar.iClientPosID, SysVar.iStockID));
            if (dtLease == null || dtLease.Rows.Count == 0)
                return false;
            // The bill is marked sent last, so it keeps FSendFlag 0 whenever confirmation fails.
            DataHelperLocal.ExecuteSQL("Update t_SysLeasePay Set FSendFlag = 1 where KInterID = " + iBillID);
            return true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (cboPayType.SelectedIndex < 0)
            {
                MessageBox.Show("请选择付款方式!", "提示");
                return;
            }
            string sBillNo = new SysFunction().GetBillNo("POSDH", "Pr_PosK", "PBillNo");
            // Pressing OK again after a confirmation failure saves a further bill rather than
            // resending the first.
            int iBillID = SaveSysLeasePay(sBillNo, CommFunc.ConvertDBNullToInt32(cboPayType.SelectedValue), Convert.ToInt32(nudAmount.Value));
            if (iBillID == 0)
            {
                MessageBox.Show("保存租用单失败！", "提示");
                return;
            }
            if (!SendSysLeasePay(iBillID, Convert.ToInt32(nudDays.Value)))
            {
                MessageBox.Show("总部未确认租用，请联系总部！", "提示");
                return;
            }
            MessageBox.Show("租用成功！", "提示");
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
