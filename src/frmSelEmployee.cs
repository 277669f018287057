/*
 * Shows active employees ordered by code, filtered as the user types a code or name, and returns
 * the chosen one's EmID in FItemID. The table is loaded once in the constructor. Typing only
 * changes the BindingSource filter, and Up/Down in the text box move the current row, so the
 * choice can be made without leaving it. Enter, double-click and OK all run DoOK on the current
 * row.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 选择营业员：列出在用的营业员，可按编码、名称过滤，确定后 FItemID 为所选营业员的 EmID
    /// </summary>
    public partial class frmSelEmployee : BaseLib.BaseForm
    {
        DataTable dtEmp = null;

        /// <summary>
        /// Stays 0 unless DoOK finds a current row.
        /// </summary>
        public int FItemID { get; private set; }

        public frmSelEmployee()
        {
            InitializeComponent();
            // Stops EmID from appearing as an extra column.
            gridList.AutoGenerateColumns = false;
            dtEmp = DataHelperLocal.GetDataTable("SELECT EmID, emzdm, emmc FROM dbo.Employee WHERE emisuse = 1 ORDER BY emzdm");
            binList.DataSource = dtEmp;
        }

        protected override void FormShowed(object sender, EventArgs e)
        {
            base.FormShowed(sender, e);
            txtKey.Focus();
        }

        public override void DoOK()
        {
            // Position is -1 when the filter leaves no rows.
            DataRowView drv = binList.Position >= 0 && binList.Position < binList.Count ? binList[binList.Position] as DataRowView : null;
            if (drv == null)
            {
                MessageBox.Show("没有可选择的营业员！");
                return;
            }
            FItemID = CommFunc.ConvertDBNullToInt32(drv["EmID"]);
            base.DoOK();
        }

        private void txtKey_TextChanged(object sender, EventArgs e)
        {
            // Quotes are doubled for the filter literal; [, % and * are bracketed to match
            // literally. For example, 50% becomes emzdm LIKE '%50[%]%'.
            string sKey = txtKey.Text.Trim().Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]");
            binList.Filter = sKey == "" ? "" : string.Format("emzdm LIKE '%{0}%' OR emmc LIKE '%{0}%'", sKey);
        }

        private void txtKey_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    // Keeps the Enter key from reaching the text box after DoOK.
                    e.SuppressKeyPress = true;
                    DoOK();
                    break;
                case Keys.Up:
                    binList.MovePrevious();
                    e.Handled = true;
                    break;
                case Keys.Down:
                    binList.MoveNext();
                    e.Handled = true;
                    break;
            }
        }

        private void gridList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                DoOK();
            }
        }

        private void gridList_DoubleClick(object sender, EventArgs e)
        {
            DoOK();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DoOK();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
