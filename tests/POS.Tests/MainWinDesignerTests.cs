/*
 * Drives the cashier window frmMainWin through its own event handlers while it is shown: the
 * keypad, the goods list and its filter, quantity entry, single-line returns, the other-functions
 * menu and the keyboard-style layout. The constructor puts a logged-in state into the static
 * SysVar fields before each test, and WithWindow wraps every check so the window is shown, pumped
 * once, then unhooked and disposed. Handlers that open modal dialogs are answered by a Windows
 * Forms Timer started beforehand; its Tick runs on the UI thread inside the dialog's message loop
 * and fills in or closes whatever form is open. The goods-list and return tests put back the
 * parameter and refund flag they change in finally blocks.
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
    // 收银窗口的界面部分：小键盘、键盘样式下的热键表
    [Collection("LocalDb")]
    public class MainWinDesignerTests : IClassFixture<UpgradedDb>
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so these static values are set again before
        /// every test; sLocalCon points the program's local data access at the fixture's upgraded
        /// database.
        /// </summary>
        public MainWinDesignerTests(UpgradedDb upgraded)
        {
            // 登录后的状态（CheckUserPassword / CheckClassState）
            SysVar.sLocalCon = upgraded.Db.ConnectionString;
            SysVar.iUserID = 1;
            SysVar.sUCode = "001";
            SysVar.sUName = "管理员";
            SysVar.iStockID = 1;
            SysVar.iClassID = 1;
        }

        // 显示收银窗口做检查; 关闭前摘掉 FormClosing（它会结束进程）
        static void WithWindow(Action<frmMainWin> check)
        {
            var f = new frmMainWin();
            try
            {
                f.Show();
                // DoEvents lets the messages queued by Show, such as loading and the first layout,
                // run before the check inspects controls.
                Application.DoEvents();
                check(f);
            }
            finally
            {
                // CreateDelegate builds a delegate bound to f and the private handler found by
                // name; delegate equality compares target and method, so it equals the one the
                // designer attached and -= removes it before Dispose. If the handler is renamed,
                // CreateDelegate throws here.
                f.FormClosing -= (FormClosingEventHandler)Delegate.CreateDelegate(typeof(FormClosingEventHandler), f, "frmMainWin_FormClosing");
                f.Dispose();
                // 窗口打开时启动的数据交换（隐藏窗体）随之关掉
                foreach (frmDataExchange x in Application.OpenForms.OfType<frmDataExchange>().ToList()) x.Dispose();
            }
        }

        /// <summary>
        /// Find also searches nested containers, and Single fails the test if no control or more
        /// than one control has that name; PerformClick then raises the button's Click as the
        /// window wires it.
        /// </summary>
        static void Click(frmMainWin f, string name)
        {
            ((Button)f.Controls.Find(name, true).Single()).PerformClick();
        }

        [Fact]
        public void KeypadTypesIntoTheInputBoxAndClearEmptiesIt()
        {
            WithWindow(f =>
            {
                // Each key appends its text: 7, then 00, then a dot, then 5, giving 700.5.
                foreach (string key in new[] { "btn_Seven", "btn_DoubleZero", "btn_Dot", "btn_Five" })
                    Click(f, key);
                Assert.Equal("700.5", f.txtSendKey.Text);
                Click(f, "btnClear");
                Assert.Equal("", f.txtSendKey.Text);
            });
        }

        /// <summary>
        /// Each insert is guarded by if not exists, so the block can run in several tests against
        /// the same database; item 8101 has number 81001 and a barcode, 8102 has an empty barcode,
        /// and their lsj values 5 and 3 are the prices the return test adds up.
        /// </summary>
        const string Goods = @"
            if not exists(select * from ProductUnit where FUnitID = 81) insert into ProductUnit(FUnitID, UnitName) values (81, '个')
            if not exists(select * from ProductK where FItemID = 8101) insert into ProductK(FItemID, FNumber, prtm, prmc, UnitID, lsj, isuse) values (8101, '81001', '6900000081019', '果汁', 81, 5, 1)
            if not exists(select * from ProductK where FItemID = 8102) insert into ProductK(FItemID, FNumber, prtm, prmc, UnitID, lsj, isuse) values (8102, '81002', '', '饼干', 81, 3, 1)";

        [Fact]
        public void TheGoodsListShowsWhenTheParameterAsksAndTypingFiltersIt()
        {
            // Goods starts with a line break, so appending it sends the update and the inserts as
            // one batch.
            DataHelperLocal.ExecuteSQL(@"update Parameter_Pos set mFShowGoodsList = 1" + Goods);
            // The style is set before the window is created, so the window is built in style 0;
            // the keyboard test sets 1 instead.
            SysVar.sSysStyle = 0;
            try
            {
                WithWindow(f =>
                {
                    Assert.True(f.DGV_GoodsList.Visible);
                    // Assigning Text runs the box's text-changed handling, which filters
                    // binGoodsList; only 8101 carries the number 81001. The expected 8101 is a
                    // boxed int, so the comparison holds only while FItemID is an Int32 column.
                    f.txtSendKey.Text = "81001";
                    Assert.Equal(new object[] { 8101 }, ((DataTable)f.binGoodsList.DataSource).Rows.Cast<DataRow>().Select(r => r["FItemID"]));
                    // 打开“选择商品”后数量经输入窗口：空单不弹出，数量 0 不接受
                    typeof(frmMainWin).GetMethod("btnGoods_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, EventArgs.Empty });
                    MethodInfo qty = typeof(frmMainWin).GetMethod("btnQty_Click", BindingFlags.Instance | BindingFlags.NonPublic);
                    // Every 300 ms the tick answers any frmInputTxt with 0 and closes any message
                    // box, found by its type name; ToList takes a copy because closing a form
                    // changes OpenForms.
                    using (Timer t = new Timer { Interval = 300 })
                    {
                        t.Tick += (s, e) =>
                        {
                            foreach (Form w in Application.OpenForms.Cast<Form>().ToList())
                                if (w is frmInputTxt i) { i.txtSendKey.Text = "0"; i.DoOK(); }
                                else if (w.GetType().Name == "MessageBoxForm") w.Close();
                        };
                        t.Start();
                        // The bill has no lines yet, so this call returns without the quantity
                        // dialog.
                        qty.Invoke(f, new object[] { null, EventArgs.Empty });
                        f.txtSendKey.Text = "81001";
                        // Typing the number and running the enter-key action adds 8101 as the
                        // first line with quantity 1, so the next quantity call has a line to work
                        // on.
                        typeof(frmMainWin).GetMethod("A_SetEnterKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, null);
                        // The timer enters 0 and closes any message that follows; the assert below
                        // expects the line's decimal quantity to stay 1.
                        qty.Invoke(f, new object[] { null, EventArgs.Empty });
                    }
                    Assert.Equal(1m, ((DataTable)f.binDetail.DataSource).Rows[0]["mFQty"]);
                });
            }
            finally { DataHelperLocal.ExecuteSQL("update Parameter_Pos set mFShowGoodsList = 0"); }
        }

        [Fact]
        public void SingleLineReturnLoadsEveryLineOfTheOriginalBill()
        {
            DataHelperLocal.ExecuteSQL(Goods + @"
                insert into Pr_PosK(KInterID, PBillNo, PRealAmount, mVIP_ID) values (8101, 'WALK8101', 11, 0)
                insert into Pr_PosMx(MInterID, mEntryNO, mFItemID, mFQty, mFPrice, mFActualPrice) values (8101, 1, 8101, 1, 5, 5)
                insert into Pr_PosMx(MInterID, mEntryNO, mFItemID, mFQty, mFPrice, mFActualPrice) values (8101, 2, 8102, 2, 3, 3)
                insert into Pr_PosMx(MInterID, mEntryNO, mFItemID, mFQty, mFScEntryID) select 8199, 1, 8102, -1, MEntryID from Pr_PosMx where MInterID = 8101 and mEntryNO = 2");
            // finally clears this flag, so later tests do not inherit it.
            SysVar.mFRefundPosFlag = true;
            Timer t = new Timer { Interval = 300 };
            t.Tick += (s, e) =>
            {
                // The tick answers the bill-number prompt with WALK8101.
                foreach (Form w in Application.OpenForms.Cast<Form>().ToList())
                    if (w is frmInputKey k) { k.txtSendKey.Text = "WALK8101"; k.DoOK(); }
            };
            try
            {
                WithWindow(f =>
                {
                    t.Start();
                    // A_SetBackOne blocks in the prompt until the timer confirms; stopping the
                    // timer right after keeps it from answering later prompts.
                    typeof(frmMainWin).GetMethod("A_SetBackOne", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, null);
                    t.Stop();
                    DataTable dt = (DataTable)f.binDetail.DataSource;
                    Assert.Equal(2, dt.Rows.Count);
                    Assert.All(dt.Rows.Cast<DataRow>(), dr => Assert.Equal(DataRowState.Added, dr.RowState));
                    // 第二行已退过 1 件：只退剩下的 1 件
                    Assert.Equal(-1m, dt.Rows[1]["mFQty"]);
                    Assert.Equal("-8.00", f.lbMoney.Text);
                });
            }
            finally { t.Dispose(); SysVar.mFRefundPosFlag = false; }
        }

        [Fact]
        public void OtherMenuNumbersOpenTheStorageShiftReportAndReceiptWindows()
        {
            // cmd is captured by the Tick lambda and changed before each menu call, so the tick
            // types the number of the command under test; opened receives the window that command
            // brought up.
            Commands cmd = 0;
            Form opened = null;
            Timer t = new Timer { Interval = 300 };
            t.Tick += (s, e) =>
            {
                foreach (Form w in Application.OpenForms.Cast<Form>().ToList())
                    if (w is frmOther o) { o.txtKey.Text = ((int)cmd).ToString(); o.DoOK(); }
                    else if (!(w is frmMainWin)) { opened = w; w.Close(); }
            };
            try
            {
                WithWindow(f =>
                {
                    t.Start();
                    // The assertions rely on each call returning after the timer has closed the
                    // opened window, so opened belongs to the current command.
                    foreach (var c in new[] { Commands.SundriesStore, Commands.PrintClassBill, Commands.PosBillReturn })
                    {
                        cmd = c;
                        typeof(frmMainWin).GetMethod("btnOther_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, null });
                        // Window names follow the enum: Commands.SundriesStore must open
                        // frmSundriesStore, and so on.
                        Assert.Equal("frm" + c, opened.GetType().Name);
                        // IsDisposed confirms that the window was released after the timer closed
                        // it.
                        Assert.True(opened.IsDisposed);
                    }
                });
            }
            finally { t.Dispose(); }
        }

        [Fact]
        public void KeyboardStyleShowsTheHotKeyListWithTheQuickPayNames()
        {
            WithWindow(f =>
            {
                // The style changes after the window is shown, and A_GetSysStyle rearranges the
                // live window; DoEvents lets the resulting layout run.
                SysVar.sSysStyle = 1;
                typeof(frmMainWin).GetMethod("A_GetSysStyle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, null);
                Application.DoEvents();

                Assert.True(f.lvw_Help.Visible);
                Assert.Same(f.pnlGoods, f.lvw_Help.Parent);
                // Positions 7 and 8 of the hot key list must be F9 and F10.
                Assert.Equal("F9", f.lvw_Help.Items[7].Text);
                Assert.Equal("F10", f.lvw_Help.Items[8].Text);
                // Accepted captions are the pay types stored with index 8 or 9, or the default
                // text when none are stored; the second column of item 7 must be one of them.
                var quickCash = DataHelperLocal.GetDataTable("select mpayname from PayTypeInfo where mpayindex = 8 or mpayindex = 9")
                    .Rows.Cast<DataRow>().Select(r => r[0].ToString()).DefaultIfEmpty("快捷现金");
                Assert.Contains(f.lvw_Help.Items[7].SubItems[1].Text, quickCash);
                // 命令按钮让位给输入框
                Assert.Same(f.pnlCommand, f.txtSendKey.Parent);
                Assert.True(f.txtSendKey.Visible);
                // No KsButton in the command panel may remain visible.
                Assert.DoesNotContain(f.pnlCommand.Controls.OfType<ControlLib.KsButton>(), b => b.Visible);
            });
        }
    }
}
