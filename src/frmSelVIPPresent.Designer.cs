namespace POS
{
    partial class frmSelVIPPresent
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
            System.Windows.Forms.DataGridViewCellStyle gridListHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle gridListCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle lsjStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle FQtyStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle FIntegralStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblCardNo = new System.Windows.Forms.Label();
            this.txtCardNo = new System.Windows.Forms.TextBox();
            this.iVipID = new System.Windows.Forms.TextBox();
            this.lblVipName = new System.Windows.Forms.Label();
            this.txtVipName = new System.Windows.Forms.TextBox();
            this.lblSpareFs = new System.Windows.Forms.Label();
            this.txtSpareFs = new System.Windows.Forms.TextBox();
            this.lblRule = new System.Windows.Forms.Label();
            this.lblKey = new System.Windows.Forms.Label();
            this.txtKey = new System.Windows.Forms.TextBox();
            this.lblQty = new System.Windows.Forms.Label();
            this.txtQty = new System.Windows.Forms.TextBox();
            this.btnDel = new System.Windows.Forms.Button();
            this.gridList = new System.Windows.Forms.DataGridView();
            this.FNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.prmc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ggxh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lsj = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FIntegral = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.binList = new System.Windows.Forms.BindingSource(this.components);
            this.lblNeed = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.binList)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCardNo
            // 
            this.lblCardNo.AutoSize = true;
            this.lblCardNo.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCardNo.Location = new System.Drawing.Point(12, 18);
            this.lblCardNo.Name = "lblCardNo";
            this.lblCardNo.Text = "卡号：";
            // 
            // txtCardNo
            // 
            this.txtCardNo.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtCardNo.Location = new System.Drawing.Point(70, 13);
            this.txtCardNo.Name = "txtCardNo";
            this.txtCardNo.ReadOnly = true;
            this.txtCardNo.Size = new System.Drawing.Size(170, 26);
            this.txtCardNo.TabIndex = 0;
            // 
            // iVipID
            // 
            this.iVipID.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.iVipID.Location = new System.Drawing.Point(70, 13);
            this.iVipID.Name = "iVipID";
            this.iVipID.ReadOnly = true;
            this.iVipID.Size = new System.Drawing.Size(40, 26);
            this.iVipID.TabIndex = 1;
            this.iVipID.Visible = false;
            // 
            // lblVipName
            // 
            this.lblVipName.AutoSize = true;
            this.lblVipName.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblVipName.Location = new System.Drawing.Point(260, 18);
            this.lblVipName.Name = "lblVipName";
            this.lblVipName.Text = "姓名：";
            // 
            // txtVipName
            // 
            this.txtVipName.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtVipName.Location = new System.Drawing.Point(318, 13);
            this.txtVipName.Name = "txtVipName";
            this.txtVipName.ReadOnly = true;
            this.txtVipName.Size = new System.Drawing.Size(150, 26);
            this.txtVipName.TabIndex = 2;
            // 
            // lblSpareFs
            // 
            this.lblSpareFs.AutoSize = true;
            this.lblSpareFs.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblSpareFs.Location = new System.Drawing.Point(488, 18);
            this.lblSpareFs.Name = "lblSpareFs";
            this.lblSpareFs.Text = "积分：";
            // 
            // txtSpareFs
            // 
            this.txtSpareFs.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtSpareFs.Location = new System.Drawing.Point(546, 13);
            this.txtSpareFs.Name = "txtSpareFs";
            this.txtSpareFs.ReadOnly = true;
            this.txtSpareFs.Size = new System.Drawing.Size(202, 26);
            this.txtSpareFs.TabIndex = 3;
            this.txtSpareFs.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblRule
            // 
            this.lblRule.AutoSize = true;
            this.lblRule.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblRule.Location = new System.Drawing.Point(12, 52);
            this.lblRule.Name = "lblRule";
            this.lblRule.Text = "兑换规则：";
            // 
            // lblKey
            // 
            this.lblKey.AutoSize = true;
            this.lblKey.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblKey.Location = new System.Drawing.Point(12, 88);
            this.lblKey.Name = "lblKey";
            this.lblKey.Text = "赠品编码/条码：";
            // 
            // txtKey
            // 
            this.txtKey.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtKey.Location = new System.Drawing.Point(150, 81);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new System.Drawing.Size(240, 31);
            this.txtKey.TabIndex = 4;
            this.txtKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtKey_KeyDown);
            // 
            // lblQty
            // 
            this.lblQty.AutoSize = true;
            this.lblQty.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblQty.Location = new System.Drawing.Point(410, 88);
            this.lblQty.Name = "lblQty";
            this.lblQty.Text = "数量：";
            // 
            // txtQty
            // 
            this.txtQty.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtQty.Location = new System.Drawing.Point(468, 81);
            this.txtQty.Name = "txtQty";
            this.txtQty.Size = new System.Drawing.Size(80, 31);
            this.txtQty.TabIndex = 5;
            this.txtQty.Text = "1";
            this.txtQty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnDel
            // 
            this.btnDel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDel.Location = new System.Drawing.Point(648, 80);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(100, 33);
            this.btnDel.TabIndex = 6;
            this.btnDel.Text = "删除(Del)";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // gridList
            // 
            this.gridList.AllowUserToAddRows = false;
            this.gridList.AllowUserToDeleteRows = false;
            this.gridList.AllowUserToResizeRows = false;
            this.gridList.AutoGenerateColumns = false;
            this.gridList.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(251)))), ((int)(((byte)(227)))));
            gridListHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            gridListHeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(240)))), ((int)(((byte)(175)))));
            gridListHeaderStyle.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            gridListHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            this.gridList.ColumnHeadersDefaultCellStyle = gridListHeaderStyle;
            this.gridList.ColumnHeadersHeight = 30;
            this.gridList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FNumber,
            this.prmc,
            this.ggxh,
            this.lsj,
            this.FQty,
            this.FIntegral});
            this.gridList.DataSource = this.binList;
            gridListCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            gridListCellStyle.BackColor = System.Drawing.SystemColors.Window;
            gridListCellStyle.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            gridListCellStyle.ForeColor = System.Drawing.Color.Black;
            gridListCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            gridListCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridList.DefaultCellStyle = gridListCellStyle;
            this.gridList.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gridList.Location = new System.Drawing.Point(12, 122);
            this.gridList.MultiSelect = false;
            this.gridList.Name = "gridList";
            this.gridList.ReadOnly = true;
            this.gridList.RowHeadersVisible = false;
            this.gridList.RowTemplate.Height = 26;
            this.gridList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridList.Size = new System.Drawing.Size(736, 300);
            this.gridList.TabIndex = 7;
            // 
            // FNumber
            // 
            this.FNumber.DataPropertyName = "FNumber";
            this.FNumber.HeaderText = "编码";
            this.FNumber.Name = "FNumber";
            this.FNumber.ReadOnly = true;
            this.FNumber.Width = 110;
            // 
            // prmc
            // 
            this.prmc.DataPropertyName = "prmc";
            this.prmc.HeaderText = "赠品名称";
            this.prmc.Name = "prmc";
            this.prmc.ReadOnly = true;
            this.prmc.Width = 220;
            // 
            // ggxh
            // 
            this.ggxh.DataPropertyName = "ggxh";
            this.ggxh.HeaderText = "规格";
            this.ggxh.Name = "ggxh";
            this.ggxh.ReadOnly = true;
            this.ggxh.Width = 90;
            // 
            // lsj
            // 
            this.lsj.DataPropertyName = "lsj";
            lsjStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            lsjStyle.Format = "N2";
            this.lsj.DefaultCellStyle = lsjStyle;
            this.lsj.HeaderText = "单价";
            this.lsj.Name = "lsj";
            this.lsj.ReadOnly = true;
            this.lsj.Width = 90;
            // 
            // FQty
            // 
            this.FQty.DataPropertyName = "FQty";
            FQtyStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            FQtyStyle.Format = "0.##";
            this.FQty.DefaultCellStyle = FQtyStyle;
            this.FQty.HeaderText = "数量";
            this.FQty.Name = "FQty";
            this.FQty.ReadOnly = true;
            this.FQty.Width = 90;
            // 
            // FIntegral
            // 
            this.FIntegral.DataPropertyName = "FIntegral";
            FIntegralStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            FIntegralStyle.Format = "N2";
            this.FIntegral.DefaultCellStyle = FIntegralStyle;
            this.FIntegral.HeaderText = "所需积分";
            this.FIntegral.Name = "FIntegral";
            this.FIntegral.ReadOnly = true;
            this.FIntegral.Width = 110;
            // 
            // binList
            // 
            // 
            // lblNeed
            // 
            this.lblNeed.AutoSize = true;
            this.lblNeed.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblNeed.Location = new System.Drawing.Point(12, 442);
            this.lblNeed.Name = "lblNeed";
            this.lblNeed.Text = "所需积分：";
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOK.Location = new System.Drawing.Point(536, 432);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 36);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "兑换";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.Location = new System.Drawing.Point(648, 432);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 36);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "取消(Esc)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmSelVIPPresent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(760, 480);
            this.Controls.Add(this.lblCardNo);
            this.Controls.Add(this.txtCardNo);
            this.Controls.Add(this.iVipID);
            this.Controls.Add(this.lblVipName);
            this.Controls.Add(this.txtVipName);
            this.Controls.Add(this.lblSpareFs);
            this.Controls.Add(this.txtSpareFs);
            this.Controls.Add(this.lblRule);
            this.Controls.Add(this.lblKey);
            this.Controls.Add(this.txtKey);
            this.Controls.Add(this.lblQty);
            this.Controls.Add(this.txtQty);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.gridList);
            this.Controls.Add(this.lblNeed);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelVIPPresent";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "会员积分兑换赠品";
            this.Load += new System.EventHandler(this.frmSelVIPPresent_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.binList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblCardNo;
        public System.Windows.Forms.TextBox txtCardNo;
        public System.Windows.Forms.TextBox iVipID;
        private System.Windows.Forms.Label lblVipName;
        public System.Windows.Forms.TextBox txtVipName;
        private System.Windows.Forms.Label lblSpareFs;
        public System.Windows.Forms.TextBox txtSpareFs;
        private System.Windows.Forms.Label lblRule;
        private System.Windows.Forms.Label lblKey;
        private System.Windows.Forms.TextBox txtKey;
        private System.Windows.Forms.Label lblQty;
        private System.Windows.Forms.TextBox txtQty;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.DataGridView gridList;
        private System.Windows.Forms.DataGridViewTextBoxColumn FNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn prmc;
        private System.Windows.Forms.DataGridViewTextBoxColumn ggxh;
        private System.Windows.Forms.DataGridViewTextBoxColumn lsj;
        private System.Windows.Forms.DataGridViewTextBoxColumn FQty;
        private System.Windows.Forms.DataGridViewTextBoxColumn FIntegral;
        internal System.Windows.Forms.BindingSource binList;
        private System.Windows.Forms.Label lblNeed;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
