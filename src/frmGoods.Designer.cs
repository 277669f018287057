namespace POS
{
    partial class frmGoods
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
            System.Windows.Forms.DataGridViewCellStyle headerStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle cellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.priceStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlTool = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtKey = new System.Windows.Forms.TextBox();
            this.btnFiler = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtResult = new System.Windows.Forms.TextBox();
            this.gridList = new System.Windows.Forms.DataGridView();
            this.colFNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colGgxh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLsj = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colVipdj = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.binDetail = new System.Windows.Forms.BindingSource(this.components);
            this.pnlTool.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.binDetail)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTool
            // 
            this.pnlTool.Controls.Add(this.label1);
            this.pnlTool.Controls.Add(this.txtKey);
            this.pnlTool.Controls.Add(this.btnFiler);
            this.pnlTool.Controls.Add(this.btnOK);
            this.pnlTool.Controls.Add(this.btnCancel);
            this.pnlTool.Controls.Add(this.txtResult);
            this.pnlTool.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTool.Location = new System.Drawing.Point(0, 0);
            this.pnlTool.Name = "pnlTool";
            this.pnlTool.Size = new System.Drawing.Size(900, 48);
            this.pnlTool.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "输入(F3):";
            // 
            // txtKey
            // 
            this.txtKey.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtKey.Location = new System.Drawing.Point(72, 11);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new System.Drawing.Size(200, 26);
            this.txtKey.TabIndex = 0;
            this.txtKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtKey_KeyDown);
            // 
            // btnFiler
            // 
            this.btnFiler.Location = new System.Drawing.Point(280, 8);
            this.btnFiler.Name = "btnFiler";
            this.btnFiler.Size = new System.Drawing.Size(82, 32);
            this.btnFiler.TabIndex = 1;
            this.btnFiler.Text = "查询(F4)";
            this.btnFiler.UseVisualStyleBackColor = true;
            this.btnFiler.Click += new System.EventHandler(this.btnFiler_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(368, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(82, 32);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "选择(F5)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(456, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(82, 32);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "关闭(Esc)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtResult
            // 
            this.txtResult.Location = new System.Drawing.Point(560, 14);
            this.txtResult.Name = "txtResult";
            this.txtResult.Size = new System.Drawing.Size(100, 21);
            this.txtResult.TabIndex = 4;
            this.txtResult.Visible = false;
            // 
            // gridList
            // 
            this.gridList.AllowUserToAddRows = false;
            this.gridList.AllowUserToDeleteRows = false;
            this.gridList.AllowUserToResizeRows = false;
            this.gridList.BackgroundColor = System.Drawing.Color.FromArgb(243, 251, 227);
            headerStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = System.Drawing.Color.FromArgb(201, 240, 175);
            headerStyle.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            headerStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            this.gridList.ColumnHeadersDefaultCellStyle = headerStyle;
            this.gridList.ColumnHeadersHeight = 30;
            this.gridList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFNumber,
            this.colFCode,
            this.colFName,
            this.colGgxh,
            this.colUnit,
            this.colLsj,
            this.colVipdj});
            this.gridList.DataSource = this.binDetail;
            cellStyle.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            cellStyle.BackColor = System.Drawing.SystemColors.Window;
            cellStyle.ForeColor = System.Drawing.Color.Black;
            cellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            cellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridList.DefaultCellStyle = cellStyle;
            this.gridList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridList.EnableHeadersVisualStyles = false;
            this.gridList.Location = new System.Drawing.Point(0, 48);
            this.gridList.MultiSelect = false;
            this.gridList.Name = "gridList";
            this.gridList.ReadOnly = true;
            this.gridList.RowHeadersVisible = false;
            this.gridList.RowTemplate.Height = 26;
            this.gridList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridList.Size = new System.Drawing.Size(900, 502);
            this.gridList.TabIndex = 1;
            this.gridList.DoubleClick += new System.EventHandler(this.gridList_DoubleClick);
            this.gridList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridList_KeyDown);
            // 
            // priceStyle
            // 
            this.priceStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.priceStyle.Format = "0.00";
            // 
            // colFNumber
            // 
            this.colFNumber.DataPropertyName = "FNumber";
            this.colFNumber.HeaderText = "编码";
            this.colFNumber.Name = "colFNumber";
            this.colFNumber.ReadOnly = true;
            this.colFNumber.Width = 110;
            // 
            // colFCode
            // 
            this.colFCode.DataPropertyName = "prtm";
            this.colFCode.HeaderText = "条码";
            this.colFCode.Name = "colFCode";
            this.colFCode.ReadOnly = true;
            this.colFCode.Width = 150;
            // 
            // colFName
            // 
            this.colFName.DataPropertyName = "prmc";
            this.colFName.HeaderText = "商品名称";
            this.colFName.Name = "colFName";
            this.colFName.ReadOnly = true;
            this.colFName.Width = 220;
            // 
            // colGgxh
            // 
            this.colGgxh.DataPropertyName = "ggxh";
            this.colGgxh.HeaderText = "规格型号";
            this.colGgxh.Name = "colGgxh";
            this.colGgxh.ReadOnly = true;
            this.colGgxh.Width = 100;
            // 
            // colUnit
            // 
            this.colUnit.DataPropertyName = "UnitName";
            this.colUnit.HeaderText = "单位";
            this.colUnit.Name = "colUnit";
            this.colUnit.ReadOnly = true;
            this.colUnit.Width = 50;
            // 
            // colLsj
            // 
            this.colLsj.DataPropertyName = "lsj";
            this.colLsj.DefaultCellStyle = priceStyle;
            this.colLsj.HeaderText = "零售价";
            this.colLsj.Name = "colLsj";
            this.colLsj.ReadOnly = true;
            this.colLsj.Width = 80;
            // 
            // colVipdj
            // 
            this.colVipdj.DataPropertyName = "vipdj";
            this.colVipdj.DefaultCellStyle = priceStyle;
            this.colVipdj.HeaderText = "会员价";
            this.colVipdj.Name = "colVipdj";
            this.colVipdj.ReadOnly = true;
            this.colVipdj.Width = 80;
            // 
            // binDetail
            // 
            this.binDetail.PositionChanged += new System.EventHandler(this.binDetail_PositionChanged);
            // 
            // frmGoods
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(900, 550);
            this.Controls.Add(this.gridList);
            this.Controls.Add(this.pnlTool);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "frmGoods";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "商品查询";
            this.Load += new System.EventHandler(this.frmGoods_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmGoods_KeyDown);
            this.pnlTool.ResumeLayout(false);
            this.pnlTool.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.binDetail)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlTool;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox txtKey;
        private System.Windows.Forms.Button btnFiler;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        public System.Windows.Forms.TextBox txtResult;
        protected System.Windows.Forms.DataGridView gridList;
        protected System.Windows.Forms.DataGridViewCellStyle priceStyle;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGgxh;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUnit;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLsj;
        private System.Windows.Forms.DataGridViewTextBoxColumn colVipdj;
        protected System.Windows.Forms.BindingSource binDetail;
    }
}
