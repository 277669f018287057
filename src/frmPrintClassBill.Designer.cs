namespace POS
{
    partial class frmPrintClassBill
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrintClassBill));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.ksKeyBoard1 = new ControlLib.KsKeyBoard();
            this.txtSendKey = new System.Windows.Forms.TextBox();
            this.lblCaption = new System.Windows.Forms.Label();
            this.gridList = new System.Windows.Forms.DataGridView();
            this.ClassBillNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BeginTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hamc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.binList = new System.Windows.Forms.BindingSource(this.components);
            this.chkPrin = new System.Windows.Forms.CheckBox();
            this.binClass = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.binList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.binClass)).BeginInit();
            this.SuspendLayout();
            // 
            // ksKeyBoard1
            // 
            this.ksKeyBoard1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(249)))), ((int)(((byte)(233)))));
            this.ksKeyBoard1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ksKeyBoard1.BackgroundImage")));
            this.ksKeyBoard1.InputControl = null;
            this.ksKeyBoard1.Location = new System.Drawing.Point(418, 71);
            this.ksKeyBoard1.Name = "ksKeyBoard1";
            this.ksKeyBoard1.Size = new System.Drawing.Size(413, 309);
            this.ksKeyBoard1.TabIndex = 1;
            // 
            // txtSendKey
            // 
            this.txtSendKey.Font = new System.Drawing.Font("宋体", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtSendKey.Location = new System.Drawing.Point(423, 34);
            this.txtSendKey.Name = "txtSendKey";
            this.txtSendKey.Size = new System.Drawing.Size(392, 38);
            this.txtSendKey.TabIndex = 0;
            // 
            // lblCaption
            // 
            this.lblCaption.AutoSize = true;
            this.lblCaption.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCaption.Location = new System.Drawing.Point(420, 6);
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
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(240)))), ((int)(((byte)(175)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridList.ColumnHeadersHeight = 30;
            this.gridList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ClassBillNo,
            this.BeginTime,
            this.hamc});
            this.gridList.DataSource = this.binClass;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridList.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridList.Dock = System.Windows.Forms.DockStyle.Left;
            this.gridList.Location = new System.Drawing.Point(0, 0);
            this.gridList.MultiSelect = false;
            this.gridList.Name = "gridList";
            this.gridList.ReadOnly = true;
            this.gridList.RowHeadersVisible = false;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gridList.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.gridList.RowTemplate.Height = 23;
            this.gridList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridList.Size = new System.Drawing.Size(412, 378);
            this.gridList.TabIndex = 19;
            this.gridList.SelectionChanged += new System.EventHandler(this.gridList_SelectionChanged);
            // 
            // ClassBillNo
            // 
            this.ClassBillNo.DataPropertyName = "ClassBillNo";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ClassBillNo.DefaultCellStyle = dataGridViewCellStyle4;
            this.ClassBillNo.HeaderText = "单据编号";
            this.ClassBillNo.Name = "ClassBillNo";
            this.ClassBillNo.ReadOnly = true;
            this.ClassBillNo.Width = 130;
            // 
            // BeginTime
            // 
            this.BeginTime.DataPropertyName = "BeginTime";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.Format = "G";
            dataGridViewCellStyle5.NullValue = null;
            this.BeginTime.DefaultCellStyle = dataGridViewCellStyle5;
            this.BeginTime.HeaderText = "时间";
            this.BeginTime.Name = "BeginTime";
            this.BeginTime.ReadOnly = true;
            this.BeginTime.Width = 170;
            // 
            // hamc
            // 
            this.hamc.DataPropertyName = "hamc";
            this.hamc.HeaderText = "收银员";
            this.hamc.Name = "hamc";
            this.hamc.ReadOnly = true;
            this.hamc.Width = 80;
            // 
            // chkPrin
            // 
            this.chkPrin.AutoSize = true;
            this.chkPrin.Location = new System.Drawing.Point(730, 9);
            this.chkPrin.Name = "chkPrin";
            this.chkPrin.Size = new System.Drawing.Size(84, 16);
            this.chkPrin.TabIndex = 24;
            this.chkPrin.Text = "打印前预览";
            this.chkPrin.UseVisualStyleBackColor = true;
            // 
            // frmPrintClassBill
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(250)))), ((int)(((byte)(230)))));
            this.ClientSize = new System.Drawing.Size(827, 378);
            this.Controls.Add(this.chkPrin);
            this.Controls.Add(this.gridList);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.txtSendKey);
            this.Controls.Add(this.ksKeyBoard1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPrintClassBill";
            this.ShowInTaskbar = false;
            this.Text = "补打交班单";
            this.Load += new System.EventHandler(this.frmPrintBill_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmPrintBill_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.binList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.binClass)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private ControlLib.KsKeyBoard ksKeyBoard1;
        public System.Windows.Forms.TextBox txtSendKey;
        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.DataGridView gridList;
        private System.Windows.Forms.BindingSource binList;
        private System.Windows.Forms.CheckBox chkPrin;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClassBillNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn BeginTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn hamc;
        private System.Windows.Forms.BindingSource binClass;
    }
}
