/*
 * Starts the POS application. It forces year-month-day and 24-hour formats into the system default
 * locale, refuses a second running instance, and checks the local database connection behind a
 * splash screen. If that check fails, the user configures a connection and may clear data, and
 * cancelling ends the program. Remote settings are then read from Set.Ini beside the executable,
 * and only an OK login opens the main window.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using BaseLib;
using POS.Properties;
using POS.POSWebService;

namespace POS
{
    static class Program
    {
        //设置时间格式
        #region 设置时间格式

        /*local constants for window.system.setlocaleinfo*/
        public const int LOCALE_SLONGDATE = 0x20;
        public const int LOCALE_SSHORTDATE = 0x1F;
        public const int LOCALE_STIME = 0x1003;
        /*system call to get current local*/
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetSystemDefaultLCID")]
        public static extern int GetSystemDefaultLCID();
        /*system call to change local info*/
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "SetLocaleInfoA")]
        public static extern int SetLocaleInfo(int Locale, int LCType, string lpLCData);
        //use operating sys default local to set date and time formats need :
        //-------------------------
        //<kernel32 .dll>
        //getsystemdefaultlcid
        //setlocalelinfoa
        //-------------------------
        public static void SetDateTimeFormat()
        {
            try
            {
                int iUserDefLocale;
                string shortdate;
                string longdate;
                string time;
                // The formats are written through the Windows locale API for the system default
                // locale ID, not set on a .NET culture object.
                iUserDefLocale = GetSystemDefaultLCID();
                time = "HH:mm:ss";
                shortdate = "yyyy-MM-dd";
                longdate = "yyyy-MM-dd";
                //time
                SetLocaleInfo(iUserDefLocale, LOCALE_STIME, time);
                //short date 
                SetLocaleInfo(iUserDefLocale, LOCALE_SSHORTDATE, shortdate);
                //long date 
                SetLocaleInfo(iUserDefLocale, LOCALE_SLONGDATE, longdate);
            }
            catch (Exception e)
            {
                // Any failure is only written to the console, so startup continues regardless.
                Console.WriteLine(e);
            }
        }

        #endregion 

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            SetDateTimeFormat();
            Application.EnableVisualStyles();
            // Both calls must come before the first form is created, so they precede the splash
            // and dialogs below.
            Application.SetCompatibleTextRenderingDefault(false);

            #region 添加 POS机是否已在运行 判断
            //判断POS是否已经在运行
            Process proc = Process.GetCurrentProcess();
            Process[] Processes = Process.GetProcessesByName(proc.ProcessName);
            // The lookup by process name includes this process, so a count above one means another
            // copy with the same name is already running.
            if (Processes.Length > 1)
            {
                MessageBox.Show("程序已在运行!", "提示");
                // No message loop is running yet, so the return is what actually ends Main.
                Application.Exit();
                return;
            }
            #endregion 

            API.sIniFile = Application.StartupPath + @"\Set.Ini";

            bool LCbool = false;
            frm_flash frmFlash = new frm_flash();
            frmFlash.Show();
            // Lets the splash paint before the blocking connection check runs on the same thread.
            Application.DoEvents();
            
            /*检测本地多台机共享数据库配置连接*/
            LCbool = DataHelperLocal.CheckLocalConn();

            frmFlash.Close();
            frmFlash.Dispose();
            if (!LCbool)        //当本地无法打开数据库时，新建连接，让用户用用户名密码，并配置sql  server坏境变量
            {
                frmConnectToDB frmConnect = new frmConnectToDB();
                if (frmConnect.ShowDialog() != DialogResult.OK)
                {
                    Application.Exit();
                    return;
                }
                frmConnect.Dispose();
                string strMessage = "重新连接了数据库，要清理数据吗?\r\n 注：如第一次安装本软件，建议清理数据！";
                // Offered only after a new connection was configured, with Yes as the default
                // button.
                if (MessageBox.Show(strMessage, "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    frmClearData f = new frmClearData();
                    f.ShowDialog();
                    f.Dispose();
                }
            }

            #region //连接数据库成功

            API.strServer = API.IniReadValue("Remote", "Server", API.sIniFile);
            // TimeSeq is multiplied by 60, so a stored 5 gives 300; a non-numeric value makes
            // Convert.ToInt32 throw a FormatException.
            API.dTime = Convert.ToInt32(API.IniReadValue("Remote", "TimeSeq", API.sIniFile)) * 60;

            frmLogin form = new frmLogin();
            if (form.ShowDialog() != DialogResult.OK)
            {
                Application.Exit();
            }
            else
            {
                form.Dispose();

                Application.Run(new frmMainWin());
                // Run returns when the main window closes, and Environment.Exit then ends the
                // whole process with code 0.
                Environment.Exit(0);
            }
            #endregion
        }


    }
}
