using System;
using System.Threading.Tasks;
using POS;
using Xunit;

namespace POS.Tests
{
    // A fresh database from db/POS.sql, upgraded once by the program's own SysAutoUpdate as frmLogin does at login.
    public class UpgradedDb : IDisposable
    {
        public readonly LocalDb Db = new LocalDb();
        public readonly bool FirstRunEnded, SecondRunEnded;
        public readonly object VersionAfterFirstRun;

        public UpgradedDb()
        {
            // an upgrade script that fails shows a MessageBox, which would wait for a click: give each run a time limit
            FirstRunEnded = Task.Run(() => new SysAutoUpdate().DataBaseUpgrade()).Wait(TimeSpan.FromMinutes(2));
            VersionAfterFirstRun = DataHelperLocal.GetValue("select FLastID from AutoID where FName = 'PosDBVersion'");
            SecondRunEnded = FirstRunEnded && Task.Run(() => new SysAutoUpdate().DataBaseUpgrade()).Wait(TimeSpan.FromMinutes(2));
        }

        public void Dispose() { Db.Dispose(); }
    }

    [Collection("LocalDb")]
    public class UpgradeTests : IClassFixture<UpgradedDb>
    {
        readonly UpgradedDb upgraded;

        public UpgradeTests(UpgradedDb upgraded)
        {
            this.upgraded = upgraded;
            SysVar.sLocalCon = upgraded.Db.ConnectionString;
        }

        [Fact]
        public void DataBaseUpgradeRunsEveryScriptOnAFreshDatabaseAndAgainOnAnUpgradedOne()
        {
            Assert.True(upgraded.FirstRunEnded, "an upgrade script failed on the fresh database");
            Assert.Equal(20220305, upgraded.VersionAfterFirstRun);
            Assert.True(upgraded.SecondRunEnded, "an upgrade script failed on the upgraded database");
            Assert.Equal(20220305, DataHelperLocal.GetValue("select FLastID from AutoID where FName = 'PosDBVersion'"));
            // what the first script and the last one add
            Assert.Equal(1, DataHelperLocal.GetValue("select count(*) from syscolumns where id = object_id('Pr_LargessK') and name = 'FPackCode'"));
            Assert.Equal(1, DataHelperLocal.GetValue("select count(*) from sysobjects where name = 'pr_GetLargessPack' and xtype = 'P'"));
        }
    }
}
