namespace POS
{
    partial class frmPosView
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
            System.Windows.Forms.DataGridViewCellStyle cellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Drawing.Font fontItem = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblSaleCountCap = new System.Windows.Forms.Label();
            this.lblSaleCount = new System.Windows.Forms.Label();
            this.lblSaleAmountCap = new System.Windows.Forms.Label();
            this.lblSaleAmount = new System.Windows.Forms.Label();
            this.lblBackCountCap = new System.Windows.Forms.Label();
            this.lblBackCount = new System.Windows.Forms.Label();
            this.lblBackAmountCap = new System.Windows.Forms.Label();
            this.lblBackAmount = new System.Windows.Forms.Label();
            this.lblDisAmountCap = new System.Windows.Forms.Label();
            this.lblDisAmount = new System.Windows.Forms.Label();
            this.lblRealAmountCap = new System.Windows.Forms.Label();
            this.lblRealAmount = new System.Windows.Forms.Label();
            this.gridPay = new System.Windows.Forms.DataGridView();
            this.colPayName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridPay)).BeginInit();
            this.SuspendLayout();
            cellStyle.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            cellStyle.BackColor = System.Drawing.SystemColors.Window;
            cellStyle.ForeColor = System.Drawing.Color.Black;
            cellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            cellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTitle.Location = new System.Drawing.Point(12, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(400, 24);
            this.lblTitle.TabIndex = 2;
            // 
            // lblSaleCountCap
            // 
            this.lblSaleCountCap.Font = fontItem;
            this.lblSaleCountCap.Location = new System.Drawing.Point(12, 48);
            this.lblSaleCountCap.Name = "lblSaleCountCap";
            this.lblSaleCountCap.Size = new System.Drawing.Size(90, 24);
            this.lblSaleCountCap.Text = "销售单数:";
            // 
            // lblSaleCount
            // 
            this.lblSaleCount.Font = fontItem;
            this.lblSaleCount.ForeColor = System.Drawing.Color.Blue;
            this.lblSaleCount.Location = new System.Drawing.Point(102, 48);
            this.lblSaleCount.Name = "lblSaleCount";
            this.lblSaleCount.Size = new System.Drawing.Size(110, 24);
            this.lblSaleCount.Text = "0";
            this.lblSaleCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSaleAmountCap
            // 
            this.lblSaleAmountCap.Font = fontItem;
            this.lblSaleAmountCap.Location = new System.Drawing.Point(222, 48);
            this.lblSaleAmountCap.Name = "lblSaleAmountCap";
            this.lblSaleAmountCap.Size = new System.Drawing.Size(90, 24);
            this.lblSaleAmountCap.Text = "销售金额:";
            // 
            // lblSaleAmount
            // 
            this.lblSaleAmount.Font = fontItem;
            this.lblSaleAmount.ForeColor = System.Drawing.Color.Blue;
            this.lblSaleAmount.Location = new System.Drawing.Point(312, 48);
            this.lblSaleAmount.Name = "lblSaleAmount";
            this.lblSaleAmount.Size = new System.Drawing.Size(110, 24);
            this.lblSaleAmount.Text = "0";
            this.lblSaleAmount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblBackCountCap
            // 
            this.lblBackCountCap.Font = fontItem;
            this.lblBackCountCap.Location = new System.Drawing.Point(12, 84);
            this.lblBackCountCap.Name = "lblBackCountCap";
            this.lblBackCountCap.Size = new System.Drawing.Size(90, 24);
            this.lblBackCountCap.Text = "退货单数:";
            // 
            // lblBackCount
            // 
            this.lblBackCount.Font = fontItem;
            this.lblBackCount.ForeColor = System.Drawing.Color.Blue;
            this.lblBackCount.Location = new System.Drawing.Point(102, 84);
            this.lblBackCount.Name = "lblBackCount";
            this.lblBackCount.Size = new System.Drawing.Size(110, 24);
            this.lblBackCount.Text = "0";
            this.lblBackCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblBackAmountCap
            // 
            this.lblBackAmountCap.Font = fontItem;
            this.lblBackAmountCap.Location = new System.Drawing.Point(222, 84);
            this.lblBackAmountCap.Name = "lblBackAmountCap";
            this.lblBackAmountCap.Size = new System.Drawing.Size(90, 24);
            this.lblBackAmountCap.Text = "退货金额:";
            // 
            // lblBackAmount
            // 
            this.lblBackAmount.Font = fontItem;
            this.lblBackAmount.ForeColor = System.Drawing.Color.Blue;
            this.lblBackAmount.Location = new System.Drawing.Point(312, 84);
            this.lblBackAmount.Name = "lblBackAmount";
            this.lblBackAmount.Size = new System.Drawing.Size(110, 24);
            this.lblBackAmount.Text = "0";
            this.lblBackAmount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDisAmountCap
            // 
            this.lblDisAmountCap.Font = fontItem;
            this.lblDisAmountCap.Location = new System.Drawing.Point(12, 120);
            this.lblDisAmountCap.Name = "lblDisAmountCap";
            this.lblDisAmountCap.Size = new System.Drawing.Size(90, 24);
            this.lblDisAmountCap.Text = "优惠金额:";
            // 
            // lblDisAmount
            // 
            this.lblDisAmount.Font = fontItem;
            this.lblDisAmount.ForeColor = System.Drawing.Color.Blue;
            this.lblDisAmount.Location = new System.Drawing.Point(102, 120);
            this.lblDisAmount.Name = "lblDisAmount";
            this.lblDisAmount.Size = new System.Drawing.Size(110, 24);
            this.lblDisAmount.Text = "0";
            this.lblDisAmount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblRealAmountCap
            // 
            this.lblRealAmountCap.Font = fontItem;
            this.lblRealAmountCap.Location = new System.Drawing.Point(222, 120);
            this.lblRealAmountCap.Name = "lblRealAmountCap";
            this.lblRealAmountCap.Size = new System.Drawing.Size(90, 24);
            this.lblRealAmountCap.Text = "实收合计:";
            // 
            // lblRealAmount
            // 
            this.lblRealAmount.Font = fontItem;
            this.lblRealAmount.ForeColor = System.Drawing.Color.Blue;
            this.lblRealAmount.Location = new System.Drawing.Point(312, 120);
            this.lblRealAmount.Name = "lblRealAmount";
            this.lblRealAmount.Size = new System.Drawing.Size(110, 24);
            this.lblRealAmount.Text = "0";
            this.lblRealAmount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gridPay
            // 
            this.gridPay.AllowUserToAddRows = false;
            this.gridPay.AllowUserToDeleteRows = false;
            this.gridPay.AllowUserToResizeRows = false;
            this.gridPay.BackgroundColor = System.Drawing.Color.FromArgb(243, 251, 227);
            this.gridPay.ColumnHeadersHeight = 28;
            this.gridPay.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPayName,
            this.colCount,
            this.colAmount});
            this.gridPay.DefaultCellStyle = cellStyle;
            this.gridPay.Location = new System.Drawing.Point(12, 160);
            this.gridPay.MultiSelect = false;
            this.gridPay.Name = "gridPay";
            this.gridPay.ReadOnly = true;
            this.gridPay.RowHeadersVisible = false;
            this.gridPay.RowTemplate.Height = 26;
            this.gridPay.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridPay.Size = new System.Drawing.Size(400, 200);
            this.gridPay.TabIndex = 1;
            // 
            // colPayName
            // 
            this.colPayName.DataPropertyName = "mpayname";
            this.colPayName.HeaderText = "付款方式";
            this.colPayName.Name = "colPayName";
            this.colPayName.ReadOnly = true;
            this.colPayName.Width = 160;
            // 
            // colCount
            // 
            this.colCount.DataPropertyName = "FCount";
            this.colCount.HeaderText = "单数";
            this.colCount.Name = "colCount";
            this.colCount.ReadOnly = true;
            this.colCount.Width = 80;
            // 
            // colAmount
            // 
            this.colAmount.DataPropertyName = "FAmount";
            this.colAmount.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() { Format = "0.00", Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight };
            this.colAmount.HeaderText = "金额";
            this.colAmount.Name = "colAmount";
            this.colAmount.ReadOnly = true;
            this.colAmount.Width = 120;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(330, 370);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(82, 32);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "关闭(Esc)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            // 
            // frmPosView
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(424, 414);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gridPay);
            this.Controls.Add(this.lblSaleCount);
            this.Controls.Add(this.lblSaleCountCap);
            this.Controls.Add(this.lblSaleAmount);
            this.Controls.Add(this.lblSaleAmountCap);
            this.Controls.Add(this.lblBackCount);
            this.Controls.Add(this.lblBackCountCap);
            this.Controls.Add(this.lblBackAmount);
            this.Controls.Add(this.lblBackAmountCap);
            this.Controls.Add(this.lblDisAmount);
            this.Controls.Add(this.lblDisAmountCap);
            this.Controls.Add(this.lblRealAmount);
            this.Controls.Add(this.lblRealAmountCap);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPosView";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "当日销售统计";
            ((System.ComponentModel.ISupportInitialize)(this.gridPay)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblSaleCountCap;
        private System.Windows.Forms.Label lblSaleCount;
        private System.Windows.Forms.Label lblSaleAmountCap;
        private System.Windows.Forms.Label lblSaleAmount;
        private System.Windows.Forms.Label lblBackCountCap;
        private System.Windows.Forms.Label lblBackCount;
        private System.Windows.Forms.Label lblBackAmountCap;
        private System.Windows.Forms.Label lblBackAmount;
        private System.Windows.Forms.Label lblDisAmountCap;
        private System.Windows.Forms.Label lblDisAmount;
        private System.Windows.Forms.Label lblRealAmountCap;
        private System.Windows.Forms.Label lblRealAmount;
        private System.Windows.Forms.DataGridView gridPay;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPayName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAmount;
        private System.Windows.Forms.Button btnOK;
    }
}
