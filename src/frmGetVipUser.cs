/*
 * Finds active members whose card number, phone or name contains the key, and returns the chosen
 * member's VIP_InterID as text in txtResult with DialogResult OK. The constructor seeds the key,
 * Load runs the first search, and FormShowed puts focus in the key box. For link types 3 to 5,
 * when online and the key is non-empty, matching members are first fetched remotely and stored
 * locally. The list itself always comes from the local tables. Link types 1 and 2 limit it to the
 * current store or the company's stores.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 会员查询：按卡号、电话或姓名查出会员，选中一个
    /// </summary>
    public partial class frmGetVipUser : BaseLib.BaseForm
    {
        public frmGetVipUser(string number)
        {
            InitializeComponent();
            txtKey.Text = number ?? "";
        }

        private void frmGetVipUser_Load(object sender, EventArgs e)
        {
            A_GetVipList(txtKey.Text.Trim());
        }

        protected override void FormShowed(object sender, EventArgs e)
        {
            base.FormShowed(sender, e);
            txtKey.Focus();
            txtKey.SelectAll();
        }

        /// <summary>
        /// 查询会员：总部管理会员时先从总部取回符合的会员存到本地，再从本地列出
        /// </summary>
        internal void A_GetVipList(string sKey)
        {
            // Doubling single quotes keeps the key inside the SQL string literals; for example,
            // O'Neil becomes O''Neil. Both the remote request and the local query use sText.
            string sText = sKey.Replace("'", "''");
            // An empty key skips the remote fetch, and the local LIKE '%%' then lists every active
            // card.
            if ((SysVar.mVIP_LinkType == 3 || SysVar.mVIP_LinkType == 4 || SysVar.mVIP_LinkType == 5) && SysVar.NetState && sKey != "")
            {
                // A local SELECT with no table builds a one-row parameter set for the service
                // call.
                string sSql = string.Format(@"Select {0} as FUserID,{1} as FStockID,'{2}' as FNumber,'{3}' as FIdentify,{4} as FLinkType,{5} as FCompID",
                    SysVar.iUserID, SysVar.iStockID, sText, SysVar.sFIdentify, SysVar.mVIP_LinkType, SysVar.iCompID);
                DataSet ds = RmoWebService.GetMemberList(DataHelperLocal.GetDataSet(sSql));
                // Results are stored only when rows come back, so a null or empty reply leaves the
                // local data unchanged.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    SysDownRmoData.A_SetPosBase_MemberPage(ds, 10, false);
            }

            // Only CardState 0 is listed. The LEFT join keeps members whose group is missing.
            string strSql = @"SELECT a.VIP_InterID, a.CardNo, a.UserName, a.Telephone, b.VG_mc, a.mSpareFs, a.EndDate
                FROM VIP_UserInfo AS a LEFT OUTER JOIN VIP_Group AS b ON a.VIP_VGID = b.VGItemID
                WHERE (a.CardState = 0) AND (a.CardNo LIKE '%{0}%' OR a.Telephone LIKE '%{0}%' OR a.UserName LIKE '%{0}%')";
            strSql = string.Format(strSql, sText);
            if (SysVar.mVIP_LinkType == 1)
                strSql += " AND (a.FStockID = " + SysVar.iStockID.ToString() + ")";
            else if (SysVar.mVIP_LinkType == 2)
                strSql += " AND (a.FStockID IN (Select stid from Storage where FCompID = " + SysVar.iCompID.ToString() + "))";
            gridList.DataSource = null;   //换了数据表，表格重新绑定
            binList.DataSource = DataHelperLocal.GetDataTable(strSql + " ORDER BY a.CardNo");
            gridList.DataSource = binList;
            lblCount.Text = "共 " + binList.Count.ToString() + " 个会员";
        }

        public override void DoOK()
        {
            // Current is null when the search returned no rows.
            if (binList.Current == null)
            {
                MessageBox.Show("没有选择会员!");
                txtKey.Focus();
                return;
            }
            DataRow dr = ((DataRowView)binList.Current).Row;
            txtResult.Text = CommFunc.ConvertDBNullToInt32(dr["VIP_InterID"]).ToString();
            // The caller reads txtResult after this result closes the modal dialog.
            this.DialogResult = DialogResult.OK;
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            A_GetVipList(txtKey.Text.Trim());
            gridList.Focus();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DoOK();
        }

        private void gridList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for the header row, so double-clicking a header does not confirm.
            if (e.RowIndex >= 0) DoOK();
        }

        private void txtKey_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    e.Handled = true;
                    btnFind_Click(null, null);
                    break;
                case Keys.Down:
                    e.Handled = true;
                    // The selection moves while focus stays in the key box.
                    binList.MoveNext();
                    break;
                case Keys.Up:
                    e.Handled = true;
                    binList.MovePrevious();
                    break;
            }
        }

        private void gridList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                DoOK();
            }
        }
    }
}
