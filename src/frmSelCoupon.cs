/*
 * Lets the cashier tick coupons from a list and hands back only the ticked ones. Each Hashtable in
 * rows_data becomes one row of dtCoupon, and each new key becomes a string column. FSelect holds
 * the tick and FIndex holds the coupon's position in rows_data. Mouse clicks on the FSelect column
 * and the space key toggle the current row. Enter or the OK button runs DoOK, which gathers the
 * ticked rows in FIndex order and refuses an empty choice. Only after that does it replace
 * rows_data and set DialogResult.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 选择本单使用的优惠券：rows_data 传入可用的券，确定后为选中的券
    /// </summary>
    public partial class frmSelCoupon : BaseLib.BaseForm
    {
        /// <summary>
        /// Must be filled before the form loads, because A_BindCoupon reads it during Load. After a
        /// confirmed DoOK it holds only the chosen Hashtables, in their original order. After a
        /// cancel it is left as passed in.
        /// </summary>
        public ArrayList rows_data = null;
        /// <summary>
        /// Only shown in the amount label; no coupon is checked against it here.
        /// </summary>
        public decimal sBillAmount = 0;
        internal DataTable dtCoupon = null;

        public frmSelCoupon()
        {
            InitializeComponent();
        }

        private void frmSelCoupon_Load(object sender, EventArgs e)
        {
            A_BindCoupon();
        }

        /// <summary>
        /// 券的各项（如 FType、FGoodsNumber、start_amount、effect_date、exp_date）列为表格，FIndex 为券在 rows_data 中的位置
        /// </summary>
        internal void A_BindCoupon()
        {
            lblAmount.Text = "单据金额：" + sBillAmount.ToString("#0.00");
            dtCoupon = new DataTable();
            dtCoupon.Columns.Add("FSelect", typeof(bool));
            dtCoupon.Columns.Add("FIndex", typeof(int));
            // A null rows_data gives a table with just FSelect and FIndex and an empty grid.
            for (int i = 0; rows_data != null && i < rows_data.Count; i++)
            {
                Hashtable ht = (Hashtable)rows_data[i];
                foreach (object oKey in ht.Keys)
                {
                    string sKey = oKey.ToString();
                    // The columns are the union of keys across all coupons. A coupon without a key
                    // that another coupon has leaves that cell DBNull.
                    if (dtCoupon.Columns.Contains(sKey)) continue;
                    dtCoupon.Columns.Add(sKey, typeof(string));
                    // Each grid column is created once, captioned through A_GetCaption and bound
                    // by name, so it shows that key's value for every row.
                    gridList.Columns.Add(sKey, A_GetCaption(sKey));
                    gridList.Columns[sKey].DataPropertyName = sKey;
                }
                DataRow dr = dtCoupon.NewRow();
                dr["FSelect"] = false;
                // Links the row back to rows_data. For example, the third coupon gets 2, and DoOK
                // uses that number to return the original Hashtable, not the string copies in the
                // table.
                dr["FIndex"] = i;
                foreach (DictionaryEntry de in ht)
                    dr[de.Key.ToString()] = CommFunc.ConvertDBNullToString(de.Value);
                dtCoupon.Rows.Add(dr);
            }
            gridList.DataSource = null;   //换了数据表，表格重新绑定
            binList.DataSource = dtCoupon;
            gridList.DataSource = binList;
        }

        private static string A_GetCaption(string sKey)
        {
            switch (sKey)
            {
                case "FType": return "券类型";
                case "FGoodsNumber": return "商品编码";
                case "start_amount": return "起用金额";
                case "effect_date": return "生效日期";
                case "exp_date": return "失效日期";
                default: return sKey;
            }
        }

        public override void DoOK()
        {
            ArrayList list = new ArrayList();
            // Sorting by FIndex keeps the result in rows_data order whatever order the grid shows.
            foreach (DataRow dr in dtCoupon.Select("FSelect = true", "FIndex"))
                list.Add(rows_data[CommFunc.ConvertDBNullToInt32(dr["FIndex"])]);
            if (list.Count == 0)
            {
                MessageBox.Show("没有选择优惠券!");
                return;
            }
            rows_data = list;
            this.DialogResult = DialogResult.OK;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DoOK();
        }

        internal void A_ChangeSelect()
        {
            // Current is null when the grid has no rows.
            if (binList.Current == null) return;
            DataRow dr = ((DataRowView)binList.Current).Row;
            dr["FSelect"] = !CommFunc.ConvertDBNullToBool(dr["FSelect"]);
            // The value is changed on the DataRow directly, so the grid is redrawn to show the new
            // tick.
            gridList.Refresh();
        }

        //只接鼠标点击：空格键由 gridList_KeyDown 处理，表格又会把空格当作单元格内容点击
        private void gridList_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0 && gridList.Columns[e.ColumnIndex].Name == "FSelect") A_ChangeSelect();
        }

        private void gridList_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Space:
                    // Marking the key handled keeps the grid from also acting on it, so Enter does
                    // not move to the next row.
                    e.Handled = true;
                    A_ChangeSelect();
                    break;
                case Keys.Enter:
                    e.Handled = true;
                    DoOK();
                    break;
            }
        }
    }
}
