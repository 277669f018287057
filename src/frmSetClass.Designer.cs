namespace POS
{
    partial class frmSetClass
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
            this.gridPay = new System.Windows.Forms.DataGridView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.mpayname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mPayAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridPay)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(20, 16);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(480, 110);
            this.lblInfo.Text = "";
            // 
            // gridPay
            // 
            this.gridPay.Location = new System.Drawing.Point(20, 132);
            this.gridPay.Name = "gridPay";
            this.gridPay.Size = new System.Drawing.Size(480, 190);
            this.gridPay.AllowUserToAddRows = false;
            this.gridPay.AllowUserToDeleteRows = false;
            this.gridPay.ReadOnly = true;
            this.gridPay.RowHeadersVisible = false;
            this.gridPay.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.mpayname, this.mPayAmount });
            this.mpayname.DataPropertyName = "mpayname";
            this.mpayname.HeaderText = "收款方式";
            this.mpayname.Name = "mpayname";
            this.mpayname.Width = 240;
            this.mPayAmount.DataPropertyName = "mPayAmount";
            this.mPayAmount.HeaderText = "实收金额";
            this.mPayAmount.Name = "mPayAmount";
            this.mPayAmount.Width = 200;
            this.mPayAmount.DefaultCellStyle.Format = "#0.00";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(290, 340);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 34);
            this.btnOK.Text = "交班";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(400, 340);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 34);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmSetClass
            // 
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.gridPay);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(520, 400);
            this.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetClass";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "交班";
            ((System.ComponentModel.ISupportInitialize)(this.gridPay)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.DataGridView gridPay;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.DataGridViewTextBoxColumn mpayname;
        private System.Windows.Forms.DataGridViewTextBoxColumn mPayAmount;
    }
}
