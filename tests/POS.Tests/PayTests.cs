/*
 * Exercises checkout in frmSetBalance and whole-bill refunds in frmMobilePay_Return against the
 * upgraded local database, driving them as a cashier would. Balance builds a one-line bill from
 * the empty shapes of the temp tables. Pay picks a payment type by its index and clicks Add, and
 * Bill and Rows read back what was saved. Payment windows that block the click are closed by
 * WinForms timers started before it, and their messages are captured on the way. Some tests switch
 * the payment interface, port or ini, and the stub pay centre's private set of paid codes is
 * filled by reflection so a payment can succeed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using POS;
using Xunit;

namespace POS.Tests
{
    // 结算（frmSetBalance）与整单退款（frmMobilePay_Return），在升级过的本地库上，如收银员操作
    [Collection("LocalDb")]
    public class PayTests : IClassFixture<UpgradedDb>
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this resets the static login and device
        /// state that earlier tests may have changed, such as mbPay_type or POSTypeID.
        /// </summary>
        public PayTests(UpgradedDb upgraded)
        {
            SysVar.sLocalCon = upgraded.Db.ConnectionString;
            SysVar.iUserID = 1;
            SysVar.iClassID = 1;
            SysVar.iClientPosID = 1;
            SysVar.iStockID = 1;
            SysVar.sPosNumber = "01";
            SysVar.iCustShowSpec = 0;
            SysVar.sLedPortName = "";
            SysVar.mVIP_LinkType = 0;
            SysVar.mbPay_type = 4;
            SysVar.POSTypeID = 0;
            SysVar.IPComPort = 0;
        }

        // 收银界面的单头与一行明细（列同挂单表）
        static frmSetBalance Balance(int vipId, int payType, decimal amount, decimal actualAmount)
        {
            // The condition WHERE 1 = 0 returns no rows but the full column set, so NewRow carries
            // every column of the temp bill tables.
            DataTable dtMaster = DataHelperLocal.GetDataTable("SELECT * FROM Temp_Pr_PosK WHERE 1 = 0");
            DataRow drm = dtMaster.NewRow();
            drm["mywyID"] = 0;
            drm["FSourceInterID"] = 0;
            // Every other field, including PBillNo, stays DBNull. The tests check PBillNo to tell
            // whether the bill was saved.
            dtMaster.Rows.Add(drm);
            DataTable dtSlaver = DataHelperLocal.GetDataTable("SELECT * FROM Temp_Pr_PosMx WHERE 1 = 0");
            DataRow dr = dtSlaver.NewRow();
            dr["mFItemID"] = 7001;
            dr["mFNumber"] = "7001";
            dr["mFName"] = "测试商品";
            // The quantity is 2, so the unit prices are half the amounts: Balance(0, 0, 20m,
            // 18.5m) gives a price of 10 and an actual price of 9.25.
            dr["mFQty"] = 2;
            dr["mFPrice"] = amount / 2;
            dr["mFActualPrice"] = actualAmount / 2;
            dr["mFAmount"] = amount;
            dr["mFActualAmount"] = actualAmount;
            dr["mFPOSType"] = 1;
            dtSlaver.Rows.Add(dr);
            frmSetBalance frm = new frmSetBalance(vipId, payType);
            frm.dtMaster = dtMaster;
            frm.dtSlaver = dtSlaver;
            // The card text is VIP plus the id, matching the CardNo 'VIP9001' seeded in the member
            // test. The Tag holds the numeric id.
            frm.txtCardNo.Text = vipId == 0 ? "" : "VIP" + vipId;
            frm.txtCardNo.Tag = vipId;
            return frm;
        }

        static void Pay(frmSetBalance frm, int payIndex, string input)
        {
            // Finds the list row whose mpayindex matches. If no row matches, indexing [0] throws,
            // which fails the test.
            DataTable dtType = (DataTable)frm.lstPayType.DataSource;
            frm.lstPayType.SelectedIndex = dtType.Rows.IndexOf(dtType.Select("mpayindex = " + payIndex)[0]);
            frm.txtAmount.Text = input;
            // The click adds the entered amount as a payment. Once the bill is covered, it saves
            // the bill and sets DialogResult.
            frm.btnAdd.PerformClick();
        }

        // 关掉一直等着扫码的移动支付窗口（未支付时它留着让收银员重扫）
        static Timer CloseWaiting<T>() where T : Form
        {
            // The timer ticks on the message loop of whatever modal window is open, and closes
            // every open form of type T. The caller stops it after the blocking call.
            Timer t = new Timer { Interval = 500 };
            t.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) if (f is T) f.Close(); };
            t.Start();
            return t;
        }

        static DataRow Bill(frmSetBalance frm)
        {
            // The bill is found by the number the form wrote into dtMaster when it saved.
            return DataHelperLocal.GetDataTable("SELECT * FROM Pr_PosK WHERE PBillNo = '" + frm.dtMaster.Rows[0]["PBillNo"] + "'").Rows[0];
        }

        static DataTable Rows(string table, object kInterID)
        {
            // Lines and payments are linked to the bill by MInterID and ordered by entry.
            return DataHelperLocal.GetDataTable("SELECT * FROM " + table + " WHERE MInterID = " + kInterID + " ORDER BY MEntryID");
        }

        [Fact]
        public void CashPaymentSavesTheBillWithItsLinesPaymentAndChange()
        {
            // An amount of 20 with an actual amount of 18.5 gives a discount of 1.5.
            frmSetBalance frm = Balance(0, 0, 20m, 18.5m);
            frm.Show();
            // Paying 50 against 18.5 leaves 50 − 18.5 = 31.5 in change.
            Pay(frm, 0, "50");

            Assert.Equal(DialogResult.OK, frm.DialogResult);
            Assert.True(frm.isOpenCashBox);
            Assert.Equal(31.5m, frm.dtMaster.Rows[0]["PChangeAmount"]);
            DataRow k = Bill(frm);
            Assert.StartsWith("01" + DateTime.Today.ToString("yyyyMMdd"), (string)k["PBillNo"]);
            Assert.Equal(20m, k["PAmount"]);
            Assert.Equal(18.5m, k["PRealAmount"]);
            Assert.Equal(1.5m, k["PDisAmount"]);
            Assert.Equal(50m, k["PPayAmount"]);
            Assert.Equal(31.5m, k["PChangeAmount"]);
            Assert.Equal(1, k["mczyID"]);
            Assert.Equal(1, k["mClassID"]);
            DataTable mx = Rows("Pr_PosMx", k["KInterID"]);
            Assert.Single(mx.Rows);
            Assert.Equal(7001, mx.Rows[0]["mFItemID"]);
            Assert.Equal(2m, mx.Rows[0]["mFQty"]);
            Assert.Equal(1, mx.Rows[0]["mEntryNO"]);
            DataTable pay = Rows("Pr_PosPay", k["KInterID"]);
            Assert.Single(pay.Rows);
            Assert.Equal(0, pay.Rows[0]["FPayIndex"]);
            // The payment row records what the bill took, 18.5, not the 50 handed over. The change
            // goes to FGiveBackAMT.
            Assert.Equal(18.5m, pay.Rows[0]["POS_PayJe"]);
            Assert.Equal(31.5m, pay.Rows[0]["FGiveBackAMT"]);
            frm.Dispose();

            // 按原单号退货：退回收下的钱（实付减找零），与付款行相同
            frmMobilePay_Return ret = new frmMobilePay_Return((int)k["KInterID"]);
            ret.Show();
            ret.btnOK.PerformClick();
            ret.Dispose();
            DataRow back = DataHelperLocal.GetDataTable("SELECT * FROM Pr_PosK WHERE FSourceInterID = " + k["KInterID"]).Rows[0];
            // The refund is −18.5, which is −(50 − 31.5), the money actually kept.
            Assert.Equal(-18.5m, back["PPayAmount"]);
            Assert.Equal(-18.5m, Rows("Pr_PosPay", back["KInterID"]).Rows[0]["POS_PayJe"]);
        }

        [Fact]
        public void QuickCashPaysTheWholeAmountAndSplitPaymentsWaitUntilTheBillIsCovered()
        {
            // Opened with payment type 8, the form settles without any input: the dialog returns
            // OK and the whole 12 is paid.
            frmSetBalance quick = Balance(0, 8, 12m, 12m);
            // Closes the form if it is still open, so ShowDialog cannot wait forever.
            Timer t = CloseWaiting<frmSetBalance>();
            Assert.Equal(DialogResult.OK, quick.ShowDialog());
            t.Stop();
            Assert.Equal(12m, Bill(quick)["PPayAmount"]);
            quick.Dispose();

            // 一部分现金后单据还没付清：不保存，也不能收超过未收金额的非现金
            frmSetBalance frm = Balance(0, 0, 30m, 30m);
            frm.Show();
            Pay(frm, 0, "10");
            Assert.NotEqual(DialogResult.OK, frm.DialogResult);
            Assert.Equal(DBNull.Value, frm.dtMaster.Rows[0]["PBillNo"]);
            // Paying 10 of 30 leaves 20 unpaid, which is prefilled as "20.00" for the next
            // payment.
            Assert.Equal("20.00", frm.txtAmount.Text);
            // A cash payment of 25 covers the 20, so the second payment row holds 20 with 5 in
            // change.
            Pay(frm, 0, "25");
            Assert.Equal(DialogResult.OK, frm.DialogResult);
            DataTable pay = Rows("Pr_PosPay", Bill(frm)["KInterID"]);
            Assert.Equal(new[] { 10m, 20m }, pay.Rows.Cast<DataRow>().Select(r => (decimal)r["POS_PayJe"]));
            Assert.Equal(5m, pay.Rows[1]["FGiveBackAMT"]);
            frm.Dispose();
        }

        [Fact]
        public void MobilePayAnsweredUnpaidSavesNothing()
        {
            // Counts existing bills so the check does not depend on what other tests saved.
            int before = Convert.ToInt32(DataHelperLocal.GetValue("SELECT COUNT(*) FROM Pr_PosK"));
            frmSetBalance frm = Balance(0, 0, 9.9m, 9.9m);
            frm.Show();
            Timer t = CloseWaiting<MobilePay.frmMobilePay>();
            // Type index 9 takes the scanned code. This stub code is not marked paid, so the
            // window waits until the timer closes it.
            Pay(frm, 9, "134567890123456001");
            t.Stop();

            Assert.NotEqual(DialogResult.OK, frm.DialogResult);
            Assert.Equal(0, frm.gridPay.Rows.Count);
            Assert.Equal(before, Convert.ToInt32(DataHelperLocal.GetValue("SELECT COUNT(*) FROM Pr_PosK")));
            frm.Close();
            frm.Dispose();

            // 连连（类型 9）答未支付：窗口显示接口的回答
            SysVar.mbPay_type = 9;
            // The same value is set for both the code and the key.
            SysVar.mFPay_XJL_Code = SysVar.mFPay_XJL_Key = "LL01";
            SysVar.XPay = null;
            Assert.DoesNotContain("错误：", PayMobile("134567890123456004", false, null));
            // 联迪（类型 2）：未付时顾客付了，收银员按查询，该单完成
            SysVar.mbPay_type = 2;
            // The callback marks the window's own bill code as paid and then presses query again,
            // so the pending bill completes.
            PayMobile("134567890123456006", true, w =>
            {
                Paid(((TextBox)typeof(MobilePay.frmMobilePay).GetField("txtBillCode", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(w)).Text.Trim());
                typeof(MobilePay.frmMobilePay).GetMethod("btnQueryAgin_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(w, new object[] { null, EventArgs.Empty });
            });
        }

        // 代替品只答未支付，没有开关：测试自己把顾客已付的付款码或订单号放进它记已付的私有集合
        static void Paid(string code)
        {
            ((HashSet<string>)typeof(TPaySDK.PayCenter).GetField("paidCodes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Add(code);
        }

        // 以所设的移动支付接口收款：等着扫码的窗口先交给 waiting，其后关掉它；paid 时该单须已收款。给出窗口的信息栏
        static string PayMobile(string code, bool paid, Action<MobilePay.frmMobilePay> waiting)
        {
            // The last message seen in the payment window is returned to the caller.
            string msg = "";
            frmSetBalance frm = Balance(0, 0, 9.9m, 9.9m);
            frm.Show();
            Timer t = new Timer { Interval = 500 };
            t.Tick += (s, e) =>
            {
                foreach (MobilePay.frmMobilePay w in Application.OpenForms.OfType<MobilePay.frmMobilePay>().ToList())
                {
                    msg = ((TextBox)typeof(MobilePay.frmMobilePay).GetField("txt_Msg", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(w)).Text;
                    // The callback gets the window only on the first tick. After that, waiting is
                    // null and later ticks close the window.
                    if (waiting == null) w.Close(); else { waiting(w); waiting = null; }
                }
            };
            t.Start();
            Pay(frm, 9, code);
            t.Stop();
            // Only a paid case must end with a saved bill. Unpaid cases just return the message.
            if (paid) Assert.Equal(DialogResult.OK, frm.DialogResult);
            frm.Dispose();
            return msg;
        }

        [Fact]
        public void MobilePayMarkedPaidSavesTheBillAndIsRefundedOnce()
        {
            // 代替品只答未支付，没有开关：测试自己把顾客的付款码放进它记已付付款码的私有集合
            ((HashSet<string>)typeof(TPaySDK.PayCenter).GetField("paidCodes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))
                .Add("134567890123456002");
            frmSetBalance frm = Balance(0, 0, 9.9m, 9.9m);
            frm.Show();
            Timer t = CloseWaiting<MobilePay.frmMobilePay>();
            Pay(frm, 9, "134567890123456002");
            t.Stop();

            // The code was added to the paid set, so the bill is saved.
            Assert.Equal(DialogResult.OK, frm.DialogResult);
            // No cash drawer is opened for a mobile payment.
            Assert.False(frm.isOpenCashBox);
            DataRow k = Bill(frm);
            DataRow pay = Rows("Pr_PosPay", k["KInterID"]).Rows[0];
            Assert.Equal(9, pay["FPayIndex"]);
            Assert.Equal(9.9m, pay["POS_PayJe"]);
            // The payment reference begins with the bill number, and the trace holds the
            // interface's transaction id.
            Assert.StartsWith((string)k["PBillNo"], (string)pay["POS_Refno"]);
            Assert.NotEqual("", pay["POS_Trace"]);
            frm.Dispose();

            // 整单退款：按原订单退回，生成负数的退货单
            frmMobilePay_Return ret = new frmMobilePay_Return((int)k["KInterID"]);
            ret.Show();
            ret.btnOK.PerformClick();
            Assert.Equal(DialogResult.OK, ret.DialogResult);
            ret.Dispose();
            DataTable back = DataHelperLocal.GetDataTable("SELECT * FROM Pr_PosK WHERE FSourceInterID = " + k["KInterID"]);
            Assert.Single(back.Rows);
            // The refund bill mirrors the original with negative values: −9.9 in amount, −2 in
            // quantity and −9.9 in payment.
            Assert.Equal(-9.9m, back.Rows[0]["PRealAmount"]);
            Assert.Equal(-2m, Rows("Pr_PosMx", back.Rows[0]["KInterID"]).Rows[0]["mFQty"]);
            Assert.Equal(-9.9m, Rows("Pr_PosPay", back.Rows[0]["KInterID"]).Rows[0]["POS_PayJe"]);

            // 同一订单不能再退
            ret = new frmMobilePay_Return((int)k["KInterID"]);
            ret.Show();
            ret.btnOK.PerformClick();
            // The bill was already refunded, so the second attempt is refused and no second refund
            // bill appears.
            Assert.NotEqual(DialogResult.OK, ret.DialogResult);
            ret.Dispose();
            Assert.Single(DataHelperLocal.GetDataTable("SELECT * FROM Pr_PosK WHERE FSourceInterID = " + k["KInterID"]).Rows);
        }

        [Fact]
        public void MemberStoredValuePayTakesTheBalanceAndTheRefundGivesItBack()
        {
            // Deletes and re-inserts member 9001 so every run starts from a stored balance of 100.
            DataHelperLocal.ExecuteSQL(@"DELETE FROM VIP_UserInfo WHERE VIP_InterID = 9001
                INSERT INTO VIP_UserInfo(VIP_InterID, CardNo, UserName, mSpareJe, mSpareFs, FStockQty, Password) VALUES (9001, 'VIP9001', '会员甲', 100, 0, 0, '')");
            frmSetBalance frm = Balance(9001, 0, 30m, 30m);
            frm.Show();
            Pay(frm, 1, "10");
            // Two stored-value payments of 10 and 20 cover the 30, leaving 100 − 30 = 70.
            Pay(frm, 1, "20");
            Assert.Equal(DialogResult.OK, frm.DialogResult);
            DataRow k = Bill(frm);
            Assert.Equal(9001, k["mVIP_ID"]);
            DataRow pay = Rows("Pr_PosPay", k["KInterID"]).Rows[0];
            Assert.Equal(1, pay["FPayIndex"]);
            Assert.NotEqual(0, pay["FVIP_SpareJeID"]);
            Assert.Equal(70m, DataHelperLocal.GetValue("SELECT mSpareJe FROM VIP_UserInfo WHERE VIP_InterID = 9001"));
            frm.Dispose();

            string info = "";
            frmMobilePay_Return ret = new frmMobilePay_Return((int)k["KInterID"]);
            // 先退第一行，再整单退：第二行照退，已退的不再退
            Assert.True(ret.A_SetMemberRefund((int)k["KInterID"], (int)pay["MEntryID"], ref info));
            Assert.Equal(80m, DataHelperLocal.GetValue("SELECT mSpareJe FROM VIP_UserInfo WHERE VIP_InterID = 9001"));
            // The first whole-bill call returns the remaining 20. The second finds nothing left to
            // refund and still returns true, so the balance stays at 100.
            Assert.True(ret.A_SetMemberRefund((int)k["KInterID"], -1, ref info));
            Assert.True(ret.A_SetMemberRefund((int)k["KInterID"], -1, ref info));
            ret.Dispose();
            Assert.Equal(100m, DataHelperLocal.GetValue("SELECT mSpareJe FROM VIP_UserInfo WHERE VIP_InterID = 9001"));
            // FAmountStr holds the balance encrypted, and it must decrypt to the same 100.
            Assert.Equal(100m, KSSecurity.Security.DecryptToDecimal((string)DataHelperLocal.GetValue("SELECT FAmountStr FROM VIP_UserInfo WHERE VIP_InterID = 9001")));
        }
            [Fact]
        public void BankCardIsTakenOnlyWhenTheTerminalApproves()
        {
            // 端口设置先指向一个不应答的文件（请求写到终端，但没有应答），再指向银行卡终端代替程序的伪终端（答拒绝）：
            // 都不收款，刷卡窗口显示终端的应答
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pos-pay-" + Guid.NewGuid().ToString("N"));
            // An empty file serves as a port that takes the request but never answers.
            System.IO.Directory.CreateDirectory(dir);
            string file = System.IO.Path.Combine(dir, "upos");
            System.IO.File.WriteAllText(file, "");
            // Starts the stub terminal. The first line of its output is the port to use.
            var terminal = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(
                System.IO.Path.Combine(LocalDb.Root, "stubs", "BankPos", "bin", "bankpos")) { UseShellExecute = false, RedirectStandardOutput = true });
            string iniFile = API.sIniFile;
            API.sIniFile = System.IO.Path.Combine(dir, "Set.Ini");
            SysVar.POSTypeID = 1;
            SysVar.IPComPort = 1;
            // A timeout of 1 keeps the round with no answer short.
            SysVar.IPComTimeOut = 1;
            try
            {
                foreach (string port in new[] { file, terminal.StandardOutput.ReadLine() })
                {
                    // Each round rewrites the ini so COM1 points at that round's port.
                    System.IO.File.WriteAllText(API.sIniFile, "[Port]\r\nCOM1=" + port + "\r\n");
                    string sMsg = "";
                    frmSetBalance frm = Balance(0, 0, 9.9m, 9.9m);
                    frm.Show();
                    Timer t = new Timer { Interval = 500 };
                    t.Tick += (s, e) => { foreach (frmSetBankCard f in Application.OpenForms.OfType<frmSetBankCard>().ToList()) { sMsg = f.Controls["lblMsg"].Text; f.Close(); } };
                    t.Start();
                    Pay(frm, 2, "9.9");
                    t.Stop();
                    // The message depends on the port: no answer for the file, and a refusal from
                    // the stub terminal.
                    Assert.Equal(port == file ? "交易失败：银行卡终端没有应答" : "交易失败：交易被拒绝：银行卡终端代替程序不批准任何交易", sMsg);
                    Assert.NotEqual(DialogResult.OK, frm.DialogResult);
                    Assert.Equal(0, frm.gridPay.Rows.Count);
                    Assert.Equal(DBNull.Value, frm.dtMaster.Rows[0]["PBillNo"]);
                    frm.Close();
                    frm.Dispose();
                }
                // The request left in the file starts with "00|" and then the amount 9.9 written
                // as 990 cents, padded to 12 digits.
                Assert.StartsWith("00|000000000990|", System.IO.File.ReadAllText(file));
            }
            finally
            {
                // Runs even on failure, so the stub process, ini path and temp folder do not
                // outlive the test.
                terminal.Kill();
                API.sIniFile = iniFile;
                System.IO.Directory.Delete(dir, true);
            }
        }
    }
}
