/*
 * Lets a VIP trade points for gifts. On load it builds an empty dtPresent table bound to the grid,
 * then reads the VIP's balance and the exchange rule for their VIP type; iVipID and txtSpareFs
 * must be filled before the form loads. Each code entered in txtKey adds or tops up a row whose
 * points come from price times quantity at the rule's rate. DoOK checks the thresholds and the
 * head-office connection, then sends one deposit record with a negative point amount through
 * SysMemberService and reloads the balance.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 会员积分兑换赠品：按会员类型的积分兑换规则（t_FL_RebateConvert）把赠品金额折成积分，经总部扣减会员积分
    /// </summary>
    public partial class frmSelVIPPresent : BaseLib.BaseForm
    {
        internal DataTable dtPresent = null;
        /// <summary>
        /// True only when FCheckFlag is 1 and both rate values are above zero, so A_GetIntegral
        /// never divides by a zero dRateAmount.
        /// </summary>
        private bool bRule = false;
        private decimal dLowIntegral = 0;   //最低保留积分
        private decimal dBeIntegral = 0;    //积分超过此数才能兑换
        private decimal dRateIntegral = 0;  //每 dRateIntegral 积分
        private decimal dRateAmount = 0;    //兑换 dRateAmount 元
        /// <summary>
        /// Starts from txtSpareFs and is replaced by mSpareFs when the VIP row is found.
        /// </summary>
        private decimal dSpareFs = 0;

        public frmSelVIPPresent()
        {
            InitializeComponent();
        }

        private void frmSelVIPPresent_Load(object sender, EventArgs e)
        {
            A_GetPresentRule();
        }

        protected override void FormShowed(object sender, EventArgs e)
        {
            base.FormShowed(sender, e);
            // Puts the cursor in the code box once the form is showing.
            txtKey.Focus();
        }

        /// <summary>
        /// 取会员的当前积分与其会员类型的积分兑换规则
        /// </summary>
        internal void A_GetPresentRule()
        {
            // Column names match the grid's DataPropertyName values and the columns A_AddPresent
            // copies by name; FQty and FIntegral are filled in code.
            dtPresent = new DataTable();
            dtPresent.Columns.Add("FItemID", typeof(int));
            foreach (string sCol in new string[] { "FNumber", "prmc", "ggxh" }) dtPresent.Columns.Add(sCol, typeof(string));
            foreach (string sCol in new string[] { "lsj", "FQty", "FIntegral" }) dtPresent.Columns.Add(sCol, typeof(decimal));
            gridList.DataSource = null;   //换了数据表，表格重新绑定
            binList.DataSource = dtPresent;
            gridList.DataSource = binList;
            // The VIP id comes from the hidden iVipID box.
            int iID = CommFunc.ConvertDBNullToInt32(iVipID.Text);
            dSpareFs = CommFunc.ConvertDBNullToDecimal(txtSpareFs.Text);
            // The LEFT JOIN still returns the VIP row when their type has no rule, so the balance
            // refreshes and bRule stays false.
            string sSql = @"SELECT a.mSpareFs, b.FLowIntegral, b.FBe_Integral, b.FIntegral, b.FAmount, b.FCheckFlag
                FROM VIP_UserInfo AS a LEFT OUTER JOIN t_FL_RebateConvert AS b ON a.FVIP_Type = b.FVGItemID WHERE a.VIP_InterID = " + iID.ToString();
            DataTable dt = DataHelperLocal.GetDataTable(sSql);
            // Reset so that a reload cannot keep an earlier VIP's rule.
            bRule = false;
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                dSpareFs = CommFunc.ConvertDBNullToDecimal(dr["mSpareFs"]);
                dLowIntegral = CommFunc.ConvertDBNullToDecimal(dr["FLowIntegral"]);
                dBeIntegral = CommFunc.ConvertDBNullToDecimal(dr["FBe_Integral"]);
                dRateIntegral = CommFunc.ConvertDBNullToDecimal(dr["FIntegral"]);
                dRateAmount = CommFunc.ConvertDBNullToDecimal(dr["FAmount"]);
                // Example: FCheckFlag 1, FIntegral 100 and FAmount 5 enable the rule; FAmount 0
                // disables it even when the flag is set.
                bRule = CommFunc.ConvertDBNullToInt32(dr["FCheckFlag"]) == 1 && dRateIntegral > 0 && dRateAmount > 0;
            }
            txtSpareFs.Text = dSpareFs.ToString("#0.00");
            if (bRule)
                lblRule.Text = string.Format("兑换规则：每 {0:0.##} 积分抵 {1:0.##} 元，积分超过 {2:0.##} 才能兑换，至少保留 {3:0.##} 积分",
                    dRateIntegral, dRateAmount, dBeIntegral, dLowIntegral);
            else
                lblRule.Text = "该会员类型没有设置积分兑换规则，不能兑换赠品";
            A_SetTotal();
        }

        /// <summary>
        /// 按编码或条码加入赠品
        /// </summary>
        internal bool A_AddPresent(string sCode, decimal dQty)
        {
            // Matches on either the product number or the barcode (prtm), only for products with
            // isuse > 0; if several match, the first is used.
            string sSql = @"SELECT FItemID, FNumber, prmc, ggxh, lsj FROM ProductK WHERE ((FNumber = '{0}') OR (prtm = '{0}')) AND (isuse > 0)";
            // Single quotes are doubled so a code containing an apostrophe stays inside the SQL
            // literal.
            DataTable dt = DataHelperLocal.GetDataTable(string.Format(sSql, sCode.Replace("'", "''")));
            if (dt.Rows.Count == 0)
            {
                MessageBox.Show("没此商品编码或条码,请检查!", "提示");
                return false;
            }
            DataRow drSel = dt.Rows[0];
            // When the item is already in the list, the existing row is reused so its quantity
            // accumulates.
            DataRow[] drs = dtPresent.Select("FItemID = " + CommFunc.ConvertDBNullToInt32(drSel["FItemID"]).ToString());
            DataRow dr = drs.Length > 0 ? drs[0] : dtPresent.NewRow();
            if (drs.Length == 0)
            {
                // Copies FItemID, FNumber, prmc, ggxh and lsj by name; FQty starts at 0 so the
                // addition below works the same for new and existing rows.
                foreach (DataColumn col in dt.Columns) dr[col.ColumnName] = drSel[col.ColumnName];
                dr["FQty"] = 0;
                dtPresent.Rows.Add(dr);
            }
            dr["FQty"] = CommFunc.ConvertDBNullToDecimal(dr["FQty"]) + dQty;
            // Points are recomputed from the whole quantity: price 12.50, quantity 2 at 100 points
            // per 5 yuan gives 25 × 100 / 5 = 500.
            dr["FIntegral"] = A_GetIntegral(CommFunc.ConvertDBNullToDecimal(dr["lsj"]) * CommFunc.ConvertDBNullToDecimal(dr["FQty"]));
            // Moves the grid cursor to this row, so Del removes the item just scanned.
            binList.Position = dtPresent.Rows.IndexOf(dr);
            A_SetTotal();
            return true;
        }

        private decimal A_GetIntegral(decimal dAmount)
        {
            if (!bRule) return 0;
            // Rounded to two places; with no rule every item costs 0 points.
            return Math.Round(dAmount * dRateIntegral / dRateAmount, 2);
        }

        /// <summary>
        /// 检查会员积分够不够兑换：积分须超过起兑积分，兑换后不少于最低保留积分
        /// </summary>
        internal string A_CheckIntegral(decimal dNeed)
        {
            // The balance must be strictly above the threshold: a balance of 500 with a threshold
            // of 500 is refused.
            if (dSpareFs <= dBeIntegral)
                return "会员积分未超过 " + dBeIntegral.ToString("0.##") + "，不能兑换!";
            // Example: a balance of 1000 with 900 needed leaves 100, which is refused when at
            // least 200 must be kept.
            if (dSpareFs - dNeed < dLowIntegral)
                return "会员积分不足，兑换后至少要保留 " + dLowIntegral.ToString("0.##") + " 积分!";
            // An empty string means the exchange is allowed; DoOK tests for "".
            return "";
        }

        private void A_SetTotal()
        {
            // Recomputed after every add and delete.
            lblNeed.Text = "所需积分：" + CommFunc.ConvertDBNullToDecimal(dtPresent.Compute("Sum(FIntegral)", "")).ToString("#0.00");
        }

        /// <summary>
        /// 兑换：经总部扣减会员积分（积分往来，FDataType = 0），记下本地往来
        /// </summary>
        public override void DoOK()
        {
            if (dtPresent.Rows.Count == 0)
            {
                MessageBox.Show("没有选择赠品!");
                txtKey.Focus();
                return;
            }
            if (!bRule)
            {
                MessageBox.Show("该会员类型没有设置积分兑换规则!");
                return;
            }
            // dNeed sums the rounded per-row points, while dAmount below uses the unrounded price
            // times quantity.
            decimal dNeed = CommFunc.ConvertDBNullToDecimal(dtPresent.Compute("Sum(FIntegral)", ""));
            decimal dQty = CommFunc.ConvertDBNullToDecimal(dtPresent.Compute("Sum(FQty)", ""));
            decimal dAmount = 0;
            foreach (DataRow dr in dtPresent.Rows)
                dAmount += CommFunc.ConvertDBNullToDecimal(dr["lsj"]) * CommFunc.ConvertDBNullToDecimal(dr["FQty"]);
            string sErr = A_CheckIntegral(dNeed);
            if (sErr != "")
            {
                MessageBox.Show(sErr);
                return;
            }
            if (!SysVar.NetState)
            {
                MessageBox.Show("没有连接总部，不能兑换积分!");
                return;
            }
            // FGoodsID names the product only when exactly one item is exchanged; otherwise it is
            // 0.
            int iGoodsID = dtPresent.Rows.Count == 1 ? CommFunc.ConvertDBNullToInt32(dtPresent.Rows[0]["FItemID"]) : 0;
            int iID = CommFunc.ConvertDBNullToInt32(iVipID.Text);
            string strBillNo = SysFunction.GetBillNo_Rmo("VIPDepositDH", "VIP_SpareJe", "FBillNo");
            // The SELECT builds a one-row record in which FAmount, FRealAmount and FIntegral all
            // carry -dNeed, marking a deduction, with FDataType 0.
            string strSql = @"Select {0} as FUserID,{1} as FClassID,{2} as FStockID,{3} as FMemberID,{4} as FAmount,{4} as FRealAmount,'' as FAmountStr,{5} as FQty,{5} as FRealQty,{6} as FBillAmount,0 as FPaymentID,{7} as FGoodsID,0 as FDataType,'{8}' as FBillNo,{9} as FLinkType,'{10}' as FIdentify,{11} as FPosClassID,{4} as FIntegral";
            strSql = string.Format(strSql, SysVar.iUserID, SysVar.iClassID, SysVar.iStockID, iID, -dNeed, dQty, dAmount, iGoodsID,
                strBillNo, SysVar.mVIP_LinkType, SysVar.sFIdentify, SysFunction.GetHeaQClassID(SysVar.iClassID));
            SysMemberService memSrv = new SysMemberService();
            // A result of 0 counts as failure and keeps the form open with the list intact.
            if (memSrv.SetMemberDeposit(DataHelperLocal.GetDataSet(strSql)) == 0)
            {
                MessageBox.Show("会员积分兑换失败，可能是远程服务器无法连接!");
                return;
            }
            // Reads the balance again from local VIP_UserInfo after the deduction and shows it.
            dSpareFs = CommFunc.ConvertDBNullToDecimal(DataHelperLocal.GetValue("select mSpareFs from VIP_UserInfo where VIP_InterID = " + iID.ToString()));
            txtSpareFs.Text = dSpareFs.ToString("#0.00");
            this.DialogResult = DialogResult.OK;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DoOK();
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            if (binList.Current == null) return;
            // Removing through the BindingSource deletes the row from dtPresent as well.
            binList.RemoveCurrent();
            A_SetTotal();
            txtKey.Focus();
        }

        private void txtKey_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    e.Handled = true;
                    // Enter on an empty code box confirms the exchange instead of adding an item.
                    if (txtKey.Text.Trim() == "")
                    {
                        DoOK();
                        return;
                    }
                    decimal dQty = CommFunc.ConvertDBNullToDecimal(txtQty.Text);
                    // A quantity of zero or less falls back to 1.
                    if (A_AddPresent(txtKey.Text.Trim(), dQty > 0 ? dQty : 1))
                    {
                        // The boxes are reset only after a successful add; on failure the code
                        // stays selected for retyping.
                        txtKey.Text = "";
                        txtQty.Text = "1";
                    }
                    txtKey.SelectAll();
                    break;
                case Keys.Delete:
                    e.Handled = true;
                    btnDel_Click(null, null);
                    break;
            }
        }
    }
}
