/*
 * Drives the settings, shift open and hand-over, database and head-office connection, data
 * clearing, lease-bill and login windows against an upgraded local database and a head-office
 * web-service fixture, calling each window's own methods rather than clicking through them. The
 * constructor points the static SysVar login state and connection at the fixtures and writes a
 * throwaway ini file for API.sIniFile. Dispose puts both back, because some tests replace them.
 * Each window runs inside OnUi on its own STA thread, and WinForms timers close message boxes or
 * child forms that would otherwise block the call. The class is in the LocalDb collection, so
 * xUnit does not run it in parallel with the other classes that share this static state.
 */
using System;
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
    // 参数设置、开班交班、数据库与总部连接、清理数据、租用：在升级过的本地库上，经各窗口自己的方法
    [Collection("LocalDb")]
    public class ParaTests : IClassFixture<UpgradedDb>, IClassFixture<HeadOfficeFixture>, IDisposable
    {
        readonly UpgradedDb upgraded;
        readonly HeadOfficeFixture office;
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own uniquely named
        /// ini file.
        /// </summary>
        readonly string ini = Path.Combine(Path.GetTempPath(), "para-" + Guid.NewGuid().ToString("N") + ".ini");
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the ini path that
        /// was in force before the constructor overwrites it. Dispose restores it.
        /// </summary>
        readonly string oldIni = API.sIniFile;

        public ParaTests(UpgradedDb upgraded, HeadOfficeFixture office)
        {
            this.upgraded = upgraded;
            this.office = office;
            SysVar.sLocalCon = upgraded.Db.ConnectionString;
            API.sIniFile = ini;
            // A minimal ini: an empty UserCorp under Local, and a Remote section with the server
            // and TimeSeq 5. The Remote section is written last, so keys appended later land in
            // it.
            File.WriteAllText(ini, "[Local]\r\nUserCorp=\r\n[Remote]\r\nServer=127.0.0.1\r\nTimeSeq=5\r\n");
            // 登录后的状态(CheckUserPassword、CheckClassState)
            SysVar.iUserID = 1;
            SysVar.sUCode = "001";
            SysVar.sUName = "管理员";
            SysVar.iStockID = 1;
            SysVar.sPosNumber = "01";
            SysVar.iClientPosID = 1;
            // The web service is switched on and aimed at the fixture. NetState starts as whatever
            // the fixture's probe found, and some tests override it.
            SysVar.bWebServiceFlag = true;
            SysVar.sWebServiceUrl = office.Url;
            SysVar.NetState = office.Probed;
        }

        public void Dispose()
        {
            API.sIniFile = oldIni;
            // The connection is reset here too, because the clear-data test leaves sLocalCon
            // pointing at a port where nothing listens.
            SysVar.sLocalCon = upgraded.Db.ConnectionString;
            File.Delete(ini);
        }

        // 窗口在自己的 STA 线程上操作；出现消息框等阻塞时测试失败而不是一直等待
        static void OnUi(Action action)
        {
            // Exceptions thrown on the worker thread, including failed asserts, are caught here
            // and rethrown on the test thread. An exception left on a background thread would not
            // fail the test.
            Exception error = null;
            Thread t = new Thread(() => { try { action(); } catch (Exception ex) { error = ex; } });
            // WinForms controls and modal boxes need a single-threaded apartment.
            t.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the test process alive if a modal box never closes
            // after the join times out.
            t.IsBackground = true;
            t.Start();
            Assert.True(t.Join(TimeSpan.FromMinutes(1)), "the window blocked (a message box?)");
            if (error != null) throw new Exception("on the window's thread", error);
        }

        static void Call(object form, string method)
        {
            form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(form, null);
        }

        /// <summary>
        /// The result is returned as the database type. The asserts therefore compare it with
        /// literals of the column's own type (int, decimal or string), since Assert.Equal on
        /// objects checks the type as well as the value.
        /// </summary>
        static object Value(string sql) { return DataHelperLocal.GetValue(sql); }

        [Fact]
        public void ParaSetupLoadsTheSettingsAndSavesWhatTheUserChanged()
        {
            // Seeds two payment mappings (data type 2), one finance parameter (data type 1) and a
            // second store 2. It also clears the default store and sets the head-office URL the
            // form shows.
            DataHelperLocal.ExecuteSQL("insert into t_Fc_Interface(FItemID, FPayID, FDataType, FCode, FName, FVales) values (9101, 91, 2, 'XJ', '现金', '6222009101') " +
                "insert into t_Fc_Interface(FItemID, FPayID, FDataType, FCode, FName, FVales) values (9102, 92, 2, 'YK', '银行卡', '6222009102') " +
                "insert into t_Fc_Interface(FItemID, FPayID, FDataType, FCode, FName, FVales) values (9103, 0, 1, 'FOrgCode', '组织编码', 'ORG91') " +
                "insert into Storage(stid, stzdm, stmc) values (2, '002', '二店') " +
                "update Parameter_Pos set DefaultStBm = 0, FWebServiceUrl = '" + office.Url + "'");
            // 总部已有上次存的银行卡一行：这次按主键改写，现金一行新加
            Assert.Equal("", RmoWebService.SetPosExecuteSQL("insert into t_NC_Interface(FStockID, FPayID, FVales) values (2, 92, '6222000000')"));
            // 登录时打开：还没有默认仓库，也还没连过总部
            SysVar.iStockID = 0;
            SysVar.NetState = false;
            OnUi(() =>
            {
                // Show runs the form's load, which fills the grids and controls asserted below.
                frmParaSetup f = new frmParaSetup();
                f.Show();
                // 财务设置页列出本机的财务参数与结算方式对照
                Assert.Equal("ORG91", f.DGV1.Rows[0].Cells["d1FVales"].Value);
                Assert.Equal(new object[] { "现金", "银行卡" }, f.DGV2.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["d2FName"].Value));
                Assert.Equal(CommFunc.ConvertDBNullToString(Value("select FWebServiceUrl from Parameter_Pos")), f.txtWebServiceUrl.Text);
                Assert.Equal(3, f.cboLedType.SelectedIndex);          // 不使用
                Assert.Equal("9600", f.cmbmFBaudRate.Text);
                Assert.Equal(3, f.gridList.Rows.Count);

                f.txtPrinTitle1.Text = "测试商店";
                f.cbomFPrDecimal.SelectedIndex = 5;
                f.cbomFMemberRmoFlag.SelectedIndex = 2;
                f.cboScaleConvert.SelectedIndex = 1;
                f.txtBalanceInfo.Text = "请核对找零";
                f.chb_mVIP_Link.Checked = true;
                // Row 1 of the order grid is read back later as mFVipPrice_Prom = 9.
                f.gridList.Rows[1].Cells["FOrderBy"].Value = 9;
                f.txtAPPID.Text = "wx0001";
                f.cboFfinanceID.SelectedIndex = 1;      // 用友NC：财务设置按所选门店存到总部
                // The selected store is taken from the text box's Tag, not its text. The value 2
                // is the store seeded above.
                f.txtStock.Tag = 2;
                // 保存，关掉其后的"保存成功"消息框
                System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 300 };
                // Boxes are found by type name because that type is not referenced here. The timer
                // ticks on this thread's message loop, which keeps running while the save shows
                // its modal box.
                t.Tick += (s, e) => { foreach (Form box in Application.OpenForms.Cast<Form>().Where(w => w.GetType().Name == "MessageBoxForm").ToList()) box.Close(); };
                t.Start();
                ((Button)f.Controls.Find("btnSave", true)[0]).PerformClick();
                // The timer is disposed before Close so it cannot fire on a form that is closing.
                t.Dispose();
                f.Close();
            });
            // Cleared so that the later head-office queries and other tests do not run with a
            // finance interface chosen.
            SysVar.financeID = 0;
            DataTable dtNC = RmoWebService.GetPosDataTableBySql("select FVales from t_NC_Interface where FStockID = 2 order by FPayID");
            // Both values for store 2 are now at head office, ordered by FPayID. The existing row
            // 92 holds the new value, and row 91 was added.
            Assert.Equal(new object[] { "6222009101", "6222009102" }, dtNC.Rows.Cast<DataRow>().Select(r => r[0]));
            Assert.Equal("ORG91", RmoWebService.GetPosDataTableBySql("select FOrgCode from t_NC_Parameter where FStockID = 2").Rows[0][0]);
            // Saving also made store 2 the current store in SysVar.
            Assert.Equal(2, SysVar.iStockID);
            // Puts a default store back into the shared database for the other tests.
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set DefaultStBm = 1");

            Assert.Equal("测试商店", Value("select PrinTitle1 from Parameter_Pos"));
            // Index 5 of the decimals combo is stored as 5 and also pushed into SysVar.iPrDecimal,
            // as the next assert checks.
            Assert.Equal(5, Value("select mFPrDecimal from Parameter_Pos"));
            Assert.Equal(5, SysVar.iPrDecimal);
            Assert.Equal(9, Value("select mFVipPrice_Prom from Parameter_Pos"));
            // Some settings are saved to Parameter rather than Parameter_Pos.
            Assert.Equal("请核对找零", Value("select BalanceInfo from Parameter"));
            Assert.Equal(1, Convert.ToInt32(Value("select FScaleConvert from Parameter")));
            Assert.Equal(1, Convert.ToInt32(Value("select mVIP_Link from Parameter")));
            Assert.Equal("wx0001", Value("select mFPay_appid from Parameter_Pos"));

            // 再次打开时显示保存的值
            OnUi(() =>
            {
                // A fresh form reloads from the database, so these asserts prove that the values
                // saved above were stored, not merely kept in memory.
                frmParaSetup f = new frmParaSetup();
                f.Show();
                Assert.Equal(5, f.cbomFPrDecimal.SelectedIndex);
                Assert.Equal(2, f.cbomFMemberRmoFlag.SelectedIndex);
                Assert.Equal(1, f.cboScaleConvert.SelectedIndex);
                Assert.True(f.chb_mVIP_Link.Checked);
                Assert.Equal(9, Convert.ToInt32(f.gridList.Rows[1].Cells["FOrderBy"].Value));
                f.Close();
            });
        }

        [Fact]
        public void ClassBeginOpensAShiftForTheCashierOnThisPos()
        {
            int iClassID = 0;
            // The shift is opened for the cashier set in the constructor, with 200 as the opening
            // box amount. The method returns the new KInterID.
            OnUi(() => iClassID = new frmClassBegin().A_ClassBegin(1, "全天班", 200m));

            Assert.True(iClassID > 1);
            Assert.Equal(iClassID, SysVar.iClassID);
            DataRow dr = DataHelperLocal.GetDataTable("select * from Pr_PosClass where KInterID = " + iClassID).Rows[0];
            Assert.Equal(1, dr["CLczyID"]);
            Assert.Equal(200m, dr["FBoxBeginAmount"]);
            Assert.Equal(0, dr["FOffWorkFlag"]);
            // The shift bill number is the POS number 01 followed by today's date in yyyyMMdd
            // form.
            Assert.StartsWith("01" + DateTime.Now.ToString("yyyyMMdd"), dr["ClassBillNo"].ToString());
            // Parameter_Pos remembers the open shift's user code and id. The hand-over test checks
            // that they are cleared again.
            Assert.Equal("001", Value("select ClassUser from Parameter_Pos"));
            Assert.Equal(iClassID, Value("select PosClassInterID from Parameter_Pos"));
        }

        [Fact]
        public void SetClassShowsTheShiftAndHandsItOver()
        {
            // Removes any earlier shift 9101 and its sale so reruns start clean. It then opens
            // shift 9101 with one unsent sale of 8, marks it as current and sets the printer
            // fields that the slip printing reads.
            DataHelperLocal.ExecuteSQL(@"delete from Pr_PosClass where KInterID = 9101 delete from Pr_PosK where mClassID = 9101
                insert into Pr_PosClass(KInterID, ClassBillNo, mClassName, mClassItemID, BeginTime, CLczyID, FStockID, FBoxBeginAmount, FVIPSpareAmount, K_UpBz, FOffWorkFlag)
                    values (9101, 'BC9101', '全天班', 1, getdate(), 1, 1, 50, 0, 0, 0)
                insert into Pr_PosK(KInterID, PBillNo, PPOSDate, PRealAmount, mClassID, K_UpBz) values (91011, 'P91011', getdate(), 8, 9101, 0)
                update Parameter_Pos set ClassUser = '001', PosClassInterID = 9101, PrinterSpec = 1, FPrinterPortID = 0");
            string sPrinter = ini + ".lpt1";        // 交班单印到小票打印机
            // Maps LPT1 to a plain file, so the printed hand-over slip can be read back as text.
            File.AppendAllText(ini, "[Port]\r\nLPT1=" + sPrinter + "\r\n");
            SysVar.financeID = 1;                   // 财务接口 NC：交班时提交班次销售订单与交款单
            // Collects the text of every message box the hand-over shows, in order, one per line.
            string sBoxes = "";
            try
            {
                OnUi(() =>
                {
                    System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 300 };
                    t.Tick += (s, e) =>
                    {
                        foreach (Form box in Application.OpenForms.Cast<Form>().Where(w => w.GetType().Name == "MessageBoxForm").ToList())
                        {
                            // The box's text is read from its private msgbox_text field by
                            // reflection before the box is closed.
                            sBoxes += box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box) + "\n";
                            box.Close();
                        }
                    };
                    t.Start();
                    frmSetClass f = new frmSetClass();
                    f.BindData("9101");
                    // BindData loads the shift by its id and shows its bill number in lblInfo.
                    Assert.Contains("BC9101", ((Label)f.Controls["lblInfo"]).Text);
                    f.A_SetClass();
                    t.Stop();
                });
                // The slip is read with code page 936 (GBK), the encoding the printed file uses.
                Assert.Contains("单    号:BC9101", File.ReadAllText(sPrinter, System.Text.Encoding.GetEncoding(936)));
            }
            finally
            {
                // Runs even when an assert fails, so the finance interface, printer setting and
                // slip file do not leak into other tests.
                SysVar.financeID = 0;
                DataHelperLocal.ExecuteSQL("update Parameter_Pos set PrinterSpec = 0");
                File.Delete(sPrinter);
            }
            // 本班与它的单先上传总部，总部核对单数后编财务订单号
            Assert.Equal("NCC提交订单成功，NCC订单号:NCC00009101\n没有待提交的交款单\n", sBoxes);
            // The order number is stored on the shift row only together with FStepsFlag01 = 1.
            Assert.Equal("NCC00009101", Value("select FBillcode from Pr_PosClass where KInterID = 9101 and FStepsFlag01 = 1"));

            // The hand-over closes the shift (FOffWorkFlag 1, with an end time) and frees the POS
            // in Parameter_Pos.
            Assert.Equal(1, Value("select FOffWorkFlag from Pr_PosClass where KInterID = 9101"));
            Assert.NotEqual(DBNull.Value, Value("select EndTime from Pr_PosClass where KInterID = 9101"));
            Assert.Equal("", Value("select ClassUser from Parameter_Pos"));
            Assert.Equal(0, Value("select PosClassInterID from Parameter_Pos"));
        }

        [Fact]
        public void TheHeadOfficeRefusesTheLeaseBill()
        {
            int iBillID = 0;
            bool bSent = true;
            OnUi(() =>
            {
                frmVerificationPay fv = new frmVerificationPay();
                // Saves a lease bill with bill number 01LEASE01 locally and returns its KInterID.
                iBillID = fv.SaveSysLeasePay("01LEASE01", 7, 0);
                bSent = fv.SendSysLeasePay(iBillID, 15);
            });

            Assert.True(iBillID > 0);
            // NetState true shows that the head office was reached, so the false result is a
            // refusal and not a connection failure.
            Assert.True(SysVar.NetState, "the head office was reached");
            Assert.False(bSent);
            Assert.Equal("01LEASE01", Value("select FBillNo from t_SysLeasePay where KInterID = " + iBillID));
            // A refused bill stays unsent locally.
            Assert.Equal(0, Value("select FSendFlag from t_SysLeasePay where KInterID = " + iBillID));
        }

        [Fact]
        public void ConnectToDBTestsAndSavesTheLocalConnection()
        {
            string port = upgraded.Db.ConnectionString.Split(';')[0].Split(',')[1];
            string sErrBad = null, sErrGood = null, sPsw = null;
            OnUi(() =>
            {
                frmConnectToDB f = new frmConnectToDB();
                // A password containing ';' and '=' must round-trip through GetConStr, which
                // parses back to the same Password only if the string quotes it.
                f.txtLogPsw.Text = "a;b=c";
                sPsw = new System.Data.SqlClient.SqlConnectionStringBuilder(f.GetConStr()).Password;
                // A port from LocalDb.FreePort serves as the server that cannot be reached.
                f.txtServer.Text = "127.0.0.1," + LocalDb.FreePort();
                f.txtDB.Text = "POS";
                f.txtLogID.Text = "sa";
                f.txtLogPsw.Text = "sa";
                // A_TestConn returns "" on success and error text otherwise.
                sErrBad = f.A_TestConn();
                f.txtServer.Text = "127.0.0.1," + port;
                sErrGood = f.A_TestConn();
                // Saving writes the server and database to the Local section of the ini and
                // updates the live connection that the next asserts use.
                f.A_SaveConn();
            });

            Assert.Equal("a;b=c", sPsw);
            Assert.NotEqual("", sErrBad);
            Assert.Equal("", sErrGood);
            Assert.Equal("127.0.0.1," + port, API.IniReadValue("Local", "SQLServer", ini));
            Assert.Equal("POS", API.IniReadValue("Local", "DB", ini));
            Assert.True(DataHelperLocal.CheckLocalConn());
            // The report connection string is built from the same saved login.
            Assert.Contains("User ID=sa", DataHelperLocal.GetReporConStr());     // 报表也用所设的登录
        }

        [Fact]
        public void ConnectToRmoTestsAndSavesTheHeadOfficeAddress()
        {
            // The current URL is kept so the finally block can restore it for the other tests.
            string sOldUrl = CommFunc.ConvertDBNullToString(Value("select FWebServiceUrl from Parameter_Pos"));
            bool bBad = true, bGood = false;
            OnUi(() =>
            {
                frmConnectToRmo f = new frmConnectToRmo();
                f.txtWebServiceUrl.Text = "http://127.0.0.1:" + LocalDb.FreePort();
                bBad = f.A_TestRmo();
                // The trailing slash is dropped on save, as the later assert shows: the stored URL
                // equals office.Url without it.
                f.txtWebServiceUrl.Text = office.Url + "/";
                bGood = f.A_TestRmo();
                // TimeSeq 10 is written to the Remote section of the ini, and API.dTime becomes 10
                // × 60 = 600.
                f.nudTimeSeq.Value = 10;
                f.A_SaveRmo();
            });
            try
            {
                Assert.False(bBad);
                Assert.True(bGood);
                Assert.Equal(office.Url, Value("select FWebServiceUrl from Parameter_Pos"));
                Assert.Equal("10", API.IniReadValue("Remote", "TimeSeq", ini));
                Assert.Equal(600, API.dTime);
            }
            finally
            {
                // Runs even if an assert fails, so the saved head-office URL does not change for
                // the other tests.
                DataHelperLocal.ExecuteSQL("update Parameter_Pos set FWebServiceUrl = '" + sOldUrl + "'");
            }
        }

        [Fact]
        public void ClearDataDeletesTheSalesAndFreesThePos()
        {
            // Seeds shift 9201 with one sale of 5 and its payment, and marks the shift as current
            // in Parameter_Pos.
            DataHelperLocal.ExecuteSQL(@"insert into Pr_PosClass(KInterID, ClassBillNo, BeginTime) values (9201, 'BC9201', getdate())
                insert into Pr_PosK(KInterID, PBillNo, PPOSTime, PAmount, PRealAmount, mClassID) values (9201, 'P9201', getdate(), 5, 5, 9201)
                insert into Pr_PosPay(MInterID, POS_PayID, POS_PayJe) values (9201, 1, 5)
                update Parameter_Pos set ClassUser = '001', PosClassInterID = 9201");
            string sErr = null;
            // The method returns "" on success and error text on failure.
            OnUi(() => sErr = new frmClearData().A_ClearData(true, false, false));

            Assert.Equal("", sErr);
            // The tables must be empty, so rows left by other tests are cleared as well as the
            // seeded ones.
            Assert.Equal(0, Value("select count(*) from Pr_PosK"));
            Assert.Equal(0, Value("select count(*) from Pr_PosPay"));
            Assert.Equal(0, Value("select count(*) from Pr_PosClass"));
            Assert.Equal("", Value("select ClassUser from Parameter_Pos"));
            Assert.NotEqual(0, Value("select count(*) from handlers"));   // 基础资料不动

            // 连不上本机库：返回错误
            SysVar.sLocalCon = "Data Source=127.0.0.1," + LocalDb.FreePort() + ";Initial Catalog=POS;User ID=sa;Password=sa;Connect Timeout=2";
            OnUi(() => sErr = new frmClearData().A_ClearData(true, false, false));
            Assert.NotEqual("", sErr);
        }

        [Fact]
        public void LoginChecksThePasswordAndTheSuperUserOfTheRemoteSettings()
        {
            // Both values are written inside the OnUi thread and read after it joins, one call at
            // a time.
            object result = null;
            string[] shown = null;
            // 在登录窗口输入用户和密码后调用它的方法；关掉弹出的消息框或设置窗口，记下是哪个
            Action<string, string, string> login = (user, psw, method) => OnUi(() =>
            {
                // The login fields are private, so they are filled through reflection.
                frmLogin f = new frmLogin();
                ((Control)f.GetType().GetField("textBox1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).Text = user;
                ((Control)f.GetType().GetField("textBox2", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).Text = psw;
                System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
                System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 300 };
                // Every open form other than the login window is closed, and its type name is
                // recorded, so a test can tell a message box from a settings window.
                t.Tick += (s, e) => { foreach (Form w in Application.OpenForms.Cast<Form>().Where(w => w != f).ToList()) { names.Add(w.GetType().Name); w.Close(); } };
                t.Start();
                // Only non-public instance methods are searched, which holds both for
                // CheckUserPassword and for the click handler.
                MethodInfo m = f.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic);
                // Event handlers take (sender, e) and receive null and EventArgs.Empty.
                // Parameterless methods receive no arguments.
                result = m.Invoke(f, m.GetParameters().Length == 0 ? null : new object[] { null, EventArgs.Empty });
                t.Dispose();
                shown = names.ToArray();
            });
            // The upgraded database holds user 001 with password 123, so an exact match returns
            // true and the longer text returns false.
            login("001", "123", "CheckUserPassword");
            Assert.Equal(true, result);
            login("001", "123*456", "CheckUserPassword");
            Assert.Equal(false, result);
            login("8888", "8888", "tsm_RmoSet_Click");    // Set.Ini 没有设置超级用户
            Assert.Equal(new[] { "MessageBoxForm" }, shown);
            // The keys are appended at the end of the ini, which is the Remote section written by
            // the constructor.
            File.AppendAllText(ini, "SuperUser=8888\r\nSuperPsw=8888\r\n");
            login("8888", "8888", "tsm_RmoSet_Click");
            Assert.Equal(new[] { "frmConnectToRmo" }, shown);
        }
    }
}
