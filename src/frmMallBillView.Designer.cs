namespace POS
{
    partial class frmMallBillView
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.cboState = new System.Windows.Forms.ComboBox();
            this.btn_PrintAll = new System.Windows.Forms.Button();
            this.chb_priveFlag = new System.Windows.Forms.CheckBox();
            this.txt_Members = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtBillNo = new System.Windows.Forms.TextBox();
            this.lblBillNo = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.btn_Print = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.dt2 = new System.Windows.Forms.DateTimePicker();
            this.dt1 = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.tctlData = new System.Windows.Forms.TabControl();
            this.tpgClass = new System.Windows.Forms.TabPage();
            this.gridList = new System.Windows.Forms.DataGridView();
            this.KInterID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FCheckFlag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FApproveFlag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FStateID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FDataType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnModify = new System.Windows.Forms.DataGridViewButtonColumn();
            this.FState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FBillNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FRealAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FConsignee = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FTelephone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FShipping = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FShippingAmt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FMessage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnModifyN = new System.Windows.Forms.DataGridViewButtonColumn();
            this.binDetail = new System.Windows.Forms.BindingSource(this.components);
            this.tpgView = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pnl_DataList = new System.Windows.Forms.Panel();
            this.gridPos = new System.Windows.Forms.DataGridView();
            this.g1KInterID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vFBillNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vFDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.prtm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.prmc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ggxh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UnitName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFActualPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFRealAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnl_Head = new System.Windows.Forms.Panel();
            this.txt_FAddress = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txt_FTelephone = new System.Windows.Forms.TextBox();
            this.txt_FConsignee = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.rtb_FReason = new System.Windows.Forms.RichTextBox();
            this.rtb_FMessage = new System.Windows.Forms.RichTextBox();
            this.panel2.SuspendLayout();
            this.tctlData.SuspendLayout();
            this.tpgClass.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.binDetail)).BeginInit();
            this.tpgView.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pnl_DataList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPos)).BeginInit();
            this.pnl_Head.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.cboState);
            this.panel2.Controls.Add(this.btn_PrintAll);
            this.panel2.Controls.Add(this.chb_priveFlag);
            this.panel2.Controls.Add(this.txt_Members);
            this.panel2.Controls.Add(this.label9);
            this.panel2.Controls.Add(this.txtBillNo);
            this.panel2.Controls.Add(this.lblBillNo);
            this.panel2.Controls.Add(this.button3);
            this.panel2.Controls.Add(this.btn_Print);
            this.panel2.Controls.Add(this.button1);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.btnRefresh);
            this.panel2.Controls.Add(this.dt2);
            this.panel2.Controls.Add(this.dt1);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(984, 99);
            this.panel2.TabIndex = 8;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(11, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(70, 14);
            this.label3.TabIndex = 44;
            this.label3.Text = "订单状态:";
            // 
            // cboState
            // 
            this.cboState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboState.FormattingEnabled = true;
            this.cboState.Items.AddRange(new object[] {
            "全部待处理",
            "待发货",
            "配送中",
            "已完成",
            "退货处理",
            "取消申请",
            "所有订单"});
            this.cboState.Location = new System.Drawing.Point(82, 69);
            this.cboState.Name = "cboState";
            this.cboState.Size = new System.Drawing.Size(217, 22);
            this.cboState.TabIndex = 43;
            // 
            // btn_PrintAll
            // 
            this.btn_PrintAll.Location = new System.Drawing.Point(187, 3);
            this.btn_PrintAll.Name = "btn_PrintAll";
            this.btn_PrintAll.Size = new System.Drawing.Size(97, 30);
            this.btn_PrintAll.TabIndex = 42;
            this.btn_PrintAll.Text = "全部打印(&L)";
            this.btn_PrintAll.UseVisualStyleBackColor = true;
            this.btn_PrintAll.Click += new System.EventHandler(this.btn_PrintAll_Click);
            // 
            // chb_priveFlag
            // 
            this.chb_priveFlag.AutoSize = true;
            this.chb_priveFlag.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.chb_priveFlag.Location = new System.Drawing.Point(501, 12);
            this.chb_priveFlag.Name = "chb_priveFlag";
            this.chb_priveFlag.Size = new System.Drawing.Size(96, 18);
            this.chb_priveFlag.TabIndex = 40;
            this.chb_priveFlag.Text = "打印前预览";
            this.chb_priveFlag.UseVisualStyleBackColor = true;
            // 
            // txt_Members
            // 
            this.txt_Members.BackColor = System.Drawing.Color.White;
            this.txt_Members.Font = new System.Drawing.Font("宋体", 9F);
            this.txt_Members.Location = new System.Drawing.Point(380, 68);
            this.txt_Members.MaxLength = 30;
            this.txt_Members.Name = "txt_Members";
            this.txt_Members.Size = new System.Drawing.Size(217, 21);
            this.txt_Members.TabIndex = 38;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label9.Location = new System.Drawing.Point(322, 71);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(56, 14);
            this.label9.TabIndex = 37;
            this.label9.Text = "收件人:";
            // 
            // txtBillNo
            // 
            this.txtBillNo.BackColor = System.Drawing.Color.White;
            this.txtBillNo.Font = new System.Drawing.Font("宋体", 9F);
            this.txtBillNo.Location = new System.Drawing.Point(380, 40);
            this.txtBillNo.MaxLength = 30;
            this.txtBillNo.Name = "txtBillNo";
            this.txtBillNo.Size = new System.Drawing.Size(217, 21);
            this.txtBillNo.TabIndex = 14;
            // 
            // lblBillNo
            // 
            this.lblBillNo.AutoSize = true;
            this.lblBillNo.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblBillNo.Location = new System.Drawing.Point(310, 44);
            this.lblBillNo.Name = "lblBillNo";
            this.lblBillNo.Size = new System.Drawing.Size(70, 14);
            this.lblBillNo.TabIndex = 13;
            this.lblBillNo.Text = "订单编号:";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(381, 4);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(88, 30);
            this.button3.TabIndex = 12;
            this.button3.Text = "退出(&C)";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // btn_Print
            // 
            this.btn_Print.Location = new System.Drawing.Point(95, 4);
            this.btn_Print.Name = "btn_Print";
            this.btn_Print.Size = new System.Drawing.Size(82, 30);
            this.btn_Print.TabIndex = 11;
            this.btn_Print.Text = "打印(&P)";
            this.btn_Print.UseVisualStyleBackColor = true;
            this.btn_Print.Click += new System.EventHandler(this.btn_Print_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(293, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(82, 30);
            this.button1.TabIndex = 10;
            this.button1.Text = "导出(&E)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(181, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(21, 14);
            this.label2.TabIndex = 9;
            this.label2.Text = "至";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(7, 3);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(82, 30);
            this.btnRefresh.TabIndex = 8;
            this.btnRefresh.Text = "刷新(&R)";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // dt2
            // 
            this.dt2.CustomFormat = "yyyy-MM-dd";
            this.dt2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dt2.Location = new System.Drawing.Point(202, 40);
            this.dt2.Name = "dt2";
            this.dt2.Size = new System.Drawing.Size(97, 23);
            this.dt2.TabIndex = 7;
            // 
            // dt1
            // 
            this.dt1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dt1.Location = new System.Drawing.Point(82, 40);
            this.dt1.Name = "dt1";
            this.dt1.Size = new System.Drawing.Size(95, 23);
            this.dt1.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(27, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 14);
            this.label1.TabIndex = 5;
            this.label1.Text = "时间段:";
            // 
            // tctlData
            // 
            this.tctlData.Controls.Add(this.tpgClass);
            this.tctlData.Controls.Add(this.tpgView);
            this.tctlData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tctlData.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tctlData.Location = new System.Drawing.Point(0, 99);
            this.tctlData.Name = "tctlData";
            this.tctlData.SelectedIndex = 0;
            this.tctlData.Size = new System.Drawing.Size(984, 513);
            this.tctlData.TabIndex = 9;
            // 
            // tpgClass
            // 
            this.tpgClass.Controls.Add(this.gridList);
            this.tpgClass.Location = new System.Drawing.Point(4, 26);
            this.tpgClass.Name = "tpgClass";
            this.tpgClass.Padding = new System.Windows.Forms.Padding(3);
            this.tpgClass.Size = new System.Drawing.Size(976, 483);
            this.tpgClass.TabIndex = 3;
            this.tpgClass.Text = "订单列表";
            this.tpgClass.UseVisualStyleBackColor = true;
            // 
            // gridList
            // 
            this.gridList.AllowUserToAddRows = false;
            this.gridList.AllowUserToDeleteRows = false;
            this.gridList.AutoGenerateColumns = false;
            this.gridList.BackgroundColor = System.Drawing.Color.White;
            this.gridList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridList.ColumnHeadersHeight = 31;
            this.gridList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.KInterID,
            this.FCheckFlag,
            this.FApproveFlag,
            this.FStateID,
            this.FDataType,
            this.btnModify,
            this.FState,
            this.FBillNo,
            this.FRealAmount,
            this.FConsignee,
            this.FTelephone,
            this.FAddress,
            this.FShipping,
            this.FShippingAmt,
            this.FDate,
            this.FMessage,
            this.btnModifyN});
            this.gridList.DataSource = this.binDetail;
            this.gridList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridList.Location = new System.Drawing.Point(3, 3);
            this.gridList.Name = "gridList";
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridList.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.gridList.RowHeadersVisible = false;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gridList.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.gridList.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gridList.RowTemplate.Height = 31;
            this.gridList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.gridList.Size = new System.Drawing.Size(970, 477);
            this.gridList.TabIndex = 5;
            this.gridList.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridList_CellContentClick);
            this.gridList.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridList_CellDoubleClick);
            this.gridList.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gridList_KeyPress);
            // 
            // KInterID
            // 
            this.KInterID.DataPropertyName = "KInterID";
            this.KInterID.HeaderText = "内码";
            this.KInterID.Name = "KInterID";
            this.KInterID.Visible = false;
            // 
            // FCheckFlag
            // 
            this.FCheckFlag.DataPropertyName = "FCheckFlag";
            this.FCheckFlag.HeaderText = "FCheckFlag";
            this.FCheckFlag.Name = "FCheckFlag";
            this.FCheckFlag.Visible = false;
            // 
            // FApproveFlag
            // 
            this.FApproveFlag.DataPropertyName = "FApproveFlag";
            this.FApproveFlag.HeaderText = "FApproveFlag";
            this.FApproveFlag.Name = "FApproveFlag";
            this.FApproveFlag.Visible = false;
            // 
            // FStateID
            // 
            this.FStateID.DataPropertyName = "FStateID";
            this.FStateID.HeaderText = "FStateID";
            this.FStateID.Name = "FStateID";
            this.FStateID.Visible = false;
            // 
            // FDataType
            // 
            this.FDataType.DataPropertyName = "FDataType";
            this.FDataType.HeaderText = "FDataType";
            this.FDataType.Name = "FDataType";
            this.FDataType.Visible = false;
            // 
            // btnModify
            // 
            this.btnModify.DataPropertyName = "FApplyName";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.NullValue = "审核";
            this.btnModify.DefaultCellStyle = dataGridViewCellStyle4;
            this.btnModify.HeaderText = "操作";
            this.btnModify.Name = "btnModify";
            this.btnModify.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.btnModify.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // FState
            // 
            this.FState.DataPropertyName = "FState";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.FState.DefaultCellStyle = dataGridViewCellStyle5;
            this.FState.HeaderText = "审核状态";
            this.FState.Name = "FState";
            this.FState.ReadOnly = true;
            this.FState.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.FState.Width = 120;
            // 
            // FBillNo
            // 
            this.FBillNo.DataPropertyName = "FBillNo";
            this.FBillNo.HeaderText = "订单编号";
            this.FBillNo.Name = "FBillNo";
            this.FBillNo.Width = 210;
            // 
            // FRealAmount
            // 
            this.FRealAmount.DataPropertyName = "FRealAmount";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = "N2";
            dataGridViewCellStyle6.NullValue = null;
            this.FRealAmount.DefaultCellStyle = dataGridViewCellStyle6;
            this.FRealAmount.HeaderText = "金额";
            this.FRealAmount.Name = "FRealAmount";
            this.FRealAmount.ReadOnly = true;
            this.FRealAmount.Width = 90;
            // 
            // FConsignee
            // 
            this.FConsignee.DataPropertyName = "FConsignee";
            this.FConsignee.HeaderText = "收件人";
            this.FConsignee.Name = "FConsignee";
            this.FConsignee.Width = 110;
            // 
            // FTelephone
            // 
            this.FTelephone.DataPropertyName = "FTelephone";
            this.FTelephone.HeaderText = "联系电话";
            this.FTelephone.Name = "FTelephone";
            this.FTelephone.Width = 150;
            // 
            // FAddress
            // 
            this.FAddress.DataPropertyName = "FAddress";
            this.FAddress.HeaderText = "收件地址";
            this.FAddress.Name = "FAddress";
            this.FAddress.ReadOnly = true;
            this.FAddress.Width = 220;
            // 
            // FShipping
            // 
            this.FShipping.DataPropertyName = "FShipping";
            this.FShipping.HeaderText = "配送方式";
            this.FShipping.Name = "FShipping";
            this.FShipping.ReadOnly = true;
            this.FShipping.Width = 120;
            // 
            // FShippingAmt
            // 
            this.FShippingAmt.DataPropertyName = "FShippingAmt";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = "N2";
            dataGridViewCellStyle7.NullValue = null;
            this.FShippingAmt.DefaultCellStyle = dataGridViewCellStyle7;
            this.FShippingAmt.HeaderText = "运费";
            this.FShippingAmt.Name = "FShippingAmt";
            this.FShippingAmt.ReadOnly = true;
            this.FShippingAmt.Width = 70;
            // 
            // FDate
            // 
            this.FDate.DataPropertyName = "FDate";
            this.FDate.HeaderText = "日期";
            this.FDate.Name = "FDate";
            this.FDate.ReadOnly = true;
            this.FDate.Width = 140;
            // 
            // FMessage
            // 
            this.FMessage.DataPropertyName = "FMessage";
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.FMessage.DefaultCellStyle = dataGridViewCellStyle8;
            this.FMessage.HeaderText = "订单留言";
            this.FMessage.Name = "FMessage";
            this.FMessage.Width = 260;
            // 
            // btnModifyN
            // 
            this.btnModifyN.DataPropertyName = "FRejectName";
            this.btnModifyN.HeaderText = "驳回";
            this.btnModifyN.Name = "btnModifyN";
            this.btnModifyN.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.btnModifyN.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // tpgView
            // 
            this.tpgView.Controls.Add(this.panel3);
            this.tpgView.Controls.Add(this.panel1);
            this.tpgView.Location = new System.Drawing.Point(4, 26);
            this.tpgView.Name = "tpgView";
            this.tpgView.Padding = new System.Windows.Forms.Padding(3);
            this.tpgView.Size = new System.Drawing.Size(976, 483);
            this.tpgView.TabIndex = 0;
            this.tpgView.Text = "订单详情";
            this.tpgView.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.pnl_DataList);
            this.panel3.Controls.Add(this.pnl_Head);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(970, 339);
            this.panel3.TabIndex = 6;
            // 
            // pnl_DataList
            // 
            this.pnl_DataList.Controls.Add(this.gridPos);
            this.pnl_DataList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_DataList.Location = new System.Drawing.Point(0, 35);
            this.pnl_DataList.Name = "pnl_DataList";
            this.pnl_DataList.Size = new System.Drawing.Size(970, 304);
            this.pnl_DataList.TabIndex = 6;
            // 
            // gridPos
            // 
            this.gridPos.AllowUserToAddRows = false;
            this.gridPos.AllowUserToResizeRows = false;
            this.gridPos.BackgroundColor = System.Drawing.Color.White;
            this.gridPos.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridPos.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.gridPos.ColumnHeadersHeight = 28;
            this.gridPos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.g1KInterID,
            this.vFBillNo,
            this.vFDate,
            this.FNumber,
            this.prtm,
            this.prmc,
            this.ggxh,
            this.UnitName,
            this.mFQty,
            this.mFActualPrice,
            this.mFRealAmount});
            this.gridPos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridPos.Location = new System.Drawing.Point(0, 0);
            this.gridPos.Name = "gridPos";
            this.gridPos.ReadOnly = true;
            this.gridPos.RowHeadersVisible = false;
            this.gridPos.RowTemplate.Height = 26;
            this.gridPos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.gridPos.Size = new System.Drawing.Size(970, 304);
            this.gridPos.TabIndex = 4;
            this.gridPos.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridPos_CellMouseDown);
            // 
            // g1KInterID
            // 
            this.g1KInterID.DataPropertyName = "KInterID";
            this.g1KInterID.HeaderText = "内码";
            this.g1KInterID.Name = "g1KInterID";
            this.g1KInterID.ReadOnly = true;
            this.g1KInterID.Visible = false;
            // 
            // vFBillNo
            // 
            this.vFBillNo.DataPropertyName = "FBillNo";
            this.vFBillNo.HeaderText = "订单编号";
            this.vFBillNo.MinimumWidth = 60;
            this.vFBillNo.Name = "vFBillNo";
            this.vFBillNo.ReadOnly = true;
            this.vFBillNo.Width = 130;
            // 
            // vFDate
            // 
            this.vFDate.DataPropertyName = "FDate";
            this.vFDate.HeaderText = "下单日期";
            this.vFDate.Name = "vFDate";
            this.vFDate.ReadOnly = true;
            this.vFDate.Width = 120;
            // 
            // FNumber
            // 
            this.FNumber.DataPropertyName = "FNumber";
            this.FNumber.HeaderText = "商品编码";
            this.FNumber.Name = "FNumber";
            this.FNumber.ReadOnly = true;
            this.FNumber.Width = 80;
            // 
            // prtm
            // 
            this.prtm.DataPropertyName = "prtm";
            this.prtm.HeaderText = "商品条码";
            this.prtm.Name = "prtm";
            this.prtm.ReadOnly = true;
            this.prtm.Width = 120;
            // 
            // prmc
            // 
            this.prmc.DataPropertyName = "prmc";
            this.prmc.HeaderText = "商品名称";
            this.prmc.Name = "prmc";
            this.prmc.ReadOnly = true;
            this.prmc.Width = 200;
            // 
            // ggxh
            // 
            this.ggxh.DataPropertyName = "ggxh";
            this.ggxh.HeaderText = "规格型号";
            this.ggxh.Name = "ggxh";
            this.ggxh.ReadOnly = true;
            this.ggxh.Width = 80;
            // 
            // UnitName
            // 
            this.UnitName.DataPropertyName = "UnitName";
            this.UnitName.HeaderText = "单位";
            this.UnitName.Name = "UnitName";
            this.UnitName.ReadOnly = true;
            this.UnitName.Width = 60;
            // 
            // mFQty
            // 
            this.mFQty.DataPropertyName = "mFQty";
            this.mFQty.HeaderText = "数量";
            this.mFQty.Name = "mFQty";
            this.mFQty.ReadOnly = true;
            this.mFQty.Width = 60;
            // 
            // mFActualPrice
            // 
            this.mFActualPrice.DataPropertyName = "mFActualPrice";
            this.mFActualPrice.HeaderText = "单价";
            this.mFActualPrice.Name = "mFActualPrice";
            this.mFActualPrice.ReadOnly = true;
            this.mFActualPrice.Width = 60;
            // 
            // mFRealAmount
            // 
            this.mFRealAmount.DataPropertyName = "mFRealAmount";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle10.Format = "#0.00##";
            this.mFRealAmount.DefaultCellStyle = dataGridViewCellStyle10;
            this.mFRealAmount.HeaderText = "金额";
            this.mFRealAmount.Name = "mFRealAmount";
            this.mFRealAmount.ReadOnly = true;
            // 
            // pnl_Head
            // 
            this.pnl_Head.Controls.Add(this.txt_FAddress);
            this.pnl_Head.Controls.Add(this.label8);
            this.pnl_Head.Controls.Add(this.txt_FTelephone);
            this.pnl_Head.Controls.Add(this.txt_FConsignee);
            this.pnl_Head.Controls.Add(this.label7);
            this.pnl_Head.Controls.Add(this.label6);
            this.pnl_Head.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_Head.Location = new System.Drawing.Point(0, 0);
            this.pnl_Head.Name = "pnl_Head";
            this.pnl_Head.Size = new System.Drawing.Size(970, 35);
            this.pnl_Head.TabIndex = 5;
            // 
            // txt_FAddress
            // 
            this.txt_FAddress.BackColor = System.Drawing.Color.White;
            this.txt_FAddress.Font = new System.Drawing.Font("宋体", 9F);
            this.txt_FAddress.Location = new System.Drawing.Point(550, 8);
            this.txt_FAddress.MaxLength = 30;
            this.txt_FAddress.Name = "txt_FAddress";
            this.txt_FAddress.ReadOnly = true;
            this.txt_FAddress.Size = new System.Drawing.Size(403, 21);
            this.txt_FAddress.TabIndex = 42;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(468, 11);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(88, 16);
            this.label8.TabIndex = 41;
            this.label8.Text = "送货地址：";
            // 
            // txt_FTelephone
            // 
            this.txt_FTelephone.BackColor = System.Drawing.Color.White;
            this.txt_FTelephone.Font = new System.Drawing.Font("宋体", 9F);
            this.txt_FTelephone.Location = new System.Drawing.Point(274, 8);
            this.txt_FTelephone.MaxLength = 30;
            this.txt_FTelephone.Name = "txt_FTelephone";
            this.txt_FTelephone.ReadOnly = true;
            this.txt_FTelephone.Size = new System.Drawing.Size(188, 21);
            this.txt_FTelephone.TabIndex = 40;
            // 
            // txt_FConsignee
            // 
            this.txt_FConsignee.BackColor = System.Drawing.Color.White;
            this.txt_FConsignee.Font = new System.Drawing.Font("宋体", 9F);
            this.txt_FConsignee.Location = new System.Drawing.Point(73, 7);
            this.txt_FConsignee.MaxLength = 30;
            this.txt_FConsignee.Name = "txt_FConsignee";
            this.txt_FConsignee.ReadOnly = true;
            this.txt_FConsignee.Size = new System.Drawing.Size(108, 21);
            this.txt_FConsignee.TabIndex = 39;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(192, 11);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 16);
            this.label7.TabIndex = 4;
            this.label7.Text = "联系电话：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 16);
            this.label6.TabIndex = 3;
            this.label6.Text = "收件人：";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.rtb_FReason);
            this.panel1.Controls.Add(this.rtb_FMessage);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 342);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(970, 138);
            this.panel1.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(444, 7);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 16);
            this.label5.TabIndex = 3;
            this.label5.Text = "相关信息：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(5, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 16);
            this.label4.TabIndex = 2;
            this.label4.Text = "订单留言：";
            // 
            // rtb_FReason
            // 
            this.rtb_FReason.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtb_FReason.Location = new System.Drawing.Point(446, 28);
            this.rtb_FReason.Name = "rtb_FReason";
            this.rtb_FReason.Size = new System.Drawing.Size(522, 109);
            this.rtb_FReason.TabIndex = 1;
            this.rtb_FReason.Text = "";
            // 
            // rtb_FMessage
            // 
            this.rtb_FMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.rtb_FMessage.Location = new System.Drawing.Point(0, 29);
            this.rtb_FMessage.Name = "rtb_FMessage";
            this.rtb_FMessage.Size = new System.Drawing.Size(442, 108);
            this.rtb_FMessage.TabIndex = 0;
            this.rtb_FMessage.Text = "";
            // 
            // frmMallBillView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(984, 612);
            this.Controls.Add(this.tctlData);
            this.Controls.Add(this.panel2);
            this.MinimizeBox = false;
            this.Name = "frmMallBillView";
            this.ShowInTaskbar = false;
            this.Text = "电商订单查询";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmMallBillView_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tctlData.ResumeLayout(false);
            this.tpgClass.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.binDetail)).EndInit();
            this.tpgView.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.pnl_DataList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridPos)).EndInit();
            this.pnl_Head.ResumeLayout(false);
            this.pnl_Head.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.DateTimePicker dt2;
        private System.Windows.Forms.DateTimePicker dt1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabControl tctlData;
        private System.Windows.Forms.TabPage tpgView;
        private System.Windows.Forms.DataGridView gridPos;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button btn_Print;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox txtBillNo;
        private System.Windows.Forms.Label lblBillNo;
        private System.Windows.Forms.TabPage tpgClass;
        private System.Windows.Forms.DataGridView gridList;
        private System.Windows.Forms.TextBox txt_Members;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox chb_priveFlag;
        private System.Windows.Forms.Button btn_PrintAll;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cboState;
        public System.Windows.Forms.BindingSource binDetail;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RichTextBox rtb_FMessage;
        private System.Windows.Forms.RichTextBox rtb_FReason;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel pnl_DataList;
        private System.Windows.Forms.Panel pnl_Head;
        private System.Windows.Forms.TextBox txt_FAddress;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txt_FTelephone;
        private System.Windows.Forms.TextBox txt_FConsignee;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.DataGridViewTextBoxColumn KInterID;
        private System.Windows.Forms.DataGridViewTextBoxColumn FCheckFlag;
        private System.Windows.Forms.DataGridViewTextBoxColumn FApproveFlag;
        private System.Windows.Forms.DataGridViewTextBoxColumn FStateID;
        private System.Windows.Forms.DataGridViewTextBoxColumn FDataType;
        private System.Windows.Forms.DataGridViewButtonColumn btnModify;
        private System.Windows.Forms.DataGridViewTextBoxColumn FState;
        private System.Windows.Forms.DataGridViewTextBoxColumn FBillNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn FRealAmount;
        private System.Windows.Forms.DataGridViewTextBoxColumn FConsignee;
        private System.Windows.Forms.DataGridViewTextBoxColumn FTelephone;
        private System.Windows.Forms.DataGridViewTextBoxColumn FAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn FShipping;
        private System.Windows.Forms.DataGridViewTextBoxColumn FShippingAmt;
        private System.Windows.Forms.DataGridViewTextBoxColumn FDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn FMessage;
        private System.Windows.Forms.DataGridViewButtonColumn btnModifyN;
        private System.Windows.Forms.DataGridViewTextBoxColumn g1KInterID;
        private System.Windows.Forms.DataGridViewTextBoxColumn vFBillNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn vFDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn FNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn prtm;
        private System.Windows.Forms.DataGridViewTextBoxColumn prmc;
        private System.Windows.Forms.DataGridViewTextBoxColumn ggxh;
        private System.Windows.Forms.DataGridViewTextBoxColumn UnitName;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFQty;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFActualPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFRealAmount;
    }
}
