/*
 * Changes a member's password. The constructor reads the member's card number, name and stored
 * password from the local VIP_UserInfo row. DoOK runs from the OK button or from Enter in the
 * confirm box; it encrypts the entries and sends a one-row request through
 * RmoWebService.ChangeMemberPassword. Only a reply whose first row has a nonzero VIP_InterID
 * writes the new password locally and closes the dialog with OK; every other outcome shows a
 * message and keeps the dialog open.
 */
using System;
using System.Data;
using System.Windows.Forms;
using KSSecurity;

namespace POS
{
    /// <summary>
    /// 修改会员密码：会员密码存在总部，经总部修改后更新本地
    /// </summary>
    public partial class frmSelVipUserPass : BaseLib.BaseForm
    {
        private int iVipID = 0;
        private string sOldPassword = "";

        public frmSelVipUserPass(int vipId)
        {
            InitializeComponent();
            iVipID = vipId;
            DataTable dt = DataHelperLocal.GetDataTable("select CardNo, UserName, Password from VIP_UserInfo where VIP_InterID = " + iVipID.ToString());
            if (dt.Rows.Count > 0)
            {
                lblMember.Text = "会员：" + CommFunc.ConvertDBNullToString(dt.Rows[0]["CardNo"]) + "  " + CommFunc.ConvertDBNullToString(dt.Rows[0]["UserName"]);
                sOldPassword = CommFunc.ConvertDBNullToString(dt.Rows[0]["Password"]);
            }
        }

        public override void DoOK()
        {
            if (txtNewPass.Text != txtNewPass2.Text)
            {
                MessageBox.Show("两次输入的新密码不一致!");
                txtNewPass2.Focus();
                return;
            }
            //没有设过密码的会员（空或默认密码）不用输入原密码
            string sOld = Security.Encrypt(txtOldPass.Text);
            // An empty old-password entry is swapped for the stored value only when the stored
            // value is empty or equals the fixed encrypted constant, so the remote side receives
            // the old password it already holds. In every other case the encrypted typed text is
            // sent.
            if (txtOldPass.Text == "" && (sOldPassword == "" || sOldPassword == "33T2WpK7pcFZPE+RTWRpJm=="))
                sOld = sOldPassword;
            string sNew = Security.Encrypt(txtNewPass.Text);

            string strSql = @"select VIP_InterID as FMemberID,'{1}' as FPassword,'{2}' as FNewPassword,{3} as FStockID,'{4}' as FIdentify,{5} as FLinkType
                from dbo.VIP_UserInfo where VIP_InterID = {0}";
            strSql = string.Format(strSql, iVipID, sOld.Replace("'", "''"), sNew.Replace("'", "''"), SysVar.iStockID, SysVar.sFIdentify, SysVar.mVIP_LinkType);
            DataSet ds = DataHelperLocal.GetDataSet(strSql);
            if (ds == null || ds.Tables[0].Rows.Count == 0)
            {
                MessageBox.Show("该会员不存在!");
                return;
            }
            // Three failures are told apart: null means the call itself failed, no rows means a
            // refusal with no reason, and a row with VIP_InterID 0 carries the reason in FRemark.
            DataTable dt = RmoWebService.ChangeMemberPassword(ds);
            if (dt == null)
            {
                MessageBox.Show("访问远程服务器出错！");
                return;
            }
            if (dt.Rows.Count == 0)
            {
                MessageBox.Show("会员卡改密码失败!");
                return;
            }
            if (CommFunc.ConvertDBNullToInt32(dt.Rows[0]["VIP_InterID"]) == 0)
            {
                MessageBox.Show(CommFunc.ConvertDBNullToString(dt.Rows[0]["FRemark"]));
                txtOldPass.SelectAll();
                txtOldPass.Focus();
                return;
            }
            // The local row changes only after the remote side accepts. sOldPassword follows it so
            // that a second change in the same dialog starts from the new value.
            DataHelperLocal.ExecuteSQL(string.Format("Update VIP_UserInfo set Password = '{0}' where VIP_InterID = {1}", sNew.Replace("'", "''"), iVipID));
            sOldPassword = sNew;
            this.DialogResult = DialogResult.OK;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DoOK();
        }

        private void txtPass_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            e.Handled = true;
            if (sender == txtOldPass) txtNewPass.Focus();
            else if (sender == txtNewPass) txtNewPass2.Focus();
            else DoOK();
        }
    }
}
