/*
 * Runs the program's own SysAutoUpdate.DataBaseUpgrade against a database freshly built from
 * db/POS.sql. The tests check the PosDBVersion stored in AutoID and objects that the scripts add.
 * UpgradedDb upgrades its own LocalDb twice in its constructor, each time with a two-minute limit.
 * It records whether each run ended and the version after the first run, and starts the second run
 * only if the first ended. A second test rolls the version back and removes a procedure so that
 * the upgrade fails. It then expects the version to stay put until the procedure is restored and
 * the next upgrade finishes.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using POS;
using Xunit;

namespace POS.Tests
{
    // 由 db/POS.sql 新建的库，如登录窗体 frmLogin 登录时那样，经程序自己的 SysAutoUpdate 升级。
    public class UpgradedDb : IDisposable
    {
        /// <summary>
        /// Its own database, so the upgrade does not change the one used by the sales tests.
        /// </summary>
        public readonly LocalDb Db = new LocalDb();
        public readonly bool FirstRunEnded, SecondRunEnded;
        public readonly object VersionAfterFirstRun;

        public UpgradedDb()
        {
            // 升级脚本出错时弹出消息框，会一直等着点击：每次升级都限定时间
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
            // Other test classes point SysVar.sLocalCon at the shared database, so it is set again
            // here before each test.
            SysVar.sLocalCon = upgraded.Db.ConnectionString;
        }

        [Fact]
        public void DataBaseUpgradeRunsEveryScriptOnAFreshDatabaseAndAgainOnAnUpgradedOne()
        {
            Assert.True(upgraded.FirstRunEnded, "an upgrade script failed on the fresh database");
            Assert.Equal(20220305, upgraded.VersionAfterFirstRun);
            // The second run over an already upgraded database must also finish and leave the
            // version unchanged.
            Assert.True(upgraded.SecondRunEnded, "an upgrade script failed on the upgraded database");
            Assert.Equal(20220305, DataHelperLocal.GetValue("select FLastID from AutoID where FName = 'PosDBVersion'"));
            // 第一个和最后一个脚本所加的
            Assert.Equal(1, DataHelperLocal.GetValue("select count(*) from syscolumns where id = object_id('Pr_LargessK') and name = 'FPackCode'"));
            Assert.Equal(1, DataHelperLocal.GetValue("select count(*) from sysobjects where name = 'pr_GetLargessPack' and xtype = 'P'"));
        }

        // 一个脚本出错：其后的脚本不再执行，版本停在出错之前，下次登录时重做
        [Fact]
        public void AFailedScriptStopsTheUpgradeUntilTheNextLogin()
        {
            // Rolls the version back and drops pr_GetClassData, so the scripts after that version
            // run again and one of them fails.
            Assert.Equal("", DataHelperLocal.ExecuteSQL("drop procedure pr_GetClassData update AutoID set FLastID = 20210908 where FName = 'PosDBVersion'"));
            bool bResult = true;
            // WinForms timers tick only on a thread with a message loop. This STA thread gets one
            // from the error box, and each tick closes every open form.
            Thread t = new Thread(() =>
            {
                // 关掉"数据升级出错"的消息框
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 };
                timer.Tick += (s, e) => { foreach (Form w in Application.OpenForms.Cast<Form>().ToList()) w.Close(); };
                timer.Start();
                bResult = new SysAutoUpdate().DataBaseUpgrade();
                timer.Dispose();
            });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
            Assert.True(t.Join(TimeSpan.FromMinutes(2)));
            Assert.False(bResult);
            // The version stays where the failed run began.
            Assert.Equal(20210908, DataHelperLocal.GetValue("select FLastID from AutoID where FName = 'PosDBVersion'"));

            // Restores the procedure with a minimal body, after which the repeated upgrade
            // succeeds and reaches the final version.
            Assert.Equal("", DataHelperLocal.ExecuteSQL("create procedure pr_GetClassData @mClassID Integer as begin select 1 as FID end"));
            Assert.True(new SysAutoUpdate().DataBaseUpgrade());
            Assert.Equal(20220305, DataHelperLocal.GetValue("select FLastID from AutoID where FName = 'PosDBVersion'"));
        }
    }
}
