namespace POS.MobilePay
{
    partial class frmMobilePay_AllInPay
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
            // frmMobilePay_AllInPay
            // 
            this.Name = "frmMobilePay_AllInPay";
            this.Text = "通联扫码支付";
            this.ResumeLayout(false);
        }
    }
}
