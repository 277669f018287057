/*
 * Runs the head-office service for the tests. HeadOfficeFixture starts POSWebService on a free
 * port with a fresh temporary data folder and waits until it listens. It then probes the service
 * once through RmoWebService.GetRmoState, as login does, and on Dispose stops the process and
 * deletes the folder. Use points the static SysVar settings and Parameter_Pos at an upgraded local
 * database and at this head office, so each test starts as right after a login. HeadOfficeTests
 * then checks the probe, SQL round trips, and fetching a user known only to the head office.
 */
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
            // A new GUID in "N" form makes the folder unique to this fixture, so two running
            // services never share data files.
            dataDir = Path.Combine(Path.GetTempPath(), "headoffice-" + Guid.NewGuid().ToString("N"));
            // The arguments are the port and the data folder. The folder is quoted so a temp path
            // with spaces stays one argument.
            process = LocalDb.Start("POSWebService", LocalDb.FreePort() + " \"" + dataDir + "\"", false);
            Url = LocalDb.WaitListening(process);
            SysVar.bWebServiceFlag = true;
            SysVar.sWebServiceUrl = Url;
            // NetState is cleared before probing, so Probed records what this probe alone found.
            SysVar.NetState = false;
            Probed = RmoWebService.GetRmoState(true);
        }

        // 测试经 upgraded 的本机库连这个总部，如登录后：本机参数中的总部地址，已探测过
        public void Use(UpgradedDb upgraded)
        {
            SysVar.sLocalCon = upgraded.Db.ConnectionString;
            // The statement has no where clause, so it rewrites the address in every Parameter_Pos
            // row, as the login settings expect.
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set FWebServiceUrl = '" + Url + "'");
            SysVar.bWebServiceFlag = true;
            SysVar.sWebServiceUrl = Url;
            // NetState takes the start-up probe's result rather than true, so if the service never
            // answered, every test sees the network as down.
            SysVar.NetState = Probed;
        }

        public void Dispose()
        {
            // The process is killed only if still running, then awaited, so it has let go of its
            // files before the folder is deleted.
            if (!process.HasExited) process.Kill();
            process.WaitForExit();
            Directory.Delete(dataDir, true);
        }
    }

    /// <summary>
    /// xUnit gives every class in the "HeadOffice" collection one shared instance of each fixture
    /// and runs those classes one at a time. This is why the constructors must reset SysVar.
    /// </summary>
    [CollectionDefinition("HeadOffice")]
    public class HeadOfficeCollection : ICollectionFixture<HeadOfficeFixture>, ICollectionFixture<UpgradedDb> { }

    // 一个测试类自己的一份：登录时已升级的本机库与总部
    public class UpgradedDbAndHeadOffice : IDisposable
    {
        public readonly UpgradedDb Upgraded = new UpgradedDb();
        public readonly HeadOfficeFixture Office = new HeadOfficeFixture();

        public void Dispose()
        {
            // The head office is stopped before the upgraded database is disposed.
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
            office.Use(upgraded);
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
            // With the web service switched off, GetRmoState returns false even for the right
            // address and leaves NetState false. The next test's constructor calls Use, which
            // switches the service back on.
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
            // The user and its rights row exist only at the head office, both stamped FModifyTime
            // 1.
            Assert.Equal("", RmoWebService.SetPosExecuteSQL(
                "insert into handlers(haID, hazdm, hamc, password, ha_grID, sysmode, usesystem, uses_name, FModifyTime) values(12, '012', '李四', '', 12, 0, 1, '前台收银', 1) " +
                "insert into ha_RestrictPos(MPos_haID, FItemID, ModuleName, mDeleteARow, mMaxPr_Agio, FModifyTime) values(12, 12, '前台收银', 1, 90, 1)"));

            // 登录窗体先升级本机数据库（frmLogin_Load），CheckUserPassword 在本机没有该用户时向总部取
            Assert.True(new SysAutoUpdate().DataBaseUpgrade());
            // 如刚启动时，还没有探测过总部
            SysVar.NetState = false;
            string sql = "select * from handlers where hazdm = '012'";
            // The user is confirmed absent locally first, so the later local reads prove that
            // GetRmoUserData copied both the user and its ha_RestrictPos rights into the local
            // database, not just returned them.
            Assert.Equal(0, DataHelperLocal.GetDataTable(sql).Rows.Count);
            DataTable dt = new SysClass().GetRmoUserData(sql);
            Assert.Equal("李四", dt.Rows[0]["hamc"]);
            Assert.Equal("李四", DataHelperLocal.GetValue(sql.Replace("*", "hamc")));
            Assert.Equal(90m, Convert.ToDecimal(DataHelperLocal.GetValue("select mMaxPr_Agio from ha_RestrictPos where MPos_haID = 12")));
        }
    }
}
