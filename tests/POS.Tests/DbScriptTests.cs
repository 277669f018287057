/*
 * Runs the stored procedures and functions of the POS database script against rows each test
 * inserts itself, using the same SQL text the application sends. Every statement goes through the
 * small helpers Rows, Exec, BillNo, Largess and Sale, which turn a failed statement into a test
 * failure. Promotion tests follow a fixed order: Largess writes a promotion header and its detail
 * rows, Sale refills the t_FL_LargessSome sale table, then one procedure is called and its flagged
 * rows are checked. Rows are keyed by ids in the 99xx range, and most tests delete those ids
 * before or after use so reruns start clean.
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
        /// <summary>
        /// SysVar fields are static and shared by every test class in the process, so each
        /// constructor sets them again. iStockID is the store id that the promotion tests format
        /// into their procedure calls.
        /// </summary>
        public DbScriptTests(LocalDb db)
        {
            SysVar.sLocalCon = db.ConnectionString;
            SysVar.iStockID = 1;
        }

        // 出错时返回 null（GetDataTable 出错会弹窗）
        private static DataTable Rows(string sql)
        {
            // The NotNull check makes a failing query stop this test here, instead of surfacing
            // later as a null dereference on dt.Rows.
            DataTable dt = DataHelperLocal.TryGetDataTable(sql);
            Assert.NotNull(dt);
            return dt;
        }

        private static void Exec(string sql)
        {
            // ExecuteSQL returns an empty string on success, so any error text it returns fails
            // the test with that text as the actual value.
            Assert.Equal("", DataHelperLocal.ExecuteSQL(sql));
        }

        // SysFunction.GetBillNo 发出的语句
        private static string BillNo(string billName)
        {
            // The procedure receives the bill name, the table Pr_PosK and its column PBillNo, and
            // writes the new number into the @Rec output variable. The trailing select returns
            // @Rec as a single row with a single column, which is read at [0][0].
            string hSql = "declare @Rec varchar(50) "
                        + "EXEC [pr_GetBillNumber] '" + billName + "','Pr_PosK','PBillNo',@Rec OutPut select @Rec";
            return Rows(hSql).Rows[0][0].ToString();
        }

        [Fact]
        public void BillNumbersCountUpByDayAndSkipNumbersAlreadyInTheTable()
        {
            // The expected numbers are the current date as yyyyMMdd followed by a four-digit
            // serial. This assumes no TESTDH counter exists in the fixture database yet.
            string today = DateTime.Now.ToString("yyyyMMdd");
            Assert.Equal(today + "0001", BillNo("TESTDH"));
            Assert.Equal(today + "0002", BillNo("TESTDH"));
            // The stored bill number has two extra characters in front of the date. The procedure
            // still treats serial 0003 as taken, so the next call skips from 0002 to 0004.
            Exec("Insert into Pr_PosK(KInterID, PBillNo) values (9901, '01" + today + "0003')");
            Assert.Equal(today + "0004", BillNo("TESTDH"));
            // 跨日：日期记录不是今天时流水从 1 重新开始
            Exec("Update AutoID Set FLastID = 20000101 Where FName = 'TESTDH_Date'");
            // The TESTDH_Date row in AutoID holds the day of the last number. Setting it to a past
            // day makes the procedure restart the serial at 0001.
            Assert.Equal(today + "0001", BillNo("TESTDH"));
        }

        private static void Largess(int kInterID, int plType, string head, params string[] details)
        {
            // Deleting both tables for this id first lets a test rerun after a failed run that
            // left its rows behind.
            Exec("Delete From Pr_LargessMx Where MInterID = " + kInterID + " Delete From Pr_LargessK Where KInterID = " + kInterID);
            // The header is active from yesterday to tomorrow (GETDATE() - 1 to GETDATE() + 1).
            // head supplies six values in this order: BeginJe, EndJe, PLKprdj, KFitemID, PLKprsl,
            // Selectbz.
            Exec("Insert into Pr_LargessK(KInterID, PLstID, BeginDate, EndDate, PLKshbz, PLstate, PLtype, FSaleType, "
                + "BeginJe, EndJe, PLKprdj, KFitemID, PLKprsl, Selectbz) values (" + kInterID + ", 1, GETDATE() - 1, GETDATE() + 1, 1, 1, "
                + plType + ", 0, " + head + ")");
            // Each detail string supplies MFitemID, PLMxprsl and PLMxprdj. MEntryID is kInterID *
            // 10 + i and mEntryNO counts from 1, so for 9911 the two details get entry ids 99110
            // and 99111.
            for (int i = 0; i < details.Length; i++)
                Exec("Insert into Pr_LargessMx(MEntryID, MInterID, mEntryNO, mFDataType, MFitemID, PLMxprsl, PLMxprdj) values ("
                    + (kInterID * 10 + i) + ", " + kInterID + ", " + (i + 1) + ", 3, " + details[i] + ")");
        }

        // SysLargessMade.SaveLargessSome 存入的零售明细：mEntryNO, 商品, 数量, 成交价
        private static void Sale(params string[] lines)
        {
            // Each line is "mEntryNO,item,qty,price". The price fills both the list price and the
            // actual price, and SQL computes all three amounts as qty * price. For example,
            // "1,501,2,10" stores amounts of 20. Every line starts with flag 0 and group 0.
            Exec("Delete From t_FL_LargessSome");
            foreach (string line in lines)
            {
                string[] v = line.Split(',');
                Exec(string.Format("Insert into t_FL_LargessSome(mEntryNO, mFItemID, mFQty, mFPrice, mFActualPrice, mFAmount, "
                    + "mFActualAmount, mFRealAmt, mFDataType, mFLgFlag, mFGroupID) values ({0}, {1}, {2}, {3}, {3}, {2} * {3}, "
                    + "{2} * {3}, {2} * {3}, 1, 0, 0)", v[0], v[1], v[2], v[3]));
            }
        }

        [Fact]
        public void BundlePriceAppliesToWholeSetsOnly()
        {
            // Promotion type 91 sells one 501 plus one 502 as a set, priced 8 and 2. The sale has
            // two 501 at 10, one 502 at 5 and one 503 at 7, which is enough for exactly one whole
            // set.
            Largess(9911, 91, "0, 0, 0, 0, 0, 0", "501, 1, 8", "502, 1, 2");
            Sale("1,501,2,10", "2,502,1,5", "3,503,1,7");
            // SysLargessMade.SetLargessSome
            Exec(string.Format("Exec pr_GetLargessSome {0},{1}", SysVar.iStockID, 0));
            DataTable dt = Rows("select * from dbo.t_FL_LargessSome where mFLgFlag = 1 order by mEntryNO");
            Assert.Equal(new[] { 1, 2 }, dt.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["mEntryNO"])));
            // Only one 501 fits in the single set, so its line is 8 + 10 = 18. The 502 line drops
            // to 2. Item 503 is not in the set and is not flagged.
            Assert.Equal(18m, Convert.ToDecimal(dt.Rows[0]["mFRealAmt"]));     // 1 个按 8，另 1 个按 10
            Assert.Equal(2m, Convert.ToDecimal(dt.Rows[1]["mFRealAmt"]));

            // 缺了组合里的一个商品：不促销
            Sale("1,501,2,10", "3,503,1,7");
            // Without item 502 no set can be formed, so no line gets mFLgFlag = 1.
            Exec(string.Format("Exec pr_GetLargessSome {0},{1}", SysVar.iStockID, 0));
            Assert.Equal(0, Rows("select * from dbo.t_FL_LargessSome where mFLgFlag = 1").Rows.Count);
            Exec("Delete From Pr_LargessMx Where MInterID = 9911 Delete From Pr_LargessK Where KInterID = 9911");
        }

        [Fact]
        public void RedemptionNeedsTheAmountOfOtherGoodsAndMultipliesByIt()
        {
            // 其它商品满 50 元，601 按 1 元换购 1 个；PLKprdj = 1 时按 50 的倍数
            Largess(9912, 1, "50, 1000, 1, 0, 0, 0", "601, 1, 1");
            // The other goods here are only 602, worth 120. With PLKprdj = 1 the redemption count
            // is the number of whole 50s in that amount: 120 / 50 gives 2. So the 601 line gets
            // mFLgQty 2 at price 1, even though three 601 were bought.
            Sale("1,601,3,6", "2,602,1,120");
            // SysLargessMade.SetLargessSome1
            Exec(string.Format("Exec pr_GetLargessSome1 {0},{1}", SysVar.iStockID, 0));
            DataTable dt = Rows("Select * from t_FL_LargessSome where mFLgFlag = 1 and mFLgQty > 0");
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal(1, Convert.ToInt32(dt.Rows[0]["mEntryNO"]));
            Assert.Equal(2m, Convert.ToDecimal(dt.Rows[0]["mFLgQty"]));
            Assert.Equal(1m, Convert.ToDecimal(dt.Rows[0]["mFLgPrice"]));

            // 不够 50 元：不换购
            Sale("1,601,3,6", "2,602,1,40");
            // The other goods total 40, which is below BeginJe of 50, so no line is given a
            // redemption quantity.
            Exec(string.Format("Exec pr_GetLargessSome1 {0},{1}", SysVar.iStockID, 0));
            Assert.Equal(0, Rows("Select * from t_FL_LargessSome where mFLgFlag = 1 and mFLgQty > 0").Rows.Count);
            Exec("Delete From Pr_LargessMx Where MInterID = 9912 Delete From Pr_LargessK Where KInterID = 9912");
        }

        [Fact]
        public void JointTicketGivesGoodsPerSetOfTheBoughtItem()
        {
            // 每买 2 个 701 送 1 个 702
            Largess(9913, 4, "0, 0, 0, 701, 2, 0", "702, 1, 0");
            // Buying five 701 in sets of two (PLKprsl = 2) gives 5 / 2 = 2 whole sets. The gift
            // quantity on the 702 line, entry 2, is therefore 2, not the 3 that were rung up.
            Sale("1,701,5,3", "2,702,3,4");
            // SysLargessMade.GetLargessSome4
            DataTable dt = Rows(string.Format("Exec pr_GetLargessSome4 {0},0", SysVar.iStockID));
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal(2, Convert.ToInt32(dt.Rows[0]["mEntryNO"]));
            Assert.Equal(2m, Convert.ToDecimal(dt.Rows[0]["mFQty"]));
            Exec("Delete From Pr_LargessMx Where MInterID = 9913 Delete From Pr_LargessK Where KInterID = 9913");
        }

        [Fact]
        public void BuyOneGetOneOffersTheGiftAndTakesTheItemOutOfTheMadeList()
        {
            Largess(9914, 0, "0, 0, 0, 801, 0, 1", "802, 1, 0");
            // Both working tables are emptied first so that the row counts asserted below come
            // only from this test.
            Exec("Delete From t_FL_LargessMade Delete From t_FL_LargessSets");
            Exec("Insert into t_FL_LargessMade(mFItemID, mFQty, mFPrice, mFActualPrice, mFAmount, mFActualAmount, mFDataType) "
                + "values (801, 1, 5, 5, 5, 5, 1)");
            // SysLargessMade.SetLargessMade
            Exec(string.Format("Exec pr_GetLargessSome2 0,{0}", SysVar.iStockID));
            DataTable dt = Rows("SELECT * FROM t_FL_LargessSets");
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal(802, Convert.ToInt32(dt.Rows[0]["mFItemID"]));
            Assert.Equal(801, Convert.ToInt32(dt.Rows[0]["mFParentID"]));
            // The gift row records the bought item as its parent and the promotion's KInterID as
            // its group. The bought line is removed from t_FL_LargessMade, as the final count of 0
            // shows.
            Assert.Equal(9914, Convert.ToInt32(dt.Rows[0]["mFGroupID"]));
            Assert.Equal(0, Rows("SELECT * FROM t_FL_LargessMade").Rows.Count);
            Exec("Delete From Pr_LargessMx Where MInterID = 9914 Delete From Pr_LargessK Where KInterID = 9914");
        }

        [Fact]
        public void CategoryFunctionsWalkTheWholeTree()
        {
            // The tree has two roots with lb_fl 0 (9920 and 9923), and a chain 9920 → 9921 → 9922
            // beneath the first.
            Exec("Delete From ProductLb Where LB_ID >= 9920");
            Exec("Insert into ProductLb(LB_ID, lb_zdm, lb_mc, lb_fl) values (9920, '01', '食品', 0)");
            Exec("Insert into ProductLb(LB_ID, lb_zdm, lb_mc, lb_fl) values (9921, '0101', '饮料', 9920)");
            Exec("Insert into ProductLb(LB_ID, lb_zdm, lb_mc, lb_fl) values (9922, '010101', '果汁', 9921)");
            Exec("Insert into ProductLb(LB_ID, lb_zdm, lb_mc, lb_fl) values (9923, '02', '日用', 0)");
            // frmStockTotalTime 的分类树
            DataTable tree = Rows("select * from f_GetProductLbTree(0) where ParentID is not Null");
            // DataTable.Select filters the rows in memory, and [0] takes the first match. A
            // missing id would throw an index error here.
            Func<int, int> parent = id => Convert.ToInt32(tree.Select("FItemID = " + id)[0]["ParentID"]);
            // A root with lb_fl 0 comes back from the tree function with ParentID -1.
            Assert.Equal(-1, parent(9920));
            Assert.Equal(9920, parent(9921));
            Assert.Equal(9921, parent(9922));
            Assert.Equal(-1, parent(9923));
            // pr_GetLargessSome2 的按分类促销
            DataTable cls = Rows("Select FItemID from f_GetGoodsClass(9920) order by FItemID");
            // f_GetGoodsClass returns the given category together with every descendant, at any
            // depth. The separate root 9923 is left out.
            Assert.Equal(new[] { 9920, 9921, 9922 }, cls.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["FItemID"])));
        }

        [Fact]
        public void MemberConsumptionsWithoutASalePaymentAreUnchecked()
        {
            // 9930 and 9931 are type-2 member records, and 9932 is type 1. Only 9931 has a payment
            // row pointing at it through FVIP_SpareJeID.
            Exec("Delete From VIP_SpareJe Where KInterID >= 9930 Delete From Pr_PosPay Where FVIP_SpareJeID >= 9930");
            Exec("Insert into VIP_SpareJe(KInterID, mDatatype, FStockID, mHandlersID, FBillNo) values (9930, 2, 1, 1, 'A1')");
            Exec("Insert into VIP_SpareJe(KInterID, mDatatype, FStockID, mHandlersID, FBillNo) values (9931, 2, 1, 1, 'A2')");
            Exec("Insert into VIP_SpareJe(KInterID, mDatatype, FStockID, mHandlersID, FBillNo) values (9932, 1, 1, 1, 'A3')");
            Exec("Insert into Pr_PosPay(MInterID, POS_PayID, POS_PayJe, FVIP_SpareJeID) values (9931, 2, 5, 9931)");
            // SysMemberService.A_SetMemberConsumeUn
            DataTable dt = Rows(string.Format("Exec pr_POS_GetMemberConsumeUn {0},{1},{2},{3}", 1, 1, 0, 1));
            // Only 9930 comes back, being type 2 and without a linked payment. Its FBillNo appears
            // in the FPay_No column.
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal(9930, Convert.ToInt32(dt.Rows[0]["KInterID"]));
            Assert.Equal("A1", dt.Rows[0]["FPay_No"].ToString());
        }

        [Fact]
        public void ClassDataAndReceiptDataSumTheBillsOfTheClass()
        {
            // Every row this test inserts is deleted first, because unlike the other tests it does
            // not clean up after itself.
            Exec("Delete From Pr_PosClass Where KInterID = 9940 Delete From Pr_PosK Where mClassID = 9940 "
                + "Delete From Pr_PosMx Where MInterID in (9941, 9942) Delete From Pr_PosPay Where MInterID in (9941, 9942) "
                + "Delete From ProductK Where FItemID = 9943 Delete From VIP_UserInfo Where VIP_InterID = 9944");
            Exec("Insert into Pr_PosClass(KInterID, ClassBillNo, mClassItemID, BeginTime, CLczyID, FBoxBeginAmount) "
                + "values (9940, 'C9940', 1, GETDATE(), 1, 100)");
            Exec("Insert into ProductK(FItemID, FNumber, prmc, prtm, FPriceMode) values (9943, 'G01', '可乐', '690', 0)");
            Exec("Insert into VIP_UserInfo(VIP_InterID, CardNo, UserName) values (9944, 'V9944', '张三')");
            // Bill 9941 is a sale of 30, paid with 50, giving 20 change, and belongs to member
            // 9944. Bill 9942 is a return of -10. Both belong to shift 9940, which opened with 100
            // in the cash box.
            Exec("Insert into Pr_PosK(KInterID, PBillNo, PPOSTime, PAmount, PRealAmount, PDisAmount, PReduceAmount, PPayAmount, "
                + "PChangeAmount, mczyID, mClassID, mVIP_ID) values (9941, 'B9941', GETDATE(), 30, 30, 0, 0, 50, 20, 1, 9940, 9944)");
            Exec("Insert into Pr_PosK(KInterID, PBillNo, PPOSTime, PAmount, PRealAmount, PDisAmount, PReduceAmount, PPayAmount, "
                + "PChangeAmount, mczyID, mClassID) values (9942, 'B9942', GETDATE(), -10, -10, 0, 0, -10, 0, 1, 9940)");
            Exec("Insert into Pr_PosMx(MInterID, mEntryNO, mFItemID, mFQty, mFPrice, mFActualPrice, mFActualAmount, mFDisAmount, "
                + "mFReduceAmount) values (9941, 1, 9943, 3, 10, 10, 30, 0, 0)");
            Exec("Insert into Pr_PosPay(MInterID, POS_PayID, POS_PayJe) values (9941, 1, 20)");
            Exec("Insert into Pr_PosPay(MInterID, POS_PayID, POS_PayJe) values (9941, 5, 10)");
            Exec("Insert into Pr_PosPay(MInterID, POS_PayID, POS_PayJe) values (9942, 1, -10)");

            // frmPrintClassBill
            DataTable cls = Rows("EXEC pr_GetClassData 9940");
            // The procedure returns one row per payment type (1 and 5), repeating the shift totals
            // on each row. Bills are 2, of which 1 is a return. The real total is 30 - 10 = 20,
            // and FAllAmount is the opening 100 plus that 20.
            Assert.Equal(2, cls.Rows.Count);
            Assert.Equal(2, Convert.ToInt32(cls.Rows[0]["FBillCount"]));
            Assert.Equal(1, Convert.ToInt32(cls.Rows[0]["FBillCountRt"]));
            Assert.Equal(20m, Convert.ToDecimal(cls.Rows[0]["FRealAmountTotal"]));
            Assert.Equal(120m, Convert.ToDecimal(cls.Rows[0]["FAllAmount"]));
            // Payment type 1 nets 20 - 10 = 10 across the two bills. Type 5 has only the 10 from
            // bill 9941.
            Assert.Equal(10m, Convert.ToDecimal(cls.Select("mpayid = 1")[0]["mPayAmount"]));
            Assert.Equal(10m, Convert.ToDecimal(cls.Select("mpayid = 5")[0]["mPayAmount"]));

            DataTable bill = Rows("EXEC pr_GetPOSPrinData 'B9941'");
            Assert.Equal(1, bill.Rows.Count);
            Assert.Equal("可乐", bill.Rows[0]["mFName"].ToString());
            Assert.Equal("V9944", bill.Rows[0]["CardNo"].ToString());
            // mPayList joins each payment's name and its amount to two decimals with a colon,
            // separated by spaces. mReturnAmount carries the bill's change amount of 20.
            Assert.Equal("现金:20.00 微信:10.00", bill.Rows[0]["mPayList"].ToString());
            Assert.Equal(20m, Convert.ToDecimal(bill.Rows[0]["mReturnAmount"]));
        }
    }
}
