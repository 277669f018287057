namespace POS.MobilePay
{
    partial class frmMobilePay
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlTool = new System.Windows.Forms.Panel();
            this.btnQueryAgin = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtBillCode = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.lbl_msg1 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnl_Data = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.txt_Msg = new System.Windows.Forms.TextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.txtPayCode = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblRealAmt = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lbType = new System.Windows.Forms.Label();
            this.txtDesc = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlTool.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnl_Data.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTool
            // 
            this.pnlTool.Controls.Add(this.btnQueryAgin);
            this.pnlTool.Controls.Add(this.btnCancel);
            this.pnlTool.Controls.Add(this.txtBillCode);
            this.pnlTool.Controls.Add(this.button1);
            this.pnlTool.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlTool.Location = new System.Drawing.Point(0, 419);
            this.pnlTool.Name = "pnlTool";
            this.pnlTool.Size = new System.Drawing.Size(667, 67);
            this.pnlTool.TabIndex = 1;
            // 
            // btnQueryAgin
            // 
            this.btnQueryAgin.Location = new System.Drawing.Point(19, 8);
            this.btnQueryAgin.Name = "btnQueryAgin";
            this.btnQueryAgin.Size = new System.Drawing.Size(125, 50);
            this.btnQueryAgin.TabIndex = 7;
            this.btnQueryAgin.Text = "查询验证(F5)";
            this.btnQueryAgin.UseVisualStyleBackColor = true;
            this.btnQueryAgin.Click += new System.EventHandler(this.btnQueryAgin_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(509, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(128, 50);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "关闭(Esc)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtBillCode
            // 
            this.txtBillCode.BackColor = System.Drawing.Color.White;
            this.txtBillCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBillCode.Font = new System.Drawing.Font("宋体", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtBillCode.Location = new System.Drawing.Point(208, 12);
            this.txtBillCode.MaxLength = 30;
            this.txtBillCode.Name = "txtBillCode";
            this.txtBillCode.Size = new System.Drawing.Size(121, 38);
            this.txtBillCode.TabIndex = 6;
            this.txtBillCode.Visible = false;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(335, 8);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(125, 50);
            this.button1.TabIndex = 4;
            this.button1.Text = "提交(Enter)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lbl_msg1
            // 
            this.lbl_msg1.AutoSize = true;
            this.lbl_msg1.BackColor = System.Drawing.Color.White;
            this.lbl_msg1.Font = new System.Drawing.Font("黑体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_msg1.ForeColor = System.Drawing.Color.Red;
            this.lbl_msg1.Location = new System.Drawing.Point(15, 365);
            this.lbl_msg1.Name = "lbl_msg1";
            this.lbl_msg1.Size = new System.Drawing.Size(93, 20);
            this.lbl_msg1.TabIndex = 29;
            this.lbl_msg1.Text = "请扫描！";
            this.lbl_msg1.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pnl_Data);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(667, 419);
            this.panel1.TabIndex = 3;
            // 
            // pnl_Data
            // 
            this.pnl_Data.Controls.Add(this.label5);
            this.pnl_Data.Controls.Add(this.txt_Msg);
            this.pnl_Data.Controls.Add(this.lbl_msg1);
            this.pnl_Data.Controls.Add(this.panel4);
            this.pnl_Data.Controls.Add(this.panel3);
            this.pnl_Data.Controls.Add(this.panel2);
            this.pnl_Data.Controls.Add(this.txtDesc);
            this.pnl_Data.Controls.Add(this.label4);
            this.pnl_Data.Controls.Add(this.label3);
            this.pnl_Data.Controls.Add(this.label2);
            this.pnl_Data.Controls.Add(this.label1);
            this.pnl_Data.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_Data.Location = new System.Drawing.Point(0, 0);
            this.pnl_Data.Name = "pnl_Data";
            this.pnl_Data.Size = new System.Drawing.Size(667, 419);
            this.pnl_Data.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("微软雅黑", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.ForeColor = System.Drawing.Color.Navy;
            this.label5.Location = new System.Drawing.Point(10, 303);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(167, 40);
            this.label5.TabIndex = 38;
            this.label5.Text = "支付状态：";
            // 
            // txt_Msg
            // 
            this.txt_Msg.BackColor = System.Drawing.Color.White;
            this.txt_Msg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_Msg.Enabled = false;
            this.txt_Msg.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_Msg.Location = new System.Drawing.Point(177, 308);
            this.txt_Msg.MaxLength = 30;
            this.txt_Msg.Multiline = true;
            this.txt_Msg.Name = "txt_Msg";
            this.txt_Msg.ReadOnly = true;
            this.txt_Msg.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txt_Msg.Size = new System.Drawing.Size(476, 106);
            this.txt_Msg.TabIndex = 37;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.White;
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.txtPayCode);
            this.panel4.Location = new System.Drawing.Point(177, 78);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(459, 61);
            this.panel4.TabIndex = 36;
            this.panel4.Click += new System.EventHandler(this.panel4_Click);
            // 
            // txtPayCode
            // 
            this.txtPayCode.BackColor = System.Drawing.Color.White;
            this.txtPayCode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtPayCode.Font = new System.Drawing.Font("宋体", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtPayCode.Location = new System.Drawing.Point(2, 15);
            this.txtPayCode.MaxLength = 30;
            this.txtPayCode.Name = "txtPayCode";
            this.txtPayCode.Size = new System.Drawing.Size(455, 34);
            this.txtPayCode.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.lblRealAmt);
            this.panel3.Location = new System.Drawing.Point(177, 149);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(459, 65);
            this.panel3.TabIndex = 35;
            // 
            // lblRealAmt
            // 
            this.lblRealAmt.Font = new System.Drawing.Font("Times New Roman", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRealAmt.Location = new System.Drawing.Point(2, 4);
            this.lblRealAmt.Name = "lblRealAmt";
            this.lblRealAmt.Size = new System.Drawing.Size(426, 55);
            this.lblRealAmt.TabIndex = 25;
            this.lblRealAmt.Text = "0";
            this.lblRealAmt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.lbType);
            this.panel2.Location = new System.Drawing.Point(177, 11);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(460, 59);
            this.panel2.TabIndex = 31;
            // 
            // lbType
            // 
            this.lbType.AutoSize = true;
            this.lbType.BackColor = System.Drawing.Color.White;
            this.lbType.Font = new System.Drawing.Font("黑体", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbType.ForeColor = System.Drawing.Color.Green;
            this.lbType.Location = new System.Drawing.Point(7, 13);
            this.lbType.Name = "lbType";
            this.lbType.Size = new System.Drawing.Size(126, 35);
            this.lbType.TabIndex = 28;
            this.lbType.Text = "人民币";
            // 
            // txtDesc
            // 
            this.txtDesc.BackColor = System.Drawing.Color.White;
            this.txtDesc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDesc.Enabled = false;
            this.txtDesc.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtDesc.Location = new System.Drawing.Point(177, 221);
            this.txtDesc.MaxLength = 30;
            this.txtDesc.Multiline = true;
            this.txtDesc.Name = "txtDesc";
            this.txtDesc.ReadOnly = true;
            this.txtDesc.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtDesc.Size = new System.Drawing.Size(476, 77);
            this.txtDesc.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("微软雅黑", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(12, 89);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(167, 40);
            this.label4.TabIndex = 34;
            this.label4.Text = "刷卡条码：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(11, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(167, 40);
            this.label3.TabIndex = 32;
            this.label3.Text = "支付方式：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(11, 228);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(167, 40);
            this.label2.TabIndex = 12;
            this.label2.Text = "商品明细：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(12, 161);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(167, 40);
            this.label1.TabIndex = 11;
            this.label1.Text = "支付金额：";
            // 
            // frmMobilePay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(251)))), ((int)(((byte)(227)))));
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(667, 486);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlTool);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMobilePay";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择支付方式";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMicroPay_FormClosing);
            this.Load += new System.EventHandler(this.frmMicroPay_Load);
            this.Shown += new System.EventHandler(this.frmMicroPay_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMicroPay_KeyDown);
            this.pnlTool.ResumeLayout(false);
            this.pnlTool.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.pnl_Data.ResumeLayout(false);
            this.pnl_Data.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlTool;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnl_Data;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtBillCode;
        private System.Windows.Forms.TextBox txtDesc;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtPayCode;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lbType;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblRealAmt;
        private System.Windows.Forms.Label lbl_msg1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button btnQueryAgin;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txt_Msg;
    }
}
