/*
 * Shows a member's card, name and remaining use count, lists items with Fcompagesflag 3 that are
 * in use, and spends a number of uses of the chosen item. Load fills the member fields first and
 * then the list. A_GetMember keeps the remaining count in dStockQty, and DoOK checks the entered
 * quantity against it before the member service records the use. Enter in the search box reruns
 * the list; Up, Down and Enter in the quantity box move through rows or confirm, so the dialog
 * works without a mouse. sMemberID is read during Load, so the caller must set it before showing
 * the form.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 会员记次消费：列出服务项目及会员的充值、已消费次数，选中项目扣减会员的剩余次数
    /// </summary>
    public partial class frmVIPProductTotal : BaseLib.BaseForm
    {
        /// <summary>
        /// Member key used by both queries and written into the consumption row; with no matching
        /// local row A_GetMember returns before any remote lookup, so dStockQty stays 0 and DoOK
        /// refuses every quantity.
        /// </summary>
        public int sMemberID = 0;
        /// <summary>
        /// Remaining uses. The local value is replaced by the head office's when online, and it is
        /// the only upper bound DoOK checks.
        /// </summary>
        private decimal dStockQty = 0;

        public frmVIPProductTotal()
        {
            InitializeComponent();
        }

        private void frmVIPProductTotal_Load(object sender, EventArgs e)
        {
            A_GetMember();
            A_GetProductList(txtKey.Text.Trim());
        }

        /// <summary>
        /// Puts the cursor in the quantity box with its text selected, so a typed count replaces
        /// what is there.
        /// </summary>
        protected override void FormShowed(object sender, EventArgs e)
        {
            base.FormShowed(sender, e);
            txtQty.Focus();
            txtQty.SelectAll();
        }

        /// <summary>
        /// 会员资料与剩余次数（联网时以总部为准）
        /// </summary>
        internal void A_GetMember()
        {
            // Only the first row is read; when there is none the text boxes and dStockQty keep
            // whatever they held before.
            DataTable dt = DataHelperLocal.GetDataTable("select CardNo, UserName, FStockQty from VIP_UserInfo where VIP_InterID = " + sMemberID.ToString());
            if (dt.Rows.Count == 0) return;
            txtCardNo.Text = CommFunc.ConvertDBNullToString(dt.Rows[0]["CardNo"]);
            txtUserName.Text = CommFunc.ConvertDBNullToString(dt.Rows[0]["UserName"]);
            dStockQty = CommFunc.ConvertDBNullToDecimal(dt.Rows[0]["FStockQty"]);
            // Online, the head office's FStockQty overrides the local one; a null reply, no table
            // or no rows keeps the local value.
            if (SysVar.NetState)
            {
                DataSet ds = RmoWebService.GetMemberBalance(sMemberID);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    dStockQty = CommFunc.ConvertDBNullToDecimal(ds.Tables[0].Rows[0]["FStockQty"]);
            }
            // The format 0.## drops trailing zeros: 5.00 shows as 5 and 2.50 as 2.5.
            txtStockQty.Text = dStockQty.ToString("0.##");
        }

        internal void A_GetProductList(string sKey)
        {
            // For each item, FBuyQty sums the member's VIP_SpareJe rows of mDatatype 3 and FUseQty
            // those of mDatatype 2, the type DoOK writes; either is 0 when no rows exist. Items
            // the member bought most come first, with ties ordered by FNumber. The key is matched
            // anywhere in four columns, so an empty key lists every qualifying item.
            string sSql = @"SELECT a.FItemID, a.FNumber, a.prmc, a.ggxh, u.UnitName, ISNULL(b.FBuyQty, 0) AS FBuyQty, ISNULL(c.FUseQty, 0) AS FUseQty
                FROM ProductK AS a LEFT OUTER JOIN ProductUnit AS u ON a.UnitID = u.FUnitID LEFT OUTER JOIN
                (SELECT FGoodsID, SUM(FQty) AS FBuyQty FROM VIP_SpareJe WHERE (mVIPID = {0}) AND (mDatatype = 3) GROUP BY FGoodsID) AS b
                ON a.FItemID = b.FGoodsID LEFT OUTER JOIN
                (SELECT FGoodsID, SUM(FQty) AS FUseQty FROM VIP_SpareJe WHERE (mVIPID = {0}) AND (mDatatype = 2) GROUP BY FGoodsID) AS c
                ON a.FItemID = c.FGoodsID
                WHERE (a.Fcompagesflag = 3) AND (a.isuse > 0)
                AND (a.FNumber LIKE '%{1}%' OR a.prtm LIKE '%{1}%' OR a.prmc LIKE '%{1}%' OR a.prpym LIKE '%{1}%')
                ORDER BY ISNULL(b.FBuyQty, 0) DESC, a.FNumber";
            gridList.DataSource = null;   //换了数据表，表格重新绑定
            // Single quotes in the key are doubled, so O'K becomes O''K inside the LIKE literals;
            // % and _ typed by the user still act as wildcards.
            binList.DataSource = DataHelperLocal.GetDataTable(string.Format(sSql, sMemberID, sKey.Replace("'", "''")));
            gridList.DataSource = binList;
        }

        /// <summary>
        /// 记次消费：经总部扣减次数，记下本地往来
        /// </summary>
        public override void DoOK()
        {
            // The checks run in this order, and each one stops with a message and moves focus to
            // the field to correct: an item must be selected, the count must be above zero, and it
            // must not exceed dStockQty.
            if (binList.Current == null)
            {
                MessageBox.Show("没有选择消费项目!");
                txtKey.Focus();
                return;
            }
            // Fractional counts such as 1.5 pass, because nothing here requires a whole number.
            decimal dQty = CommFunc.ConvertDBNullToDecimal(txtQty.Text);
            if (dQty <= 0)
            {
                MessageBox.Show("请输入消费次数!");
                txtQty.Focus();
                return;
            }
            // The check uses the count loaded by A_GetMember and does not re-read it. With 3 left,
            // 4 is refused and 3 is accepted.
            if (dQty > dStockQty)
            {
                MessageBox.Show("会员剩余次数不足!");
                txtQty.SelectAll();
                txtQty.Focus();
                return;
            }
            int iGoodsID = CommFunc.ConvertDBNullToInt32(((DataRowView)binList.Current)["FItemID"]);
            string strBillNo = SysFunction.GetBillNo_Rmo("VIPDepositDH", "VIP_SpareJe", "FBillNo");
            // A one-row select of constants, run on the local database only to turn these values
            // into a DataSet for the service. FDataType 2 marks a use, the type A_GetProductList
            // sums as FUseQty. Amounts are 0 because only the count is spent, and {4} fills both
            // FQty and FRealQty.
            string strSql = @"Select {0} as FUserID,{1} as FClassID,{2} as FStockID,{3} as FMemberID,0 as FAmount,0 as FRealAmount,'' as FAmountStr,{4} as FQty,{4} as FRealQty,0 as FBillAmount,0 as FPaymentID,{5} as FGoodsID,2 as FDataType,'{6}' as FBillNo,{7} as FLinkType,'{8}' as FIdentify,{9} as FPosClassID,0 as FIntegral";
            strSql = string.Format(strSql, SysVar.iUserID, SysVar.iClassID, SysVar.iStockID, sMemberID, dQty, iGoodsID,
                strBillNo, SysVar.mVIP_LinkType, SysVar.sFIdentify, SysFunction.GetHeaQClassID(SysVar.iClassID));
            SysMemberService memSrv = new SysMemberService();
            // A result of 0 counts as failure and leaves the dialog open with nothing reloaded;
            // any other value counts as success.
            if (memSrv.SetMemberConsume(DataHelperLocal.GetDataSet(strSql)) == 0)
            {
                MessageBox.Show("会员记次消费失败，可能是远程服务器无法连接!");
                return;
            }
            // Reloads the member fields and dStockQty so they hold the balance after the use.
            A_GetMember();
            this.DialogResult = DialogResult.OK;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DoOK();
        }

        /// <summary>
        /// Only data rows move focus to the quantity box; a header double-click has row index -1.
        /// </summary>
        private void gridList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0) txtQty.Focus();
        }

        private void txtKey_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter reruns the search; other keys type into the box as usual.
            if (e.KeyCode != Keys.Enter) return;
            e.Handled = true;
            A_GetProductList(txtKey.Text.Trim());
            txtQty.Focus();
        }

        private void txtQty_KeyDown(object sender, KeyEventArgs e)
        {
            // Up and Down move the current row of binList while the cursor stays in the quantity
            // box, so an item can be picked and spent from the keyboard alone.
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    e.Handled = true;
                    DoOK();
                    break;
                case Keys.Down:
                    e.Handled = true;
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
