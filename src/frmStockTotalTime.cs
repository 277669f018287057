/*
 * A stock lookup dialog: at Load it reads a product category table from the local database and
 * builds a category tree, then lets the user query paged stock totals from the web service by
 * category and keyword. Both query paths format a one-row local SQL select of parameters, send
 * that DataSet to RmoWebService.GetStockTotalTime and bind its first table through binDetail to
 * gridList. btnFiler_Click restarts at page 1 and sets the pager totals, while BindData, handed to
 * the pager, fetches other pages. Grid selection copies the hidden FItemID cell into txtResult,
 * which holds the chosen item when the form closes with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BaseLib;

namespace POS
{
    public class frmStockTotalTime : BaseLib.BaseForm
    {
        private System.Threading.Thread Run = null;
        private System.Threading.Thread Wait = null;
        private Loading.OpaqueCommand cmd = new Loading.OpaqueCommand();
        private sysEnum.enumRunning runState = sysEnum.enumRunning.None;
        /// <summary>
        /// Filled with pnlTool and pnlMain at Load so the two toggle methods can enable or disable
        /// the whole form body at once.
        /// </summary>
        private List<Control> stateControls = new List<Control>();

        public string TransactionID = "";
        private Dictionary<string, object> info = new Dictionary<string, object>();
        #region 窗体变量
        DataTable dtTree = null;                // 分类 
        DataTable dtGoods = null;                   // 商品

        /// <summary>
        /// Starts as "0" and is replaced by the selected node's FItemID tag; both queries format it
        /// unquoted into the parameter select, so it must be numeric text.
        /// </summary>
        string sClassID = "0";                // 当前所选分类编号
        /// <summary>
        /// Copied into ksDataPage1.PageSize only at Load, so a value set after the form has loaded
        /// does not reach the pager.
        /// </summary>
        public int sPageSize = 20;
        #endregion

        public frmStockTotalTime()
        {
            InitializeComponent();
            // The grid's columns are declared in InitializeComponent; without this, binding would
            // add a column for every field of the returned table.
            gridList.AutoGenerateColumns = false;       // 不自动添加列
        }
        /// <summary>
        /// 绑定树型分类
        /// </summary>
        private void tree_dataBind()
        {
            // Top-level categories are the rows whose ParentID is -1; if none exist the tree stays
            // empty.
            DataRow[] drType = dtTree.Select("ParentID=-1", "ParentID ASC", DataViewRowState.CurrentRows);
            if (drType.Length == 0)
            {
                return;
            }
            try
            {
                TreeNode rootNode = null;
                foreach (DataRow _rType in drType)                  // 顶层分类
                {
                    rootNode = treeView1.Nodes.Add(_rType["FName"].ToString());
                    rootNode.Tag = _rType["FItemID"].ToString();
                    // Recurses depth-first, so each root's whole subtree is built before the next
                    // root is added.
                    CreateTreeNode(ref rootNode);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("错误信息：" + ex.Message);
            }
        }
        /// <summary>
        /// 绑定分类下级
        /// </summary>
        private void CreateTreeNode(ref TreeNode tnParent)
        {
            // The parent's Tag is its FItemID text inserted unquoted, e.g. a tag of "5" gives the
            // filter "ParentID = 5"; a node with no child rows ends the recursion.
            DataRow[] drType = dtTree.Select
                (string.Format("ParentID = {0}", tnParent.Tag), "ParentID ASC", DataViewRowState.CurrentRows);
            if (drType.Length == 0) return;
            TreeNode BranchNode = null;
            foreach (DataRow _rType in drType)                  // 下级分类
            {
                BranchNode = tnParent.Nodes.Add(_rType["FName"].ToString());
                // Indexes 0 and 1 are tree01.png and tree02.png in imageList1; root nodes keep the
                // tree's default index 0 for both states.
                BranchNode.ImageIndex = 0;
                BranchNode.SelectedImageIndex = 1;
                BranchNode.Tag = _rType["FItemID"].ToString();
                CreateTreeNode(ref BranchNode);
            }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        /// <summary>
        /// 刷新数据
        /// </summary>
        private void BindData()
        {
            try
            {
                if (SysVar.sWebServiceUrl == "")
                {
                    MessageBox.Show("没有设置后台地址");
                    return;
                }
                // The select returns one row whose columns carry the query parameters; the service
                // receives this DataSet rather than separate arguments.
                string sSQL = @"Select {0} as FUserID,{1} as FStockID,{2} as FClassID,'' as FNumber,'{3}' as FName, 0 as FDatatype, {4} as FPageSize,{5} as FPageIndex,'{6}' as FIdentify";
                // Quotes in the keyword are doubled so it stays inside its string literal, e.g.
                // O'Neil becomes 'O''Neil'; the pager is 1-based and the service 0-based, so pager
                // page 3 is sent as FPageIndex 2.
                sSQL = string.Format(sSQL, SysVar.iUserID, SysVar.iStockID, sClassID, txtKey.Text.Replace("'", "''"), ksDataPage1.PageSize, ksDataPage1.PageIndex - 1, SysVar.sFIdentify);
                DataSet ds = DataHelperLocal.GetDataSet(sSQL);
                DataSet _dataSet = RmoWebService.GetStockTotalTime(ds);
                // On a null result the previous page stays bound and shown.
                if (_dataSet != null)
                {
                    dtGoods = _dataSet.Tables[0];
                    binDetail.DataSource = dtGoods;
                    gridList.DataSource = null;         //表格重新绑定，新查询的列才按 DataPropertyName 显示
                    gridList.DataSource = binDetail;
                }
                gridList.Focus();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void btnFiler_Click(object sender, EventArgs e)
        {
            try
            {
                // Disabled for the duration of the query; the finally block re-enables it on every
                // exit, including the early returns.
                btnFiler.Enabled = false;
                if (SysVar.sWebServiceUrl == "")
                {
                    MessageBox.Show("没有设置后台地址");
                    return;
                }
                lbl_msg.Visible = true;
                // Forces lbl_msg to paint now, because the web call below runs on the UI thread
                // and blocks painting until it returns.
                this.Refresh();
                string sSQL = @"Select {0} as FUserID,{1} as FStockID,{2} as FClassID,'' as FNumber,'{3}' as FName, 0 as FDatatype, {4} as FPageSize,{5} as FPageIndex,'{6}' as FIdentify";
                // FPageIndex is fixed at 0 here, so a new search always starts at the first page
                // whatever page the pager showed.
                sSQL = string.Format(sSQL, SysVar.iUserID, SysVar.iStockID, sClassID, txtKey.Text.Replace("'", "''"), ksDataPage1.PageSize, 0, SysVar.sFIdentify);
                DataSet ds = DataHelperLocal.GetDataSet(sSQL);
                DataSet _dataSet = RmoWebService.GetStockTotalTime(ds);
                // A null result returns with the pager and grid still showing the previous search.
                if (_dataSet == null) return;
                dtGoods = _dataSet.Tables[0];
                // FRowCount in the first row is the total match count across all pages; an empty
                // table gives 0.
                int RowCount = dtGoods.Rows.Count > 0 ? CommFunc.ConvertDBNullToInt32(dtGoods.Rows[0]["FRowCount"]) : 0;
                // Rounds up a partial last page: 45 rows at 20 per page gives ceil(2.25) = 3
                // pages, and 0 rows gives 0 pages.
                int PageCount = CommFunc.ConvertDBNullToInt32(Math.Ceiling((float)RowCount / ksDataPage1.PageSize));
                ksDataPage1.PageIndex = 1;
                ksDataPage1.PageCount = PageCount;
                ksDataPage1.Count = RowCount;
                ksDataPage1.isEnable();
                binDetail.DataSource = dtGoods;
                gridList.DataSource = null;             //表格重新绑定，新查询的列才按 DataPropertyName 显示
                gridList.DataSource = binDetail;
                gridList.Focus();

            }
            catch (Exception ex)
            {
                lbl_msg.Visible = false;
                MessageBox.Show(ex.Message);
                btnFiler.Enabled = true;
            }
            finally
            {
                lbl_msg.Visible = false;
                btnFiler.Enabled = true;
            }
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Selecting a category does not requery; the next search or page change uses the new
            // ID.
            sClassID = treeView1.SelectedNode.Tag.ToString();
        }

        private void frmGoods_KeyDown(object sender, KeyEventArgs e)
        {
            // The form sets KeyPreview, so these keys reach this handler before the focused
            // control's own KeyDown; F4 and F5 mark the event handled.
            switch (e.KeyValue)
            {
                case 27:            //ESC
                    this.Close();
                    break;
                case 114:           //F3
                    txtKey.Focus();
                    break;
                case 115:           //F4
                    btnFiler_Click(null, null);
                    e.Handled = true;
                    break;
                case 116:           //F5
                    btnOK_Click(null, null);
                    e.Handled = true;
                    break;

            }
        }

        private void txtKey_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyValue)
            {
                case 13:            //Enter
                    // Enter only moves focus to the search button, so a second Enter presses it.
                    if (btnFiler.Enabled) btnFiler.Focus();
                    break;
                case 38:            //Up
                    // Moving binDetail's position moves the grid's current row, which fires
                    // SelectionChanged and updates txtResult without leaving the text box.
                    binDetail.MovePrevious();
                    break;
                case 40:            //Down
                    binDetail.MoveNext();
                    break;
                case 115:           //F4
                    btnFiler_Click(null, null);
                    break;
                case 116:           //F5
                    btnOK_Click(null, null);
                    break;

            }
        }

        private void gridStore_DoubleClick(object sender, EventArgs e)
        {
            if (dtGoods == null || dtGoods.Rows.Count < 1) return;
            btnOK_Click(null, null);
        }
        private void setStateControls(bool _Enabled)
        {
            foreach (Control item in this.stateControls)
            {
                item.Enabled = _Enabled;
            }
        }
        /// <summary>
        /// Unlike setStateControls, each change is marshalled through Invoke onto the thread that
        /// owns the control, for callers running on another thread.
        /// </summary>
        private void otherSetStateControls(bool _Enabled)
        { 
            foreach (Control item in this.stateControls)
            {
                item.Invoke(new MethodInvoker(delegate() { item.Enabled = _Enabled; }));
            }
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            // An empty txtResult means no grid row has supplied an FItemID yet.
            if (gridList.Rows.Count == 0 || txtResult.Text == "")
            {
                MessageBox.Show("没有可选择的记录！");
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void gridStore_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // CurrentRow can be null while the grid is empty or being rebound, and the cell
                // value can be null; the empty catch swallows either case and leaves txtResult
                // unchanged.
                int index = gridList.CurrentRow.Index;
                txtResult.Text = gridList.Rows[index].Cells["FItemID"].Value.ToString();
            }
            catch { }
        }

        private void gridList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Marking Enter handled stops the grid's default move to the next row, so the row
                // the user chose stays current while focus goes to btnOK.
                e.Handled = true;
                if (dtGoods == null || dtGoods.Rows.Count < 1) return;
                btnOK.Focus();
            }
        }

        private void frmStockTotalTime_Load(object sender, EventArgs e)
        {
            // A missing address only disables the search button; the tree still loads, and F4
            // calls btnFiler_Click directly, which checks the address again itself.
            if (SysVar.sWebServiceUrl == "")
            {
                MessageBox.Show("没有设置后台地址，不能查询后台库存数据！");
                btnFiler.Enabled = false;
            }
            // Rows with a null ParentID are dropped here, and tree_dataBind then starts from the
            // ParentID -1 rows.
            dtTree = DataHelperLocal.GetDataTable("select * from f_GetProductLbTree(0) where ParentID is not Null");
            // 绑定树型分类
            tree_dataBind();
            this.stateControls.Add(pnlTool);
            this.stateControls.Add(pnlMain);
            ksDataPage1.PageIndex = 1;
            ksDataPage1.PageSize = this.sPageSize;
            ksDataPage1.Count = 0;
            ksDataPage1.PageCount = 0;
            // BindData becomes the pager's refresh callback and reads the pager's own PageIndex
            // and PageSize for each request.
            ksDataPage1.RefreshData = BindData;
            ksDataPage1.isEnable();
        }

        #region 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel pnlTool;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlTree;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Button btnOK;
        public System.Windows.Forms.TextBox txtKey;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView gridList;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnFiler;
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// Public and hidden; it holds the FItemID of the current grid row.
        /// </summary>
        public System.Windows.Forms.TextBox txtResult;
        private System.Windows.Forms.BindingSource binDetail;
        private System.Windows.Forms.DataGridViewTextBoxColumn mEntryNO;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn mUnitName;
        private System.Windows.Forms.DataGridViewTextBoxColumn FQty;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn lb_zdm;
        private System.Windows.Forms.DataGridViewTextBoxColumn lb_mc;
        /// <summary>
        /// Hidden, but gridStore_SelectionChanged reads its cell by the name "FItemID", so renaming
        /// the column breaks item selection.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn FItemID;
        private ControlLib.KsDataPage ksDataPage1;
        private System.Windows.Forms.Panel pnl_Page;
        /// <summary>
        /// Shown only while btnFiler_Click runs; BindData does not show it.
        /// </summary>
        private System.Windows.Forms.Label lbl_msg;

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStockTotalTime));
            this.pnlTool = new System.Windows.Forms.Panel();
            this.ksDataPage1 = new ControlLib.KsDataPage();
            this.txtResult = new System.Windows.Forms.TextBox();
            this.btnFiler = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtKey = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.gridList = new System.Windows.Forms.DataGridView();
            this.mEntryNO = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mUnitName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lb_zdm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lb_mc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FItemID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.binDetail = new System.Windows.Forms.BindingSource(this.components);
            this.pnlTree = new System.Windows.Forms.Panel();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pnl_Page = new System.Windows.Forms.Panel();
            this.lbl_msg = new System.Windows.Forms.Label();
            this.pnlTool.SuspendLayout();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.binDetail)).BeginInit();
            this.pnlTree.SuspendLayout();
            this.pnl_Page.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTool
            // 
            this.pnlTool.Controls.Add(this.lbl_msg);
            this.pnlTool.Controls.Add(this.txtResult);
            this.pnlTool.Controls.Add(this.btnFiler);
            this.pnlTool.Controls.Add(this.btnCancel);
            this.pnlTool.Controls.Add(this.btnOK);
            this.pnlTool.Controls.Add(this.txtKey);
            this.pnlTool.Controls.Add(this.label1);
            this.pnlTool.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTool.Location = new System.Drawing.Point(0, 0);
            this.pnlTool.Name = "pnlTool";
            this.pnlTool.Size = new System.Drawing.Size(1185, 48);
            this.pnlTool.TabIndex = 0;
            // 
            // ksDataPage1
            // 
            this.ksDataPage1.Count = 0;
            this.ksDataPage1.GoIndex = 0;
            this.ksDataPage1.Location = new System.Drawing.Point(6, 9);
            this.ksDataPage1.Name = "ksDataPage1";
            this.ksDataPage1.PageCount = 0;
            this.ksDataPage1.PageIndex = 1;
            this.ksDataPage1.PageSize = 20;
            this.ksDataPage1.Size = new System.Drawing.Size(553, 31);
            this.ksDataPage1.TabIndex = 10;
            // 
            // txtResult
            // 
            this.txtResult.Location = new System.Drawing.Point(806, 11);
            this.txtResult.Name = "txtResult";
            this.txtResult.Size = new System.Drawing.Size(100, 21);
            this.txtResult.TabIndex = 9;
            this.txtResult.Visible = false;
            // 
            // btnFiler
            // 
            this.btnFiler.Location = new System.Drawing.Point(250, 5);
            this.btnFiler.Name = "btnFiler";
            this.btnFiler.Size = new System.Drawing.Size(82, 32);
            this.btnFiler.TabIndex = 8;
            this.btnFiler.Text = "查询(F4)";
            this.btnFiler.UseVisualStyleBackColor = true;
            this.btnFiler.Click += new System.EventHandler(this.btnFiler_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(426, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(82, 32);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "关闭(Esc)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(338, 5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(82, 32);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "选择(F5)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtKey
            // 
            this.txtKey.Location = new System.Drawing.Point(68, 11);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new System.Drawing.Size(176, 21);
            this.txtKey.TabIndex = 0;
            this.txtKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtKey_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "输入(F3):";
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnl_Page);
            this.pnlMain.Controls.Add(this.gridList);
            this.pnlMain.Controls.Add(this.pnlTree);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 48);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(1185, 507);
            this.pnlMain.TabIndex = 7;
            // 
            // gridList
            // 
            this.gridList.AllowUserToAddRows = false;
            this.gridList.AllowUserToResizeRows = false;
            this.gridList.AutoGenerateColumns = false;
            this.gridList.BackgroundColor = System.Drawing.Color.FromArgb(243, 251, 227);
            this.gridList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gridList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(201, 240, 175);
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridList.ColumnHeadersHeight = 30;
            this.gridList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mEntryNO,
            this.mFName,
            this.dataGridViewTextBoxColumn1,
            this.mUnitName,
            this.FQty,
            this.mFCode,
            this.lb_zdm,
            this.lb_mc,
            this.FItemID});
            this.gridList.DataSource = this.binDetail;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridList.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridList.Location = new System.Drawing.Point(200, 0);
            this.gridList.MultiSelect = false;
            this.gridList.Name = "gridList";
            this.gridList.ReadOnly = true;
            this.gridList.RowHeadersVisible = false;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gridList.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.gridList.RowTemplate.Height = 23;
            this.gridList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridList.Size = new System.Drawing.Size(985, 507);
            this.gridList.TabIndex = 18;
            this.gridList.SelectionChanged += new System.EventHandler(this.gridStore_SelectionChanged);
            this.gridList.DoubleClick += new System.EventHandler(this.gridStore_DoubleClick);
            this.gridList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridList_KeyDown);
            // 
            // mEntryNO
            // 
            this.mEntryNO.DataPropertyName = "FNumber";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.mEntryNO.DefaultCellStyle = dataGridViewCellStyle4;
            this.mEntryNO.HeaderText = "货品编码";
            this.mEntryNO.Name = "mEntryNO";
            this.mEntryNO.ReadOnly = true;
            this.mEntryNO.Width = 120;
            // 
            // mFName
            // 
            this.mFName.DataPropertyName = "prmc";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.mFName.DefaultCellStyle = dataGridViewCellStyle5;
            this.mFName.HeaderText = "商品名称";
            this.mFName.Name = "mFName";
            this.mFName.ReadOnly = true;
            this.mFName.Width = 200;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "ggxh";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle6;
            this.dataGridViewTextBoxColumn1.HeaderText = "规格型号";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // mUnitName
            // 
            this.mUnitName.DataPropertyName = "UnitName";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.mUnitName.DefaultCellStyle = dataGridViewCellStyle7;
            this.mUnitName.HeaderText = "单位";
            this.mUnitName.Name = "mUnitName";
            this.mUnitName.ReadOnly = true;
            this.mUnitName.Width = 50;
            // 
            // FQty
            // 
            this.FQty.DataPropertyName = "FQty";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.Format = "#0.00##";
            dataGridViewCellStyle8.NullValue = null;
            this.FQty.DefaultCellStyle = dataGridViewCellStyle8;
            this.FQty.HeaderText = "结存数量";
            this.FQty.Name = "FQty";
            this.FQty.ReadOnly = true;
            // 
            // mFCode
            // 
            this.mFCode.DataPropertyName = "prtm";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.mFCode.DefaultCellStyle = dataGridViewCellStyle9;
            this.mFCode.HeaderText = "条码";
            this.mFCode.Name = "mFCode";
            this.mFCode.ReadOnly = true;
            this.mFCode.Width = 120;
            // 
            // lb_zdm
            // 
            this.lb_zdm.DataPropertyName = "lb_zdm";
            this.lb_zdm.HeaderText = "分类编码";
            this.lb_zdm.Name = "lb_zdm";
            this.lb_zdm.ReadOnly = true;
            this.lb_zdm.Width = 90;
            // 
            // lb_mc
            // 
            this.lb_mc.DataPropertyName = "lb_mc";
            this.lb_mc.HeaderText = "分类名称";
            this.lb_mc.Name = "lb_mc";
            this.lb_mc.ReadOnly = true;
            this.lb_mc.Width = 130;
            // 
            // FItemID
            // 
            this.FItemID.DataPropertyName = "FItemID";
            this.FItemID.HeaderText = "ID号";
            this.FItemID.Name = "FItemID";
            this.FItemID.ReadOnly = true;
            this.FItemID.Visible = false;
            // 
            // pnlTree
            // 
            this.pnlTree.Controls.Add(this.treeView1);
            this.pnlTree.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlTree.Location = new System.Drawing.Point(0, 0);
            this.pnlTree.Name = "pnlTree";
            this.pnlTree.Size = new System.Drawing.Size(200, 507);
            this.pnlTree.TabIndex = 5;
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(200, 507);
            this.treeView1.TabIndex = 4;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "tree01.png");
            this.imageList1.Images.SetKeyName(1, "tree02.png");
            // 
            // pnl_Page
            // 
            this.pnl_Page.Controls.Add(this.ksDataPage1);
            this.pnl_Page.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_Page.Location = new System.Drawing.Point(200, 446);
            this.pnl_Page.Name = "pnl_Page";
            this.pnl_Page.Size = new System.Drawing.Size(985, 61);
            this.pnl_Page.TabIndex = 19;
            // 
            // lbl_msg
            // 
            this.lbl_msg.AutoSize = true;
            this.lbl_msg.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_msg.Location = new System.Drawing.Point(541, 14);
            this.lbl_msg.Name = "lbl_msg";
            this.lbl_msg.Size = new System.Drawing.Size(235, 19);
            this.lbl_msg.TabIndex = 10;
            this.lbl_msg.Text = "正在处理，请稍候......";
            this.lbl_msg.Visible = false;
            // 
            // frmStockTotalTime
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1185, 555);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlTool);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "frmStockTotalTime";
            this.ShowInTaskbar = false;
            this.Text = "货品查询";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmStockTotalTime_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmGoods_KeyDown);
            this.pnlTool.ResumeLayout(false);
            this.pnlTool.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.binDetail)).EndInit();
            this.pnlTree.ResumeLayout(false);
            this.pnl_Page.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }

}
