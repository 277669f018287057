namespace POS
{
    partial class frmClearData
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
            this.lblInfo = new System.Windows.Forms.Label();
            this.chkSaleData = new System.Windows.Forms.CheckBox();
            this.chkLogData = new System.Windows.Forms.CheckBox();
            this.chkBaseData = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(24, 20);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Text = "请选择要清理的本机数据：";
            // 
            // chkSaleData
            // 
            this.chkSaleData.Location = new System.Drawing.Point(40, 52);
            this.chkSaleData.Name = "chkSaleData";
            this.chkSaleData.Size = new System.Drawing.Size(330, 24);
            this.chkSaleData.Text = "销售数据(零售单、挂单、班次、储值记录)";
            this.chkSaleData.Checked = true;
            // 
            // chkLogData
            // 
            this.chkLogData.Location = new System.Drawing.Point(40, 84);
            this.chkLogData.Name = "chkLogData";
            this.chkLogData.Size = new System.Drawing.Size(330, 24);
            this.chkLogData.Text = "操作日志和接口日志";
            this.chkLogData.Checked = true;
            // 
            // chkBaseData
            // 
            this.chkBaseData.Location = new System.Drawing.Point(40, 116);
            this.chkBaseData.Name = "chkBaseData";
            this.chkBaseData.Size = new System.Drawing.Size(330, 24);
            this.chkBaseData.Text = "重新下载基础资料(商品、会员、用户等)";
            this.chkBaseData.Checked = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(160, 164);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 32);
            this.btnOK.Text = "清理";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(270, 164);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 32);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmClearData
            // 
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.chkSaleData);
            this.Controls.Add(this.chkLogData);
            this.Controls.Add(this.chkBaseData);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(400, 220);
            this.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmClearData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "清理数据";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.CheckBox chkSaleData;
        private System.Windows.Forms.CheckBox chkLogData;
        private System.Windows.Forms.CheckBox chkBaseData;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
