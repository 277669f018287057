using System;
using System.Windows.Forms;

namespace BaseLib
{
    /// <summary>
    /// 窗体基类
    /// </summary>
    public class BaseForm : Form
    {
        private bool bShowed = false;

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (bShowed)
                return;
            bShowed = true;
            FormShowed(this, e);
        }

        /// <summary>
        /// 窗体第一次显示后调用
        /// </summary>
        protected virtual void FormShowed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 确认
        /// </summary>
        public virtual void DoOK()
        {
            this.DialogResult = DialogResult.OK;
        }
    }
}
