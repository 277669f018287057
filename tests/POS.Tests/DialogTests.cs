/*
 * Tests the cashier's dialogs the way the sales window uses them. Each test sets the controls or
 * fields a caller would set, then calls DoOK or the search method directly. It then checks
 * DialogResult and the field the caller reads back. DialogTests needs no database. DialogDbTests
 * and DataExchangeTests join the "LocalDb" collection and point the static SysVar connection
 * settings at the fixture in their constructors. Each test deletes its own id range (9201…, 9301…,
 * 9401…, 9601…, 9701…) before inserting, so reruns start from the same rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using POS;
using Xunit;

namespace POS.Tests
{
    // 收银界面打开的对话框：设好调用方所设的，调用确定(DoOK)等处理，检查调用方读取的结果
    public class DialogTests
    {
        /// <summary>
        /// Searches the whole control tree of the form (searchAllChildren true). Single throws when
        /// no control or more than one control has the name, and the cast throws on a wrong type.
        /// Either way a renamed control fails the test instead of yielding the wrong one.
        /// </summary>
        static T Find<T>(Form frm, string name) where T : Control
        {
            return (T)frm.Controls.Find(name, true).Single();
        }

        [Fact]
        public void InputKeyGivesTheTypedTextAndRefusesAnEmptyOne()
        {
            // The prompt label is set as a caller sets it. With the key box still empty, DoOK must
            // not close with OK. Once text is typed it closes with OK and leaves the text as typed
            // for the caller to read.
            using (frmInputKey frm = new frmInputKey())
            {
                frm.lbFlag.Text = "请输入退货的原始单号:";
                frm.DoOK();
                Assert.NotEqual(DialogResult.OK, frm.DialogResult);
                frm.txtSendKey.Text = "0120261211 0001";
                frm.DoOK();
                Assert.Equal(DialogResult.OK, frm.DialogResult);
                Assert.Equal("0120261211 0001", frm.txtSendKey.Text);
            }
        }

        [Fact]
        public void InputTxtTakesOnlyANumber()
        {
            using (frmInputTxt frm = new frmInputTxt())
            {
                // A comma decimal with a unit after it is expected to be refused and to leave the
                // dialog open. The plain "2.5" that follows is accepted.
                frm.txtSendKey.Text = "2,5kg";
                frm.DoOK();
                Assert.NotEqual(DialogResult.OK, frm.DialogResult);
                frm.txtSendKey.Text = "2.5";
                frm.DoOK();
                Assert.Equal(DialogResult.OK, frm.DialogResult);
            }
        }

        [Fact]
        public void OtherMenuListsEveryCommandAndGivesTheChosenNumber()
        {
            using (frmOther frm = new frmOther())
            {
                ListView lvw = Find<ListView>(frm, "lvwFunc");
                Assert.Equal(Enum.GetValues(typeof(Commands)).Length, lvw.Items.Count);
                Assert.Equal("取单", lvw.Items.Cast<ListViewItem>().Single(i => i.Text == "14").SubItems[1].Text);

                // "99" is expected to be refused. " 14" is accepted despite the leading space, and
                // Convert.ToInt32 ignores that space when the result is read back as 14.
                frm.txtKey.Text = "99";
                frm.DoOK();
                Assert.NotEqual(DialogResult.OK, frm.DialogResult);
                frm.txtKey.Text = " 14";
                frm.DoOK();
                Assert.Equal(DialogResult.OK, frm.DialogResult);
                Assert.Equal((int)Commands.GetHandBill, Convert.ToInt32(frm.txtKey.Text));
            }
        }
    }

    [Collection("LocalDb")]
    public class DialogDbTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the static connection string is set again
        /// before every test. Classes in the same collection do not run in parallel, so they never
        /// overwrite it under one another.
        /// </summary>
        public DialogDbTests(LocalDb db)
        {
            SysVar.sLocalCon = db.ConnectionString;
        }

        static T Find<T>(Form frm, string name) where T : Control
        {
            return (T)frm.Controls.Find(name, true).Single();
        }

        static void AddGoods(int id, string number, string name, string pym, int isuse)
        {
            DataHelperLocal.ExecuteSQL(string.Format(@"delete from ProductK where FItemID = {0}
                insert into ProductK(FItemID, FNumber, prtm, prmc, prpym, UnitID, lsj, vipdj, isuse)
                values ({0}, '{1}', '69{0}', '{2}', '{3}', 1, 10, 9, {4})", id, number, name, pym, isuse));
        }

        [Fact]
        public void GoodsSearchFindsInUseGoodsByPinyinAndGivesTheChosenItemID()
        {
            // 9201 and 9202 share the pinyin prefix CSPG92, but 9202 has isuse 0. The lower-case
            // key "cspg92" is therefore expected to find only 9201. 9203 has a different pinyin
            // and does not match.
            AddGoods(9201, "G9201", "测试苹果", "CSPG9201", 1);
            AddGoods(9202, "G9202", "测试苹果(停用)", "CSPG9202", 0);
            AddGoods(9203, "G9203", "测试香蕉", "CSXJ9203", 1);
            using (frmGoods frm = new frmGoods())
            {
                frm.txtKey.Text = "cspg92";
                frm.A_GetGoods();
                // The test keeps this BindingSource and reads its Count again after the second
                // search. A_GetGoods must refill the same source rather than bind a new one.
                BindingSource bin = (BindingSource)Find<DataGridView>(frm, "gridList").DataSource;
                Assert.Equal(1, bin.Count);
                frm.DoOK();
                Assert.Equal(DialogResult.OK, frm.DialogResult);
                // txtResult holds the chosen row's FItemID as text, which is what the caller reads
                // after OK.
                Assert.Equal("9201", frm.txtResult.Text);

                // 699201, 699202 and 699203 all begin with "69920". Without the unused 9202, two
                // rows remain. Moving Position to the second row must update txtResult at once,
                // with no DoOK, and the test relies on 9203 being listed second.
                frm.txtKey.Text = "69920";
                frm.A_GetGoods();
                Assert.Equal(2, bin.Count);
                bin.Position = 1;
                Assert.Equal("9203", frm.txtResult.Text);
            }
        }

        [Fact]
        public void SalesPriceQueryShowsTheLastAdjustmentAndTheRunningPromotion()
        {
            AddGoods(9211, "G9211", "测试牛奶", "CSNN", 1);
            // Of the three adjustments, the two with VSPstate 1 are 8.5 (MEntryID 92111) and 8.8
            // (92112). The state-0 row at 6 has the highest MEntryID, yet 8.8 is expected, so only
            // state-1 rows count. Of the promotions, 7.5 runs from yesterday to tomorrow and 5
            // ended two days ago, so 7.5 is expected.
            DataHelperLocal.ExecuteSQL(@"delete from SalesPriceAdjust where MFitemID = 9211
                delete from SalesPromotion where mFitemID = 9211
                insert into SalesPriceAdjust(MEntryID, MFitemID, VSPMx_ndj, VSPstate) values (92111, 9211, 8.5, 1)
                insert into SalesPriceAdjust(MEntryID, MFitemID, VSPMx_ndj, VSPstate) values (92112, 9211, 8.8, 1)
                insert into SalesPriceAdjust(MEntryID, MFitemID, VSPMx_ndj, VSPstate) values (92113, 9211, 6, 0)
                insert into SalesPromotion(MEntryID, mFitemID, mState, mSp_Price, mTime_Begin, mTime_End)
                    values (92111, 9211, 1, 7.5, dateadd(day, -1, getdate()), dateadd(day, 1, getdate()))
                insert into SalesPromotion(MEntryID, mFitemID, mState, mSp_Price, mTime_Begin, mTime_End)
                    values (92112, 9211, 1, 5, dateadd(day, -9, getdate()), dateadd(day, -2, getdate()))");
            using (frmGoodsSalesPr frm = new frmGoodsSalesPr())
            {
                // Searching by the goods number G9211 must give one row that joins the goods with
                // its price and promotion columns.
                frm.txtKey.Text = "G9211";
                frm.A_GetGoods();
                BindingSource bin = (BindingSource)Find<DataGridView>(frm, "gridList").DataSource;
                Assert.Equal(1, bin.Count);
                DataRowView drv = (DataRowView)bin.Current;
                Assert.Equal(8.8m, Convert.ToDecimal(drv["VSPMx_ndj"]));
                Assert.Equal(7.5m, Convert.ToDecimal(drv["mSp_Price"]));
                frm.DoOK();
                Assert.Equal(DialogResult.OK, frm.DialogResult);
                Assert.Equal("9211", frm.txtResult.Text);
            }
        }

        [Fact]
        public void SelEmployeeFiltersActiveSalespeopleAndGivesTheChosenID()
        {
            // 登录时的升级脚本给 Employee 加上 emisuse
            DataHelperLocal.ExecuteSQL(@"if not exists(select * from syscolumns where id=object_id('Employee') and name='emisuse')
                alter table Employee add emisuse smallint");
            // 9302 and 9303 both contain 李测试, but 9303 has emisuse 0, so one row is expected. 9301
            // does not match the name.
            DataHelperLocal.ExecuteSQL(@"delete from Employee where EmID in (9301, 9302, 9303)
                insert into Employee(EmID, emzdm, emmc, emisuse) values (9301, 'E9301', '张测试', 1)
                insert into Employee(EmID, emzdm, emmc, emisuse) values (9302, 'E9302', '李测试', 1)
                insert into Employee(EmID, emzdm, emmc, emisuse) values (9303, 'E9303', '李测试(离职)', 0)");
            using (frmSelEmployee frm = new frmSelEmployee())
            {
                // Only the text is set and no search method is called. The grid is expected to
                // filter as the key box changes.
                Find<TextBox>(frm, "txtKey").Text = "李测试";
                Assert.Equal(1, ((BindingSource)Find<DataGridView>(frm, "gridList").DataSource).Count);
                frm.DoOK();
                Assert.Equal(DialogResult.OK, frm.DialogResult);
                // FItemID carries the chosen EmID back to the caller.
                Assert.Equal("9302", frm.FItemID.ToString());
            }
        }

        [Fact]
        public void GetHandBillListsTheUsersHeldBillsAndHandsOverTheChosenOnesLines()
        {
            // Bills 9401 and 9402 are held by operator 94 and 9403 by operator 95. 9402 has two
            // lines, for goods 9201 and 9203.
            DataHelperLocal.ExecuteSQL(@"delete from Temp_Pr_PosK where KInterID in (9401, 9402, 9403)
                delete from Temp_Pr_PosMx where MInterID in (9401, 9402, 9403)
                insert into Temp_Pr_PosK(KInterID, mczyID) values (9401, 94)
                insert into Temp_Pr_PosK(KInterID, mczyID) values (9402, 94)
                insert into Temp_Pr_PosK(KInterID, mczyID) values (9403, 95)
                insert into Temp_Pr_PosMx(MInterID, mEntryNO, mFItemID, mFQty, mFActualAmount) values (9401, 1, 9201, 1, 10)
                insert into Temp_Pr_PosMx(MInterID, mEntryNO, mFItemID, mFQty, mFActualAmount) values (9402, 1, 9201, 2, 20)
                insert into Temp_Pr_PosMx(MInterID, mEntryNO, mFItemID, mFQty, mFActualAmount) values (9402, 2, 9203, 1, 10)
                insert into Temp_Pr_PosMx(MInterID, mEntryNO, mFItemID, mFQty, mFActualAmount) values (9403, 1, 9203, 1, 10)");
            // The user is set before the form is built, because the grid is read right after
            // construction with no search call. The list is therefore expected to fill from
            // SysVar.iUserID when the form is created.
            SysVar.iUserID = 94;
            using (frmGetHandBill frm = new frmGetHandBill())
            {
                BindingSource bin = (BindingSource)Find<DataGridView>(frm, "gridList").DataSource;
                Assert.Equal(2, bin.Count);
                // The second row must be 9402, so the held bills are expected in KInterID order.
                // DoOK then hands over its KInterID and its lines in gridPos, in entry order.
                bin.Position = 1;
                frm.DoOK();
                Assert.Equal(DialogResult.OK, frm.DialogResult);
                Assert.Equal("9402", frm.mKinterID.ToString());
                DataTable dt = (DataTable)frm.gridPos.DataSource;
                Assert.Equal(new[] { 9201, 9203 }, dt.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["mFItemID"])));
            }
        }

        [Fact]
        public void PosViewSumsTodaysBillsAndPaymentsOfThisCashierOnThisTerminal()
        {
            // Bills 9601 and 9602 are today's for cashier 96 on terminal 7. 9603 is dated
            // yesterday and 9604 belongs to cashier 97, so both must be left out. 9602 is a return
            // with a negative amount.
            DataHelperLocal.ExecuteSQL(@"delete from Pr_PosK where KInterID between 9601 and 9604
                delete from Pr_PosPay where MInterID between 9601 and 9604
                insert into Pr_PosK(KInterID, PBillNo, PPOSDate, PRealAmount, PDisAmount, PReduceAmount, mczyID, mposID)
                    values (9601, 'V9601', getdate(), 30, 2, 0.5, 96, 7)
                insert into Pr_PosK(KInterID, PBillNo, PPOSDate, PRealAmount, PDisAmount, PReduceAmount, mczyID, mposID)
                    values (9602, 'V9602', getdate(), -10, 0, 0, 96, 7)
                insert into Pr_PosK(KInterID, PBillNo, PPOSDate, PRealAmount, PDisAmount, PReduceAmount, mczyID, mposID)
                    values (9603, 'V9603', dateadd(day, -1, getdate()), 100, 0, 0, 96, 7)
                insert into Pr_PosK(KInterID, PBillNo, PPOSDate, PRealAmount, PDisAmount, PReduceAmount, mczyID, mposID)
                    values (9604, 'V9604', getdate(), 50, 0, 0, 97, 7)
                insert into Pr_PosPay(MInterID, POS_PayID, POS_PayJe) values (9601, 1, 20)
                insert into Pr_PosPay(MInterID, POS_PayID, POS_PayJe) values (9601, 5, 10)
                insert into Pr_PosPay(MInterID, POS_PayID, POS_PayJe) values (9602, 1, -10)
                insert into Pr_PosPay(MInterID, POS_PayID, POS_PayJe) values (9603, 1, 100)
                insert into Pr_PosPay(MInterID, POS_PayID, POS_PayJe) values (9604, 1, 50)");
            SysVar.iUserID = 96;
            SysVar.iClientPosID = 7;
            using (frmPosView frm = new frmPosView())
            {
                // Sales count only positive bills (9601: 1 bill, 30.00) and returns count negative
                // ones (9602: 1 bill, -10.00). The discount is PDisAmount plus PReduceAmount, 2 +
                // 0.5 = 2.50. The real amount is 30 + (-10) = 20.00.
                Assert.Equal("1", Find<Label>(frm, "lblSaleCount").Text);
                Assert.Equal("30.00", Find<Label>(frm, "lblSaleAmount").Text);
                Assert.Equal("1", Find<Label>(frm, "lblBackCount").Text);
                Assert.Equal("-10.00", Find<Label>(frm, "lblBackAmount").Text);
                Assert.Equal("2.50", Find<Label>(frm, "lblDisAmount").Text);
                Assert.Equal("20.00", Find<Label>(frm, "lblRealAmount").Text);
                // Payments are grouped by payment type across the two included bills. Type 1 has
                // 20 and -10, giving count 2 and amount 10, shown as 现金. Type 5 has one payment of
                // 10, shown as 微信. The "0.##" format turns 10.00 into "10".
                DataTable dt = (DataTable)Find<DataGridView>(frm, "gridPay").DataSource;
                Assert.Equal(new[] { "现金:2:10", "微信:1:10" }, dt.Rows.Cast<DataRow>().Select(r =>
                    r["mpayname"] + ":" + r["FCount"] + ":" + Convert.ToDecimal(r["FAmount"]).ToString("0.##")));
            }
        }
    }

    [Collection("LocalDb")]
    public class DataExchangeTests : IClassFixture<HeadOfficeFixture>
    {
        /// <summary>
        /// SysVar is pointed at the class fixture's head-office process with the web service
        /// switched on and the network marked up. RmoWebService calls made by the form therefore go
        /// to that process.
        /// </summary>
        public DataExchangeTests(LocalDb db, HeadOfficeFixture office)
        {
            SysVar.sLocalCon = db.ConnectionString;
            SysVar.sWebServiceUrl = office.Url;
            SysVar.bWebServiceFlag = true;
            SysVar.NetState = true;
        }

        [Fact]
        public void DataExchangeCountsTheStoresPendingMallOrders()
        {
            // These rows are written at the head office, not locally, and the empty string means
            // the batch succeeded. Only 9704 belongs to another store; the other four rows of
            // store 97 differ in state and date. Of those four, the form is expected to report
            // two.
            Assert.Equal("", RmoWebService.SetPosExecuteSQL(@"delete from t_Mall_BillMaster where KInterID between 9701 and 9705
                insert into t_Mall_BillMaster(KInterID, FBillNo, FDate, FStockID, FStateID) values (9701, 'M9701', getdate(), 97, 1)
                insert into t_Mall_BillMaster(KInterID, FBillNo, FDate, FStockID, FStateID) values (9702, 'M9702', getdate(), 97, -4)
                insert into t_Mall_BillMaster(KInterID, FBillNo, FDate, FStockID, FStateID) values (9703, 'M9703', getdate(), 97, 3)
                insert into t_Mall_BillMaster(KInterID, FBillNo, FDate, FStockID, FStateID) values (9704, 'M9704', getdate(), 98, 1)
                insert into t_Mall_BillMaster(KInterID, FBillNo, FDate, FStockID, FStateID) values (9705, 'M9705', dateadd(day, -30, getdate()), 97, 1)"));
            SysVar.iStockID = 97;
            List<string> msgs = new List<string>();
            using (frmDataExchange frm = new frmDataExchange())
            {
                // The event hands out the count as text. The handler collects every call, so the
                // single "2" asserted below also proves that A_GetNewBill raises the event exactly
                // once.
                frm.sNewBillCount += new frmDataExchange.A_SendNewBill(s => msgs.Add(s));
                frm.A_GetNewBill();
            }
            Assert.Equal(new[] { "2" }, msgs);
        }
    }
}
