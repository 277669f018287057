/*
 * Loads the POS terminal's settings from the local database into the static SysVar fields and uses
 * them for the peripherals and housekeeping of the till. Those peripherals and tasks are the
 * customer LED display, the cash-box port, grid export to .xls files, matching this machine to a
 * terminal record, active promotion types, user rights and SQL batches fetched from the remote
 * service. SysVar is the shared state between these methods. GetSysPara fills SysVar.iStockID,
 * which SetSalesPromFlag and AutoExecSQL then use in their filters, and SetLedPara must run before
 * SetLedShow can reach a display. Remote reads and writes all go through RmoWebService, and local
 * ones go through DataHelperLocal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using KSSecurity;
using Newtonsoft.Json;
namespace POS
{
    /// <summary>
    /// Instance and static helpers that share no fields of their own; every value they read or
    /// write between calls lives in SysVar.
    /// </summary>
    public class SysClass
    {
        #region 性能优

        /// <summary>
        /// 设置LED参数
        /// </summary>
        public void SetLedPara()
        {
            // Only the first row of Parameter_Pos is used; an empty table makes dt.Rows[0] throw,
            // and the exception reaches the caller.
            string sSql = "SELECT * FROM Parameter_Pos";
            DataTable dt = DataHelperLocal.GetDataTable(sSql);
            DataRow row = dt.Rows[0];
            // LED_Type 3 clears the port name, and that empty name is what makes SetLedShow skip
            // the display entirely.
            if (Convert.ToInt32(row["LED_Type"].ToString()) == 3)
            {
                SysVar.sLedPortName = "";
                SysVar.sLedBaudRate = "";
            }
            else
            {
                // The stored port number is zero-based: LED_ComNeber 0 gives "COM1", 2 gives
                // "COM3".
                SysVar.sLedPortName = "COM" + (Convert.ToInt32(row["LED_ComNeber"].ToString()) + 1).ToString();
                // Mode 0 selects 2400 baud; any other value, not only 1, selects 9600.
                if (Convert.ToInt32(row["LED_ComMode"].ToString()) == 0)
                {
                    SysVar.sLedBaudRate = "2400";
                }
                else
                {
                    SysVar.sLedBaudRate = "9600";
                }
            }
        }

        /// <summary>
        /// 清空银商交易结果
        /// </summary>
        public static void SetPayResultNull()
        {
            // Resets the reference, trace, card type and terminal fields of the last bank-card
            // payment together with the VIP spare amount id, so values from one transaction are
            // not read back by the next.
            SysVar.mPOS_Refno = "";
            SysVar.mPOS_Trace = "";
            SysVar.mPOS_CardType = "";
            SysVar.mPOS_POSID = "";
            SysVar.mVIP_SpareJeID = 0;
        }

        /// <summary>
        /// 生成xls数据文件 store NPOI
        /// </summary>
        /// <param name="gridViews">数据表格</param>
        /// <returns></returns>
        public bool NPOIExportForDataGridview(Dictionary<string, DataGridView> gridViews, string FileName)
        {
            // The whole workbook is built in memory first, with one sheet per dictionary entry
            // named after its key, and only then written to disk.
            MemoryStream mse = new MemoryStream();
            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet;
            IRow dataRow;
            DataGridViewColumn column;
            foreach (KeyValuePair<String, DataGridView> grid in gridViews)
            {
                sheet = book.CreateSheet(grid.Key);
                // Row 0 holds the column headers and data rows start at row 1, so grid row n lands
                // in sheet row n+1.
                dataRow = sheet.CreateRow(0);
                foreach (DataGridViewColumn columnHead in grid.Value.Columns)
                {
                    column = columnHead;
                    // Cells are placed at column.Index, so hidden columns are exported too and the
                    // sheet keeps the grid's column positions.
                    dataRow.CreateCell(column.Index).SetCellValue(column.HeaderText);
                    // NPOI widths are in 1/256 of a character; a 100-pixel grid column becomes
                    // 4500 units, about 17.6 characters wide.
                    sheet.SetColumnWidth(column.Index, 45 * column.Width);
                }
                int rowIndex = 1;
                foreach (DataGridViewRow lineHead in grid.Value.Rows)
                {
                    HSSFRow dRow = sheet.CreateRow(rowIndex) as HSSFRow;
                    foreach (DataGridViewColumn rowHead in grid.Value.Columns)
                    {
                        column = rowHead;
                        // Both branches write the cell as text via ToString, so dates follow the
                        // current culture's format rather than being stored as Excel dates.
                        if (column.ValueType == typeof(DateTime) && Convert.ToString(lineHead.Cells[column.Index].Value) != "")
                        {
                            dRow.CreateCell(column.Index).SetCellValue(lineHead.Cells[column.Index].Value.ToString());
                        }
                        else
                        {
                            // A null cell value, such as in the grid's new-row placeholder, makes
                            // ToString throw; the empty catch leaves that cell blank and moves on.
                            try
                            {
                                dRow.CreateCell(column.Index).SetCellValue(lineHead.Cells[column.Index].Value.ToString());
                            }
                            catch { }
                        }
                    }
                    rowIndex++;
                }

            }
            // MemoryStream.ToArray copies the full buffer regardless of Position, so resetting
            // Position does not affect what is written.
            book.Write(mse);
            mse.Flush();
            mse.Position = 0;
            sheet = null;
            book = null;
            // FileMode.Create overwrites an existing file of the same name.
            FileStream writer = new FileStream(FileName, FileMode.Create, FileAccess.Write);
            byte[] buf = mse.ToArray();
            writer.Write(buf, 0, buf.Length);
            writer.Flush();
            writer.Close();
            buf = null;
            mse = null;
            writer = null;
            // The method returns true whenever it gets this far; any I/O or NPOI failure surfaces
            // as an exception, not as false.
            return true;
        }

        /// <summary>
        /// 设置LED显示内容
        /// </summary>
        /// <param name="strMoney"></param>
        /// <param name="iShowType">1标价,2实收,3总计,4应找</param>
        public void SetLedShow(string strMoney, int iShowType)
        {
            // An empty port name means no display is configured (LED_Type 3 in SetLedPara), so the
            // call does nothing.
            if (SysVar.sLedPortName == "")
            {
            }
            else
            {
                try
                {
                    // A new display object is created for each call, using the port and baud rate
                    // from SetLedPara with one stop bit and 8 data bits.
                    CustomerDisplay display = new CustomerDisplay(SysVar.sLedPortName, Int32.Parse(SysVar.sLedBaudRate), StopBits.One.ToString(), 8);
                    // An iShowType outside 1 to 4 leaves DispiayType as the freshly created
                    // display holds it, and the amount is still sent.
                    switch (iShowType)
                    {
                        case 1:
                            display.DispiayType = CustomerDispiayType.Price;
                            break;
                        case 2:
                            display.DispiayType = CustomerDispiayType.Recive;
                            break;
                        case 3:
                            display.DispiayType = CustomerDispiayType.Total;
                            break;
                        case 4:
                            display.DispiayType = CustomerDispiayType.Change;
                            break;
                    }
                    // Any exception from parsing the baud rate, opening the port or sending data
                    // is swallowed, and nothing is shown.
                    display.DisplayData(strMoney);
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// 错误消息
        /// </summary>
        /// <param name="sErr"></param>
        public static void HandlerErr(string sErr)
        {
            sErr = "";
            if (sErr == "")
            {
            }
            else
            {
                try
                {
                    // Log files go to a log folder under the application's startup directory,
                    // created on first use.
                    string sPath = Application.StartupPath + "\\log\\";   //存储的路径
                    if (!Directory.Exists(sPath))
                    {
                        Directory.CreateDirectory(sPath);
                    }
                    string strDateTime = DateTime.Now.ToString("yyyy-MM-dd HH：mm：ss：ffff").Trim().Replace("/", "").Replace(":", "").Replace(" ", "").Replace("-", "");
                    // After the dashes and spaces are removed, the first eight characters are the
                    // yyyyMMdd day stamp, giving one log file per day; the full-width colons in
                    // the time part lie beyond those eight characters.
                    string strToday = strDateTime.Substring(0, 8);

                    sPath = sPath + strToday + ".txt";

                    // An existing day file is appended to; otherwise a new file is created.
                    if (File.Exists(sPath))
                    {
                        StreamWriter sw = File.AppendText(sPath);
                        sw.Write(sErr);
                        sw.Close();
                    }
                    else    //创建文件
                    {
                        StreamWriter sw = new StreamWriter(sPath);
                        sw.Write(sErr);
                        sw.Close();
                    }
                }
                catch { }
            }
        }
        public bool OpenRestrictPos(int iUserID)
        {
            string sql = "select FItemID,FPCName from B_POSInfo where FItemID = 0";
            DataTable dt = DataHelperLocal.GetDataTable(sql);
            return true;
        }

        /// <summary>
        /// 恢复基础数据提取时间
        /// </summary>
        /// <returns></returns>
        public int RestoreUpdateTime()
        {
            // Returns 1 when ExecuteSQL throws no exception and 0 when it does; the error string
            // ExecuteSQL can return is not inspected.
            try

            {
                // In SQL Server, subtracting 5000 from getdate() moves the time back 5000 days,
                // about 13.7 years. Every extraction timestamp is set that far back and each _I
                // and _C counter goes to 0, for each base-data category at once.
                string sSql = @"Update B_UpdateTime Set FProductLb = getdate()-5000, FProductLb_I=0, FProductLb_C=0, FProductUnit = getdate()-5000, FProductUnit_I=0, 
                              FProductUnit_C=0, FProductK = getdate()-5000, FProductK_I=0, FProductK_C=0, FVIP_Group = getdate()-5000, FVIP_Group_I=0, 
                              FVIP_Group_C=0, FVIP_UserInfo = getdate()-5000, FVIP_UserInfo_I=0, FVIP_UserInfo_C=0, Fhandlers = getdate()-5000, 
                              Fhandlers_I=0, Fhandlers_C=0, FEmployee = getdate()-5000, FEmployee_I=0, FEmployee_C=0, Fha_Restrict = getdate()-5000, 
                              Fha_Restrict_I=0, Fha_Restrict_C=0, Fha_RestrictPos = getdate()-5000, Fha_RestrictPos_I=0, 
                              Fha_RestrictPos_C=0, FStorage = getdate()-5000, FStorage_I=0, FStorage_C=0, FPayTypeInfo = getdate()-5000, 
                              FPayTypeInfo_I=0, FPayTypeInfo_C=0, FB_ClassInfo = getdate()-5000, FB_ClassInfo_I=0,FB_ClassInfo_C=0
                        FROM dbo.B_UpdateTime ";
                DataHelperLocal.ExecuteSQL(sSql);

                return 1;
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// 提取相关参数到系统参数表
        /// </summary>
        public void GetSysPara()
        {
            // Each of the three single-row queries in this method throws on an empty table, and
            // the exception reaches the caller.
            string sSql = "SELECT FIdentify FROM B_UpdateTime";
            DataTable dt = DataHelperLocal.GetDataTable(sSql);
            DataRow dataRow = dt.Rows[0];
            SysVar.sFIdentify = CommFunc.ConvertDBNullToString(dataRow["FIdentify"]);

            sSql = "SELECT BalanceInfo,BalanceMode,FScaleConvert,mFMallBillID,mFSignInPosDate FROM Parameter";
            DataTable dt2 = DataHelperLocal.GetDataTable(sSql);
            DataRow dataRow2 = dt2.Rows[0];
            SysVar.iBalanceMode = CommFunc.ConvertDBNullToInt32(dataRow2["BalanceMode"].ToString());
            SysVar.iBalanceInfo = CommFunc.ConvertDBNullToString(dataRow2["BalanceInfo"]);
            // Only the value 1 changes iScaleConvert, setting it to 2; any other value leaves the
            // earlier setting as it was.
            if (CommFunc.ConvertDBNullToInt32(dataRow2["FScaleConvert"]) == 1)
            {
                SysVar.iScaleConvert = 2; //两位小数
            }
            // iStockID is set to 0 here and overwritten a few lines below from DefaultStBm, before
            // the Storage query and SetSalesPromFlag both use it.
            SysVar.iStockID = 0;



            sSql = "SELECT * FROM Parameter_Pos";
            DataTable dt3 = DataHelperLocal.GetDataTable(sSql);
            DataRow dataRow3 = dt3.Rows[0];

            #region 获取Parameter_Pos的字段值
            SysVar.iStockID = CommFunc.ConvertDBNullToInt32(dataRow3["DefaultStBm"]);
            SysVar.iPrDecimal = CommFunc.ConvertDBNullToInt32(dataRow3["mFPrDecimal"]);
            SysVar.iCashBoxID = CommFunc.ConvertDBNullToInt32(dataRow3["MoneyBoxOut"]);
            SysVar.iPrinPaperSpec = CommFunc.ConvertDBNullToInt32(dataRow3["PrinPaperSpec"]);
            SysVar.iPrinMode = CommFunc.ConvertDBNullToInt32(dataRow3["PrinMode"]);
            SysVar.iCustShowSpec = CommFunc.ConvertDBNullToInt32(dataRow3["CustShowSpec"]);
            SysVar.sPosNumber = CommFunc.ConvertDBNullToString(dataRow3["mFPosNumber"]);
            // Convert.ToBoolean throws on DBNull, unlike the CommFunc helpers, so a null
            // mFMergedRowFlag or mFRebateCvtFlag aborts the whole load.
            SysVar.bMergedRowFlag = Convert.ToBoolean(dataRow3["mFMergedRowFlag"]);
            SysVar.bGetCouponID = CommFunc.ConvertDBNullToInt32(dataRow3["mFiled_05"]);
            // LPT1 is only a starting value; the block at the end of the method sets sCashBoxPort
            // again from iCashBoxID.
            SysVar.sCashBoxPort = "LPT1";
            SysVar.mFScaleSpPrice = CommFunc.ConvertDBNullToInt32(dataRow3["mFScaleSpPrice"]);
            SysVar.bRebateCvtFlag = Convert.ToBoolean(dataRow3["mFRebateCvtFlag"]);

            SysVar.iCodeBarVerify = CommFunc.ConvertDBNullToInt32(dataRow3["mFCodeBarVerify"]);
            SysVar.iDcPointQty = CommFunc.ConvertDBNullToInt32(dataRow3["mFDcPointQty"]);
            SysVar.mVIP_LinkType = CommFunc.ConvertDBNullToInt32(dataRow3["mFMemberRmoFlag"]);
            SysVar.mVIP_LocaType = CommFunc.ConvertDBNullToInt32(dataRow3["mVIP_LocaType"]);
            SysVar.iDepositFlag = CommFunc.ConvertDBNullToBool(dataRow3["mFiled_03"]);
            SysVar.mFScaleVipPrice = CommFunc.ConvertDBNullToInt32(dataRow3["mFScaleVipPrice"]);
            SysVar.iSaveLogFlag = CommFunc.ConvertDBNullToBool(dataRow3["mFiled_04"]);
            SysVar.bLookNameFlag = CommFunc.ConvertDBNullToBool(dataRow3["mFLookName"]);
            SysVar.sWebServiceUrl = CommFunc.ConvertDBNullToString(dataRow3["FWebServiceUrl"]);
            SysVar.iSelEmpType = CommFunc.ConvertDBNullToInt32(dataRow3["FSelEmpType"]);
            SysVar.iCardReaderID = CommFunc.ConvertDBNullToInt32(dataRow3["mFCardReaderID"]);
            SysVar.iGetVipPhone = CommFunc.ConvertDBNullToInt32(dataRow3["mFGetVipPhone"]);
            SysVar.iFReduceType = CommFunc.ConvertDBNullToInt32(dataRow3["mFReduceType"]);
            SysVar.iFIntegralFlag = CommFunc.ConvertDBNullToInt32(dataRow3["mFIntegralFlag"]);  //积分换购自动获取会员卡号
            SysVar.iFMallBillFlag = CommFunc.ConvertDBNullToBool(dataRow3["mFMallBillFlag"]);  //微商城自动生成零售单
            SysVar.iFSelLgType = CommFunc.ConvertDBNullToInt32(dataRow3["mFSelLgType"]);   //赠送类型
            SysVar.iFSelPayType = CommFunc.ConvertDBNullToInt32(dataRow3["mFSelPayType"]);   //挂单取单自动设置支付方式
            SysVar.iFMallPrinFlag = CommFunc.ConvertDBNullToBool(dataRow3["mFMallPrinFlag"]);    //微商城订单打印开关
            SysVar.iFBillPrintPcs = CommFunc.ConvertDBNullToInt32(dataRow3["mFBillPrintPcs"]);    //打印联数
            SysVar.bUpUserLogFlag = CommFunc.ConvertDBNullToBool(dataRow3["Promo_AgioBZ"]);//上传操作日志开关
            SysVar.bGoodsImgFlag = CommFunc.ConvertDBNullToBool(dataRow3["PAgio_AgioBZ"]);//显示商品图片开关
            SysVar.iFSendPayAmt = CommFunc.ConvertDBNullToInt32(dataRow3["mFSendPayAmt"]);
            SysVar.bGetLargessKey = CommFunc.ConvertDBNullToBool(dataRow3["mFGetLargessKey"]);//促销抽奖开关
            SysVar.sSysStyle = CommFunc.ConvertDBNullToInt32(dataRow3["mFSysStyle"]); //系统样式
            SysVar.mUpdataType = CommFunc.ConvertDBNullToInt32(dataRow3["mFUpdataType"]);
            SysVar.mUpdataQty = CommFunc.ConvertDBNullToInt32(dataRow3["mFUpdataQty"]);
            SysVar.mFRefundPosFlag = CommFunc.ConvertDBNullToBool(dataRow3["mFRefundPosFlag"]); //是否启用前台销退 
            SysVar.iDcPointQtyUn = CommFunc.ConvertDBNullToInt32(dataRow3["mFDcPointQtyUn"]);

            SysVar.POSTypeID = CommFunc.ConvertDBNullToInt32(dataRow3["mFUPOS_Type"]);  //UPOS_Type
            SysVar.POSID = CommFunc.ConvertDBNullToString(dataRow3["mFUPOSNumber"]);
            SysVar.IPComPort = CommFunc.ConvertDBNullToInt32(dataRow3["mFUPOSComPort"]);
            // Convert.ToUInt32 also throws on DBNull, so mFUPOSComBaudRate must hold a value.
            SysVar.IPComBaudRate = Convert.ToUInt32(dataRow3["mFUPOSComBaudRate"]);
            SysVar.IPComTimeOut = CommFunc.ConvertDBNullToInt32(dataRow3["mFUPOSComTimeOut"]);
           
            //付钱吧参数
            SysVar.mbPay_type = CommFunc.ConvertDBNullToInt32(dataRow3["mFPay_type"]);
            SysVar.mbPay_storeid = CommFunc.ConvertDBNullToString(dataRow3["mFPay_storeid"]);
            SysVar.mbPay_appid = CommFunc.ConvertDBNullToString(dataRow3["mFPay_appid"]);
            SysVar.mbPay_appkey = CommFunc.ConvertDBNullToString(dataRow3["mFPay_appkey"]);
            SysVar.mbPay_shopid = CommFunc.ConvertDBNullToString(dataRow3["mFPay_shopid"]);
            SysVar.mbPay_endor_sn = CommFunc.ConvertDBNullToString(dataRow3["mFPay_endor_sn"]);
            SysVar.mbPay_vendor_key = CommFunc.ConvertDBNullToString(dataRow3["mFPay_vendor_key"]);
            SysVar.mbPay_activate_code = CommFunc.ConvertDBNullToString(dataRow3["mFPay_activate_code"]);
            // Only pay type 7 assigns the web API base address; for other types mbPay_WebAPI_Http
            // keeps whatever value it had.
            if (SysVar.mbPay_type == 7)
                SysVar.mbPay_WebAPI_Http = @"https://api.hemayun.com";

            //小吉乐参数
            SysVar.mFPay_XJL_Code = CommFunc.ConvertDBNullToString(dataRow3["mFPay_XJL_Code"]);
            SysVar.mFPay_XJL_Key = CommFunc.ConvertDBNullToString(dataRow3["mFPay_XJL_Key"]);
            #endregion
            SysVar.iVipPrice_Base = CommFunc.ConvertDBNullToInt32(dataRow3["mFVipPrice_Base"]);
            SysVar.iVipPrice_Prom = CommFunc.ConvertDBNullToInt32(dataRow3["mFVipPrice_Prom"]);
            SysVar.iVipPrice_TDis = CommFunc.ConvertDBNullToInt32(dataRow3["mFVipPrice_TDis"]);

            // If no Storage row matches the stock id, iCompID keeps its previous value.
            sSql = string.Format("SELECT * FROM Storage where stid = {0}", SysVar.iStockID);

            DataTable dt4 = DataHelperLocal.GetDataTable(sSql);
            if (dt4.Rows.Count > 0)
            {
                DataRow dataRow4 = dt4.Rows[0];
                SysVar.iCompID = CommFunc.ConvertDBNullToInt32(dataRow4["FCompID"]);
            }

            // These calls run after SysVar is filled because they depend on it: SetSalesPromFlag
            // filters by iStockID, and GetClientPosInfo reads the POS number from Parameter_Pos.
            SetSalesPromFlag();

            GetClientPosInfo();
            frmSetBankCardPF SetBankCard = new frmSetBankCardPF("1", "900", 0);
            SetBankCard.GetSignInPos();

            // A null mFVerification leaves sVerification unchanged instead of clearing it.
            if (dataRow3["mFVerification"] == DBNull.Value)
            {
            }
            else
            {
                SysVar.sVerification = CommFunc.ConvertDBNullToString(dataRow3["mFVerification"]);
            }

            // Values 1 to 3 map to parallel ports LPT1 to LPT3; values from 4 upward map to serial
            // ports shifted by three, so 4 gives COM1 and 5 gives COM2.
            if (SysVar.iCashBoxID < 4 && SysVar.iCashBoxID > 0)
            {
                SysVar.sCashBoxPort = "LPT" + SysVar.iCashBoxID.ToString().Trim();
            }
            else
            {
                SysVar.sCashBoxPort = "COM" + (SysVar.iCashBoxID - 3).ToString().Trim();
            }

        }
        /// <summary>
        /// 调整界面颜色显示
        /// </summary>
        /// <param name="thisfrom"></param>
        public static void SetFormColorType(Control thisfrom)
        {
            // Only style 3 recolours anything; for other styles the form is left as designed.
            if (SysVar.sSysStyle != 3) return;
            thisfrom.BackColor = Color.Black;

            // The recursion is depth-first: each control's children are recoloured before the
            // control's own grid or plain settings are applied.
            foreach (Control ctr in thisfrom.Controls)
            {
                SetFormColorType(ctr);
                // An exception from one control is swallowed so the remaining siblings are still
                // processed.
                try
                {
                    if (ctr is DataGridView)
                    {
                        ((DataGridView)ctr).RowsDefaultCellStyle.SelectionBackColor = Color.DarkBlue;
                        ((DataGridView)ctr).RowsDefaultCellStyle.SelectionForeColor = Color.White;
                        ((DataGridView)ctr).RowsDefaultCellStyle.BackColor = Color.Black;
                        ((DataGridView)ctr).RowsDefaultCellStyle.ForeColor = Color.White;
                        ((DataGridView)ctr).BackgroundColor = Color.Black;
                        ((DataGridView)ctr).ColumnHeadersDefaultCellStyle.BackColor = Color.Black;
                        // A single style object is shared by every header cell in the grid, so a
                        // later change to it affects all headers at once.
                        DataGridViewCellStyle dataGridViewC = new DataGridViewCellStyle();
                        dataGridViewC.ForeColor = Color.White;
                        foreach (DataGridViewColumn column in ((DataGridView)ctr).Columns)
                        {
                            column.HeaderCell.Style = dataGridViewC;
                        }

                    }
                    else
                    {
                        ctr.BackColor = Color.Black;
                        ctr.BackgroundImage = null;
                    }
                    ctr.ForeColor = Color.White;
                }
                catch
                {

                }
            }
        }
        /// <summary>
        /// 判断机台号是否在服务端
        /// </summary>
        /// <returns></returns>
        public bool CheckClientPosInfo()
        {
            // Returns true only when both the local and the remote database have a matching
            // terminal row; SysVar.iClientPosID is 0 on every path that returns false before the
            // catch.
            bool ReturnFlag = false;
            try
            {
                // If the remote service is unreachable, the check fails immediately and the
                // terminal id is cleared.
                if (!RmoWebService.GetRmoState(true))
                {
                    SysVar.iClientPosID = 0;
                    return ReturnFlag;
                }
                GetHardwareInfo gInfo = new GetHardwareInfo();
                // The machine is identified by its disk serial number, or by the CPU id when the
                // disk serial is empty; this value is what is compared with FPC_IP.
                string strPC_IP = gInfo.GetDiskSerialNumber();
                if (strPC_IP == "")
                    strPC_IP = gInfo.GetCpuID();
                SysVar.iClientPosID = 0;
                // The batch reads mFPosNumber from Parameter_Pos into a variable and then selects
                // the terminal with that number and this machine's hardware id. Single quotes are
                // doubled so the id stays inside the SQL string literal.
                string sSql = string.Format(@"Declare @mFPosNumber varchar(100) Select @mFPosNumber = mFPosNumber from Parameter_Pos
                select FItemID,FPCName from B_POSInfo where FPosNumber = @mFPosNumber and FPC_IP = '{0}'", (strPC_IP ?? "").Replace("'", "''"));
                DataTable dt = DataHelperLocal.GetDataTable(sSql);
                if (dt.Rows.Count > 0)
                {
                    DataRow dataRow = dt.Rows[0];
                    // The remote check uses the local FItemID together with the same hardware id,
                    // so both databases must agree on the id and the machine.
                    sSql = @"Select FItemID From B_POSInfo where FPC_IP = '{0}' and FItemID  = {1}";
                    sSql = string.Format(sSql, (strPC_IP ?? "").Replace("'", "''"), CommFunc.ConvertDBNullToInt32(dataRow["FItemID"]));
                    DataTable dt2 = RmoWebService.GetPosDataTableBySql(sSql);
                    if ((dt2 != null) && (dt2.Rows.Count > 0))
                    {
                        DataRow dataRow2 = dt2.Rows[0];
                        SysVar.iClientPosID = CommFunc.ConvertDBNullToInt32(dataRow2["FItemID"]);
                        ReturnFlag = true;
                    }
                }
            }
            catch (Exception err)
            {
                // Errors are shown to the user and the method returns false.
                MessageBox.Show("验证机台号出错,提示信息：" + err.Message);
            }
            return ReturnFlag;
        }
        /// <summary>
        /// 读取机台号
        /// </summary>
        public void GetClientPosInfo()
        {
            try
            {

                // Uses the same local lookup as CheckClientPosInfo but without the remote
                // confirmation.
                GetHardwareInfo gInfo = new GetHardwareInfo();
                string strPC_IP = gInfo.GetDiskSerialNumber();
                if (strPC_IP == "")
                    strPC_IP = gInfo.GetCpuID();

                string sSql = string.Format(@"Declare @mFPosNumber varchar(100) Select @mFPosNumber = mFPosNumber from Parameter_Pos
                select FItemID,FPCName from B_POSInfo where FPosNumber = @mFPosNumber and FPC_IP = '{0}'", (strPC_IP ?? "").Replace("'", "''"));
                DataTable dt = DataHelperLocal.GetDataTable(sSql);

                if (dt.Rows.Count > 0)
                {
                    DataRow dataRow = dt.Rows[0];
                    // Convert.ToInt32 throws on a null FItemID; the catch below turns that into a
                    // message box.
                    SysVar.iClientPosID = Convert.ToInt32(dataRow["FItemID"]);
                }
                else
                {
                    // When no match is found, SysVar.iClientPosID keeps its previous value and
                    // only a message is shown.
                    MessageBox.Show("当前机台号不存在，请重新设置");
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("验证机台号出错,提示信息：" + err.Message);
            }

        }
        /// <summary>
        /// 获取用户机台号权限
        /// </summary>
        public void GetUserRestrictPos(string RsName)
        {
            string sSql = @"SELECT ha_RestrictPos.*, handlers.haID AS haID
                        FROM ha_RestrictPos INNER JOIN
                        handlers ON ha_RestrictPos.MPos_haID = handlers.ha_grID where handlers.haID =" + SysVar.iUserID.ToString();
            DataTable dt = DataHelperLocal.GetDataTable(sSql);
        }
        /// <summary>
        /// 执行审计远程操作
        /// </summary>
        public static void AutoExecSQL()
        {
            // GetRmoState runs first; the method returns at once if SysVar.NetState is false after
            // that check.
            RmoWebService.GetRmoState(true);
            if(!SysVar.NetState) return;
            // The high-water mark is the largest local FItemID for this store, or for store 0,
            // whose FResultStr is null or '0', meaning already applied. With no such rows, isnull
            // makes it 0.
            string mSql = "select isnull(Max(FItemID),0) from t_RemoteDispose where (FStockID = 0 or FStockID =" + SysVar.iStockID.ToString() + ") and isnull(FResultStr,'0')='0'";
            string sItemID = SysFunction.ConvertToString(DataHelperLocal.GetValue(mSql));
            try
            {
                // Remote rows above the mark are fetched in ascending FItemID order; with a mark
                // of 12, rows 13, 14 and so on are processed in sequence.
                mSql = "select * from t_RemoteDispose where (FStockID = 0 or FStockID =" + SysVar.iStockID.ToString() + ") and FItemID>" + sItemID + " order by FItemID";
                DataTable dtRmo = RmoWebService.GetPosDataTableBySql(mSql);
                if (dtRmo == null)
                {
                    return;
                }
                string SqlStr = "";
                foreach (DataRow dr in dtRmo.Rows)
                {
                    // The four SQL parts are joined with line breaks and run as one local batch.
                    SqlStr = SysFunction.ConvertToString(dr["FSqlStr1"]) + "\r\n" + SysFunction.ConvertToString(dr["FSqlStr2"])
                                        + "\r\n" + SysFunction.ConvertToString(dr["FSqlStr3"]) + "\r\n" + SysFunction.ConvertToString(dr["FSqlStr4"]) + "\r\n";
                    sItemID = SysFunction.ConvertToString(dr["FItemID"]);
                    try
                    {
                        string sErr = DataHelperLocal.ExecuteSQL(SqlStr);
                        // An empty string from ExecuteSQL is treated as success.
                        if (sErr == "")
                        {
                            // On success the row is copied into the local table with result '0',
                            // which raises the high-water mark. It is then reported as done to the
                            // remote database.
                            mSql = @"
                        insert into t_RemoteDispose(
                        FItemID,FStockID,FDate,FSqlStr1,FSqlStr2,FSqlStr3,FSqlStr4,FResultStr
                        )
                        values
                        (
                        " + sItemID + "," + SysFunction.ConvertToString(dr["FStockID"]) + ",getdate(),'" + SysFunction.ConvertToString(dr["FSqlStr1"]).Replace("'", "''") + "','"
                                               + SysFunction.ConvertToString(dr["FSqlStr2"]).Replace("'", "''") + "','" + SysFunction.ConvertToString(dr["FSqlStr3"]).Replace("'", "''") + "','"
                                               + SysFunction.ConvertToString(dr["FSqlStr4"]).Replace("'", "''") + "','0')";
                            SqlStr = mSql;
                            DataHelperLocal.ExecuteSQL(SqlStr);
                            mSql = "update t_RemoteDispose set Fdate=getdate(),FResultStr='0' where FItemID=" + sItemID + " and FStockID =" + SysVar.iStockID.ToString();
                            RmoWebService.SetPosExecuteSQL(mSql);
                        }
                        else
                        {
                            // A failed batch is only reported remotely and not copied locally. If
                            // a later row succeeds, the mark moves past the failed one and it is
                            // not fetched again; if it is the last row, it is fetched again on the
                            // next call.
                            mSql = "update t_RemoteDispose set Fdate=getdate(),FResultStr='" + sErr.Replace("'", "''") + "' where FItemID=" + sItemID + " and FStockID =" + SysVar.iStockID.ToString();
                            RmoWebService.SetPosExecuteSQL(mSql);
                        }
                    }
                    catch (Exception err)
                    {
                        SqlStr = "update t_RemoteDispose set Fdate=getdate(),FResultStr='" + err.Message.Replace("'", "''") + "' where FItemID=" + sItemID;
                        DataHelperLocal.ExecuteSQL(SqlStr);
                        mSql = "update t_RemoteDispose set Fdate=getdate(),FResultStr='" + err.Message.Replace("'", "''") + "' where FItemID=" + sItemID + " and FStockID =" + SysVar.iStockID.ToString();
                        RmoWebService.SetPosExecuteSQL(mSql);
                        // An exception stops the loop, so the rows after this one wait for the
                        // next call.
                        return;
                    }
                }

            }
            catch
            {
            }
        }
        /// <summary>
        /// 保存POS机台号
        /// </summary>
        /// <param name="FItemID"></param>
        /// <param name="ds"></param>
        /// <returns></returns>

        public static bool SavePOSInfo(int FItemID, DataSet ds)
        {
            bool Result = false;
            try
            {
                // A null DataSet returns false without a message; a DataSet with no tables throws
                // at Tables[0], which shows the error message and also returns false.
                if (ds == null) return false;
                DataTable upDt = ds.Tables[0];

                SqlParameterList sqlParameter = new SqlParameterList();
                List<CommandInfo> mySQLList = new List<CommandInfo>();
                string sqlStr = "";
                // Each command begins with an unfiltered delete, so in the transaction each insert
                // follows the wiping of B_POSInfo. With several rows, only the last row's name and
                // number remain, all under the same FItemID.
                sqlStr = @"Delete from B_POSInfo
	                        Insert into B_POSInfo(FItemID, FPosName, FPosNumber)
	                        values(@FItemID,@FPosName,@FPosNumber)";
                foreach (DataRow dr in upDt.Rows)
                {
                    sqlParameter = new SqlParameterList();
                    sqlParameter.Add("@FItemID", SqlDbType.Int, FItemID);
                    sqlParameter.Add("@FPosName", SqlDbType.VarChar, CommFunc.ConvertDBNullToString(dr["FPosName"]));
                    sqlParameter.Add("@FPosNumber", SqlDbType.VarChar, CommFunc.ConvertDBNullToString(dr["FPosNumber"]));
                    CommandInfo myCommandInfo = new CommandInfo(sqlStr, sqlParameter.Get_List());
                    mySQLList.Add(myCommandInfo);
                }
                // All commands run through ExecuteSqlTran, and only a positive return value marks
                // the save as successful.
                if (DataHelperLocal.ExecuteSqlTran(mySQLList) > 0)
                {
                    Result = true;
                }

            }
            catch (Exception err)
            {
                MessageBox.Show("保存前台机台号失败，错误信息：" + err.Message);
            }
            return Result;
        }
        /// <summary>
        /// 计算有效促销
        /// </summary>
        public static void SetSalesPromFlag()
        {
            try
            {
                // Slots 1 to 199 are cleared; slot 0 is not touched.
                for (int pi = 1; pi < 200; pi++)
                {
                    SysVar.aLargess_Type[pi] = 0;
                }
                // Selects the distinct promotion types that are currently in date range, have
                // PLKshbz and PLstate both 1, and belong to this store.
                string strSql = string.Format(@"SELECT PLtype FROM Pr_LargessK  where (BeginDate <= GETDATE()) AND (GETDATE() <= EndDate) and (PLKshbz = 1) 
                     and (PLstate = 1) and (PLstID = {0}) Group by PLtype", SysVar.iStockID);
                int iLgType = 0;

                DataTable dt = DataHelperLocal.GetDataTable(strSql);

                foreach (DataRow dataRow in dt.Rows)
                {
                    iLgType = CommFunc.ConvertDBNullToInt32(dataRow["PLtype"]);
                    // The type value is used directly as the array index; a type beyond the
                    // array's bounds throws, and the catch shows a message with the flags set so
                    // far kept.
                    SysVar.aLargess_Type[iLgType] = 1;
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("计算促销时失败，错误信息：" + err.Message);
            }
        }
        //网络联网时实时匹配促销
        public string GetGoodsList(DataTable dt)
        {
            // Produces a JSON array with one object per row, for example
            // [{"goodsId":"1","price":"12.50",...}]. Every value is a trimmed string rather than a
            // number.
            ArrayList goodsList = new ArrayList();
            Hashtable goodsInfo;
            foreach (DataRow dataRow in dt.Rows)
            {

                // Hashtable enumeration order depends on the key hashes, so the property order in
                // the JSON may differ from the order the keys are added.
                goodsInfo = new Hashtable();
                goodsInfo.Add("goodsId", CommFunc.ConvertDBNullToString(dataRow["mFItemID"]).Trim());
                goodsInfo.Add("goodsName", CommFunc.ConvertDBNullToString(dataRow["mFName"]).Trim());
                goodsInfo.Add("price", CommFunc.ConvertDBNullToString(dataRow["mFActualPrice"]).Trim());
                goodsInfo.Add("quantity", CommFunc.ConvertDBNullToString(dataRow["mFQty"]).Trim());
                goodsList.Add(goodsInfo);
            }
            // An empty table serializes to "[]".
            string jsonText = JsonConvert.SerializeObject(goodsList);

            return jsonText;

        }
        //设置挂单的笔数
        public void setPosClassBillCount(int mClassID)
        {
            try
            {
                // Counts Pr_PosK rows per mClassID and writes that count into the matching
                // Pr_PosClass row. A class with no Pr_PosK rows drops out of the inner join and
                // keeps its previous FBillCount instead of becoming 0.
                string sqlStr = string.Format(@"Update Pr_PosClass set FBillCount = b.FBillCount FROM dbo.Pr_PosClass AS a INNER JOIN
                (SELECT mClassID, COUNT(KInterID) AS FBillCount FROM dbo.Pr_PosK
                GROUP BY mClassID) AS b ON a.KInterID = b.mClassID WHERE (a.KInterID ={0})", mClassID);
                // Failures are swallowed, leaving the count as it was.
                DataHelperLocal.ExecuteSQL(sqlStr);
            }
            catch { }
        }
        /// <summary>
        /// 设置子表行号 防止界面中行号与子表中不对
        /// </summary>
        /// <param name="dtSlaver"></param>
        public static void setSlaverDtEntryNo(DataTable dtSlaver)
        {
            // Renumbers mEntryNO as 1, 2, 3 and so on in the table's current row order, whatever
            // numbers the rows had before.
            int iEntryNo = 1;
            foreach (DataRow dr in dtSlaver.Rows)
            {
                // Assigning to a row whose state is Deleted throws, so such rows must be removed
                // or accepted before this call.
                dr["mEntryNO"] = iEntryNo;
                iEntryNo++;
            }
        }
        /// <summary>
        /// 获取用户权限信息
        /// </summary>
        /// <param name="msql"></param>
        public System.Data.DataTable GetRmoUserData(string msql)
        {
            // The service URL is read from Parameter_Pos again before GetRmoState, so a URL that
            // has just changed in the database is the one used.
            string sSql = "SELECT FWebServiceUrl FROM Parameter_Pos";
            DataTable dt = DataHelperLocal.GetDataTable(sSql);
            DataRow dataRow = dt.Rows[0];
            SysVar.sWebServiceUrl = CommFunc.ConvertDBNullToString(dataRow["FWebServiceUrl"]);
            RmoWebService.GetRmoState(true);
            try
            {

                // msql is run on the remote database; its first row's ha_grID is used to look up
                // the rights of that user's group.
                DataTable dt1 = RmoWebService.GetPosDataTableBySql(msql);
                if ((dt1 != null) && (dt1.Rows.Count > 0))
                {
                    // The user rows are stored locally before the rights query runs. If ha_grID is
                    // empty, the rights query is malformed and fails, and the user rows are
                    // already stored when the catch returns null.
                    SysDownRmoData.A_SetPosBase_User(dt1, 5, false);
                    string strgrID = CommFunc.ConvertDBNullToString(dt1.Rows[0]["ha_grID"]);
                    string strSql = string.Format("SELECT *  FROM ha_RestrictPos where MPos_haID ={0}", strgrID);

                    DataTable dt2 = RmoWebService.GetPosDataTableBySql(strSql);
                    if (dt2 != null && dt2.Rows.Count > 0)
                    {
                        SysDownRmoData.A_SetPosBase_UserRight(dt2, 6, false);
                    }
                }
                // dt1 is returned even when it is null or empty; only an exception yields null
                // after a message box.
                return dt1;

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return null;
            }
        }
        /// <summary>
        /// 检查用户读取的权限
        /// </summary>
        /// <param name="mUserID"></param>
        public void CheckUserRight(int mUserID)
        {

            // Any local restriction row for the user's group counts as rights already present, and
            // nothing else is done.
            string sSql = string.Format(@"SELECT ha_RestrictPos.mMaxPr_Agio
                        FROM ha_RestrictPos INNER JOIN
                        handlers ON ha_RestrictPos.MPos_haID = handlers.ha_grID where handlers.haid ={0}", mUserID);


            DataTable dt = DataHelperLocal.GetDataTable(sSql);
            if (dt.Rows.Count > 0) return;

            //从远程读取本用户权限信息
            string msql = "select * from handlers where haID = " + mUserID.ToString();

            // Otherwise the user and the group's rights are fetched from the remote database and
            // stored locally; the returned table is not used here.
            GetRmoUserData(msql);
        }
        #endregion

    }
}
