namespace POS
{
    partial class frmDataExchange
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
            this.components = new System.ComponentModel.Container();
            this.tmrExchange = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // tmrExchange
            // 
            this.tmrExchange.Interval = 60000;
            this.tmrExchange.Tick += new System.EventHandler(this.tmrExchange_Tick);
            // 
            // frmDataExchange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1, 1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(-2000, -2000);
            this.Name = "frmDataExchange";
            this.Opacity = 0D;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "数据交换";
            this.Load += new System.EventHandler(this.frmDataExchange_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Timer tmrExchange;
    }
}
