namespace POS
{
    partial class frmSelVipUser
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelVipUser));
            this.gbxInput = new System.Windows.Forms.GroupBox();
            this.btnGetVipCard = new System.Windows.Forms.Button();
            this.btnConvert = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.txtSendKey = new System.Windows.Forms.TextBox();
            this.ksKeyBoard1 = new ControlLib.KsKeyBoard();
            this.gbxInfo = new System.Windows.Forms.GroupBox();
            this.label26 = new System.Windows.Forms.Label();
            this.cmb_FSourceName = new System.Windows.Forms.ComboBox();
            this.cmb_FVIP_Type = new System.Windows.Forms.ComboBox();
            this.txtStockQty = new System.Windows.Forms.TextBox();
            this.txtEmployee = new System.Windows.Forms.TextBox();
            this.txtSpareJe = new System.Windows.Forms.TextBox();
            this.txtSpareFs = new System.Windows.Forms.TextBox();
            this.mFOutPut = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.dt_BeginDate = new System.Windows.Forms.DateTimePicker();
            this.dtEndDate = new System.Windows.Forms.DateTimePicker();
            this.rtbRemark = new System.Windows.Forms.RichTextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.dtBirthDay = new System.Windows.Forms.DateTimePicker();
            this.txtAdress = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.txtTelephone = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtType = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtGetAmt = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtState = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtDiscount = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtCardNo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gbxSpareFs = new System.Windows.Forms.GroupBox();
            this.txtSpareFsIn = new System.Windows.Forms.TextBox();
            this.btnSpareFs = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.gbxSpareJe = new System.Windows.Forms.GroupBox();
            this.btn_GetEmp = new System.Windows.Forms.Button();
            this.txt_GoodsPrice = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.pnl_Amount = new System.Windows.Forms.Panel();
            this.txtActualAmount = new System.Windows.Forms.TextBox();
            this.txtGiveAmt = new System.Windows.Forms.TextBox();
            this.pnl_Times = new System.Windows.Forms.Panel();
            this.txtGiveQty = new System.Windows.Forms.TextBox();
            this.txtQty = new System.Windows.Forms.TextBox();
            this.rbt_Qty = new System.Windows.Forms.RadioButton();
            this.rbt_Amount = new System.Windows.Forms.RadioButton();
            this.label23 = new System.Windows.Forms.Label();
            this.btn_GetGoods = new System.Windows.Forms.Button();
            this.label21 = new System.Windows.Forms.Label();
            this.txt_GoodsName = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.btnPrin = new System.Windows.Forms.Button();
            this.cboType = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.btnSpareJe = new System.Windows.Forms.Button();
            this.btnChangePsd = new System.Windows.Forms.Button();
            this.btnSetCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btn_GetProductTotal = new System.Windows.Forms.Button();
            this.btn_SetMallMember = new System.Windows.Forms.Button();
            this.pnl_From = new System.Windows.Forms.Panel();
            this.gbxInput.SuspendLayout();
            this.gbxInfo.SuspendLayout();
            this.gbxSpareFs.SuspendLayout();
            this.gbxSpareJe.SuspendLayout();
            this.pnl_Amount.SuspendLayout();
            this.pnl_Times.SuspendLayout();
            this.pnl_From.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxInput
            // 
            this.gbxInput.Controls.Add(this.btnGetVipCard);
            this.gbxInput.Controls.Add(this.btnConvert);
            this.gbxInput.Controls.Add(this.button2);
            this.gbxInput.Controls.Add(this.txtSendKey);
            this.gbxInput.Controls.Add(this.ksKeyBoard1);
            this.gbxInput.Location = new System.Drawing.Point(550, 17);
            this.gbxInput.Name = "gbxInput";
            this.gbxInput.Size = new System.Drawing.Size(413, 377);
            this.gbxInput.TabIndex = 4;
            this.gbxInput.TabStop = false;
            this.gbxInput.Text = "读卡区(卡号、手机号)";
            // 
            // btnGetVipCard
            // 
            this.btnGetVipCard.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnGetVipCard.Location = new System.Drawing.Point(314, 25);
            this.btnGetVipCard.Name = "btnGetVipCard";
            this.btnGetVipCard.Size = new System.Drawing.Size(88, 39);
            this.btnGetVipCard.TabIndex = 6;
            this.btnGetVipCard.Text = "读卡(F7)";
            this.btnGetVipCard.UseVisualStyleBackColor = true;
            this.btnGetVipCard.Click += new System.EventHandler(this.btnGetVipCard_Click);
            // 
            // btnConvert
            // 
            this.btnConvert.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnConvert.Location = new System.Drawing.Point(34, 31);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(120, 31);
            this.btnConvert.TabIndex = 11;
            this.btnConvert.Text = "积分兑换(F5)";
            this.btnConvert.UseVisualStyleBackColor = true;
            this.btnConvert.Visible = false;
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(160, 26);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(85, 39);
            this.button2.TabIndex = 9;
            this.button2.Text = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // txtSendKey
            // 
            this.txtSendKey.Font = new System.Drawing.Font("宋体", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtSendKey.Location = new System.Drawing.Point(10, 26);
            this.txtSendKey.MaxLength = 50;
            this.txtSendKey.Name = "txtSendKey";
            this.txtSendKey.Size = new System.Drawing.Size(291, 38);
            this.txtSendKey.TabIndex = 5;
            this.txtSendKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSendKey_KeyDown);
            // 
            // ksKeyBoard1
            // 
            this.ksKeyBoard1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ksKeyBoard1.BackgroundImage")));
            this.ksKeyBoard1.InputControl = this.txtSendKey;
            this.ksKeyBoard1.Location = new System.Drawing.Point(5, 70);
            this.ksKeyBoard1.Name = "ksKeyBoard1";
            this.ksKeyBoard1.Size = new System.Drawing.Size(405, 294);
            this.ksKeyBoard1.TabIndex = 4;
            // 
            // gbxInfo
            // 
            this.gbxInfo.Controls.Add(this.label26);
            this.gbxInfo.Controls.Add(this.cmb_FSourceName);
            this.gbxInfo.Controls.Add(this.cmb_FVIP_Type);
            this.gbxInfo.Controls.Add(this.txtStockQty);
            this.gbxInfo.Controls.Add(this.txtEmployee);
            this.gbxInfo.Controls.Add(this.txtSpareJe);
            this.gbxInfo.Controls.Add(this.txtSpareFs);
            this.gbxInfo.Controls.Add(this.mFOutPut);
            this.gbxInfo.Controls.Add(this.label24);
            this.gbxInfo.Controls.Add(this.dt_BeginDate);
            this.gbxInfo.Controls.Add(this.dtEndDate);
            this.gbxInfo.Controls.Add(this.rtbRemark);
            this.gbxInfo.Controls.Add(this.textBox1);
            this.gbxInfo.Controls.Add(this.label20);
            this.gbxInfo.Controls.Add(this.dtBirthDay);
            this.gbxInfo.Controls.Add(this.txtAdress);
            this.gbxInfo.Controls.Add(this.label15);
            this.gbxInfo.Controls.Add(this.txtEmail);
            this.gbxInfo.Controls.Add(this.label14);
            this.gbxInfo.Controls.Add(this.label13);
            this.gbxInfo.Controls.Add(this.label12);
            this.gbxInfo.Controls.Add(this.label11);
            this.gbxInfo.Controls.Add(this.txtTelephone);
            this.gbxInfo.Controls.Add(this.label10);
            this.gbxInfo.Controls.Add(this.txtType);
            this.gbxInfo.Controls.Add(this.label9);
            this.gbxInfo.Controls.Add(this.txtUserName);
            this.gbxInfo.Controls.Add(this.label8);
            this.gbxInfo.Controls.Add(this.txtGetAmt);
            this.gbxInfo.Controls.Add(this.label7);
            this.gbxInfo.Controls.Add(this.label6);
            this.gbxInfo.Controls.Add(this.txtState);
            this.gbxInfo.Controls.Add(this.label5);
            this.gbxInfo.Controls.Add(this.label4);
            this.gbxInfo.Controls.Add(this.txtDiscount);
            this.gbxInfo.Controls.Add(this.label3);
            this.gbxInfo.Controls.Add(this.label2);
            this.gbxInfo.Controls.Add(this.txtCardNo);
            this.gbxInfo.Controls.Add(this.label1);
            this.gbxInfo.Location = new System.Drawing.Point(14, 13);
            this.gbxInfo.Name = "gbxInfo";
            this.gbxInfo.Size = new System.Drawing.Size(532, 232);
            this.gbxInfo.TabIndex = 5;
            this.gbxInfo.TabStop = false;
            this.gbxInfo.Text = "会员信息";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(345, 205);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(65, 12);
            this.label26.TabIndex = 42;
            this.label26.Text = "会员来源：";
            // 
            // cmb_FSourceName
            // 
            this.cmb_FSourceName.FormattingEnabled = true;
            this.cmb_FSourceName.Items.AddRange(new object[] {
            "不定"});
            this.cmb_FSourceName.Location = new System.Drawing.Point(410, 202);
            this.cmb_FSourceName.Name = "cmb_FSourceName";
            this.cmb_FSourceName.Size = new System.Drawing.Size(107, 20);
            this.cmb_FSourceName.TabIndex = 41;
            this.cmb_FSourceName.Text = "不定";
            this.cmb_FSourceName.DropDown += new System.EventHandler(this.cmb_FSourceName_DropDown);
            // 
            // cmb_FVIP_Type
            // 
            this.cmb_FVIP_Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_FVIP_Type.FormattingEnabled = true;
            this.cmb_FVIP_Type.Items.AddRange(new object[] {
            "非IC卡",
            "IC卡"});
            this.cmb_FVIP_Type.Location = new System.Drawing.Point(102, 159);
            this.cmb_FVIP_Type.Name = "cmb_FVIP_Type";
            this.cmb_FVIP_Type.Size = new System.Drawing.Size(121, 20);
            this.cmb_FVIP_Type.TabIndex = 40;
            this.cmb_FVIP_Type.Visible = false;
            // 
            // txtStockQty
            // 
            this.txtStockQty.BackColor = System.Drawing.Color.LightGray;
            this.txtStockQty.Location = new System.Drawing.Point(229, 69);
            this.txtStockQty.Name = "txtStockQty";
            this.txtStockQty.ReadOnly = true;
            this.txtStockQty.Size = new System.Drawing.Size(90, 21);
            this.txtStockQty.TabIndex = 39;
            // 
            // txtEmployee
            // 
            this.txtEmployee.BackColor = System.Drawing.Color.LightGray;
            this.txtEmployee.Location = new System.Drawing.Point(229, 96);
            this.txtEmployee.Name = "txtEmployee";
            this.txtEmployee.ReadOnly = true;
            this.txtEmployee.Size = new System.Drawing.Size(89, 21);
            this.txtEmployee.TabIndex = 38;
            // 
            // txtSpareJe
            // 
            this.txtSpareJe.BackColor = System.Drawing.Color.LightGray;
            this.txtSpareJe.Location = new System.Drawing.Point(229, 42);
            this.txtSpareJe.Name = "txtSpareJe";
            this.txtSpareJe.ReadOnly = true;
            this.txtSpareJe.Size = new System.Drawing.Size(90, 21);
            this.txtSpareJe.TabIndex = 25;
            // 
            // txtSpareFs
            // 
            this.txtSpareFs.BackColor = System.Drawing.Color.LightGray;
            this.txtSpareFs.Location = new System.Drawing.Point(229, 16);
            this.txtSpareFs.Name = "txtSpareFs";
            this.txtSpareFs.ReadOnly = true;
            this.txtSpareFs.Size = new System.Drawing.Size(91, 21);
            this.txtSpareFs.TabIndex = 11;
            // 
            // mFOutPut
            // 
            this.mFOutPut.BackColor = System.Drawing.Color.LightGray;
            this.mFOutPut.Location = new System.Drawing.Point(69, 45);
            this.mFOutPut.Name = "mFOutPut";
            this.mFOutPut.ReadOnly = true;
            this.mFOutPut.Size = new System.Drawing.Size(91, 21);
            this.mFOutPut.TabIndex = 37;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(166, 74);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(65, 12);
            this.label24.TabIndex = 36;
            this.label24.Text = "剩余次数：";
            // 
            // dt_BeginDate
            // 
            this.dt_BeginDate.Location = new System.Drawing.Point(410, 94);
            this.dt_BeginDate.Name = "dt_BeginDate";
            this.dt_BeginDate.Size = new System.Drawing.Size(107, 21);
            this.dt_BeginDate.TabIndex = 35;
            this.dt_BeginDate.Value = new System.DateTime(2016, 2, 24, 0, 0, 0, 0);
            // 
            // dtEndDate
            // 
            this.dtEndDate.Location = new System.Drawing.Point(410, 120);
            this.dtEndDate.Name = "dtEndDate";
            this.dtEndDate.Size = new System.Drawing.Size(108, 21);
            this.dtEndDate.TabIndex = 34;
            this.dtEndDate.Value = new System.DateTime(2016, 2, 24, 0, 0, 0, 0);
            // 
            // rtbRemark
            // 
            this.rtbRemark.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbRemark.Location = new System.Drawing.Point(73, 154);
            this.rtbRemark.MaxLength = 100;
            this.rtbRemark.Name = "rtbRemark";
            this.rtbRemark.Size = new System.Drawing.Size(243, 65);
            this.rtbRemark.TabIndex = 32;
            this.rtbRemark.Text = "";
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.Info;
            this.textBox1.Enabled = false;
            this.textBox1.Location = new System.Drawing.Point(69, 151);
            this.textBox1.MaxLength = 100;
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(249, 72);
            this.textBox1.TabIndex = 33;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(30, 153);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(41, 12);
            this.label20.TabIndex = 31;
            this.label20.Text = "备注：";
            // 
            // dtBirthDay
            // 
            this.dtBirthDay.Location = new System.Drawing.Point(410, 147);
            this.dtBirthDay.Name = "dtBirthDay";
            this.dtBirthDay.Size = new System.Drawing.Size(108, 21);
            this.dtBirthDay.TabIndex = 30;
            this.dtBirthDay.Value = new System.DateTime(2016, 2, 24, 0, 0, 0, 0);
            // 
            // txtAdress
            // 
            this.txtAdress.BackColor = System.Drawing.Color.White;
            this.txtAdress.Location = new System.Drawing.Point(69, 123);
            this.txtAdress.MaxLength = 100;
            this.txtAdress.Name = "txtAdress";
            this.txtAdress.Size = new System.Drawing.Size(249, 21);
            this.txtAdress.TabIndex = 29;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 128);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(65, 12);
            this.label15.TabIndex = 28;
            this.label15.Text = "联系地址：";
            // 
            // txtEmail
            // 
            this.txtEmail.BackColor = System.Drawing.Color.White;
            this.txtEmail.Location = new System.Drawing.Point(410, 174);
            this.txtEmail.MaxLength = 50;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(108, 21);
            this.txtEmail.TabIndex = 27;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(344, 177);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(65, 12);
            this.label14.TabIndex = 26;
            this.label14.Text = "电子邮箱：";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(166, 47);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(65, 12);
            this.label13.TabIndex = 24;
            this.label13.Text = "当前余额：";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(344, 150);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 22;
            this.label12.Text = "会员生日：";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(344, 123);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 20;
            this.label11.Text = "失效日期：";
            // 
            // txtTelephone
            // 
            this.txtTelephone.BackColor = System.Drawing.Color.White;
            this.txtTelephone.Location = new System.Drawing.Point(410, 69);
            this.txtTelephone.MaxLength = 20;
            this.txtTelephone.Name = "txtTelephone";
            this.txtTelephone.Size = new System.Drawing.Size(108, 21);
            this.txtTelephone.TabIndex = 19;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(327, 73);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(83, 12);
            this.label10.TabIndex = 18;
            this.label10.Text = "F2-  手机号：";
            // 
            // txtType
            // 
            this.txtType.BackColor = System.Drawing.Color.LightGray;
            this.txtType.Location = new System.Drawing.Point(69, 20);
            this.txtType.Name = "txtType";
            this.txtType.ReadOnly = true;
            this.txtType.Size = new System.Drawing.Size(91, 21);
            this.txtType.TabIndex = 17;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(167, 100);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 16;
            this.label9.Text = "客服人员：";
            // 
            // txtUserName
            // 
            this.txtUserName.BackColor = System.Drawing.Color.White;
            this.txtUserName.Location = new System.Drawing.Point(410, 43);
            this.txtUserName.MaxLength = 50;
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(108, 21);
            this.txtUserName.TabIndex = 15;
            this.txtUserName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtUserName_KeyDown);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(327, 48);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(83, 12);
            this.label8.TabIndex = 14;
            this.label8.Text = "F1-会员姓名：";
            // 
            // txtGetAmt
            // 
            this.txtGetAmt.BackColor = System.Drawing.Color.LightGray;
            this.txtGetAmt.Location = new System.Drawing.Point(6, 174);
            this.txtGetAmt.Name = "txtGetAmt";
            this.txtGetAmt.ReadOnly = true;
            this.txtGetAmt.Size = new System.Drawing.Size(90, 21);
            this.txtGetAmt.TabIndex = 13;
            this.txtGetAmt.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 49);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "发卡标志：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(167, 21);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "当前积分：";
            // 
            // txtState
            // 
            this.txtState.BackColor = System.Drawing.Color.LightGray;
            this.txtState.Location = new System.Drawing.Point(69, 71);
            this.txtState.Name = "txtState";
            this.txtState.ReadOnly = true;
            this.txtState.Size = new System.Drawing.Size(92, 21);
            this.txtState.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(30, 74);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "状态：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(343, 97);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "启用日期：";
            // 
            // txtDiscount
            // 
            this.txtDiscount.BackColor = System.Drawing.Color.LightGray;
            this.txtDiscount.Location = new System.Drawing.Point(69, 96);
            this.txtDiscount.Name = "txtDiscount";
            this.txtDiscount.ReadOnly = true;
            this.txtDiscount.Size = new System.Drawing.Size(90, 21);
            this.txtDiscount.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(30, 100);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "折扣：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "会员类别：";
            // 
            // txtCardNo
            // 
            this.txtCardNo.BackColor = System.Drawing.Color.LightGray;
            this.txtCardNo.Location = new System.Drawing.Point(409, 18);
            this.txtCardNo.Name = "txtCardNo";
            this.txtCardNo.ReadOnly = true;
            this.txtCardNo.Size = new System.Drawing.Size(110, 21);
            this.txtCardNo.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(344, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "会员卡号：";
            // 
            // gbxSpareFs
            // 
            this.gbxSpareFs.Controls.Add(this.txtSpareFsIn);
            this.gbxSpareFs.Controls.Add(this.btnSpareFs);
            this.gbxSpareFs.Controls.Add(this.label16);
            this.gbxSpareFs.Location = new System.Drawing.Point(11, 511);
            this.gbxSpareFs.Name = "gbxSpareFs";
            this.gbxSpareFs.Size = new System.Drawing.Size(533, 50);
            this.gbxSpareFs.TabIndex = 6;
            this.gbxSpareFs.TabStop = false;
            this.gbxSpareFs.Text = "积分(F9)";
            // 
            // txtSpareFsIn
            // 
            this.txtSpareFsIn.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtSpareFsIn.Location = new System.Drawing.Point(118, 16);
            this.txtSpareFsIn.MaxLength = 6;
            this.txtSpareFsIn.Name = "txtSpareFsIn";
            this.txtSpareFsIn.Size = new System.Drawing.Size(198, 26);
            this.txtSpareFsIn.TabIndex = 6;
            this.txtSpareFsIn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSpareFsIn_KeyDown);
            this.txtSpareFsIn.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSpareJeIn_KeyPress);
            // 
            // btnSpareFs
            // 
            this.btnSpareFs.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSpareFs.Location = new System.Drawing.Point(345, 10);
            this.btnSpareFs.Name = "btnSpareFs";
            this.btnSpareFs.Size = new System.Drawing.Size(173, 36);
            this.btnSpareFs.TabIndex = 7;
            this.btnSpareFs.Text = "积分(F9)";
            this.btnSpareFs.UseVisualStyleBackColor = true;
            this.btnSpareFs.Click += new System.EventHandler(this.btnSpareFs_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label16.Location = new System.Drawing.Point(35, 22);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(82, 14);
            this.label16.TabIndex = 29;
            this.label16.Text = "增加积分：";
            // 
            // gbxSpareJe
            // 
            this.gbxSpareJe.Controls.Add(this.btn_GetEmp);
            this.gbxSpareJe.Controls.Add(this.txt_GoodsPrice);
            this.gbxSpareJe.Controls.Add(this.label25);
            this.gbxSpareJe.Controls.Add(this.pnl_Amount);
            this.gbxSpareJe.Controls.Add(this.pnl_Times);
            this.gbxSpareJe.Controls.Add(this.rbt_Qty);
            this.gbxSpareJe.Controls.Add(this.rbt_Amount);
            this.gbxSpareJe.Controls.Add(this.label23);
            this.gbxSpareJe.Controls.Add(this.btn_GetGoods);
            this.gbxSpareJe.Controls.Add(this.label21);
            this.gbxSpareJe.Controls.Add(this.txt_GoodsName);
            this.gbxSpareJe.Controls.Add(this.label22);
            this.gbxSpareJe.Controls.Add(this.btnPrin);
            this.gbxSpareJe.Controls.Add(this.cboType);
            this.gbxSpareJe.Controls.Add(this.label19);
            this.gbxSpareJe.Controls.Add(this.label18);
            this.gbxSpareJe.Controls.Add(this.label17);
            this.gbxSpareJe.Controls.Add(this.btnSpareJe);
            this.gbxSpareJe.Location = new System.Drawing.Point(13, 252);
            this.gbxSpareJe.Name = "gbxSpareJe";
            this.gbxSpareJe.Size = new System.Drawing.Size(533, 253);
            this.gbxSpareJe.TabIndex = 7;
            this.gbxSpareJe.TabStop = false;
            this.gbxSpareJe.Text = "充值(F8)";
            // 
            // btn_GetEmp
            // 
            this.btn_GetEmp.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_GetEmp.Location = new System.Drawing.Point(342, 200);
            this.btn_GetEmp.Name = "btn_GetEmp";
            this.btn_GetEmp.Size = new System.Drawing.Size(174, 37);
            this.btn_GetEmp.TabIndex = 50;
            this.btn_GetEmp.Text = "客服(PageDown)";
            this.btn_GetEmp.UseVisualStyleBackColor = true;
            this.btn_GetEmp.Click += new System.EventHandler(this.btn_GetEmp_Click);
            // 
            // txt_GoodsPrice
            // 
            this.txt_GoodsPrice.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_GoodsPrice.Location = new System.Drawing.Point(116, 116);
            this.txt_GoodsPrice.Name = "txt_GoodsPrice";
            this.txt_GoodsPrice.ReadOnly = true;
            this.txt_GoodsPrice.Size = new System.Drawing.Size(201, 26);
            this.txt_GoodsPrice.TabIndex = 48;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label25.Location = new System.Drawing.Point(35, 122);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(82, 14);
            this.label25.TabIndex = 49;
            this.label25.Text = "每次单价：";
            // 
            // pnl_Amount
            // 
            this.pnl_Amount.Controls.Add(this.txtActualAmount);
            this.pnl_Amount.Controls.Add(this.txtGiveAmt);
            this.pnl_Amount.Location = new System.Drawing.Point(111, 15);
            this.pnl_Amount.Name = "pnl_Amount";
            this.pnl_Amount.Size = new System.Drawing.Size(213, 65);
            this.pnl_Amount.TabIndex = 47;
            // 
            // txtActualAmount
            // 
            this.txtActualAmount.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtActualAmount.Location = new System.Drawing.Point(6, 3);
            this.txtActualAmount.MaxLength = 8;
            this.txtActualAmount.Name = "txtActualAmount";
            this.txtActualAmount.Size = new System.Drawing.Size(201, 26);
            this.txtActualAmount.TabIndex = 30;
            this.txtActualAmount.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSpareJeIn_KeyDown);
            this.txtActualAmount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSpareJeIn_KeyPress);
            this.txtActualAmount.Leave += new System.EventHandler(this.txtActualAmount_Leave);
            // 
            // txtGiveAmt
            // 
            this.txtGiveAmt.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtGiveAmt.Location = new System.Drawing.Point(6, 35);
            this.txtGiveAmt.MaxLength = 8;
            this.txtGiveAmt.Name = "txtGiveAmt";
            this.txtGiveAmt.Size = new System.Drawing.Size(201, 26);
            this.txtGiveAmt.TabIndex = 32;
            this.txtGiveAmt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSetRealAmt_KeyDown);
            this.txtGiveAmt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSpareJeIn_KeyPress);
            // 
            // pnl_Times
            // 
            this.pnl_Times.Controls.Add(this.txtGiveQty);
            this.pnl_Times.Controls.Add(this.txtQty);
            this.pnl_Times.Enabled = false;
            this.pnl_Times.Location = new System.Drawing.Point(113, 148);
            this.pnl_Times.Name = "pnl_Times";
            this.pnl_Times.Size = new System.Drawing.Size(210, 67);
            this.pnl_Times.TabIndex = 46;
            // 
            // txtGiveQty
            // 
            this.txtGiveQty.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtGiveQty.Location = new System.Drawing.Point(3, 38);
            this.txtGiveQty.MaxLength = 5;
            this.txtGiveQty.Name = "txtGiveQty";
            this.txtGiveQty.Size = new System.Drawing.Size(201, 26);
            this.txtGiveQty.TabIndex = 45;
            this.txtGiveQty.TextChanged += new System.EventHandler(this.txtGiveQty_TextChanged);
            this.txtGiveQty.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtGiveQty_KeyDown);
            this.txtGiveQty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSpareJeIn_KeyPress);
            // 
            // txtQty
            // 
            this.txtQty.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtQty.Location = new System.Drawing.Point(3, 6);
            this.txtQty.MaxLength = 5;
            this.txtQty.Name = "txtQty";
            this.txtQty.Size = new System.Drawing.Size(201, 26);
            this.txtQty.TabIndex = 44;
            this.txtQty.TextChanged += new System.EventHandler(this.txtQty_TextChanged);
            this.txtQty.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtQty_KeyDown);
            this.txtQty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSpareJeIn_KeyPress);
            // 
            // rbt_Qty
            // 
            this.rbt_Qty.AutoSize = true;
            this.rbt_Qty.Location = new System.Drawing.Point(445, 22);
            this.rbt_Qty.Name = "rbt_Qty";
            this.rbt_Qty.Size = new System.Drawing.Size(71, 16);
            this.rbt_Qty.TabIndex = 45;
            this.rbt_Qty.Text = "次数充值";
            this.rbt_Qty.UseVisualStyleBackColor = true;
            this.rbt_Qty.Click += new System.EventHandler(this.rbt_Qty_Click);
            // 
            // rbt_Amount
            // 
            this.rbt_Amount.AutoSize = true;
            this.rbt_Amount.Checked = true;
            this.rbt_Amount.Location = new System.Drawing.Point(350, 23);
            this.rbt_Amount.Name = "rbt_Amount";
            this.rbt_Amount.Size = new System.Drawing.Size(71, 16);
            this.rbt_Amount.TabIndex = 44;
            this.rbt_Amount.TabStop = true;
            this.rbt_Amount.Text = "余额充值";
            this.rbt_Amount.UseVisualStyleBackColor = true;
            this.rbt_Amount.Click += new System.EventHandler(this.rbt_Amount_Click);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label23.Location = new System.Drawing.Point(36, 191);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(82, 14);
            this.label23.TabIndex = 42;
            this.label23.Text = "赠送次数：";
            // 
            // btn_GetGoods
            // 
            this.btn_GetGoods.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_GetGoods.Location = new System.Drawing.Point(342, 102);
            this.btn_GetGoods.Name = "btn_GetGoods";
            this.btn_GetGoods.Size = new System.Drawing.Size(174, 37);
            this.btn_GetGoods.TabIndex = 41;
            this.btn_GetGoods.Text = "选择项目(F3)";
            this.btn_GetGoods.UseVisualStyleBackColor = true;
            this.btn_GetGoods.Click += new System.EventHandler(this.btn_GetGoods_Click);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label21.Location = new System.Drawing.Point(9, 158);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(106, 14);
            this.label21.TabIndex = 40;
            this.label21.Text = "F3.充值次数：";
            // 
            // txt_GoodsName
            // 
            this.txt_GoodsName.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_GoodsName.Location = new System.Drawing.Point(116, 83);
            this.txt_GoodsName.Name = "txt_GoodsName";
            this.txt_GoodsName.ReadOnly = true;
            this.txt_GoodsName.Size = new System.Drawing.Size(201, 26);
            this.txt_GoodsName.TabIndex = 37;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label22.Location = new System.Drawing.Point(35, 88);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(82, 14);
            this.label22.TabIndex = 38;
            this.label22.Text = "服务项目：";
            // 
            // btnPrin
            // 
            this.btnPrin.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnPrin.Location = new System.Drawing.Point(342, 148);
            this.btnPrin.Name = "btnPrin";
            this.btnPrin.Size = new System.Drawing.Size(174, 37);
            this.btnPrin.TabIndex = 36;
            this.btnPrin.Text = "打印(F10)";
            this.btnPrin.UseVisualStyleBackColor = true;
            this.btnPrin.Click += new System.EventHandler(this.btnPrin_Click);
            // 
            // cboType
            // 
            this.cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboType.Font = new System.Drawing.Font("宋体", 12F);
            this.cboType.FormattingEnabled = true;
            this.cboType.Items.AddRange(new object[] {
            "无连接",
            "上海友声系列(2400)",
            "金商家DH.ACS-A系列",
            "金商家YH.ACS-A系列",
            "大华",
            "寺岗",
            "顶尖"});
            this.cboType.Location = new System.Drawing.Point(116, 220);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(201, 24);
            this.cboType.TabIndex = 35;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label19.Location = new System.Drawing.Point(34, 223);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(82, 14);
            this.label19.TabIndex = 34;
            this.label19.Text = "付款方式：";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label18.Location = new System.Drawing.Point(36, 55);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(82, 14);
            this.label18.TabIndex = 33;
            this.label18.Text = "赠送金额：";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label17.Location = new System.Drawing.Point(12, 24);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(106, 14);
            this.label17.TabIndex = 31;
            this.label17.Text = "F8.充值金额：";
            // 
            // btnSpareJe
            // 
            this.btnSpareJe.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSpareJe.Location = new System.Drawing.Point(344, 53);
            this.btnSpareJe.Name = "btnSpareJe";
            this.btnSpareJe.Size = new System.Drawing.Size(174, 37);
            this.btnSpareJe.TabIndex = 0;
            this.btnSpareJe.Text = "充值(F8)";
            this.btnSpareJe.UseVisualStyleBackColor = true;
            this.btnSpareJe.Click += new System.EventHandler(this.btnSpareJe_Click);
            // 
            // btnChangePsd
            // 
            this.btnChangePsd.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnChangePsd.Location = new System.Drawing.Point(765, 405);
            this.btnChangePsd.Name = "btnChangePsd";
            this.btnChangePsd.Size = new System.Drawing.Size(189, 42);
            this.btnChangePsd.TabIndex = 8;
            this.btnChangePsd.Text = "修改密码(F4)";
            this.btnChangePsd.UseVisualStyleBackColor = true;
            this.btnChangePsd.Click += new System.EventHandler(this.btnChangePsd_Click);
            // 
            // btnSetCancel
            // 
            this.btnSetCancel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSetCancel.Location = new System.Drawing.Point(765, 459);
            this.btnSetCancel.Name = "btnSetCancel";
            this.btnSetCancel.Size = new System.Drawing.Size(189, 41);
            this.btnSetCancel.TabIndex = 10;
            this.btnSetCancel.Text = "返回并取消(F6)";
            this.btnSetCancel.UseVisualStyleBackColor = true;
            this.btnSetCancel.Click += new System.EventHandler(this.btnSetCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSave.Location = new System.Drawing.Point(560, 405);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(191, 42);
            this.btnSave.TabIndex = 12;
            this.btnSave.Text = "保存(F11)";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btn_GetProductTotal
            // 
            this.btn_GetProductTotal.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_GetProductTotal.Location = new System.Drawing.Point(560, 459);
            this.btn_GetProductTotal.Name = "btn_GetProductTotal";
            this.btn_GetProductTotal.Size = new System.Drawing.Size(190, 41);
            this.btn_GetProductTotal.TabIndex = 13;
            this.btn_GetProductTotal.Text = "记次消费(F12)";
            this.btn_GetProductTotal.UseVisualStyleBackColor = true;
            this.btn_GetProductTotal.Click += new System.EventHandler(this.btn_GetProductTotal_Click);
            // 
            // btn_SetMallMember
            // 
            this.btn_SetMallMember.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_SetMallMember.Location = new System.Drawing.Point(560, 512);
            this.btn_SetMallMember.Name = "btn_SetMallMember";
            this.btn_SetMallMember.Size = new System.Drawing.Size(190, 41);
            this.btn_SetMallMember.TabIndex = 14;
            this.btn_SetMallMember.Text = "绑定线上会员(F5)";
            this.btn_SetMallMember.UseVisualStyleBackColor = true;
            this.btn_SetMallMember.Click += new System.EventHandler(this.btn_SetMallMember_Click);
            // 
            // pnl_From
            // 
            this.pnl_From.Controls.Add(this.gbxInfo);
            this.pnl_From.Controls.Add(this.btn_SetMallMember);
            this.pnl_From.Controls.Add(this.gbxInput);
            this.pnl_From.Controls.Add(this.btn_GetProductTotal);
            this.pnl_From.Controls.Add(this.gbxSpareFs);
            this.pnl_From.Controls.Add(this.btnSave);
            this.pnl_From.Controls.Add(this.gbxSpareJe);
            this.pnl_From.Controls.Add(this.btnSetCancel);
            this.pnl_From.Controls.Add(this.btnChangePsd);
            this.pnl_From.Location = new System.Drawing.Point(1, 4);
            this.pnl_From.Name = "pnl_From";
            this.pnl_From.Size = new System.Drawing.Size(974, 576);
            this.pnl_From.TabIndex = 15;
            // 
            // frmSelVipUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(238, 249, 233);
            this.ClientSize = new System.Drawing.Size(973, 579);
            this.Controls.Add(this.pnl_From);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelVipUser";
            this.ShowInTaskbar = false;
            this.Text = "读会员卡";
            this.Load += new System.EventHandler(this.frmSelVipUser_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmSelVipUser_KeyDown);
            this.gbxInput.ResumeLayout(false);
            this.gbxInput.PerformLayout();
            this.gbxInfo.ResumeLayout(false);
            this.gbxInfo.PerformLayout();
            this.gbxSpareFs.ResumeLayout(false);
            this.gbxSpareFs.PerformLayout();
            this.gbxSpareJe.ResumeLayout(false);
            this.gbxSpareJe.PerformLayout();
            this.pnl_Amount.ResumeLayout(false);
            this.pnl_Amount.PerformLayout();
            this.pnl_Times.ResumeLayout(false);
            this.pnl_Times.PerformLayout();
            this.pnl_From.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbxInput;
        public System.Windows.Forms.TextBox txtSendKey;
        private ControlLib.KsKeyBoard ksKeyBoard1;
        private System.Windows.Forms.GroupBox gbxInfo;
        private System.Windows.Forms.GroupBox gbxSpareFs;
        private System.Windows.Forms.TextBox txtCardNo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtSpareJe;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtTelephone;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtType;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtGetAmt;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtSpareFs;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtState;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtDiscount;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtAdress;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button btnSpareFs;
        private System.Windows.Forms.GroupBox gbxSpareJe;
        private System.Windows.Forms.Button btnSpareJe;
        public System.Windows.Forms.TextBox txtSpareFsIn;
        private System.Windows.Forms.Label label16;
        public System.Windows.Forms.TextBox txtGiveAmt;
        private System.Windows.Forms.Label label18;
        public System.Windows.Forms.TextBox txtActualAmount;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Button btnGetVipCard;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox cboType;
        private System.Windows.Forms.Button btnPrin;
        private System.Windows.Forms.Button btnChangePsd;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button btnSetCancel;
        private System.Windows.Forms.Button btnConvert;
        private System.Windows.Forms.DateTimePicker dtBirthDay;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.RichTextBox rtbRemark;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.DateTimePicker dtEndDate;
        private System.Windows.Forms.DateTimePicker dt_BeginDate;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Button btn_GetGoods;
        private System.Windows.Forms.Label label21;
        public System.Windows.Forms.TextBox txt_GoodsName;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.RadioButton rbt_Amount;
        private System.Windows.Forms.Panel pnl_Times;
        public System.Windows.Forms.TextBox txtGiveQty;
        public System.Windows.Forms.TextBox txtQty;
        private System.Windows.Forms.Panel pnl_Amount;
        private System.Windows.Forms.TextBox mFOutPut;
        private System.Windows.Forms.Label label24;
        public System.Windows.Forms.TextBox txt_GoodsPrice;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Button btn_GetProductTotal;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btn_GetEmp;
        private System.Windows.Forms.TextBox txtEmployee;
        private System.Windows.Forms.TextBox txtStockQty;
        private System.Windows.Forms.ComboBox cmb_FVIP_Type;
        private System.Windows.Forms.Button btn_SetMallMember;
        private System.Windows.Forms.RadioButton rbt_Qty;
        private System.Windows.Forms.ComboBox cmb_FSourceName;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Panel pnl_From;
    }
}
