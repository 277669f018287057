/*
 * Tests the exchange between the till and the head office that frmDataExchange performs. Each test
 * seeds the upgraded local database, the head-office process, or both. It then runs one exchange
 * as the main window does, by showing and hiding the form. Finally it reads both sides to check
 * what moved and which local rows were flagged as sent. The constructor binds the shared
 * "HeadOffice" fixtures through Use and resets the static SysVar user, store and terminal to 1,
 * because the exchange queries filter on them.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using POS;
using Xunit;

namespace POS.Tests
{
    // 与总部的数据交换（frmDataExchange）：销售窗口打开时启动，隐藏窗体载入时及按时交换
    [Collection("HeadOffice")]
    public class ExchangeTests
    {
        readonly HeadOfficeFixture office;

        public ExchangeTests(HeadOfficeFixture office, UpgradedDb upgraded)
        {
            this.office = office;
            office.Use(upgraded);
            SysVar.iUserID = 1;
            SysVar.iStockID = 1;
            SysVar.iClientPosID = 1;
            SysVar.sFIdentify = "";
            SysVar.mVIP_LinkType = 0;
            SysVar.mUpdataType = 0;
        }

        static void Local(string sql) { Assert.Equal("", DataHelperLocal.ExecuteSQL(sql)); }
        static void Office(string sql) { Assert.Equal("", RmoWebService.SetPosExecuteSQL(sql)); }
        /// <summary>
        /// Rows[0] throws when nothing matches. A failed head-office query returns null instead of
        /// a table, as HeadOfficeTests asserts, so that also fails the test here.
        /// </summary>
        static object OfficeValue(string sql) { return RmoWebService.GetPosDataTableBySql(sql).Rows[0][0]; }
        static int LocalInt(string sql) { return CommFunc.ConvertDBNullToInt32(DataHelperLocal.GetValue(sql)); }

        // 如 frmMainWin.A_SetDataEx：显示后隐藏，载入时交换一次
        static void Exchange()
        {
            // Show raises Load, where the exchange runs once. Dispose follows at once so no hidden
            // form stays open into the next test.
            frmDataExchange f = new frmDataExchange();
            f.Show();
            f.Hide();
            f.Dispose();
        }

        [Fact]
        public void SoldBillsClosedShiftsAndTheUserLogGoUpAndAreMarkedSent()
        {
            // 现金单（收 10 找 3）、已交班与未交班的班次、删行的日志，如程序所存
            Local(@"insert into Pr_PosK(KInterID, PBillNo, PPOSDate, PAmount, PRealAmount, PPayAmount, PChangeAmount, mczyID, mposID, mClassID, K_UpBz)
                    values (49101, 'P49101', getdate(), 7, 7, 10, 3, 1, 1, 49100, 0)
                insert into Pr_PosMx(MInterID, mEntryNO, mFItemID, mFQty, mFPrice, mFActualAmount) values (49101, 1, 8101, 2, 3.5, 7)
                insert into Pr_PosPay(MInterID, POS_PayID, FPayIndex, POS_PayJe, FGiveBackAMT, FGiveBackFlag) values (49101, 1, 0, 7, 3, 1)
                insert into Pr_PosClass(KInterID, ClassBillNo, FStockID, FOffWorkFlag, K_UpBz, FBillCount) values (49100, 'BC49100', 1, 1, 0, 1)
                insert into Pr_PosClass(KInterID, ClassBillNo, FStockID, FOffWorkFlag, K_UpBz) values (49102, 'BC49102', 1, 0, 0)
                insert into t_UserLog(FUserID, FDate, FKey, FContent, FUploadFlag, FBatchID) values (1, getdate(), 'mDeleteARow', '删除行=>P49101', 0, 0)");

            Exchange();

            Assert.Equal("P49101", OfficeValue("select PBillNo from Pr_PosK where KInterID = 49101"));
            Assert.Equal(2m, Convert.ToDecimal(OfficeValue("select mFQty from Pr_PosMx where MInterID = 49101")));
            Assert.Equal(3m, Convert.ToDecimal(OfficeValue("select FGiveBackAMT from Pr_PosPay where MInterID = 49101")));
            // Once the bill, its line and its payment are at the head office, the local K_UpBz
            // flag turns to 1, so the next exchange skips the bill.
            Assert.Equal(1, LocalInt("select K_UpBz from Pr_PosK where KInterID = 49101"));
            // 交了班的才上传，总部的班次内码记在本机
            Assert.Equal("BC49100", OfficeValue("select ClassBillNo from Pr_PosClass where KInterID = 49100"));
            Assert.Equal(49100, LocalInt("select FHeaQ_InterID from Pr_PosClass where KInterID = 49100 and K_UpBz = 1"));
            Assert.Equal(0, Convert.ToInt32(OfficeValue("select count(*) from Pr_PosClass where KInterID = 49102")));
            // The open shift 49102 is neither uploaded nor flagged, so it goes up after it is
            // closed.
            Assert.Equal(0, LocalInt("select K_UpBz from Pr_PosClass where KInterID = 49102"));
            Assert.Equal("删除行=>P49101", OfficeValue("select FContent from t_UserLog where FKey = 'mDeleteARow'"));
            // The count covers every local log row, not only the seeded one: after a successful
            // exchange no log row may be left unsent.
            Assert.Equal(0, LocalInt("select count(*) from t_UserLog where FUploadFlag = 0"));
        }

        [Fact]
        public void PromotionsUsersAndMembersAddedAtTheHeadOfficeComeDown()
        {
            // Every row is stamped FModifyTime 9000492 at the head office, and the promotion runs
            // from yesterday to tomorrow. The exchange must copy each of them into the matching
            // local table.
            Office(@"insert into SalesPromotion(MEntryID, MInterID, mStID, mTime_Begin, mTime_End, MFitemID, mState, mSp_Price)
                    values (49201, 4920, 0, getdate() - 1, getdate() + 1, 8101, 1, 4)
                insert into handlers(haID, hazdm, hamc, password, ha_grID, sysmode, usesystem, uses_name, FModifyTime) values (492, '492', '王五', '', 492, 0, 1, '前台收银', 9000492)
                insert into ha_RestrictPos(MPos_haID, FItemID, ModuleName, mMaxPr_Agio, FModifyTime) values (492, 492, '前台收银', 80, 9000492)
                insert into VIP_UserInfo(VIP_InterID, CardNo, UserName, mSpareJe, FModifyTime) values (4920, 'C4920', '赵六', 30, 9000492)");

            Exchange();

            Assert.Equal(4m, Convert.ToDecimal(DataHelperLocal.GetValue("select mSp_Price from SalesPromotion where MEntryID = 49201")));
            Assert.Equal("王五", DataHelperLocal.GetValue("select hamc from handlers where haID = 492"));
            Assert.Equal(80m, Convert.ToDecimal(DataHelperLocal.GetValue("select mMaxPr_Agio from ha_RestrictPos where MPos_haID = 492")));
            Assert.Equal("赵六", DataHelperLocal.GetValue("select UserName from VIP_UserInfo where CardNo = 'C4920'"));
            // 下载后记下进度：下次只取更新的
            Assert.Equal(9000492, LocalInt("select FModifyTime from B_UpdateTimeEx where FItemID = 10"));
        }

        [Fact]
        public void RemoteCommandsAreCarriedOutAndTheirResultsGoBack()
        {
            // Both commands are for store 1, the store set in the constructor. One is a valid
            // local insert and the other names a missing table.
            Office(@"insert into t_RemoteDispose(FItemID, FStockID, FSqlStr1, FResultStr) values (49301, 1, 'insert into t_UserRights(FUploadFlag) values (493)', null)
                insert into t_RemoteDispose(FItemID, FStockID, FSqlStr1, FResultStr) values (49302, 1, 'delete t_NoSuchTable', null)");

            Exchange();

            Assert.Equal(1, LocalInt("select count(*) from t_UserRights where FUploadFlag = 493"));
            // A command that succeeds gets FResultStr "0". A command that fails gets the local
            // server's error text, which names the missing table.
            Assert.Equal("0", OfficeValue("select FResultStr from t_RemoteDispose where FItemID = 49301"));
            Assert.Contains("t_NoSuchTable", OfficeValue("select FResultStr from t_RemoteDispose where FItemID = 49302").ToString());
        }

        [Fact]
        public void WithoutTheHeadOfficeNothingIsMarkedSentAndNoBoxIsShown()
        {
            // An unsent bill, its closed shift and an unsent log row are seeded. These are what a
            // successful exchange would flag as sent.
            Local(@"insert into Pr_PosK(KInterID, PBillNo, PPOSDate, PRealAmount, mClassID, K_UpBz) values (49401, 'P49401', getdate(), 5, 49400, 0)
                insert into Pr_PosClass(KInterID, ClassBillNo, FStockID, FOffWorkFlag, K_UpBz) values (49400, 'BC49400', 1, 1, 0)
                insert into t_UserLog(FUserID, FDate, FKey, FContent, FUploadFlag, FBatchID) values (1, getdate(), 'mCancelOrder', '整单取消=>', 0, 0)");
            // 登录时联网，之后总部停了
            SysVar.sWebServiceUrl = "http://127.0.0.1:" + LocalDb.FreePort();
            // NetState stays true while the address points at a free port with nothing listening.
            // This is the case where the network was up at login and the head office stopped
            // later.
            SysVar.NetState = true;
            try
            {
                // 按时交换时弹出的提示框会等着点击：交换要自己结束
                Assert.True(Task.Run(() => frmDataExchange.A_DataExchange()).Wait(TimeSpan.FromMinutes(1)), "the exchange blocked (a message box?)");
            }
            finally { SysVar.sWebServiceUrl = office.Url; }

            // A failed upload must leave every sent flag at 0, so that the bill, the shift and the
            // log row go up on a later exchange.
            Assert.Equal(0, LocalInt("select K_UpBz from Pr_PosK where KInterID = 49401"));
            Assert.Equal(0, LocalInt("select K_UpBz from Pr_PosClass where KInterID = 49400"));
            Assert.Equal(0, LocalInt("select FUploadFlag from t_UserLog where FKey = 'mCancelOrder'"));
        }
    }
}
