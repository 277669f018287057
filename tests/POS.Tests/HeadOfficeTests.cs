using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using POS;
using Xunit;

namespace POS.Tests
{
    // 总部服务代替程序：在空闲端口和临时数据目录上启动一份，测试结束时结束它。
    // 在这里探测一次，同程序登录时一样。
    public class HeadOfficeFixture : IDisposable
    {
        public readonly string Url;
        public readonly bool Probed;
        readonly Process process;
        readonly string dataDir;

        public HeadOfficeFixture()
        {
            dataDir = Path.Combine(Path.GetTempPath(), "headoffice-" + Guid.NewGuid().ToString("N"));
            process = LocalDb.Start("POSWebService", LocalDb.FreePort() + " \"" + dataDir + "\"", false);
            Url = LocalDb.WaitListening(process);
            SysVar.bWebServiceFlag = true;
            SysVar.sWebServiceUrl = Url;
            SysVar.NetState = false;
            Probed = RmoWebService.GetRmoState(true);
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
            process.WaitForExit();
            Directory.Delete(dataDir, true);
        }
    }

    [CollectionDefinition("HeadOffice")]
    public class HeadOfficeCollection : ICollectionFixture<HeadOfficeFixture>, ICollectionFixture<UpgradedDb> { }

    // 一个测试类自己的一份：登录时已升级的本机库与总部
    public class UpgradedDbAndHeadOffice : IDisposable
    {
        public readonly UpgradedDb Upgraded = new UpgradedDb();
        public readonly HeadOfficeFixture Office = new HeadOfficeFixture();

        public void Dispose()
        {
            Office.Dispose();
            Upgraded.Dispose();
        }
    }

    // 经 RmoWebService（程序访问总部的唯一途径）访问总部
    [Collection("HeadOffice")]
    public class HeadOfficeTests
    {
        readonly HeadOfficeFixture office;

        public HeadOfficeTests(HeadOfficeFixture office, UpgradedDb upgraded)
        {
            this.office = office;
            SysVar.sLocalCon = upgraded.Db.ConnectionString;
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set FWebServiceUrl = '" + office.Url + "'");
            SysVar.bWebServiceFlag = true;
            SysVar.sWebServiceUrl = office.Url;
            SysVar.NetState = office.Probed;
        }

        [Fact]
        public void TheProbeAnswersWhetherTheHeadOfficeRuns()
        {
            Assert.True(office.Probed);

            // 没有总部在听的端口：探测失败，断网
            SysVar.sWebServiceUrl = "http://127.0.0.1:" + LocalDb.FreePort();
            SysVar.NetState = false;
            Assert.False(RmoWebService.GetRmoState(true));
            Assert.False(SysVar.NetState);
            Assert.Null(RmoWebService.GetPosDataTableBySql("select 1"));

            // 关掉联网（Ctrl+F6）时不探测
            SysVar.sWebServiceUrl = office.Url;
            SysVar.bWebServiceFlag = false;
            Assert.False(RmoWebService.GetRmoState(true));
            Assert.False(SysVar.NetState);
        }

        [Fact]
        public void SqlSentToTheHeadOfficeComesBack()
        {
            Assert.Equal("", RmoWebService.SetPosExecuteSQL(
                "insert into t_RemoteDispose(FItemID, FStockID, FSqlStr1, FResultStr) values(7, 3, 'update Parameter set FFlag = ''1''', '0')"));
            DataTable dt = RmoWebService.GetPosDataTableBySql("select FItemID, FSqlStr1 from t_RemoteDispose where FStockID = 3");
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal(7, dt.Rows[0]["FItemID"]);
            Assert.Equal("update Parameter set FFlag = '1'", dt.Rows[0]["FSqlStr1"]);

            // 出错时 SetPosExecuteSQL 返回服务器的错误信息，查询得不到表
            Assert.Contains("t_NoSuchTable", RmoWebService.SetPosExecuteSQL("delete t_NoSuchTable"));
            Assert.Null(RmoWebService.GetPosDataTableBySql("select * from t_NoSuchTable"));
        }

