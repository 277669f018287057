/*
 * Edits the headquarters link. The service URL is stored in the local Parameter_Pos table, while
 * the exchange server and the interval in minutes go to the [Remote] ini section. A_TestRmo probes
 * the service's WSDL over HTTP. A_SaveRmo writes the database first, then the ini file, then the
 * shared fields that the polling code reads.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 总部连接设置：总部服务地址(Parameter_Pos.FWebServiceUrl)、数据交换服务器和间隔(Set.Ini [Remote])
    /// </summary>
    public partial class frmConnectToRmo : Form
    {
        public frmConnectToRmo()
        {
            InitializeComponent();
        }

        private void frmConnectToRmo_Load(object sender, EventArgs e)
        {
            txtWebServiceUrl.Text = CommFunc.ConvertDBNullToString(DataHelperLocal.GetValue("select FWebServiceUrl from Parameter_Pos"));
            txtServer.Text = API.IniReadValue("Remote", "Server", API.sIniFile);
            // The ini interval is clamped to 1 through the control's Maximum of 1440 before it is
            // assigned, because NumericUpDown throws on an out-of-range Value. For example, 0
            // becomes 1 and 3000 becomes 1440.
            nudTimeSeq.Value = Math.Min(Math.Max(CommFunc.ConvertDBNullToInt32(API.IniReadValue("Remote", "TimeSeq", API.sIniFile)), 1), nudTimeSeq.Maximum);
        }

        private string GetUrl()
        {
            return txtWebServiceUrl.Text.Trim().TrimEnd('/');
        }

        /// <summary>
        /// 测试总部服务是否可以连接
        /// </summary>
        public bool A_TestRmo()
        {
            try
            {
                HttpWebRequest WebReq = (HttpWebRequest)WebRequest.Create(GetUrl() + @"/interfaces/POSWebService.asmx?wsdl");
                WebReq.Method = "GET";
                WebReq.Timeout = 5000;
                using (HttpWebResponse WebResp = (HttpWebResponse)WebReq.GetResponse())
                {
                    // Success needs both status 200 and an XML content type, so a page that
                    // returns HTML with 200 still counts as failure.
                    return WebResp.StatusCode == HttpStatusCode.OK && WebResp.ContentType.StartsWith("text/xml");
                }
            }
            catch (Exception)
            {
                // A malformed URL, a timeout, or a non-success status (which GetResponse raises as
                // WebException) all end up here as false.
                return false;
            }
        }

        /// <summary>
        /// 保存总部连接设置
        /// </summary>
        public void A_SaveRmo()
        {
            SqlParameterList paraList = new SqlParameterList();
            paraList.Add("@FWebServiceUrl", System.Data.SqlDbType.VarChar, GetUrl());
            string sErr = DataHelperLocal.ExecuteSQL("Update Parameter_Pos Set FWebServiceUrl = @FWebServiceUrl", paraList.Get_List());
            // Throwing before the ini writes means that a failed database update leaves the ini
            // file and the in-memory values unchanged.
            if (sErr != "") throw new Exception(sErr);
            API.IniWriteValue("Remote", "Server", txtServer.Text.Trim(), API.sIniFile);
            API.IniWriteValue("Remote", "TimeSeq", nudTimeSeq.Value.ToString("0"), API.sIniFile);
            API.strServer = txtServer.Text.Trim();
            // API.dTime is in seconds: 5 minutes gives 300. frmDataExchange reads it when it is
            // constructed.
            API.dTime = Convert.ToInt32(nudTimeSeq.Value) * 60;
            SysVar.sWebServiceUrl = GetUrl();
            SysVar.NetState = false;
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            MessageBox.Show(A_TestRmo() ? "连接总部成功！" : "无法连接总部服务，请检查地址！", "提示");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // An empty URL is rejected only on save; the Test button just reports a failed
            // connection.
            if (GetUrl() == "")
            {
                MessageBox.Show("总部服务地址不能为空!", "提示");
                return;
            }
            try
            {
                A_SaveRmo();
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存失败：" + ex.Message, "提示");
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
