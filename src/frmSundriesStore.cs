/*
 * Runs a two-panel item-storage screen: the top panel withdraws items from stored balances, the
 * lower panel records new deposits, and both can print a slip. A search key goes to
 * pr_Pos_GetSundriesStore for the current SysVar.iStockID. The result is bound through binDetail
 * to gridPos, and the current row there is what a withdrawal acts on. Withdrawals fill dt_out and
 * deposits fill dt_in, and each print handler reloads a .grf template and copies its own table
 * into the report, so it prints only after a call has returned rows. The auto-print checkbox is
 * read from the ini file on Load and written back on Close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BaseLib;

namespace POS
{
    public partial class frmSundriesStore : BaseForm
    {
        /// <summary>
        /// Search key for the stored-balance query. After a successful withdrawal it is cleared and
        /// refocused, ready for the next customer.
        /// </summary>
        private TextBox txtSendKey;
        private GroupBox gbxInfo;
        private TextBox txtCardNo;
        private Label label1;
        private TextBox txtFTelephone;
        private Label label13;
        private TextBox txtFNumber;
        private Label label10;
        private Label label8;
        private TextBox txtFName;
        private Label label6;
        private GroupBox gbxSpareJe;
        private Button btnSpareJe;
        private Button btnGetVipCard;
        private Button btnPrin;
        private TextBox txtFOwner;
        private Label label4;
        private Button btn_Close;
        private System.Windows.Forms.DataGridView gridPos;
        private NumericUpDown nud_Qty;
        private Label label2;

        /// <summary>
        /// Holds the table from the latest GetSundriesStore call. Its Current row is the one
        /// withdrawn, and the Up/Down keys on the form move it.
        /// </summary>
        public BindingSource binDetail;
        private DataGridViewTextBoxColumn FBillNo;
        private DataGridViewTextBoxColumn FNumber;
        private DataGridViewTextBoxColumn FName;
        private DataGridViewTextBoxColumn FUnitName;
        private DataGridViewTextBoxColumn FQty;
        private DataGridViewTextBoxColumn FOwner;
        private DataGridViewTextBoxColumn FTelephone;
        private DataGridViewTextBoxColumn FAmount;
        private DataGridViewTextBoxColumn FDate;
        private Label label3;

        /// <summary>
        /// Grid++ report objects kept for the form's lifetime. Each print reloads a template into
        /// one of them before filling its records.
        /// </summary>
        protected grproLib.GridppReport Report_Out = new grproLib.GridppReport();
        protected grproLib.GridppReport Report_In = new grproLib.GridppReport();
        private NumericUpDown nudFAmount;
        private TextBox txtFMember;
        private Label label5;
        private Label label7;
        private NumericUpDown nudFQty;
        private Button btn_New;
        private Button btn_Save;
        private Button btn_Print;
        private GroupBox groupBox1;

        /// <summary>
        /// Copies every dt_out row into the report detail recordset, converting DB nulls through
        /// CommFunc. The field names must match those in SundriesStore_Out.grf. It is called only
        /// after LoadFromFile in btnPrin_Click.
        /// </summary>
        private void ReportFetchRecord_Out()      //循环数据集记录到报表文件中
        {
            // Emptying first means only dt_out's rows reach the report, even if the recordset held
            // earlier records.
            this.Report_Out.DetailGrid.Recordset.Empty();
            foreach (DataRow dr in this.dt_out.Rows)
            {
                this.Report_Out.DetailGrid.Recordset.Append();
                this.Report_Out.FieldByName("寄存流水号").AsString = CommFunc.ConvertDBNullToString(dr["FBillNo"]);
                this.Report_Out.FieldByName("物品编码").AsString = CommFunc.ConvertDBNullToString(dr["FNumber"]);
                this.Report_Out.FieldByName("物品名称").AsString = CommFunc.ConvertDBNullToString(dr["FName"]);
                this.Report_Out.FieldByName("单位").AsString = CommFunc.ConvertDBNullToString(dr["FUnitName"]);
                this.Report_Out.FieldByName("数量").AsFloat = CommFunc.ConvertDBNullToFloat(dr["FQty"]);
                // Only the withdrawal report has this field, filled from the FSendQty column
                // returned by pr_Pos_SendSundriesStore.
                this.Report_Out.FieldByName("领取数量").AsFloat = CommFunc.ConvertDBNullToFloat(dr["FSendQty"]);
                this.Report_Out.FieldByName("日期").AsDateTime = (CommFunc.ConvertDBNullToDateTime(dr["FDate"]));
                this.Report_Out.FieldByName("保管费").AsFloat = CommFunc.ConvertDBNullToFloat(dr["FAmount"]);
                this.Report_Out.FieldByName("存取人").AsString = CommFunc.ConvertDBNullToString(dr["FOwner"]);
                this.Report_Out.FieldByName("联系电话").AsString = CommFunc.ConvertDBNullToString(dr["FTelephone"]);
                this.Report_Out.FieldByName("会员卡号").AsString = CommFunc.ConvertDBNullToString(dr["CardNo"]);
                this.Report_Out.DetailGrid.Recordset.Post();
            }
        }

        /// <summary>
        /// Same mapping as ReportFetchRecord_Out but from dt_in, without the withdrawn-quantity
        /// field, for SundriesStore_In.grf.
        /// </summary>
        private void ReportFetchRecord_In()      //循环数据集记录到报表文件中
        {
            this.Report_In.DetailGrid.Recordset.Empty();
            foreach (DataRow dr in this.dt_in.Rows)
            {
                this.Report_In.DetailGrid.Recordset.Append();
                this.Report_In.FieldByName("寄存流水号").AsString = CommFunc.ConvertDBNullToString(dr["FBillNo"]);
                this.Report_In.FieldByName("物品编码").AsString = CommFunc.ConvertDBNullToString(dr["FNumber"]);
                this.Report_In.FieldByName("物品名称").AsString = CommFunc.ConvertDBNullToString(dr["FName"]);
                this.Report_In.FieldByName("单位").AsString = CommFunc.ConvertDBNullToString(dr["FUnitName"]);
                this.Report_In.FieldByName("数量").AsFloat = CommFunc.ConvertDBNullToFloat(dr["FQty"]);
                this.Report_In.FieldByName("日期").AsDateTime = (CommFunc.ConvertDBNullToDateTime(dr["FDate"]));
                this.Report_In.FieldByName("保管费").AsFloat = CommFunc.ConvertDBNullToFloat(dr["FAmount"]);
                this.Report_In.FieldByName("存取人").AsString = CommFunc.ConvertDBNullToString(dr["FOwner"]);
                this.Report_In.FieldByName("联系电话").AsString = CommFunc.ConvertDBNullToString(dr["FTelephone"]);
                this.Report_In.FieldByName("会员卡号").AsString = CommFunc.ConvertDBNullToString(dr["CardNo"]);
                this.Report_In.DetailGrid.Recordset.Post();
            }
        }

        #region "变量"
        /// <summary>
        /// Table returned by the last withdrawal call, assigned even when it comes back empty. It
        /// stays null until a withdrawal runs, so btnPrin_Click refuses to print before then.
        /// </summary>
        private DataTable dt_out = null;
        /// <summary>
        /// Table returned by the last deposit save; btn_Print_Click prints from it under the same
        /// null/empty rule.
        /// </summary>
        private DataTable dt_in = null;
        private CheckBox chb_PrintFlag;
        private Label label9;
        private TextBox txtFUnitName;
        /// <summary>
        /// Text of txtFNumber when it gained focus. txtFNumber_Leave compares against it to skip a
        /// lookup when nothing changed.
        /// </summary>
        private string sLoca_goods = "";
        /// <summary>
        /// Same role as sLoca_goods, for txtFMember.
        /// </summary>
        private string sLoca_member = "";
        private Button btn_GetGoods;
        #endregion 
        #region "初始化"
        public frmSundriesStore()
        {
            InitializeComponent();
            // Only the designer's columns show, bound by DataPropertyName. Other result columns
            // such as FItemID stay hidden but remain readable from the bound row.
            gridPos.AutoGenerateColumns = false;
        }
        protected override void FormShowed(object sender, EventArgs e)
        {
            base.FormShowed(sender, e);

            this.txtSendKey.Focus();
        }

        /// <summary>
        /// Runs the balance query for the current stock and the search key; an empty key is passed
        /// as ''. The grid is then rebound to binDetail so it shows the new table.
        /// </summary>
        protected void GetSundriesStore()
        {
            // Single quotes are doubled so the key stays inside the SQL literal; for example ab'c
            // becomes 'ab''c'.
            string strSql = string.Format("Exec pr_Pos_GetSundriesStore {0},'{1}'", SysVar.iStockID, this.txtSendKey.Text.Replace("'", "''"));
            DataTable dt = RmoWebService.GetPosDataTableBySql(strSql);
            this.binDetail.DataSource = dt;
            this.gridPos.DataSource = null;         //表格重新绑定，新查询的列才按 DataPropertyName 显示
            this.gridPos.DataSource = this.binDetail;
        }

        /// <summary>
        /// Gives the dialog an OK result, which closes it when shown modally.
        /// </summary>
        public override void DoOK()
        {
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Enter (13) or F7 (118) in the search box runs the query directly.
        /// </summary>
        private void txtSendKey_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyValue)
            {
                case 13:
                case 118://F7查询
                    this.GetSundriesStore();
                    break;
            }
        }

        private void btnGetVipCard_Click(object sender, EventArgs e)
        {
            this.GetSundriesStore();
        }


        #endregion 

        #region "窗体事件"
        /// <summary>
        /// KeyPreview is on, so this sees keys from every child control first. Up (38) and Down
        /// (40) set Handled so the focused control does not also act on them. Function keys trigger
        /// a button only while it is Visible, so they follow SetStatus and A_SetDataType.
        /// </summary>
        private void frmSundriesStore_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyValue)
            {
                case 27://Esc
                    this.btn_Close_Click(null, null);
                    break;
                case 38:
                    e.Handled = true;
                    this.binDetail.MovePrevious();
                    break;
                case 40:
                    e.Handled = true;
                    this.binDetail.MoveNext();
                    break;
                // btnPrin is hidden by A_SetDataType(2), which disables F3 too.
                case 114://F3
                    if (this.btnPrin.Visible)
                        this.btnPrin_Click(null, null);
                    break;
                case 115://F4
                    if (this.btn_New.Visible)
                        this.btn_New_Click(null, null);
                    break;
                case 116://F5
                    if (this.btn_Save.Visible)
                        this.btn_Save_Click(null, null);
                    break;
                case 117://F6
                    if (this.btn_Print.Visible)
                        this.btn_Print_Click(null, null);
                    break;
                // With an empty key F7 only moves focus to the search box; otherwise it also
                // queries.
                case 118://F7
                    if (this.txtSendKey.Text == "")
                    {
                        this.txtSendKey.Focus();
                    }
                    else
                    {
                        this.txtSendKey.Focus();
                        this.GetSundriesStore();
                    }
                    break;
                case 119://F8
                    if (this.btnSpareJe.Visible)
                        this.btnSpareJe_Click(null,null);
                    break;
                case 39:
                    break;
            }
        }

        /// <summary>
        /// Resets the deposit panel, then checks auto-print only when the ini value AutoPrintSund
        /// converts to exactly 1.
        /// </summary>
        private void frmSundriesStore_Load(object sender, EventArgs e)
        {
            this.SetStatus(0);

            Boolean flag = false;
            if (CommFunc.ConvertDBNullToInt32(API.IniReadValue("Local", "AutoPrintSund", API.sIniFile)) == 1) flag=true;

            this.chb_PrintFlag.Checked = flag;
        }

        /// <summary>
        /// EnableHeadersVisualStyles must be false or WinForms ignores the custom header colour.
        /// The initial query runs with whatever key is present, empty on first show.
        /// </summary>
        private void frmSundriesStore_Shown(object sender, EventArgs e)
        {
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            style.ForeColor = Color.FromArgb(0, 102, 153);
            foreach (DataGridViewColumn col in this.gridPos.Columns)
            {
                col.HeaderCell.Style = style;
            }
            this.gridPos.EnableHeadersVisualStyles = false;  

            txtSendKey.Focus();
            this.GetSundriesStore();
        }
#endregion 

        #region "边界处理"
        /// <summary>
        /// iType 2 hides the withdrawal print button, the withdraw button and the balance grid; any
        /// other value shows them all. F3 and F8 follow the same visibility.
        /// </summary>
        public void A_SetDataType(int iType)
        {
            if (iType == 2)
            {
                btnPrin.Visible = false;
                this.btnSpareJe.Visible = false;
                this.gbxSpareJe.Visible = false;
            }
            else
            {
                this.btnPrin.Visible = true;
                this.btnSpareJe.Visible = true;
                this.gbxSpareJe.Visible = true;
            }
        }

#endregion

#region "按钮事件"
        /// <summary>
        /// 关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Close_Click(object sender, EventArgs e)
        {
            // Stores the checkbox as 1 or 0 under Local/AutoPrintSund, which frmSundriesStore_Load
            // reads back next time.
            int i = 0;
            if (this.chb_PrintFlag.Checked) i = 1; 
            API.IniWriteValueEn("Local", "AutoPrintSund", i.ToString(), API.sIniFile);

            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 打印领取单(F3)：本次领取的寄存物品
        /// </summary>
        private void btnPrin_Click(object sender, EventArgs e)
        {
            if (this.dt_out == null || this.dt_out.Rows.Count == 0)
            {
                MessageBox.Show("没有领取记录，无法打印！");
                return;
            }
            try
            {
                // The template path is relative to the startup folder. Failures while loading,
                // filling or printing are caught below and shown as a message.
                this.Report_Out.LoadFromFile(Application.StartupPath + "\\Report\\SundriesStore_Out.grf");
                this.ReportFetchRecord_Out();
                this.Report_Out.Print(false);
            }
            catch (Exception ex)
            {
                MessageBox.Show("打印失败：" + ex.Message);
            }
        }

        /// <summary>
        /// 打印寄存单(F6)：刚保存的寄存物品
        /// </summary>
        private void btn_Print_Click(object sender, EventArgs e)
        {
            if (this.dt_in == null || this.dt_in.Rows.Count == 0)
            {
                MessageBox.Show("没有寄存记录，无法打印！");
                return;
            }
            try
            {
                // Deposit counterpart of btnPrin_Click, using SundriesStore_In.grf and dt_in.
                this.Report_In.LoadFromFile(Application.StartupPath + "\\Report\\SundriesStore_In.grf");
                this.ReportFetchRecord_In();
                this.Report_In.Print(false);
            }
            catch (Exception ex)
            {
                MessageBox.Show("打印失败：" + ex.Message);
            }
        }


        /// <summary>
        /// Lets through only Backspace (8) and the digits '0' to '9'; every other character is
        /// swallowed by setting Handled.
        /// </summary>
        private void txt_TimesQty_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != 8)
            {

                if (e.KeyChar < '0' || e.KeyChar > '9')//如果输入的不是数字键，也不是Backspace键，则取消该输入
                {
                    e.Handled = true;

                }

            }
        }
       
        /// <summary>
        /// Enter on the grid withdraws the current row. Handled stops the grid from also moving to
        /// the next row.
        /// </summary>
        private void gridPos_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                e.Handled = true;
                this.btnSpareJe_Click(null, null);
            }
        }

        /// <summary>
        /// Checks that a row exists and that its balance covers nud_Qty, then asks for confirmation
        /// and calls pr_Pos_SendSundriesStore with stock, item, quantity and user. A non-empty
        /// result counts as success. Exceptions from any step show as a message.
        /// </summary>
        private void btnSpareJe_Click(object sender, EventArgs e)
        {
            try
            {
                if (binDetail.Count < 1)
                {
                    MessageBox.Show("没有选择寄存物品，无法领取！");
                    return;
                }
                    
                // binDetail.Current is the row highlighted in gridPos, because the grid is bound
                // to binDetail.
                DataRow rowDetailInfo = ((DataRowView)this.binDetail.Current).Row;
                string sMsg = "";

                Decimal QTY = CommFunc.ConvertDBNullToDecimal(rowDetailInfo["FQty"]);
                // For example, a row with FQty 3 and nud_Qty at 5 stops here with the shortage
                // message. nud_Qty's Minimum of 1 means at least one unit is always requested.
                if (QTY < CommFunc.ConvertDBNullToInt32(this.nud_Qty.Value))
                {
                    sMsg = "寄存物品[" + CommFunc.ConvertDBNullToString(rowDetailInfo["FName"]) + "]结余不足。";

                    MessageBox.Show(sMsg);
                    return;
                }
                          

                sMsg = "确认领取[" + CommFunc.ConvertDBNullToString(rowDetailInfo["FName"]) + "][" + this.nud_Qty.Value.ToString() + "]"
                    + CommFunc.ConvertDBNullToString(rowDetailInfo["FUnitName"]) + "吗？";
                if (MessageBox.Show(sMsg, "询问",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    return;
                }                                                          

                Decimal dcmQty = this.nud_Qty.Value;
                // FItemID is read from the bound row even though no grid column shows it.
                long iFItemID = CommFunc.ConvertDBNullToInt64(rowDetailInfo["FItemID"]);
                string strSql = "exec pr_Pos_SendSundriesStore {0},{1},{2},{3}";
                strSql = string.Format(strSql, SysVar.iStockID,iFItemID,dcmQty,
                     SysVar.iUserID);
                this.dt_out = RmoWebService.GetPosDataTableBySql(strSql);
                // A null or empty table is reported as a failed withdrawal.
                if (this.dt_out != null && this.dt_out.Rows.Count > 0)
                {
                    // The refresh runs before txtSendKey is cleared, so it re-queries the same key
                    // and shows the reduced balance. The slip then prints from dt_out.
                    this.GetSundriesStore();
                    if (this.chb_PrintFlag.Checked)
                        this.btnPrin_Click(null, null);
                    MessageBox.Show("领取成功！");
                    this.txtSendKey.Clear();
                    this.txtSendKey.Focus();
                }
                else
                {
                    MessageBox.Show("领取失败！");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示：");
            }
        }


        /// <summary>
        /// Selects the whole displayed value so typing replaces it instead of appending.
        /// nudFQty_Enter and nudFAmount_Enter do the same.
        /// </summary>
        private void nud_Qty_Enter(object sender, EventArgs e)
        {
            this.nud_Qty.Select(0, this.nud_Qty.Value.ToString().Length);
        }
                             


        private void nud_Qty_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Double-click withdraws only when the grid has rows, so a click on an empty grid does
        /// nothing.
        /// </summary>
        private void gridPos_DoubleClick(object sender, EventArgs e)
        {
            if (this.binDetail.Count > 0)
            {
                this.btnSpareJe_Click(null, null);
            }
        }

 #endregion


        #region "子工作-会员卡-存入"
        /// <summary>
        /// Mode 0 clears and enables the deposit inputs, shows only Save and focuses the item code.
        /// Mode 1 locks the inputs after a save and shows New and Print. Any other value changes
        /// nothing.
        /// </summary>
        private void SetStatus(int type)
        {
            switch (type)
            {
                case 0:
                    this.txtCardNo.Text = "";
                    this.txtFNumber.Text = "";
                    this.txtFOwner.Text = "";
                    this.txtFTelephone.Text = "";
                    this.txtFMember.Text = "";
                    this.txtFName.Text = "";
                    this.txtFUnitName.Text = "";

                    this.nudFQty.Value = 1;
                    this.nudFAmount.Value = 0;

                    this.txtFNumber.Enabled = true;
                    this.txtFOwner.Enabled = true;
                    this.txtFTelephone.Enabled = true;
                    this.txtFMember.Enabled = true;
                    this.txtFUnitName.Enabled = true;
                    this.txtFName.Enabled = true;
                    this.nudFQty.Enabled = true;
                    this.nudFAmount.Enabled = true;

                    this.btn_Save.Visible = true;
                    this.btn_New.Visible = false;
                    this.btn_Print.Visible = false;
                    
                    this.txtFNumber.Focus();
                    break;
                case 1:
                    this.txtFNumber.Enabled = false;
                    this.txtFOwner.Enabled = false;
                    this.txtFTelephone.Enabled = false;
                    this.txtFMember.Enabled = false;
                    this.txtFUnitName.Enabled = false;
                    this.txtFName.Enabled = false;
                    this.nudFQty.Enabled = false;
                    this.nudFAmount.Enabled = false;

                    this.btn_Save.Visible = false;
                    this.btn_New.Visible = true;
                    this.btn_Print.Visible = true;
                   
                    break;
            }
        }

        private void btn_New_Click(object sender, EventArgs e)
        {
            this.SetStatus(0);
        }

        /// <summary>
        /// txtFName is filled only by GetGoodsInfo and txtFOwner only by GetVipInfo, so these
        /// checks require a successful item and member lookup. Their Tags supply the item ID and
        /// member ID as strings.
        /// </summary>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            if (this.txtFName.Text.Trim()=="")
            {
                MessageBox.Show("没有选择商品！");
                this.txtFNumber.Focus();
                return;
            }

            if (this.txtFOwner.Text.Trim() == "")
            {
                MessageBox.Show("没有选择会员！");
                this.txtFMember.Focus();
                return;
            }

            string strSql = "exec pr_Pos_SetSundriesStore {0},{1},{2},{3},{4},{5}";
            // Parameter order is item ID, stock, user, member ID, quantity, then fee.
            strSql = string.Format(strSql, CommFunc.ConvertDBNullToInt32(this.txtFName.Tag),SysVar.iStockID, SysVar.iUserID,
                CommFunc.ConvertDBNullToInt32(this.txtFOwner.Tag),
                this.nudFQty.Value,
                this.nudFAmount.Value);
            this.dt_in = RmoWebService.GetPosDataTableBySql(strSql);
            if (this.dt_in != null && this.dt_in.Rows.Count > 0)
            {
                // The returned bill number is shown in txtCardNo, which is labelled as the deposit
                // serial number.
                this.txtCardNo.Text = CommFunc.ConvertDBNullToString(this.dt_in.Rows[0]["FBillNo"]);
                this.SetStatus(1);
                // Refreshes the balance grid with the current search key so a matching new deposit
                // shows up.
                this.GetSundriesStore();

                if (this.chb_PrintFlag.Checked)
                    this.btn_Print_Click(null, null);

            }
            else
            {
                MessageBox.Show("保存失败！");
            }
        }

        /// <summary>
        /// Turns Enter into Tab so the operator steps through fields. The resulting focus changes
        /// fire the Leave lookups for item and member.
        /// </summary>
        private void frmSundriesStore_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                 SendKeys.Send("{tab}");
            }
        }

        /// <summary>
        /// Opens the goods picker with sLocal as its starting search. When the picker returns OK
        /// with a result, that result is looked up as an item ID (iTag 1). The dialog is disposed
        /// whether or not a choice was made.
        /// </summary>
        private void A_GetGoods(string sLocal)
        {
            string sItemID = "";
            frmGoods fmGoods = new frmGoods();
            fmGoods.txtKey.Text = sLocal;
            if (fmGoods.ShowDialog() == DialogResult.OK)
            {
                sItemID = fmGoods.txtResult.Text;
            }
            fmGoods.Dispose();
            if (sItemID != "")
            {
                GetGoodsInfo(sItemID,1);
            }
        }

        /// <summary>
        /// iTag 0 searches by exact code, or by barcode, pinyin or name substring. Any other iTag
        /// parses sNumber as an item ID, and a non-numeric value throws into the catch below. Both
        /// queries keep only products whose isuse is strictly between 0 and 3.
        /// </summary>
        private void GetGoodsInfo(string sNumber,int iTag)
        {
            try
            {
                sNumber = sNumber.Trim();
                // Blank input returns without clearing fields already filled.
                if (sNumber.Length == 0)
                    return;

                string sSql = "";
                if (iTag == 0)
                {
                    string sKey = sNumber.Replace("'", "''");
                    sSql = "SELECT a.FItemID, a.FNumber, a.prtm, a.prmc, a.ggxh, b.UnitName\r\n                        FROM dbo.ProductK AS a INNER JOIN\r\n                        dbo.ProductUnit AS b ON a.UnitID = b.FUnitID where (a.isuse > 0) and (a.isuse < 3) and (a.FNumber = '" + sKey + "' or a.prtm like '%" + sKey + "%' or  a.prpym like '%" + sKey + "%' or a.prmc like '%" + sKey + "%')";
                }
                else
                {
                    long iItemID = long.Parse(sNumber, System.Globalization.CultureInfo.InvariantCulture);
                    sSql = "SELECT a.FItemID, a.FNumber, a.prtm, a.prmc, a.ggxh, b.UnitName\r\n                        FROM dbo.ProductK AS a INNER JOIN\r\n                        dbo.ProductUnit AS b ON a.UnitID = b.FUnitID where (a.isuse > 0) and (a.isuse < 3) and (a.FItemID = " + iItemID.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")";
                }
                DataTable dt = DataHelperLocal.GetDataTable(sSql);
                // With no match the item fields and Tag are cleared, so btn_Save_Click will reject
                // the save.
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("该不存在。");
                    this.txtFName.Text = "";
                    this.txtFUnitName.Text = "";
                    this.txtFName.Tag = null;
                    this.txtFNumber.SelectAll();
                    this.txtFNumber.Focus();
                    return;
                }
                else if (dt.Rows.Count > 1)
                {
                    A_GetGoods(sNumber);
                    return;
                }
                DataRow drInfo = dt.Rows[0];

                this.txtFNumber.Text = CommFunc.ConvertDBNullToString(drInfo["FNumber"]);
                this.txtFName.Text = CommFunc.ConvertDBNullToString(drInfo["prmc"]);
                this.txtFUnitName.Text = CommFunc.ConvertDBNullToString(drInfo["UnitName"]);

                // The item ID is kept as a string in Tag; btn_Save_Click converts it when building
                // the call.
                this.txtFName.Tag = CommFunc.ConvertDBNullToString(drInfo["FItemID"]);
            }
            catch (Exception ex)
            {
                MessageBox.Show("应用程序异常！" + ex.Message, "系统消息");
            }
        }

        private void txtFNumber_DoubleClick(object sender, EventArgs e)
        {
            this.A_GetGoods("");
        }

        private void btn_GetGoods_Click(object sender, EventArgs e)
        {
            this.A_GetGoods("");
        }

        private void txtFNumber_Enter(object sender, EventArgs e)
        {
            this.sLoca_goods = this.txtFNumber.Text;
        }

        /// <summary>
        /// For example, entering the field with 1001 and leaving with 1001 runs no query.
        /// </summary>
        private void txtFNumber_Leave(object sender, EventArgs e)
        {
            if (this.sLoca_goods == this.txtFNumber.Text) return;
            this.GetGoodsInfo(this.txtFNumber.Text,0);
            // Recorded after the lookup, which may have rewritten txtFNumber to the product's
            // code, so leaving again without edits does not re-query.
            this.sLoca_goods = this.txtFNumber.Text;
        }

        private void txtFMember_Enter(object sender, EventArgs e)
        {
            this.sLoca_member = this.txtFMember.Text;
        }

        /// <summary>
        /// A sMemberID of 0 means lookup by the card text. The form's only caller passes 0, so an
        /// empty card field gives a prompt. With no match the owner fields and Tag are cleared;
        /// otherwise name, phone and member ID are filled in.
        /// </summary>
        protected void GetVipInfo(Int64 sMemberID)
        {
            if (this.txtFMember.Text == "" && sMemberID == 0)
            {
                MessageBox.Show("请输入会员卡号！");
                this.txtSendKey.Focus();
                return;
            }
            SysMemberService svc = new SysMemberService();

            DataTable dtOut = svc.GetMemberInfo(this.txtFMember.Text, sMemberID, 1, true);
            if (dtOut.Rows.Count <= 0)
            {
                MessageBox.Show("该会员不存在！");
                this.txtFOwner.Text = "";
                this.txtFTelephone.Text = "";
                this.txtFOwner.Tag = null;
            }
            else
            {
                DataRow drInfo = dtOut.Rows[0];

                this.txtFOwner.Text = CommFunc.ConvertDBNullToString(drInfo["UserName"]);
                this.txtFTelephone.Text = CommFunc.ConvertDBNullToString(drInfo["Telephone"]);
                this.txtFOwner.Tag = CommFunc.ConvertDBNullToInt32(drInfo["VIP_InterID"]).ToString();

                this.txtFMember.Focus();
                // A SelectionStart beyond the text length puts the caret at the end of the card
                // number.
                this.txtFMember.SelectionStart = 500;
            }
        }

        /// <summary>
        /// Looks up the member only when the card text changed since focus entered, then records
        /// the new text.
        /// </summary>
        private void txtFMember_Leave(object sender, EventArgs e)
        {
            if (this.sLoca_member == this.txtFMember.Text) return;            
            this.GetVipInfo(0);
            this.sLoca_member = this.txtFMember.Text;
        }

        private void nudFQty_Enter(object sender, EventArgs e)
        {
            this.nudFQty.Select(0, this.nudFQty.Value.ToString().Length);
        }

        private void nudFAmount_Enter(object sender, EventArgs e)
        {
            this.nudFAmount.Select(0, this.nudFAmount.Value.ToString().Length);
        }
        #endregion

        #region "IACRM固定"

        /// <summary>
        /// Container created in InitializeComponent; it owns binDetail and is disposed in Dispose.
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            this.btnGetVipCard = new System.Windows.Forms.Button();
            this.txtSendKey = new System.Windows.Forms.TextBox();
            this.gbxInfo = new System.Windows.Forms.GroupBox();
            this.btn_GetGoods = new System.Windows.Forms.Button();
            this.chb_PrintFlag = new System.Windows.Forms.CheckBox();
            this.txtFUnitName = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.btn_Print = new System.Windows.Forms.Button();
            this.btn_New = new System.Windows.Forms.Button();
            this.btn_Save = new System.Windows.Forms.Button();
            this.nudFQty = new System.Windows.Forms.NumericUpDown();
            this.txtFMember = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.nudFAmount = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFOwner = new System.Windows.Forms.TextBox();
            this.txtFTelephone = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txtCardNo = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.txtFName = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtFNumber = new System.Windows.Forms.TextBox();
            this.btnSpareJe = new System.Windows.Forms.Button();
            this.gbxSpareJe = new System.Windows.Forms.GroupBox();
            this.gridPos = new System.Windows.Forms.DataGridView();
            this.FBillNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FUnitName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FOwner = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FTelephone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.binDetail = new System.Windows.Forms.BindingSource(this.components);
            this.btnPrin = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.nud_Qty = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbxInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudFQty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFAmount)).BeginInit();
            this.gbxSpareJe.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.binDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Qty)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnGetVipCard
            // 
            this.btnGetVipCard.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(203)))));
            this.btnGetVipCard.BackgroundImage = global::POS.Properties.Resources.Btn1;
            this.btnGetVipCard.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnGetVipCard.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGetVipCard.FlatAppearance.BorderSize = 0;
            this.btnGetVipCard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGetVipCard.Font = new System.Drawing.Font("宋体", 10.5F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnGetVipCard.ForeColor = System.Drawing.Color.White;
            this.btnGetVipCard.Location = new System.Drawing.Point(362, 18);
            this.btnGetVipCard.Name = "btnGetVipCard";
            this.btnGetVipCard.Size = new System.Drawing.Size(102, 45);
            this.btnGetVipCard.TabIndex = 6;
            this.btnGetVipCard.Text = "查找(F7)";
            this.btnGetVipCard.UseVisualStyleBackColor = false;
            this.btnGetVipCard.Click += new System.EventHandler(this.btnGetVipCard_Click);
            // 
            // txtSendKey
            // 
            this.txtSendKey.Font = new System.Drawing.Font("宋体", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtSendKey.Location = new System.Drawing.Point(142, 23);
            this.txtSendKey.MaxLength = 50;
            this.txtSendKey.Name = "txtSendKey";
            this.txtSendKey.Size = new System.Drawing.Size(214, 38);
            this.txtSendKey.TabIndex = 1;
            this.txtSendKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSendKey_KeyDown);
            // 
            // gbxInfo
            // 
            this.gbxInfo.Controls.Add(this.btn_GetGoods);
            this.gbxInfo.Controls.Add(this.chb_PrintFlag);
            this.gbxInfo.Controls.Add(this.txtFUnitName);
            this.gbxInfo.Controls.Add(this.label9);
            this.gbxInfo.Controls.Add(this.btn_Print);
            this.gbxInfo.Controls.Add(this.btn_New);
            this.gbxInfo.Controls.Add(this.btn_Save);
            this.gbxInfo.Controls.Add(this.nudFQty);
            this.gbxInfo.Controls.Add(this.txtFMember);
            this.gbxInfo.Controls.Add(this.label5);
            this.gbxInfo.Controls.Add(this.label7);
            this.gbxInfo.Controls.Add(this.nudFAmount);
            this.gbxInfo.Controls.Add(this.label1);
            this.gbxInfo.Controls.Add(this.txtFOwner);
            this.gbxInfo.Controls.Add(this.txtFTelephone);
            this.gbxInfo.Controls.Add(this.label4);
            this.gbxInfo.Controls.Add(this.label8);
            this.gbxInfo.Controls.Add(this.txtCardNo);
            this.gbxInfo.Controls.Add(this.label6);
            this.gbxInfo.Controls.Add(this.label10);
            this.gbxInfo.Controls.Add(this.txtFName);
            this.gbxInfo.Controls.Add(this.label13);
            this.gbxInfo.Controls.Add(this.txtFNumber);
            this.gbxInfo.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gbxInfo.ForeColor = System.Drawing.Color.Navy;
            this.gbxInfo.Location = new System.Drawing.Point(7, 343);
            this.gbxInfo.Name = "gbxInfo";
            this.gbxInfo.Size = new System.Drawing.Size(970, 184);
            this.gbxInfo.TabIndex = 5;
            this.gbxInfo.TabStop = false;
            this.gbxInfo.Text = "存入";
            // 
            // btn_GetGoods
            // 
            this.btn_GetGoods.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_GetGoods.Location = new System.Drawing.Point(388, 60);
            this.btn_GetGoods.Name = "btn_GetGoods";
            this.btn_GetGoods.Size = new System.Drawing.Size(40, 28);
            this.btn_GetGoods.TabIndex = 46;
            this.btn_GetGoods.Text = "...";
            this.btn_GetGoods.UseVisualStyleBackColor = true;
            this.btn_GetGoods.Click += new System.EventHandler(this.btn_GetGoods_Click);
            // 
            // chb_PrintFlag
            // 
            this.chb_PrintFlag.AutoSize = true;
            this.chb_PrintFlag.Location = new System.Drawing.Point(671, 144);
            this.chb_PrintFlag.Name = "chb_PrintFlag";
            this.chb_PrintFlag.Size = new System.Drawing.Size(108, 24);
            this.chb_PrintFlag.TabIndex = 45;
            this.chb_PrintFlag.Text = "自动打印";
            this.chb_PrintFlag.UseVisualStyleBackColor = true;
            // 
            // txtFUnitName
            // 
            this.txtFUnitName.BackColor = System.Drawing.Color.LightGray;
            this.txtFUnitName.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtFUnitName.Location = new System.Drawing.Point(128, 138);
            this.txtFUnitName.MaxLength = 20;
            this.txtFUnitName.Name = "txtFUnitName";
            this.txtFUnitName.ReadOnly = true;
            this.txtFUnitName.Size = new System.Drawing.Size(102, 30);
            this.txtFUnitName.TabIndex = 4;
            this.txtFUnitName.TabStop = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label9.Location = new System.Drawing.Point(63, 144);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(59, 20);
            this.label9.TabIndex = 44;
            this.label9.Text = "单位:";
            // 
            // btn_Print
            // 
            this.btn_Print.BackgroundImage = global::POS.Properties.Resources.Btn1;
            this.btn_Print.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_Print.FlatAppearance.BorderSize = 0;
            this.btn_Print.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Print.Font = new System.Drawing.Font("宋体", 10.5F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Print.ForeColor = System.Drawing.Color.White;
            this.btn_Print.Location = new System.Drawing.Point(818, 126);
            this.btn_Print.Name = "btn_Print";
            this.btn_Print.Size = new System.Drawing.Size(133, 46);
            this.btn_Print.TabIndex = 10;
            this.btn_Print.Text = "打印(F6)";
            this.btn_Print.UseVisualStyleBackColor = true;
            this.btn_Print.Click += new System.EventHandler(this.btn_Print_Click);
            // 
            // btn_New
            // 
            this.btn_New.BackgroundImage = global::POS.Properties.Resources.Btn1;
            this.btn_New.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_New.FlatAppearance.BorderSize = 0;
            this.btn_New.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_New.Font = new System.Drawing.Font("宋体", 10.5F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_New.ForeColor = System.Drawing.Color.White;
            this.btn_New.Location = new System.Drawing.Point(818, 22);
            this.btn_New.Name = "btn_New";
            this.btn_New.Size = new System.Drawing.Size(133, 46);
            this.btn_New.TabIndex = 11;
            this.btn_New.Text = "新增(F4)";
            this.btn_New.UseVisualStyleBackColor = true;
            this.btn_New.Click += new System.EventHandler(this.btn_New_Click);
            // 
            // btn_Save
            // 
            this.btn_Save.BackgroundImage = global::POS.Properties.Resources.Btn1;
            this.btn_Save.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_Save.FlatAppearance.BorderSize = 0;
            this.btn_Save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Save.Font = new System.Drawing.Font("宋体", 10.5F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Save.ForeColor = System.Drawing.Color.White;
            this.btn_Save.Location = new System.Drawing.Point(818, 74);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(133, 46);
            this.btn_Save.TabIndex = 9;
            this.btn_Save.Text = "保存(F5)";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // nudFQty
            // 
            this.nudFQty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nudFQty.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.nudFQty.Location = new System.Drawing.Point(337, 138);
            this.nudFQty.Maximum = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
            this.nudFQty.Name = "nudFQty";
            this.nudFQty.Size = new System.Drawing.Size(91, 30);
            this.nudFQty.TabIndex = 3;
            this.nudFQty.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudFQty.Enter += new System.EventHandler(this.nudFQty_Enter);
            // 
            // txtFMember
            // 
            this.txtFMember.BackColor = System.Drawing.Color.White;
            this.txtFMember.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtFMember.Location = new System.Drawing.Point(554, 23);
            this.txtFMember.MaxLength = 30;
            this.txtFMember.Name = "txtFMember";
            this.txtFMember.Size = new System.Drawing.Size(231, 30);
            this.txtFMember.TabIndex = 7;
            this.txtFMember.Enter += new System.EventHandler(this.txtFMember_Enter);
            this.txtFMember.Leave += new System.EventHandler(this.txtFMember_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(452, 30);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(99, 20);
            this.label5.TabIndex = 42;
            this.label5.Text = "会员卡号:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.Location = new System.Drawing.Point(236, 144);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(99, 20);
            this.label7.TabIndex = 40;
            this.label7.Text = "存入数量:";
            // 
            // nudFAmount
            // 
            this.nudFAmount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nudFAmount.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.nudFAmount.Location = new System.Drawing.Point(554, 139);
            this.nudFAmount.Maximum = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
            this.nudFAmount.Name = "nudFAmount";
            this.nudFAmount.Size = new System.Drawing.Size(105, 30);
            this.nudFAmount.TabIndex = 8;
            this.nudFAmount.Enter += new System.EventHandler(this.nudFAmount_Enter);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(6, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(119, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "寄存流水号:";
            // 
            // txtFOwner
            // 
            this.txtFOwner.BackColor = System.Drawing.Color.LightGray;
            this.txtFOwner.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtFOwner.Location = new System.Drawing.Point(554, 60);
            this.txtFOwner.MaxLength = 20;
            this.txtFOwner.Name = "txtFOwner";
            this.txtFOwner.ReadOnly = true;
            this.txtFOwner.Size = new System.Drawing.Size(231, 30);
            this.txtFOwner.TabIndex = 5;
            this.txtFOwner.TabStop = false;
            // 
            // txtFTelephone
            // 
            this.txtFTelephone.BackColor = System.Drawing.Color.LightGray;
            this.txtFTelephone.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtFTelephone.Location = new System.Drawing.Point(554, 96);
            this.txtFTelephone.MaxLength = 20;
            this.txtFTelephone.Name = "txtFTelephone";
            this.txtFTelephone.ReadOnly = true;
            this.txtFTelephone.Size = new System.Drawing.Size(231, 30);
            this.txtFTelephone.TabIndex = 6;
            this.txtFTelephone.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(451, 64);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(99, 20);
            this.label4.TabIndex = 34;
            this.label4.Text = "会员姓名:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.Location = new System.Drawing.Point(472, 146);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(79, 20);
            this.label8.TabIndex = 14;
            this.label8.Text = "保管费:";
            // 
            // txtCardNo
            // 
            this.txtCardNo.BackColor = System.Drawing.Color.LightGray;
            this.txtCardNo.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtCardNo.Location = new System.Drawing.Point(128, 23);
            this.txtCardNo.Name = "txtCardNo";
            this.txtCardNo.ReadOnly = true;
            this.txtCardNo.Size = new System.Drawing.Size(300, 30);
            this.txtCardNo.TabIndex = 0;
            this.txtCardNo.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new System.Drawing.Point(26, 100);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(99, 20);
            this.label6.TabIndex = 10;
            this.label6.Text = "物品名称:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label10.Location = new System.Drawing.Point(25, 63);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(99, 20);
            this.label10.TabIndex = 18;
            this.label10.Text = "物品编码:";
            // 
            // txtFName
            // 
            this.txtFName.BackColor = System.Drawing.Color.LightGray;
            this.txtFName.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtFName.Location = new System.Drawing.Point(128, 97);
            this.txtFName.MaxLength = 50;
            this.txtFName.Name = "txtFName";
            this.txtFName.ReadOnly = true;
            this.txtFName.Size = new System.Drawing.Size(300, 30);
            this.txtFName.TabIndex = 2;
            this.txtFName.TabStop = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label13.Location = new System.Drawing.Point(452, 98);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(99, 20);
            this.label13.TabIndex = 24;
            this.label13.Text = "联系电话:";
            // 
            // txtFNumber
            // 
            this.txtFNumber.BackColor = System.Drawing.Color.White;
            this.txtFNumber.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtFNumber.Location = new System.Drawing.Point(128, 59);
            this.txtFNumber.MaxLength = 20;
            this.txtFNumber.Name = "txtFNumber";
            this.txtFNumber.Size = new System.Drawing.Size(300, 30);
            this.txtFNumber.TabIndex = 1;
            this.txtFNumber.DoubleClick += new System.EventHandler(this.txtFNumber_DoubleClick);
            this.txtFNumber.Enter += new System.EventHandler(this.txtFNumber_Enter);
            this.txtFNumber.Leave += new System.EventHandler(this.txtFNumber_Leave);
            // 
            // btnSpareJe
            // 
            this.btnSpareJe.BackgroundImage = global::POS.Properties.Resources.Btn1;
            this.btnSpareJe.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSpareJe.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSpareJe.FlatAppearance.BorderSize = 0;
            this.btnSpareJe.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSpareJe.Font = new System.Drawing.Font("宋体", 10.5F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSpareJe.ForeColor = System.Drawing.Color.White;
            this.btnSpareJe.Location = new System.Drawing.Point(633, 17);
            this.btnSpareJe.Name = "btnSpareJe";
            this.btnSpareJe.Size = new System.Drawing.Size(103, 46);
            this.btnSpareJe.TabIndex = 3;
            this.btnSpareJe.Text = "领取(F8)";
            this.btnSpareJe.UseVisualStyleBackColor = true;
            this.btnSpareJe.Click += new System.EventHandler(this.btnSpareJe_Click);
            // 
            // gbxSpareJe
            // 
            this.gbxSpareJe.BackColor = System.Drawing.Color.Transparent;
            this.gbxSpareJe.Controls.Add(this.gridPos);
            this.gbxSpareJe.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gbxSpareJe.Location = new System.Drawing.Point(8, 78);
            this.gbxSpareJe.Name = "gbxSpareJe";
            this.gbxSpareJe.Size = new System.Drawing.Size(970, 257);
            this.gbxSpareJe.TabIndex = 7;
            this.gbxSpareJe.TabStop = false;
            this.gbxSpareJe.Text = "结存";
            // 
            // gridPos
            // 
            this.gridPos.AllowUserToAddRows = false;
            this.gridPos.AllowUserToDeleteRows = false;
            this.gridPos.AllowUserToResizeRows = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.gridPos.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
            this.gridPos.AutoGenerateColumns = false;
            this.gridPos.BackgroundColor = System.Drawing.Color.White;
            this.gridPos.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridPos.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.gridPos.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(232)))), ((int)(((byte)(236)))));
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridPos.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.gridPos.ColumnHeadersHeight = 36;
            this.gridPos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FBillNo,
            this.FNumber,
            this.FName,
            this.FUnitName,
            this.FQty,
            this.FOwner,
            this.FTelephone,
            this.FAmount,
            this.FDate});
            this.gridPos.DataSource = this.binDetail;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridPos.DefaultCellStyle = dataGridViewCellStyle5;
            this.gridPos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridPos.GridColor = System.Drawing.SystemColors.Control;
            this.gridPos.Location = new System.Drawing.Point(3, 26);
            this.gridPos.MultiSelect = false;
            this.gridPos.Name = "gridPos";
            this.gridPos.ReadOnly = true;
            this.gridPos.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridPos.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.gridPos.RowHeadersVisible = false;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gridPos.RowsDefaultCellStyle = dataGridViewCellStyle7;
            this.gridPos.RowTemplate.Height = 45;
            this.gridPos.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.gridPos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridPos.Size = new System.Drawing.Size(964, 228);
            this.gridPos.TabIndex = 17;
            this.gridPos.DoubleClick += new System.EventHandler(this.gridPos_DoubleClick);
            this.gridPos.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridPos_KeyDown);
            // 
            // FBillNo
            // 
            this.FBillNo.DataPropertyName = "FBillNo";
            this.FBillNo.HeaderText = "寄存流水号";
            this.FBillNo.Name = "FBillNo";
            this.FBillNo.ReadOnly = true;
            this.FBillNo.Width = 150;
            // 
            // FNumber
            // 
            this.FNumber.DataPropertyName = "FNumber";
            this.FNumber.HeaderText = "物品编码";
            this.FNumber.Name = "FNumber";
            this.FNumber.ReadOnly = true;
            this.FNumber.Width = 120;
            // 
            // FName
            // 
            this.FName.DataPropertyName = "FName";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FName.DefaultCellStyle = dataGridViewCellStyle8;
            this.FName.HeaderText = "物品名称";
            this.FName.Name = "FName";
            this.FName.ReadOnly = true;
            this.FName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.FName.Width = 200;
            // 
            // FUnitName
            // 
            this.FUnitName.DataPropertyName = "FUnitName";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.FUnitName.DefaultCellStyle = dataGridViewCellStyle9;
            this.FUnitName.HeaderText = "单位";
            this.FUnitName.Name = "FUnitName";
            this.FUnitName.ReadOnly = true;
            this.FUnitName.Width = 70;
            // 
            // FQty
            // 
            this.FQty.DataPropertyName = "FQty";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.Format = "N0";
            dataGridViewCellStyle10.NullValue = null;
            this.FQty.DefaultCellStyle = dataGridViewCellStyle10;
            this.FQty.HeaderText = "结余数量";
            this.FQty.Name = "FQty";
            this.FQty.ReadOnly = true;
            this.FQty.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // FOwner
            // 
            this.FOwner.DataPropertyName = "FOwner";
            this.FOwner.HeaderText = "会员姓名";
            this.FOwner.Name = "FOwner";
            this.FOwner.ReadOnly = true;
            this.FOwner.Width = 105;
            // 
            // FTelephone
            // 
            this.FTelephone.DataPropertyName = "FTelephone";
            this.FTelephone.HeaderText = "联系电话";
            this.FTelephone.Name = "FTelephone";
            this.FTelephone.ReadOnly = true;
            this.FTelephone.Width = 150;
            // 
            // FAmount
            // 
            this.FAmount.DataPropertyName = "FAmount";
            dataGridViewCellStyle11.Format = "N2";
            dataGridViewCellStyle11.NullValue = null;
            this.FAmount.DefaultCellStyle = dataGridViewCellStyle11;
            this.FAmount.HeaderText = "保管费";
            this.FAmount.Name = "FAmount";
            this.FAmount.ReadOnly = true;
            this.FAmount.Width = 120;
            // 
            // FDate
            // 
            this.FDate.DataPropertyName = "FDate";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.Format = "d";
            dataGridViewCellStyle12.NullValue = null;
            this.FDate.DefaultCellStyle = dataGridViewCellStyle12;
            this.FDate.HeaderText = "存入日期";
            this.FDate.Name = "FDate";
            this.FDate.ReadOnly = true;
            this.FDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.FDate.Width = 150;
            // 
            // btnPrin
            // 
            this.btnPrin.BackgroundImage = global::POS.Properties.Resources.Btn1;
            this.btnPrin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPrin.FlatAppearance.BorderSize = 0;
            this.btnPrin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrin.Font = new System.Drawing.Font("宋体", 10.5F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnPrin.ForeColor = System.Drawing.Color.White;
            this.btnPrin.Location = new System.Drawing.Point(752, 17);
            this.btnPrin.Name = "btnPrin";
            this.btnPrin.Size = new System.Drawing.Size(97, 46);
            this.btnPrin.TabIndex = 36;
            this.btnPrin.Text = "打印(F3)";
            this.btnPrin.UseVisualStyleBackColor = true;
            this.btnPrin.Click += new System.EventHandler(this.btnPrin_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.BackgroundImage = global::POS.Properties.Resources.Btn1;
            this.btn_Close.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_Close.FlatAppearance.BorderSize = 0;
            this.btn_Close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Close.Font = new System.Drawing.Font("宋体", 10.5F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Close.ForeColor = System.Drawing.Color.White;
            this.btn_Close.Location = new System.Drawing.Point(864, 17);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(97, 46);
            this.btn_Close.TabIndex = 37;
            this.btn_Close.Text = "关闭(Esc)";
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // nud_Qty
            // 
            this.nud_Qty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nud_Qty.Font = new System.Drawing.Font("宋体", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.nud_Qty.Location = new System.Drawing.Point(545, 20);
            this.nud_Qty.Maximum = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
            this.nud_Qty.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nud_Qty.Name = "nud_Qty";
            this.nud_Qty.Size = new System.Drawing.Size(77, 41);
            this.nud_Qty.TabIndex = 2;
            this.nud_Qty.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nud_Qty.Enter += new System.EventHandler(this.nud_Qty_Enter);
            this.nud_Qty.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nud_Qty_KeyDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(473, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 24);
            this.label2.TabIndex = 39;
            this.label2.Text = "数量:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(7, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(129, 20);
            this.label3.TabIndex = 41;
            this.label3.Text = "流水号/卡号:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtSendKey);
            this.groupBox1.Controls.Add(this.btnSpareJe);
            this.groupBox1.Controls.Add(this.nud_Qty);
            this.groupBox1.Controls.Add(this.btnGetVipCard);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btnPrin);
            this.groupBox1.Controls.Add(this.btn_Close);
            this.groupBox1.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBox1.Location = new System.Drawing.Point(9, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(970, 72);
            this.groupBox1.TabIndex = 42;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "领取";
            // 
            // frmSundriesStore
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(240)))), ((int)(((byte)(251)))));
            this.ClientSize = new System.Drawing.Size(987, 536);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbxSpareJe);
            this.Controls.Add(this.gbxInfo);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSundriesStore";
            this.ShowInTaskbar = false;
            this.Text = "物品寄存管理";
            this.Load += new System.EventHandler(this.frmSundriesStore_Load);
            this.Shown += new System.EventHandler(this.frmSundriesStore_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmSundriesStore_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmSundriesStore_KeyPress);
            this.gbxInfo.ResumeLayout(false);
            this.gbxInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudFQty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFAmount)).EndInit();
            this.gbxSpareJe.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridPos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.binDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Qty)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
