namespace POS
{
    partial class frmSetAllInPay
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmSetAllInPay
            // 
            this.Name = "frmSetAllInPay";
            this.Text = "通联银行卡";
            this.ResumeLayout(false);
        }
    }
}
