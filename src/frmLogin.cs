/*
 * Runs the POS login dialog and the start-up checks that come with it. On load it applies database
 * upgrades and pending .sql scripts from the Data folder, and restores the last user ID and
 * online/offline preference from the ini file. On OK it checks the password against the local
 * handlers table, or through the Rmo service, then checks the shift state and registration, then
 * the server version, and purges old logs. Registration first tries the hardware encryption lock
 * and falls back to the Rmo terminal-lease check. Results are passed on through SysVar statics,
 * and the dialog closes with DialogResult.OK only when every step succeeds.
 */
using Microsoft.Win32;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Management;
using System.Text;
using System.Windows.Forms;
using BaseLib;
using KSSecurity;
using LitJson;
using System.IO;

namespace POS
{
    public partial class frmLogin : BaseForm
    {
        /// <summary>
        /// Created anew on each getRegister call and used with KeyPath to find and read the
        /// encryption lock.
        /// </summary>
        private SoftKeyPWD ytsoftkey;   //软件加密锁操作类
        /// <summary>
        /// When true, CheckUserPassword always looks the user up through the Rmo service, even if a
        /// local row exists; set by tsm_NetLogin_Click.
        /// </summary>
        public bool bCheckHostFlag = false;      //远程登陆

        /// <summary>
        /// Port path filled by FindPort and passed to every later lock call; static, so it is
        /// shared by all instances of the form.
        /// </summary>
        public static string KeyPath;
        public frmLogin()
        {
           
            InitializeComponent();

            // The full-screen flag comes from the local Parameter_Pos table; when it is set, the
            // form becomes a borderless maximised window and the login panel is centred by hand.
            object obj = DataHelperLocal.GetValue("SELECT mFullScreeFlag FROM Parameter_Pos");
            if (Convert.ToBoolean(obj))
            {
                this.WindowState = FormWindowState.Maximized;
                this.ControlBox = false;
                this.MinimizeBox = false;
                this.MaximizeBox = false;
                this.FormBorderStyle = FormBorderStyle.None;

                Rectangle rectangle = Screen.GetBounds(this);
                int rWidth = rectangle.Width;
                int rheight = rectangle.Height;

                // Centring uses the bounds of the screen the form is on, e.g. a 1920x1080 screen
                // and a 400x300 panel give Left 760 and Top 390.
                pnlLogin.Top = (rheight - pnlLogin.Height) / 2;
                pnlLogin.Left = (rWidth - pnlLogin.Width) / 2;
            }
        }

        /// <summary>
        /// 获取当前系统的数据库
        /// </summary>
        /// <returns></returns>
        public string GetSqlUpdateFile()
        {
            // Takes the newest applied script by highest FItemID among FLastID = 1 rows; the name
            // is aliased as FNumber and is compared numerically against .sql file names.
            string sql = string.Format("Select Top 1 FItemID,FName as FNumber from AutoUpdate "
                                      + "where FLastID = 1 Order by FItemID desc");
            DataTable dt = DataHelperLocal.GetDataTable(sql);
            if (dt.Rows.Count == 0)
            {
                // Fallback baseline used when no script has been recorded yet, so any file whose
                // numeric name is larger than it will run.
                return "20150922000";
            }
            else
            {
                return dt.Rows[0]["FNumber"].ToString();
            }
        }

        /// <summary>
        /// 清空2天以前的数据
        /// </summary>
        private void SetDataClear()
        {
            // Both purges use a cutoff of server time minus two days; any failure is swallowed so
            // that login is never blocked by log cleanup.
            string sql = "delete t_WebServiceLog where FDateTime < GETDATE() - 2";
            try
            {
                DataHelperLocal.ExecuteSQL(sql);
                sql = "delete t_UserLog where FDate < GETDATE() - 2";
                DataHelperLocal.ExecuteSQL(sql);
            }
            catch (Exception)
            {
               
            }

        }

