/*
 * Opens a new shift for the signed-in cashier. On load, the shift list is filled from B_ClassInfo.
 * OK passes the chosen shift, its name and the cash-box opening amount to A_ClassBegin. That
 * method takes the next id and bill number, then inserts the shift row and updates Parameter_Pos
 * in one SQL batch. It records the id in SysVar.iClassID only after the batch succeeds. Errors are
 * shown as a message and the dialog stays open.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 当班：当前收银员在本机开一个新班次(Pr_PosClass)，并记为本机的当班班次(Parameter_Pos)
    /// </summary>
    public partial class frmClassBegin : Form
    {
        public frmClassBegin()
        {
            InitializeComponent();
        }

        private void frmClassBegin_Load(object sender, EventArgs e)
        {
            lblUser.Text = SysVar.sUCode + " " + SysVar.sUName;
            lblDate.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            cboClass.DisplayMember = "FClassName";
            cboClass.ValueMember = "FItemID";
            // DisplayMember and ValueMember are set before DataSource, so SelectedValue yields
            // FItemID once the table is bound.
            cboClass.DataSource = DataHelperLocal.GetDataTable("SELECT FItemID, FClassName FROM B_ClassInfo ORDER BY FItemID");
        }

        /// <summary>
        /// 开班，返回新班次的内码
        /// </summary>
        public int A_ClassBegin(int iClassItemID, string sClassName, decimal dBoxBeginAmount)
        {
            SysFunction sf = new SysFunction();
            int iClassID = sf.GetMaxID("Pr_PosClass", "KInterID");
            string sBillNo = sf.GetBillNo("POSBC", "Pr_PosClass", "ClassBillNo");
            // The new row starts with zero VIP spare amount, zero upload flag and zero off-work
            // flag. The Update has no WHERE, so it applies to every Parameter_Pos row.
            string sSql = @"Insert into Pr_PosClass(KInterID, ClassBillNo, mClassName, mClassItemID, BeginTime, CLczyID, FStockID,
                    FBoxBeginAmount, FVIPSpareAmount, K_UpBz, FOffWorkFlag)
                values(@KInterID, @ClassBillNo, @mClassName, @mClassItemID, getdate(), @CLczyID, @FStockID, @FBoxBeginAmount, 0, 0, 0)
                Update Parameter_Pos Set ClassUser = @ClassUser, PosClassInterID = @KInterID";
            SqlParameterList paraList = new SqlParameterList();
            paraList.Add("@KInterID", SqlDbType.Int, iClassID);
            paraList.Add("@ClassBillNo", SqlDbType.VarChar, sBillNo);
            paraList.Add("@mClassName", SqlDbType.VarChar, sClassName);
            paraList.Add("@mClassItemID", SqlDbType.Int, iClassItemID);
            paraList.Add("@CLczyID", SqlDbType.Int, SysVar.iUserID);
            paraList.Add("@FStockID", SqlDbType.Int, SysVar.iStockID);
            paraList.Add("@FBoxBeginAmount", SqlDbType.Decimal, dBoxBeginAmount);
            paraList.Add("@ClassUser", SqlDbType.VarChar, SysVar.sUCode);
            string sErr = DataHelperLocal.ExecuteSQL(sSql, paraList.Get_List());
            // Any error text throws here, so SysVar.iClassID changes only after the batch ran
            // without error.
            if (sErr != "") throw new Exception(sErr);
            SysVar.iClassID = iClassID;
            return iClassID;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (cboClass.SelectedIndex < 0)
            {
                MessageBox.Show("请选择班次!", "提示");
                return;
            }
            try
            {
                // cboClass.Text supplies the displayed FClassName, which is stored as mClassName.
                A_ClassBegin(CommFunc.ConvertDBNullToInt32(cboClass.SelectedValue), cboClass.Text, nudBoxAmount.Value);
            }
            catch (Exception ex)
            {
                MessageBox.Show("当班失败：" + ex.Message, "提示");
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
