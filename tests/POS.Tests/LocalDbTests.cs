/*
 * Checks DataHelperLocal on the database of the shared "LocalDb" fixture. The tests cover the
 * message returned by ExecuteSQL, paging built by SysFunction.GetPageSQL, and transactions whose
 * commands carry conditions. They also cover saves through a command builder and the connection
 * check. The constructor sets the static SysVar.sLocalCon before every test. The connection test
 * changes it and restores it in finally, so later tests in the collection still reach the
 * database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using POS;
using Xunit;

namespace POS.Tests
{
    // DataHelperLocal 访问 SQL Server 代替程序上由 db/POS.sql 建成的库。
    [Collection("LocalDb")]
    public class LocalDbTests
    {
        readonly LocalDb db;

        public LocalDbTests(LocalDb db)
        {
            this.db = db;
            SysVar.sLocalCon = db.ConnectionString;
        }

        [Fact]
        public void ExecuteSqlWritesAndReturnsTheServersMessageOnAnError()
        {
            // ExecuteSQL returns the empty string on success. On failure it returns text that
            // includes the server's own message.
            Assert.Equal("", DataHelperLocal.ExecuteSQL("update Storage set stmc = '总店' where stid = 1"));
            Assert.Equal("总店", DataHelperLocal.GetValue("select stmc from Storage where stid = 1"));
            Assert.Contains("Invalid object name 'NoSuchTable'.", DataHelperLocal.ExecuteSQL("update NoSuchTable set x = 1"));
        }

        // 如 SysClass.SavePOSInfo 那样组成语句
        static CommandInfo PosInfo(int id, string name)
        {
            // Each call builds its own parameter list, so every CommandInfo carries separate
            // parameters. Delete-then-insert lets the same id be saved again. FPosNumber is the id
            // padded to two digits, e.g. 2 gives "02".
            SqlParameterList sqlParameter = new SqlParameterList();
            sqlParameter.Add("@FItemID", SqlDbType.Int, id);
            sqlParameter.Add("@FPosName", SqlDbType.VarChar, name);
            sqlParameter.Add("@FPosNumber", SqlDbType.VarChar, id.ToString("00"));
            return new CommandInfo(@"Delete from B_POSInfo where FItemID = @FItemID
                Insert into B_POSInfo(FItemID, FPosName, FPosNumber)
                values(@FItemID,@FPosName,@FPosNumber)", sqlParameter.Get_List());
        }

        [Fact]
        public void PageSqlReturnsEachPageOnceWithItsSizeOfRows()
        {
            // 第 0、1、2 页，每页 2 行，共 5 行
            Func<int, int[]> page = i => DataHelperLocal.GetDataTable("create table #p(FItemID int) insert into #p values (1), (2), (3), (4), (5) "
                + "declare @PageIndex int, @PageSize int select @PageIndex = " + i + ", @PageSize = 2 "
                + SysFunction.GetPageSQL("FItemID", "FItemID", "from #p")).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["FItemID"])).ToArray();
            Assert.Equal(new[] { 1, 2 }, page(0));
            Assert.Equal(new[] { 3, 4 }, page(1));
            Assert.Equal(new[] { 5 }, page(2));
        }

        [Fact]
        public void ExecuteSqlTranRunsParameterisedCommandsInOneTransaction()
        {
            Assert.Equal(3, DataHelperLocal.ExecuteSqlTran(new List<CommandInfo> { PosInfo(1, "一号机"), PosInfo(2, "二号机") }));
            DataTable dt = DataHelperLocal.GetDataTable("select FItemID, FPosName, FPosNumber from B_POSInfo where FItemID <= 2 order by FItemID");
            Assert.Equal("一号机", dt.Rows[0]["FPosName"]);
            Assert.Equal("二号机", dt.Rows[1]["FPosName"]);
            Assert.Equal("02", dt.Rows[1]["FPosNumber"]);

            // 还没有五号机时才加：查询的参数不留给下一条语句
            SqlParameterList p = new SqlParameterList();
            p.Add("@FItemID", SqlDbType.Int, 5);
            CommandInfo exist = new CommandInfo("select count(*) from B_POSInfo where FItemID = @FItemID", p.Get_List());
            exist.EffentNextType = EffentNextType.ExcuteExist;
            // PosInfo(5) declares @FItemID again. The insert succeeding shows the check's
            // parameter was not carried over to the next command.
            Assert.Equal(1, DataHelperLocal.ExecuteSqlTran(new List<CommandInfo> { exist, PosInfo(5, "五号机") }));
            Assert.Equal("五号机", DataHelperLocal.GetValue("select FPosName from B_POSInfo where FItemID = 5"));
        }

        [Fact]
        public void ExecuteSqlTranRollsBackOnAnUnmetConditionAndOnAnError()
        {
            SqlParameterList p = new SqlParameterList();
            p.Add("@FItemID", SqlDbType.Int, 99);
            CommandInfo noRow = new CommandInfo("update B_POSInfo set FPosName = 'x' where FItemID = @FItemID", p.Get_List());
            // No row has FItemID 99, so the update touches nothing. The transaction is then rolled
            // back, including the earlier PosInfo(3), and 0 is returned.
            noRow.EffentNextType = EffentNextType.WhenHaveContine;
            Assert.Equal(0, DataHelperLocal.ExecuteSqlTran(new List<CommandInfo> { PosInfo(3, "三号机"), noRow }));

            CommandInfo bad = new CommandInfo("insert into NoSuchTable values (1)", null);
            // A server error inside the batch escapes as SqlException, and the PosInfo(4) written
            // before it is rolled back.
            Assert.Throws<SqlException>(() => DataHelperLocal.ExecuteSqlTran(new List<CommandInfo> { PosInfo(4, "四号机"), bad }));

            // Neither 3 nor 4 may remain, proving both rollbacks. GetValue returns the count as a
            // boxed int.
            Assert.Equal(0, DataHelperLocal.GetValue("select count(*) from B_POSInfo where FItemID in (3, 4)"));
        }

        // 挂单：如 frmMainWin 的 A_SetDataHand 那样保存，再改一行、删一行
        [Fact]
        public void SaveDataInsertsChangesAndDeletesRowsThroughTheCommandBuilder()
        {
            // "where 1 = 0" fetches only the schema. The table names "1" and "2" are the keys the
            // Hashtable maps to the select statements that the command builder works from.
            DataTable master = DataHelperLocal.GetDataTable("select * from Temp_Pr_PosK where 1 = 0").Copy();
            DataTable detail = DataHelperLocal.GetDataTable("select * from Temp_Pr_PosMx where 1 = 0").Copy();
            master.TableName = "1";
            detail.TableName = "2";
            DataRow m = master.NewRow();
            m["KInterID"] = 7; m["PBillNo"] = "挂单7"; m["PAmount"] = 4.5m; m["PPOSDate"] = new DateTime(2026, 12, 11, 10, 20, 30);
            master.Rows.Add(m);
            for (int i = 1; i <= 2; i++)
            {
                DataRow d = detail.NewRow();
                d["MInterID"] = 7; d["mEntryNO"] = i; d["mFName"] = "商品" + i; d["mFQty"] = 1.5m * i;
                detail.Rows.Add(d);
            }
            DataSet ds = new DataSet();
            ds.Tables.Add(master);
            ds.Tables.Add(detail);
            Hashtable htTableName = new Hashtable();
            htTableName.Add("1", "select * from Temp_Pr_PosK");
            htTableName.Add("2", "select * from Temp_Pr_PosMx");
            Assert.Equal("", DataHelperLocal.SaveData(ds, htTableName));
            // The stored time comes back equal to the one saved, down to the second.
            Assert.Equal(new DateTime(2026, 12, 11, 10, 20, 30), DataHelperLocal.GetValue("select PPOSDate from Temp_Pr_PosK where KInterID = 7"));

            DataTable rows = DataHelperLocal.GetDataTable("select * from Temp_Pr_PosMx where MInterID = 7 order by mEntryNO");
            Assert.Equal(3.0m, rows.Rows[1]["mFQty"]);
            rows.Rows[0]["mFName"] = "改名";
            rows.Rows[1].Delete();
            // The single-table overload sends the changed row as an update and the deleted row as
            // a delete, leaving one line.
            Assert.Equal("", DataHelperLocal.SaveData(rows, "select * from Temp_Pr_PosMx"));
            DataTable left = DataHelperLocal.GetDataTable("select mFName from Temp_Pr_PosMx where MInterID = 7");
            Assert.Single(left.Rows);
            Assert.Equal("改名", left.Rows[0]["mFName"]);

            // 要改的行已不在(不是 SqlException)：整批撤销，返回错误
            DataTable master8 = master.Clone();
            master8.Rows.Add(master8.NewRow());
            master8.Rows[0]["KInterID"] = 8; master8.Rows[0]["PBillNo"] = "挂单8";
            DataTable gone = detail.Clone();
            DataRow g = gone.NewRow();
            g["MEntryID"] = 9999; g["MInterID"] = 8; g["mEntryNO"] = 1; g["mFName"] = "已删";
            gone.Rows.Add(g);
            // AcceptChanges makes the row look as if it were loaded from the database, so the
            // change below is sent as an update of MEntryID 9999. That update matches no row, and
            // the data adapter raises a concurrency error rather than a SqlException.
            gone.AcceptChanges();
            g["mFName"] = "改名";
            DataSet ds8 = new DataSet();
            ds8.Tables.Add(master8);
            ds8.Tables.Add(gone);
            Assert.NotEqual("", DataHelperLocal.SaveData(ds8, htTableName));
            // Master row 8 was inserted in the same batch but must not remain: the failure undoes
            // the whole DataSet.
            Assert.Equal(0, DataHelperLocal.GetValue("select count(*) from Temp_Pr_PosK where KInterID = 8"));
        }

        [Fact]
        public void CheckLocalConnIsFalseWithoutTheServerItsDatabaseOrTheRightPassword()
        {
            Assert.True(DataHelperLocal.CheckLocalConn());
            try
            {
                // （不重试：库被拒绝后客户端要 10 秒后才重试）
                SysVar.sLocalCon = db.ConnectionString.Replace("Catalog=POS", "Catalog=NoSuchDb") + ";ConnectRetryCount=0";
                Assert.False(DataHelperLocal.CheckLocalConn());
                SysVar.sLocalCon = db.ConnectionString.Replace("Password=sa", "Password=wrong") + ";ConnectRetryCount=0";
                Assert.False(DataHelperLocal.CheckLocalConn());
                // Nothing listens on a fresh free port, and Connect Timeout=2 bounds the wait for
                // that failure.
                SysVar.sLocalCon = "Data Source=127.0.0.1," + LocalDb.FreePort() + ";Initial Catalog=POS;User ID=sa;Password=sa;Connect Timeout=2";
                Assert.False(DataHelperLocal.CheckLocalConn());
            }
            finally
            {
                // The fixture's connection string is restored even if an assertion fails, so the
                // rest of the collection keeps working.
                SysVar.sLocalCon = db.ConnectionString;
            }
        }
    }
}
