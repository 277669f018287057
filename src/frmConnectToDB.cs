/*
 * Edits the local SQL Server connection held in the [Local] section of the ini file. Load fills
 * the boxes from the file, and GetConStr builds a connection string from them. OK saves only after
 * A_TestConn succeeds. A_SaveConn then writes the file, drops pooled connections and switches
 * SysVar.sLocalCon to the new string, so later connections use the new settings.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 本地数据库连接设置：保存到 Set.Ini 的 [Local] 节
    /// </summary>
    public partial class frmConnectToDB : Form
    {
        public frmConnectToDB()
        {
            InitializeComponent();
        }

        private void frmConnectToDB_Load(object sender, EventArgs e)
        {
            txtServer.Text = API.IniReadValue("Local", "SQLServer", API.sIniFile);
            txtLogID.Text = API.IniReadValue("Local", "LogID", API.sIniFile);
            txtLogPsw.Text = API.IniReadValue("Local", "LogPsw", API.sIniFile);
            txtDB.Text = API.IniReadValue("Local", "DB", API.sIniFile);
            // An empty DB entry is shown as POS.
            if (txtDB.Text == "") txtDB.Text = "POS";
        }

        public string GetConStr()
        {
            // The password is not trimmed while the other fields are, so spaces inside or around
            // it are kept; A_SaveConn follows the same rule.
            return new SqlConnectionStringBuilder { DataSource = txtServer.Text.Trim(), InitialCatalog = txtDB.Text.Trim(), UserID = txtLogID.Text.Trim(), Password = txtLogPsw.Text }.ConnectionString;
        }

        /// <summary>
        /// 测试连接，返回错误信息，连接成功时返回空串
        /// </summary>
        public string A_TestConn()
        {
            if (txtServer.Text.Trim() == "" || txtDB.Text.Trim() == "")
                return "服务器和数据库不能为空!";
            try
            {
                // The appended Connect Timeout=5 makes an unreachable server fail in about five
                // seconds, not the default wait.
                using (SqlConnection conn = new SqlConnection(GetConStr() + ";Connect Timeout=5"))
                {
                    conn.Open();
                    // The query only proves that this login can run a command in that database;
                    // its result is ignored.
                    new SqlCommand("select 1 as FID", conn).ExecuteNonQuery();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 保存连接设置，程序此后按新设置连接
        /// </summary>
        public void A_SaveConn()
        {
            API.IniWriteValue("Local", "SQLServer", txtServer.Text.Trim(), API.sIniFile);
            API.IniWriteValue("Local", "LogID", txtLogID.Text.Trim(), API.sIniFile);
            API.IniWriteValue("Local", "LogPsw", txtLogPsw.Text, API.sIniFile);
            API.IniWriteValue("Local", "DB", txtDB.Text.Trim(), API.sIniFile);
            // Pools are cleared so that connections opened with the old settings are not reused.
            SqlConnection.ClearAllPools();
            SysVar.sLocalCon = GetConStr();
            // sReportCon is emptied together with the switch of sLocalCon.
            SysVar.sReportCon = "";
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            string sErr = A_TestConn();
            MessageBox.Show(sErr == "" ? "连接成功！" : "连接失败：" + sErr, "提示");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Saving waits for a successful test, so a server or login that fails never reaches
            // the ini file.
            string sErr = A_TestConn();
            if (sErr != "")
            {
                MessageBox.Show("连接失败：" + sErr, "提示");
                return;
            }
            A_SaveConn();
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
