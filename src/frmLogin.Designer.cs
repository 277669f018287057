namespace POS
{
    partial class frmLogin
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
            this.pnlLogin = new System.Windows.Forms.Panel();
            this.cms_Set = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsm_NetState = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_NetLogin = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsm_Register = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_RmoSet = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_SetWebServiceFlag = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsm_SysUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.chb_WebServiceFlag = new System.Windows.Forms.CheckBox();
            this.rtb_SQL = new System.Windows.Forms.RichTextBox();
            this.lbl_ShowReg = new System.Windows.Forms.Label();
            this.lbl_Register = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.lb3 = new System.Windows.Forms.Label();
            this.lbClear = new System.Windows.Forms.Label();
            this.lb6 = new System.Windows.Forms.Label();
            this.lbBack = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.lb0 = new System.Windows.Forms.Label();
            this.lb9 = new System.Windows.Forms.Label();
            this.lb5 = new System.Windows.Forms.Label();
            this.lb4 = new System.Windows.Forms.Label();
            this.lb7 = new System.Windows.Forms.Label();
            this.lbOK = new System.Windows.Forms.Label();
            this.lb1 = new System.Windows.Forms.Label();
            this.lbCancel = new System.Windows.Forms.Label();
            this.lb8 = new System.Windows.Forms.Label();
            this.lb2 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.pnlLogin.SuspendLayout();
            this.cms_Set.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlLogin
            // 
            this.pnlLogin.BackgroundImage = global::POS.Properties.Resources.Login;
            this.pnlLogin.ContextMenuStrip = this.cms_Set;
            this.pnlLogin.Controls.Add(this.chb_WebServiceFlag);
            this.pnlLogin.Controls.Add(this.rtb_SQL);
            this.pnlLogin.Controls.Add(this.lbl_ShowReg);
            this.pnlLogin.Controls.Add(this.lbl_Register);
            this.pnlLogin.Controls.Add(this.textBox1);
            this.pnlLogin.Controls.Add(this.lb3);
            this.pnlLogin.Controls.Add(this.lbClear);
            this.pnlLogin.Controls.Add(this.lb6);
            this.pnlLogin.Controls.Add(this.lbBack);
            this.pnlLogin.Controls.Add(this.textBox2);
            this.pnlLogin.Controls.Add(this.lb0);
            this.pnlLogin.Controls.Add(this.lb9);
            this.pnlLogin.Controls.Add(this.lb5);
            this.pnlLogin.Controls.Add(this.lb4);
            this.pnlLogin.Controls.Add(this.lb7);
            this.pnlLogin.Controls.Add(this.lbOK);
            this.pnlLogin.Controls.Add(this.lb1);
            this.pnlLogin.Controls.Add(this.lbCancel);
            this.pnlLogin.Controls.Add(this.lb8);
            this.pnlLogin.Controls.Add(this.lb2);
            this.pnlLogin.Location = new System.Drawing.Point(12, 12);
            this.pnlLogin.Name = "pnlLogin";
            this.pnlLogin.Size = new System.Drawing.Size(748, 462);
            this.pnlLogin.TabIndex = 16;
            // 
            // cms_Set
            // 
            this.cms_Set.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.cms_Set.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsm_NetState,
            this.tsm_NetLogin,
            this.toolStripMenuItem1,
            this.tsm_Register,
            this.tsm_RmoSet,
            this.tsm_SetWebServiceFlag,
            this.toolStripMenuItem2,
            this.tsm_SysUpdate});
            this.cms_Set.Name = "contextMenuStrip1";
            this.cms_Set.Size = new System.Drawing.Size(184, 160);
            this.cms_Set.Text = "-";
            // 
            // tsm_NetState
            // 
            this.tsm_NetState.Name = "tsm_NetState";
            this.tsm_NetState.Size = new System.Drawing.Size(183, 24);
            this.tsm_NetState.Text = "F8-断网登录";
            this.tsm_NetState.Click += new System.EventHandler(this.tsm_NetState_Click);
            // 
            // tsm_NetLogin
            // 
            this.tsm_NetLogin.Name = "tsm_NetLogin";
            this.tsm_NetLogin.Size = new System.Drawing.Size(183, 24);
            this.tsm_NetLogin.Text = "远程登陆";
            this.tsm_NetLogin.Click += new System.EventHandler(this.tsm_NetLogin_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(180, 6);
            // 
            // tsm_Register
            // 
            this.tsm_Register.Name = "tsm_Register";
            this.tsm_Register.Size = new System.Drawing.Size(183, 24);
            this.tsm_Register.Text = "立即注册";
            this.tsm_Register.Click += new System.EventHandler(this.tsm_Register_Click);
            // 
            // tsm_RmoSet
            // 
            this.tsm_RmoSet.Name = "tsm_RmoSet";
            this.tsm_RmoSet.Size = new System.Drawing.Size(183, 24);
            this.tsm_RmoSet.Text = "连接远程服务器";
            this.tsm_RmoSet.Click += new System.EventHandler(this.tsm_RmoSet_Click);
            // 
            // tsm_SetWebServiceFlag
            // 
            this.tsm_SetWebServiceFlag.Name = "tsm_SetWebServiceFlag";
            this.tsm_SetWebServiceFlag.Size = new System.Drawing.Size(183, 24);
            this.tsm_SetWebServiceFlag.Text = "默认为断网登录";
            this.tsm_SetWebServiceFlag.Click += new System.EventHandler(this.tsm_SetWebServiceFlag_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(180, 6);
            // 
            // tsm_SysUpdate
            // 
            this.tsm_SysUpdate.Name = "tsm_SysUpdate";
            this.tsm_SysUpdate.Size = new System.Drawing.Size(183, 24);
            this.tsm_SysUpdate.Text = "系统升级";
            this.tsm_SysUpdate.Click += new System.EventHandler(this.tsm_SysUpdate_Click);
            // 
            // chb_WebServiceFlag
            // 
            this.chb_WebServiceFlag.AutoSize = true;
            this.chb_WebServiceFlag.BackColor = System.Drawing.Color.Transparent;
            this.chb_WebServiceFlag.ForeColor = System.Drawing.Color.Gray;
            this.chb_WebServiceFlag.Location = new System.Drawing.Point(34, 434);
            this.chb_WebServiceFlag.Name = "chb_WebServiceFlag";
            this.chb_WebServiceFlag.Size = new System.Drawing.Size(96, 16);
            this.chb_WebServiceFlag.TabIndex = 19;
            this.chb_WebServiceFlag.Text = "断网登录(F8)";
            this.chb_WebServiceFlag.UseVisualStyleBackColor = false;
            // 
            // rtb_SQL
            // 
            this.rtb_SQL.Location = new System.Drawing.Point(211, 32);
            this.rtb_SQL.Name = "rtb_SQL";
            this.rtb_SQL.Size = new System.Drawing.Size(90, 52);
            this.rtb_SQL.TabIndex = 18;
            this.rtb_SQL.Text = "";
            this.rtb_SQL.Visible = false;
            // 
            // lbl_ShowReg
            // 
            this.lbl_ShowReg.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ShowReg.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl_ShowReg.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_ShowReg.ForeColor = System.Drawing.Color.Red;
            this.lbl_ShowReg.Location = new System.Drawing.Point(3, 426);
            this.lbl_ShowReg.Name = "lbl_ShowReg";
            this.lbl_ShowReg.Size = new System.Drawing.Size(76, 32);
            this.lbl_ShowReg.TabIndex = 17;
            this.lbl_ShowReg.Click += new System.EventHandler(this.lbl_ShowReg_Click);
            // 
            // lbl_Register
            // 
            this.lbl_Register.AutoSize = true;
            this.lbl_Register.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Register.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl_Register.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_Register.ForeColor = System.Drawing.Color.Red;
            this.lbl_Register.Location = new System.Drawing.Point(612, 431);
            this.lbl_Register.Name = "lbl_Register";
            this.lbl_Register.Size = new System.Drawing.Size(76, 16);
            this.lbl_Register.TabIndex = 16;
            this.lbl_Register.Text = "立即注册";
            this.lbl_Register.Visible = false;
            this.lbl_Register.Click += new System.EventHandler(this.lbl_Register_Click);
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Font = new System.Drawing.Font("宋体", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox1.Location = new System.Drawing.Point(156, 126);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(208, 31);
            this.textBox1.TabIndex = 2;
            this.textBox1.Text = "demo";
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // lb3
            // 
            this.lb3.BackColor = System.Drawing.Color.Transparent;
            this.lb3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb3.Location = new System.Drawing.Point(607, 235);
            this.lb3.Name = "lb3";
            this.lb3.Size = new System.Drawing.Size(81, 54);
            this.lb3.TabIndex = 8;
            this.lb3.Click += new System.EventHandler(this.LabelClicked);
            // 
            // lbClear
            // 
            this.lbClear.BackColor = System.Drawing.Color.Transparent;
            this.lbClear.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbClear.Location = new System.Drawing.Point(607, 306);
            this.lbClear.Name = "lbClear";
            this.lbClear.Size = new System.Drawing.Size(81, 55);
            this.lbClear.TabIndex = 15;
            this.lbClear.Click += new System.EventHandler(this.lbClear_Click);
            // 
            // lb6
            // 
            this.lb6.BackColor = System.Drawing.Color.Transparent;
            this.lb6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb6.Location = new System.Drawing.Point(607, 165);
            this.lb6.Name = "lb6";
            this.lb6.Size = new System.Drawing.Size(81, 55);
            this.lb6.TabIndex = 11;
            this.lb6.Click += new System.EventHandler(this.LabelClicked);
            // 
            // lbBack
            // 
            this.lbBack.BackColor = System.Drawing.Color.Transparent;
            this.lbBack.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbBack.Location = new System.Drawing.Point(405, 308);
            this.lbBack.Name = "lbBack";
            this.lbBack.Size = new System.Drawing.Size(86, 55);
            this.lbBack.TabIndex = 4;
            this.lbBack.Click += new System.EventHandler(this.lbBack_Click);
            // 
            // textBox2
            // 
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.Font = new System.Drawing.Font("宋体", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox2.Location = new System.Drawing.Point(156, 185);
            this.textBox2.Name = "textBox2";
            this.textBox2.PasswordChar = '*';
            this.textBox2.Size = new System.Drawing.Size(210, 31);
            this.textBox2.TabIndex = 3;
            this.textBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox2_KeyDown);
            this.textBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox2_KeyPress);
            // 
            // lb0
            // 
            this.lb0.BackColor = System.Drawing.Color.Transparent;
            this.lb0.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb0.Location = new System.Drawing.Point(508, 308);
            this.lb0.Name = "lb0";
            this.lb0.Size = new System.Drawing.Size(81, 55);
            this.lb0.TabIndex = 5;
            this.lb0.Click += new System.EventHandler(this.LabelClicked);
            // 
            // lb9
            // 
            this.lb9.BackColor = System.Drawing.Color.Transparent;
            this.lb9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb9.Location = new System.Drawing.Point(607, 91);
            this.lb9.Name = "lb9";
            this.lb9.Size = new System.Drawing.Size(81, 55);
            this.lb9.TabIndex = 14;
            this.lb9.Click += new System.EventHandler(this.LabelClicked);
            // 
            // lb5
            // 
            this.lb5.BackColor = System.Drawing.Color.Transparent;
            this.lb5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb5.Location = new System.Drawing.Point(508, 165);
            this.lb5.Name = "lb5";
            this.lb5.Size = new System.Drawing.Size(81, 55);
            this.lb5.TabIndex = 10;
            this.lb5.Click += new System.EventHandler(this.LabelClicked);
            // 
            // lb4
            // 
            this.lb4.BackColor = System.Drawing.Color.Transparent;
            this.lb4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb4.Location = new System.Drawing.Point(410, 165);
            this.lb4.Name = "lb4";
            this.lb4.Size = new System.Drawing.Size(81, 55);
            this.lb4.TabIndex = 9;
            this.lb4.Click += new System.EventHandler(this.LabelClicked);
            // 
            // lb7
            // 
            this.lb7.BackColor = System.Drawing.Color.Transparent;
            this.lb7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb7.Location = new System.Drawing.Point(408, 92);
            this.lb7.Name = "lb7";
            this.lb7.Size = new System.Drawing.Size(81, 55);
            this.lb7.TabIndex = 12;
            this.lb7.Click += new System.EventHandler(this.LabelClicked);
            // 
            // lbOK
            // 
            this.lbOK.BackColor = System.Drawing.Color.Transparent;
            this.lbOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbOK.Location = new System.Drawing.Point(158, 312);
            this.lbOK.Name = "lbOK";
            this.lbOK.Size = new System.Drawing.Size(90, 51);
            this.lbOK.TabIndex = 0;
            this.lbOK.Click += new System.EventHandler(this.lbOK_Click);
            // 
            // lb1
            // 
            this.lb1.BackColor = System.Drawing.Color.Transparent;
            this.lb1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb1.Location = new System.Drawing.Point(409, 238);
            this.lb1.Name = "lb1";
            this.lb1.Size = new System.Drawing.Size(81, 54);
            this.lb1.TabIndex = 6;
            this.lb1.Click += new System.EventHandler(this.LabelClicked);
            // 
            // lbCancel
            // 
            this.lbCancel.BackColor = System.Drawing.Color.Transparent;
            this.lbCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbCancel.Location = new System.Drawing.Point(275, 315);
            this.lbCancel.Name = "lbCancel";
            this.lbCancel.Size = new System.Drawing.Size(86, 46);
            this.lbCancel.TabIndex = 1;
            this.lbCancel.Click += new System.EventHandler(this.lbCancel_Click);
            // 
            // lb8
            // 
            this.lb8.BackColor = System.Drawing.Color.Transparent;
            this.lb8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb8.Location = new System.Drawing.Point(508, 91);
            this.lb8.Name = "lb8";
            this.lb8.Size = new System.Drawing.Size(81, 55);
            this.lb8.TabIndex = 13;
            this.lb8.Click += new System.EventHandler(this.LabelClicked);
            // 
            // lb2
            // 
            this.lb2.BackColor = System.Drawing.Color.Transparent;
            this.lb2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb2.Location = new System.Drawing.Point(506, 236);
            this.lb2.Name = "lb2";
            this.lb2.Size = new System.Drawing.Size(81, 54);
            this.lb2.TabIndex = 7;
            this.lb2.Click += new System.EventHandler(this.LabelClicked);
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(942, 25);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 17;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // frmLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.BackgroundImage = global::POS.Properties.Resources.LoginB;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CancelButton = this.button1;
            this.ClientSize = new System.Drawing.Size(767, 479);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.pnlLogin);
            this.DoubleBuffered = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLogin";
            this.Text = "商业集团连锁系统 C8.11.0.3";
            this.Load += new System.EventHandler(this.frmLogin_Load);
            this.Shown += new System.EventHandler(this.frmLogin_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmLogin_KeyDown);
            this.pnlLogin.ResumeLayout(false);
            this.pnlLogin.PerformLayout();
            this.cms_Set.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label lbOK;
        private System.Windows.Forms.Label lbCancel;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label lbBack;
        private System.Windows.Forms.Label lb0;
        private System.Windows.Forms.Label lb1;
        private System.Windows.Forms.Label lb2;
        private System.Windows.Forms.Label lb3;
        private System.Windows.Forms.Label lb4;
        private System.Windows.Forms.Label lb5;
        private System.Windows.Forms.Label lb6;
        private System.Windows.Forms.Label lb7;
        private System.Windows.Forms.Label lb8;
        private System.Windows.Forms.Label lb9;
        private System.Windows.Forms.Label lbClear;
        private System.Windows.Forms.Panel pnlLogin;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lbl_Register;
        private System.Windows.Forms.Label lbl_ShowReg;
        private System.Windows.Forms.RichTextBox rtb_SQL;
        private System.Windows.Forms.CheckBox chb_WebServiceFlag;
        private System.Windows.Forms.ContextMenuStrip cms_Set;
        private System.Windows.Forms.ToolStripMenuItem tsm_NetState;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tsm_Register;
        private System.Windows.Forms.ToolStripMenuItem tsm_RmoSet;
        private System.Windows.Forms.ToolStripMenuItem tsm_NetLogin;
        private System.Windows.Forms.ToolStripMenuItem tsm_SetWebServiceFlag;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem tsm_SysUpdate;
    }
}