        [Fact]
        public void AUserOnlyTheHeadOfficeKnowsIsFetchedWithItsRights()
        {
            Assert.Equal("", RmoWebService.SetPosExecuteSQL(
                "insert into handlers(haID, hazdm, hamc, password, ha_grID, sysmode, usesystem, uses_name, FModifyTime) values(12, '012', '李四', '', 12, 0, 1, '前台收银', 1) " +
                "insert into ha_RestrictPos(MPos_haID, FItemID, ModuleName, mDeleteARow, mMaxPr_Agio, FModifyTime) values(12, 12, '前台收银', 1, 90, 1)"));

            // 登录窗体先升级本机数据库（frmLogin_Load），CheckUserPassword 在本机没有该用户时向总部取
            Assert.True(new SysAutoUpdate().DataBaseUpgrade());
            // 如刚启动时，还没有探测过总部
            SysVar.NetState = false;
            string sql = "select * from handlers where hazdm = '012'";
            Assert.Equal(0, DataHelperLocal.GetDataTable(sql).Rows.Count);
            DataTable dt = new SysClass().GetRmoUserData(sql);
            Assert.Equal("李四", dt.Rows[0]["hamc"]);
            Assert.Equal("李四", DataHelperLocal.GetValue(sql.Replace("*", "hamc")));
            Assert.Equal(90m, Convert.ToDecimal(DataHelperLocal.GetValue("select mMaxPr_Agio from ha_RestrictPos where MPos_haID = 12")));
        }

        static DataSet Deposit(int memberId, decimal amount, string billNo)
        {
            // 列与 SysMemberService.SetMemberSpareJe 所发相同
            DataTable dt = new DataTable();
            foreach (string c in new[] { "FUserID", "FClassID", "FStockID", "FMemberID", "FPaymentID", "FGoodsID", "FDataType", "FLinkType", "FPosClassID" })
                dt.Columns.Add(c, typeof(int));
            foreach (string c in new[] { "FAmount", "FRealAmount", "FQty", "FRealQty", "FBillAmount", "FIntegral" })
                dt.Columns.Add(c, typeof(decimal));
            foreach (string c in new[] { "FAmountStr", "FBillNo", "FIdentify" })
                dt.Columns.Add(c, typeof(string));
            dt.Rows.Add(1, 5, 1, memberId, 1, 0, 1, 3, 5, amount, amount, 0m, 0m, 0m, 0m, "", billNo, "");
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }

        static DataRow SetMemberDeposit(DataSet ds)
        {
            return RmoWebService.SetMemberDeposit(ds).Tables[0].Rows[0];
        }

        [Fact]
        public void MemberDepositAddsToTheBalanceOncePerBill()
        {
            Assert.Equal("", RmoWebService.SetPosExecuteSQL("insert into VIP_UserInfo(VIP_InterID, CardNo, UserName, mSpareJe) values(801, 'C801', '张三', 50)"));

            DataRow row = SetMemberDeposit(Deposit(801, 100m, "VIPDepositDH0001"));
            Assert.True(CommFunc.ConvertDBNullToInt32(row["KInterID"]) > 0);
            Assert.Equal(50m, CommFunc.ConvertDBNullToDecimal(row["FBeginBalance"]));
            Assert.Equal(150m, CommFunc.ConvertDBNullToDecimal(row["mSpareJe"]));

            // 同一单号重发（应答丢失后重试）不重复充值
            row = SetMemberDeposit(Deposit(801, 100m, "VIPDepositDH0001"));
            Assert.Equal(150m, CommFunc.ConvertDBNullToDecimal(row["mSpareJe"]));

            row = SetMemberDeposit(Deposit(802, 100m, "VIPDepositDH0002"));
            Assert.Equal(-1, CommFunc.ConvertDBNullToInt32(row["KInterID"]));
            Assert.Equal("会员不存在", row["FMessage"]);
        }

        [Fact]
        public void TheLeaseQueryFindsNoLease()
        {
            // 即使有未过期的终端记录，口令不是总部所发，src/frmLogin.cs 的租约查询也无行
            Assert.Equal("", RmoWebService.SetPosExecuteSQL(
                "insert into B_POSTerminal(FItemID, FClientID, FStockID, FEndTime, FUserPW) values(9, 9, 9, dateadd(day, 30, getdate()), 0x0200AABBCCDD)"));
            string sql = "Select FClientID,DATEDIFF(day,Getdate(),FEndTime) AS FDiffDate from B_POSTerminal " +
                        " where pwdcompare(CONVERT(varchar(10),DATEADD(DAY,FItemID,FEndTime),112), FUserPW)=1" +
                        " and (FClientID = {0} or FStockID = {1}) and FEndTime >= CONVERT(varchar(10),Getdate(),112) order by FEndTime desc";
            foreach (int id in new[] { 1, 9 })
                Assert.Equal(0, RmoWebService.GetPosDataTableBySql(string.Format(sql, id, id)).Rows.Count);
        }
    }
}
