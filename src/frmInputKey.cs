/*
 * General text prompt: callers set lbFlag and read txtSendKey after the dialog returns OK. DoOK
 * refuses empty input and shows the reason in lbMsg; frmInputTxt adds a numeric check before this
 * one runs.
 */
using System;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 输入框：单号、密码等（lbFlag 为提示，密码框由调用方设 PasswordChar）
    /// </summary>
    public partial class frmInputKey : BaseLib.BaseForm
    {
        public frmInputKey()
        {
            InitializeComponent();
        }

        protected override void FormShowed(object sender, EventArgs e)
        {
            base.FormShowed(sender, e);
            // Selecting all lets typing replace any text the caller preset.
            txtSendKey.SelectAll();
            txtSendKey.Focus();
        }

        public override void DoOK()
        {
            // Only an exactly empty box is rejected; spaces pass this check.
            if (txtSendKey.Text == "")
            {
                lbMsg.Text = "请输入内容！";
                txtSendKey.Focus();
                return;
            }
            // Clears an earlier error before closing.
            lbMsg.Text = "";
            base.DoOK();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DoOK();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void txtSendKey_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Suppressed so Enter and Escape act only through this handler and are not passed
                // on to the text box.
                e.SuppressKeyPress = true;
                DoOK();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.SuppressKeyPress = true;
                btnCancel_Click(null, null);
            }
        }
    }
}
