/*
 * Exercises the checkout promotion calculations of SysLargessMade and SysFunction, the pack
 * selection window and the promotion download, against a local database and a head-office web
 * service that the class fixture supplies. Each test seeds goods and promotion rows with the Goods
 * and Largess helpers, builds an in-memory bill with Detail and Line, runs one calculation and
 * asserts the resulting amounts, prices, promotion marks and row splits. SysVar holds the
 * connection, store, pos and web-service settings as static state, so the constructor sets it
 * again before every test. The collection attribute stops these tests from running in parallel
 * with other classes in the LocalDb collection.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using POS;
using Xunit;

namespace POS.Tests
{
    // 结帐时收银窗口对单据明细所做的促销计算（SysLargessMade），分类打包窗口，促销单的下载
    [Collection("LocalDb")]
    public class PromotionTests : IClassFixture<UpgradedDbAndHeadOffice>
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this body runs before each one and every
        /// test starts with empty Pr_LargessMx, Pr_LargessK and SalesPromotion tables.
        /// </summary>
        public PromotionTests(UpgradedDbAndHeadOffice fixture)
        {
            SysVar.sLocalCon = fixture.Upgraded.Db.ConnectionString;
            SysVar.bWebServiceFlag = true;
            SysVar.sWebServiceUrl = fixture.Office.Url;
            SysVar.NetState = true;
            // Store 1 must match PLstID 1 and mStID 1 in the rows the tests insert, and the
            // download test expects the head-office rows to arrive under this store.
            SysVar.iStockID = 1;
            SysVar.iClientPosID = 1;
            SysVar.sFIdentify = "";
            SysVar.iPrDecimal = 4;
            // Details are deleted before their heads, and SetSalesPromFlag is then called on the
            // emptied tables so no promotion from an earlier test is left in effect.
            Local("delete from Pr_LargessMx delete from Pr_LargessK delete from SalesPromotion");
            SysClass.SetSalesPromFlag();
        }

        /// <summary>
        /// Any result other than an empty string fails the test at the statement that produced it,
        /// so a broken seed shows up there rather than as a wrong amount later.
        /// </summary>
        static void Local(string sql) { Assert.Equal("", DataHelperLocal.ExecuteSQL(sql)); }

        static DataTable Rows(string sql)
        {
            // Asserting non-null here gives a clear failure when the query itself fails.
            DataTable dt = DataHelperLocal.TryGetDataTable(sql);
            Assert.NotNull(dt);
            return dt;
        }

        /// <summary>
        /// Format arguments go in a different order from the method parameters: {1} is price into
        /// lsj, {2} the category into prlbID, {3} the brand into mPrB_ID. FNumber becomes 'G' plus
        /// the id, which the pack window test types as a scanned code.
        /// </summary>
        static void Goods(int id, decimal price, int lb = 0, int brand = 0)
        {
            // Deleting first lets the same id be seeded again on every run without a key clash.
            Local(string.Format(@"delete from ProductK where FItemID = {0}
                insert into ProductK(FItemID, FNumber, prtm, prmc, UnitID, UnitXS, prlbID, mPrB_ID, lsj, isuse, Fcompagesflag)
                values ({0}, 'G{0}', '69{0}', '商品{0}', 1, 1, {2}, {3}, {1}, 1, 0)", id, price, lb, brand));
        }

        // 促销单（本店、今天有效、已审核）：head 为 BeginJe, EndJe, PLKprdj, KFitemID, PLKprsl, Selectbz；每个明细为 MFitemID, PLMxprsl, PLMxprdj
        static void Largess(int kInterID, int plType, string head, params string[] details)
        {
            // The head is valid from yesterday to tomorrow, so it is in force whatever the time of
            // the run; head supplies the six trailing values in the order listed in the comment
            // above.
            Local("insert into Pr_LargessK(KInterID, PLKdh, PLstID, BeginDate, EndDate, PLKshbz, PLstate, PLtype, FSaleType, "
                + "BeginJe, EndJe, PLKprdj, KFitemID, PLKprsl, Selectbz) values (" + kInterID + ", 'CX" + kInterID
                + "', 1, GETDATE() - 1, GETDATE() + 1, 1, 1, " + plType + ", 0, " + head + ")");
            // Detail keys are kInterID * 10 + i, so promotion 9501 gets entries 95010 and 95011
            // with mEntryNO 1 and 2; each detail string supplies MFitemID, quantity and price.
            for (int i = 0; i < details.Length; i++)
                Local("insert into Pr_LargessMx(MEntryID, MInterID, mEntryNO, mFDataType, mFItemType, MFitemID, PLMxprsl, PLMxprdj) values ("
                    + (kInterID * 10 + i) + ", " + kInterID + ", " + (i + 1) + ", 3, 0, " + details[i] + ")");
            // Called again once the rows exist, as the constructor does after clearing, so the
            // calculations see the newly inserted promotion.
            SysClass.SetSalesPromFlag();
        }

        // 收银窗口的单据明细（与挂单明细同列）
        static DataTable Detail()
        {
            // The always-false filter returns no rows but keeps every column of Temp_Pr_PosMx,
            // giving an empty bill with the real schema.
            return Rows("select * from Temp_Pr_PosMx where 1 = 0");
        }

        static DataRow Line(DataTable dt, int item, decimal qty, decimal price)
        {
            DataRow dr = dt.NewRow();
            // Numbering uses the row count before the add, so lines are numbered 1, 2, 3 in
            // insertion order.
            dr["mEntryNO"] = dt.Rows.Count + 1;
            dr["mFItemID"] = item;
            dr["mFQty"] = qty;
            dr["mFPrice"] = price;
            dr["mFActualPrice"] = price;
            // A fresh line has actual equal to list values, discount 1 and no discount or
            // reduction, so any later change comes only from the promotion code under test.
            dr["mFAmount"] = qty * price;
            dr["mFActualAmount"] = qty * price;
            dr["mFDisAmount"] = 0m;
            dr["mFDiscount"] = 1m;
            dr["mFReduceAmount"] = 0m;
            dr["mFPOSType"] = 1;
            dr["mFDataType"] = 1;
            dr["mFPromType"] = 0;
            dr["mFDis_Count"] = 0;
            dr["mlb_ID"] = 0;
            dr["mFSendForFlag"] = 0;
            dt.Rows.Add(dr);
            return dr;
        }

        /// <summary>
        /// Columns come back as object; converting lets decimal asserts compare values regardless
        /// of the stored numeric type.
        /// </summary>
        static decimal D(object o) { return Convert.ToDecimal(o); }

        /// <summary>
        /// Set 9501 at 8 plus 9502 at 2; the bill has two 9501 and one 9502, so only one set forms.
        /// 9501 pays 8 + 10 = 18 with 2 off, 9502 pays 2. The 25 passed is the bill total, 2 × 10 +
        /// 5.
        /// </summary>
        [Fact]
        public void CombinationPriceChargesTheSetsInTheBillAtTheSetPrice()
        {
            Goods(9501, 10); Goods(9502, 5);
            Largess(9501, 91, "0, 0, 0, 0, 0, 0", "9501, 1, 8", "9502, 1, 2");
            DataTable dt = Detail();
            DataRow a = Line(dt, 9501, 2, 10), b = Line(dt, 9502, 1, 5);

            SysLargessMade lrg = new SysLargessMade();
            // SetLargessSomeFor is called before SetLargessSome here and in the cancel test, where
            // the state it keeps lets SetLargessSomeUn restore the lines.
            lrg.SetLargessSomeFor(dt);
            lrg.SetLargessSome(dt, 0, 25);

            Assert.Equal(18m, D(a["mFActualAmount"]));     // 一套按 8，另一个按原价 10
            Assert.Equal(2m, D(a["mFDisAmount"]));
            Assert.Equal(190, a["mFPromType"]);
            Assert.Equal(2m, D(b["mFActualAmount"]));
            Assert.Equal(2m, D(b["mFActualPrice"]));
        }

        /// <summary>
        /// Same set as above, but 9503 is on two separate lines of 1; the first takes the set price
        /// 8, the second stays at 10 with promotion type 0, and 9504 still pays 2.
        /// </summary>
        [Fact]
        public void GoodsOnSeveralLinesGetTheSetPriceOnlyForTheSetsInTheBill()
        {
            Goods(9503, 10); Goods(9504, 5);
            Largess(9503, 91, "0, 0, 0, 0, 0, 0", "9503, 1, 8", "9504, 1, 2");
            DataTable dt = Detail();                      // 不合并行：同一商品扫了两次
            DataRow a1 = Line(dt, 9503, 1, 10), a2 = Line(dt, 9503, 1, 10), b = Line(dt, 9504, 1, 5);

            // No SetLargessSomeFor call is made here; the pricing still applies.
            new SysLargessMade().SetLargessSome(dt, 0, 25);

            Assert.Equal(8m, D(a1["mFActualAmount"]));
            Assert.Equal(10m, D(a2["mFActualAmount"]));   // 只有一套
            Assert.Equal(0, CommFunc.ConvertDBNullToInt32(a2["mFPromType"]));
            Assert.Equal(2m, D(b["mFActualAmount"]));
        }

        /// <summary>
        /// After pricing the set (9505 at 8), cancelling must put every field back to the values
        /// Line gave: 10, 10, no discount, 5 for 9506 and flag 0.
        /// </summary>
        [Fact]
        public void CancelledPaymentGivesTheLinesBackThePricesTheyHadBeforeCheckout()
        {
            Goods(9505, 10); Goods(9506, 5);
            Largess(9505, 91, "0, 0, 0, 0, 0, 0", "9505, 1, 8", "9506, 1, 2");
            DataTable dt = Detail();
            DataRow a = Line(dt, 9505, 1, 10), b = Line(dt, 9506, 1, 5);
            SysLargessMade lrg = new SysLargessMade();
            lrg.SetLargessSomeFor(dt);
            lrg.SetLargessSome(dt, 0, 15);
            Assert.Equal(8m, D(a["mFActualAmount"]));

            lrg.SetLargessSomeUn(dt);      // 付款窗口取消

            Assert.Equal(10m, D(a["mFActualAmount"]));
            Assert.Equal(10m, D(a["mFActualPrice"]));
            Assert.Equal(0m, D(a["mFDisAmount"]));
            Assert.Equal(5m, D(b["mFActualAmount"]));
            Assert.Equal(0, a["mFSendForFlag"]);
        }

        /// <summary>
        /// 9511 gives 6 × 10 = 60, over the 50 threshold, so one 9512 is exchanged at 1. The line
        /// of 3 is cut to 2 (2 × 5 = 10) and a new third row holds the exchanged one at price 1
        /// with 5 − 1 = 4 off.
        /// </summary>
        [Fact]
        public void ExchangePurchaseSplitsTheExchangedQuantityOffAtTheExchangePrice()
        {
            Goods(9511, 10); Goods(9512, 5);
            Largess(9512, 1, "50, 1000, 0, 0, 0, 0", "9512, 1, 1");     // 满 50 元 1 元换购 1 个
            DataTable dt = Detail();
            Line(dt, 9511, 6, 10);
            DataRow b = Line(dt, 9512, 3, 5);

            // 75 is the bill total, 60 + 3 × 5.
            new SysLargessMade().SetLargessSome1(dt, 0, 75);

            Assert.Equal(3, dt.Rows.Count);
            Assert.Equal(2m, D(b["mFQty"]));
            Assert.Equal(10m, D(b["mFActualAmount"]));
            DataRow n = dt.Rows[2];
            Assert.Equal(9512, n["mFItemID"]);
            Assert.Equal(1m, D(n["mFQty"]));
            Assert.Equal(1m, D(n["mFActualPrice"]));
            Assert.Equal(1m, D(n["mFActualAmount"]));
            Assert.Equal(4m, D(n["mFDisAmount"]));
            Assert.Equal(121, n["mFPromType"]);
        }

        /// <summary>
        /// Here the exchanged quantity 2 equals the whole line, so no row is added; the line
        /// becomes 2 × 1 = 2 with 10 − 2 = 8 off. 70 is 60 + 2 × 5.
        /// </summary>
        [Fact]
        public void ExchangeOfAWholeLineMarksTheLineAsExchanged()
        {
            Goods(9513, 10); Goods(9514, 5);
            Largess(9514, 1, "50, 1000, 0, 0, 0, 0", "9514, 2, 1");     // 满 50 元 1 元换购 2 个
            DataTable dt = Detail();
            Line(dt, 9513, 6, 10);
            DataRow b = Line(dt, 9514, 2, 5);

            new SysLargessMade().SetLargessSome1(dt, 0, 70);

            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal(2m, D(b["mFActualAmount"]));
            Assert.Equal(8m, D(b["mFDisAmount"]));
            Assert.Equal(121, b["mFPromType"]);
        }

        // 收银窗口 A_SetLargess 读给赠品窗口的可选赠品
        static DataTable LargessSets()
        {
            // Reads the gift choices SetLargessMade writes to t_FL_LargessSets, joined to the head
            // for its number and to goods and unit for display; the inner join to ProductUnit
            // drops rows whose goods unit is missing, hence Unit().
            return Rows(@"SELECT b.KInterID, b.PLKdh, a.*, c.FNumber, c.prtm, c.prmc, c.ggxh, d.UnitName
                    FROM dbo.t_FL_LargessSets AS a INNER JOIN
                      dbo.Pr_LargessK AS b ON a.mFGroupID = b.KInterID INNER JOIN
                      dbo.ProductK AS c ON a.mFItemID = c.FItemID INNER JOIN
                      dbo.ProductUnit AS d ON c.UnitID = d.FUnitID order by b.KInterID,a.mFEntryID");
        }

        static void Unit()
        {
            // The existence check makes the seed repeatable across tests and runs.
            Local("if not exists(select * from ProductUnit where FUnitID = 1) insert into ProductUnit(FUnitID, UnitName) values (1, '个')");
        }

        /// <summary>
        /// Buying one 9521 meets quantity 1 of the head goods, so one gift row for 9522 is
        /// expected, with 9521 recorded as its parent.
        /// </summary>
        [Fact]
        public void BuyOneGetOneOffersTheGiftOfTheBoughtGoods()
        {
            Unit(); Goods(9521, 10); Goods(9522, 3);
            Largess(9521, 0, "0, 0, 0, 9521, 1, 0", "9522, 1, 0");     // 买 9521 送 9522
            DataTable dt = Detail();
            Line(dt, 9521, 1, 10);

            SysLargessMade lrg = new SysLargessMade();
            // SetLargessData takes the bill before SetLargessMade computes the gift sets.
            lrg.SetLargessData(dt);
            lrg.SetLargessMade();

            DataTable sets = LargessSets();
            Assert.Equal(1, sets.Rows.Count);
            Assert.Equal(9522, sets.Rows[0]["mFItemID"]);
            Assert.Equal(9521, sets.Rows[0]["mFParentID"]);
            Assert.Equal(1m, D(sets.Rows[0]["mFQty"]));
            Assert.Equal("买一送一促销", sets.Rows[0]["mFSetName"]);
        }

        /// <summary>
        /// Only brand 95 counts: 4 × 30 = 120, and 120 reaches 50 twice, so two gifts; the brand 96
        /// line of 40 adds nothing even though the bill total is 160.
        /// </summary>
        [Fact]
        public void AmountGiftOfABrandCountsOnlyThatBrandsGoodsAndDoublesPerStep()
        {
            Unit(); Goods(9523, 30, 0, 95); Goods(9524, 40, 0, 96); Goods(9525, 0);
            // 按品牌(PLKPrsl = 2)：品牌 95 的商品满 50 送 9525，PLKprdj = 1 时每满 50 送一份
            Largess(9523, 1, "50, 1000, 1, 95, 2, 0", "9525, 1, 0");
            DataTable dt = Detail();
            Line(dt, 9523, 4, 30);
            Line(dt, 9524, 1, 40);

            SysLargessMade lrg = new SysLargessMade();
            lrg.SetLargessData(dt);
            lrg.SetLargessMade();

            DataTable sets = LargessSets();
            Assert.Equal(1, sets.Rows.Count);
            Assert.Equal(9525, sets.Rows[0]["mFItemID"]);
            Assert.Equal(2m, D(sets.Rows[0]["mFQty"]));     // 品牌 95 的 120 元，满 50 两次
        }

        /// <summary>
        /// With no brand filter both lines count: 30 + 40 = 70 reaches 50 once, while neither line
        /// alone would.
        /// </summary>
        [Fact]
        public void AmountGiftOfTheWholeStoreCountsTheGoodsOfEveryBrand()
        {
            Unit(); Goods(9526, 30, 0, 95); Goods(9527, 40, 0, 96); Goods(9528, 0);
            Largess(9526, 1, "50, 1000, 0, 0, 0, 0", "9528, 1, 0");     // 全场(PLKPrsl = 0)满 50 送 9528
            DataTable dt = Detail();
            Line(dt, 9526, 1, 30);
            Line(dt, 9527, 1, 40);

            SysLargessMade lrg = new SysLargessMade();
            lrg.SetLargessData(dt);
            lrg.SetLargessMade();

            DataTable sets = LargessSets();
            Assert.Equal(1, sets.Rows.Count);               // 两个品牌合计 70 元
            Assert.Equal(9528, sets.Rows[0]["mFItemID"]);
        }

        /// <summary>
        /// Two 9531 meet the step of 2, so one 9532 becomes free: the line of 2 is cut to a paid 1
        /// at 3, and a new row holds the free one with amount 3, actual 0 and 3 off.
        /// </summary>
        [Fact]
        public void LinkedTicketMakesTheGivenQuantityFree()
        {
            Goods(9531, 10); Goods(9532, 3);
            Largess(9531, 4, "0, 0, 0, 9531, 2, 0", "9532, 1, 0");     // 每买 2 个 9531，9532 送 1 个
            DataTable dt = Detail();
            Line(dt, 9531, 2, 10);
            DataRow b = Line(dt, 9532, 2, 3);

            new SysLargessMade().GetLargessSome4(dt);

            Assert.Equal(3, dt.Rows.Count);
            Assert.Equal(1m, D(b["mFQty"]));
            Assert.Equal(3m, D(b["mFActualAmount"]));
            Assert.Equal(124, b["mFPromType"]);
            DataRow n = dt.Rows[2];
            Assert.Equal(9532, n["mFItemID"]);
            Assert.Equal(1m, D(n["mFQty"]));
            Assert.Equal(0m, D(n["mFActualAmount"]));
            Assert.Equal(3m, D(n["mFAmount"]));
            Assert.Equal(3m, D(n["mFDisAmount"]));
        }

        /// <summary>
        /// BeginJe 2 names a pack of two detail lines: one 9541 at 6 and one 9542 at 3. The bill
        /// has two 9542, so one goes into the pack and the extra is split into a new row at the
        /// list price 4 with mFDis_Count 0, while the packed lines carry the promotion number 9541.
        /// </summary>
        [Fact]
        public void PackPriceAppliesToTheGoodsOfACompletePackAtCheckout()
        {
            Goods(9541, 8); Goods(9542, 4);
            Largess(9541, 93, "2, 0, 0, 0, 0, 0", "9541, 1, 6", "9542, 1, 3");    // BeginJe：打包的明细行数
            DataTable dt = Detail();
            DataRow a = Line(dt, 9541, 1, 8), b = Line(dt, 9542, 2, 4);

            new SysLargessMade().SetLargessPack(dt, 77);

            Assert.Equal(3, dt.Rows.Count);
            Assert.Equal(6m, D(a["mFActualAmount"]));
            Assert.Equal(9541, a["mFDis_Count"]);
            Assert.Equal(1m, D(b["mFQty"]));
            Assert.Equal(3m, D(b["mFActualAmount"]));
            Assert.Equal(9541, b["mFDis_Count"]);
            DataRow n = dt.Rows[2];                       // 多出的一个按原价
            Assert.Equal(9542, n["mFItemID"]);
            Assert.Equal(1m, D(n["mFQty"]));
            Assert.Equal(4m, D(n["mFActualAmount"]));
            Assert.Equal(0, n["mFDis_Count"]);
        }

        /// <summary>
        /// Each first-group goods pairs with its own share of the second group: two 9543 take one
        /// 9545 and two 9544 take another, so 9543 pays 2 × 6 = 12, 9544 pays 2 × 5 = 10, 9545 pays
        /// 2 × 3 = 6, and no row is split.
        /// </summary>
        [Fact]
        public void CombinedPackPairsEachGoodsOfTheFirstGroupWithTheSecondGroupsOwnQuantity()
        {
            Goods(9543, 8); Goods(9544, 7); Goods(9545, 4);
            // 组合打包(FSaleType = 1)：第一组 9543 或 9544 每 2 个配第二组 9545 每 1 个
            Largess(9543, 93, "2, 0, 0, 0, 0, 0", "9543, 2, 6", "9544, 2, 5", "9545, 1, 3");
            // Marks the pack as combined and sets the group of each detail: 9545 in group 2, the
            // others in group 1.
            Local(@"update Pr_LargessK set FSaleType = 1 where KInterID = 9543
                update Pr_LargessMx set mFItemType = case MFitemID when 9545 then 2 else 1 end where MInterID = 9543");
            DataTable dt = Detail();
            DataRow a = Line(dt, 9543, 2, 8), c = Line(dt, 9544, 2, 7), b = Line(dt, 9545, 2, 4);

            new SysLargessMade().SetLargessPack(dt, 78);

            Assert.Equal(3, dt.Rows.Count);
            Assert.Equal(12m, D(a["mFActualAmount"]));
            Assert.Equal(10m, D(c["mFActualAmount"]));
            Assert.Equal(6m, D(b["mFActualAmount"]));
        }

        /// <summary>
        /// Invokes a private instance handler by name; GetMethod returns null for a wrong name, so
        /// Invoke then throws, and an exception inside the handler arrives wrapped in
        /// TargetInvocationException.
        /// </summary>
        static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>
        /// Seeds goods 9551 and 9553 in category 9552, and also a goods whose id is 9552, so the
        /// test can see that the category row of the pack is not added as that goods.
        /// </summary>
        [Fact]
        public void PackWindowAddsTheFixedGoodsAndTheScannedGoodsOfTheCategoryAtPackPrices()
        {
            Unit(); Goods(9551, 5, 9552); Goods(9552, 9); Goods(9553, 4, 9552);
            Local(@"delete from ProductLb where LB_ID = 9552
                insert into ProductLb(LB_ID, lb_zdm, lb_mc, lb_fl, lb_jb) values (9552, '9552', '打包分类', 0, 1)");
            Largess(9551, 93, "2, 0, 0, 0, 0, 0", "9551, 1, 5");
            // The update sets PLMxPrje on the one existing detail before the category row is
            // added; the category row (mFDataType 0) allows 2 goods of category 9552 at 3 each.
            Local(@"update Pr_LargessK set FPackCode = 'DB9551', FPackName = '早餐包' where KInterID = 9551
                update Pr_LargessMx set PLMxPrje = 4 where MInterID = 9551
                insert into Pr_LargessMx(MEntryID, MInterID, mEntryNO, mFDataType, mFItemType, MFitemID, PLMxprsl, PLMxprdj, PLMxPrje)
                values (95519, 9551, 2, 0, 0, 9552, 2, 3, 2)");       // 分类 9552 任选 2 个，每个 3 元

            // 收银窗口 A_SetLargessPack 这样打开
            frmSelLargessPack frm = new frmSelLargessPack();
            frm.sCodeBar = "DB9551";
            frm.sMemberNum = "";
            // The window is shown modelessly so its private handlers can be driven directly and
            // its grid source read.
            frm.Show();
            DataTable dt = (DataTable)frm.binDetail.DataSource;
            Assert.Equal(1, dt.Rows.Count);       // 只有固定商品；分类的编号不是商品
            // 删掉固定商品再扫回来：计数记在该商品上，不动它所在分类的计数
            using (Timer t = new Timer { Interval = 300 })
            {
                // A Windows Forms timer ticks on the UI thread, so boxes of that type opened
                // during the delete and rescan are closed every 300 ms instead of holding the
                // handler call open.
                t.Tick += (s, e) => { foreach (Form box in Application.OpenForms.Cast<Form>().Where(w => w.GetType().Name == "MessageBoxForm").ToList()) box.Close(); };
                t.Start();
                Call(frm, "btnDel_Click", null, EventArgs.Empty);
                frm.txtKey.Text = "G9551";
                Call(frm, "txtKey_KeyDown", frm.txtKey, new KeyEventArgs(Keys.Enter));
            }
            // Two scans of 9553 fill the category allowance of 2; each adds its own row of
            // quantity 1.
            for (int i = 0; i < 2; i++)
            {
                frm.txtKey.Text = "G9553";
                Call(frm, "txtKey_KeyDown", frm.txtKey, new KeyEventArgs(Keys.Enter));
            }
            // An empty code on Enter ends the selection; the window is expected to close with OK.
            frm.txtKey.Text = "";
            Call(frm, "txtKey_KeyDown", frm.txtKey, new KeyEventArgs(Keys.Enter));

            Assert.Equal(DialogResult.OK, frm.DialogResult);
            // One row for the rescanned 9551 and one per scan of 9553; 9551 keeps its price of 5
            // after delete and rescan, and the category goods take the pack price 3 with the pack
            // number 9551.
            Assert.Equal(3, dt.Rows.Count);                // 每扫一个一行
            Assert.Equal(9551, dt.Rows[0]["mFItemID"]);
            Assert.Equal(9553, dt.Rows[1]["mFItemID"]);
            Assert.Equal(5m, D(dt.Rows[0]["mFPrice"]));
            Assert.Equal(9553, dt.Rows[2]["mFItemID"]);
            Assert.Equal(3m, D(dt.Rows[2]["mFPrice"]));
            Assert.Equal(1m, D(dt.Rows[2]["mFQty"]));
            Assert.Equal(9551, dt.Rows[2]["mFDis_Count"]);
            frm.Dispose();
        }

        /// <summary>
        /// Goods list and current price are both 10. At quantity 2 only the plain 9 row applies; at
        /// quantity 3 the quantity row gives 7; adding the store-wide 0.5 row gives 10 × 0.5 = 5,
        /// the lowest. In each case the expected type is 100 plus the mSPtype of the winning row.
        /// </summary>
        [Fact]
        public void SpecialPriceTakesTheLowestOfTheGoodsPriceTheQuantityPriceAndTheShopDiscount()
        {
            Local(@"delete from SalesPromotion where MInterID = 9581
                insert into SalesPromotion(MEntryID, MInterID, mStID, mTime_Begin, mTime_End, mFitemID, mState, mSp_Price, mSp_Qty, mSPtype)
                values (95811, 9581, 1, GETDATE() - 1, GETDATE() + 1, 9581, 1, 9, 0, 0)
                insert into SalesPromotion(MEntryID, MInterID, mStID, mTime_Begin, mTime_End, mFitemID, mState, mSp_Price, mSp_Qty, mSPtype)
                values (95812, 9581, 1, GETDATE() - 1, GETDATE() + 1, 9581, 1, 7, 3, 2)");
            SysFunction fun = new SysFunction();
            int iPromType = 0;
            // The ref argument receives the type of the price chosen; the test reuses one variable
            // across calls.
            Assert.Equal(9m, fun.GetSpPrice(1, 9581, 2, 10, 10, ref iPromType));
            Assert.Equal(100, iPromType);
            Assert.Equal(7m, fun.GetSpPrice(1, 9581, 3, 10, 10, ref iPromType));    // 买满 3 个
            Assert.Equal(102, iPromType);
            Local(@"insert into SalesPromotion(MEntryID, MInterID, mStID, mTime_Begin, mTime_End, mFitemID, mState, mSp_Price, mSp_Qty, mSPtype)
                values (95813, 9581, 1, GETDATE() - 1, GETDATE() + 1, 0, 1, 0.5, 0, 10)");    // 全场 5 折
            Assert.Equal(5m, fun.GetSpPrice(1, 9581, 3, 10, 10, ref iPromType));
            Assert.Equal(110, iPromType);
        }

        /// <summary>
        /// The seed is an hour-long window in the half of the day that does not hold the current
        /// time: 13:00 to 14:00 before noon, else 01:00 to 02:00, so the first lookup is always
        /// outside it.
        /// </summary>
        [Fact]
        public void TimedDiscountHoldsOnlyWithinItsHoursOfTheDay()
        {
            string sDay = DateTime.Now.ToString("yyyy-MM-dd");
            // The string closes the first quote and opens the second, so with the quotes in the
            // insert it forms two date-time literals.
            string sOff = DateTime.Now.Hour < 12 ? "13:00:00', '" + sDay + " 14:00:00" : "01:00:00', '" + sDay + " 02:00:00";
            Local(@"delete from SalesPromotion where MInterID = 9582
                insert into SalesPromotion(MEntryID, MInterID, mStID, mTime_Begin, mTime_End, mFitemID, mState, mSp_Price, mSp_Qty, mSPtype)
                values (95821, 9582, 1, '" + sDay + " " + sOff + "', 9582, 1, 0.5, 0, 11)");
            SysFunction fun = new SysFunction();
            int iPromType = 0;
            // Outside the window the goods price 10 stands and the type is 0.
            Assert.Equal(10m, fun.GetSpPrice(1, 9582, 1, 10, 10, ref iPromType));    // 不在折扣时段
            Assert.Equal(0, iPromType);
            // Widening the window to the whole day puts now inside it, so the 0.5 discount gives
            // 5.
            Local("update SalesPromotion set mTime_Begin = '" + sDay + " 00:00:00', mTime_End = '" + sDay + " 23:59:59' where MEntryID = 95821");
            Assert.Equal(5m, fun.GetSpPrice(1, 9582, 1, 10, 10, ref iPromType));
            Assert.Equal(111, iPromType);
        }

        /// <summary>
        /// The member holds a 0.9 discount card, giving 10 × 0.9 = 9, and goods 9583 has a member
        /// promotion price 9.5. With equal priorities the lower 9 wins; after priorities change,
        /// the promotion is taken at 9.5.
        /// </summary>
        [Fact]
        public void MemberPriceTakesTheKindWithTheHigherPriorityThenTheLowerPrice()
        {
            Goods(9583, 10);
            Local(@"delete from VIP_Group where VGItemID = 958
                insert into VIP_Group(VGItemID, VG_mc, VIPCardLx) values (958, '折扣卡', 1)
                delete from VIP_UserInfo where VIP_InterID = 9583
                insert into VIP_UserInfo(VIP_InterID, VIP_VGID, CardNo, VIPagio, UserName) values (9583, 958, 'K9583', 0.9, '会员')
                delete from SalesPromotion where MInterID = 9583
                insert into SalesPromotion(MEntryID, MInterID, mStID, mTime_Begin, mTime_End, mFitemID, mState, mSp_Price, mSp_Qty, mSPtype)
                values (95831, 9583, 1, GETDATE() - 1, GETDATE() + 1, 9583, 1, 9.5, 0, 3)");     // 会员促销价 9.5
            SysFunction fun = new SysFunction();
            int iPromType = 0;
            // These SysVar priorities are static and not reset by the constructor, so the test
            // sets all three before the first lookup.
            SysVar.iVipPrice_Base = 0; SysVar.iVipPrice_Prom = 0; SysVar.iVipPrice_TDis = 0;
            Assert.Equal(9m, fun.GetVipPrice(9583, 9583, 10, ref iPromType));         // 同级取低价：折扣卡 9 折
            SysVar.iVipPrice_Prom = 2; SysVar.iVipPrice_Base = 1;
            Assert.Equal(9.5m, fun.GetVipPrice(9583, 9583, 10, ref iPromType));       // 会员促销优先
        }

        /// <summary>
        /// The promotion detail with mFDataType 2 points at member group 959 with rate 0.8, and the
        /// head links date list 9591 through FSProDateID.
        /// </summary>
        [Fact]
        public void MemberDiscountOnFixedDatesHoldsOnlyOnTheListedDays()
        {
            Local(@"delete from VIP_UserInfo where VIP_InterID = 9591
                insert into VIP_UserInfo(VIP_InterID, VIP_VGID, CardNo, VIPagio, UserName, Birthday) values (9591, 959, 'K9591', 0.95, '周一', '1990-01-01')
                delete from SalesProDateList where FItemID = 9591
                insert into SalesProDateList(FItemID) values (9591)");
            Largess(9591, 92, "0, 0, 0, 0, 0, 0", "959, 0, 0.8");
            Local("update Pr_LargessMx set mFDataType = 2 where MInterID = 9591 update Pr_LargessK set FSProDateID = 9591 where KInterID = 9591");
            SysFunction fun = new SysFunction();

            // No FDay column is set yet, so the member's own 0.95 rate is returned.
            Assert.Equal(0.95m, fun.GetSalesProDate(9591, 0, 0.95m));     // 今天不在所列日期内
            // Builds the column from today's two-digit day, so on the 7th it sets FDay07; the 0.8
            // rate then applies.
            Local("update SalesProDateList set FDay" + DateTime.Now.ToString("dd") + " = 1 where FItemID = 9591");
            Assert.Equal(0.8m, fun.GetSalesProDate(9591, 0, 0.95m));
        }

        /// <summary>
        /// Runs the SQL on the head office through the web service; any result other than an empty
        /// string fails the test.
        /// </summary>
        static void Office(string sql) { Assert.Equal("", RmoWebService.SetPosExecuteSQL(sql)); }

        /// <summary>
        /// Head office holds a promotion with a row for store 0 and a row for store 2, a price
        /// adjustment for store 1, and a gift promotion for store 0; the download must bring store
        /// 0 and store 1 rows and skip store 2.
        /// </summary>
        [Fact]
        public void DownloadBringsTheHeadOfficePromotionsOnceAndTheyTakeEffect()
        {
            Office(@"delete from SalesPromotion where MInterID = 9561 delete from SalesPriceAdjust where MInterID = 9562
                delete from Pr_LargessMx where MInterID = 9563 delete from Pr_LargessK where KInterID = 9563
                insert into SalesPromotion(MEntryID, MInterID, mStID, mTime_Begin, mTime_End, MFitemID, mState, mSp_Price, mSp_Qty, mSPtype)
                values (95611, 9561, 0, GETDATE() - 1, GETDATE() + 1, 9561, 1, 7, 0, 0)
                insert into SalesPromotion(MEntryID, MInterID, mStID, mTime_Begin, mTime_End, MFitemID, mState, mSp_Price, mSp_Qty, mSPtype)
                values (95612, 9561, 2, GETDATE() - 1, GETDATE() + 1, 9562, 1, 1, 0, 0)
                insert into SalesPriceAdjust(MEntryID, MInterID, MFitemID, VSPMx_ndj, VSP_StarDt, VSP_EndDt, VSPstate, VSP_stid)
                values (95621, 9562, 9561, 12, GETDATE() - 1, GETDATE() + 1, 1, 1)
                insert into Pr_LargessK(KInterID, PLKdh, PLstID, BeginDate, EndDate, KFitemID, PLKprsl, PLKshbz, PLtype, PLstate)
                values (9563, 'MZ9563', 0, GETDATE() - 1, GETDATE() + 1, 9561, 1, 1, 0, 1)
                insert into Pr_LargessMx(MEntryID, MInterID, mEntryNO, MFitemID, PLMxprsl, PLMxprdj) values (95631, 9563, 1, 9562, 1, 0)");
            // Removes any local copy of the adjustment so the row asserted below can only have
            // come from the download.
            Local("delete from SalesPriceAdjust where MInterID = 9562");

            Assert.Equal("", SysDownRmoData.A_DownSalesPro(false));

            DataTable dtSp = Rows("select * from SalesPromotion where MInterID = 9561");
            Assert.Equal(1, dtSp.Rows.Count);                  // 另一门店的明细不下发
            Assert.Equal(1, Rows("select * from SalesPriceAdjust where MInterID = 9562 and VSPMx_ndj = 12").Rows.Count);
            Assert.Equal(1, Rows("select * from Pr_LargessMx where MInterID = 9563 and MFitemID = 9562").Rows.Count);
            // The head was stored under PLstID 0 at head office and is expected locally under
            // store 1.
            Assert.Equal(1, Rows("select * from Pr_LargessK where KInterID = 9563 and PLstID = 1").Rows.Count);
            // The downloaded gift promotion is expected to be in effect after the download, as
            // this flag shows.
            Assert.Equal(1, SysVar.aLargess_Type[0]);
            int iPromType = 0;
            Assert.Equal(7m, new SysFunction().GetSpPrice(1, 9561, 1, 10, 10, ref iPromType));

            // 再次下载：本地的单不再被改写
            Local("update SalesPromotion set mSp_Price = 6 where MEntryID = 95611");
            // The second download must leave the local row changed to 6, so rows already present
            // are not overwritten.
            Assert.Equal("", SysDownRmoData.A_DownSalesPro(false));
            Assert.Equal(6m, D(Rows("select mSp_Price from SalesPromotion where MEntryID = 95611").Rows[0][0]));
        }
    }
}
