namespace POS
{
    partial class frmClassBegin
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
            this.lblUserCaption = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblDateCaption = new System.Windows.Forms.Label();
            this.lblDate = new System.Windows.Forms.Label();
            this.lblClass = new System.Windows.Forms.Label();
            this.cboClass = new System.Windows.Forms.ComboBox();
            this.lblBoxAmount = new System.Windows.Forms.Label();
            this.nudBoxAmount = new System.Windows.Forms.NumericUpDown();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblUserCaption
            // 
            this.lblUserCaption.AutoSize = true;
            this.lblUserCaption.Location = new System.Drawing.Point(24, 24);
            this.lblUserCaption.Name = "lblUserCaption";
            this.lblUserCaption.Text = "收 银 员";
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new System.Drawing.Point(130, 24);
            this.lblUser.Name = "lblUser";
            this.lblUser.Text = "";
            // 
            // lblDateCaption
            // 
            this.lblDateCaption.AutoSize = true;
            this.lblDateCaption.Location = new System.Drawing.Point(24, 58);
            this.lblDateCaption.Name = "lblDateCaption";
            this.lblDateCaption.Text = "当班时间";
            // 
            // lblDate
            // 
            this.lblDate.AutoSize = true;
            this.lblDate.Location = new System.Drawing.Point(130, 58);
            this.lblDate.Name = "lblDate";
            this.lblDate.Text = "";
            // 
            // lblClass
            // 
            this.lblClass.AutoSize = true;
            this.lblClass.Location = new System.Drawing.Point(24, 92);
            this.lblClass.Name = "lblClass";
            this.lblClass.Text = "班    次";
            // 
            // cboClass
            // 
            this.cboClass.Location = new System.Drawing.Point(130, 88);
            this.cboClass.Name = "cboClass";
            this.cboClass.Size = new System.Drawing.Size(210, 23);
            this.cboClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblBoxAmount
            // 
            this.lblBoxAmount.AutoSize = true;
            this.lblBoxAmount.Location = new System.Drawing.Point(24, 126);
            this.lblBoxAmount.Name = "lblBoxAmount";
            this.lblBoxAmount.Text = "钱箱金额";
            // 
            // nudBoxAmount
            // 
            this.nudBoxAmount.Location = new System.Drawing.Point(130, 122);
            this.nudBoxAmount.Name = "nudBoxAmount";
            this.nudBoxAmount.Size = new System.Drawing.Size(210, 23);
            this.nudBoxAmount.DecimalPlaces = 2;
            this.nudBoxAmount.Maximum = 1000000;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(130, 172);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 32);
            this.btnOK.Text = "当班";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(240, 172);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 32);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmClassBegin
            // 
            this.Controls.Add(this.lblUserCaption);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.lblDateCaption);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.lblClass);
            this.Controls.Add(this.cboClass);
            this.Controls.Add(this.lblBoxAmount);
            this.Controls.Add(this.nudBoxAmount);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(380, 230);
            this.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmClassBegin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "当班";
            this.Load += new System.EventHandler(this.frmClassBegin_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblUserCaption;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.Label lblDateCaption;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.Label lblClass;
        private System.Windows.Forms.ComboBox cboClass;
        private System.Windows.Forms.Label lblBoxAmount;
        private System.Windows.Forms.NumericUpDown nudBoxAmount;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
