namespace POS
{
    partial class frmSetBankCardPF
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
            // frmSetBankCardPF
            // 
            this.Name = "frmSetBankCardPF";
            this.Text = "浦发银行卡";
            this.ResumeLayout(false);
        }
    }
}
