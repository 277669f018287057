/*
 * Runs a hidden background cycle that starts on load and then repeats on a timer. Each run first
 * asks the online mall service for this store's pending orders and reports their count through
 * sNewBillCount. It then performs one exchange with head office: a connectivity check, then
 * uploads of bills, closed shifts and user logs, then downloads of promotions, users, rights and
 * members, then the remaining sync steps in fixed order. Rows get their upload flag only after the
 * service accepts them, so rows that were not sent are tried again on later runs.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 数据交换：隐藏窗体，按 Set.Ini [Remote] TimeSeq 的间隔与总部交换数据，并查询待处理的线上商城订单，以 sNewBillCount 送出订单数
    /// </summary>
    public partial class frmDataExchange : BaseLib.BaseForm
    {
        public delegate void A_SendNewBill(string msg);
        /// <summary>
        /// Receives the pending-order count as text; it is not raised when the query returns null.
        /// </summary>
        public event A_SendNewBill sNewBillCount;

        public frmDataExchange()
        {
            InitializeComponent();
            // API.dTime is read as seconds with a floor of 60. For example, 30 gives 60000 ms and
            // 300 gives 300000 ms.
            tmrExchange.Interval = Math.Max(API.dTime, 60) * 1000;
        }

        private void frmDataExchange_Load(object sender, EventArgs e)
        {
            // Both calls run once at load, before the timer starts, so the first results do not
            // wait a full interval.
            A_GetNewBill();
            A_DataExchange();
            tmrExchange.Enabled = true;
        }

        private void tmrExchange_Tick(object sender, EventArgs e)
        {
            A_GetNewBill();
            A_DataExchange();
        }

        /// <summary>
        /// 查询本店近 7 天待处理（待发货、退货申请、取消申请）的线上订单
        /// </summary>
        public void A_GetNewBill()
        {
            string xRet = @"Select '{0}' as FIdentify,{1} as FPageSize,{2} as FPageIndex ,'{3}' as FDate1, '{4}' as FDate2,{5} as FStockID,'' as FConsignee,'' as FBillNo,0 as FStateType,0 as FDataType,0 as KInterID";
            // The one-row select only carries the request parameters: page size 500, page 0, and a
            // date range from six days ago through today, which is seven calendar days.
            xRet = string.Format(xRet, SysVar.sFIdentify, 500, 0, DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd"), DateTime.Now.ToString("yyyy-MM-dd"), SysVar.iStockID);
            DataTable dt = RmoWebService.GetMallBillList(DataHelperLocal.GetDataSet(xRet));
            if (dt == null) return;
            if (sNewBillCount != null) sNewBillCount(dt.Rows.Count.ToString());
        }

        /// <summary>
        /// 与总部交换一次：上传单据，下载促销与操作员、权限、会员资料，执行远程语句，上传会员消费核销，总部同步交班
        /// </summary>
        public static void A_DataExchange()
        {
            // When the remote check fails, the whole exchange is skipped, downloads included,
            // until the next tick.
            if (!RmoWebService.GetRmoState(true)) return;
            A_SetUpData();
            SysDownRmoData.A_DownSalesPro(false);
            A_DownBaseData(5, "handlers");
            A_DownBaseData(6, "ha_RestrictPos");
            A_DownBaseData(10, "VIP_UserInfo");
            SysClass.AutoExecSQL();
            new SysMemberService().A_SetMemberConsumeUn();
            SysFunction.AutoOffWorkFlag();
        }

        /// <summary>
        /// 上传未上传的零售单（连同明细、付款）、已交班的班次和操作日志，总部收下的才记为已上传
        /// </summary>
        public static void A_SetUpData()
        {
            try
            {
                //零售单：逐单上传，或按参数每批上传若干单
                int iQty = SysVar.mUpdataType == 1 ? Math.Max(SysVar.mUpdataQty, 1) : 1;
                DataTable dt;
                // Each pass takes the oldest bills that are still unflagged, so the loop ends when
                // none are left.
                while ((dt = DataHelperLocal.GetDataTable("Select Top " + iQty + " KInterID From Pr_PosK Where K_UpBz = 0 Order By KInterID")).Rows.Count > 0)
                {
                    string sIDs = A_GetIDs(dt, "KInterID");
                    DataSet ds = DataHelperLocal.GetDataSet(string.Format(@"Select * From Pr_PosK Where KInterID In ({0})
                        Select * From Pr_PosMx Where MInterID In ({0}) Select * From Pr_PosPay Where MInterID In ({0})", sIDs));
                    ds.Tables[0].TableName = "Pr_PosK";
                    ds.Tables[1].TableName = "Pr_PosMx";
                    ds.Tables[2].TableName = "Pr_PosPay";
                    // The loop stops on a rejected upload or a failed flag update; without this it
                    // would keep resending the same bills.
                    if (RmoWebService.SetPOSBillData(ds) <= 0 || DataHelperLocal.ExecuteSQL("Update Pr_PosK Set K_UpBz = 1 Where KInterID In (" + sIDs + ")") != "") break;
                }
                //已交班的班次：逐个上传，总部答以它的班次内码
                foreach (DataRow dr in DataHelperLocal.GetDataTable("Select KInterID From Pr_PosClass Where FOffWorkFlag = 1 And IsNull(K_UpBz, 0) = 0").Rows)
                {
                    DataSet ds = DataHelperLocal.GetDataSet("Select * From Pr_PosClass Where KInterID = " + dr["KInterID"]);
                    ds.Tables[0].TableName = "Pr_PosClass";
                    int iHeaQID = RmoWebService.SetPOSClassData(ds);
                    // The first rejected shift stops the loop, and the shifts after it wait for a
                    // later run.
                    if (iHeaQID <= 0) break;
                    // The head-office shift ID returned by the service is stored with the flag.
                    DataHelperLocal.ExecuteSQL(string.Format("Update Pr_PosClass Set K_UpBz = 1, FHeaQ_InterID = {0} Where KInterID = {1}", iHeaQID, dr["KInterID"]));
                }
                //操作日志
                DataSet dsLog = DataHelperLocal.GetDataSet("Select * From t_UserLog Where IsNull(FUploadFlag, 0) = 0");
                dsLog.Tables[0].TableName = "t_UserLog";
                // Only the FItemIDs that were read get flagged, so log rows written after the
                // select keep flag 0 and go out next time.
                if (dsLog.Tables[0].Rows.Count > 0 && RmoWebService.SetPosUserLog(dsLog) > 0)
                    DataHelperLocal.ExecuteSQL("Update t_UserLog Set FUploadFlag = 1 Where FItemID In (" + A_GetIDs(dsLog.Tables[0], "FItemID") + ")");
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining uploads; the downloads in A_DataExchange still
                // run afterwards.
                SysClass.HandlerErr("上传数据错误:" + ex.Message);
            }
        }

        private static string A_GetIDs(DataTable dt, string sField)
        {
            // Joins the field values with commas for an IN list. For example, rows 3 and 7 give
            // "3,7". Both callers pass only non-empty tables.
            return string.Join(",", dt.Rows.Cast<DataRow>().Select(dr => dr[sField].ToString()));
        }

        /// <summary>
        /// 下载一项基础资料：按本机记下的进度逐页取总部新改的资料并保存，最后一页保存后记下新的进度
        /// </summary>
        private static void A_DownBaseData(int iItemID, string sTableName)
        {
            int iRows = 0;
            for (int iPage = 0; ; iPage++)
            {
                DataSet ds = SysDownRmoData.GetPosBaseDataDs(iItemID, iPage, sTableName);
                if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return;
                DataTable dt = ds.Tables[0];
                iRows += dt.Rows.Count;
                // FRowCount on a page's first row is the total that will arrive, and iRows counts
                // rows across pages. For example, a total of 250 sent as pages of 100 becomes last
                // on page 2, when iRows reaches 300.
                bool bLast = iRows >= CommFunc.ConvertDBNullToInt32(dt.Rows[0]["FRowCount"]);
                // Item 5 is saved as users, item 6 as user rights, and any other item through the
                // member-page saver, which receives the whole DataSet.
                bool bOk = iItemID == 5 ? SysDownRmoData.A_SetPosBase_User(dt, iItemID, bLast)
                    : iItemID == 6 ? SysDownRmoData.A_SetPosBase_UserRight(dt, iItemID, bLast)
                    : SysDownRmoData.A_SetPosBase_MemberPage(ds, iItemID, bLast);
                // A failed save ends the download with bLast never passed as true. An empty or
                // null page also returns early, at the check before it.
                if (!bOk || bLast) return;
            }
        }
    }
}