        /// <summary>
        /// Reports this POS's version, login time and user to the Storage row of its stock, then
        /// asks whether the server holds a newer version; does nothing when Rmo is unreachable.
        /// </summary>
        private void SetSysAutoUpdate()
        {
            //检测网络 RMO
            RmoWebService.GetRmoState(true);
            if (!SysVar.NetState)
                return;


            // Two statements in one batch: the update runs first, and the select only returns a
            // row when FSrvVersion is greater than sPosVersion for this stid.
            string sql = "Update Storage set FPosVersion = {0},FPosLoginTime = GETDATE(),FPosLoginUserID = {1} where stid = {2}" +
                        " Select FSrvVersion from Storage where FSrvVersion > {0} and stid = {2}";
            sql = string.Format(sql, SysVar.sPosVersion, SysVar.iUserID,SysVar.iStockID);
            try
            {
                DataSet ds = RmoWebService.GetPosDataSetBySql(sql);
                if (ds != null)
                {
                    DataTable dt = ds.Tables[0];
                    if(dt.Rows.Count > 0)
                    {
                      
                        MessageBox.Show("检测到新版本，请升级。");
                        if (File.Exists(Application.StartupPath + "\\AutoUpdate.exe"))
                        {
                            // The updater receives this executable's path as its argument and the
                            // app exits at once, so the rest of lbOK_Click never runs.
                            System.Diagnostics.Process.Start(Application.StartupPath + "\\AutoUpdate.exe", Application.ExecutablePath);
                            Application.Exit();
                        }
                    }
                }


               
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// 升级数据库
        /// </summary>
        /// <returns></returns>
        public bool SetSysSqlFileUpdate()
        {
            // bReturn is never set to true on any path.
            bool bReturn = false;

            // The dialog is never shown; it only holds the Data folder path.
            FolderBrowserDialog folder = new FolderBrowserDialog();
            folder.SelectedPath = Application.StartupPath + "\\Data";
            string sLine, sErr = "", sSql = "";
            string[] filenames = Directory.GetFiles(folder.SelectedPath, "*.sql");
            // The baseline is read once before the loop, so scripts applied during this pass do
            // not change which files are skipped.
            string nUpDataBase = GetSqlUpdateFile();
            foreach (string file in filenames)
            {
                string sFileName = Path.GetFileNameWithoutExtension(file);    //文件名(不带扩展名)
                // Files whose numeric name is not above the baseline are skipped, e.g. with
                // baseline 1005, 1004.sql and 1005.sql are skipped and 1006.sql runs.
                if (CommFunc.ConvertDBNullToDecimal(nUpDataBase) >= CommFunc.ConvertDBNullToDecimal(sFileName))
                    continue;
                //加载.sql文件
                rtb_SQL.Clear();
                // Each line is appended with CRLF into rtb_SQL, and the box's text becomes the
                // script that is run.
                StreamReader sr = new StreamReader(file, Encoding.Default);
                while (sr.Peek() != -1)
                {
                    sLine = sr.ReadLine();
                    rtb_SQL.Text += sLine + "\r\n";
                }
                sr.Close();
                try
                {
                    sErr = "";
                    sSql = rtb_SQL.Text;
                    // The script is run in batches split on GO; an empty return string means
                    // success, and any other text is the error.
                    sErr = DataHelperLocal.ExecuteAtWithGo(sSql);
                    if (sErr == "")
                    {
                        // Only a script that succeeded is moved out and recorded, so a failing one
                        // stays in Data and is retried at the next start.
                        RemoveSqlFile(file,sFileName);
                    }
                    else
                    {
                        // Stops at the first failing script, leaving later files for the next
                        // start.
                        MessageBox.Show("执行[" + sFileName + "]时出错：" + sErr);
                        bReturn = false;
                        return bReturn;
                    }
                }
                catch (Exception ex)
                {
                    sErr = ex.Message.Replace("\r\n", "").Replace("\"", "");
                    MessageBox.Show("执行[" + sFileName + "]时出错：" + sErr);
                    bReturn = false;
                    return bReturn;
                }

            }
            return bReturn;

        }

        private void RemoveSqlFile(string file, string sFileName)
        {
            try
            {
                // The script is copied into the Temp subfolder, overwriting any earlier copy,
                // before the original is deleted.
                string sTempPath = Application.StartupPath + "\\Temp\\" + Path.GetFileName(file);
                System.IO.File.Copy(file, sTempPath, true);
                System.IO.File.Delete(file);
                // The FLastID = 1 row records the file as applied, and GetSqlUpdateFile reads it
                // on the next start; if the copy or delete throws, no row is written and the file
                // runs again later.
                string sql = string.Format("Insert into AutoUpdate(FName,FLastID) values('{0}',1)", sFileName);
                DataHelperLocal.ExecuteSQL(sql);
            }
            catch (Exception ex)
            {
                string sErr = ex.Message.Replace("\r\n", "").Replace("\"", "");
                MessageBox.Show("执行[" + sFileName + "]时出错：" + sErr);
            }
        }
        protected override void FormShowed(object sender, EventArgs e)
        {
            base.FormShowed(sender, e);
            // The login panel is revealed only after the base class has handled the form being
            // shown.
            pnlLogin.Visible = true;
        }

        /// <summary>
        /// 验证用户密码
        /// </summary>
        /// <returns></returns>
        private bool CheckUserPassword()
        {
            if (textBox1.Text.Length == 0)
            {
                MessageBox.Show(this, "用户编码不能为空!", "提示");
                textBox1.Focus();
                return false;
            }

            SysClass sys = new SysClass();
            // Single quotes in the user code are doubled before it is embedded in the query.
            string sql = "select * from handlers where hazdm = '" + textBox1.Text.Replace("'", "''") + "'";
            DataTable dt = DataHelperLocal.GetDataTable(sql);
            if (dt.Rows.Count == 0 || bCheckHostFlag)
            {
                // The same query text is sent to the remote side when the user is missing locally
                // or remote login was requested.
                dt = sys.GetRmoUserData(sql);
            }

            if (dt == null || dt.Rows.Count == 0)
            {
                MessageBox.Show("用户不存在!", "提示");
                return false;
            }

            string pwd = dt.Rows[0]["password"].ToString();
            string pwdS = Security.Encrypt(textBox2.Text);
            // Either the plain text or its Security.Encrypt form matches the stored password, so
            // both plain and encrypted stored values are accepted.
            if (pwd != textBox2.Text && pwd != pwdS)
            {
                MessageBox.Show("输入的用户密码错误!", "提示");
                return false;
            }
            DataRow dr = dt.Rows[0];
            // On success the user ID, code and name are published in SysVar for the rest of the
            // application.
            SysVar.iUserID = Convert.ToInt32(dr["haID"].ToString());
            SysVar.sUCode = dr["hazdm"].ToString();
            SysVar.sUName = dr["hamc"].ToString();
            return true;
        }


        /// <summary>
        /// Login pipeline: password, then saving the user ID, then the shift state, then
        /// registration, then the version check and log purge; any failed step returns and the
        /// dialog stays open.
        /// </summary>
        private void lbOK_Click(object sender, EventArgs e)
        {
            // A checked box clears SysVar.bWebServiceFlag; an unchecked box leaves whatever value
            // it already had.
            if (this.chb_WebServiceFlag.Checked)
                SysVar.bWebServiceFlag = false;

            //验证用户
            if (!CheckUserPassword())
                return;

            // The user code is remembered in the ini file before the later checks, and
            // frmLogin_Load reads it back.
            API.IniWriteValue("Local", "UserID", textBox1.Text, API.sIniFile);
            //存储当前机器
            SysClass sc = new SysClass();
            sc.SetLedPara();
            //判断当前机器何用户是否正常交接班
            if (CheckClassState())
            {
                //检查注册
                if(!getRegister())
                {
                    // getRegister may already have fallen back to getRegister_Rmo, so in that case
                    // the remote check runs a second time here.
                    if (!getRegister_Rmo())
                    {
                        if (MessageBox.Show("系统已过期，要进行注册吗?", "询问",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            // Answering yes opens registration, and login still returns, so the
                            // user must press OK again afterwards.
                            lbl_Register_Click(null, null);
                        }

                        return;
                    }
                }

                SetSysAutoUpdate();
                SetDataClear();
                // Setting DialogResult closes the modal login with OK, which signals a completed
                // login.
                this.DialogResult = DialogResult.OK;
            }
        }



        //取得软件加密锁注册状态
        private bool getRegister()
        {

            try
            {
                ytsoftkey = new SoftKeyPWD();
                // A non-zero FindPort result means no lock was found, and registration falls back
                // to the remote lease check.
                if (ytsoftkey.FindPort(0,ref KeyPath) != 0)
                {
                    SysVar.bReg = false;
                    return getRegisterTry(true);
                }

                int hid=0;
                int id = 0;

                // GetID fills the two ints by reference, and only id is checked.
                ytsoftkey.GetID(ref hid, ref id,KeyPath);

                // Only lock IDs strictly inside this range are accepted; any other ID counts as a
                // lock error and falls back to the remote check.
                if (id > 602010 && id < 699999)
                {
                    //公司代码_加密锁时间
                    string sID = id.ToString();

                    string Buffer = "";
                    short Num = 37;
                    // Reads 37 characters from offset 0 using two fixed password strings; a
                    // non-zero return is a read failure and returns false with no fallback.
                    if (ytsoftkey.YReadString(ref Buffer, 0, Num,
                        "ffffffff", "ffffffff",KeyPath) != 0)
                    {
                        MessageBox.Show("读字符串失败");
                        return false;
                    }

                    // Characters 1 to 36 of the trimmed buffer are the stored code; a buffer
                    // shorter than 37 throws here and lands in the E003 path.
                    string sVal = Buffer.ToString().Trim().Substring(1, 36);
                    // The expected code is derived from the lock ID: the ID is encrypted and
                    // wrapped in the fixed prefix and suffix, then encrypted again and cut to 36
                    // characters.
                    string sBh = "K*" + Security.Encrypt(sID) + "&8";
                    string sValV = Security.Encrypt(sBh).Substring(0, 36);

                    if (sVal != sValV)
                    {
                        SysVar.bReg = false;
                        MessageBox.Show("软件加密锁注册码错误(错误号:E001)。");
                        return false;
                    }

                    SysVar.bReg = true;
                    return true;
                }
                else
                {
                    MessageBox.Show("软件加密锁错误(错误号:E002)。");
                    SysVar.bReg = false;
                    return getRegisterTry(true);
                }
            }
            catch
            {
                MessageBox.Show("软件加密锁错误(错误号:E003)。");
                SysVar.bReg = false;
                return getRegisterTry(true);
            }
        }

        /// <summary>
        /// Only delegates to getRegister_Rmo; isShowMsg is not read.
        /// </summary>
        private bool getRegisterTry(bool isShowMsg)
        {
            if (getRegister_Rmo())
                return true;

            return false;
        }

        private void SetSysAutoClearData(int mDays)
        {
            // The statements run in order: POS headers older than mDays days and marked uploaded
            // are deleted first, then detail and payment rows whose header no longer exists, then
            // uploaded finished shifts that no POS header references. Gift and promotion records
            // older than 60 days are removed at the end.
            string sql = @"Delete Pr_PosK where PPOSDate < GETDATE() - @mDays and K_UpBz = 1
                            Delete Pr_PosMx where MInterID not in (Select KInterID from Pr_PosK)
                            Delete Pr_PosPay where MInterID not in (Select KInterID from Pr_PosK)
                            Delete Pr_PosClass where KInterID > 0 and BeginTime < GETDATE() - @mDays and K_UpBz = 1 
                            and FOffWorkFlag = 1 and KInterID not in (Select mClassID from Pr_PosK)
                            delete Pr_LargessK where EndDate < GETDATE() - 60
                            Delete Pr_LargessMx where MInterID not in (Select KInterID from Pr_LargessK)
                            Delete SalesPromotion where mTime_End < GETDATE() - 60";
            SqlConnection sqlConn = new SqlConnection(SysVar.sLocalCon);
            sqlConn.Open();
            // All the deletes share one transaction; any failure rolls back the whole purge and is
            // swallowed, so login continues.
            SqlTransaction trans = sqlConn.BeginTransaction();
            try
            {
                SqlCommand cmd = new SqlCommand(sql, sqlConn);
                cmd.Connection = sqlConn;
                cmd.Transaction = trans;
                cmd.Parameters.Clear();
                cmd.Parameters.Add("@mDays", SqlDbType.Int).Value = mDays;
                cmd.ExecuteNonQuery();
                trans.Commit();
            }
            catch (Exception)
            {
                trans.Rollback();
            }
            finally
            {
                sqlConn.Close();
                sqlConn = null;
            }
        }

        /// <summary>
        /// 检查本机系统时间是否正确
        /// </summary>
        /// <returns></returns>
        private bool CheckClientDate()
        {
            RmoWebService.GetRmoState(true);
            string sDate = System.DateTime.Now.ToString("yyyy-MM-dd");
            // Both sides are cut to midnight, so the hour difference is always a multiple of 24,
            // e.g. a local date one day behind the server gives 24.
            string sql = string.Format("select abs(datediff(HOUR,'{0}',CONVERT(varchar(10),Getdate(),120))) as daysum", sDate);
            DataTable dt = RmoWebService.GetPosDataTableBySql(sql);

            // With no Rmo result, for example when offline, the date check passes.
            if (dt == null || dt.Rows.Count == 0)
                return true;
            else
            {
                // Any whole-day difference exceeds 12, so only matching calendar dates pass.
                if (CommFunc.ConvertDBNullToInt32(dt.Rows[0]["daysum"]) >12)
                {
                    MessageBox.Show("本机系统日期与服务器不符，请更改本机系统日期。");
                    return false;
                }
                else
                    return true;
            }
        }

        /// <summary>
        /// 判断当前机器何用户是否正常当班
        /// </summary>
        /// <returns></returns>
        private bool CheckClassState()
        {
            string sql = "";
          
            // Cleared first so that a stock ID left from an earlier attempt cannot pass the stock
            // check below.
            SysVar.iStockID = 0;

            //取得POS仓库
            SysClass sys = new SysClass();
            sys.GetSysPara();

            DataRow drPara;
            // The loop repeats only when ClassUser names a user missing from handlers; ClassUser
            // is then cleared, and the next pass takes the showClassBegin branch.
            while (true)
            {
                sql = "SELECT * FROM Parameter_Pos";
                DataTable dtPara = DataHelperLocal.GetDataTable(sql);
                drPara = dtPara.Rows[0];
                SysVar.financeID = CommFunc.ConvertDBNullToInt32(drPara["FfinanceID"]);
                int mDays = CommFunc.ConvertDBNullToInt32(drPara["mFAutoDeletePosDays"]);
                // Old POS data is purged on each pass when mFAutoDeletePosDays is positive.
                if(mDays>0)
                    SetSysAutoClearData(mDays);
                sql = "SELECT * FROM Storage where stid = " + SysVar.iStockID.ToString();
                DataTable dtStore = DataHelperLocal.GetDataTable(sql);
                if (!(dtStore.Rows.Count > 0))
                {
                    MessageBox.Show("默认仓库不存在，请设置默认仓库。");
                    // The setup dialog is shown so a default stock can be chosen, and the check
                    // below then reads SysVar.iStockID again.
                    frmParaSetup frmPara = new frmParaSetup();
                    frmPara.ShowDialog();
                    frmPara.Dispose();
                }
                if (!(SysVar.iStockID > 0))
                {
                    MessageBox.Show("默认仓库不存在，不能进行销售！");
                    return false;
                }

                if (!this.CheckClientDate())
                    return false;


                // A non-empty ClassUser means a shift is open on this machine; an empty one means
                // no shift, so the shift-start dialog is shown.
                if (drPara["ClassUser"].ToString() != "")       //切换员工 可能为 ""
                {
                    sql = string.Format("SELECT * FROM handlers where hazdm='{0}'", drPara["ClassUser"].ToString());
                    DataTable dtH = DataHelperLocal.GetDataTable(sql);
                    if (dtH.Rows.Count != 0)
                    {
                        break;
                    }

                    //帐套中不存在员工编码
                    sql = " update Parameter_Pos set ClassUser='' ";
                    DataHelperLocal.ExecuteSQL(sql);
                }
                else
                {
                    return showClassBegin();
                }
            }

            // Only the user who opened the current shift may log in until that shift is handed
            // over.
            if (drPara["ClassUser"].ToString() != SysVar.sUCode)
            {
                string sMsg = "用户[" + drPara["ClassUser"].ToString() + "]未交班，不能当班!";
                MessageBox.Show(sMsg);
                return false;
            }

            // PosClassInterID identifies the open shift, and a missing Pr_PosClass row sends the
            // user to start a new one.
            SysVar.iClassID = Convert.ToInt32(drPara["PosClassInterID"].ToString()); ;
            sql = "SELECT * FROM Pr_PosClass WHERE KInterID =" + SysVar.iClassID.ToString();
            DataTable dtClass = DataHelperLocal.GetDataTable(sql);
            if (dtClass.Rows.Count == 0)
            {
                MessageBox.Show("当前班次不存在，请当班！");
                return showClassBegin();
            }

            string sDate = CommFunc.ConvertDBNullToDateTime(dtClass.Rows[0]["BeginTime"]).ToString("yyyyMMdd");
            string sDate1 = DateTime.Now.ToString("yyyyMMdd");
            // The shift start date and today's date are compared as yyyyMMdd strings, so a shift
            // started the previous evening differs after midnight.
            if (sDate != sDate1)
            {

                sql = "SELECT FSetClassType FROM Parameter_Pos WHERE FSetClassType = 1";
                // Cross-day selling is blocked only when FSetClassType is 1; otherwise the old
                // shift stays in use.
                if(DataHelperLocal.CheckData(sql))
                {
                    MessageBox.Show("不能跨日期收银，请交班！");

                    // A main window is built only to run its shift-handover logic, and login is
                    // refused.
                    frmMainWin form = new frmMainWin();
                    form.BindRsPos();
                    form.A_setClassTo();
                    return false;
                }
            }

            return true;
        }

        private bool showClassBegin()
        {

            //当前机器上没 只触发一次事件
            frmClassBegin form = new frmClassBegin();
            // Returns true whatever the dialog result, so login continues after the shift-start
            // dialog closes.
            if (form.ShowDialog() == DialogResult.Cancel)
            {
                return true;
            }
            else
            {
                return true;
            }
        }

        private void lbCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void lbBack_Click(object sender, EventArgs e)
        {
            // Sends a backspace to the focused control for the on-screen keypad.
            SendKeys.Send("\b");
        }

        /// <summary>
        /// 标签单击事件
        /// </summary>
        private void LabelClicked(object sender, EventArgs e)
        {
            if (sender is Label)
            {
                // The character to type comes from the label's name, e.g. a label named lb7 types
                // 7.
                string name = (sender as Label).Name;
                SetText(name.Replace("lb", ""));
            }
        }

        /// <summary>
        /// 设置焦点控件值
        /// </summary>
        /// <param name="sChar">需要设置的字符</param>
        private void SetText(string sChar)
        {
            // The character is typed by placing it on the clipboard and pasting with Ctrl+V, which
            // replaces whatever the clipboard held.
            Clipboard.SetText(sChar);
            SendKeys.Send("^v");
        }

        #region 控件事件

        private void lbClear_Click(object sender, EventArgs e)
        {
            if (this.ActiveControl is TextBox)
            {
                (this.ActiveControl as TextBox).Clear();
            }
        }

        #endregion

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the user box moves focus to the password box.
            if (e.KeyChar == 13)
            {
                textBox2.Focus();
            }
        }

        private void textBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            //判断输入是否为回车键
            if (e.KeyChar == 13)
            {
                // Enter in the password box submits the login.
                lbOK_Click(null, null);
            }
        }

        private void textBox2_KeyDown(object sender, KeyEventArgs e)
        {
            // The Up arrow key moves back to the user box.
            if (e.KeyValue == 38)
            {
                textBox1.Focus();
            }
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // The Down arrow key moves to the password box.
            if (e.KeyValue == 40)
            {
                textBox2.Focus();
            }
        }

        private void frmLogin_Load(object sender, EventArgs e)
        {
            lbl_Register.Visible = false;
            this.Text = SysVar.sVersion;

            // Database upgrades and pending .sql scripts run before any ini value is read or any
            // user can log in.
            SysAutoUpdate sau = new SysAutoUpdate();
            sau.DataBaseUpgrade();
            SetSysSqlFileUpdate();

            textBox1.Text = API.IniReadValue("Local", "UserID", API.sIniFile);
            //读取单位
            string sCorp = API.IniReadValue("Local", "UserCorp", API.sIniFile);
            int Net_State = CommFunc.ConvertDBNullToInt32(API.IniReadValue("Local", "NetStatus", API.sIniFile));
            // NetStatus 0 selects offline login by default; any other value selects online login.
            if (Net_State == 0)
            {
                //断网登录
                this.chb_WebServiceFlag.Checked = false;
                this.tsm_SetWebServiceFlag.Text = "默认为断网登录";
            }
            else
            {
                //联网登录
                this.chb_WebServiceFlag.Checked = true;
                this.tsm_SetWebServiceFlag.Text = "默认为联网登录";
            }

            // A company name from the ini replaces the version text as the title and in
            // SysVar.sVersion.
            if (sCorp != "")
            {
                this.Text = sCorp;
                SysVar.sVersion = sCorp;
            }

            string sSql = "SELECT FIdentify FROM B_UpdateTime";
            DataTable dt = DataHelperLocal.GetDataTable(sSql);
            // With no B_UpdateTime row, sFIdentify is left unchanged.
            if (dt.Rows.Count == 0)
                return;
            DataRow dr = dt.Rows[0];
            SysVar.sFIdentify = CommFunc.ConvertDBNullToString(dr["FIdentify"]);
        }




        //取得软件加密锁注册状态BUY
        private bool getRegister_Rmo()
        {
            //测试网络
            RmoWebService.GetRmoState(true);
            // When Rmo is unreachable the lease check passes, so offline start-up is never blocked
            // here; a null query result is treated the same way.
            if (!SysVar.NetState)
                return true;

            // Only leases whose FUserPW matches, via pwdcompare, a string built from FEndTime
            // shifted by FItemID days are counted. They must belong to this terminal or stock and
            // not be expired, and the latest end date comes first.
            string sql = "Select FClientID,DATEDIFF(day,Getdate(),FEndTime) AS FDiffDate from B_POSTerminal " +
                        " where pwdcompare(CONVERT(varchar(10),DATEADD(DAY,FItemID,FEndTime),112), FUserPW)=1" +
                        " and (FClientID = {0} or FStockID = {1}) and FEndTime >= CONVERT(varchar(10),Getdate(),112) order by FEndTime desc";
            sql = string.Format(sql, SysVar.iClientPosID, SysVar.iStockID);
            DataTable dt = RmoWebService.GetPosDataTableBySql(sql);
            if (dt == null)              
                return true;

            if (dt.Rows.Count > 0)
            {
                int TimeResult = CommFunc.ConvertDBNullToInt32(dt.Rows[0]["FDiffDate"]);
                // The warning appears when fewer than 15 days remain, and fewer than 1 fails, e.g.
                // 10 days warns and passes, while 0 warns and fails.
                if (TimeResult < 15)
                {
                    string sInfo = "软件将在【" + TimeResult.ToString() + "】天后过期，请及时注册！";
                    MessageBox.Show(sInfo);
                }

                if (TimeResult < 1)
                    return false;
                else
                    return true;
            }
            else
            {

                sql = "Select FClientID from B_POSTerminal where FClientID = {0}";
                sql = string.Format(sql, SysVar.iClientPosID);
                DataTable dtb = RmoWebService.GetPosDataTableBySql(sql);
                if (dtb == null)
                    return true;

                //不存在 第一次生成记录
                if (dtb.Rows.Count == 0)
                {
                    //注册返回标识
                    SysFunction sf = new SysFunction();
                    string sPPOSDH = sf.GetBillNo("POSDH", "Pr_PosK", "PBillNo");
                    frmVerificationPay fv = new frmVerificationPay();
                    int FBillID = fv.SaveSysLeasePay(sPPOSDH, 7, 0);
                    if (FBillID == 0)
                    {
                        MessageBox.Show("注册失败，可能无法连接网络！");
                        return false;
                    }
                    else
                    {
                        int nDays = 15;
                        if (!fv.SendSysLeasePay(FBillID, nDays))
                        {
                            MessageBox.Show("生成注册失败，可能无法连接网络！");
                            return false;
                        }
                        else
                            return true;
                    }
                }
                else
                {
                    // An existing terminal with no valid lease may get days restored from the
                    // local verification data, but this call still returns false.
                    getRegisterDays_POS();
                    return false;
                }
            }
        }


        private int getRegisterDays_POS()
        {
            try
            {
                string sql = "select mFVerification from Parameter_Pos";
                object obj = DataHelperLocal.GetValue(sql);

                sql = "SELECT SERVERPROPERTY('MachineName')";
                string sid = CommFunc.ConvertDBNullToString(DataHelperLocal.GetValue(sql));

                // mFVerification is stored as bytes, then turned into a string and decoded; the
                // result is the body of a JSON object without its braces.
                string sVal = SysFunction.GetString((Byte[])obj);
                string sVal1 = Encry.Decode(sVal);

                var json = JsonMapper.ToObject("{" + sVal1 + "}");
                string sCarID = json["mHostname"].ToString();
                // The stored data applies only when mHostname equals the SQL Server machine name;
                // otherwise 0 is returned.
                if (sid == json["mHostname"].ToString())
                {
                    string sFirst = json["First"].ToString();
                    string sTime = json["Times"].ToString();
                    string sAllTime = json["TimeTotal"].ToString();

                    // The remaining days are TimeTotal minus Times, clamped at 0, e.g. 30 and 12
                    // give 18.
                    int iDays = CommFunc.ConvertDBNullToInt32(sAllTime) - CommFunc.ConvertDBNullToInt32(sTime);
                    if (iDays < 1)
                        iDays = 0;

                    if (iDays > 0)
                    {
                        SysFunction sf = new SysFunction();
                        string sPPOSDH = sf.GetBillNo("POSDH", "Pr_PosK", "PBillNo");
                        frmVerificationPay fv = new frmVerificationPay();
                        int FBillID = fv.SaveSysLeasePay(sPPOSDH, 7, 0);
                        // A lease for the remaining days is sent only when the bill record was
                        // created.
                        if (FBillID > 0)
                            fv.SendSysLeasePay(FBillID, iDays);
                    }

                    return iDays;
                }
                return 0;
            }
            catch
            {
                return 0;
            }
        }


        /// <summary>
        /// 系统注册
        /// </summary>
        private void tsm_Register_Click(object sender, EventArgs e)
        {
            lbl_Register.Visible = true;
            lbl_Register_Click(null, null);
        }

        private void lbl_Register_Click(object sender, EventArgs e)
        {
            // A valid user and password are required before the registration form opens.
            if (!CheckUserPassword())
                return;

            SysClass sys = new SysClass();
            sys.GetSysPara();
            frmVerification form = new frmVerification();
            form.ShowDialog();
         
        }

        private void lbl_ShowReg_Click(object sender, EventArgs e)
        {
            lbl_Register.Visible = true;
        }

        private void frmLogin_KeyDown(object sender, KeyEventArgs e)
        {

            // Escape closes the form; F12 or F9 opens registration; F8 sets the online checkbox.
            if (e.KeyValue == 27)
            {
                this.Close();
                return;
            }
            else if (e.KeyValue == 123 || e.KeyValue == 120)
            {
                lbl_Register_Click(null, null);
            }

            if (e.KeyValue == 119)
            {
                this.tsm_NetState_Click(null, null);
            }
        }

        private void tsm_NetState_Click(object sender, EventArgs e)
        {
            chb_WebServiceFlag.Checked = true;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void tsm_RmoSet_Click(object sender, EventArgs e)
        {
            //超级用户名和密码在 Set.Ini 的 [Remote] 节设置
            string sSuperUser = API.IniReadValue("Remote", "SuperUser", API.sIniFile);
            // The menu works only when the ini names a super user and both boxes match that user
            // and the ini password.
            if (sSuperUser == "" || this.textBox1.Text != sSuperUser || this.textBox2.Text != API.IniReadValue("Remote", "SuperPsw", API.sIniFile))
            {
                MessageBox.Show("请输入超级用户名和密码！");
                return;
            }
            
            frmConnectToRmo frm = new frmConnectToRmo();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void tsm_NetLogin_Click(object sender, EventArgs e)
        {
            // Forces the remote user lookup and then runs the normal login; the flag stays set for
            // later attempts.
            bCheckHostFlag = true;
            lbOK_Click(null, null);
        }

        private void frmLogin_Shown(object sender, EventArgs e)
        {
          

        }

        private void tsm_SetWebServiceFlag_Click(object sender, EventArgs e)
        {
            // Toggles the online checkbox and saves the choice as the NetStatus value read at the
            // next start.
            this.chb_WebServiceFlag.Checked = !this.chb_WebServiceFlag.Checked;
            if (this.chb_WebServiceFlag.Checked)
            {
                API.IniWriteValue("Local", "NetStatus", "1", API.sIniFile);
                this.tsm_SetWebServiceFlag.Text = "默认为联网登录";
            }
            else
            {
                API.IniWriteValue("Local", "NetStatus", "0", API.sIniFile);
                this.tsm_SetWebServiceFlag.Text = "默认为断网登录";
            }
        }

        private void tsm_SysUpdate_Click(object sender, EventArgs e)
        {
            if (File.Exists(Application.StartupPath + "\\AutoUpdate.exe"))
            {
                // Starts the updater with this executable's path as its argument, then exits the
                // application.
                System.Diagnostics.Process.Start(Application.StartupPath + "\\AutoUpdate.exe", Application.ExecutablePath);
                Application.Exit();
            }
            else
            {
                MessageBox.Show("找不到升级文件！");
            }
        }





    }
}
