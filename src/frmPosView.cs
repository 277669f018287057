/*
 * Shows today's sales summary for the logged-in cashier at this register. The constructor builds
 * the form and then runs two queries that share one filter on cashier, register and today's date.
 * The first query fills the count and amount labels. The second groups payments by payment type
 * and binds the rows to the grid.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 当日销售统计：本机台本收银员今天的单数、金额，及各付款方式的金额
    /// </summary>
    public partial class frmPosView : BaseLib.BaseForm
    {
        public frmPosView()
        {
            InitializeComponent();
            gridPay.AutoGenerateColumns = false;
            A_GetPosData();
        }

        private void A_GetPosData()
        {
            // The date range includes today and excludes tomorrow, so receipts at any time of day
            // match.
            string sWhere = string.Format("k.mczyID = {0} AND k.mposID = {1} AND k.PPOSDate >= '{2:yyyy-MM-dd}' AND k.PPOSDate < '{3:yyyy-MM-dd}'",
                SysVar.iUserID, SysVar.iClientPosID, DateTime.Today, DateTime.Today.AddDays(1));
            lblTitle.Text = string.Format("{0:yyyy-MM-dd}  机台:{1}  收银员:{2}", DateTime.Today, SysVar.sPosNumber, SysVar.sUName);

            // Amounts 50, 30 and -20 give 2 sales totalling 80, 1 return of -20, and 60 actually
            // received.
            string sSql = @"SELECT SUM(CASE WHEN k.PRealAmount >= 0 THEN 1 ELSE 0 END) AS FSaleCount,
                    SUM(CASE WHEN k.PRealAmount >= 0 THEN k.PRealAmount ELSE 0 END) AS FSaleAmount,
                    SUM(CASE WHEN k.PRealAmount < 0 THEN 1 ELSE 0 END) AS FBackCount,
                    SUM(CASE WHEN k.PRealAmount < 0 THEN k.PRealAmount ELSE 0 END) AS FBackAmount,
                    SUM(ISNULL(k.PDisAmount, 0) + ISNULL(k.PReduceAmount, 0)) AS FDisAmount,
                    SUM(k.PRealAmount) AS FRealAmount
                FROM dbo.Pr_PosK AS k WHERE " + sWhere;
            DataTable dt = DataHelperLocal.GetDataTable(sSql);
            // An aggregate without GROUP BY always returns one row, even with no receipts; its
            // SUMs are then NULL.
            DataRow dr = dt.Rows[0];
            lblSaleCount.Text = CommFunc.ConvertDBNullToInt32(dr["FSaleCount"]).ToString();
            lblSaleAmount.Text = CommFunc.ConvertDBNullToDecimal(dr["FSaleAmount"]).ToString("0.00");
            lblBackCount.Text = CommFunc.ConvertDBNullToInt32(dr["FBackCount"]).ToString();
            lblBackAmount.Text = CommFunc.ConvertDBNullToDecimal(dr["FBackAmount"]).ToString("0.00");
            lblDisAmount.Text = CommFunc.ConvertDBNullToDecimal(dr["FDisAmount"]).ToString("0.00");
            lblRealAmount.Text = CommFunc.ConvertDBNullToDecimal(dr["FRealAmount"]).ToString("0.00");

            // Each receipt counts once per payment type, however many payment lines it has.
            sSql = @"SELECT b.mpayname, COUNT(DISTINCT a.MInterID) AS FCount, SUM(a.POS_PayJe) AS FAmount
                FROM dbo.Pr_PosPay AS a INNER JOIN dbo.Pr_PosK AS k ON a.MInterID = k.KInterID
                INNER JOIN dbo.PayTypeInfo AS b ON a.POS_PayID = b.mpayid
                WHERE " + sWhere + " GROUP BY b.mpayid, b.mpayname ORDER BY b.mpayid";
            gridPay.DataSource = DataHelperLocal.GetDataTable(sSql);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DoOK();
        }
    }
}
