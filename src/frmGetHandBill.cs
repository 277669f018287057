/*
 * Loads the held orders belonging to SysVar.iUserID into binList and shows the detail lines of the
 * selected one in gridPos. The constructor loads the list, then calls binList_PositionChanged
 * directly, so mKinterID and the detail grid match the first row before the user does anything.
 * binList_PositionChanged re-reads the current row into mKinterID and queries Temp_Pr_PosMx for
 * its lines. The OK button, a double-click and Enter all go through DoOK, which refuses while
 * mKinterID is 0.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 取单：列出本收银员的挂单，gridPos 为所选挂单的明细，确定后 mKinterID 为所选挂单号
    /// </summary>
    public partial class frmGetHandBill : BaseLib.BaseForm
    {
        DataTable dtList = null;

        public int mKinterID { get; private set; }

        public frmGetHandBill()
        {
            InitializeComponent();
            gridList.AutoGenerateColumns = false;
            gridPos.AutoGenerateColumns = false;
            A_GetHandList();
        }

        /// <summary>
        /// 本收银员的挂单
        /// </summary>
        private void A_GetHandList()
        {
            // The subquery counts the lines and sums mFActualAmount for each order. The LEFT joins
            // keep an order that has no member, employee or lines; its FRows and FAmount are then
            // NULL.
            string sSql = string.Format(@"SELECT a.KInterID, a.PPOSTime, v.UserName, e.emmc, m.FRows, m.FAmount
                FROM dbo.Temp_Pr_PosK AS a LEFT OUTER JOIN
                    dbo.VIP_UserInfo AS v ON a.mVIP_ID = v.VIP_InterID LEFT OUTER JOIN
                    dbo.Employee AS e ON a.mywyID = e.EmID LEFT OUTER JOIN
                    (SELECT MInterID, COUNT(*) AS FRows, SUM(mFActualAmount) AS FAmount FROM dbo.Temp_Pr_PosMx GROUP BY MInterID) AS m
                    ON a.KInterID = m.MInterID
                WHERE a.mczyID = {0} ORDER BY a.KInterID", SysVar.iUserID);
            dtList = DataHelperLocal.GetDataTable(sSql);
            binList.DataSource = dtList;
            // Called directly so mKinterID and gridPos match the first row right after loading, or
            // reset to 0 when the list is empty.
            binList_PositionChanged(null, null);
        }

        /// <summary>
        /// 所选挂单的明细
        /// </summary>
        private void binList_PositionChanged(object sender, EventArgs e)
        {
            // Position is -1 on an empty list. The guard then gives null, so mKinterID becomes 0
            // and the detail query returns no rows.
            DataRowView drv = binList.Position >= 0 && binList.Position < binList.Count ? binList[binList.Position] as DataRowView : null;
            mKinterID = drv == null ? 0 : CommFunc.ConvertDBNullToInt32(drv["KInterID"]);
            string sSql = "SELECT * FROM dbo.Temp_Pr_PosMx WHERE MInterID = " + mKinterID + " ORDER BY mEntryNO, MEntryID";
            gridPos.DataSource = DataHelperLocal.GetDataTable(sSql);
        }

        public override void DoOK()
        {
            // 0 is the value the position handler sets when no row is current.
            if (mKinterID == 0)
            {
                MessageBox.Show("没有挂单！");
                return;
            }
            base.DoOK();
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
            // Skips DoOK entirely when the list is empty, so no message appears.
            if (binList.Count > 0) DoOK();
        }

        private void gridList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Handled stops the grid from moving to the next row on Enter before DoOK runs.
                e.Handled = true;
                DoOK();
            }
        }
    }
}
