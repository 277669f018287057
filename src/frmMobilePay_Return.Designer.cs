namespace POS
{
    partial class frmMobilePay_Return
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
            this.lblBillNo = new System.Windows.Forms.Label();
            this.lblAmount = new System.Windows.Forms.Label();
            this.gridPay = new System.Windows.Forms.DataGridView();
            this.colPayName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPayJe = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCardNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtMsg = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridPay)).BeginInit();
            this.SuspendLayout();
            // 
            // lblBillNo
            // 
            this.lblBillNo.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblBillNo.Location = new System.Drawing.Point(12, 12);
            this.lblBillNo.Name = "lblBillNo";
            this.lblBillNo.Size = new System.Drawing.Size(260, 26);
            this.lblBillNo.Text = "原单号：";
            // 
            // lblAmount
            // 
            this.lblAmount.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblAmount.ForeColor = System.Drawing.Color.Red;
            this.lblAmount.Location = new System.Drawing.Point(280, 12);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Size = new System.Drawing.Size(200, 26);
            this.lblAmount.Text = "退款金额：";
            // 
            // gridPay
            // 
            this.gridPay.AllowUserToAddRows = false;
            this.gridPay.AllowUserToDeleteRows = false;
            this.gridPay.BackgroundColor = System.Drawing.Color.White;
            this.gridPay.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridPay.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPayName,
            this.colPayJe,
            this.colCardNo});
            this.gridPay.Location = new System.Drawing.Point(12, 44);
            this.gridPay.Name = "gridPay";
            this.gridPay.ReadOnly = true;
            this.gridPay.RowHeadersVisible = false;
            this.gridPay.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridPay.Size = new System.Drawing.Size(468, 170);
            this.gridPay.TabStop = false;
            // 
            // colPayName
            // 
            this.colPayName.DataPropertyName = "mpayname";
            this.colPayName.HeaderText = "付款方式";
            this.colPayName.Name = "colPayName";
            this.colPayName.Width = 120;
            // 
            // colPayJe
            // 
            this.colPayJe.DataPropertyName = "POS_PayJe";
            this.colPayJe.DefaultCellStyle.Format = "0.00";
            this.colPayJe.HeaderText = "金额";
            this.colPayJe.Name = "colPayJe";
            // 
            // colCardNo
            // 
            this.colCardNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colCardNo.DataPropertyName = "POS_CardNo";
            this.colCardNo.HeaderText = "卡号";
            this.colCardNo.Name = "colCardNo";
            // 
            // txtMsg
            // 
            this.txtMsg.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtMsg.ForeColor = System.Drawing.Color.Red;
            this.txtMsg.Location = new System.Drawing.Point(12, 220);
            this.txtMsg.Name = "txtMsg";
            this.txtMsg.Size = new System.Drawing.Size(468, 40);
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOK.Location = new System.Drawing.Point(220, 266);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(128, 38);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "退款(&R)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.Location = new System.Drawing.Point(352, 266);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(128, 38);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消(Esc)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmMobilePay_Return
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(492, 316);
            this.Controls.Add(this.lblBillNo);
            this.Controls.Add(this.lblAmount);
            this.Controls.Add(this.gridPay);
            this.Controls.Add(this.txtMsg);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMobilePay_Return";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "退款";
            this.Load += new System.EventHandler(this.frmMobilePay_Return_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridPay)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblBillNo;
        private System.Windows.Forms.Label lblAmount;
        private System.Windows.Forms.DataGridView gridPay;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPayName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPayJe;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCardNo;
        private System.Windows.Forms.Label txtMsg;
        internal System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
