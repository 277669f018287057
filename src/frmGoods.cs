/*
 * Lets the user search goods, lists up to 500 matches in a grid, and leaves the current row's
 * FItemID in txtResult for the caller. A_GetGoods runs the SQL from GetGoodsSql, which embeds the
 * filter from GetGoodsWhere, then rebinds binDetail and gridList and refreshes txtResult from the
 * current row. Subclasses override GetGoodsSql to add columns while keeping the same filter. DoOK
 * only closes the dialog while a row is selected.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 商品查询：按编码、条码、名称、拼音码查找在用的商品，选中后 txtResult 为商品的 FItemID
    /// </summary>
    public partial class frmGoods : BaseLib.BaseForm
    {
        /// <summary>
        /// Latest query result; null until the form loads, replaced by each search.
        /// </summary>
        protected DataTable dtGoods = null;

        public frmGoods()
        {
            InitializeComponent();
            gridList.AutoGenerateColumns = false;
        }

        private void frmGoods_Load(object sender, EventArgs e)
        {
            A_GetGoods();
        }

        protected override void FormShowed(object sender, EventArgs e)
        {
            base.FormShowed(sender, e);
            // With results, focus goes to the grid so Enter confirms a row; otherwise it goes to
            // the keyword box so the user can type a search.
            if (binDetail.Count > 0) gridList.Focus();
            else txtKey.Focus();
        }

        /// <summary>
        /// 查询条件：在用商品，编码、条码、名称或拼音码含输入的内容
        /// </summary>
        protected string GetGoodsWhere()
        {
            // Keeps only goods whose isuse lies strictly between 0 and 3.
            string sWhere = "(a.isuse > 0) and (a.isuse < 3)";
            // Single quotes are doubled so the keyword stays inside the SQL literal, e.g. a'b
            // becomes a''b; after Trim, input of only spaces counts as empty.
            string sKey = txtKey.Text.Trim().Replace("'", "''");
            // An empty keyword adds no text condition, so the query lists in-use goods only, still
            // capped at 500.
            if (sKey != "")
                sWhere += string.Format(" and (a.FNumber like '%{0}%' or a.prtm like '%{0}%' or a.prmc like '%{0}%' or a.prpym like '%{0}%')", sKey);
            return sWhere;
        }

        protected virtual string GetGoodsSql()
        {
            // TOP 500 with ORDER BY gives the first 500 by FNumber; the left join keeps goods with
            // no unit row, whose UnitName is null.
            return @"SELECT TOP 500 a.FItemID, a.FNumber, a.prtm, a.prmc, a.ggxh, b.UnitName, a.lsj, a.vipdj
                FROM dbo.ProductK AS a LEFT OUTER JOIN dbo.ProductUnit AS b ON a.UnitID = b.FUnitID
                WHERE " + GetGoodsWhere() + " ORDER BY a.FNumber";
        }

        /// <summary>
        /// 按输入的内容查询商品
        /// </summary>
        public void A_GetGoods()
        {
            dtGoods = DataHelperLocal.GetDataTable(GetGoodsSql());
            binDetail.DataSource = dtGoods;
            //表格重新绑定，使新查询的列按 DataPropertyName 显示
            gridList.DataSource = null;
            gridList.DataSource = binDetail;
            // Called directly so txtResult follows the new current row even if the position value
            // itself does not change.
            binDetail_PositionChanged(null, null);
        }

        public override void DoOK()
        {
            // Both checks matter: an empty list, or a current row whose FItemID converted to an
            // empty string.
            if (binDetail.Count == 0 || txtResult.Text == "")
            {
                MessageBox.Show("没有可选择的记录！");
                txtKey.Focus();
                return;
            }
            base.DoOK();
        }

        private void binDetail_PositionChanged(object sender, EventArgs e)
        {
            // Position is -1 on an empty list, so the range check avoids indexing; no row clears
            // txtResult.
            DataRowView drv = binDetail.Position >= 0 && binDetail.Position < binDetail.Count ? binDetail[binDetail.Position] as DataRowView : null;
            txtResult.Text = drv == null ? "" : drv["FItemID"].ToString();
        }

        private void btnFiler_Click(object sender, EventArgs e)
        {
            A_GetGoods();
            // Focus moves to the grid only when rows exist, so an empty search leaves the user
            // typing.
            if (binDetail.Count > 0) gridList.Focus();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DoOK();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void gridList_DoubleClick(object sender, EventArgs e)
        {
            // Ignored on an empty grid so a stray double-click shows no message.
            if (binDetail.Count > 0) DoOK();
        }

        private void gridList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Handled stops the grid's own Enter handling, which would move to the next row
                // before DoOK reads the selection.
                e.Handled = true;
                DoOK();
            }
        }

        private void txtKey_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    // SuppressKeyPress keeps the Enter from reaching the text box as a key press.
                    e.SuppressKeyPress = true;
                    btnFiler_Click(null, null);
                    break;
                case Keys.Up:
                    // Up and Down move the grid's current row while focus stays in the keyword
                    // box; the PositionChanged handler updates txtResult.
                    binDetail.MovePrevious();
                    e.Handled = true;
                    break;
                case Keys.Down:
                    binDetail.MoveNext();
                    e.Handled = true;
                    break;
            }
        }

        private void frmGoods_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // F3 selects the keyword for retyping, F4 searches again, F5 confirms the current
                // row.
                case Keys.F3:
                    txtKey.SelectAll();
                    txtKey.Focus();
                    break;
                case Keys.F4:
                    btnFiler_Click(null, null);
                    break;
                case Keys.F5:
                    DoOK();
                    break;
            }
        }
    }
}
