namespace POS
{
    partial class frmPosBillReturn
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
            System.Windows.Forms.DataGridViewCellStyle listHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle listCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle listRowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle billNoStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle realAmountStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle posTimeStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle posHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle priceStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle actualPriceStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle qtyStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle discountStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle actualAmountStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle payHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle payCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle payRowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle payNameStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle payAmountStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.txtSendKey = new System.Windows.Forms.TextBox();
            this.lblCaption = new System.Windows.Forms.Label();
            this.gridList = new System.Windows.Forms.DataGridView();
            this.PBillNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PRealAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PPOSTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.binList = new System.Windows.Forms.BindingSource(this.components);
            this.gridPos = new System.Windows.Forms.DataGridView();
            this.mEntryNO = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mUnitName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFActualPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFDiscount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFActualAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnFiler = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btn_Input = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.binList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtSendKey
            // 
            this.txtSendKey.Font = new System.Drawing.Font("宋体", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtSendKey.Location = new System.Drawing.Point(88, 4);
            this.txtSendKey.Name = "txtSendKey";
            this.txtSendKey.Size = new System.Drawing.Size(290, 38);
            this.txtSendKey.TabIndex = 0;
            // 
            // lblCaption
            // 
            this.lblCaption.AutoSize = true;
            this.lblCaption.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCaption.Location = new System.Drawing.Point(12, 9);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(85, 24);
            this.lblCaption.TabIndex = 3;
            this.lblCaption.Text = "单号：";
            // 
            // gridList
            // 
            this.gridList.AllowUserToAddRows = false;
            this.gridList.AllowUserToResizeRows = false;
            this.gridList.AutoGenerateColumns = false;
            this.gridList.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(251)))), ((int)(((byte)(227)))));
            this.gridList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gridList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            listHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            listHeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(240)))), ((int)(((byte)(175)))));
            listHeaderStyle.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            listHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            listHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            listHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            listHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridList.ColumnHeadersDefaultCellStyle = listHeaderStyle;
            this.gridList.ColumnHeadersHeight = 30;
            this.gridList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PBillNo,
            this.PRealAmount,
            this.PPOSTime});
            this.gridList.DataSource = this.binList;
            listCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            listCellStyle.BackColor = System.Drawing.SystemColors.Window;
            listCellStyle.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            listCellStyle.ForeColor = System.Drawing.Color.Black;
            listCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            listCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            listCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridList.DefaultCellStyle = listCellStyle;
            this.gridList.Location = new System.Drawing.Point(0, 48);
            this.gridList.MultiSelect = false;
            this.gridList.Name = "gridList";
            this.gridList.ReadOnly = true;
            this.gridList.RowHeadersVisible = false;
            listRowsStyle.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gridList.RowsDefaultCellStyle = listRowsStyle;
            this.gridList.RowTemplate.Height = 23;
            this.gridList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridList.Size = new System.Drawing.Size(460, 121);
            this.gridList.TabIndex = 19;
            // 
            // PBillNo
            // 
            this.PBillNo.DataPropertyName = "PBillNo";
            billNoStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.PBillNo.DefaultCellStyle = billNoStyle;
            this.PBillNo.HeaderText = "单据编号";
            this.PBillNo.Name = "PBillNo";
            this.PBillNo.ReadOnly = true;
            this.PBillNo.Width = 130;
            // 
            // PRealAmount
            // 
            this.PRealAmount.DataPropertyName = "PRealAmount";
            realAmountStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            realAmountStyle.Format = "N2";
            realAmountStyle.NullValue = null;
            this.PRealAmount.DefaultCellStyle = realAmountStyle;
            this.PRealAmount.HeaderText = "金额";
            this.PRealAmount.Name = "PRealAmount";
            this.PRealAmount.ReadOnly = true;
            this.PRealAmount.Width = 80;
            // 
            // PPOSTime
            // 
            this.PPOSTime.DataPropertyName = "PPOSTime";
            posTimeStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            posTimeStyle.Format = "G";
            posTimeStyle.NullValue = null;
            this.PPOSTime.DefaultCellStyle = posTimeStyle;
            this.PPOSTime.HeaderText = "时间";
            this.PPOSTime.Name = "PPOSTime";
            this.PPOSTime.ReadOnly = true;
            this.PPOSTime.Width = 170;
            // 
            // gridPos
            // 
            this.gridPos.AllowUserToAddRows = false;
            this.gridPos.AllowUserToDeleteRows = false;
            this.gridPos.AllowUserToResizeColumns = false;
            this.gridPos.AllowUserToResizeRows = false;
            this.gridPos.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(251)))), ((int)(((byte)(227)))));
            this.gridPos.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gridPos.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            posHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            posHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            posHeaderStyle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            posHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            posHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            posHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            posHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridPos.ColumnHeadersDefaultCellStyle = posHeaderStyle;
            this.gridPos.ColumnHeadersHeight = 30;
            this.gridPos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gridPos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mEntryNO,
            this.mFNumber,
            this.mFName,
            this.mUnitName,
            this.mFPrice,
            this.mFActualPrice,
            this.mFQty,
            this.mFDiscount,
            this.mFActualAmount});
            this.gridPos.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gridPos.Location = new System.Drawing.Point(0, 175);
            this.gridPos.Name = "gridPos";
            this.gridPos.ReadOnly = true;
            this.gridPos.RowHeadersVisible = false;
            this.gridPos.RowTemplate.Height = 23;
            this.gridPos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridPos.Size = new System.Drawing.Size(827, 255);
            this.gridPos.TabIndex = 20;
            // 
            // mEntryNO
            // 
            this.mEntryNO.DataPropertyName = "mEntryNO";
            this.mEntryNO.HeaderText = "行号";
            this.mEntryNO.Name = "mEntryNO";
            this.mEntryNO.ReadOnly = true;
            this.mEntryNO.Width = 60;
            // 
            // mFNumber
            // 
            this.mFNumber.DataPropertyName = "mFNumber";
            this.mFNumber.HeaderText = "货号";
            this.mFNumber.Name = "mFNumber";
            this.mFNumber.ReadOnly = true;
            // 
            // mFName
            // 
            this.mFName.DataPropertyName = "mFName";
            this.mFName.HeaderText = "品名";
            this.mFName.Name = "mFName";
            this.mFName.ReadOnly = true;
            this.mFName.Width = 150;
            // 
            // mUnitName
            // 
            this.mUnitName.DataPropertyName = "mUnitName";
            this.mUnitName.HeaderText = "单位";
            this.mUnitName.Name = "mUnitName";
            this.mUnitName.ReadOnly = true;
            this.mUnitName.Width = 55;
            // 
            // mFPrice
            // 
            this.mFPrice.DataPropertyName = "mFPrice";
            priceStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            priceStyle.Format = "#0.00##";
            this.mFPrice.DefaultCellStyle = priceStyle;
            this.mFPrice.HeaderText = "原价";
            this.mFPrice.Name = "mFPrice";
            this.mFPrice.ReadOnly = true;
            this.mFPrice.Width = 80;
            // 
            // mFActualPrice
            // 
            this.mFActualPrice.DataPropertyName = "mFActualPrice";
            actualPriceStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            actualPriceStyle.Format = "#0.00##";
            this.mFActualPrice.DefaultCellStyle = actualPriceStyle;
            this.mFActualPrice.HeaderText = "现价";
            this.mFActualPrice.Name = "mFActualPrice";
            this.mFActualPrice.ReadOnly = true;
            this.mFActualPrice.Width = 80;
            // 
            // mFQty
            // 
            this.mFQty.DataPropertyName = "mFQty";
            qtyStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            qtyStyle.Format = "#0.00##";
            this.mFQty.DefaultCellStyle = qtyStyle;
            this.mFQty.HeaderText = "数量";
            this.mFQty.Name = "mFQty";
            this.mFQty.ReadOnly = true;
            this.mFQty.Width = 80;
            // 
            // mFDiscount
            // 
            this.mFDiscount.DataPropertyName = "mFDiscount";
            discountStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            discountStyle.Format = "#0.00##";
            this.mFDiscount.DefaultCellStyle = discountStyle;
            this.mFDiscount.HeaderText = "折扣";
            this.mFDiscount.Name = "mFDiscount";
            this.mFDiscount.ReadOnly = true;
            this.mFDiscount.Width = 80;
            // 
            // mFActualAmount
            // 
            this.mFActualAmount.DataPropertyName = "mFActualAmount";
            actualAmountStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            actualAmountStyle.Format = "#0.00##";
            this.mFActualAmount.DefaultCellStyle = actualAmountStyle;
            this.mFActualAmount.HeaderText = "金额";
            this.mFActualAmount.Name = "mFActualAmount";
            this.mFActualAmount.ReadOnly = true;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(251)))), ((int)(((byte)(227)))));
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridView1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            payHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            payHeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(240)))), ((int)(((byte)(175)))));
            payHeaderStyle.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            payHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            payHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            payHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            payHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = payHeaderStyle;
            this.dataGridView1.ColumnHeadersHeight = 30;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
            this.dataGridView1.DataSource = this.binList;
            payCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            payCellStyle.BackColor = System.Drawing.SystemColors.Window;
            payCellStyle.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            payCellStyle.ForeColor = System.Drawing.Color.Black;
            payCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            payCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            payCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = payCellStyle;
            this.dataGridView1.Location = new System.Drawing.Point(466, 48);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            payRowsStyle.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dataGridView1.RowsDefaultCellStyle = payRowsStyle;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(358, 121);
            this.dataGridView1.TabIndex = 21;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "PBillNo";
            payNameStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = payNameStyle;
            this.dataGridViewTextBoxColumn1.HeaderText = "付款方式名称";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 200;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "PRealAmount";
            payAmountStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            payAmountStyle.Format = "N2";
            payAmountStyle.NullValue = null;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = payAmountStyle;
            this.dataGridViewTextBoxColumn2.HeaderText = "金额";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 120;
            // 
            // btnFiler
            // 
            this.btnFiler.Location = new System.Drawing.Point(508, 4);
            this.btnFiler.Name = "btnFiler";
            this.btnFiler.Size = new System.Drawing.Size(82, 39);
            this.btnFiler.TabIndex = 24;
            this.btnFiler.Text = "查找(F4)";
            this.btnFiler.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(740, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(82, 39);
            this.btnCancel.TabIndex = 23;
            this.btnCancel.Text = "取消(Esc)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(648, 4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(82, 39);
            this.btnOK.TabIndex = 22;
            this.btnOK.Text = "退货(F5)";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btn_Input
            // 
            this.btn_Input.Location = new System.Drawing.Point(378, 4);
            this.btn_Input.Name = "btn_Input";
            this.btn_Input.Size = new System.Drawing.Size(82, 40);
            this.btn_Input.TabIndex = 25;
            this.btn_Input.Text = "输入";
            this.btn_Input.UseVisualStyleBackColor = true;
            // 
            // frmPosBillReturn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(250)))), ((int)(((byte)(230)))));
            this.ClientSize = new System.Drawing.Size(827, 430);
            this.Controls.Add(this.btn_Input);
            this.Controls.Add(this.btnFiler);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.gridPos);
            this.Controls.Add(this.txtSendKey);
            this.Controls.Add(this.gridList);
            this.Controls.Add(this.lblCaption);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPosBillReturn";
            this.ShowInTaskbar = false;
            this.Text = "整单退货";
            this.Load += new System.EventHandler(this.frmPrintBill_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.binList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.DataGridView gridList;
        private System.Windows.Forms.BindingSource binList;
        private System.Windows.Forms.DataGridViewTextBoxColumn PBillNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn PRealAmount;
        private System.Windows.Forms.DataGridViewTextBoxColumn PPOSTime;
        public System.Windows.Forms.DataGridView gridPos;
        private System.Windows.Forms.DataGridViewTextBoxColumn mEntryNO;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFName;
        private System.Windows.Forms.DataGridViewTextBoxColumn mUnitName;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFActualPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFQty;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFDiscount;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFActualAmount;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.Button btnFiler;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btn_Input;
    }
}
