namespace POS
{
    partial class frmHelp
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
            this.lvwHelp = new System.Windows.Forms.ListView();
            this.colKey = new System.Windows.Forms.ColumnHeader();
            this.colFunc = new System.Windows.Forms.ColumnHeader();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvwHelp
            // 
            this.lvwHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwHelp.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colKey, this.colFunc });
            this.lvwHelp.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lvwHelp.FullRowSelect = true;
            this.lvwHelp.GridLines = true;
            this.lvwHelp.Location = new System.Drawing.Point(12, 12);
            this.lvwHelp.Name = "lvwHelp";
            this.lvwHelp.Size = new System.Drawing.Size(520, 520);
            this.lvwHelp.TabIndex = 1;
            this.lvwHelp.UseCompatibleStateImageBehavior = false;
            this.lvwHelp.View = System.Windows.Forms.View.Details;
            // 
            // colKey
            // 
            this.colKey.Text = "按键";
            this.colKey.Width = 110;
            // 
            // colFunc
            // 
            this.colFunc.Text = "功能";
            this.colFunc.Width = 390;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(450, 540);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(82, 32);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "关闭(Esc)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmHelp
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(544, 584);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lvwHelp);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmHelp";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "快捷键帮助";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView lvwHelp;
        private System.Windows.Forms.ColumnHeader colKey;
        private System.Windows.Forms.ColumnHeader colFunc;
        private System.Windows.Forms.Button btnOK;
    }
}
