/*
 * Shows mall orders in a list, displays the lines of one order, prints them, exports both grids to
 * Excel and changes order status through RmoWebService. BindDataList sends the filter values to
 * GetMallBillList and binds the returned table through binDetail to gridList. Every list handler
 * reads its order from that table or from binDetail.Current. Double-click, print and the grid
 * action buttons store the chosen order in sBillID, sStateID and sDataType. BindDataView and the
 * return-bill handler then act on those fields, so an order must be picked first. After a status
 * change the bound row is updated in place from the service reply rather than reloaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace POS
{
    public partial class frmMallBillView : BaseLib.BaseForm
    {
        /// <summary>
        /// KInterID of the order last picked in the list. It stays 0 until a row is chosen, and
        /// btn_SetRefound_Click refuses to run while it is 0. After a return bill is created it is
        /// switched to the new bill's id.
        /// </summary>
        int sBillID = 0;
        /// <summary>
        /// Passed to SetMallBillStatus. It starts at 33, is copied from the clicked row's
        /// FDataType, and is set to -33 once a return bill has been generated.
        /// </summary>
        int sDataType = 33;
        /// <summary>
        /// FStateID of the picked row. In gridList_CellContentClick the values -4 and -1 choose the
        /// cancel and return prompts.
        /// </summary>
        int sStateID = 0;

        public frmMallBillView()
        {
            InitializeComponent();

            // One style is shared by the three numeric columns: right-aligned with two decimals,
            // so 12.5 shows as 12.50.
            DataGridViewCellStyle dvcs_N = new DataGridViewCellStyle();
            dvcs_N.Alignment = DataGridViewContentAlignment.MiddleRight;
            dvcs_N.Format = "0.00";
            gridPos.Columns["mFActualPrice"].DefaultCellStyle = dvcs_N;
            gridPos.Columns["mFQty"].DefaultCellStyle = dvcs_N;
            gridPos.Columns["mFRealAmount"].DefaultCellStyle = dvcs_N;

            // With auto-generation off, only designer columns are shown, filled by
            // DataPropertyName. Extra columns in the query results add nothing to the grids.
            gridPos.AutoGenerateColumns = false;
            gridList.AutoGenerateColumns = false;

            // The list is loaded once here with data type 0, and frmMallBillView_Load loads it
            // again after setting the default dates and state.
            BindDataList(0);
        }
        /// <summary>
        /// Fills the detail tab for sBillID with two queries: the order lines joined to product and
        /// unit, then the order message and the mailing reason.
        /// </summary>
        private void BindDataView()
        {
            // Both boxes are cleared first, so if the second query finds no row the text of the
            // previously viewed order does not remain.
            rtb_FMessage.Clear();
            rtb_FReason.Clear();

            // sBillID is an int, so it goes into the SQL as a plain number.
            string xWhere = string.Format(" t_Mall_BillMaster.KInterID = {0}",sBillID);
            string xSQL = @"SELECT dbo.t_Mall_BillMaster.KInterID, dbo.t_Mall_BillMaster.FBillNo, dbo.t_Mall_BillMaster.FDate, 
                    dbo.t_Mall_BillMaster.FTelephone, dbo.t_Mall_BillMaster.FAddress, dbo.t_Mall_BillMaster.FConsignee, dbo.t_Mall_BillDetail.mFItemID, 
                    dbo.ProductK.FNumber, dbo.ProductK.prmc, dbo.ProductK.prtm, dbo.ProductK.ggxh, dbo.ProductUnit.UnitName, dbo.t_Mall_BillDetail.mFQty, 
                    dbo.t_Mall_BillDetail.mFActualPrice, dbo.t_Mall_BillDetail.mFRealAmount
                    FROM dbo.t_Mall_BillMaster INNER JOIN
                      dbo.t_Mall_BillDetail ON dbo.t_Mall_BillMaster.KInterID = dbo.t_Mall_BillDetail.MInterID INNER JOIN
                      dbo.ProductK ON dbo.t_Mall_BillDetail.mFItemID = dbo.ProductK.FItemID INNER JOIN
                      dbo.ProductUnit ON dbo.ProductK.UnitID = dbo.ProductUnit.FUnitID
                    WHERE {0}";

            xSQL = string.Format(xSQL, xWhere);
            System.Data.DataTable dt = RmoWebService.GetPosDataTableBySql(xSQL);
            gridPos.DataSource = dt;

            // Consignee, telephone and address are master fields repeated on every joined line, so
            // the first row is enough. When the inner joins return no lines, these three boxes are
            // left as they were.
            if (dt.Rows.Count > 0)
            {
                txt_FConsignee.Text = CommFunc.ConvertDBNullToString(dt.Rows[0]["FConsignee"]);
                txt_FTelephone.Text = CommFunc.ConvertDBNullToString(dt.Rows[0]["FTelephone"]);
                txt_FAddress.Text = CommFunc.ConvertDBNullToString(dt.Rows[0]["FAddress"]);
            }

            // The LEFT OUTER JOIN keeps the order even without a mailing record; FReason is then
            // DBNull and becomes text through ConvertDBNullToString.
            xSQL = @"SELECT a.FMessage, b.FReason FROM dbo.t_Mall_BillMaster AS a LEFT OUTER JOIN
                      dbo.t_Mall_BillMailing AS b ON a.KInterID = b.MInterID WHERE  (a.KInterID = {0})";
            xSQL = string.Format(xSQL, sBillID);
            System.Data.DataTable dtRef = RmoWebService.GetPosDataTableBySql(xSQL);

            if (dtRef.Rows.Count > 0)
            {
                rtb_FMessage.Text = CommFunc.ConvertDBNullToString(dtRef.Rows[0]["FMessage"]);
                rtb_FReason.Text = CommFunc.ConvertDBNullToString(dtRef.Rows[0]["FReason"]);
            }

        }



        /// <summary>
        /// Reloads the list, passing 1 as FDataType where the startup calls pass 0.
        /// </summary>
        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            BindDataList(1);
        }
        /// <summary>
        /// Builds a SELECT of literals only, producing a single row of filter parameters.
        /// DataHelperLocal.GetDataSet turns it into a DataSet, and GetMallBillList answers with the
        /// order table. The page size is 500 and the page index 0. Single quotes in the text boxes
        /// are doubled so the entry stays inside its literal. Dates are cut to yyyy-MM-dd, and the
        /// state filter is the combo box index.
        /// </summary>
        private void BindDataList(int iDatatype)
        {
            string xSQL = @"Select '{0}' as FIdentify,{1} as FPageSize,{2} as FPageIndex ,'{3}' as FDate1, '{4}' as FDate2,{5} as FStockID,'{6}' as FConsignee,'{7}' as FBillNo,{8} as FStateType,{9} as FDataType,0 as KInterID";
            xSQL = string.Format(xSQL, SysVar.sFIdentify, 500, 0, dt1.Value.ToString("yyyy-MM-dd"), dt2.Value.ToString("yyyy-MM-dd"), SysVar.iStockID, txt_Members.Text.Trim().Replace("'", "''"), txtBillNo.Text.Trim().Replace("'", "''"), cboState.SelectedIndex, iDatatype);
            System.Data.DataSet ds = DataHelperLocal.GetDataSet(xSQL);

            System.Data.DataTable dt = RmoWebService.GetMallBillList(ds);
            // binDetail must hold a DataTable, because the print, return and action handlers cast
            // binDetail.DataSource to DataTable and read binDetail.Current as a DataRowView.
            binDetail.DataSource = dt;
            gridList.DataSource = null;             //表格重新绑定，新查询的列才按 DataPropertyName 显示
            gridList.DataSource = binDetail;

        }


        private void button3_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// If the save dialog is cancelled, FileName is empty and nothing is written. Otherwise the
        /// detail grid and the list grid are each exported under their dictionary key as the sheet
        /// name.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog saveDlg = new SaveFileDialog();
            saveDlg.Filter = "Execl files (*.xls)|*.xls";
            saveDlg.FilterIndex = 0;
            saveDlg.RestoreDirectory = true;
            saveDlg.Title = "Export Excel File To";
            saveDlg.ShowDialog();

            string FileName = saveDlg.FileName;
            if (FileName == "")
                return;

            Dictionary<string, DataGridView> list = new Dictionary<string, DataGridView>();
            list.Add("订单明细", gridPos);
            list.Add("订单列表", gridList);
            if (NPOIExportForDataGridview(list, FileName))
            {
                MessageBox.Show("导出Excel成功！");
            }
        }

        /// <summary>
        /// Writes one .xls sheet per grid. Row 0 holds the column headers, then one row follows per
        /// grid row. Cells are placed by column.Index, so hidden columns are exported too. Width is
        /// column.Width * 45 in NPOI width units, so a 100-pixel column gets 4500. The method
        /// returns true on every path that does not throw.
        /// </summary>
        public bool NPOIExportForDataGridview(Dictionary<string, DataGridView> gridViews, string FileName)
        {
            MemoryStream ms = new MemoryStream();
            HSSFWorkbook hssfworkbook = new HSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet = null;
            foreach (KeyValuePair<string, DataGridView> gridView in gridViews)
            {
                sheet = hssfworkbook.CreateSheet(gridView.Key);
                NPOI.SS.UserModel.IRow titleRow = sheet.CreateRow(0);
                foreach (DataGridViewColumn column in gridView.Value.Columns)
                {
                    titleRow.CreateCell(column.Index).SetCellValue(column.HeaderText);
                    sheet.SetColumnWidth(column.Index, column.Width * 45);
                }
                int rowIndex = 1;
                foreach (DataGridViewRow row in gridView.Value.Rows)
                {
                    HSSFRow hssfrow = sheet.CreateRow(rowIndex) as HSSFRow;
                    foreach (DataGridViewColumn column in gridView.Value.Columns)
                    {
                        // Both branches write text, so numbers land in Excel as strings. A
                        // non-empty DateTime value is written with its own ToString(), which
                        // follows the current culture. In the other branch Convert.ToString turns
                        // null into an empty string.
                        if (column.ValueType == typeof(DateTime) && Convert.ToString(row.Cells[column.Index].Value) != "")
                        {
                            hssfrow.CreateCell(column.Index).SetCellValue(
                                row.Cells[column.Index].Value.ToString());
                        }
                        else
                        {
                            hssfrow.CreateCell(column.Index).SetCellValue(
                                Convert.ToString(row.Cells[column.Index].Value));
                        }
                    }
                    rowIndex++;
                }
            }
            // The workbook is serialized to memory first and then copied to disk. FileMode.Create
            // overwrites an existing file of the same name.
            hssfworkbook.Write(ms);
            ms.Flush();
            ms.Position = 0;

            sheet = null;
            hssfworkbook = null;
            FileStream fs = new FileStream(FileName, FileMode.Create, FileAccess.Write);
            byte[] bytes = ms.ToArray();
            fs.Write(bytes, 0, bytes.Length);
            fs.Flush();
            fs.Close();
            bytes = null;
            ms = null;
            fs = null;

            return true;

        }

        /// <summary>
        /// Header cells report -1 for row or column, so the check leaves header clicks alone.
        /// </summary>
        private void gridPos_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // 只处理右键
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                // 只选中鼠标下的那一行
                this.gridPos.ClearSelection();
                this.gridPos.Rows[e.RowIndex].Selected = true;

                // 当前单元格也移到这一行，右键菜单便按右击的行操作
                this.gridPos.CurrentCell = this.gridPos.Rows[e.RowIndex].Cells[e.ColumnIndex];
            }
        }

        private void btn_Print_Click(object sender, EventArgs e)
        {
            // The empty-list check keeps binDetail.Current from being used when there is no row.
            DataTable dtRef = (DataTable)binDetail.DataSource;
            if (dtRef.Rows.Count == 0)
                return;

            System.Data.DataRow dr = ((DataRowView)binDetail.Current).Row;
            // Storing the id here also makes later detail and return-bill actions target the
            // printed order.
            sBillID = CommFunc.ConvertDBNullToInt32(dr["KInterID"]);

            PrintMallBill(sBillID);
        }

        private void PrintMallBill(int iKInterID)
        {
            SysPrint pr = new SysPrint();
            // The checkbox state is passed through unchanged with the order id.
            pr.PrintMallBill(iKInterID,chb_priveFlag.Checked);
        }

        private void btn_PrintAll_Click(object sender, EventArgs e)
        {
            Int32 iKInterid = 0;
            // Sends one print per list row, in grid order, with no confirmation.
            foreach (DataGridViewRow dv in gridList.Rows)
            {
                iKInterid = CommFunc.ConvertDBNullToInt32(dv.Cells["KInterID"].Value);
                PrintMallBill(iKInterid);
            }

        }

        private void frmMallBillView_Load(object sender, EventArgs e)
        {
            // With the start date six days back and state index 0, the reload lists a seven-day
            // span up to the end date.
            cboState.SelectedIndex = 0;
            dt1.Value = DateTime.Now.AddDays(-6);
            BindDataList(0);                        //按设好的时间段与状态重新列出

            // For link type 4 both action button columns are hidden, so no status changes can be
            // made from the list.
            if (SysVar.mVIP_LinkType == 4)
            {
                gridList.Columns["btnModify"].Visible = false;
                gridList.Columns["btnModifyN"].Visible = false;
            }
        }
        /// <summary>
        /// 生成退货单
        /// </summary>
        private void btn_SetRefound_Click(object sender, EventArgs e)
        {
            if (sBillID == 0)
            {
                MessageBox.Show("请选择一个单据！");
                return;
            }
            else {
                //检查列表中该单是否已经退货，如果有提示，不允许操作
                DataTable dtRet = (DataTable)binDetail.DataSource;
                // The check uses only the loaded list: a row for this order with FStateID above 0
                // counts as already returned.
                DataRow[] row = dtRet.Select("FStateID > 0 and KInterID = "+ sBillID.ToString());
                if (row.Length > 0)
                {
                    MessageBox.Show("该单已经退货，不能重复退货！");
                    return;
                }

                if (MessageBox.Show("确定要把该订单生成退货单吗?", "请问：", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                    return;

                //通知服务器端生成退货单
                string sSql = "exec pr_Mall_CancelBillData {0},{1},1";
                // Both values are ints, so the statement carries only numbers; the third argument
                // is always 1.
                sSql = string.Format(sSql, sBillID, SysVar.iUserID);
                //取消后替换当前单据信息
                DataTable dt = RmoWebService.GetPosDataTableBySql(sSql);
                // A null or empty reply is treated as failure.
                if (dt == null || dt.Rows.Count == 0)
                {
                    MessageBox.Show("单据生成退货单失败！");
                    return;
                }

                DataRow drN = dt.Rows[0];

                // A positive KInterID in the reply means the return bill was created; otherwise
                // the reply's FMessage explains why.
                if (CommFunc.ConvertDBNullToInt32(drN["KInterID"]) > 0)
                {
                    MessageBox.Show("单据生成退货单成功！");

                    //替换当前单据
                    DataRow[] rows = dtRet.Select("KInterID = "+sBillID.ToString());
                    if (rows.Length > 0)
                    {
                        // The cached row is rewritten to show the new bill's id, number and state,
                        // so the list reflects it without a reload. The shared fields follow, so
                        // later actions target the new bill.
                        DataRow drBill = rows[0];
                        drBill.BeginEdit();
                        drBill["FState"] = "待发货";
                        drBill["FCheckFlag"] = 0;
                        drBill["FApproveFlag"] = 0;
                        drBill["KInterID"] = CommFunc.ConvertDBNullToInt32(drN["KInterID"]);
                        drBill["FBillNo"] = CommFunc.ConvertDBNullToString(drN["FBillNo"]);
                        drBill["FOpName"] = "审核发货";
                        drBill.EndEdit();
                        sBillID = CommFunc.ConvertDBNullToInt32(drBill["KInterID"]);
                        sDataType = -33;
                        sStateID = 1;

                    }
                    else
                    {
                        // If the order is no longer in the loaded list, the whole list is reloaded
                        // instead.
                        btnRefresh_Click(null, null);
                    }
                }
                else
                {
                    MessageBox.Show(CommFunc.ConvertDBNullToString(drN["FMessage"]));
                }

            }

        }

        /// <summary>
        /// 审核操作
        /// </summary>
        private void gridList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the header row are ignored.
            if (e.RowIndex < 0)
                return;

            string  xMsg = "";

            // The row comes from binDetail.Current, and the shared fields are set on any content
            // click, even outside the two button columns.
            System.Data.DataRow dr = ((DataRowView)binDetail.Current).Row;
            sStateID = CommFunc.ConvertDBNullToInt32(dr["FStateID"]);
            sBillID = CommFunc.ConvertDBNullToInt32(dr["KInterID"]);
            sDataType = CommFunc.ConvertDBNullToInt32(dr["FDataType"]);

            // The prompt follows the row state. State -4 asks to cancel and -1 asks to create a
            // return bill. Otherwise an unchecked order is audited and an unapproved one is
            // approved. For example, state 0 with FCheckFlag true and FApproveFlag false gives the
            // approve prompt. A fully approved order stops here.
            if (gridList.Columns[e.ColumnIndex].Name == "btnModify")
            {
                string xFApplyCode = CommFunc.ConvertDBNullToString(dr["FApplyCode"]);
                string xFApplyName = CommFunc.ConvertDBNullToString(dr["FApplyName"]);

                if (sStateID == -4)
                {
                    xMsg = "确定要取消该订单吗?";
                }
                else if (sStateID == -1)
                {
                    xMsg = "确定要把该订单生成退货单吗?";
                }
                else if (!CommFunc.ConvertDBNullToBool(dr["FCheckFlag"]))
                {
                    xMsg = "确定要审核该单据吗?";
                }
                else if (!CommFunc.ConvertDBNullToBool(dr["FApproveFlag"]))
                {
                    xMsg = "确定要审批该单据吗?";
                }
                else {
                    MessageBox.Show("无法获取订单状态！");
                    return;
                }

                if (MessageBox.Show(xMsg, "请问：", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                    return;

                // The reply is read as two tables. Table 0 holds the result row with KInterID or
                // FMessage, and table 1 holds fresh values for the list row.
                DataSet ds = RmoWebService.SetMallBillStatus(sBillID, sDataType, xFApplyCode);
                if (ds == null)
                {
                    MessageBox.Show("无法获取订单返回状态！");
                    return;
                }
                DataTable dt = ds.Tables[0];
                DataTable dtRef = ds.Tables[1];

                if (dt == null || dtRef == null || dt.Rows.Count == 0)
                {
                    MessageBox.Show(xFApplyName + "失败！");
                    return;
                }

                DataRow drN = dt.Rows[0];

                if (CommFunc.ConvertDBNullToInt32(drN["KInterID"]) > 0)
                {
                    MessageBox.Show(xFApplyName + "成功！");

                    // Each column in table 1 is copied by name into the bound row, so every name
                    // must exist in the list table. An empty table 1 removes the row from the list
                    // instead.
                    if (dtRef.Rows.Count > 0)
                    {
                        string sColumn = "";
                        dr.BeginEdit();
                        foreach (DataColumn dc in dtRef.Columns)
                        {
                            sColumn = dc.ColumnName;
                            dr[sColumn] = dtRef.Rows[0][sColumn];
                        }
                        dr.EndEdit();
                        binDetail.EndEdit();
                    }
                    else
                    {
                        binDetail.RemoveCurrent();
                    }

                    // Repaints the grid so the edited or removed row shows at once.
                    gridList.Refresh();

                }
                else
                {
                    MessageBox.Show(CommFunc.ConvertDBNullToString(drN["FMessage"]));
                }

            }
            else if (gridList.Columns[e.ColumnIndex].Name == "btnModifyN")
            {
                // A rejection is offered only for orders waiting on cancellation (-4) or return
                // (-1), using the row's reject code.
                string xFRejectCode = CommFunc.ConvertDBNullToString(dr["FRejectCode"]);
                string xFRejectName = CommFunc.ConvertDBNullToString(dr["FRejectName"]);

                if (sStateID == -4)
                {
                    xMsg = "确定要驳回取消订单吗?";
                }
                else if (sStateID == -1)
                {
                    xMsg = "确定要驳回退货吗?";
                }
                else
                {
                    MessageBox.Show("无法获取订单状态！");
                    return;
                }

                if (MessageBox.Show(xMsg, "请问：", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                    return;

                // The reply is handled exactly as for btnModify: table 0 gives the result, and
                // table 1 refreshes or removes the row.
                DataSet ds = RmoWebService.SetMallBillStatus(sBillID, sDataType, xFRejectCode);
                if (ds == null)
                {
                    MessageBox.Show("无法获取订单返回状态！");
                    return;
                }
                DataTable dt = ds.Tables[0];
                DataTable dtRef = ds.Tables[1];

                if (dt == null || dtRef == null || dt.Rows.Count == 0)
                {
                    MessageBox.Show(xFRejectName + "失败！");
                    return;
                }

                DataRow drN = dt.Rows[0];

                if (CommFunc.ConvertDBNullToInt32(drN["KInterID"]) > 0)
                {
                    MessageBox.Show(xFRejectName + "成功！");

                    // Copied by column name as in the approve branch; an empty table 1 drops the
                    // row from the list.
                    if (dtRef.Rows.Count > 0)
                    {
                        string sColumn = "";
                        dr.BeginEdit();
                        foreach (DataColumn dc in dtRef.Columns)
                        {
                            sColumn = dc.ColumnName;
                            dr[sColumn] = dtRef.Rows[0][sColumn];
                        }
                        dr.EndEdit();
                        binDetail.EndEdit();
                    }
                    else
                    {
                        binDetail.RemoveCurrent();
                    }

                    gridList.Refresh();

                }
                else
                {
                    MessageBox.Show(CommFunc.ConvertDBNullToString(drN["FMessage"]));
                }
            }

        }

        private void gridList_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Leaving Handled false passes every key on to the grid's default handling.
            e.Handled = false;
        }


        /// <summary>
        /// A double-click outside the two action columns loads that order's lines and message, then
        /// switches to the second tab.
        /// </summary>
        private void gridList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            System.Data.DataRow dr = ((DataRowView)binDetail.Current).Row;
            sBillID = CommFunc.ConvertDBNullToInt32(dr["KInterID"]);

            if (gridList.Columns[e.ColumnIndex].Name != "btnModify" 
                && gridList.Columns[e.ColumnIndex].Name != "btnModifyN" && e.RowIndex >= 0)
            {
                BindDataView();
                tctlData.SelectedIndex = 1;
            }

        }

    }
}
