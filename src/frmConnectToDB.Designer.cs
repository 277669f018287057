namespace POS
{
    partial class frmConnectToDB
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
            this.lblServer = new System.Windows.Forms.Label();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.lblDB = new System.Windows.Forms.Label();
            this.txtDB = new System.Windows.Forms.TextBox();
            this.lblLogID = new System.Windows.Forms.Label();
            this.txtLogID = new System.Windows.Forms.TextBox();
            this.lblLogPsw = new System.Windows.Forms.Label();
            this.txtLogPsw = new System.Windows.Forms.TextBox();
            this.btnTest = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(24, 24);
            this.lblServer.Name = "lblServer";
            this.lblServer.Text = "服务器";
            // 
            // txtServer
            // 
            this.txtServer.Location = new System.Drawing.Point(120, 20);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(250, 23);
            // 
            // lblDB
            // 
            this.lblDB.AutoSize = true;
            this.lblDB.Location = new System.Drawing.Point(24, 60);
            this.lblDB.Name = "lblDB";
            this.lblDB.Text = "数据库";
            // 
            // txtDB
            // 
            this.txtDB.Location = new System.Drawing.Point(120, 56);
            this.txtDB.Name = "txtDB";
            this.txtDB.Size = new System.Drawing.Size(250, 23);
            // 
            // lblLogID
            // 
            this.lblLogID.AutoSize = true;
            this.lblLogID.Location = new System.Drawing.Point(24, 96);
            this.lblLogID.Name = "lblLogID";
            this.lblLogID.Text = "登录名";
            // 
            // txtLogID
            // 
            this.txtLogID.Location = new System.Drawing.Point(120, 92);
            this.txtLogID.Name = "txtLogID";
            this.txtLogID.Size = new System.Drawing.Size(250, 23);
            // 
            // lblLogPsw
            // 
            this.lblLogPsw.AutoSize = true;
            this.lblLogPsw.Location = new System.Drawing.Point(24, 132);
            this.lblLogPsw.Name = "lblLogPsw";
            this.lblLogPsw.Text = "密码";
            // 
            // txtLogPsw
            // 
            this.txtLogPsw.Location = new System.Drawing.Point(120, 128);
            this.txtLogPsw.Name = "txtLogPsw";
            this.txtLogPsw.Size = new System.Drawing.Size(250, 23);
            this.txtLogPsw.UseSystemPasswordChar = true;
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(24, 190);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(100, 32);
            this.btnTest.Text = "测试连接";
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(160, 190);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 32);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(270, 190);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 32);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmConnectToDB
            // 
            this.Controls.Add(this.lblServer);
            this.Controls.Add(this.txtServer);
            this.Controls.Add(this.lblDB);
            this.Controls.Add(this.txtDB);
            this.Controls.Add(this.lblLogID);
            this.Controls.Add(this.txtLogID);
            this.Controls.Add(this.lblLogPsw);
            this.Controls.Add(this.txtLogPsw);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(400, 250);
            this.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConnectToDB";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "连接本地数据库";
            this.Load += new System.EventHandler(this.frmConnectToDB_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblServer;
        internal System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.Label lblDB;
        internal System.Windows.Forms.TextBox txtDB;
        private System.Windows.Forms.Label lblLogID;
        internal System.Windows.Forms.TextBox txtLogID;
        private System.Windows.Forms.Label lblLogPsw;
        internal System.Windows.Forms.TextBox txtLogPsw;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
