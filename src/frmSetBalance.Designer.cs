namespace POS
{
    partial class frmSetBalance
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
            this.lblTitleReal = new System.Windows.Forms.Label();
            this.lblRealAmt = new System.Windows.Forms.Label();
            this.lblTitlePaid = new System.Windows.Forms.Label();
            this.lblPaid = new System.Windows.Forms.Label();
            this.lblTitleRemain = new System.Windows.Forms.Label();
            this.lblRemain = new System.Windows.Forms.Label();
            this.lblTitleChange = new System.Windows.Forms.Label();
            this.lblChange = new System.Windows.Forms.Label();
            this.lblCardNo = new System.Windows.Forms.Label();
            this.txtCardNo = new System.Windows.Forms.TextBox();
            this.lblPayType = new System.Windows.Forms.Label();
            this.lstPayType = new System.Windows.Forms.ListBox();
            this.lblAmount = new System.Windows.Forms.Label();
            this.txtAmount = new System.Windows.Forms.TextBox();
            this.gridPay = new System.Windows.Forms.DataGridView();
            this.colPayName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPayJe = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCardNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnDelPay = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridPay)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitleReal
            // 
            this.lblTitleReal.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTitleReal.Location = new System.Drawing.Point(12, 14);
            this.lblTitleReal.Name = "lblTitleReal";
            this.lblTitleReal.Size = new System.Drawing.Size(120, 30);
            this.lblTitleReal.Text = "应收金额:";
            this.lblTitleReal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRealAmt
            // 
            this.lblRealAmt.Font = new System.Drawing.Font("宋体", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblRealAmt.ForeColor = System.Drawing.Color.Red;
            this.lblRealAmt.Location = new System.Drawing.Point(132, 8);
            this.lblRealAmt.Name = "lblRealAmt";
            this.lblRealAmt.Size = new System.Drawing.Size(180, 40);
            this.lblRealAmt.Text = "0.00";
            this.lblRealAmt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTitlePaid
            // 
            this.lblTitlePaid.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTitlePaid.Location = new System.Drawing.Point(330, 14);
            this.lblTitlePaid.Name = "lblTitlePaid";
            this.lblTitlePaid.Size = new System.Drawing.Size(120, 30);
            this.lblTitlePaid.Text = "已收金额:";
            this.lblTitlePaid.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPaid
            // 
            this.lblPaid.Font = new System.Drawing.Font("宋体", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblPaid.Location = new System.Drawing.Point(450, 8);
            this.lblPaid.Name = "lblPaid";
            this.lblPaid.Size = new System.Drawing.Size(180, 40);
            this.lblPaid.Text = "0.00";
            this.lblPaid.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTitleRemain
            // 
            this.lblTitleRemain.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTitleRemain.Location = new System.Drawing.Point(12, 60);
            this.lblTitleRemain.Name = "lblTitleRemain";
            this.lblTitleRemain.Size = new System.Drawing.Size(120, 30);
            this.lblTitleRemain.Text = "未收金额:";
            this.lblTitleRemain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRemain
            // 
            this.lblRemain.Font = new System.Drawing.Font("宋体", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblRemain.ForeColor = System.Drawing.Color.Blue;
            this.lblRemain.Location = new System.Drawing.Point(132, 54);
            this.lblRemain.Name = "lblRemain";
            this.lblRemain.Size = new System.Drawing.Size(180, 40);
            this.lblRemain.Text = "0.00";
            this.lblRemain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTitleChange
            // 
            this.lblTitleChange.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTitleChange.Location = new System.Drawing.Point(330, 60);
            this.lblTitleChange.Name = "lblTitleChange";
            this.lblTitleChange.Size = new System.Drawing.Size(120, 30);
            this.lblTitleChange.Text = "找    零:";
            this.lblTitleChange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblChange
            // 
            this.lblChange.Font = new System.Drawing.Font("宋体", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblChange.ForeColor = System.Drawing.Color.Green;
            this.lblChange.Location = new System.Drawing.Point(450, 54);
            this.lblChange.Name = "lblChange";
            this.lblChange.Size = new System.Drawing.Size(180, 40);
            this.lblChange.Text = "0.00";
            this.lblChange.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCardNo
            // 
            this.lblCardNo.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCardNo.Location = new System.Drawing.Point(12, 108);
            this.lblCardNo.Name = "lblCardNo";
            this.lblCardNo.Size = new System.Drawing.Size(90, 26);
            this.lblCardNo.Text = "会员卡号:";
            this.lblCardNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtCardNo
            // 
            this.txtCardNo.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtCardNo.Location = new System.Drawing.Point(102, 106);
            this.txtCardNo.Name = "txtCardNo";
            this.txtCardNo.ReadOnly = true;
            this.txtCardNo.Size = new System.Drawing.Size(210, 26);
            this.txtCardNo.TabStop = false;
            // 
            // lblPayType
            // 
            this.lblPayType.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblPayType.Location = new System.Drawing.Point(12, 142);
            this.lblPayType.Name = "lblPayType";
            this.lblPayType.Size = new System.Drawing.Size(180, 24);
            this.lblPayType.Text = "付款方式(↑↓):";
            // 
            // lstPayType
            // 
            this.lstPayType.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lstPayType.IntegralHeight = false;
            this.lstPayType.ItemHeight = 24;
            this.lstPayType.Location = new System.Drawing.Point(12, 168);
            this.lstPayType.Name = "lstPayType";
            this.lstPayType.Size = new System.Drawing.Size(180, 220);
            this.lstPayType.TabIndex = 1;
            this.lstPayType.DoubleClick += new System.EventHandler(this.btnAdd_Click);
            // 
            // lblAmount
            // 
            this.lblAmount.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblAmount.Location = new System.Drawing.Point(206, 142);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Size = new System.Drawing.Size(424, 24);
            this.lblAmount.Text = "收款金额(移动支付可直接扫付款码):";
            // 
            // txtAmount
            // 
            this.txtAmount.Font = new System.Drawing.Font("宋体", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtAmount.Location = new System.Drawing.Point(206, 168);
            this.txtAmount.Name = "txtAmount";
            this.txtAmount.Size = new System.Drawing.Size(424, 41);
            this.txtAmount.TabIndex = 0;
            // 
            // gridPay
            // 
            this.gridPay.AllowUserToAddRows = false;
            this.gridPay.AllowUserToDeleteRows = false;
            this.gridPay.AllowUserToResizeRows = false;
            this.gridPay.BackgroundColor = System.Drawing.Color.White;
            this.gridPay.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridPay.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPayName,
            this.colPayJe,
            this.colCardNo});
            this.gridPay.Location = new System.Drawing.Point(206, 218);
            this.gridPay.MultiSelect = false;
            this.gridPay.Name = "gridPay";
            this.gridPay.ReadOnly = true;
            this.gridPay.RowHeadersVisible = false;
            this.gridPay.RowTemplate.Height = 26;
            this.gridPay.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridPay.Size = new System.Drawing.Size(424, 170);
            this.gridPay.TabIndex = 2;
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
            this.colPayJe.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colPayJe.HeaderText = "金额";
            this.colPayJe.Name = "colPayJe";
            this.colPayJe.Width = 100;
            // 
            // colCardNo
            // 
            this.colCardNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colCardNo.DataPropertyName = "POS_CardNo";
            this.colCardNo.HeaderText = "卡号";
            this.colCardNo.Name = "colCardNo";
            // 
            // btnAdd
            // 
            this.btnAdd.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAdd.Location = new System.Drawing.Point(206, 400);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(140, 40);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "收款(Enter)";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDelPay
            // 
            this.btnDelPay.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDelPay.Location = new System.Drawing.Point(348, 400);
            this.btnDelPay.Name = "btnDelPay";
            this.btnDelPay.Size = new System.Drawing.Size(140, 40);
            this.btnDelPay.TabIndex = 4;
            this.btnDelPay.Text = "删除付款(Del)";
            this.btnDelPay.UseVisualStyleBackColor = true;
            this.btnDelPay.Click += new System.EventHandler(this.btnDelPay_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.Location = new System.Drawing.Point(490, 400);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(140, 40);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消(Esc)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmSetBalance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(644, 452);
            this.Controls.Add(this.lblTitleReal);
            this.Controls.Add(this.lblRealAmt);
            this.Controls.Add(this.lblTitlePaid);
            this.Controls.Add(this.lblPaid);
            this.Controls.Add(this.lblTitleRemain);
            this.Controls.Add(this.lblRemain);
            this.Controls.Add(this.lblTitleChange);
            this.Controls.Add(this.lblChange);
            this.Controls.Add(this.lblCardNo);
            this.Controls.Add(this.txtCardNo);
            this.Controls.Add(this.lblPayType);
            this.Controls.Add(this.lstPayType);
            this.Controls.Add(this.lblAmount);
            this.Controls.Add(this.txtAmount);
            this.Controls.Add(this.gridPay);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnDelPay);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetBalance";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "结算";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSetBalance_FormClosing);
            this.Load += new System.EventHandler(this.frmSetBalance_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmSetBalance_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.gridPay)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblTitleReal;
        private System.Windows.Forms.Label lblRealAmt;
        private System.Windows.Forms.Label lblTitlePaid;
        private System.Windows.Forms.Label lblPaid;
        private System.Windows.Forms.Label lblTitleRemain;
        private System.Windows.Forms.Label lblRemain;
        private System.Windows.Forms.Label lblTitleChange;
        private System.Windows.Forms.Label lblChange;
        private System.Windows.Forms.Label lblCardNo;
        public System.Windows.Forms.TextBox txtCardNo;
        private System.Windows.Forms.Label lblPayType;
        internal System.Windows.Forms.ListBox lstPayType;
        private System.Windows.Forms.Label lblAmount;
        internal System.Windows.Forms.TextBox txtAmount;
        internal System.Windows.Forms.DataGridView gridPay;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPayName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPayJe;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCardNo;
        internal System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnDelPay;
        private System.Windows.Forms.Button btnCancel;
    }
}
