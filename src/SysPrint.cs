/*
 * Builds plain-text slips and writes them, GBK-encoded, to a printer port that is resolved through
 * Set.Ini. The print methods gather their rows and then call LoadPara, which loads Parameter_Pos
 * into drPara and sets the line width. The layout helpers depend on that state, so LoadPara must
 * succeed before they run. Lines are built top to bottom: GetHeader adds blank lines and titles,
 * the caller adds items and totals, then PrintLines appends footers and feed lines and sends
 * everything in one write. Print and cash-box failures are shown in a message box, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 小票打印：销售小票、交班单、会员充值单、微商城订单按前台参数(Parameter_Pos)排成文本送到打印机端口，和开钱箱。
    /// 端口名(LPT1、COM1、打印机名)经 Set.Ini 的 [Port] 节指到本机的文件或设备，没有设置时是程序旁边以端口名为名的文件
    /// </summary>
    public class SysPrint
    {
        private static readonly byte[] CashBoxKick = { 0x1B, 0x70, 0x00, 0x19, 0xFA };   // ESC p 0 25 250 钱箱脉冲
        private readonly Encoding encPrinter = Encoding.GetEncoding(936);                  // 中文打印机用 GBK
        private DataRow drPara;
        /// <summary>
        /// Line width in single-byte columns. It stays 32 until LoadPara reads the paper setting.
        /// </summary>
        private int iWidth = 32;

        #region 端口
        /// <summary>
        /// 端口名对应的本机路径：Set.Ini [Port] 节里的设置，没有时是程序旁边以端口名为名的文件
        /// </summary>
        public static string GetPortPath(string sPort)
        {
            // A non-empty [Port] entry wins. Otherwise the port name becomes a file in the program
            // folder, so "LPT1" with no entry writes to StartupPath\LPT1.
            string sPath = API.IniReadValue("Port", sPort, API.sIniFile);
            if (sPath != "") return sPath;
            return Path.Combine(Application.StartupPath, sPort);
        }

        /// <summary>
        /// 把数据写到端口(文件接在末尾，设备直接写)
        /// </summary>
        public static void WritePort(string sPort, byte[] bytes)
        {
            // OpenOrCreate starts writing at offset 0, so seekable files are moved to their end
            // first and earlier slips are kept. Devices cannot seek and are written directly.
            using (FileStream fs = new FileStream(GetPortPath(sPort), FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite))
            {
                if (fs.CanSeek) fs.Seek(0, SeekOrigin.End);
                fs.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// 打印机端口：0-2 为 LPT1-LPT3，3-7 为 COM1-COM5，其它为驱动打印机(Printer_COM 的打印机名)
        /// </summary>
        public static string GetPrinterPort(int iPortID, string sPrinterCom)
        {
            // Worked cases: 0 gives LPT1 and 2 gives LPT3; 3 gives COM1 and 7 gives COM5. Any
            // other id, such as -1 or 8, uses the trimmed printer name, or PRN when that name is
            // blank.
            if (iPortID >= 0 && iPortID <= 2) return "LPT" + (iPortID + 1).ToString();
            if (iPortID >= 3 && iPortID <= 7) return "COM" + (iPortID - 2).ToString();
            return sPrinterCom.Trim() == "" ? "PRN" : sPrinterCom.Trim();
        }
        #endregion

        /// <summary>
        /// 开钱箱：向钱箱端口发出钱箱脉冲，没有设置钱箱时不做
        /// </summary>
        public void OpenCashbox()
        {
            // The error is only shown, so a failed kick does not stop the sale flow that called
            // this.
            if (SysVar.iCashBoxID <= 0) return;
            try
            {
                WritePort(SysVar.sCashBoxPort, CashBoxKick);
            }
            catch (Exception ex)
            {
                MessageBox.Show("打开钱箱出错：" + ex.Message, "错误");
            }
        }

        /// <summary>
        /// 打印销售小票
        /// </summary>
        /// <param name="billNo">单号</param>
        /// <param name="openCashBox">打印后开钱箱</param>
        public void setPrinDataPos(string billNo, bool openCashBox)
        {
            SqlParameterList p = new SqlParameterList();
            p.Add("@hBillNo", SqlDbType.VarChar, 50, billNo);
            // The procedure returns one row per item. Bill-level fields repeat on each row, so the
            // header and totals are read from the first row.
            DataTable dt = DataHelperLocal.GetDataTable("EXEC pr_GetPOSPrinData @hBillNo", p.Get_List());
            if (dt == null) return;
            if (dt.Rows.Count == 0)
            {
                MessageBox.Show("没有找到单据 " + billNo + " 的数据！", "提示");
                return;
            }
            // Parameters are loaded only after the bill is found, and again on every print, so a
            // changed setting applies to the next slip.
            if (!LoadPara()) return;
            DataRow dr = dt.Rows[0];
            // 0 prints mFNumber, 1 prints mFCode, and any other value leaves the code column
            // blank.
            int iCodeMode = ParaInt("PrinCodeMode");
            List<string> lines = GetHeader("");
            lines.Add("单号:" + Str(dr["PBillNo"]));
            // Falls back to the bill date when PPOSTime is DBNull.
            lines.Add("时间:" + Time(dr["PPOSTime"] == DBNull.Value ? dr["PPOSDate"] : dr["PPOSTime"]));
            // For the Prin*Info flags, 0 means print that part. A column missing from
            // Parameter_Pos also reads as 0.
            if (ParaInt("PrinUserInfo") == 0)
                lines.Add("机台:" + Str(dr["FPosNo"]) + "  收银员:" + Str(dr["hazdm"]) + " " + Str(dr["hamc"]));
            lines.Add(new string('-', iWidth));
            // The code column is iWidth-25 wide: 7 columns on 32-column paper and 23 on 48. The
            // three numeric columns take 6+9+10 = 25. "编码" is 4 bytes wide, so it is padded with 3
            // spaces.
            lines.Add(PadRight("编码", iWidth - 25) + PadLeft("数量", 6) + PadLeft("单价", 9) + PadLeft("金额", 10));
            decimal dQty = 0;
            foreach (DataRow drMx in dt.Rows)
            {
                string sCode = iCodeMode == 0 ? Str(drMx["mFNumber"]) : (iCodeMode == 1 ? Str(drMx["mFCode"]) : "");
                string sName = (Str(drMx["mFName"]) + " " + Str(drMx["mggxh"])).Trim();
                AddItem(lines, sCode, sName, Dec(drMx["mFQty"]), Dec(drMx["mFActualPrice"]), Dec(drMx["mFActualAmount"]));
                // The discount line appears only for items with a non-zero discount.
                if (Dec(drMx["mFAllDisAmt"]) != 0) lines.Add("  优惠:" + Money(drMx["mFAllDisAmt"]));
                if (ParaInt("PrinYwyInfo") == 0 && Str(drMx["emmc"]) != "") lines.Add("  营业员:" + Str(drMx["emmc"]));
                dQty += Dec(drMx["mFQty"]);
            }
            lines.Add(new string('-', iWidth));
            // "0.###" drops trailing zeros, so quantities 1.5 and 2 total "3.5".
            lines.Add(Pair("数量合计:", dQty.ToString("0.###")));
            lines.Add(Pair("应收金额:", Money(dr["PAmount"])));
            lines.Add(Pair("优惠金额:", Money(dr["PDisAmount"])));
            lines.Add(Pair("实收金额:", Money(dr["PRealAmount"])));
            lines.Add("付款:" + Str(dr["mPayList"]));
            lines.Add(Pair("付款金额:", Money(dr["PPayAmount"])));
            lines.Add(Pair("找零:", Money(dr["PChangeAmount"])));
            if (ParaInt("PrinVIPInfo") == 0 && Str(dr["CardNo"]) != "")
            {
                lines.Add("会员卡号:" + Str(dr["CardNo"]) + " " + Str(dr["UserName"]));
                lines.Add(Pair("本单积分:", Money(dr["VIP_Integral"])));
                lines.Add(Pair("卡内余额:", Money(dr["mSpareJe"])));
            }
            // A delivery block is printed when either a name or an address is present.
            if (Str(dr["FName"]) != "" || Str(dr["FAddress"]) != "")
            {
                lines.Add("外送:" + Str(dr["FName"]) + " " + Str(dr["FTelepho"]));
                lines.Add("地址:" + Str(dr["FAddress"]));
                if (Str(dr["FRemark"]) != "") lines.Add("备注:" + Str(dr["FRemark"]));
            }
            // Printer_COM goes through Str, so DBNull becomes blank and falls back to PRN.
            PrintLines(lines, GetPrinterPort(ParaInt("FPrinterPortID"), Str(drPara["Printer_COM"])));
            // The drawer opens even if printing failed, because PrintLines reports its errors
            // instead of throwing.
            if (openCashBox) OpenCashbox();
        }

        /// <summary>
        /// 打印交班单：dtList 的每行 mFName 为一行
        /// </summary>
        public void SetPrinClass(DataTable dtList, int iFPrinterPortID, string sPrinterCom)
        {
            // LoadPara is still needed here for the width, footers and feed lines, even though no
            // header is printed.
            if (!LoadPara()) return;
            List<string> lines = new List<string>();
            // An empty filter keeps every row, sorted by MEntryID ascending. TrimEnd keeps leading
            // spaces, so any indentation in the text survives.
            foreach (DataRow dr in dtList.Select("", "MEntryID"))
            {
                lines.Add(Convert.ToString(dr["mFName"]).TrimEnd());
            }
            PrintLines(lines, GetPrinterPort(iFPrinterPortID, sPrinterCom ?? ""));
        }

        /// <summary>
        /// 打印会员充值单
        /// </summary>
        /// <param name="sKInterID">充值记录(VIP_SpareJe)编号</param>
        /// <param name="iLinkType">1 储值金额，3 计次</param>
        public void SetPrinMemberDeposit(string sKInterID, int iLinkType)
        {
            string sSql = @"SELECT a.*, b.CardNo, b.UserName, b.mSpareJe AS FCardBalance, c.mpayname, h.hamc
                FROM VIP_SpareJe AS a LEFT OUTER JOIN VIP_UserInfo AS b ON a.mVIPID = b.VIP_InterID
                LEFT OUTER JOIN PayTypeInfo AS c ON a.FPayTypeID = c.mpayid
                LEFT OUTER JOIN handlers AS h ON a.mHandlersID = h.haID
                WHERE a.KInterID = " + CommFunc.ConvertDBNullToInt32(sKInterID);
            DataTable dt = DataHelperLocal.GetDataTable(sSql);
            if (dt == null) return;
            if (dt.Rows.Count == 0)
            {
                MessageBox.Show("没有找到会员充值记录！", "提示");
                return;
            }
            if (!LoadPara()) return;
            DataRow dr = dt.Rows[0];
            // Any link type other than 3 prints as a stored-value deposit.
            List<string> lines = GetHeader(iLinkType == 3 ? "会员计次充值单" : "会员充值单");
            lines.Add("单号:" + Str(dr["FBillNo"]));
            lines.Add("时间:" + Time(dr["mDate"]));
            lines.Add("收银员:" + Str(dr["hamc"]));
            lines.Add(new string('-', iWidth));
            lines.Add("会员卡号:" + Str(dr["CardNo"]));
            lines.Add("会员姓名:" + Str(dr["UserName"]));
            lines.Add("付款方式:" + Str(dr["mpayname"]));
            if (iLinkType == 3)
            {
                // FQty is read only when the query returned that column; otherwise null is passed
                // to Dec.
                lines.Add(Pair("充值次数:", Dec(dt.Columns.Contains("FQty") ? dr["FQty"] : null).ToString("0.##")));
                lines.Add(Pair("实收金额:", Money(dr["mActualAmount"])));
                lines.Add(Pair("剩余次数:", Dec(dt.Columns.Contains("FStockQty") ? dr["FStockQty"] : null).ToString("0.##")));
            }
            else
            {
                lines.Add(Pair("充值金额:", Money(dr["mVIPSpareJe"])));
                lines.Add(Pair("实收金额:", Money(dr["mActualAmount"])));
                lines.Add(Pair("卡内余额:", Money(dr["FCardBalance"])));
            }
            PrintLines(lines, GetPrinterPort(ParaInt("FPrinterPortID"), Str(drPara["Printer_COM"])));
        }

        /// <summary>
        /// 打印微商城订单(总部数据)
        /// </summary>
        /// <param name="iKInterID">订单编号</param>
        /// <param name="bPreview">打印前预览</param>
        public void PrintMallBill(int iKInterID, bool bPreview)
        {
            string sSql = @"SELECT a.FBillNo, a.FDate, a.FConsignee, a.FTelephone, a.FAddress, a.FMessage, a.FAmount,
                    p.FNumber, p.prmc, p.prtm, p.ggxh, b.mFQty, b.mFActualPrice, b.mFRealAmount
                FROM dbo.t_Mall_BillMaster AS a INNER JOIN dbo.t_Mall_BillDetail AS b ON a.KInterID = b.MInterID
                INNER JOIN dbo.ProductK AS p ON b.mFItemID = p.FItemID
                WHERE a.KInterID = {0} ORDER BY b.MEntryID";
            // iKInterID is an int, so the formatted query contains only its digits.
            DataTable dt = RmoWebService.GetPosDataTableBySql(string.Format(sSql, iKInterID));
            if (dt == null || dt.Rows.Count == 0)
            {
                MessageBox.Show("没有找到微商城订单的数据！", "提示");
                return;
            }
            sSql = @"SELECT p.FName, b.FAmount FROM dbo.t_Mall_BillPayment AS b
                INNER JOIN dbo.t_Mall_Payment AS p ON b.FPayID = p.FItemID WHERE b.MInterID = {0}";
            // A null payment table is allowed and only omits the payment lines.
            DataTable dtPay = RmoWebService.GetPosDataTableBySql(string.Format(sSql, iKInterID));
            if (!LoadPara()) return;
            int iCodeMode = ParaInt("PrinCodeMode");
            DataRow dr = dt.Rows[0];
            List<string> lines = GetHeader("微商城订单");
            lines.Add("单号:" + Str(dr["FBillNo"]));
            lines.Add("时间:" + Time(dr["FDate"]));
            lines.Add("收货人:" + Str(dr["FConsignee"]) + " " + Str(dr["FTelephone"]));
            lines.Add("地址:" + Str(dr["FAddress"]));
            lines.Add(new string('-', iWidth));
            decimal dQty = 0;
            foreach (DataRow drMx in dt.Rows)
            {
                string sCode = iCodeMode == 0 ? Str(drMx["FNumber"]) : (iCodeMode == 1 ? Str(drMx["prtm"]) : "");
                AddItem(lines, sCode, (Str(drMx["prmc"]) + " " + Str(drMx["ggxh"])).Trim(), Dec(drMx["mFQty"]), Dec(drMx["mFActualPrice"]), Dec(drMx["mFRealAmount"]));
                dQty += Dec(drMx["mFQty"]);
            }
            lines.Add(new string('-', iWidth));
            lines.Add(Pair("数量合计:", dQty.ToString("0.###")));
            lines.Add(Pair("订单金额:", Money(dr["FAmount"])));
            if (dtPay != null)
            {
                foreach (DataRow drPay in dtPay.Rows)
                    lines.Add(Pair(Str(drPay["FName"]) + ":", Money(drPay["FAmount"])));
            }
            if (Str(dr["FMessage"]) != "") lines.Add("留言:" + Str(dr["FMessage"]));
            // The preview shows the text before footers and feed lines are added. Cancel, or
            // closing the box, prints nothing.
            if (bPreview && MessageBox.Show(string.Join("\r\n", lines.ToArray()), "打印预览", MessageBoxButtons.OKCancel) != DialogResult.OK)
                return;
            PrintLines(lines, GetPrinterPort(ParaInt("FPrinterPortID"), Str(drPara["Printer_COM"])));
        }

        #region 排版
        private bool LoadPara()
        {
            DataTable dt = DataHelperLocal.GetDataTable("SELECT * FROM Parameter_Pos");
            if (dt == null || dt.Rows.Count == 0) return false;
            drPara = dt.Rows[0];
            // Any value other than 1, including a missing column, gives 32 columns.
            iWidth = ParaInt("PrinPaperSpec") == 1 ? 48 : 32;   // 0 为 58mm 纸，1 为 80mm 纸
            return true;
        }

        private int ParaInt(string sField)
        {
            return drPara.Table.Columns.Contains(sField) ? CommFunc.ConvertDBNullToInt32(drPara[sField]) : 0;
        }

        // 抬头：标题1、标题2，再加单据名称
        private List<string> GetHeader(string sBillName)
        {
            List<string> lines = new List<string>();
            // PrinNullRowsH blank lines come before the titles.
            for (int i = 0; i < ParaInt("PrinNullRowsH"); i++) lines.Add("");
            foreach (string s in new string[] { Str(drPara["PrinTitle1"]), Str(drPara["PrinTitle2"]), sBillName })
            {
                // Blank titles are skipped, so the sale slip's empty bill name adds no line.
                if (s.Trim() != "") lines.Add(Center(s.Trim()));
            }
            return lines;
        }

        // 页脚、走纸空行后送打印机
        private void PrintLines(List<string> lines, string sPort)
        {
            // Footers are appended to the caller's list itself, which is why the mall-order
            // preview lacks them.
            foreach (string s in new string[] { Str(drPara["PrinFooter1"]), Str(drPara["PrinFooter2"]) })
            {
                if (s.Trim() != "") lines.Add(Center(s.Trim()));
            }
            for (int i = 0; i < ParaInt("PrinNullRows"); i++) lines.Add("");
            StringBuilder sb = new StringBuilder();
            // Each line ends with CRLF, and the whole slip is encoded and written in one call.
            foreach (string s in lines) sb.Append(s).Append("\r\n");
            try
            {
                WritePort(sPort, encPrinter.GetBytes(sb.ToString()));
            }
            catch (Exception ex)
            {
                MessageBox.Show("打印出错，打印机端口" + sPort + "：" + ex.Message, "错误");
            }
        }

        // 商品行：品名一行；编码、数量、单价、金额一行(编码放不下时独占一行)
        private void AddItem(List<string> lines, string sCode, string sName, decimal dQty, decimal dPrice, decimal dAmount)
        {
            lines.Add(sName);
            // Values wider than their column are not cut, so they push the row past iWidth.
            string sRight = PadLeft(dQty.ToString("0.###"), 6) + PadLeft(dPrice.ToString("0.00"), 9) + PadLeft(dAmount.ToString("0.00"), 10);
            // At 32 columns, a 13-digit barcode is wider than 7. It gets its own line, and the
            // numbers follow after 7 spaces.
            if (Width(sCode) > iWidth - 25)
            {
                lines.Add(sCode);
                sCode = "";
            }
            lines.Add(PadRight(sCode, iWidth - 25) + sRight);
        }

        private string Pair(string sLeft, string sRight)
        {
            // The value is right-aligned to end at iWidth. "实收金额:" is 9 bytes, so at width 32
            // "12.50" gets 18 leading spaces. If the label is already wider, no padding is added.
            return sLeft + PadLeft(sRight, iWidth - Width(sLeft));
        }

        private string Center(string s)
        {
            // Integer halving: 4 Chinese characters (8 bytes) at width 32 get (32-8)/2 = 12
            // spaces.
            return new string(' ', Math.Max(0, (iWidth - Width(s)) / 2)) + s;
        }

        private int Width(string s)
        {
            // In code page 936, ASCII characters take 1 byte and Chinese characters take 2. This
            // matches how many columns they fill on the printer.
            return encPrinter.GetByteCount(s);
        }

        private string PadLeft(string s, int iLen)
        {
            return new string(' ', Math.Max(0, iLen - Width(s))) + s;
        }

        private string PadRight(string s, int iLen)
        {
            return s + new string(' ', Math.Max(0, iLen - Width(s)));
        }

        private static string Str(object o)
        {
            return CommFunc.ConvertDBNullToString(o).Trim();
        }

        private static decimal Dec(object o)
        {
            return CommFunc.ConvertDBNullToDecimal(o);
        }

        private static string Money(object o)
        {
            return Dec(o).ToString("0.00");
        }

        private static string Time(object o)
        {
            // Null and DBNull print as blank; every other value uses a fixed 24-hour format.
            return o == null || o == DBNull.Value ? "" : Convert.ToDateTime(o).ToString("yyyy-MM-dd HH:mm:ss");
        }
        #endregion
    }
}
