/*
 * A hidden form (1×1, fully transparent, placed off-screen) that polls headquarters for pending
 * mall orders. It queries once on Load and then on every timer tick. Each query's row count is
 * raised through sNewBillCount as a string.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 数据交换：隐藏窗体，按 Set.Ini [Remote] TimeSeq 的间隔向总部查询待处理的线上商城订单，以 sNewBillCount 送出订单数
    /// </summary>
    public partial class frmDataExchange : BaseLib.BaseForm
    {
        public delegate void A_SendNewBill(string msg);
        public event A_SendNewBill sNewBillCount;

        public frmDataExchange()
        {
            InitializeComponent();
            // The interval is read from API.dTime once, at construction, with a floor of 60
            // seconds: 300 gives 300000 ms, and 30 gives 60000 ms.
            tmrExchange.Interval = Math.Max(API.dTime, 60) * 1000;
        }

        private void frmDataExchange_Load(object sender, EventArgs e)
        {
            A_GetNewBill();
            tmrExchange.Enabled = true;
        }

        private void tmrExchange_Tick(object sender, EventArgs e)
        {
            A_GetNewBill();
        }

        /// <summary>
        /// 查询本店近 7 天待处理（待发货、退货申请、取消申请）的线上订单
        /// </summary>
        public void A_GetNewBill()
        {
            // The statement has no FROM clause. The local database only returns a one-row table of
            // these literal parameters, which GetMallBillList sends on.
            string xRet = @"Select '{0}' as FIdentify,{1} as FPageSize,{2} as FPageIndex ,'{3}' as FDate1, '{4}' as FDate2,{5} as FStockID,'' as FConsignee,'' as FBillNo,0 as FStateType,0 as FDataType,0 as KInterID";
            // The date range runs from six days back through today, which covers seven calendar
            // dates. The page size is 500 and the page index is 0.
            xRet = string.Format(xRet, SysVar.sFIdentify, 500, 0, DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd"), DateTime.Now.ToString("yyyy-MM-dd"), SysVar.iStockID);
            DataTable dt = RmoWebService.GetMallBillList(DataHelperLocal.GetDataSet(xRet));
            // A null result raises nothing, so subscribers keep their previous count. A result
            // with zero rows still raises "0".
            if (dt == null) return;
            if (sNewBillCount != null) sNewBillCount(dt.Rows.Count.ToString());
        }
    }
}
