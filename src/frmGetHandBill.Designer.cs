namespace POS
{
    partial class frmGetHandBill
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
            this.gridList = new System.Windows.Forms.DataGridView();
            this.colKInterID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRows = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colVip = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEmp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.binList = new System.Windows.Forms.BindingSource(this.components);
            this.gridPos = new System.Windows.Forms.DataGridView();
            this.mFNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mUnitName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFActualPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFActualAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.binList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPos)).BeginInit();
            this.SuspendLayout();
            cellStyle.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            cellStyle.BackColor = System.Drawing.SystemColors.Window;
            cellStyle.ForeColor = System.Drawing.Color.Black;
            cellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            cellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            // 
            // gridList
            // 
            this.gridList.AllowUserToAddRows = false;
            this.gridList.AllowUserToDeleteRows = false;
            this.gridList.AllowUserToResizeRows = false;
            this.gridList.BackgroundColor = System.Drawing.Color.FromArgb(243, 251, 227);
            this.gridList.ColumnHeadersHeight = 28;
            this.gridList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colKInterID,
            this.colRows,
            this.colAmount,
            this.colVip,
            this.colEmp});
            this.gridList.DataSource = this.binList;
            this.gridList.DefaultCellStyle = cellStyle;
            this.gridList.Location = new System.Drawing.Point(12, 12);
            this.gridList.MultiSelect = false;
            this.gridList.Name = "gridList";
            this.gridList.ReadOnly = true;
            this.gridList.RowHeadersVisible = false;
            this.gridList.RowTemplate.Height = 26;
            this.gridList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridList.Size = new System.Drawing.Size(380, 420);
            this.gridList.TabIndex = 0;
            this.gridList.DoubleClick += new System.EventHandler(this.gridList_DoubleClick);
            this.gridList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridList_KeyDown);
            // 
            // colKInterID
            // 
            this.colKInterID.DataPropertyName = "KInterID";
            this.colKInterID.HeaderText = "挂单号";
            this.colKInterID.Name = "colKInterID";
            this.colKInterID.ReadOnly = true;
            this.colKInterID.Width = 70;
            // 
            // colRows
            // 
            this.colRows.DataPropertyName = "FRows";
            this.colRows.HeaderText = "行数";
            this.colRows.Name = "colRows";
            this.colRows.ReadOnly = true;
            this.colRows.Width = 50;
            // 
            // colAmount
            // 
            this.colAmount.DataPropertyName = "FAmount";
            this.colAmount.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() { Format = "0.00", Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight };
            this.colAmount.HeaderText = "金额";
            this.colAmount.Name = "colAmount";
            this.colAmount.ReadOnly = true;
            this.colAmount.Width = 80;
            // 
            // colVip
            // 
            this.colVip.DataPropertyName = "UserName";
            this.colVip.HeaderText = "会员";
            this.colVip.Name = "colVip";
            this.colVip.ReadOnly = true;
            this.colVip.Width = 90;
            // 
            // colEmp
            // 
            this.colEmp.DataPropertyName = "emmc";
            this.colEmp.HeaderText = "营业员";
            this.colEmp.Name = "colEmp";
            this.colEmp.ReadOnly = true;
            this.colEmp.Width = 80;
            // 
            // binList
            // 
            this.binList.PositionChanged += new System.EventHandler(this.binList_PositionChanged);
            // 
            // gridPos
            // 
            this.gridPos.AllowUserToAddRows = false;
            this.gridPos.AllowUserToDeleteRows = false;
            this.gridPos.AllowUserToResizeRows = false;
            this.gridPos.BackgroundColor = System.Drawing.Color.FromArgb(243, 251, 227);
            this.gridPos.ColumnHeadersHeight = 28;
            this.gridPos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mFNumber,
            this.mFName,
            this.mUnitName,
            this.mFQty,
            this.mFActualPrice,
            this.mFActualAmount});
            this.gridPos.DefaultCellStyle = cellStyle;
            this.gridPos.Location = new System.Drawing.Point(400, 12);
            this.gridPos.MultiSelect = false;
            this.gridPos.Name = "gridPos";
            this.gridPos.ReadOnly = true;
            this.gridPos.RowHeadersVisible = false;
            this.gridPos.RowTemplate.Height = 26;
            this.gridPos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridPos.Size = new System.Drawing.Size(590, 420);
            this.gridPos.TabIndex = 3;
            // 
            // mFNumber
            // 
            this.mFNumber.DataPropertyName = "mFNumber";
            this.mFNumber.HeaderText = "编码";
            this.mFNumber.Name = "mFNumber";
            this.mFNumber.ReadOnly = true;
            this.mFNumber.Width = 100;
            // 
            // mFName
            // 
            this.mFName.DataPropertyName = "mFName";
            this.mFName.HeaderText = "商品名称";
            this.mFName.Name = "mFName";
            this.mFName.ReadOnly = true;
            this.mFName.Width = 180;
            // 
            // mUnitName
            // 
            this.mUnitName.DataPropertyName = "mUnitName";
            this.mUnitName.HeaderText = "单位";
            this.mUnitName.Name = "mUnitName";
            this.mUnitName.ReadOnly = true;
            this.mUnitName.Width = 50;
            // 
            // mFQty
            // 
            this.mFQty.DataPropertyName = "mFQty";
            this.mFQty.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() { Format = "0.###", Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight };
            this.mFQty.HeaderText = "数量";
            this.mFQty.Name = "mFQty";
            this.mFQty.ReadOnly = true;
            this.mFQty.Width = 70;
            // 
            // mFActualPrice
            // 
            this.mFActualPrice.DataPropertyName = "mFActualPrice";
            this.mFActualPrice.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() { Format = "0.00", Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight };
            this.mFActualPrice.HeaderText = "单价";
            this.mFActualPrice.Name = "mFActualPrice";
            this.mFActualPrice.ReadOnly = true;
            this.mFActualPrice.Width = 80;
            // 
            // mFActualAmount
            // 
            this.mFActualAmount.DataPropertyName = "mFActualAmount";
            this.mFActualAmount.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() { Format = "0.00", Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight };
            this.mFActualAmount.HeaderText = "金额";
            this.mFActualAmount.Name = "mFActualAmount";
            this.mFActualAmount.ReadOnly = true;
            this.mFActualAmount.Width = 90;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(820, 442);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(82, 32);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "取单(Enter)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(908, 442);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(82, 32);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消(Esc)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmGetHandBill
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(1002, 486);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gridPos);
            this.Controls.Add(this.gridList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGetHandBill";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "取单";
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.binList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPos)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView gridList;
        private System.Windows.Forms.DataGridViewTextBoxColumn colKInterID;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRows;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAmount;
        private System.Windows.Forms.DataGridViewTextBoxColumn colVip;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEmp;
        private System.Windows.Forms.BindingSource binList;
        public System.Windows.Forms.DataGridView gridPos;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFName;
        private System.Windows.Forms.DataGridViewTextBoxColumn mUnitName;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFQty;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFActualPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFActualAmount;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
