/*
 * Numeric variant of frmInputKey: DoOK accepts only trimmed text that decimal.TryParse reads, such
 * as " 1.5 ", then runs the base empty-text check.
 */
using System;

namespace POS
{
    /// <summary>
    /// 数值输入框：数量、单价、金额、折扣(与 frmInputKey 同样的窗口，只收数字)
    /// </summary>
    public class frmInputTxt : frmInputKey
    {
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
            base.DoOK();
        }
    }
}
