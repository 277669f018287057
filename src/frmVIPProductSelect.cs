/*
 * Lets the cashier pick one active service item (Fcompagesflag = 3, isuse > 0) for a member's
 * count-card top-up and returns its FItemID in txtResult. A_GetProductList runs on Load and on
 * each new search. It sums the member's VIP_SpareJe rows of mDatatype 3 per item into FBuyQty, so
 * items already bought sort first, then by FNumber. The caller must set sMemberID before the form
 * loads. DoOK is reached by button, double-click or a repeated Enter, and reads binList's current
 * row.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 次卡充值项目选择：服务项目（Fcompagesflag = 3），会员买过的项目排在前面
    /// </summary>
    public partial class frmVIPProductSelect : BaseLib.BaseForm
    {
        public int sMemberID = 0;

        public frmVIPProductSelect()
        {
            InitializeComponent();
        }

        private void frmVIPProductSelect_Load(object sender, EventArgs e)
        {
            A_GetProductList(txtKey.Text.Trim());
        }

        protected override void FormShowed(object sender, EventArgs e)
        {
            base.FormShowed(sender, e);
            // Focus is set after the form is shown, so typing goes straight into the search box.
            txtKey.Focus();
        }

        internal void A_GetProductList(string sKey)
        {
            string sSql = @"SELECT a.FItemID, a.FNumber, a.prtm, a.prmc, a.ggxh, u.UnitName, a.lsj, ISNULL(b.FBuyQty, 0) AS FBuyQty
                FROM ProductK AS a LEFT OUTER JOIN ProductUnit AS u ON a.UnitID = u.FUnitID LEFT OUTER JOIN
                (SELECT FGoodsID, SUM(FQty) AS FBuyQty FROM VIP_SpareJe WHERE (mVIPID = {0}) AND (mDatatype = 3) GROUP BY FGoodsID) AS b
                ON a.FItemID = b.FGoodsID
                WHERE (a.Fcompagesflag = 3) AND (a.isuse > 0)
                AND (a.FNumber LIKE '%{1}%' OR a.prtm LIKE '%{1}%' OR a.prmc LIKE '%{1}%' OR a.prpym LIKE '%{1}%')
                ORDER BY ISNULL(b.FBuyQty, 0) DESC, a.FNumber";
            gridList.DataSource = null;   //换了数据表，表格重新绑定
            // Quotes are doubled so the key stays inside the LIKE literals, e.g. a'b becomes
            // '%a''b%'; an empty key gives '%%' and lists every matching service item.
            binList.DataSource = DataHelperLocal.GetDataTable(string.Format(sSql, sMemberID, sKey.Replace("'", "''")));
            gridList.DataSource = binList;
        }

        public override void DoOK()
        {
            if (binList.Current == null)
            {
                MessageBox.Show("没有选择充值项目!");
                txtKey.Focus();
                return;
            }
            // Callers read the chosen id from this hidden text box after the dialog returns OK.
            txtResult.Text = CommFunc.ConvertDBNullToInt32(((DataRowView)binList.Current)["FItemID"]).ToString();
            this.DialogResult = DialogResult.OK;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DoOK();
        }

        private void gridList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A header double-click has RowIndex -1 and is ignored.
            if (e.RowIndex >= 0) DoOK();
        }

        private void txtKey_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    e.Handled = true;
                    // Tag holds the last searched text: the first Enter searches, and a second
                    // Enter with the same text and at least one row confirms the current row.
                    if (binList.Count > 0 && txtKey.Text.Trim() == CommFunc.ConvertDBNullToString(txtKey.Tag))
                    {
                        DoOK();
                        break;
                    }
                    txtKey.Tag = txtKey.Text.Trim();
                    A_GetProductList(txtKey.Text.Trim());
                    break;
                case Keys.Down:
                    e.Handled = true;
                    // Moving binList moves the grid's selected row, so the arrow keys browse
                    // results without leaving the search box.
                    binList.MoveNext();
                    break;
                case Keys.Up:
                    e.Handled = true;
                    binList.MovePrevious();
                    break;
            }
        }
    }
}
