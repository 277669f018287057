/*
 * Runs the stored procedures and functions of the database script against the LocalDb database
 * shared by the LocalDb xUnit collection. The facts send the same SQL text the program sends and
 * check the results on rows they insert themselves. Before each fact the constructor points the
 * global SysVar connection and stock id at that database. Facts in this collection are therefore
 * not run in parallel, and they see one another's rows.
 */
using System;
using System.Data;
using System.Linq;
using POS;
using Xunit;

namespace POS.Tests
{
    /// <summary>
    /// db/POS.sql 的存储过程和函数：以程序发出的 SQL 调用，在测试自己建的行上查看结果
    /// </summary>
    [Collection("LocalDb")]
    public class DbScriptTests
    {
        public DbScriptTests(LocalDb db)
        {
            SysVar.sLocalCon = db.ConnectionString;
            SysVar.iStockID = 1;
        }

        // 出错时返回 null（GetDataTable 出错会弹窗）
        private static DataTable Rows(string sql)
        {
            DataTable dt = DataHelperLocal.TryGetDataTable(sql);
            Assert.NotNull(dt);
            return dt;
        }

        private static void Exec(string sql)
        {
            // ExecuteSQL returns an empty string on success, so any error text fails the assert
            // and shows as the message.
            Assert.Equal("", DataHelperLocal.ExecuteSQL(sql));
        }

        // SysFunction.GetBillNo 发出的语句
        private static string BillNo(string billName)
        {
            string hSql = "declare @Rec varchar(50) "
                        + "EXEC [pr_GetBillNumber] '" + billName + "','Pr_PosK','PBillNo',@Rec OutPut select @Rec";
            return Rows(hSql).Rows[0][0].ToString();
        }

        [Fact]
        public void BillNumbersCountUpByDayAndSkipNumbersAlreadyInTheTable()
        {
            string today = DateTime.Now.ToString("yyyyMMdd");
            // Numbers are today's date plus a four-digit serial, and the TESTDH counter starts at
            // 0001.
            Assert.Equal(today + "0001", BillNo("TESTDH"));
            Assert.Equal(today + "0002", BillNo("TESTDH"));
            // A bill already stored with 01 in front of the date and serial 0003 makes the
            // procedure pass over 0003 and hand out 0004.
            Exec("Insert into Pr_PosK(KInterID, PBillNo) values (9901, '01" + today + "0003')");
            Assert.Equal(today + "0004", BillNo("TESTDH"));
            // 跨日：日期记录不是今天时流水从 1 重新开始
            Exec("Update AutoID Set FLastID = 20000101 Where FName = 'TESTDH_Date'");
            Assert.Equal(today + "0001", BillNo("TESTDH"));
        }

        [Fact]
        public void CategoryFunctionsWalkTheWholeTree()
        {
            // Deleting ids from 9920 upward lets the fact run again on the same database.
            Exec("Delete From ProductLb Where LB_ID >= 9920");
            Exec("Insert into ProductLb(LB_ID, lb_zdm, lb_mc, lb_fl) values (9920, '01', '食品', 0)");
            Exec("Insert into ProductLb(LB_ID, lb_zdm, lb_mc, lb_fl) values (9921, '0101', '饮料', 9920)");
            Exec("Insert into ProductLb(LB_ID, lb_zdm, lb_mc, lb_fl) values (9922, '010101', '果汁', 9921)");
            Exec("Insert into ProductLb(LB_ID, lb_zdm, lb_mc, lb_fl) values (9923, '02', '日用', 0)");
            // frmStockTotalTime 的分类树
            DataTable tree = Rows("select * from f_GetProductLbTree(0) where ParentID is not Null");
            Func<int, int> parent = id => Convert.ToInt32(tree.Select("FItemID = " + id)[0]["ParentID"]);
            // Root categories, stored with lb_fl 0, come out with ParentID -1.
            Assert.Equal(-1, parent(9920));
            Assert.Equal(9920, parent(9921));
            Assert.Equal(9921, parent(9922));
            Assert.Equal(-1, parent(9923));
            // pr_GetLargessSome2 的按分类促销
            DataTable cls = Rows("Select FItemID from f_GetGoodsClass(9920) order by FItemID");
            // f_GetGoodsClass returns the category and all of its descendants, three levels deep
            // here, but not the other root 9923.
            Assert.Equal(new[] { 9920, 9921, 9922 }, cls.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["FItemID"])));
        }
    }
}
