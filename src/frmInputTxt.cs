using System;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 数值输入框：数量、单价、金额、折扣
    /// </summary>
    public partial class frmInputTxt : BaseLib.BaseForm
    {
        public frmInputTxt()
        {
            InitializeComponent();
        }

        protected override void FormShowed(object sender, EventArgs e)
        {
            base.FormShowed(sender, e);
            txtSendKey.SelectAll();
            txtSendKey.Focus();
        }

        public override void DoOK()
        {
            decimal decKey;
            if (!decimal.TryParse(txtSendKey.Text.Trim(), out decKey))
            {
                lbMsg.Text = "请输入数字！";
                txtSendKey.SelectAll();
                txtSendKey.Focus();
                return;
            }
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
