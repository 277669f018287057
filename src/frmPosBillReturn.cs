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
        }

        private void frmPrintBill_Load(object sender, EventArgs e)
        {
            String sSql = @"SELECT TOP 100 PERCENT KInterID, PBillNo, PRealAmount, PAmount, PPOSTime FROM dbo.Pr_PosK 
                WHERE (DayReckon_bz = 0) ORDER BY KInterID DESC";
            dtList = DataHelperLocal.GetDataTable(sSql);
            binList.DataSource = dtList;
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
                SysPrint xPrin = new SysPrint();
                xPrin.setPrinDataPos(txtSendKey.Text, false);
                Close();
            }
        }
           
    }

    
}
