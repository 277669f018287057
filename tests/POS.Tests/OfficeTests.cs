/*
 * Integration tests that drive the POS forms and services which exchange data with the head
 * office: mall orders, head-office stock lookup, member goods storage, shift reports, receipt
 * reprinting, the finance upload and coupons at checkout. Each test seeds rows in the local
 * database through Local and in the head-office database through Office. It then opens a form,
 * runs its private handlers through Call, reads its private fields through Get, and checks grid
 * rows, printed text or database values. Session values live in static SysVar fields, so the
 * constructor resets them and Dispose restores the store, the finance interface and any temporary
 * printer setup. Message boxes raised inside a call are answered by a WinForms timer from
 * AnswerMessageBoxes, which ticks only while the thread's message loop runs, as it does while a
 * modal box is open.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using POS;
using Xunit;

namespace POS.Tests
{
    // 与总部往来的窗口：商城订单、总部库存、寄存、班次报表、重打小票、财务接口
    [Collection("HeadOffice")]
    public class OfficeTests : IDisposable
    {
        /// <summary>
        /// Runs before every test, because xUnit builds a new instance for each one. Each test
        /// therefore starts as user 1 at store 1 with the finance interface off and the member link
        /// type set to 0.
        /// </summary>
        public OfficeTests(HeadOfficeFixture office, UpgradedDb upgraded)
        {
            office.Use(upgraded);
            SysVar.iUserID = 1;
            SysVar.iStockID = 1;
            SysVar.sFIdentify = "";
            SysVar.mVIP_LinkType = 0;
            SysVar.financeID = 0;
        }

        // 财务接口与门店是全局的会话状态：测试后还原，别的测试不走财务接口
        public void Dispose()
        {
            SysVar.financeID = 0;
            SysVar.iStockID = 1;
            // sPrinterDir is set only by PrinterFile, so tests that never print skip restoring the
            // ini path and deleting the folder.
            if (sPrinterDir == null) return;
            API.sIniFile = sIniOld;
            // The recursive delete removes both the temporary Set.Ini and the printer output file.
            System.IO.Directory.Delete(sPrinterDir, true);
        }

        /// <summary>
        /// Per-instance state for a single test: the ini path in force before PrinterFile replaced
        /// it, and the temporary folder it created.
        /// </summary>
        string sIniOld, sPrinterDir;

        // 小票打印机（LPT1）经临时 Set.Ini 的 [Port] 节指到临时文件，给出该文件
        string PrinterFile()
        {
            // The original path is saved before it is replaced so that Dispose can put it back.
            // Call this at most once per test, because a second call would save the temporary ini
            // as the original.
            sIniOld = API.sIniFile;
            // The "N" format gives 32 hex digits without dashes, so each call gets its own folder
            // and parallel runs cannot share a printer file.
            sPrinterDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pos-office-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(sPrinterDir);
            API.sIniFile = System.IO.Path.Combine(sPrinterDir, "Set.Ini");
            // Writes a [Port] section whose LPT1 key names a file in the same folder. Printing to
            // LPT1 then lands in a file the test can read.
            System.IO.File.WriteAllText(API.sIniFile, "[Port]\r\nLPT1=" + System.IO.Path.Combine(sPrinterDir, "lpt1") + "\r\n");
            // Returns the same path that was written into the ini, so the caller reads exactly
            // what was printed.
            return System.IO.Path.Combine(sPrinterDir, "lpt1");
        }

        // 印出了（打印类 SysPrint 写到打印机文件），所印含有这段文字
        static void AssertPrinted(string sFile, string sText)
        {
            // Reads the whole printer file as code page 936 text, so Chinese text in sText is
            // compared as characters rather than raw bytes.
            Assert.Contains(sText, System.IO.File.ReadAllText(sFile, System.Text.Encoding.GetEncoding(936)));
        }

        /// <summary>
        /// Fails the test at the seeding step if ExecuteSQL returns anything other than an empty
        /// string.
        /// </summary>
        static void Local(string sql) { Assert.Equal("", DataHelperLocal.ExecuteSQL(sql)); }
        static void Office(string sql) { Assert.Equal("", RmoWebService.SetPosExecuteSQL(sql)); }
        /// <summary>
        /// Returns the first column of the first row. A query that yields no rows throws instead of
        /// returning null.
        /// </summary>
        static object OfficeValue(string sql) { return RmoWebService.GetPosDataTableBySql(sql).Rows[0][0]; }

        /// <summary>
        /// Reads an instance field by name, public or not. GetField does not find private fields
        /// declared on a base class, and a missing name ends in a NullReferenceException.
        /// </summary>
        static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>
        /// Invokes a handler by name with the arguments as given, usually a null sender. An
        /// overloaded name throws AmbiguousMatchException, and an exception inside the handler
        /// arrives wrapped in TargetInvocationException.
        /// </summary>
        static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        // 每 200 毫秒答一次开着的消息框（关掉，或点第一个按钮“确定”）；用完 Dispose
        static System.Windows.Forms.Timer AnswerMessageBoxes(Action<Form> answer)
        {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 200 };
            // Forms are matched by type name. The list is copied with ToList first, because
            // closing a box changes Application.OpenForms while it is being enumerated.
            t.Tick += (s, e) => { foreach (Form box in Application.OpenForms.Cast<Form>().Where(w => w.GetType().Name == "MessageBoxForm").ToList()) answer(box); };
            t.Start();
            return t;
        }

        [Fact]
        public void MallBillViewListsTheShopsOrdersAndShowsAnOrdersLines()
        {
            Office(@"insert into ProductK(FItemID, FNumber, prtm, prmc, UnitID, lb_ID) values (46001, 'P7001', '697001', '面包', 1, 1)
                insert into t_Mall_BillMaster(KInterID, FBillNo, FDate, FStockID, FConsignee, FTelephone, FAddress, FMessage, FAmount, FStateID)
                values (46001, 'MB7001', dateadd(day, -3, getdate()), 1, '张三', '13900007001', '一路1号', '放门口', 30, 1)
                insert into t_Mall_BillMaster(KInterID, FBillNo, FDate, FStockID, FConsignee, FAmount, FStateID) values (46002, 'MB7002', getdate(), 2, '李四', 10, 1)
                insert into t_Mall_BillDetail(MEntryID, MInterID, mFItemID, mFQty, mFActualPrice, mFRealAmount) values (1, 46001, 46001, 3, 10, 30)
                insert into t_Mall_BillMailing(MInterID, FReason) values (46001, '顺丰')");

            // 销售窗口的“线上订单”按钮这样打开；窗口打开即列出本店近 7 天待处理的订单
            frmMallBillView frm = new frmMallBillView();
            frm.Show();
            DataTable dt = (DataTable)frm.binDetail.DataSource;
            // Only MB7001 is listed. MB7002 belongs to store 2, and the constructor set the
            // session store to 1.
            Assert.Equal(new[] { "MB7001" }, dt.Rows.Cast<DataRow>().Select(r => (string)r["FBillNo"]).ToArray());
            // The action column offers approval and shipping for an order in state 1.
            Assert.Equal("审核发货", dt.Rows[0]["FApplyName"]);

            // 双击订单：订单详情页列出商品
            Call(frm, "gridList_CellDoubleClick", null, new DataGridViewCellEventArgs(6, 0));
            DataTable dtPos = (DataTable)Get<DataGridView>(frm, "gridPos").DataSource;
            Assert.Equal("面包", dtPos.Rows[0]["prmc"]);
            // 3 units at 10 gives the seeded 30. The value is converted because the column type is
            // not fixed by the test.
            Assert.Equal(30m, Convert.ToDecimal(dtPos.Rows[0]["mFRealAmount"]));
            Assert.Equal("顺丰", Get<RichTextBox>(frm, "rtb_FReason").Text);

            // 打印所选订单
            string sPrinter = PrinterFile();
            Call(frm, "btn_Print_Click", null, EventArgs.Empty);
            AssertPrinted(sPrinter, "单号:MB7001");
            frm.Close();
        }

        [Fact]
        public void MallBillViewMakesAReturnSlipForTheChosenOrder()
        {
            // Store 9 is used so that only the order seeded for that store is the subject.
            SysVar.iStockID = 9;
            Office("insert into t_Mall_BillMaster(KInterID, FBillNo, FDate, FStockID, FConsignee, FAmount, FStateID) values (46021, 'MB7021', getdate(), 9, '周九', 20, -1)");
            // 在自己的窗口线程上打开（确认框要点“确定”）
            Exception error = null;
            Thread ui = new Thread(() =>
            {
                try
                {
                    frmMallBillView frm = new frmMallBillView();
                    frm.Show();
                    DataTable dt = (DataTable)frm.binDetail.DataSource;
                    // The position is found by bill number instead of assuming index 0, because
                    // other orders for store 9 may also be listed.
                    frm.binDetail.Position = dt.Rows.IndexOf(dt.Rows.Cast<DataRow>().First(r => (string)r["FBillNo"] == "MB7021"));
                    Call(frm, "gridList_CellDoubleClick", null, new DataGridViewCellEventArgs(6, frm.binDetail.Position));

                    // 生成退货单：确认框点“确定”，成功后列表中该单换成退货单
                    System.Windows.Forms.Timer t = AnswerMessageBoxes(box => box.Controls.OfType<Button>().First().PerformClick());
                    // The handler's confirm box is clicked by the timer. The timer is disposed
                    // right after the call returns so it cannot click boxes raised later.
                    Call(frm, "btn_SetRefound_Click", null, EventArgs.Empty);
                    t.Dispose();
                    // The head office marks the original order as cancelled.
                    Assert.Equal(1, Convert.ToInt32(OfficeValue("select FCancelFlag from t_Mall_BillMaster where KInterID = 46021")));
                    // The current list row is replaced in place by the return slip: the bill
                    // number gains the -T suffix and the state changes to waiting for shipment.
                    Assert.Equal(("MB7021-T", "待发货"), ((string)((DataRowView)frm.binDetail.Current).Row["FBillNo"], (string)((DataRowView)frm.binDetail.Current).Row["FState"]));
                    frm.Close();
                }
                catch (Exception ex) { error = ex; }
            });
            // WinForms controls and modal boxes need a single-threaded apartment.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Waits up to 60 seconds, so a box left unanswered fails the test instead of hanging
            // it.
            Assert.True(ui.Join(60000));
            if (error != null) throw new Exception("窗口线程上", error);
        }

        [Fact]
        public void MallBillStatusShipsAnOrderAndGivesItsNewListRow()
        {
            // Three store-1 orders in states 1, -4 and -1, used for ship-and-receive, cancel and
            // return.
            Office(@"insert into t_Mall_BillMaster(KInterID, FBillNo, FDate, FStockID, FConsignee, FAmount, FStateID) values (46011, 'MB7011', getdate(), 1, '王五', 20, 1)
                insert into t_Mall_BillMaster(KInterID, FBillNo, FDate, FStockID, FConsignee, FAmount, FStateID) values (46012, 'MB7012', getdate(), 1, '赵六', 20, -4)
                insert into t_Mall_BillMaster(KInterID, FBillNo, FDate, FStockID, FConsignee, FAmount, FStateID) values (46013, 'MB7013', getdate(), 1, '孙八', 20, -1)");

            // 订单列表“操作”列确认后所调（未审核：审核发货；已审核未审批：确认收货），窗口把第二张表的行抄回列表
            DataSet ds = RmoWebService.SetMallBillStatus(46011, 33, "approve");
            // Table 0 returns the id of the order that was acted on. Table 1 holds the refreshed
            // list row that the window copies back.
            Assert.Equal(46011, Convert.ToInt32(ds.Tables[0].Rows[0]["KInterID"]));
            DataRow dr = ds.Tables[1].Rows[0];
            Assert.Equal("配送中", dr["FState"]);
            // After approval the order is checked but not yet approved, which is the shipping
            // state.
            Assert.True(CommFunc.ConvertDBNullToBool(dr["FCheckFlag"]) && !CommFunc.ConvertDBNullToBool(dr["FApproveFlag"]));
            // The second step passes the FApplyCode carried by the refreshed row, the same code
            // the list's action column would send next.
            dr = RmoWebService.SetMallBillStatus(46011, 33, (string)dr["FApplyCode"]).Tables[1].Rows[0];
            Assert.Equal("已完成", dr["FState"]);
            Assert.True(CommFunc.ConvertDBNullToBool(dr["FApproveFlag"]));

            // 同意取消、同意退货：订单作废，不再在列表中
            foreach (string[] a in new[] { new[] { "46012", "cancel" }, new[] { "46013", "return" } })
            {
                // Each pair gives an order id and its action. A positive id means it was accepted,
                // and an empty table 1 means the order left the list.
                ds = RmoWebService.SetMallBillStatus(int.Parse(a[0]), 33, a[1]);
                Assert.True(Convert.ToInt32(ds.Tables[0].Rows[0]["KInterID"]) > 0);
                Assert.Equal(0, ds.Tables[1].Rows.Count);
            }
            // 已发货的单不能再发货
            ds = RmoWebService.SetMallBillStatus(46011, 33, "approve");
            // A completed order can no longer be approved, and the refusal is reported as id 0.
            Assert.Equal(0, Convert.ToInt32(ds.Tables[0].Rows[0]["KInterID"]));
        }

        [Fact]
        public void StockTotalTimeFindsTheShopsStockAtTheHeadOfficeAndGivesTheChosenItem()
        {
            // The item has stock 12 in store 1 and 5 in store 2. It is then moved into the child
            // category 46202, whose parent is 46200.
            Office(@"insert into ProductK(FItemID, FNumber, prtm, prmc, UnitID, lb_ID) values (46201, 'P7201', '697201', '库存饼干', 1, 1)
                insert into t_Stock(FStockID, FGoodsID, FOwnerID, FQty) values (1, 46201, 0, 12)
                insert into t_Stock(FStockID, FGoodsID, FOwnerID, FQty) values (2, 46201, 0, 5)
                insert into ProductLb(lb_ID, lb_zdm, lb_mc, lb_fl) values (46200, '72', '零食', 0)
                insert into ProductLb(lb_ID, lb_zdm, lb_mc, lb_fl) values (46202, '46202', '饼干', 46200)
                update ProductK set lb_ID = 46202 where FItemID = 46201");
            // The same two categories go into the local database. The test finds the parent among
            // the tree's top-level nodes, whose Tag holds the category id as text.
            Local(@"insert into ProductLb(LB_ID, lb_zdm, lb_mc, lb_fl) values (46200, '72', '零食', 0)
                insert into ProductLb(LB_ID, lb_zdm, lb_mc, lb_fl) values (46202, '46202', '饼干', 46200)");

            // 销售窗口 A_GetStockTotal 这样打开，确定后读 txtResult
            frmStockTotalTime frm = new frmStockTotalTime();
            frm.txtKey.Text = "库存饼干";
            frm.Show();
            Call(frm, "btnFiler_Click", null, EventArgs.Empty);
            DataTable dt = (DataTable)Get<BindingSource>(frm, "binDetail").DataSource;
            Assert.Equal(1, dt.Rows.Count);
            // Only the store-1 stock row comes back, with 12 rather than 5.
            Assert.Equal(12m, Convert.ToDecimal(dt.Rows[0]["FQty"]));
            // After filtering, txtResult holds the item id as text. The opening window reads this
            // value after OK.
            Assert.Equal("46201", frm.txtResult.Text);
            Call(frm, "btnOK_Click", null, EventArgs.Empty);
            Assert.Equal(DialogResult.OK, frm.DialogResult);

            // 在分类树上选上级分类：查得其下级分类的商品
            frm.txtKey.Text = "";
            TreeView tree = Get<TreeView>(frm, "treeView1");
            TreeNode node = tree.Nodes.Cast<TreeNode>().First(n => (string)n.Tag == "46200");
            tree.SelectedNode = node;
            // The handler is invoked directly with the node instead of relying on SelectedNode to
            // raise it.
            Call(frm, "treeView1_AfterSelect", tree, new TreeViewEventArgs(node));
            Call(frm, "btnFiler_Click", null, EventArgs.Empty);
            dt = (DataTable)Get<BindingSource>(frm, "binDetail").DataSource;
            // The item sits in child category 46202, so selecting parent 46200 must include the
            // children's goods.
            Assert.Equal(new[] { 46201 }, dt.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["FItemID"])).ToArray());

            // 再查没有的商品：分页随之清零
            frm.txtKey.Text = "无此商品";
            Call(frm, "btnFiler_Click", null, EventArgs.Empty);
            ControlLib.KsDataPage pager = Get<ControlLib.KsDataPage>(frm, "ksDataPage1");
            // An empty result resets both the page count and the row count to zero.
            Assert.Equal((0, 0), (pager.PageCount, pager.Count));
        }

        [Fact]
        public void SundriesStoreKeepsAMembersGoodsAtTheHeadOfficeAndListsThem()
        {
            Local(@"insert into ProductUnit(FUnitID, UnitName) values (46301, '瓶')
                insert into ProductK(FItemID, FNumber, prtm, prmc, UnitID, isuse) values (46301, 'P7301', '697301', '寄存红酒', 46301, 1)");
            Office(@"insert into ProductK(FItemID, FNumber, prtm, prmc, UnitID, lb_ID) values (46301, 'P7301', '697301', '寄存红酒', 1, 1)
                insert into VIP_UserInfo(VIP_InterID, VIP_VGID, CardNo, UserName, Telephone, CardState, FStockID) values (46301, 1, 'K7301', '钱七', '13900007301', 0, 1)");

            frmSundriesStore frm = new frmSundriesStore();
            frm.Show();
            // 查到的商品、会员改成查不到的编码、卡号：先前的资料清掉，不会存到别人名下
            System.Windows.Forms.Timer t = AnswerMessageBoxes(box => box.Close());
            Call(frm, "GetGoodsInfo", "P7301", 0);
            Call(frm, "GetGoodsInfo", "P0000", 0);
            Get<TextBox>(frm, "txtFMember").Text = "K7301";
            Call(frm, "GetVipInfo", 0L);
            // A found member is stored in the owner box's Tag as the member id in text form.
            Assert.Equal("46301", Get<TextBox>(frm, "txtFOwner").Tag);
            Get<TextBox>(frm, "txtFMember").Text = "K0000";
            Call(frm, "GetVipInfo", 0L);
            t.Dispose();
            // After the failed lookups, both the names and the Tags are cleared. The null Tags
            // mean a later save cannot use the previous goods or member.
            Assert.Equal(("", "", null, null), (Get<TextBox>(frm, "txtFName").Text, Get<TextBox>(frm, "txtFOwner").Text, Get<TextBox>(frm, "txtFName").Tag, Get<TextBox>(frm, "txtFOwner").Tag));
            // 存入：输入商品编码与会员卡号（离开输入框时取资料），数量 2，保管费 5，保存
            Get<TextBox>(frm, "txtFNumber").Text = "P7301";
            Call(frm, "GetGoodsInfo", "P7301", 0);
            // 会员由会员查询（GetVipInfo）填入：姓名，Tag 为会员内码
            Get<TextBox>(frm, "txtFMember").Text = "K7301";
            // These are set by hand with the same values GetVipInfo fills in: the name in Text and
            // the member id in Tag.
            Get<TextBox>(frm, "txtFOwner").Text = "钱七";
            Get<TextBox>(frm, "txtFOwner").Tag = "46301";
            Get<NumericUpDown>(frm, "nudFQty").Value = 2;
            Get<NumericUpDown>(frm, "nudFAmount").Value = 5;
            Call(frm, "btn_Save_Click", null, EventArgs.Empty);

            // After saving, txtCardNo shows the number of the new storage bill, which links to the
            // head-office stock row.
            string sBillNo = Get<TextBox>(frm, "txtCardNo").Text;
            Assert.NotEqual("", sBillNo);
            // The stored quantity of 2 is held at the head office under the bill number, the
            // member as owner, and the item.
            Assert.Equal(2m, Convert.ToDecimal(OfficeValue("select FQty from t_Stock where FBillNo = '" + sBillNo + "' and FOwnerID = 46301 and FGoodsID = 46301")));

            // 领取页按会员卡号列出寄存的物品
            Get<TextBox>(frm, "txtSendKey").Text = "K7301";
            Call(frm, "GetSundriesStore");
            DataTable dt = (DataTable)frm.binDetail.DataSource;
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal(sBillNo, dt.Rows[0]["FBillNo"]);
            // The expected unit 个 differs from the local unit seeded for this item, so the listed
            // name does not come from that local row.
            Assert.Equal("个", dt.Rows[0]["FUnitName"]);
            Assert.Equal("13900007301", dt.Rows[0]["FTelephone"]);
            Assert.Equal(DateTime.Today, Convert.ToDateTime(dt.Rows[0]["FDate"]).Date);
            frm.Close();
            frm.Dispose();

            // 领取（确认框之后 btnSpareJe_Click 所发）：减去结余，返回领取单所印的行；超过结余不领
            string sSend = "exec pr_Pos_SendSundriesStore {0},{1},{2},{3}";
            // Takes 1.5 of the 2 stored units. The returned row shows 1.5 handed out and 0.5 left.
            DataTable dtOut = RmoWebService.GetPosDataTableBySql(string.Format(sSend, 1, dt.Rows[0]["FItemID"], 1.5m, 1));
            Assert.Equal(1.5m, Convert.ToDecimal(dtOut.Rows[0]["FSendQty"]));
            Assert.Equal(0.5m, Convert.ToDecimal(dtOut.Rows[0]["FQty"]));
            Assert.Equal(sBillNo, dtOut.Rows[0]["FBillNo"]);
            // A second request for 1 is more than the 0.5 left, so it returns no rows and takes
            // nothing.
            Assert.Equal(0, RmoWebService.GetPosDataTableBySql(string.Format(sSend, 1, dt.Rows[0]["FItemID"], 1m, 1)).Rows.Count);
        }

        [Fact]
        public void PrintClassBillListsTheShiftsSalesByPayType()
        {
            // Shift 46401 starts with 100 in the till and has two sales of 45 and 30. Payment type
            // 1 takes 45 + 20 = 65 and type 2 takes 10.
            Local(@"insert into B_ClassInfo(FItemID, FClassName) values (46401, '早班')
                insert into Pr_PosClass(KInterID, ClassBillNo, mClassName, mClassItemID, BeginTime, CLczyID, FStockID, FBoxBeginAmount, FVIPSpareAmount)
                values (46401, 'BC7401', '早班', 46401, getdate(), 1, 1, 100, 0)
                insert into Pr_PosK(KInterID, PBillNo, PPOSTime, PAmount, PRealAmount, PDisAmount, PReduceAmount, mClassID) values (46401, 'PB7401', getdate(), 50, 45, 5, 0, 46401)
                insert into Pr_PosK(KInterID, PBillNo, PPOSTime, PAmount, PRealAmount, PDisAmount, PReduceAmount, mClassID) values (46402, 'PB7402', getdate(), 30, 30, 0, 0, 46401)
                insert into Pr_PosPay(MInterID, POS_PayID, POS_PayJe) values (46401, 1, 45)
                insert into Pr_PosPay(MInterID, POS_PayID, POS_PayJe) values (46402, 1, 20)
                insert into Pr_PosPay(MInterID, POS_PayID, POS_PayJe) values (46402, 2, 10)");
            // The cash payment name is read from the local payment types, so the expected lines
            // match whatever the seeded database calls type 1.
            string sCash = (string)DataHelperLocal.GetValue("select mpayname from PayTypeInfo where mpayid = 1");

            frmPrintClassBill frm = new frmPrintClassBill();
            frm.Show();
            frm.BindData("46401");
            string[] lines = Get<DataTable>(frm, "dtList").Rows.Cast<DataRow>().Select(r => (string)r["mFName"]).ToArray();
            Assert.Contains("单    号:BC7401", lines);
            Assert.Contains("总 单 数:2", lines);
            // 45 + 30 = 75 collected across the two bills.
            Assert.Contains("实收金额合计:75.00", lines);
            Assert.Contains(sCash + "    65.00", lines);
            // 75 collected plus the 100 opening till amount gives 175.
            Assert.Contains("合计总金额：175.00", lines);

            // 选中该班次按 Enter：小票打印机（打印规格 1）印出交班单
            string sPrinter = PrinterFile();
            // Print spec 1 sends the shift slip to the receipt printer, which PrinterFile has
            // redirected to a file.
            Local("update Parameter_Pos set PrinterSpec = 1, FPrinterPortID = 0");
            try
            {
                frm.txtSendKey.Text = "BC7401";
                Call(frm, "frmPrintBill_KeyDown", frm, new KeyEventArgs(Keys.Enter));
                AssertPrinted(sPrinter, "实收金额合计:75.00");
            }
            finally
            {
                // Restored in finally, so a failed assertion does not leave the next test printing
                // to the receipt printer.
                Local("update Parameter_Pos set PrinterSpec = 0");
            }

            // 报表打印（打印规格 0）：交班单类型 1 不印储值存入
            Local(@"insert into VIP_SpareJe(KInterID, mVIPSpareJe, mActualAmount, FPayTypeID, mDatatype, mClassID) values (46401, 30, 30, 1, 1, 46401)
                update Parameter_Pos set mFClassBillType = 1");
            SysVar.sReportCon = SysVar.sLocalCon;   // 报表按本机库查
            try
            {
                frm.txtSendKey.Text = "BC7401";
                Call(frm, "frmPrintBill_KeyDown", frm, new KeyEventArgs(Keys.Enter));
                // The report text file is chosen by paper width, following SysVar.iPrinPaperSpec.
                string sReport = File.ReadAllText(Path.Combine(Application.StartupPath, "Report", SysVar.iPrinPaperSpec == 1 ? "ClassData_80.txt" : "ClassData_58.txt"));
                string sDeposit = sReport.Substring(sReport.IndexOf("[SubRpDeposit]"));
                // Takes the text from [SubRpDeposit] up to the next line that starts with '['. The
                // cash name must not appear in it. Substring throws if the section is missing.
                Assert.DoesNotContain(sCash, sDeposit.Split(new[] { "\n[" }, StringSplitOptions.None)[0]);
            }
            finally
            {
                Local("update Parameter_Pos set mFClassBillType = 0");
                // Clears the report connection again, so later tests do not query reports against
                // the local database.
                SysVar.sReportCon = "";
            }
            frm.Close();
        }

        [Fact]
        public void PosBillReturnListsTodaysBillsAndReprintsTheChosenOne()
        {
            Local(@"insert into ProductUnit(FUnitID, UnitName) values (46501, '袋')
                insert into ProductK(FItemID, FNumber, prtm, prmc, UnitID, isuse) values (46501, 'P7501', '697501', '重打面包', 46501, 1)
                insert into Pr_PosK(KInterID, PBillNo, PPOSDate, PPOSTime, PAmount, PRealAmount, PDisAmount, PReduceAmount, PPayAmount, PChangeAmount, VIP_Integral, mczyID, mposID, mClassID, DayReckon_bz)
                values (46501, 'PB7501', getdate(), getdate(), 8, 8, 0, 0, 10, 2, 0, 1, 1, 1, 0)
                insert into Pr_PosK(KInterID, PBillNo, PPOSDate, PRealAmount, DayReckon_bz) values (46502, 'PB7502', getdate(), 9, 0)
                insert into Pr_PosMx(MInterID, mEntryNO, mFItemID, mFUnitID, mFQty, mFPrice, mFActualPrice, mFAmount, mFActualAmount, mFDisAmount, mFReduceAmount)
                values (46501, 1, 46501, 46501, 1, 8, 8, 8, 8, 0, 0)
                insert into Pr_PosPay(MInterID, POS_PayID, FPayIndex, POS_PayJe, FGiveBackAMT) values (46501, 1, 0, 10, 0)");
            string sPrinter = PrinterFile();
            frmPosBillReturn frm = new frmPosBillReturn();
            frm.Show();
            DataTable dt = Get<DataTable>(frm, "dtList");
            // 点列头按单号排序后，在列表上选中该单，按 Enter 重打
            DataGridView grid = Get<DataGridView>(frm, "gridList");
            // After sorting, the row order no longer follows insertion, so the row is found by its
            // value.
            grid.Sort(grid.Columns["PBillNo"], System.ComponentModel.ListSortDirection.Ascending);
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => "PB7501".Equals(r.Cells["PBillNo"].Value)).Cells[0];
            // Moving the current cell copies the row's bill number into txtSendKey, and Enter
            // reprints that bill.
            Assert.Equal("PB7501", frm.txtSendKey.Text);
            Call(frm, "frmPrintBill_KeyDown", frm, new KeyEventArgs(Keys.Enter));
            // The window hides itself after reprinting.
            Assert.False(frm.Visible);
            AssertPrinted(sPrinter, "单号:PB7501");
        }

        [Fact]
        public void FinanceUploadSendsTheAccountsAndDepositsAndTheDepositIsSubmitted()
        {
            // Sets up the finance code for payment type 1, a shift account of 100 with 40 checked,
            // an unsent deposit of 60 with one detail line, and a local shift that is already
            // checked.
            Local(@"insert into t_Fc_Interface(FItemID, FPayID, FDataType, FCode, FName, FVales, FExplanation) values (46601, 1, 2, 'XJ', '现金', '6222007601', '现金收入')
                insert into t_PosClassAccount(KInterID, FPayID, FAmount, FCheckAmount) values (46601, 1, 100, 40)
                insert into t_PosDeposit(KInterID, FBillNo, FStockID, FUserID, FDate, FAmount, K_UpBz) values (46601, 'JK7601', 1, 1, getdate(), 60, 0)
                insert into t_PosDepositMaster(MEntryID, MInterID, FEntryNo, FPayID, FAmount, FRemark) values (46601, 46601, 1, 1, 60, '交现金')
                insert into Pr_PosClass(KInterID, ClassBillNo, FStockID, FHeaQ_InterID, FBillcode, FCheckAmount, FCheckNumber) values (46602, 'BC7602', 1, 46602, 'NCC00007602', 60, 'CK7602')");
            Office("insert into Pr_PosClass(KInterID, FStockID) values (46602, 1)");

            // 登录后在后台线程上每十分钟上传一次
            Thread t = new Thread(FcInterfaces.upClassAndMoneyData) { IsBackground = true };
            t.Start();
            // Polls every 100 ms, up to 300 times (30 seconds), until K_UpBz becomes nonzero or
            // the thread ends.
            for (int i = 0; i < 300 && CommFunc.ConvertDBNullToInt32(DataHelperLocal.GetValue("select K_UpBz from t_PosDeposit where KInterID = 46601")) == 0 && t.IsAlive; i++)
                Thread.Sleep(100);
            t.Abort();

            Assert.Equal(1, CommFunc.ConvertDBNullToInt32(DataHelperLocal.GetValue("select K_UpBz from t_PosDeposit where KInterID = 46601")));
            // 已对账的班次：对账结果送到总部，本机记下已送
            Assert.Equal("CK7602", OfficeValue("select FCheckNumber from Pr_PosClass where KInterID = 46602"));
            // FStepsFlag08 set to 1 records locally that the check result reached the head office.
            Assert.Equal(1, CommFunc.ConvertDBNullToInt32(DataHelperLocal.GetValue("select FStepsFlag08 from Pr_PosClass where KInterID = 46602")));
            Assert.Equal(60m, Convert.ToDecimal(OfficeValue("select FAmount from t_PosAccount where FStockID = 1 and FPayID = 1")));
            // The account number set on the finance interface row travels to the head office with
            // the account.
            Assert.Equal("6222007601", OfficeValue("select Fbfyhzh from t_PosAccount where FStockID = 1 and FPayID = 1"));
            Assert.Equal("现金收入", OfficeValue(@"select b.FExplanation from t_PosDeposit a inner join t_PosDepositMaster b on b.FInterID = a.KInterID
                where a.FInterID = 46601 and a.FStockID = 1 and a.FBillNo = 'JK7601'"));

            // 按日期补传：只传所给日期的交款单，做一遍即返回
            Local(@"insert into t_PosDeposit(KInterID, FBillNo, FStockID, FUserID, FDate, FAmount, K_UpBz) values (46603, 'JK7603', 1, 1, '2026-03-05', 20, 0)
                insert into t_PosDeposit(KInterID, FBillNo, FStockID, FUserID, FDate, FAmount, K_UpBz) values (46604, 'JK7604', 1, 1, '2026-03-06', 20, 0)");
            // The dated resend runs once and returns, so the test waits on it with Join instead of
            // polling.
            t = new Thread(() => FcInterfaces.SetClassAndMoneyMore("2026-03-05", 2)) { IsBackground = true };
            t.Start();
            bool bDone = t.Join(60000);
            if (!bDone) t.Abort();
            Assert.True(bDone);
            // Only the deposit dated on the given day is flagged 1. The next day's deposit stays
            // 0.
            Assert.Equal(new[] { 1, 0 }, new[] { 46603, 46604 }.Select(id => CommFunc.ConvertDBNullToInt32(DataHelperLocal.GetValue("select K_UpBz from t_PosDeposit where KInterID = " + id))).ToArray());

            // 财务接口为 NC 时交款单提交到财务
            SysVar.financeID = 1;
            string msg = "";
            Assert.True(NccController.SetReceiveData(1, ref msg));
            Assert.Equal("交款单提交成功。", msg);
        }

        [Fact]
        public void NccShiftSubmissionChecksTheShiftAtTheHeadOffice()
        {
            Office("insert into Pr_PosClass(KInterID, FStockID, CLczyID, FBillCount) values (46701, 1, 1, 0)");
            Local("insert into Pr_PosClass(KInterID, ClassBillNo, FStockID, FHeaQ_InterID, FOffWorkFlag) values (46701, 'BC7701', 1, 46701, 0)");
            SysVar.financeID = 1;

            // 没有零售单的班次：只提交会员充值
            Assert.True(NccController.SetClassOrderToAPI(46701));
            // 有零售单时按班次编财务订单号
            DataRow dr = RmoWebService.SetPOSClassDataToAPI(DataHelperLocal.GetDataSet("Select 1 as FUserID, 1 as FStockID, 46701 as FClassID, '' as FIdentify")).Tables[0].Rows[0];
            Assert.Equal(1, Convert.ToInt32(dr["FResulID"]));
            // The finance order number is NCC followed by the shift id padded to 8 digits: 46701
            // becomes NCC00046701.
            Assert.Equal("NCC00046701", dr["FBillcode"]);

            // 本机班次内码与总部的不同：提交成功后财务订单号记在该班次上
            Office("insert into Pr_PosClass(KInterID, FStockID, CLczyID, FBillCount) values (46703, 1, 1, 1)");
            // The local shift 46702 points at head-office shift 46703 through FHeaQ_InterID and
            // has one sale, so it counts as having retail bills.
            Local(@"insert into Pr_PosClass(KInterID, ClassBillNo, FStockID, FHeaQ_InterID, FOffWorkFlag) values (46702, 'BC7702', 1, 46703, 0)
                insert into Pr_PosK(KInterID, PBillNo, mClassID) values (46702, 'PB7702', 46702)");
            System.Windows.Forms.Timer t = AnswerMessageBoxes(box => box.Close());
            // Called with the head-office id. The resulting code is then written to the local
            // shift whose FHeaQ_InterID matches, which is 46702.
            Assert.True(NccController.SetClassOrderToAPI(46703));
            t.Dispose();
            Assert.Equal("NCC00046703", DataHelperLocal.GetValue("select FBillcode from Pr_PosClass where KInterID = 46702"));
        }

        [Fact]
        public void CustomerDisplayShowsTheSaleWindowsLinesAndTotal()
        {
            // 销售窗口开单时的明细表（BindPos），加入两行商品
            frmMainWin main = new frmMainWin();
            main.BindPos();
            // The fallback gives an empty table with the columns of Temp_Pr_PosMx, because WHERE 1
            // = 0 selects no rows.
            if (main.binDetail == null)
                main.binDetail = new BindingSource(DataHelperLocal.GetDataTable("SELECT * FROM Temp_Pr_PosMx WHERE 1 = 0"), "");
            DataTable dt = (DataTable)main.binDetail.DataSource;
            foreach (object[] o in new[] { new object[] { 1, "面包", 2m, 12.5m }, new object[] { 2, "牛奶", 1m, 8m } })
            {
                DataRow dr = dt.NewRow();
                dr["mFItemID"] = o[0];
                dr["mFName"] = o[1];
                dr["mFQty"] = o[2];
                // The chained assignment gives both the list amount and the actual amount the same
                // value.
                dr["mFAmount"] = dr["mFActualAmount"] = o[3];
                dt.Rows.Add(dr);
            }
            // 参数设置里定下客显的位置与大小
            Local("update Parameter_Pos set mFCstShow_Left = 0, mFCstShow_Top = 0, mFCstShow_Height = 600, mFCstShow_Width = 800, mFCstShow_Show = ''");

            // 参数 mFCstShow_Flag 打开时销售窗口这样打开客显
            frmCustomerDisplay fCD = new frmCustomerDisplay();
            // The display is owned by the sale window, and its rows come from that window's detail
            // lines.
            fCD.Owner = main;
            fCD.Show();
            // Lets pending messages run, so the display's load-time binding finishes before the
            // grid is read.
            Application.DoEvents();
            DataGridView grid = Get<DataGridView>(fCD, "gridPos");
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal("牛奶", grid.Rows[1].Cells["mFName"].Value);
            // 12.5 + 8 = 20.50, the sum of the actual amounts.
            Assert.Equal("20.50", Get<Label>(fCD, "lblDataSum").Text);
            // 双击页脚关掉客显后，销售窗口开新单照常
            fCD.GetType().GetMethod("picFooter_DoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fCD, new object[] { null, EventArgs.Empty });
            // After the display is closed, the sale window still updates its customer display
            // without throwing.
            main.A_SetMemberCustDisp(true, 0);
        }

        [Fact]
        public void AfterTheMallWindowTheSaleWindowCountsTheShopsNewOrders()
        {
            // Store 7 with mall printing off. The seeded orders are a paid order 46901 and order
            // 46902 for store 7, and 46903 for store 8.
            SysVar.iStockID = 7;
            SysVar.iFMallPrinFlag = false;
            Office(@"insert into t_Mall_Payment(FItemID, FName) values (79, '微信')
                insert into t_Mall_BillMaster(KInterID, FBillNo, FDate, FStockID, FAmount, FStateID) values (46901, 'MB7901', getdate(), 7, 10, 1)
                insert into t_Mall_BillPayment(MInterID, FPayID, FAmount) values (46901, 79, 10)
                insert into t_Mall_BillMaster(KInterID, FBillNo, FDate, FStockID, FAmount, FStateID) values (46902, 'MB7902', getdate(), 7, 10, -1)
                insert into t_Mall_BillMaster(KInterID, FBillNo, FDate, FStockID, FAmount, FStateID) values (46903, 'MB7903', getdate(), 8, 10, -1)");
            // Resetting the marker to 0 makes every store-7 order count as new.
            Local("update Parameter set mFMallBillID = 0");

            // 商城订单窗口关闭后销售窗口这样取新订单数，并记下已提示的已付款新订单
            Assert.Equal("最新订单(2)", new SysFunction().GetNewBillCount());
            // The marker now holds 46901, the paid new order that was announced.
            Assert.Equal(46901, CommFunc.ConvertDBNullToInt32(DataHelperLocal.GetValue("select mFMallBillID from Parameter")));
            // 连不上总部：没有新订单提示，不出错
            SysVar.NetState = false;
            // With the network flag off, the count returns an empty text instead of throwing. The
            // flag is restored in finally.
            try { Assert.Equal("", new SysFunction().GetNewBillCount()); }
            finally { SysVar.NetState = true; }
        }

        [Fact]
        public void NccCouponsChosenAtCheckoutMakeOneUnitOfTheItemFreeAndAreUsedUp()
        {
            // Four coupons for member 4691: 5 for item 10001, then 4, 3 and 1 for P002. The coupon
            // worth 3 has type 1, and the others have type 6.
            Office(@"insert into VIP_Coupon(FCouponNo, FMemberID, FAmount, FType, FGoodsNumber) values ('Q46911', 4691, 5, 6, '10001')
                insert into VIP_Coupon(FCouponNo, FMemberID, FAmount, FType, FGoodsNumber) values ('Q46912', 4691, 4, 6, 'P002')
                insert into VIP_Coupon(FCouponNo, FMemberID, FAmount, FType, FGoodsNumber) values ('Q46913', 4691, 3, 1, 'P002')
                insert into VIP_Coupon(FCouponNo, FMemberID, FAmount, FType, FGoodsNumber) values ('Q46914', 4691, 1, 6, 'P002')");
            SysVar.financeID = 1;
            SysVar.iClassID = 1;
            SysVar.iClientPosID = 1;
            SysVar.sPosNumber = "01";
            DataTable dtMaster = DataHelperLocal.GetDataTable("SELECT * FROM Temp_Pr_PosK WHERE 1 = 0");
            dtMaster.Rows.Add(dtMaster.NewRow());
            DataTable dt = DataHelperLocal.GetDataTable("SELECT * FROM Temp_Pr_PosMx WHERE 1 = 0");
            // Item 10001 has 1 unit at 5 (amount 5). P002 has 3 units at 4 (amount 12).
            foreach (object[] o in new[] { new object[] { 1, "10001", 1m, 5m }, new object[] { 2, "P002", 3m, 4m } })
            {
                DataRow dr = dt.NewRow();
                dr["mEntryNO"] = o[0];
                dr["mFItemID"] = o[0];
                dr["mFNumber"] = o[1];
                dr["mFUnitXS"] = 1m;
                dr["mFQty"] = o[2];
                dr["mFPrice"] = dr["mFActualPrice"] = o[3];
                dr["mFAmount"] = dr["mFActualAmount"] = (decimal)o[2] * (decimal)o[3];
                dt.Rows.Add(dr);
            }
            // 取回的挂单删过一行：表里留着标了删除的行
            dt.ImportRow(dt.Rows[1]);
            dt.AcceptChanges();
            // The copied row is accepted and then deleted, so it stays in Rows with state Deleted,
            // as in a retrieved held bill that had a line removed.
            dt.Rows[2].Delete();
            // 收银员在选券窗口的表格上按空格、下移选了会员四张券中的前三张（按金额从大到小列出）
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 300 };
            t.Tick += (s, e) =>
            {
                foreach (frmSelCoupon f in Application.OpenForms.OfType<frmSelCoupon>().ToList())
                {
                    foreach (Keys key in new[] { Keys.Space, Keys.Down, Keys.Space, Keys.Down, Keys.Space })
                        typeof(DataGridView).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f.Controls["gridList"], new object[] { new KeyEventArgs(key) });
                    // Confirms only if something is selected. Otherwise it closes the window so
                    // the checkout does not wait on it.
                    if (f.dtCoupon.Select("FSelect = true").Length > 0) f.DoOK(); else f.Close();
                }
            };
            t.Start();
            // 选了券后退出结算：商品行恢复原样，下次结算仍可用券
            frmSetBalance frm = new frmSetBalance(4691, 0) { dtMaster = dtMaster, dtSlaver = dt };
            frm.Show();
            // The free unit split from P002 adds a row, so 3 rows including the deleted one become
            // 4.
            Assert.Equal(4, dt.Rows.Count);
            frm.Close();
            // Accepting a Deleted row removes it from the table, leaving the two original lines.
            dt.Rows[2].AcceptChanges();
            // Leaving checkout restores the actual amounts 5 and 12 and the quantity 3.
            Assert.Equal(new object[] { 5m, 12m }, dt.Rows.Cast<DataRow>().Select(r => r["mFActualAmount"]));
            Assert.Equal(3m, dt.Rows[1]["mFQty"]);
            frm.Dispose();
            // A new checkout on the same table lets the still-running timer pick the same three
            // coupons again.
            frm = new frmSetBalance(4691, 0) { dtMaster = dtMaster, dtSlaver = dt };
            frm.Show();
            t.Dispose();

            // 一件的商品整行免单，多件的商品拆出一件免单，别的券不改商品
            Assert.Equal(0m, dt.Rows[0]["mFActualAmount"]);
            Assert.Equal(5m, dt.Rows[0]["mFDisAmount"]);
            Assert.Equal(3, dt.Rows.Count);
            // P002 goes from 3 units to 2, so its actual amount drops to 2 × 4 = 8.
            Assert.Equal(2m, dt.Rows[1]["mFQty"]);
            Assert.Equal(8m, dt.Rows[1]["mFActualAmount"]);
            Assert.Equal("P002", dt.Rows[2]["mFNumber"]);
            Assert.Equal(1m, dt.Rows[2]["mFQty"]);
            Assert.Equal(0m, dt.Rows[2]["mFActualAmount"]);
            Assert.Equal(4m, dt.Rows[2]["mFDisAmount"]);
            // The split-off free unit of P002 becomes entry 3, after entries 1 and 2, with
            // discount 4.
            Assert.Equal(3, dt.Rows[2]["mEntryNO"]);
            // The total is 0 + 8 + 0 = 8.00. The coupon worth 3 does not change any line.
            Assert.Equal("8.00", frm.txtAmount.Text);
            // 收现金保存后，抵扣了商品的两张券在总部核销，没抵扣的金额券和没选的不动
            DataTable dtType = (DataTable)frm.lstPayType.DataSource;
            // Selects the payment type whose mpayindex is 0, described as cash in this test.
            frm.lstPayType.SelectedIndex = dtType.Rows.IndexOf(dtType.Select("mpayindex = 0")[0]);
            frm.btnAdd.PerformClick();
            Assert.Equal(DialogResult.OK, frm.DialogResult);
            // Only the two coupons that made goods free are marked used at the head office under
            // the saved bill number.
            Assert.Equal(2, Convert.ToInt32(OfficeValue("select count(*) from VIP_Coupon where FMemberID = 4691 and FUsedFlag = 1 and FBillNo = '" + frm.dtMaster.Rows[0]["PBillNo"] + "'")));
            // The coupon worth 3 was selected but changed no line, and it stays unused.
            Assert.Equal(0, Convert.ToInt32(OfficeValue("select count(*) from VIP_Coupon where FCouponNo = 'Q46913' and FUsedFlag = 1")));
            frm.Dispose();
        }
    }
}
