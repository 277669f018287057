/*
 * Drives the sales window frmMainWin the way a cashier would, then checks the bill lines, the
 * total labels and the rows written to the database. Key presses go through the window's private
 * key handler, and member and recovery actions go through private methods, all reached by
 * reflection. The constructor resets the global SysVar session to a logged-in state before every
 * test. It inserts the product, promotion, price-adjustment, member and cashier-rights rows only
 * once. All tests share the one "LocalDb" database, so rows left by one test, such as held bills
 * or user-log entries, stay for later tests. Every test builds a fresh window.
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
    // 销售窗口（frmMainWin）：按收银员所按的键操作，SysVar 设为登录后的状态
    [Collection("LocalDb")]
    public class SaleTests
    {
        /// <summary>
        /// Static, so the seed rows are inserted once per run even though xUnit builds a new
        /// instance for every test. A second run of the same inserts would reuse the same explicit
        /// IDs.
        /// </summary>
        static bool seeded;

        /// <summary>
        /// Runs before each test, so it undoes SysVar changes made by earlier tests, such as
        /// bMergedRowFlag, mFScaleVipPrice or iUserID = 71.
        /// </summary>
        public SaleTests(LocalDb db)
        {
            SysVar.sLocalCon = db.ConnectionString;
            SysVar.iUserID = 1; SysVar.sUCode = "001"; SysVar.sUName = "管理员"; SysVar.iClassID = 1;
            SysVar.iStockID = 1; SysVar.iClientPosID = 1; SysVar.sPosNumber = "01"; SysVar.bWebServiceFlag = false;
            SysVar.iPrDecimal = 4; SysVar.iCustShowSpec = 0; SysVar.bMergedRowFlag = false; SysVar.iScaleConvert = 0;
            SysVar.iCodeBarVerify = 0; SysVar.mFScaleSpPrice = 0; SysVar.mFScaleVipPrice = 0; SysVar.iDcPointQtyUn = 0;
            SysVar.iVipPrice_Base = 0; SysVar.iVipPrice_Prom = 0; SysVar.iVipPrice_TDis = 0;
            if (seeded) return;
            seeded = true;
            // An empty string from ExecuteSQL counts as success, so any returned error text fails
            // the setup. The tests rely on these prices. Item 7101 has a retail price of 12.5 and
            // a member price of 10. Item 7102 has a retail price of 8, a member price of 7, a
            // promotion at 6.5 and a price adjustment to 9. Item 7103 has a retail price of 20, a
            // member price of 18 and no barcode. Cashier 71 has no cancel right and a lowest
            // allowed discount of 0.8.
            Assert.Equal("", DataHelperLocal.ExecuteSQL(@"
                insert into ProductUnit(FUnitID, UnitName) values (71, '个')
                insert into ProductLb(LB_ID, lb_zdm, lb_mc, lb_fl, lb_jb) values (71, '71', '饮料', 0, 1)
                insert into ProductK(FItemID, FNumber, Przdm, prtm, prmc, UnitID, UnitXS, prlbID, lsj, vipdj, pfj, Fcompagesflag, FPriceMode, isuse)
                    values (7101, '71001', 71001, '6900000071011', '可乐', 71, 1, 71, 12.5, 10, 0, 0, 0, 1)
                insert into ProductK(FItemID, FNumber, Przdm, prtm, prmc, UnitID, UnitXS, prlbID, lsj, vipdj, pfj, Fcompagesflag, FPriceMode, isuse)
                    values (7102, '71002', 71002, '6900000071028', '雪碧', 71, 1, 71, 8, 7, 0, 0, 0, 1)
                insert into ProductK(FItemID, FNumber, Przdm, prtm, prmc, UnitID, UnitXS, prlbID, lsj, vipdj, pfj, Fcompagesflag, FPriceMode, isuse)
                    values (7103, '71003', 71003, '', '苹果', 71, 1, 71, 20, 18, 0, 0, 1, 1)
                insert into SalesPromotion(MEntryID, MInterID, mStID, mTime_Begin, mTime_End, mFitemID, mState, mSp_Price, mSp_Qty, mSPtype)
                    values (7101, 7101, 1, '2020-01-01', '2099-12-31', 7102, 1, 6.5, 0, 0)
                insert into SalesPriceAdjust(MEntryID, MInterID, MFitemID, VSPMx_ndj, VSPstate) values (7101, 7101, 7102, 9, 1)
                insert into VIP_Group(VGItemID, VG_mc, VIPCardLx, VG_salesdj) values (71, '金卡', 2, 'vipdj')
                insert into VIP_UserInfo(VIP_InterID, VIP_VGID, CardNo, VIPagio, UserName, mSpareFs) values (7101, 71, 'V7101', 1, '张三', 30)
                insert into handlers(haID, hazdm, hamc, ha_grID) values (71, '071', '收银员', 71)
                insert into ha_RestrictPos(MPos_haID, mCancelOrder, mOnePr_Agio, mOrderAgio, mMaxPr_Agio) values (71, 0, 1, 1, 0.8)"));
        }

        /// <summary>
        /// Puts the typed text into txtSendKey, where the handler reads it, then calls the private
        /// txtInput_KeyDown with a null sender. When typed is null, the box keeps its current text.
        /// </summary>
        static void Key(frmMainWin f, Keys key, string typed = null)
        {
            if (typed != null) f.txtSendKey.Text = typed;
            typeof(frmMainWin).GetMethod("txtInput_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(f, new object[] { null, new KeyEventArgs(key) });
        }

        /// <summary>
        /// The bill lines are the DataTable behind binDetail, so row order is the order in which
        /// lines were added.
        /// </summary>
        static DataTable Lines(frmMainWin f) { return (DataTable)f.binDetail.DataSource; }

        [Fact]
        public void ScanningACodeAddsALineWithItsPriceAndTheTotals()
        {
            frmMainWin f = new frmMainWin();
            Key(f, Keys.Enter, "6900000071011");
            // Item 7102 has a promotion and a price adjustment.
            Key(f, Keys.Enter, "71002");     // 按商品编码，特价商品
            Assert.Equal(2, Lines(f).Rows.Count);
            DataRow dr = Lines(f).Rows[0];
            Assert.Equal(7101, dr["mFItemID"]);
            Assert.Equal("可乐", dr["mFName"]);
            Assert.Equal(12.5m, dr["mFActualPrice"]);
            // The line price comes from the adjustment (9), not the retail price (8), while the
            // actual price is the promotion price.
            Assert.Equal(9m, Lines(f).Rows[1]["mFPrice"]);     // 最近的调价 9 代替零售价 8
            Assert.Equal(6.5m, Lines(f).Rows[1]["mFActualPrice"]);
            Assert.Equal(100, Lines(f).Rows[1]["mFPromType"]);
            Assert.Equal("", f.txtSendKey.Text);
            // lbMoney adds the actual prices, 12.5 + 6.5 = 19.00. lblAmount adds the line prices,
            // 12.5 + 9 = 21.50.
            Assert.Equal("19.00", f.lbMoney.Text);
            Assert.Equal("21.50", f.lblAmount.Text);
            Assert.Equal("2", f.lbQty.Text);
            // checkExit reports false while the bill still has lines.
            Assert.False(f.checkExit());
        }

        [Fact]
        public void MergedLinesAddTheQuantityAndScaleCodesGiveTheWeight()
        {
            // With merging on, a second scan of the same item adds to the quantity of the existing
            // line instead of adding a row.
            SysVar.bMergedRowFlag = true;
            frmMainWin f = new frmMainWin();
            Key(f, Keys.Enter, "71001");
            Key(f, Keys.Enter, "71001");
            Key(f, Keys.Enter, "2071003012507");   // 苹果 1.250 kg
            Assert.Equal(2, Lines(f).Rows.Count);
            Assert.Equal(2m, Lines(f).Rows[0]["mFQty"]);
            // 2 × 12.5 = 25.
            Assert.Equal(25m, Lines(f).Rows[0]["mFActualAmount"]);
            Assert.Equal(1.25m, Lines(f).Rows[1]["mFQty"]);
            // 25 for the cola, plus 1.25 kg of apples × 20 = 25, gives 50.00.
            Assert.Equal("50.00", f.lbMoney.Text);
        }

        [Fact]
        public void AnAttachedMemberGetsTheMemberPrice()
        {
            SysVar.mFScaleVipPrice = 1;     // 称重商品也用会员价
            frmMainWin f = new frmMainWin();
            Key(f, Keys.Enter, "71001");
            // Attaching a member after a line exists reprices that line, so 12.5 becomes the
            // member price of 10.
            typeof(frmMainWin).GetMethod("A_GetVipData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { 7101 });
            Assert.Equal(10m, Lines(f).Rows[0]["mFActualPrice"]);
            Key(f, Keys.Enter, "71002");    // 会员价 7，特价 6.5：取低者
            Key(f, Keys.Enter, "71001");
            Assert.Equal(6.5m, Lines(f).Rows[1]["mFActualPrice"]);
            Assert.Equal(10m, Lines(f).Rows[2]["mFActualPrice"]);
            Key(f, Keys.Enter, "2071003012507");    // 苹果 1.250 kg，会员价 18
            // The total is 10 + 6.5 + 10 + 1.25 × 18 (22.5) = 49.00.
            Assert.Equal("49.00", f.lbMoney.Text);
            // 去掉会员：会员名和积分也不再显示，称重商品回到零售价
            typeof(frmMainWin).GetMethod("A_GetVipDataUn", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, null);
            Assert.Equal("", f.txtCardNo.Text + f.txtVipName.Text + f.txtSpareFs.Text);
            // Row 3 is the weighed line, which goes back to its retail price of 20.
            Assert.Equal(20m, Lines(f).Rows[3]["mFActualPrice"]);
            // 在输入窗口取消会员：优惠金额是原金额减实收
            typeof(frmMainWin).GetMethod("A_GetVipData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { 7101 });
            // After re-attaching the member, A_SetRecoverData is expected to leave each line's
            // discount equal to its amount minus its actual amount.
            typeof(frmMainWin).GetMethod("A_SetRecoverData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, null);
            Assert.All(Lines(f).Rows.Cast<DataRow>(), dr => Assert.Equal((decimal)dr["mFAmount"] - (decimal)dr["mFActualAmount"], dr["mFDisAmount"]));
        }

        [Fact]
        public void QuantityPriceAndDiscountKeysChangeTheCurrentLine()
        {
            frmMainWin f = new frmMainWin();
            Key(f, Keys.Enter, "71001");
            // Multiply sets the quantity of the current line: 3 × 12.5 = 37.5.
            Key(f, Keys.Multiply, "3");
            Assert.Equal(37.5m, Lines(f).Rows[0]["mFActualAmount"]);
            // Home sets the price: 3 × 10 = 30.
            Key(f, Keys.Home, "10");
            Assert.Equal(30m, Lines(f).Rows[0]["mFActualAmount"]);
            // Divide applies a discount rate to the retail price, not to the price set by Home: 3
            // × 12.5 × 0.9 = 33.75.
            Key(f, Keys.Divide, "0.9");
            Assert.Equal(33.75m, Lines(f).Rows[0]["mFActualAmount"]);
            Assert.Equal("33.75", f.lbMoney.Text);
            // lblAmount still shows the undiscounted amount, 3 × 12.5.
            Assert.Equal("37.50", f.lblAmount.Text);
        }

        [Fact]
        public void DeleteRemovesTheLineAndCancelClearsTheBill()
        {
            frmMainWin f = new frmMainWin();
            // Without a BindingContext the grid has no current row while the window is not shown,
            // and Delete works on the current row.
            f.gridPos.BindingContext = f.BindingContext;    // 如显示出来的窗口所给
            Key(f, Keys.Enter, "71001");
            Key(f, Keys.Enter, "71002");
            // Delete removes the current line, the last one scanned, which is item 7102, so only
            // the 12.50 cola remains.
            Key(f, Keys.Delete);
            Assert.Equal(1, Lines(f).Rows.Count);
            Assert.Equal("12.50", f.lbMoney.Text);
            typeof(frmMainWin).GetMethod("A_GetVipData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { 7101 });
            // 确认取消后所做的（这里不经过询问框本身）
            f.BindPos();
            f.A_SetClearData();
            Assert.Equal(0, Lines(f).Rows.Count);
            Assert.Equal("", f.txtCardNo.Text);
            Assert.Equal(0, ((DataRowView)f.binMaster.Current).Row["mVIP_ID"]);
            Assert.Equal("0.00", f.lbMoney.Text);
            Assert.True(f.checkExit());
        }

        [Fact]
        public void HoldSavesTheBillAndStartsANewOne()
        {
            frmMainWin f = new frmMainWin();
            Key(f, Keys.Enter, "71001");
            Key(f, Keys.Multiply, "2");
            // F11 holds the bill: it is saved to Temp_Pr_PosK/Temp_Pr_PosMx and the window starts
            // an empty bill.
            Key(f, Keys.F11);
            Assert.Equal(0, Lines(f).Rows.Count);
            Assert.Equal("0.00", f.lbMoney.Text);
            // The held head row and its detail rows are joined by KInterID = MInterID.
            DataTable dt = DataHelperLocal.GetDataTable(@"select k.mczyID, k.PRealAmount, m.mFName, m.mFQty from Temp_Pr_PosK k
                inner join Temp_Pr_PosMx m on m.MInterID = k.KInterID where m.mFItemID = 7101");
            Assert.Single(dt.Rows);
            Assert.Equal(1, dt.Rows[0]["mczyID"]);
            // PRealAmount is 2 × 12.5 = 25.
            Assert.Equal(25m, dt.Rows[0]["PRealAmount"]);
            Assert.Equal(2m, dt.Rows[0]["mFQty"]);
        }

        [Fact]
        public void RecallBringsBackEveryHeldLineAndTheTotal()
        {
            // Cashier 71 has no other held bills, so the recall window offers only the bill held
            // here.
            SysVar.iUserID = 71;        // 没有别的挂单的收银员
            frmMainWin f = new frmMainWin();
            f.gridPos.BindingContext = f.BindingContext;    // 如显示出来的窗口所给
            Key(f, Keys.Enter, "71001");
            Key(f, Keys.Enter, "71002");
            Key(f, Keys.Enter, "71001");
            // The detail count before holding, which should return after the recall removes this
            // bill.
            object heldLines = DataHelperLocal.GetValue("select count(*) from Temp_Pr_PosMx");
            Key(f, Keys.F11);
            Timer t = new Timer { Interval = 300 };
            // F12 blocks inside the recall window. This timer ticks from that window's message
            // loop and accepts every open frmGetHandBill.
            t.Tick += (s, e) => { foreach (Form w in Application.OpenForms.Cast<Form>().ToList()) (w as frmGetHandBill)?.DoOK(); };
            t.Start();
            Key(f, Keys.F12);
            t.Dispose();
            Assert.Equal(3, Lines(f).Rows.Count);
            // Recalled lines come back as new rows in the bill table.
            Assert.All(Lines(f).Rows.Cast<DataRow>(), dr => Assert.Equal(DataRowState.Added, dr.RowState));
            // The total is 12.5 + 6.5 + 12.5 = 31.50.
            Assert.Equal("31.50", f.lbMoney.Text);
            // 取出的挂单连同明细从挂单中删除，别的挂单不动
            Assert.Equal(0, DataHelperLocal.GetValue("select count(*) from Temp_Pr_PosMx where MInterID not in (select KInterID from Temp_Pr_PosK)"));
            Assert.Equal(heldLines, DataHelperLocal.GetValue("select count(*) from Temp_Pr_PosMx"));
        }

        [Fact]
        public void RightsAreRefusedWithoutTheRightOrBelowTheDiscountLimit()
        {
            SysVar.iUserID = 71;
            frmMainWin f = new frmMainWin();
            // Cashier 71's mCancelOrder is 0.
            Assert.False(f.A_GetRsPos("mCancelOrder", false, 0, false, false));
            // A right with no matching column is refused.
            Assert.False(f.A_GetRsPos("mNoSuchRight", false, 0, false, false));
            // 0.7 is below the cashier's lowest discount of 0.8.
            Assert.False(f.A_GetRsPos("mOnePr_Agio", false, 0.7m, false, false));
            Assert.True(f.A_GetRsPos("mOnePr_Agio", false, 0.85m, false, true));
            // The last argument true is expected to write one t_UserLog row for the granted right.
            Assert.Equal(1, DataHelperLocal.GetValue("select count(*) from t_UserLog where FUserID = 71 and FKey = 'mOnePr_Agio'"));
            // 在输入框直接打的整单折扣也按最低折扣检查
            Key(f, Keys.Enter, "71001");
            f.txtSendKey.Text = "0.5";
            using (Timer t = new Timer { Interval = 300 })
            {
                // Closes the refusal message box so the click handler can return.
                t.Tick += (s, e) => { foreach (Form box in Application.OpenForms.Cast<Form>().Where(w => w.GetType().Name == "MessageBoxForm").ToList()) box.Close(); };
                t.Start();
                typeof(frmMainWin).GetMethod("btnDisAll_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
            }
            // The 0.5 whole-bill discount was refused, so the line keeps its full 12.5.
            Assert.Equal(12.5m, Lines(f).Rows[0]["mFActualAmount"]);
        }

        [Fact]
        public void GiftLinesAreAddedFreeAndTheCustomerDisplayGetsTheMember()
        {
            frmMainWin f = new frmMainWin();
            Key(f, Keys.Enter, "71001");
            // The last argument, 9, becomes the line's mFGroupID.
            f.AddDataRow_Lg("7102", 2, 0, 0, 5, 7101, 9);       // 在赠品窗口选的赠品
            DataRow dr = Lines(f).Rows[1];
            Assert.Equal(0, dr["mFDataType"]);
            Assert.Equal(8m, dr["mFPrice"]);
            // A gift keeps its retail price, but its actual amount is 0, so the total stays 12.50.
            Assert.Equal(0m, dr["mFActualAmount"]);
            Assert.Equal(9, dr["mFGroupID"]);
            Assert.Equal("12.50", f.lbMoney.Text);
            typeof(frmMainWin).GetMethod("A_GetVipData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { 7101 });
            string shown = null;
            // Captures what the window sends to the customer display.
            f.setMemberCustDisp += (name, amount, integral, state) => shown = name + " " + amount.ToString("0.00") + " " + state;
            f.A_SetMemberCustDisp(false, 1);
            // Expects the member's name and 10.00, the cola at the member price plus the free
            // gift.
            Assert.Equal("张三 10.00 1", shown);
        }
    }
}
