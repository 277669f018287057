/*
 * Lets an operator pick a recent cashier shift and print its shift report. On load, the ten newest
 * shifts fill gridList, and selecting a row copies its bill number into txtSendKey; Enter or DoOK
 * then prints that shift. DoOK finds the shift ID by bill number and reads printer settings from
 * Parameter_Pos. It then either sets up a Grid++ report with a main query and two subreport
 * queries, or calls BindData to build a one-column text list in dtList and hands that to SysPrint.
 * mFClassBillType is reread from Parameter_Pos on both paths and controls the VIP recharge
 * section.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using BaseLib;
using grproLib;

namespace POS
{
    public partial class frmPrintClassBill : BaseForm
    {
        /// <summary>
        /// One-column text layout of the shift report, filled by BindData; DoOK passes it to
        /// SysPrint, so BindData must run before that call.
        /// </summary>
        private DataTable dtList = null;
        private DataTable dtClass = null;
        /// <summary>
        /// Reused across DoOK calls; each Grid++ print reloads the template file into it before
        /// setting queries.
        /// </summary>
        protected GridppReport Report = new GridppReport();


        /// <summary>
        /// Refreshed from Parameter_Pos on each BindData and DoOK call. BindData adds recharge
        /// lines only when it is 0, while DoOK empties the deposit subreport only when it is 1.
        /// </summary>
        public int mFClassBillType = 0;

        public frmPrintClassBill()
        {
            InitializeComponent();
        }
        private void frmPrintBill_Load(object sender, EventArgs e)
        {
            // Lists only the ten shifts with the highest KInterID, and the inner joins leave out
            // any shift whose operator or class item has no matching row.
            string strSql = @"SELECT TOP 10 dbo.Pr_PosClass.KInterID, dbo.Pr_PosClass.mClassName, 
                  dbo.B_ClassInfo.FClassName, dbo.Pr_PosClass.ClassBillNo, 
                  dbo.Pr_PosClass.BeginTime,dbo.handlers.hamc
            FROM dbo.Pr_PosClass INNER JOIN
                  dbo.handlers ON dbo.Pr_PosClass.CLczyID = dbo.handlers.haID INNER JOIN
                  dbo.B_ClassInfo ON dbo.Pr_PosClass.mClassItemID = dbo.B_ClassInfo.FItemID
            ORDER BY KInterID DESC";
            dtClass = DataHelperLocal.GetDataTable(strSql);
            binClass.DataSource = dtClass;
            gridList.DataSource = null;             //表格重新绑定，新查询的列才按 DataPropertyName 显示
            gridList.DataSource = binClass;
        }

        /// <summary>
        /// Builds the printable text lines for shift sClassID. Header fields and totals are read
        /// from the first row of pr_GetClassData, and the payment loop walks every row, so each row
        /// is expected to carry the shift totals plus one payment method. With no rows it returns
        /// early and leaves dtList unchanged.
        /// </summary>
        public void BindData(string sClassID)
        {
            string strSql = "Select mFClassBillType from Parameter_Pos";
            DataTable dt = DataHelperLocal.GetDataTable(strSql);
            // Assumes Parameter_Pos holds at least one row.
            mFClassBillType = CommFunc.ConvertDBNullToInt32(dt.Rows[0]["mFClassBillType"]);

            strSql = "EXEC pr_GetClassData " + sClassID;
            DataTable dtClassData = DataHelperLocal.GetDataTable(strSql);

            if (dtClassData.Rows.Count <= 0)
                return;
            DataRow dr = dtClassData.Rows[0];
            // WHERE 1 = 0 returns no rows, only the MEntryID and mFName columns, giving an empty
            // table with the right schema to fill.
            strSql = "SELECT MEntryID, mFName FROM Temp_Pr_PosMx WHERE (1 = 0)";
            dtList = DataHelperLocal.GetDataTable(strSql);
            binList.DataSource = dtList;

            DataRow drNew;
            // Every line goes through binList with AddNew then EndEdit so it lands in dtList; only
            // mFName is set, and MEntryID is filled in at the end.
            drNew = (binList.AddNew() as DataRowView).Row;
            drNew["mFName"] = "        收银员清单";
            binList.EndEdit();
            drNew = (binList.AddNew() as DataRowView).Row;
            drNew["mFName"] = "单    号:" + dr["FClassBillNo"].ToString();
            binList.EndEdit();
            drNew = (binList.AddNew() as DataRowView).Row;
            drNew["mFName"] = "班    次:" + dr["FClassName"].ToString();
            binList.EndEdit();
            drNew = (binList.AddNew() as DataRowView).Row;
            drNew["mFName"] = "收 银 员:" + dr["FHanderName"].ToString();
            binList.EndEdit();
            drNew = (binList.AddNew() as DataRowView).Row;
            drNew["mFName"] = "首单时间:" + dr["FDate_begin"].ToString();
            binList.EndEdit();
            drNew = (binList.AddNew() as DataRowView).Row;
            drNew["mFName"] = "未单时间:" + dr["FDate_End"].ToString();
            binList.EndEdit();
            drNew = (binList.AddNew() as DataRowView).Row;
            drNew["mFName"] = "总 单 数:" + dr["FBillCount"].ToString();
            binList.EndEdit();
            drNew = (binList.AddNew() as DataRowView).Row;
            drNew["mFName"] = "当班时钱箱余额:" + CommFunc.ConvertDBNullToDecimal(dr["BeginBoxMoney"]).ToString("#0.00");
            binList.EndEdit();
            drNew = (binList.AddNew() as DataRowView).Row;
            drNew["mFName"] = "会员充值金额:" + CommFunc.ConvertDBNullToDecimal(dr["FVIPSpareAmount"]).ToString("#0.00");
            binList.EndEdit();

            // Sums VIP_SpareJe records of data type 1 or 3 for this shift per payment type,
            // printing a column header only when at least one group exists.
            if (mFClassBillType == 0)
            {
                strSql = string.Format(@"SELECT b.mpayzdm, b.mpayname, SUM(a.mVIPSpareJe) AS FAmount, SUM(a.mActualAmount) AS FRealAmount
                        FROM dbo.VIP_SpareJe AS a INNER JOIN
                        dbo.PayTypeInfo AS b ON a.FPayTypeID = b.mpayid
                        WHERE (a.mDatatype = 1 or a.mDatatype = 3) AND (a.mClassID = {0})
                        GROUP BY b.mpayzdm, b.mpayname", sClassID);
                DataTable dtVipRecharge = DataHelperLocal.GetDataTable(strSql);

                if (dtVipRecharge.Rows.Count > 0)
                {
                    drNew = (binList.AddNew() as DataRowView).Row;
                    drNew["mFName"] = "收款方式    实收金额";
                    binList.EndEdit();
                }
                foreach (DataRow drRecharge in dtVipRecharge.Rows)
                {
                    drNew = (binList.AddNew() as DataRowView).Row;
                    drNew["mFName"] = drRecharge["mpayname"].ToString() + "    " + CommFunc.ConvertDBNullToDecimal(drRecharge["FRealAmount"]).ToString("#0.00");
                    binList.EndEdit();
                }
            }

            // Totals are printed in a fixed order after the optional recharge section, so the
            // layout shifts down by the number of recharge lines.
            drNew = (binList.AddNew() as DataRowView).Row;
            drNew["mFName"] = "应收金额合计:" + CommFunc.ConvertDBNullToDecimal(dr["FAmountTotal"]).ToString("#0.00");
            binList.EndEdit();
            drNew = (binList.AddNew() as DataRowView).Row;
            drNew["mFName"] = "实收金额合计:" + CommFunc.ConvertDBNullToDecimal(dr["FRealAmountTotal"]).ToString("#0.00");
            binList.EndEdit();
            drNew = (binList.AddNew() as DataRowView).Row;
            drNew["mFName"] = "收款方式    实收金额";
            binList.EndEdit();
            // One line per pr_GetClassData row, pairing mpayname with mPayAmount.
            foreach (DataRow drPay in dtClassData.Rows)
            {
                drNew = (binList.AddNew() as DataRowView).Row;
                drNew["mFName"] = drPay["mpayname"].ToString() + "    " + CommFunc.ConvertDBNullToDecimal(drPay["mPayAmount"]).ToString("#0.00");
                binList.EndEdit();
            }
            drNew = (binList.AddNew() as DataRowView).Row;
            drNew["mFName"] = "折扣金额合计:" + CommFunc.ConvertDBNullToDecimal(dr["FDisAmountTotal"]).ToString("#0.00");
            binList.EndEdit();
            drNew = (binList.AddNew() as DataRowView).Row;
            drNew["mFName"] = "优惠金额合计:" + CommFunc.ConvertDBNullToDecimal(dr["FReduceAmount"]).ToString("#0.00");
            binList.EndEdit();
            drNew = (binList.AddNew() as DataRowView).Row;
            // Grand total is opening cash box plus real amount total plus VIP recharge amount,
            // e.g. 200.00 + 1350.50 + 300.00 gives 1850.50.
            drNew["mFName"] = "合计总金额：" + (CommFunc.ConvertDBNullToDecimal(dr["BeginBoxMoney"]) + CommFunc.ConvertDBNullToDecimal(dr["FRealAmountTotal"]) + CommFunc.ConvertDBNullToDecimal(dr["FVIPSpareAmount"])).ToString("#0.00");
            binList.EndEdit();

            binList.AddNew();       //Mono 下 EndEdit 不提交 AddNew 的行：再加一行使末行提交，再撤销这一行
            binList.CancelEdit();
            // Numbers the rows 1 to n in table order; with two payment rows and no recharge
            // section there are 9 header lines, 2 totals, 1 column header, 2 payments and 3
            // closing lines, numbered 1 to 17.
            int i = 1;
            DataTable dt_x = binList.DataSource as DataTable;
            foreach (DataRow dr_x in dt_x.Rows)
            {
                dr_x["MEntryID"] = i;
                i++;
            }

        }

        public override void DoOK()
        {
            // Single quotes in the typed bill number are doubled so it stays inside the SQL string
            // literal.
            string strSql = @"SELECT KInterID, ClassBillNo FROM dbo.Pr_PosClass 
                WHERE ClassBillNo ='" + txtSendKey.Text.Replace("'", "''") + "'";
            DataTable dtClassBill = DataHelperLocal.GetDataTable(strSql);
            if (dtClassBill.Rows.Count == 0)
            {
                MessageBox.Show("该单号的数据不存在！");
                return;
            }
            // If several shifts share the bill number, the first returned row is used.
            string sID = dtClassBill.Rows[0]["KInterID"].ToString();

            SysPrint SPrint = new SysPrint();

            strSql = "select PrinterSpec,FPrinterPortID,Printer_COM,PrinterMode,mFClassBillType from Parameter_Pos";
            DataTable dt = DataHelperLocal.GetDataTable(strSql);

            DataRow dr = dt.Rows[0];
            mFClassBillType = CommFunc.ConvertDBNullToInt32(dr["mFClassBillType"]);
            int iPrinterSpec = CommFunc.ConvertDBNullToInt32(dr["PrinterSpec"]);
            int iFPrinterPortID = CommFunc.ConvertDBNullToInt32(dr["FPrinterPortID"]);

            // The Grid++ report path is used when PrinterSpec is 0 or 2 or the port ID is above 7;
            // any other combination prints the text list through SysPrint.
            if (iPrinterSpec == 0 || iPrinterSpec == 2 || iFPrinterPortID > 7)
            {
                strSql = "EXEC pr_GetClassData " + sID;

                // The 58 template is the default, and the 80 template is used when
                // SysVar.iPrinPaperSpec is 1.
                string sPath = Application.StartupPath + "\\Report\\ClassData_58.grf";
                if (SysVar.iPrinPaperSpec == 1)
                {
                    sPath = Application.StartupPath + "\\Report\\ClassData_80.grf";
                }
                Report.LoadFromFile(sPath);
                // The report runs pr_GetClassData itself through the report connection string,
                // rather than using the tables this form loads.
                Report.DetailGrid.Recordset.ConnectionString = DataHelperLocal.GetReporConStr();
                Report.DetailGrid.Recordset.QuerySQL = strSql;

                // Sets the SubRpClass subreport to per-category quantity and amount sums for the
                // shift; the LEFT JOIN keeps lines with no category as one null-category group.
                // Any exception here is caught and ignored, so printing goes on without that query
                // set.
                try
                {
                    grproLib.IGRControl rpNP;
                    GridppReport SubReport;
                    rpNP = Report.ControlByName("SubRpClass");
                    SubReport = rpNP.AsSubReport.Report;
                    strSql = string.Format(@"SELECT ProductLb.lb_zdm AS FClassNumber, ProductLb.lb_mc AS FClassName, 
                              SUM(Pr_PosMx.mFQty) AS FQty, SUM(Pr_PosMx.mFActualAmount) AS FRealAmount, 
                              SUM(Pr_PosMx.mFAmount) AS FAmount
                        FROM Pr_PosMx INNER JOIN
                              Pr_PosK ON Pr_PosMx.MInterID = Pr_PosK.KInterID LEFT OUTER JOIN
                              ProductLb ON Pr_PosMx.mlb_ID = ProductLb.LB_ID
                        WHERE (Pr_PosK.mClassID = {0})
                        GROUP BY ProductLb.lb_zdm, ProductLb.lb_mc", sID);
                    SubReport.DetailGrid.Recordset.ConnectionString = DataHelperLocal.GetReporConStr();
                    SubReport.DetailGrid.Recordset.QuerySQL = strSql;
                }
                catch (Exception)
                {
                    
                }

                //储值存入金额
                try
                {
                    // WHEN it is 1, the 1 = 0 filter keeps the subreport's columns but yields no
                    // rows, hiding recharge data; any other value includes data types 1 and 3.
                    if (mFClassBillType == 1)
                    {
                        strSql = string.Format(@"SELECT b.mpayzdm, b.mpayname, SUM(a.mVIPSpareJe) AS FAmount, SUM(a.mActualAmount) AS FRealAmount
                        FROM dbo.VIP_SpareJe AS a INNER JOIN
                        dbo.PayTypeInfo AS b ON a.FPayTypeID = b.mpayid
                        WHERE (1 = 0) AND (a.mClassID = {0})
                        GROUP BY b.mpayzdm, b.mpayname", sID);
                    }
                    else
                    {
                        strSql = string.Format(@"SELECT b.mpayzdm, b.mpayname, SUM(a.mVIPSpareJe) AS FAmount, SUM(a.mActualAmount) AS FRealAmount
                        FROM dbo.VIP_SpareJe AS a INNER JOIN
                        dbo.PayTypeInfo AS b ON a.FPayTypeID = b.mpayid
                        WHERE (a.mDatatype = 1 or a.mDatatype = 3) AND (a.mClassID = {0})
                        GROUP BY b.mpayzdm, b.mpayname", sID);
                    }

                    grproLib.IGRControl rpNP;
                    GridppReport SubReport;
                    rpNP = Report.ControlByName("SubRpDeposit");
                    SubReport = rpNP.AsSubReport.Report;
                    SubReport.DetailGrid.Recordset.ConnectionString = DataHelperLocal.GetReporConStr();
                    SubReport.DetailGrid.Recordset.QuerySQL = strSql;
                }
                catch
                {
                }

                // A checked chkPrin shows a preview; otherwise the report goes straight to the
                // printer.
                if (chkPrin.Checked )
                    Report.PrintPreview(true);
                else
                    Report.Print(false);
            }
            else
            {
                // Text path: BindData fills dtList, then SysPrint receives it along with the port
                // ID and the Printer_COM setting.
                BindData(sID);
                SPrint.SetPrinClass(dtList, iFPrinterPortID, dr["Printer_COM"].ToString());
            }
        }

        /// <summary>
        /// Exceptions are swallowed, e.g. when there is no current row during rebinding or the
        /// ClassBillNo cell is null, leaving txtSendKey unchanged.
        /// </summary>
        private void gridList_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                int i = gridList.CurrentRow.Index;
                txtSendKey.Text = gridList.Rows[i].Cells["ClassBillNo"].Value.ToString();
            }
            catch { }
        }

        /// <summary>
        /// Escape closes the form; Enter prints the bill number currently in txtSendKey through
        /// DoOK.
        /// </summary>
        private void frmPrintBill_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyValue)
            {
                case (int)Keys.Escape:
                    this.Close();
                    break;
                case (int)Keys.Enter:
                    DoOK();
                    break;
            }
        }

    }
}
