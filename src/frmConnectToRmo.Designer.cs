namespace POS
{
    partial class frmConnectToRmo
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
            this.lblUrl = new System.Windows.Forms.Label();
            this.txtWebServiceUrl = new System.Windows.Forms.TextBox();
            this.lblServer = new System.Windows.Forms.Label();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.lblTimeSeq = new System.Windows.Forms.Label();
            this.nudTimeSeq = new System.Windows.Forms.NumericUpDown();
            this.btnTest = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblUrl
            // 
            this.lblUrl.AutoSize = true;
            this.lblUrl.Location = new System.Drawing.Point(20, 24);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Text = "总部服务地址";
            // 
            // txtWebServiceUrl
            // 
            this.txtWebServiceUrl.Location = new System.Drawing.Point(140, 20);
            this.txtWebServiceUrl.Name = "txtWebServiceUrl";
            this.txtWebServiceUrl.Size = new System.Drawing.Size(300, 23);
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(20, 60);
            this.lblServer.Name = "lblServer";
            this.lblServer.Text = "数据交换服务器";
            // 
            // txtServer
            // 
            this.txtServer.Location = new System.Drawing.Point(140, 56);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(300, 23);
            // 
            // lblTimeSeq
            // 
            this.lblTimeSeq.AutoSize = true;
            this.lblTimeSeq.Location = new System.Drawing.Point(20, 96);
            this.lblTimeSeq.Name = "lblTimeSeq";
            this.lblTimeSeq.Text = "交换间隔(分钟)";
            // 
            // nudTimeSeq
            // 
            this.nudTimeSeq.Location = new System.Drawing.Point(140, 92);
            this.nudTimeSeq.Name = "nudTimeSeq";
            this.nudTimeSeq.Size = new System.Drawing.Size(100, 23);
            this.nudTimeSeq.Minimum = 1;
            this.nudTimeSeq.Maximum = 1440;
            this.nudTimeSeq.Value = 5;
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(20, 150);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(100, 32);
            this.btnTest.Text = "测试连接";
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(230, 150);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 32);
            this.btnOK.Text = "保存";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(340, 150);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 32);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmConnectToRmo
            // 
            this.Controls.Add(this.lblUrl);
            this.Controls.Add(this.txtWebServiceUrl);
            this.Controls.Add(this.lblServer);
            this.Controls.Add(this.txtServer);
            this.Controls.Add(this.lblTimeSeq);
            this.Controls.Add(this.nudTimeSeq);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(470, 210);
            this.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConnectToRmo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "总部连接设置";
            this.Load += new System.EventHandler(this.frmConnectToRmo_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblUrl;
        internal System.Windows.Forms.TextBox txtWebServiceUrl;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.Label lblTimeSeq;
        internal System.Windows.Forms.NumericUpDown nudTimeSeq;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
