/*
 * Builds a second fresh database and runs the program's upgrade on it twice, then checks the
 * version and the objects the scripts create. The same upgraded database is used to run three
 * stored procedures on seeded rows: the shift summary, pack splitting and fixed-amount gifts. Each
 * test seeds its own keys and deletes them first, so the order of tests does not matter. Results
 * are checked against hand-computed totals.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using POS;
using Xunit;

namespace POS.Tests
{
    // A fresh database from db/POS.sql, upgraded once by the program's own SysAutoUpdate as frmLogin does at login.
    public class UpgradedDb : IDisposable
    {
        /// <summary>
        /// A separate LocalDb with its own server and data directory. Its constructor points
        /// SysVar.sLocalCon at it, so the upgrade below runs there and not on the shared collection
        /// database.
        /// </summary>
        public readonly LocalDb Db = new LocalDb();
        public readonly bool FirstRunEnded, SecondRunEnded;
        public readonly object VersionAfterFirstRun;

        public UpgradedDb()
        {
            // an upgrade script that fails shows a MessageBox, which would wait for a click: give each run a time limit
            FirstRunEnded = Task.Run(() => new SysAutoUpdate().DataBaseUpgrade()).Wait(TimeSpan.FromMinutes(2));
            // Read between the two runs so the test can compare the version after each run.
            VersionAfterFirstRun = DataHelperLocal.GetValue("select FLastID from AutoID where FName = 'PosDBVersion'");
            // The second run is skipped when the first did not finish, and its flag is then false.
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
            // The shared collection fixture and SaleTests point the connection at the other
            // database, so each test switches it back here.
            SysVar.sLocalCon = upgraded.Db.ConnectionString;
        }

        [Fact]
        public void DataBaseUpgradeRunsEveryScriptOnAFreshDatabaseAndAgainOnAnUpgradedOne()
        {
            Assert.True(upgraded.FirstRunEnded, "an upgrade script failed on the fresh database");
            // The second run leaves the version where the first put it.
            Assert.Equal(20220305, upgraded.VersionAfterFirstRun);
            Assert.True(upgraded.SecondRunEnded, "an upgrade script failed on the upgraded database");
            Assert.Equal(20220305, DataHelperLocal.GetValue("select FLastID from AutoID where FName = 'PosDBVersion'"));
            // what the first script and the last one add
            Assert.Equal(1, DataHelperLocal.GetValue("select count(*) from syscolumns where id = object_id('Pr_LargessK') and name = 'FPackCode'"));
            Assert.Equal(1, DataHelperLocal.GetValue("select count(*) from sysobjects where name = 'pr_GetLargessPack' and xtype = 'P'"));
        }

        [Fact]
        public void ClassDataSumsTheShiftsBillsAndPayments()
        {
            // Shift 501 has opening cash 100 and three bills: 30 paid in cash, 20 paid with pay
            // kind 5, and a return of -10 in cash.
            DataHelperLocal.ExecuteSQL(@"delete from Pr_PosClass where KInterID = 501
                delete from Pr_PosK where mClassID = 501
                delete from Pr_PosPay where MInterID in (5011, 5012, 5013)
                insert into Pr_PosClass(KInterID, ClassBillNo, BeginTime, FBoxBeginAmount) values (501, 'BC501', '2026-01-05 08:00', 100)
                insert into Pr_PosK(KInterID, PBillNo, PPOSTime, PAmount, PRealAmount, PDisAmount, PReduceAmount, mClassID)
                    values (5011, 'P5011', '2026-01-05 09:00', 32, 30, 2, 0, 501)
                insert into Pr_PosK(KInterID, PBillNo, PPOSTime, PAmount, PRealAmount, PDisAmount, PReduceAmount, mClassID)
                    values (5012, 'P5012', '2026-01-05 10:30', 20, 20, 0, 0.5, 501)
                insert into Pr_PosK(KInterID, PBillNo, PPOSTime, PAmount, PRealAmount, PDisAmount, PReduceAmount, mClassID)
                    values (5013, 'P5013', '2026-01-05 11:15', -10, -10, 0, 0, 501)
                insert into Pr_PosPay(MInterID, POS_PayID, POS_PayJe) values (5011, 1, 30)
                insert into Pr_PosPay(MInterID, POS_PayID, POS_PayJe) values (5012, 5, 20)
                insert into Pr_PosPay(MInterID, POS_PayID, POS_PayJe) values (5013, 1, -10)");

            // as frmPrintClassBill asks for it
            DataTable dt = DataHelperLocal.GetDataTable("EXEC pr_GetClassData " + 501);

            // Two pay kinds were used, so two rows come back. The shift totals repeat on every
            // row.
            Assert.Equal(2, dt.Rows.Count);                       // one row per kind of payment taken
            DataRow cash = dt.Select("mpayid = 1")[0], wechat = dt.Select("mpayid = 5")[0];
            Assert.Equal("BC501", cash["FClassBillNo"]);
            // The counts come back as smallint. One bill has a negative amount and is counted as a
            // return.
            Assert.Equal((short)3, cash["FBillCount"]);
            Assert.Equal((short)1, cash["FBillCountRt"]);
            // 30 + 20 − 10 = 40. The reduce total 2.5 adds the discount 2 and the reduction 0.5.
            Assert.Equal(40m, cash["FRealAmountTotal"]);
            Assert.Equal(2.5m, cash["FReduceAmountTotal"]);
            Assert.Equal(-10m, cash["FReturnDataTotal"]);
            // Opening cash plus real sales: 100 + 40 = 140. FDate_End is the time of the latest
            // bill.
            Assert.Equal(140m, cash["FAllAmount"]);
            Assert.Equal(new DateTime(2026, 1, 5, 11, 15, 0), cash["FDate_End"]);
            // Cash nets 30 − 10 = 20. Pay kind 5 took 20.
            Assert.Equal(20m, cash["mPayAmount"]);
            Assert.Equal(20m, wechat["mPayAmount"]);
            Assert.Equal(20m, cash["FRealAmount_Pay1"]);            // cash comes first by mpayindex
        }

        [Fact]
        public void LargessPackSplitsTheSoldRowsIntoWholePacksAndTheRest()
        {
            // a pack (promotion 93): one A and one B for 8 + 2; sold: two A at 10 and one B at 3, in batch 7
            DataHelperLocal.ExecuteSQL(@"delete from Pr_LargessK where KInterID = 701
                delete from Pr_LargessMx where MInterID = 701
                delete from t_FL_LargessSome
                insert into Pr_LargessK(KInterID, PLtype, FSaleType, BeginJe, PLstID, PLKshbz, PLstate, BeginDate, EndDate)
                    values (701, 93, 0, 2, 1, 1, 1, getdate() - 1, getdate() + 1)
                insert into Pr_LargessMx(MEntryID, MInterID, MFitemID, PLMxprsl, PLMxprdj, mFTmp_mFInterID, mFTmp_mFQty, mFTmp_mFEntryNo)
                    values (7011, 701, 71, 1, 8, 7, 2, 1)
                insert into Pr_LargessMx(MEntryID, MInterID, MFitemID, PLMxprsl, PLMxprdj, mFTmp_mFInterID, mFTmp_mFQty, mFTmp_mFEntryNo)
                    values (7012, 701, 72, 1, 2, 7, 1, 2)
                insert into t_FL_LargessSome(mEntryNO, mFItemID, mFQty, mFPrice, mFActualPrice, mFLgFlag, mFInterID, FLgBillID, bSourceEntryID)
                    values (1, 71, 2, 10, 10, 0, 7, 0, 1)
                insert into t_FL_LargessSome(mEntryNO, mFItemID, mFQty, mFPrice, mFActualPrice, mFLgFlag, mFInterID, FLgBillID, bSourceEntryID)
                    values (2, 72, 1, 3, 3, 0, 7, 0, 2)");

            // as SysLargessMade.SetLargessPack asks for it
            DataTable dt = DataHelperLocal.GetDataTable(string.Format("Exec pr_GetLargessPack {0}", 7));

            // Two A were sold but a pack takes one A with one B. Rows 1 and 2 become the pack, and
            // the leftover A is split off into a new row.
            Assert.Equal(3, dt.Rows.Count);
            // the A that is not in a pack, as a new row split from row 1
            Assert.Equal(new object[] { 3, 71, 1m, 0, 10m, 1, 0 }, Row(dt.Rows[0]));
            // the pack: A at 8, B at 2
            Assert.Equal(new object[] { 1, 71, 1m, 1, 8m, 1, 701 }, Row(dt.Rows[1]));
            // Both pack rows carry flag 1, the pack prices 8 and 2, and bill 701.
            Assert.Equal(new object[] { 2, 72, 1m, 1, 2m, 2, 701 }, Row(dt.Rows[2]));
        }

        [Fact]
        public void FixedAmountGiftCountsTheBrandsSalesPerWholeThreshold()
        {
            // a gift per 50 spent on brand 9 (PLKPrsl = 2), as pr_GetLargessSome2 does once the upgrade scripts have altered it
            object stock = DataHelperLocal.GetValue("select DefaultStBm from Parameter_Pos");
            DataHelperLocal.ExecuteSQL(string.Format(@"delete from Pr_LargessK where KInterID = 801
                delete from Pr_LargessMx where MInterID = 801
                delete from t_FL_LargessMade
                insert into Pr_LargessK(KInterID, PLtype, PLKPrsl, KFitemID, BeginJe, EndJe, FSaleType, PLKprdj, PLstID, PLKshbz, PLstate, BeginDate, EndDate)
                    values (801, 1, 2, 9, 50, 1000, 0, 1, {0}, 1, 1, getdate() - 1, getdate() + 1)
                insert into Pr_LargessMx(MEntryID, MInterID, MFitemID, PLMxprsl, PLMxprdj) values (8011, 801, 88, 1, 0)
                insert into t_FL_LargessMade(mFItemID, mFQty, mFPrice, mFActualPrice, mFAmount, mFActualAmount, mFDataType, mPrB_ID)
                    values (81, 2, 60, 60, 120, 120, 0, 9)", stock));

            // as SysLargessMade.SetLargessMade asks for it
            DataHelperLocal.ExecuteSQL(string.Format("Exec pr_GetLargessSome2 0,{0}", stock));

            // The procedure writes its result to t_FL_LargessSets and does not return a table.
            DataTable dt = DataHelperLocal.GetDataTable("select mFItemID, mFParentID, mFQty, mFSetName from t_FL_LargessSets");
            Assert.Equal(1, dt.Rows.Count);
            // 120 was spent on brand 9, which holds two whole 50s. The single row gives gift 88
            // quantity 2 under parent 9.
            Assert.Equal(new object[] { 88, 9, 2m, "定额赠送促销" }, dt.Rows[0].ItemArray);
        }

        static object[] Row(DataRow r)
        {
            // Fixed column order, so each expected array above reads as entry, item, quantity,
            // flag, pack price, source entry, pack bill.
            return new[] { r["mEntryNO"], r["mFItemID"], r["mFQty"], r["mFLgFlag"], r["mFLgPrice"], r["bSourceEntryID"], r["FLgBillID"] };
        }
    }
}
