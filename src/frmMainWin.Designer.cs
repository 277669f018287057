namespace POS
{
    partial class frmMainWin
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle gridHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle gridRowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle numberStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.binMaster = new System.Windows.Forms.BindingSource(this.components);
            this.binDetail = new System.Windows.Forms.BindingSource(this.components);
            this.binGoodsList = new System.Windows.Forms.BindingSource(this.components);
            this.tmrStatus = new System.Windows.Forms.Timer(this.components);
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblSeller = new System.Windows.Forms.Label();
            this.lblVIP = new System.Windows.Forms.Label();
            this.lbTip = new System.Windows.Forms.Label();
            this.lblBillNo = new System.Windows.Forms.Label();
            this.txtBillNo = new System.Windows.Forms.TextBox();
            this.lblCardNo = new System.Windows.Forms.Label();
            this.txtCardNo = new System.Windows.Forms.TextBox();
            this.lblVipName = new System.Windows.Forms.Label();
            this.txtVipName = new System.Windows.Forms.TextBox();
            this.lblSpareFs = new System.Windows.Forms.Label();
            this.txtSpareFs = new System.Windows.Forms.TextBox();
            this.txtGetQty = new System.Windows.Forms.TextBox();
            this.btn_NewBill = new System.Windows.Forms.Button();
            this.pnlData = new System.Windows.Forms.Panel();
            this.gridPos = new System.Windows.Forms.DataGridView();
            this.colEntryNO = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colGgxh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUnitName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFActualPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFDiscount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFActualAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlData_FooterL = new System.Windows.Forms.Panel();
            this.lblHotKeys = new System.Windows.Forms.Label();
            this.pnlData_FooterS = new System.Windows.Forms.Panel();
            this.lbl_input1 = new System.Windows.Forms.Label();
            this.pnlData_FooterQty = new System.Windows.Forms.Panel();
            this.lblScaleTitle = new System.Windows.Forms.Label();
            this.lblScaleQty = new System.Windows.Forms.Label();
            this.pnlChange = new System.Windows.Forms.Panel();
            this.lblChangeTitle = new System.Windows.Forms.Label();
            this.lblChange = new System.Windows.Forms.Label();
            this.pnlData_Footer = new System.Windows.Forms.Panel();
            this.lbl_Title_Qty = new System.Windows.Forms.Label();
            this.lbQty = new System.Windows.Forms.Label();
            this.lbl_Title_Amount = new System.Windows.Forms.Label();
            this.lblAmount = new System.Windows.Forms.Label();
            this.lbl_Title_RealAmt = new System.Windows.Forms.Label();
            this.lbMoney = new System.Windows.Forms.Label();
            this.pnlGoods = new System.Windows.Forms.Panel();
            this.lvw_Help = new System.Windows.Forms.ListView();
            this.colHelpKey = new System.Windows.Forms.ColumnHeader();
            this.colHelpName = new System.Windows.Forms.ColumnHeader();
            this.pnlGoods_List = new System.Windows.Forms.Panel();
            this.pcGoods = new ControlLib.KsPagePanel();
            this.pnlGoodsPage = new System.Windows.Forms.Panel();
            this.btnFirstpage = new System.Windows.Forms.Button();
            this.btnLastPage = new System.Windows.Forms.Button();
            this.btnNextPage = new System.Windows.Forms.Button();
            this.btnEndPage = new System.Windows.Forms.Button();
            this.pnlSmallType = new System.Windows.Forms.Panel();
            this.pcSmallType = new ControlLib.KsPagePanel();
            this.btnSmallPre = new System.Windows.Forms.Button();
            this.btnSmallNext = new System.Windows.Forms.Button();
            this.pnlBigType = new System.Windows.Forms.Panel();
            this.pcType = new ControlLib.KsPagePanel();
            this.btnBigPre = new System.Windows.Forms.Button();
            this.btnBigNext = new System.Windows.Forms.Button();
            this.kbt_refresh = new ControlLib.KsButton();
            this.pnlGoods_Scan = new System.Windows.Forms.Panel();
            this.pnlGoods_Scan_Keyb = new System.Windows.Forms.Panel();
            this.txtSendKey = new System.Windows.Forms.TextBox();
            this.tlpKeyb = new System.Windows.Forms.TableLayoutPanel();
            this.btn_Seven = new System.Windows.Forms.Button();
            this.btn_Eight = new System.Windows.Forms.Button();
            this.btn_Nine = new System.Windows.Forms.Button();
            this.btnBackSpace = new System.Windows.Forms.Button();
            this.btn_Four = new System.Windows.Forms.Button();
            this.btn_Five = new System.Windows.Forms.Button();
            this.btn_Six = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btn_One = new System.Windows.Forms.Button();
            this.btn_Two = new System.Windows.Forms.Button();
            this.btn_Three = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btn_Zero = new System.Windows.Forms.Button();
            this.btn_DoubleZero = new System.Windows.Forms.Button();
            this.btn_Dot = new System.Windows.Forms.Button();
            this.DGV_GoodsList = new System.Windows.Forms.DataGridView();
            this.FItemID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colGoodsFNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colGoodsPrmc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colGoodsLsj = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlCommand = new System.Windows.Forms.Panel();
            this.lbl_Input = new System.Windows.Forms.Label();
            this.btnQty = new ControlLib.KsButton();
            this.btnPrice = new ControlLib.KsButton();
            this.btnAmount = new ControlLib.KsButton();
            this.btnDis = new ControlLib.KsButton();
            this.btnDisAll = new ControlLib.KsButton();
            this.btnDel = new ControlLib.KsButton();
            this.btnCancel = new ControlLib.KsButton();
            this.btnVIP = new ControlLib.KsButton();
            this.btnGoods = new ControlLib.KsButton();
            this.btnOther = new ControlLib.KsButton();
            this.button1 = new ControlLib.KsButton();
            this.btnBalance = new ControlLib.KsButton();
            this.btnExit = new ControlLib.KsButton();
            ((System.ComponentModel.ISupportInitialize)(this.binMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.binDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.binGoodsList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_GoodsList)).BeginInit();
            this.pnlTop.SuspendLayout();
            this.pnlData.SuspendLayout();
            this.pnlData_FooterL.SuspendLayout();
            this.pnlData_FooterS.SuspendLayout();
            this.pnlData_FooterQty.SuspendLayout();
            this.pnlChange.SuspendLayout();
            this.pnlData_Footer.SuspendLayout();
            this.pnlGoods.SuspendLayout();
            this.pnlGoods_List.SuspendLayout();
            this.pnlGoodsPage.SuspendLayout();
            this.pnlSmallType.SuspendLayout();
            this.pnlBigType.SuspendLayout();
            this.pnlGoods_Scan.SuspendLayout();
            this.pnlGoods_Scan_Keyb.SuspendLayout();
            this.tlpKeyb.SuspendLayout();
            this.pnlCommand.SuspendLayout();
            this.SuspendLayout();
            // 
            // binDetail
            // 
            this.binDetail.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.binDetail_ListChanged);
            // 
            // tmrStatus
            // 
            this.tmrStatus.Enabled = true;
            this.tmrStatus.Interval = 60000;
            this.tmrStatus.Tick += new System.EventHandler(this.tmrStatus_Tick);
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            this.pnlTop.Controls.Add(this.lblSeller);
            this.pnlTop.Controls.Add(this.lblVIP);
            this.pnlTop.Controls.Add(this.lbTip);
            this.pnlTop.Controls.Add(this.lblBillNo);
            this.pnlTop.Controls.Add(this.txtBillNo);
            this.pnlTop.Controls.Add(this.lblCardNo);
            this.pnlTop.Controls.Add(this.txtCardNo);
            this.pnlTop.Controls.Add(this.lblVipName);
            this.pnlTop.Controls.Add(this.txtVipName);
            this.pnlTop.Controls.Add(this.lblSpareFs);
            this.pnlTop.Controls.Add(this.txtSpareFs);
            this.pnlTop.Controls.Add(this.txtGetQty);
            this.pnlTop.Controls.Add(this.btn_NewBill);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pnlTop.ForeColor = System.Drawing.Color.White;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1024, 72);
            this.pnlTop.TabIndex = 1;
            // 
            // lblSeller
            // 
            this.lblSeller.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblSeller.Location = new System.Drawing.Point(10, 8);
            this.lblSeller.Name = "lblSeller";
            this.lblSeller.Size = new System.Drawing.Size(230, 24);
            this.lblSeller.Text = "营业员:";
            this.lblSeller.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSeller.Click += new System.EventHandler(this.lblSeller_Click);
            // 
            // lblVIP
            // 
            this.lblVIP.Location = new System.Drawing.Point(250, 8);
            this.lblVIP.Name = "lblVIP";
            this.lblVIP.Size = new System.Drawing.Size(260, 24);
            this.lblVIP.Text = "会  员:";
            this.lblVIP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbTip
            // 
            this.lbTip.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTip.ForeColor = System.Drawing.Color.Yellow;
            this.lbTip.Location = new System.Drawing.Point(520, 4);
            this.lbTip.Name = "lbTip";
            this.lbTip.Size = new System.Drawing.Size(90, 30);
            this.lbTip.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBillNo
            // 
            this.lblBillNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBillNo.Location = new System.Drawing.Point(760, 8);
            this.lblBillNo.Name = "lblBillNo";
            this.lblBillNo.Size = new System.Drawing.Size(56, 24);
            this.lblBillNo.Text = "单号:";
            this.lblBillNo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtBillNo
            // 
            this.txtBillNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBillNo.Location = new System.Drawing.Point(818, 6);
            this.txtBillNo.Name = "txtBillNo";
            this.txtBillNo.ReadOnly = true;
            this.txtBillNo.Size = new System.Drawing.Size(196, 26);
            this.txtBillNo.TabStop = false;
            // 
            // lblCardNo
            // 
            this.lblCardNo.Location = new System.Drawing.Point(10, 40);
            this.lblCardNo.Name = "lblCardNo";
            this.lblCardNo.Size = new System.Drawing.Size(56, 24);
            this.lblCardNo.Text = "卡号:";
            this.lblCardNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtCardNo
            // 
            this.txtCardNo.Location = new System.Drawing.Point(66, 38);
            this.txtCardNo.Name = "txtCardNo";
            this.txtCardNo.ReadOnly = true;
            this.txtCardNo.Size = new System.Drawing.Size(170, 26);
            this.txtCardNo.TabStop = false;
            this.txtCardNo.Tag = "0";
            // 
            // lblVipName
            // 
            this.lblVipName.Location = new System.Drawing.Point(250, 40);
            this.lblVipName.Name = "lblVipName";
            this.lblVipName.Size = new System.Drawing.Size(56, 24);
            this.lblVipName.Text = "姓名:";
            this.lblVipName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtVipName
            // 
            this.txtVipName.Location = new System.Drawing.Point(306, 38);
            this.txtVipName.Name = "txtVipName";
            this.txtVipName.ReadOnly = true;
            this.txtVipName.Size = new System.Drawing.Size(130, 26);
            this.txtVipName.TabStop = false;
            // 
            // lblSpareFs
            // 
            this.lblSpareFs.Location = new System.Drawing.Point(450, 40);
            this.lblSpareFs.Name = "lblSpareFs";
            this.lblSpareFs.Size = new System.Drawing.Size(56, 24);
            this.lblSpareFs.Text = "积分:";
            this.lblSpareFs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtSpareFs
            // 
            this.txtSpareFs.Location = new System.Drawing.Point(506, 38);
            this.txtSpareFs.Name = "txtSpareFs";
            this.txtSpareFs.ReadOnly = true;
            this.txtSpareFs.Size = new System.Drawing.Size(110, 26);
            this.txtSpareFs.TabStop = false;
            // 
            // txtGetQty
            // 
            this.txtGetQty.Location = new System.Drawing.Point(630, 38);
            this.txtGetQty.Name = "txtGetQty";
            this.txtGetQty.Size = new System.Drawing.Size(40, 26);
            this.txtGetQty.TabStop = false;
            this.txtGetQty.Text = "1";
            this.txtGetQty.Visible = false;
            this.txtGetQty.TextChanged += new System.EventHandler(this.txtGetQty_TextChanged);
            // 
            // btn_NewBill
            // 
            this.btn_NewBill.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_NewBill.BackColor = System.Drawing.Color.Orange;
            this.btn_NewBill.ForeColor = System.Drawing.Color.Black;
            this.btn_NewBill.Location = new System.Drawing.Point(818, 37);
            this.btn_NewBill.Name = "btn_NewBill";
            this.btn_NewBill.Size = new System.Drawing.Size(196, 30);
            this.btn_NewBill.TabStop = false;
            this.btn_NewBill.Text = "线上订单:0";
            this.btn_NewBill.UseVisualStyleBackColor = false;
            this.btn_NewBill.Visible = false;
            this.btn_NewBill.Click += new System.EventHandler(this.btn_NewBill_Click);
            // 
            // pnlData
            // 
            this.pnlData.Controls.Add(this.gridPos);
            this.pnlData.Controls.Add(this.pnlData_FooterL);
            this.pnlData.Controls.Add(this.pnlData_FooterS);
            this.pnlData.Controls.Add(this.pnlData_FooterQty);
            this.pnlData.Controls.Add(this.pnlChange);
            this.pnlData.Controls.Add(this.pnlData_Footer);
            this.pnlData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlData.Location = new System.Drawing.Point(0, 72);
            this.pnlData.Name = "pnlData";
            this.pnlData.Size = new System.Drawing.Size(684, 636);
            this.pnlData.TabIndex = 0;
            // 
            // gridPos
            // 
            this.gridPos.AllowUserToAddRows = false;
            this.gridPos.AllowUserToDeleteRows = false;
            this.gridPos.AllowUserToResizeRows = false;
            this.gridPos.AutoGenerateColumns = false;
            this.gridPos.BackgroundColor = System.Drawing.Color.White;
            gridHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            gridHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            gridHeaderStyle.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            gridHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            this.gridPos.ColumnHeadersDefaultCellStyle = gridHeaderStyle;
            this.gridPos.ColumnHeadersHeight = 32;
            this.gridPos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colEntryNO,
            this.colFNumber,
            this.colFName,
            this.colGgxh,
            this.colUnitName,
            this.colFQty,
            this.colFPrice,
            this.colFActualPrice,
            this.colFDiscount,
            this.colFActualAmount});
            this.gridPos.DataSource = this.binDetail;
            this.gridPos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridPos.Location = new System.Drawing.Point(0, 0);
            this.gridPos.MultiSelect = false;
            this.gridPos.Name = "gridPos";
            this.gridPos.ReadOnly = true;
            this.gridPos.RowHeadersVisible = false;
            gridRowsStyle.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gridPos.RowsDefaultCellStyle = gridRowsStyle;
            this.gridPos.RowTemplate.Height = 30;
            this.gridPos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridPos.Size = new System.Drawing.Size(684, 424);
            this.gridPos.TabStop = false;
            // 
            // colEntryNO
            // 
            this.colEntryNO.DataPropertyName = "mEntryNO";
            this.colEntryNO.HeaderText = "序号";
            this.colEntryNO.Name = "mEntryNO";
            this.colEntryNO.Width = 45;
            // 
            // colFNumber
            // 
            this.colFNumber.DataPropertyName = "mFNumber";
            this.colFNumber.HeaderText = "编码";
            this.colFNumber.Name = "mFNumber";
            this.colFNumber.Width = 100;
            // 
            // colFName
            // 
            this.colFName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colFName.DataPropertyName = "mFName";
            this.colFName.HeaderText = "品名";
            this.colFName.MinimumWidth = 100;
            this.colFName.Name = "mFName";
            // 
            // colGgxh
            // 
            this.colGgxh.DataPropertyName = "ggxh";
            this.colGgxh.HeaderText = "规格";
            this.colGgxh.Name = "ggxh";
            this.colGgxh.Width = 60;
            // 
            // colUnitName
            // 
            this.colUnitName.DataPropertyName = "mUnitName";
            this.colUnitName.HeaderText = "单位";
            this.colUnitName.Name = "mUnitName";
            this.colUnitName.Width = 45;
            // 
            // colFQty
            // 
            numberStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            numberStyle.Format = "#0.00##";
            this.colFQty.DataPropertyName = "mFQty";
            this.colFQty.DefaultCellStyle = numberStyle;
            this.colFQty.HeaderText = "数量";
            this.colFQty.Name = "mFQty";
            this.colFQty.Width = 65;
            // 
            // colFPrice
            // 
            this.colFPrice.DataPropertyName = "mFPrice";
            this.colFPrice.DefaultCellStyle = numberStyle;
            this.colFPrice.HeaderText = "原价";
            this.colFPrice.Name = "mFPrice";
            this.colFPrice.Width = 65;
            // 
            // colFActualPrice
            // 
            this.colFActualPrice.DataPropertyName = "mFActualPrice";
            this.colFActualPrice.DefaultCellStyle = numberStyle;
            this.colFActualPrice.HeaderText = "售价";
            this.colFActualPrice.Name = "mFActualPrice";
            this.colFActualPrice.Width = 65;
            // 
            // colFDiscount
            // 
            this.colFDiscount.DataPropertyName = "mFDiscount";
            this.colFDiscount.DefaultCellStyle = numberStyle;
            this.colFDiscount.HeaderText = "折扣";
            this.colFDiscount.Name = "mFDiscount";
            this.colFDiscount.Width = 55;
            // 
            // colFActualAmount
            // 
            this.colFActualAmount.DataPropertyName = "mFActualAmount";
            this.colFActualAmount.DefaultCellStyle = numberStyle;
            this.colFActualAmount.HeaderText = "金额";
            this.colFActualAmount.Name = "mFActualAmount";
            this.colFActualAmount.Width = 75;
            // 
            // pnlData_FooterL
            // 
            this.pnlData_FooterL.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(240)))), ((int)(((byte)(250)))));
            this.pnlData_FooterL.Controls.Add(this.lblHotKeys);
            this.pnlData_FooterL.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlData_FooterL.Name = "pnlData_FooterL";
            this.pnlData_FooterL.Size = new System.Drawing.Size(684, 56);
            this.pnlData_FooterL.Visible = false;
            // 
            // lblHotKeys
            // 
            this.lblHotKeys.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHotKeys.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblHotKeys.Name = "lblHotKeys";
            this.lblHotKeys.Padding = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.lblHotKeys.Text = "F5 查找商品  F7 会员  F9 快捷现金  F10 快捷会员  F11 挂单  F12 取单\r\nInsert 其它功能  * 数量  / 折扣  Delete 删除  F6 取消交易  Esc 退出";
            // 
            // pnlData_FooterS
            // 
            this.pnlData_FooterS.Controls.Add(this.lbl_input1);
            this.pnlData_FooterS.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlData_FooterS.Name = "pnlData_FooterS";
            this.pnlData_FooterS.Size = new System.Drawing.Size(684, 50);
            this.pnlData_FooterS.Visible = false;
            // 
            // lbl_input1
            // 
            this.lbl_input1.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_input1.Location = new System.Drawing.Point(0, 10);
            this.lbl_input1.Name = "lbl_input1";
            this.lbl_input1.Size = new System.Drawing.Size(110, 28);
            this.lbl_input1.Text = "商品编码:";
            this.lbl_input1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnlData_FooterQty
            // 
            this.pnlData_FooterQty.Controls.Add(this.lblScaleTitle);
            this.pnlData_FooterQty.Controls.Add(this.lblScaleQty);
            this.pnlData_FooterQty.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlData_FooterQty.Name = "pnlData_FooterQty";
            this.pnlData_FooterQty.Size = new System.Drawing.Size(684, 44);
            this.pnlData_FooterQty.Visible = false;
            // 
            // lblScaleTitle
            // 
            this.lblScaleTitle.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblScaleTitle.Location = new System.Drawing.Point(0, 8);
            this.lblScaleTitle.Name = "lblScaleTitle";
            this.lblScaleTitle.Size = new System.Drawing.Size(110, 28);
            this.lblScaleTitle.Text = "称重(kg):";
            this.lblScaleTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblScaleQty
            // 
            this.lblScaleQty.Font = new System.Drawing.Font("宋体", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblScaleQty.ForeColor = System.Drawing.Color.Blue;
            this.lblScaleQty.Location = new System.Drawing.Point(112, 4);
            this.lblScaleQty.Name = "lblScaleQty";
            this.lblScaleQty.Size = new System.Drawing.Size(200, 36);
            this.lblScaleQty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlChange
            // 
            this.pnlChange.BackColor = System.Drawing.Color.LightYellow;
            this.pnlChange.Controls.Add(this.lblChangeTitle);
            this.pnlChange.Controls.Add(this.lblChange);
            this.pnlChange.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlChange.Name = "pnlChange";
            this.pnlChange.Size = new System.Drawing.Size(684, 56);
            this.pnlChange.Visible = false;
            // 
            // lblChangeTitle
            // 
            this.lblChangeTitle.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblChangeTitle.Location = new System.Drawing.Point(0, 10);
            this.lblChangeTitle.Name = "lblChangeTitle";
            this.lblChangeTitle.Size = new System.Drawing.Size(110, 36);
            this.lblChangeTitle.Text = "找  零:";
            this.lblChangeTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblChange
            // 
            this.lblChange.Font = new System.Drawing.Font("宋体", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblChange.ForeColor = System.Drawing.Color.Red;
            this.lblChange.Location = new System.Drawing.Point(112, 4);
            this.lblChange.Name = "lblChange";
            this.lblChange.Size = new System.Drawing.Size(260, 48);
            this.lblChange.Text = "0.00";
            this.lblChange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlData_Footer
            // 
            this.pnlData_Footer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(240)))), ((int)(((byte)(250)))));
            this.pnlData_Footer.Controls.Add(this.lbl_Title_Qty);
            this.pnlData_Footer.Controls.Add(this.lbQty);
            this.pnlData_Footer.Controls.Add(this.lbl_Title_Amount);
            this.pnlData_Footer.Controls.Add(this.lblAmount);
            this.pnlData_Footer.Controls.Add(this.lbl_Title_RealAmt);
            this.pnlData_Footer.Controls.Add(this.lbMoney);
            this.pnlData_Footer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlData_Footer.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pnlData_Footer.Name = "pnlData_Footer";
            this.pnlData_Footer.Size = new System.Drawing.Size(684, 80);
            // 
            // lbl_Title_Qty
            // 
            this.lbl_Title_Qty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Title_Qty.Location = new System.Drawing.Point(184, 4);
            this.lbl_Title_Qty.Name = "lbl_Title_Qty";
            this.lbl_Title_Qty.Size = new System.Drawing.Size(140, 22);
            this.lbl_Title_Qty.Text = "数  量";
            // 
            // lbQty
            // 
            this.lbQty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbQty.Font = new System.Drawing.Font("宋体", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbQty.Location = new System.Drawing.Point(184, 28);
            this.lbQty.Name = "lbQty";
            this.lbQty.Size = new System.Drawing.Size(145, 48);
            this.lbQty.Text = "0";
            this.lbQty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_Title_Amount
            // 
            this.lbl_Title_Amount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Title_Amount.Location = new System.Drawing.Point(334, 4);
            this.lbl_Title_Amount.Name = "lbl_Title_Amount";
            this.lbl_Title_Amount.Size = new System.Drawing.Size(170, 22);
            this.lbl_Title_Amount.Text = "金  额";
            // 
            // lblAmount
            // 
            this.lblAmount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAmount.Font = new System.Drawing.Font("宋体", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblAmount.Location = new System.Drawing.Point(334, 28);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Size = new System.Drawing.Size(175, 48);
            this.lblAmount.Text = "0.00";
            this.lblAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_Title_RealAmt
            // 
            this.lbl_Title_RealAmt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Title_RealAmt.Location = new System.Drawing.Point(514, 4);
            this.lbl_Title_RealAmt.Name = "lbl_Title_RealAmt";
            this.lbl_Title_RealAmt.Size = new System.Drawing.Size(160, 22);
            this.lbl_Title_RealAmt.Text = "应  收";
            // 
            // lbMoney
            // 
            this.lbMoney.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbMoney.Font = new System.Drawing.Font("宋体", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbMoney.ForeColor = System.Drawing.Color.Red;
            this.lbMoney.Location = new System.Drawing.Point(514, 28);
            this.lbMoney.Name = "lbMoney";
            this.lbMoney.Size = new System.Drawing.Size(166, 48);
            this.lbMoney.Text = "0.00";
            this.lbMoney.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlGoods
            // 
            this.pnlGoods.Controls.Add(this.lvw_Help);
            this.pnlGoods.Controls.Add(this.pnlGoods_List);
            this.pnlGoods.Controls.Add(this.pnlGoods_Scan);
            this.pnlGoods.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlGoods.Location = new System.Drawing.Point(684, 72);
            this.pnlGoods.Name = "pnlGoods";
            this.pnlGoods.Size = new System.Drawing.Size(340, 636);
            this.pnlGoods.TabIndex = 2;
            // 
            // lvw_Help
            // 
            this.lvw_Help.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colHelpKey,
            this.colHelpName});
            this.lvw_Help.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvw_Help.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lvw_Help.FullRowSelect = true;
            this.lvw_Help.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvw_Help.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            new System.Windows.Forms.ListViewItem(new string[] { "F1", "帮助" }),
            new System.Windows.Forms.ListViewItem(new string[] { "F2", "整单退货" }),
            new System.Windows.Forms.ListViewItem(new string[] { "F3", "单品退货" }),
            new System.Windows.Forms.ListViewItem(new string[] { "F4", "赠送" }),
            new System.Windows.Forms.ListViewItem(new string[] { "F5", "查找商品" }),
            new System.Windows.Forms.ListViewItem(new string[] { "F6", "取消交易" }),
            new System.Windows.Forms.ListViewItem(new string[] { "F7", "会员" }),
            new System.Windows.Forms.ListViewItem(new string[] { "F9", "快捷现金" }),
            new System.Windows.Forms.ListViewItem(new string[] { "F10", "快捷会员" }),
            new System.Windows.Forms.ListViewItem(new string[] { "F8", "打开钱箱" }),
            new System.Windows.Forms.ListViewItem(new string[] { "F11", "挂单" }),
            new System.Windows.Forms.ListViewItem(new string[] { "F12", "取单" }),
            new System.Windows.Forms.ListViewItem(new string[] { "Enter", "确认/结算" }),
            new System.Windows.Forms.ListViewItem(new string[] { "*", "数量" }),
            new System.Windows.Forms.ListViewItem(new string[] { "Home", "单价" }),
            new System.Windows.Forms.ListViewItem(new string[] { "End", "金额" }),
            new System.Windows.Forms.ListViewItem(new string[] { "/", "单品折扣" }),
            new System.Windows.Forms.ListViewItem(new string[] { "=", "整单折扣" }),
            new System.Windows.Forms.ListViewItem(new string[] { "Delete", "删除" }),
            new System.Windows.Forms.ListViewItem(new string[] { "+", "打印小票" }),
            new System.Windows.Forms.ListViewItem(new string[] { "Insert", "其它功能" }),
            new System.Windows.Forms.ListViewItem(new string[] { "PgUp", "交班" }),
            new System.Windows.Forms.ListViewItem(new string[] { "PgDn", "营业员" }),
            new System.Windows.Forms.ListViewItem(new string[] { "Ctrl+F5", "库存查询" }),
            new System.Windows.Forms.ListViewItem(new string[] { "Ctrl+F6", "联网/脱网" }),
            new System.Windows.Forms.ListViewItem(new string[] { "Ctrl+F7", "会员礼品" }),
            new System.Windows.Forms.ListViewItem(new string[] { "Esc", "退出" })});
            this.lvw_Help.MultiSelect = false;
            this.lvw_Help.Name = "lvw_Help";
            this.lvw_Help.TabStop = false;
            this.lvw_Help.View = System.Windows.Forms.View.Details;
            this.lvw_Help.Visible = false;
            // 
            // colHelpKey
            // 
            this.colHelpKey.Text = "按键";
            this.colHelpKey.Width = 72;
            // 
            // colHelpName
            // 
            this.colHelpName.Text = "功能";
            this.colHelpName.Width = 90;
            // 
            // pnlGoods_List
            // 
            this.pnlGoods_List.Controls.Add(this.pcGoods);
            this.pnlGoods_List.Controls.Add(this.pnlGoodsPage);
            this.pnlGoods_List.Controls.Add(this.pnlSmallType);
            this.pnlGoods_List.Controls.Add(this.pnlBigType);
            this.pnlGoods_List.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGoods_List.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pnlGoods_List.Name = "pnlGoods_List";
            this.pnlGoods_List.Size = new System.Drawing.Size(520, 636);
            this.pnlGoods_List.Visible = false;
            // 
            // pcGoods
            // 
            this.pcGoods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pcGoods.Name = "pcGoods";
            this.pcGoods.TabStop = false;
            // 
            // pnlGoodsPage
            // 
            this.pnlGoodsPage.Controls.Add(this.btnFirstpage);
            this.pnlGoodsPage.Controls.Add(this.btnLastPage);
            this.pnlGoodsPage.Controls.Add(this.btnNextPage);
            this.pnlGoodsPage.Controls.Add(this.btnEndPage);
            this.pnlGoodsPage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlGoodsPage.Name = "pnlGoodsPage";
            this.pnlGoodsPage.Size = new System.Drawing.Size(520, 52);
            // 
            // btnFirstpage
            // 
            this.btnFirstpage.Location = new System.Drawing.Point(4, 4);
            this.btnFirstpage.Name = "btnFirstpage";
            this.btnFirstpage.Size = new System.Drawing.Size(120, 44);
            this.btnFirstpage.TabStop = false;
            this.btnFirstpage.Text = "首页";
            this.btnFirstpage.Click += new System.EventHandler(this.btnFirstpage_Click);
            // 
            // btnLastPage
            // 
            this.btnLastPage.Location = new System.Drawing.Point(132, 4);
            this.btnLastPage.Name = "btnLastPage";
            this.btnLastPage.Size = new System.Drawing.Size(120, 44);
            this.btnLastPage.TabStop = false;
            this.btnLastPage.Text = "上一页";
            this.btnLastPage.Click += new System.EventHandler(this.btnLastPage_Click);
            // 
            // btnNextPage
            // 
            this.btnNextPage.Location = new System.Drawing.Point(260, 4);
            this.btnNextPage.Name = "btnNextPage";
            this.btnNextPage.Size = new System.Drawing.Size(120, 44);
            this.btnNextPage.TabStop = false;
            this.btnNextPage.Text = "下一页";
            this.btnNextPage.Click += new System.EventHandler(this.btnNextPage_Click);
            // 
            // btnEndPage
            // 
            this.btnEndPage.Location = new System.Drawing.Point(388, 4);
            this.btnEndPage.Name = "btnEndPage";
            this.btnEndPage.Size = new System.Drawing.Size(120, 44);
            this.btnEndPage.TabStop = false;
            this.btnEndPage.Text = "末页";
            this.btnEndPage.Click += new System.EventHandler(this.btnEndPage_Click);
            // 
            // pnlSmallType
            // 
            this.pnlSmallType.Controls.Add(this.pcSmallType);
            this.pnlSmallType.Controls.Add(this.btnSmallPre);
            this.pnlSmallType.Controls.Add(this.btnSmallNext);
            this.pnlSmallType.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSmallType.Name = "pnlSmallType";
            this.pnlSmallType.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.pnlSmallType.Size = new System.Drawing.Size(520, 64);
            // 
            // pcSmallType
            // 
            this.pcSmallType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pcSmallType.Name = "pcSmallType";
            this.pcSmallType.TabStop = false;
            // 
            // btnSmallPre
            // 
            this.btnSmallPre.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnSmallPre.Name = "btnSmallPre";
            this.btnSmallPre.Size = new System.Drawing.Size(44, 60);
            this.btnSmallPre.TabStop = false;
            this.btnSmallPre.Text = "<";
            this.btnSmallPre.Click += new System.EventHandler(this.btnSmallPre_Click);
            // 
            // btnSmallNext
            // 
            this.btnSmallNext.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSmallNext.Name = "btnSmallNext";
            this.btnSmallNext.Size = new System.Drawing.Size(44, 60);
            this.btnSmallNext.TabStop = false;
            this.btnSmallNext.Text = ">";
            this.btnSmallNext.Click += new System.EventHandler(this.btnSmallNext_Click);
            // 
            // pnlBigType
            // 
            this.pnlBigType.Controls.Add(this.pcType);
            this.pnlBigType.Controls.Add(this.btnBigPre);
            this.pnlBigType.Controls.Add(this.btnBigNext);
            this.pnlBigType.Controls.Add(this.kbt_refresh);
            this.pnlBigType.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBigType.Name = "pnlBigType";
            this.pnlBigType.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.pnlBigType.Size = new System.Drawing.Size(520, 64);
            // 
            // pcType
            // 
            this.pcType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pcType.Name = "pcType";
            this.pcType.TabStop = false;
            // 
            // btnBigPre
            // 
            this.btnBigPre.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnBigPre.Name = "btnBigPre";
            this.btnBigPre.Size = new System.Drawing.Size(44, 60);
            this.btnBigPre.TabStop = false;
            this.btnBigPre.Text = "<";
            this.btnBigPre.Click += new System.EventHandler(this.btnBigPre_Click);
            // 
            // btnBigNext
            // 
            this.btnBigNext.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnBigNext.Name = "btnBigNext";
            this.btnBigNext.Size = new System.Drawing.Size(44, 60);
            this.btnBigNext.TabStop = false;
            this.btnBigNext.Text = ">";
            this.btnBigNext.Click += new System.EventHandler(this.btnBigNext_Click);
            // 
            // kbt_refresh
            // 
            this.kbt_refresh.ButtonText = "刷新";
            this.kbt_refresh.Dock = System.Windows.Forms.DockStyle.Right;
            this.kbt_refresh.Name = "kbt_refresh";
            this.kbt_refresh.Size = new System.Drawing.Size(60, 60);
            this.kbt_refresh.TabStop = false;
            this.kbt_refresh.Click += new System.EventHandler(this.btnRefresh_Click);
            this.kbt_refresh.Load += new System.EventHandler(this.kbt_refresh_Load);
            // 
            // pnlGoods_Scan
            // 
            this.pnlGoods_Scan.Controls.Add(this.pnlGoods_Scan_Keyb);
            this.pnlGoods_Scan.Controls.Add(this.DGV_GoodsList);
            this.pnlGoods_Scan.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlGoods_Scan.Name = "pnlGoods_Scan";
            this.pnlGoods_Scan.Size = new System.Drawing.Size(340, 636);
            // 
            // pnlGoods_Scan_Keyb
            // 
            this.pnlGoods_Scan_Keyb.Controls.Add(this.txtSendKey);
            this.pnlGoods_Scan_Keyb.Controls.Add(this.tlpKeyb);
            this.pnlGoods_Scan_Keyb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGoods_Scan_Keyb.Name = "pnlGoods_Scan_Keyb";
            this.pnlGoods_Scan_Keyb.Padding = new System.Windows.Forms.Padding(2, 50, 2, 2);
            this.pnlGoods_Scan_Keyb.Size = new System.Drawing.Size(340, 396);
            // 
            // txtSendKey
            // 
            this.txtSendKey.Font = new System.Drawing.Font("宋体", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtSendKey.Location = new System.Drawing.Point(2, 5);
            this.txtSendKey.Name = "txtSendKey";
            this.txtSendKey.Size = new System.Drawing.Size(328, 38);
            this.txtSendKey.TabIndex = 0;
            this.txtSendKey.TextChanged += new System.EventHandler(this.txtSendKey_TextChanged);
            this.txtSendKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtInput_KeyDown);
            this.txtSendKey.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtInput_KeyPress);
            this.txtSendKey.Leave += new System.EventHandler(this.txtSendKey_Leave);
            // 
            // tlpKeyb
            // 
            this.tlpKeyb.ColumnCount = 4;
            this.tlpKeyb.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpKeyb.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpKeyb.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpKeyb.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpKeyb.Controls.Add(this.btn_Seven, 0, 0);
            this.tlpKeyb.Controls.Add(this.btn_Eight, 1, 0);
            this.tlpKeyb.Controls.Add(this.btn_Nine, 2, 0);
            this.tlpKeyb.Controls.Add(this.btnBackSpace, 3, 0);
            this.tlpKeyb.Controls.Add(this.btn_Four, 0, 1);
            this.tlpKeyb.Controls.Add(this.btn_Five, 1, 1);
            this.tlpKeyb.Controls.Add(this.btn_Six, 2, 1);
            this.tlpKeyb.Controls.Add(this.btnClear, 3, 1);
            this.tlpKeyb.Controls.Add(this.btn_One, 0, 2);
            this.tlpKeyb.Controls.Add(this.btn_Two, 1, 2);
            this.tlpKeyb.Controls.Add(this.btn_Three, 2, 2);
            this.tlpKeyb.Controls.Add(this.btnOK, 3, 2);
            this.tlpKeyb.Controls.Add(this.btn_Zero, 0, 3);
            this.tlpKeyb.Controls.Add(this.btn_DoubleZero, 1, 3);
            this.tlpKeyb.Controls.Add(this.btn_Dot, 2, 3);
            this.tlpKeyb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpKeyb.Font = new System.Drawing.Font("宋体", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tlpKeyb.Name = "tlpKeyb";
            this.tlpKeyb.RowCount = 4;
            this.tlpKeyb.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpKeyb.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpKeyb.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpKeyb.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpKeyb.SetRowSpan(this.btnOK, 2);
            // 
            // btn_Seven .. btn_Dot: 小键盘, 共用 btn_One_Click
            // 
            this.btn_Seven.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_Seven.Name = "btn_Seven";
            this.btn_Seven.TabStop = false;
            this.btn_Seven.Text = "7";
            this.btn_Seven.Click += new System.EventHandler(this.btn_One_Click);
            this.btn_Eight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_Eight.Name = "btn_Eight";
            this.btn_Eight.TabStop = false;
            this.btn_Eight.Text = "8";
            this.btn_Eight.Click += new System.EventHandler(this.btn_One_Click);
            this.btn_Nine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_Nine.Name = "btn_Nine";
            this.btn_Nine.TabStop = false;
            this.btn_Nine.Text = "9";
            this.btn_Nine.Click += new System.EventHandler(this.btn_One_Click);
            this.btn_Four.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_Four.Name = "btn_Four";
            this.btn_Four.TabStop = false;
            this.btn_Four.Text = "4";
            this.btn_Four.Click += new System.EventHandler(this.btn_One_Click);
            this.btn_Five.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_Five.Name = "btn_Five";
            this.btn_Five.TabStop = false;
            this.btn_Five.Text = "5";
            this.btn_Five.Click += new System.EventHandler(this.btn_One_Click);
            this.btn_Six.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_Six.Name = "btn_Six";
            this.btn_Six.TabStop = false;
            this.btn_Six.Text = "6";
            this.btn_Six.Click += new System.EventHandler(this.btn_One_Click);
            this.btn_One.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_One.Name = "btn_One";
            this.btn_One.TabStop = false;
            this.btn_One.Text = "1";
            this.btn_One.Click += new System.EventHandler(this.btn_One_Click);
            this.btn_Two.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_Two.Name = "btn_Two";
            this.btn_Two.TabStop = false;
            this.btn_Two.Text = "2";
            this.btn_Two.Click += new System.EventHandler(this.btn_One_Click);
            this.btn_Three.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_Three.Name = "btn_Three";
            this.btn_Three.TabStop = false;
            this.btn_Three.Text = "3";
            this.btn_Three.Click += new System.EventHandler(this.btn_One_Click);
            this.btn_Zero.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_Zero.Name = "btn_Zero";
            this.btn_Zero.TabStop = false;
            this.btn_Zero.Text = "0";
            this.btn_Zero.Click += new System.EventHandler(this.btn_One_Click);
            this.btn_DoubleZero.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_DoubleZero.Name = "btn_DoubleZero";
            this.btn_DoubleZero.TabStop = false;
            this.btn_DoubleZero.Text = "00";
            this.btn_DoubleZero.Click += new System.EventHandler(this.btn_One_Click);
            this.btn_Dot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_Dot.Name = "btn_Dot";
            this.btn_Dot.TabStop = false;
            this.btn_Dot.Text = ".";
            this.btn_Dot.Click += new System.EventHandler(this.btn_One_Click);
            // 
            // btnBackSpace
            // 
            this.btnBackSpace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnBackSpace.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnBackSpace.Name = "btnBackSpace";
            this.btnBackSpace.TabStop = false;
            this.btnBackSpace.Text = "退格";
            this.btnBackSpace.Click += new System.EventHandler(this.btnBackSpace_Click);
            // 
            // btnClear
            // 
            this.btnClear.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnClear.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnClear.Name = "btnClear";
            this.btnClear.TabStop = false;
            this.btnClear.Text = "清除";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.btnOK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnOK.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOK.Name = "btnOK";
            this.btnOK.TabStop = false;
            this.btnOK.Text = "确认";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // DGV_GoodsList
            // 
            this.DGV_GoodsList.AllowUserToAddRows = false;
            this.DGV_GoodsList.AllowUserToDeleteRows = false;
            this.DGV_GoodsList.AllowUserToResizeRows = false;
            this.DGV_GoodsList.AutoGenerateColumns = false;
            this.DGV_GoodsList.BackgroundColor = System.Drawing.Color.White;
            this.DGV_GoodsList.ColumnHeadersHeight = 28;
            this.DGV_GoodsList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FItemID,
            this.colGoodsFNumber,
            this.colGoodsPrmc,
            this.colGoodsLsj});
            this.DGV_GoodsList.DataSource = this.binGoodsList;
            this.DGV_GoodsList.Dock = System.Windows.Forms.DockStyle.Top;
            this.DGV_GoodsList.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.DGV_GoodsList.MultiSelect = false;
            this.DGV_GoodsList.Name = "DGV_GoodsList";
            this.DGV_GoodsList.ReadOnly = true;
            this.DGV_GoodsList.RowHeadersVisible = false;
            this.DGV_GoodsList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DGV_GoodsList.Size = new System.Drawing.Size(340, 240);
            this.DGV_GoodsList.TabStop = false;
            this.DGV_GoodsList.DoubleClick += new System.EventHandler(this.DGV_GoodsList_DoubleClick);
            // 
            // FItemID
            // 
            this.FItemID.DataPropertyName = "FItemID";
            this.FItemID.HeaderText = "FItemID";
            this.FItemID.Name = "FItemID";
            this.FItemID.Visible = false;
            // 
            // colGoodsFNumber
            // 
            this.colGoodsFNumber.DataPropertyName = "FNumber";
            this.colGoodsFNumber.HeaderText = "编码";
            this.colGoodsFNumber.Name = "FNumber";
            this.colGoodsFNumber.Width = 100;
            // 
            // colGoodsPrmc
            // 
            this.colGoodsPrmc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colGoodsPrmc.DataPropertyName = "prmc";
            this.colGoodsPrmc.HeaderText = "品名";
            this.colGoodsPrmc.Name = "prmc";
            // 
            // colGoodsLsj
            // 
            this.colGoodsLsj.DataPropertyName = "lsj";
            this.colGoodsLsj.DefaultCellStyle = numberStyle;
            this.colGoodsLsj.HeaderText = "售价";
            this.colGoodsLsj.Name = "lsj";
            this.colGoodsLsj.Width = 70;
            // 
            // pnlCommand
            // 
            this.pnlCommand.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            this.pnlCommand.Controls.Add(this.lbl_Input);
            this.pnlCommand.Controls.Add(this.btnQty);
            this.pnlCommand.Controls.Add(this.btnPrice);
            this.pnlCommand.Controls.Add(this.btnAmount);
            this.pnlCommand.Controls.Add(this.btnDis);
            this.pnlCommand.Controls.Add(this.btnDisAll);
            this.pnlCommand.Controls.Add(this.btnDel);
            this.pnlCommand.Controls.Add(this.btnCancel);
            this.pnlCommand.Controls.Add(this.btnVIP);
            this.pnlCommand.Controls.Add(this.btnGoods);
            this.pnlCommand.Controls.Add(this.btnOther);
            this.pnlCommand.Controls.Add(this.button1);
            this.pnlCommand.Controls.Add(this.btnBalance);
            this.pnlCommand.Controls.Add(this.btnExit);
            this.pnlCommand.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlCommand.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pnlCommand.Location = new System.Drawing.Point(0, 708);
            this.pnlCommand.Name = "pnlCommand";
            this.pnlCommand.Size = new System.Drawing.Size(1024, 60);
            this.pnlCommand.TabIndex = 3;
            // 
            // lbl_Input
            // 
            this.lbl_Input.AutoSize = true;
            this.lbl_Input.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_Input.ForeColor = System.Drawing.Color.White;
            this.lbl_Input.Location = new System.Drawing.Point(20, 17);
            this.lbl_Input.Name = "lbl_Input";
            this.lbl_Input.Text = "商品编码:";
            this.lbl_Input.Visible = false;
            // 
            // btnQty .. btnExit: 命令按钮
            // 
            this.btnQty.ButtonText = "数量";
            this.btnQty.Location = new System.Drawing.Point(4, 5);
            this.btnQty.Name = "btnQty";
            this.btnQty.Size = new System.Drawing.Size(74, 50);
            this.btnQty.TabStop = false;
            this.btnQty.Click += new System.EventHandler(this.btnQty_Click);
            this.btnPrice.ButtonText = "单价";
            this.btnPrice.Location = new System.Drawing.Point(82, 5);
            this.btnPrice.Name = "btnPrice";
            this.btnPrice.Size = new System.Drawing.Size(74, 50);
            this.btnPrice.TabStop = false;
            this.btnPrice.Click += new System.EventHandler(this.btnPrice_Click);
            this.btnAmount.ButtonText = "金额";
            this.btnAmount.Location = new System.Drawing.Point(160, 5);
            this.btnAmount.Name = "btnAmount";
            this.btnAmount.Size = new System.Drawing.Size(74, 50);
            this.btnAmount.TabStop = false;
            this.btnAmount.Click += new System.EventHandler(this.btnAmount_Click);
            this.btnDis.ButtonText = "单品折扣";
            this.btnDis.Location = new System.Drawing.Point(238, 5);
            this.btnDis.Name = "btnDis";
            this.btnDis.Size = new System.Drawing.Size(74, 50);
            this.btnDis.TabStop = false;
            this.btnDis.Click += new System.EventHandler(this.btnDis_Click);
            this.btnDisAll.ButtonText = "整单折扣";
            this.btnDisAll.Location = new System.Drawing.Point(316, 5);
            this.btnDisAll.Name = "btnDisAll";
            this.btnDisAll.Size = new System.Drawing.Size(74, 50);
            this.btnDisAll.TabStop = false;
            this.btnDisAll.Click += new System.EventHandler(this.btnDisAll_Click);
            this.btnDel.ButtonText = "删除";
            this.btnDel.Location = new System.Drawing.Point(394, 5);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(74, 50);
            this.btnDel.TabStop = false;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            this.btnCancel.ButtonText = "取消交易";
            this.btnCancel.Location = new System.Drawing.Point(472, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(74, 50);
            this.btnCancel.TabStop = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnVIP.ButtonText = "会员";
            this.btnVIP.Location = new System.Drawing.Point(550, 5);
            this.btnVIP.Name = "btnVIP";
            this.btnVIP.Size = new System.Drawing.Size(74, 50);
            this.btnVIP.TabStop = false;
            this.btnVIP.Click += new System.EventHandler(this.btnVIP_Click);
            this.btnGoods.ButtonText = "选择商品";
            this.btnGoods.Location = new System.Drawing.Point(628, 5);
            this.btnGoods.Name = "btnGoods";
            this.btnGoods.Size = new System.Drawing.Size(74, 50);
            this.btnGoods.TabStop = false;
            this.btnGoods.Click += new System.EventHandler(this.btnGoods_Click);
            this.btnOther.ButtonText = "其它功能";
            this.btnOther.Location = new System.Drawing.Point(706, 5);
            this.btnOther.Name = "btnOther";
            this.btnOther.Size = new System.Drawing.Size(74, 50);
            this.btnOther.TabStop = false;
            this.btnOther.Click += new System.EventHandler(this.btnOther_Click);
            this.button1.ButtonText = "线上订单";
            this.button1.Location = new System.Drawing.Point(784, 5);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(74, 50);
            this.button1.TabStop = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.btnBalance.BackColor = System.Drawing.Color.Orange;
            this.btnBalance.ButtonText = "结算";
            this.btnBalance.Location = new System.Drawing.Point(862, 5);
            this.btnBalance.Name = "btnBalance";
            this.btnBalance.Size = new System.Drawing.Size(74, 50);
            this.btnBalance.TabStop = false;
            this.btnBalance.Click += new System.EventHandler(this.btnBalance_Click);
            this.btnExit.ButtonText = "退出";
            this.btnExit.Location = new System.Drawing.Point(940, 5);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(74, 50);
            this.btnExit.TabStop = false;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // frmMainWin
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.pnlData);
            this.Controls.Add(this.pnlGoods);
            this.Controls.Add(this.pnlCommand);
            this.Controls.Add(this.pnlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "frmMainWin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "收银";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMainWin_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMainWin_FormClosed);
            this.Load += new System.EventHandler(this.frmMainWin_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMainWin_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.binMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.binDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.binGoodsList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_GoodsList)).EndInit();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlData.ResumeLayout(false);
            this.pnlData_FooterL.ResumeLayout(false);
            this.pnlData_FooterS.ResumeLayout(false);
            this.pnlData_FooterQty.ResumeLayout(false);
            this.pnlChange.ResumeLayout(false);
            this.pnlData_Footer.ResumeLayout(false);
            this.pnlGoods.ResumeLayout(false);
            this.pnlGoods_List.ResumeLayout(false);
            this.pnlGoodsPage.ResumeLayout(false);
            this.pnlSmallType.ResumeLayout(false);
            this.pnlBigType.ResumeLayout(false);
            this.pnlGoods_Scan.ResumeLayout(false);
            this.pnlGoods_Scan_Keyb.ResumeLayout(false);
            this.pnlGoods_Scan_Keyb.PerformLayout();
            this.tlpKeyb.ResumeLayout(false);
            this.pnlCommand.ResumeLayout(false);
            this.pnlCommand.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        public System.Windows.Forms.BindingSource binMaster;
        public System.Windows.Forms.BindingSource binDetail;
        public System.Windows.Forms.BindingSource binGoodsList;
        private System.Windows.Forms.Timer tmrStatus;
        private System.Windows.Forms.Panel pnlTop;
        public System.Windows.Forms.Label lblSeller;
        public System.Windows.Forms.Label lblVIP;
        public System.Windows.Forms.Label lbTip;
        private System.Windows.Forms.Label lblBillNo;
        public System.Windows.Forms.TextBox txtBillNo;
        private System.Windows.Forms.Label lblCardNo;
        public System.Windows.Forms.TextBox txtCardNo;
        private System.Windows.Forms.Label lblVipName;
        public System.Windows.Forms.TextBox txtVipName;
        private System.Windows.Forms.Label lblSpareFs;
        public System.Windows.Forms.TextBox txtSpareFs;
        public System.Windows.Forms.TextBox txtGetQty;
        public System.Windows.Forms.Button btn_NewBill;
        private System.Windows.Forms.Panel pnlData;
        public System.Windows.Forms.DataGridView gridPos;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEntryNO;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGgxh;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUnitName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFQty;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFActualPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFDiscount;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFActualAmount;
        public System.Windows.Forms.Panel pnlData_FooterL;
        private System.Windows.Forms.Label lblHotKeys;
        public System.Windows.Forms.Panel pnlData_FooterS;
        public System.Windows.Forms.Label lbl_input1;
        public System.Windows.Forms.Panel pnlData_FooterQty;
        private System.Windows.Forms.Label lblScaleTitle;
        public System.Windows.Forms.Label lblScaleQty;
        public System.Windows.Forms.Panel pnlChange;
        private System.Windows.Forms.Label lblChangeTitle;
        private System.Windows.Forms.Label lblChange;
        public System.Windows.Forms.Panel pnlData_Footer;
        public System.Windows.Forms.Label lbl_Title_Qty;
        public System.Windows.Forms.Label lbQty;
        public System.Windows.Forms.Label lbl_Title_Amount;
        public System.Windows.Forms.Label lblAmount;
        public System.Windows.Forms.Label lbl_Title_RealAmt;
        public System.Windows.Forms.Label lbMoney;
        public System.Windows.Forms.Panel pnlGoods;
        public System.Windows.Forms.ListView lvw_Help;
        private System.Windows.Forms.ColumnHeader colHelpKey;
        private System.Windows.Forms.ColumnHeader colHelpName;
        public System.Windows.Forms.Panel pnlGoods_List;
        public ControlLib.KsPagePanel pcGoods;
        private System.Windows.Forms.Panel pnlGoodsPage;
        private System.Windows.Forms.Button btnFirstpage;
        private System.Windows.Forms.Button btnLastPage;
        private System.Windows.Forms.Button btnNextPage;
        private System.Windows.Forms.Button btnEndPage;
        private System.Windows.Forms.Panel pnlSmallType;
        public ControlLib.KsPagePanel pcSmallType;
        private System.Windows.Forms.Button btnSmallPre;
        private System.Windows.Forms.Button btnSmallNext;
        private System.Windows.Forms.Panel pnlBigType;
        public ControlLib.KsPagePanel pcType;
        private System.Windows.Forms.Button btnBigPre;
        private System.Windows.Forms.Button btnBigNext;
        private ControlLib.KsButton kbt_refresh;
        public System.Windows.Forms.Panel pnlGoods_Scan;
        public System.Windows.Forms.Panel pnlGoods_Scan_Keyb;
        public System.Windows.Forms.TextBox txtSendKey;
        private System.Windows.Forms.TableLayoutPanel tlpKeyb;
        private System.Windows.Forms.Button btn_Seven;
        private System.Windows.Forms.Button btn_Eight;
        private System.Windows.Forms.Button btn_Nine;
        private System.Windows.Forms.Button btnBackSpace;
        private System.Windows.Forms.Button btn_Four;
        private System.Windows.Forms.Button btn_Five;
        private System.Windows.Forms.Button btn_Six;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btn_One;
        private System.Windows.Forms.Button btn_Two;
        private System.Windows.Forms.Button btn_Three;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btn_Zero;
        private System.Windows.Forms.Button btn_DoubleZero;
        private System.Windows.Forms.Button btn_Dot;
        public System.Windows.Forms.DataGridView DGV_GoodsList;
        private System.Windows.Forms.DataGridViewTextBoxColumn FItemID;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGoodsFNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGoodsPrmc;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGoodsLsj;
        public System.Windows.Forms.Panel pnlCommand;
        public System.Windows.Forms.Label lbl_Input;
        private ControlLib.KsButton btnQty;
        private ControlLib.KsButton btnPrice;
        private ControlLib.KsButton btnAmount;
        private ControlLib.KsButton btnDis;
        private ControlLib.KsButton btnDisAll;
        private ControlLib.KsButton btnDel;
        private ControlLib.KsButton btnCancel;
        private ControlLib.KsButton btnVIP;
        public ControlLib.KsButton btnGoods;
        private ControlLib.KsButton btnOther;
        private ControlLib.KsButton button1;
        private ControlLib.KsButton btnBalance;
        private ControlLib.KsButton btnExit;
    }
}
