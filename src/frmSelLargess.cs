/*
 * Lists every gift entry in the local database with its promotion number, item and unit, and lets
 * the cashier tick which ones the sale gets. The constructor loads the data, so building the form
 * queries the database. Rows come ordered by promotion, and A_GetLargess uses that order to
 * preselect. Every row of a promotion whose mFSelectType isn't 1 is ticked, and only the first row
 * of one that is 1. Clicks and the space key go through A_SetSelect, which keeps the one-of rule.
 * DoOK copies the ticked rows into dtGoodsGet for the caller.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 选择促销赠品：列出本单可得的赠品（t_FL_LargessSets），按促销单分组；
    /// 促销单的选择方式（Selectbz）为 1 时该单的赠品只能任选一种，否则全部赠送
    /// </summary>
    public partial class frmSelLargess : BaseLib.BaseForm
    {
        /// <summary>
        /// Stays null until DoOK succeeds. It then has dtLarg's schema, including FSelect, and only
        /// the ticked rows.
        /// </summary>
        public DataTable dtGoodsGet = null;
        internal DataTable dtLarg = null;

        public frmSelLargess()
        {
            InitializeComponent();
            A_GetLargess();
        }

        internal void A_GetLargess()
        {
            // The join matches mFGroupID to KInterID, so ordering by KInterID keeps each
            // promotion's rows together. The preselection loop below depends on that.
            string sSql = @"SELECT b.KInterID, b.PLKdh, a.*, c.FItemID, c.FNumber, c.prtm, c.prmc, c.ggxh, d.UnitName
                FROM dbo.t_FL_LargessSets AS a INNER JOIN
                  dbo.Pr_LargessK AS b ON a.mFGroupID = b.KInterID INNER JOIN
                  dbo.ProductK AS c ON a.mFItemID = c.FItemID INNER JOIN
                  dbo.ProductUnit AS d ON c.UnitID = d.FUnitID order by b.KInterID,a.mFEntryID";
            dtLarg = DataHelperLocal.GetDataTable(sSql);
            dtLarg.Columns.Add("FSelect", typeof(bool));
            // Starts at -1 so the table's first row counts as the first of its group, unless its
            // group ID is also -1.
            int iGroupID = -1;
            foreach (DataRow dr in dtLarg.Rows)
            {
                //任选一种的默认选第一个
                bool bFirst = CommFunc.ConvertDBNullToInt32(dr["mFGroupID"]) != iGroupID;
                // Example: group 5 of type 1 with rows A, B and C gives A ticked and B and C
                // unticked. Group 6 of type 0 gets all of its rows ticked.
                dr["FSelect"] = CommFunc.ConvertDBNullToInt32(dr["mFSelectType"]) != 1 || bFirst;
                iGroupID = CommFunc.ConvertDBNullToInt32(dr["mFGroupID"]);
            }
            // Setting FSelect marked rows as modified. Accepting returns them to unchanged, and
            // ImportRow in DoOK carries that state over.
            dtLarg.AcceptChanges();
            gridList.DataSource = null;   //换了数据表，表格重新绑定
            binList.DataSource = dtLarg;
            gridList.DataSource = binList;
        }

        /// <summary>
        /// 选中或取消一个赠品，任选一种的促销单同时取消同单的其它赠品
        /// </summary>
        internal void A_SetSelect(DataRow dr, bool bSelect)
        {
            // Clearing a tick never touches the other rows, so a type-1 promotion can end up with
            // none ticked.
            if (bSelect && CommFunc.ConvertDBNullToInt32(dr["mFSelectType"]) == 1)
            {
                // The filter also matches dr itself; the line after it then sets dr to the wanted
                // value.
                foreach (DataRow drOther in dtLarg.Select("mFGroupID = " + CommFunc.ConvertDBNullToInt32(dr["mFGroupID"]).ToString()))
                    drOther["FSelect"] = false;
            }
            dr["FSelect"] = bSelect;
        }

        public override void DoOK()
        {
            // Commits any pending cell edit so the Select below sees the current ticks.
            gridList.EndEdit();
            // Clone copies the schema only; the rows are added by the loop.
            dtGoodsGet = dtLarg.Clone();
            foreach (DataRow dr in dtLarg.Select("FSelect = true"))
                dtGoodsGet.ImportRow(dr);
            if (dtGoodsGet.Rows.Count == 0)
            {
                MessageBox.Show("没有选择赠品!");
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DoOK();
        }

        //只接鼠标点击：空格键由 gridList_KeyDown 处理，表格又会把空格当作单元格内容点击
        private void gridList_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || gridList.Columns[e.ColumnIndex].Name != "FSelect") return;
            // Uses the clicked row's bound item, not binList.Current.
            DataRow dr = ((DataRowView)gridList.Rows[e.RowIndex].DataBoundItem).Row;
            A_SetSelect(dr, !CommFunc.ConvertDBNullToBool(dr["FSelect"]));
            gridList.Refresh();
        }

        private void gridList_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Space:
                    e.Handled = true;
                    if (binList.Current == null) return;
                    DataRow dr = ((DataRowView)binList.Current).Row;
                    A_SetSelect(dr, !CommFunc.ConvertDBNullToBool(dr["FSelect"]));
                    gridList.Refresh();
                    break;
                case Keys.Enter:
                    e.Handled = true;
                    DoOK();
                    break;
            }
        }
    }
}
