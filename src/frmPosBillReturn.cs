/*
 * Lists POS bills whose DayReckon_bz is 0, newest KInterID first, and reprints the one the user
 * picks or types. Load fills dtList and the grid; selecting a row copies its PBillNo into
 * txtSendKey; DoOK looks that number up, prints it through SysPrint and closes. txtSendKey is
 * public and must be assigned before selection or DoOK read it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace POS
{
    public partial class frmPosBillReturn : BaseLib.BaseForm
    {
        public TextBox txtSendKey;

        DataTable dtList = null; 
        public frmPosBillReturn()
        {
            InitializeComponent();
            //选单：列表选中的单号填入单号框；Enter、F5 或按钮重打，Esc 关闭
            gridList.SelectionChanged += gridList_SelectionChanged;
            KeyDown += frmPrintBill_KeyDown;
            btnOK.Click += delegate { DoOK(); };
            btnCancel.Click += delegate { Close(); };
        }

        private void gridList_SelectionChanged(object sender, EventArgs e)
        {
            // The index check skips grid rows with no table row behind them, such as a trailing
            // new-entry row.
            if (gridList.CurrentRow != null && gridList.CurrentRow.Index < dtList.Rows.Count)
                txtSendKey.Text = ((DataRowView)gridList.CurrentRow.DataBoundItem)["PBillNo"].ToString();
        }

        private void frmPrintBill_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();
            else if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.F5)
                DoOK();
        }

        private void frmPrintBill_Load(object sender, EventArgs e)
        {
            String sSql = @"SELECT TOP 100 PERCENT KInterID, PBillNo, PRealAmount, PAmount, PPOSTime FROM dbo.Pr_PosK 
                WHERE (DayReckon_bz = 0) ORDER BY KInterID DESC";
            dtList = DataHelperLocal.GetDataTable(sSql);
            binList.DataSource = dtList;
            gridList.DataSource = null;             //表格重新绑定，新查询的列才按 DataPropertyName 显示
            gridList.DataSource = binList;
        }

        public override void DoOK()
        {
            string sSql = @"SELECT KInterID, PBillNo, PRealAmount, PAmount, PPOSTime FROM dbo.Pr_PosK 
                WHERE PBillNo ='" + (txtSendKey.Text ?? "").Replace("'", "''") + "'";
            DataTable dt = DataHelperLocal.GetDataTable(sSql);
            if (dt.Rows.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("该单号的数据不存在！");
            }
            else
            {
                // The form closes only after a successful lookup, so an unknown number leaves it
                // open for another try.
                new SysPrint().setPrinDataPos(txtSendKey.Text, false);
                Close();
            }
        }
           
    }

    
}
