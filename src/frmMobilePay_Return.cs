/*
 * Refunds a whole POS sale back through each payment it was made with, then records a negated
 * return bill. Load reads the bill header and its payment rows, adding an in-memory FRefundFlag
 * column set to 0. OK walks the payment rows in MEntryID order and routes each one by mpayindex to
 * a member stored-value, bank card or mobile refund, setting FRefundFlag to 1 on success. A
 * failure stops the loop and re-enables the button, so the next click retries only rows still at
 * 0. The return bill is built and saved only after every row has succeeded, and the dialog closes
 * with OK only when that save reports no error.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TPaySDK;

namespace POS
{
    /// <summary>
    /// 整单退款：原单的移动支付、会员储值、银行卡按原路退回后，生成退货单
    /// </summary>
    public partial class frmMobilePay_Return : BaseLib.BaseForm
    {
        /// <summary>
        /// Internal id of the original bill; used to load its header, details and payments, and
        /// stored as FSourceInterID on the return bill.
        /// </summary>
        private int iKInterID = 0;
        private DataTable dtBill;
        /// <summary>
        /// Payment rows of the original bill; FRefundFlag on each row records refund progress
        /// across repeated OK clicks.
        /// </summary>
        private DataTable dtPay;

        public frmMobilePay_Return(int iKInterID)
        {
            InitializeComponent();
            this.iKInterID = iKInterID;
        }

        private void frmMobilePay_Return_Load(object sender, EventArgs e)
        {
            dtBill = DataHelperLocal.GetDataTable("SELECT * FROM Pr_PosK WHERE KInterID = " + iKInterID);
            // The constant FRefundFlag column exists only in memory, and ORDER BY MEntryID fixes
            // the order in which payments are refunded.
            dtPay = DataHelperLocal.GetDataTable(string.Format(@"SELECT a.*, b.mpayname, b.mpayindex, 0 AS FRefundFlag FROM dbo.Pr_PosPay AS a
                INNER JOIN dbo.PayTypeInfo AS b ON a.POS_PayID = b.mpayid WHERE a.MInterID = {0} ORDER BY a.MEntryID", iKInterID));
            // When the bill is not found, the labels and grid stay empty and btnOK returns at
            // once.
            if (dtBill.Rows.Count == 0) return;
            lblBillNo.Text = "原单号：" + CommFunc.ConvertDBNullToString(dtBill.Rows[0]["PBillNo"]);
            lblAmount.Text = "退款金额：" + CommFunc.ConvertDBNullToDecimal(dtBill.Rows[0]["PRealAmount"]).ToString("0.00");
            gridPay.AutoGenerateColumns = false;
            gridPay.DataSource = dtPay;
            SysClass.SetFormColorType(this);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (dtBill.Rows.Count == 0) return;
            btnOK.Enabled = false;
            foreach (DataRow dr in dtPay.Rows)
            {
                // Rows refunded on an earlier click are skipped, so retrying after a failure never
                // sends the same refund twice.
                if (CommFunc.ConvertDBNullToInt32(dr["FRefundFlag"]) == 1) continue;
                string sInfo = "";
                if (!A_SetRefund(dr, ref sInfo))
                {
                    // Rows refunded before the failing one keep FRefundFlag = 1.
                    txtMsg.Text = CommFunc.ConvertDBNullToString(dr["mpayname"]) + "退款失败：" + sInfo;
                    btnOK.Enabled = true;
                    return;
                }
                dr["FRefundFlag"] = 1;
            }
            // If this save fails, every flag is already 1, so pressing OK again skips all refunds
            // and retries only the save.
            string sErr = A_SaveReturnBill();
            btnOK.Enabled = true;
            if (sErr != "")
            {
                MessageBox.Show("保存退货单失败：" + sErr, "错误");
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Payment types not listed in the switch, and bank card refunds without a configured
        /// terminal, return true with no external call, so they count as refunded.
        /// </summary>
        private bool A_SetRefund(DataRow dr, ref string sInfo)
        {
            decimal dAmount = CommFunc.ConvertDBNullToDecimal(dr["POS_PayJe"]);
            // POS_Refno is read only when the column exists; otherwise the reference stays empty.
            string sRefno = dtPay.Columns.Contains("POS_Refno") ? CommFunc.ConvertDBNullToString(dr["POS_Refno"]) : "";
            switch (CommFunc.ConvertDBNullToInt32(dr["mpayindex"]))
            {
                case 1:
                    // Only this payment row's member stored value is refunded, selected by its
                    // MEntryID.
                    return A_SetMemberRefund(iKInterID, CommFunc.ConvertDBNullToInt32(dr["MEntryID"]), ref sInfo);
                case 2:
                    // The terminal refund runs only when POSTypeID is 3 and a port is set;
                    // otherwise the row succeeds without action.
                    if (SysVar.POSTypeID != 3 || SysVar.IPComPort == 0) return true;
                    // The amount goes to the terminal in cents, e.g. 12.34 becomes 1234.
                    frmSetBankCardPF frm = new frmSetBankCardPF("3", SysVar.iUserID.ToString(), Convert.ToInt32(dAmount * 100));
                    frm.sOldRefno = sRefno;
                    bool bOK = frm.ShowDialog(this) == DialogResult.OK;
                    frm.Dispose();
                    SysClass.SetPayResultNull();
                    if (!bOK) sInfo = "银行卡退货没有完成";
                    return bOK;
                case 8:
                case 9:
                    // For types 8 and 9 an empty reference falls back to POS_Trace when that
                    // column exists.
                    if (sRefno == "" && dtPay.Columns.Contains("POS_Trace")) sRefno = CommFunc.ConvertDBNullToString(dr["POS_Trace"]);
                    return A_SetMobileRefund(sRefno, dAmount, ref sInfo);
            }
            return true;
        }

        /// <summary>
        /// 移动支付按原订单退款
        /// </summary>
        private bool A_SetMobileRefund(string sOrderCode, decimal dAmount, ref string sInfo)
        {
            // Each branch fills isSuccess and Error_Text of this one result object, which the log
            // line and return value below read.
            PayResult r = new PayResult();
            // mbPay_type picks the provider; each SDK client kept in SysVar is created and started
            // on first use and reused on later refunds.
            switch (SysVar.mbPay_type)
            {
                case 1:
                case 2:
                    if (SysVar.pay == null)
                    {
                        SysVar.pay = new TPay(SysVar.mbPay_storeid, SysVar.mbPay_appid, SysVar.mbPay_appkey);
                        SysVar.pay.isUI = false;
                        SysVar.pay.Start();
                    }
                    // Cases 1, 2, 4, 6 and 7 pass the amount in cents; cases 5 and 9 pass a
                    // two-decimal string such as "12.30".
                    SysVar.pay.RefundCreate(sOrderCode, Convert.ToInt32(dAmount * 100), ref r);
                    break;
                case 3:
                    frmSetAllInPay frm = new frmSetAllInPay("", dAmount.ToString("0.00"), "04");
                    frm.sOldRefno = sOrderCode;
                    r.isSuccess = frm.ShowDialog(this) == DialogResult.OK;
                    // The message is set even on success; the caller shows it only when the refund
                    // fails.
                    r.Error_Text = "终端退货没有完成";
                    frm.Dispose();
                    SysClass.SetPayResultNull();
                    break;
                case 4:
                    if (SysVar.pay2 == null)
                    {
                        SysVar.pay2 = new TPay2(SysVar.mbPay_endor_sn, SysVar.mbPay_vendor_key, SysVar.mbPay_activate_code);
                        SysVar.pay2.Start();
                    }
                    SysVar.pay2.RefundCreate(sOrderCode, Convert.ToInt32(dAmount * 100), ref r);
                    break;
                case 5:
                    if (SysVar.XPay == null)
                    {
                        SysVar.XPay = new XPaySDK(SysVar.mFPay_XJL_Code, SysVar.mFPay_XJL_Key);
                        SysVar.XPay.Start();
                    }
                    Result r5 = null;
                    r.isSuccess = SysVar.XPay.RefundCreate(sOrderCode, dAmount.ToString("0.00"), ref r5);
                    // r5 is filled by the SDK through ref, and its err_msg becomes the error text.
                    r.Error_Text = r5.err_msg;
                    break;
                case 6:
                case 7:
                    if (SysVar.pay_web == null)
                    {
                        SysVar.pay_web = new WoSai_WebPay(SysVar.mbPay_endor_sn, SysVar.mbPay_vendor_key, SysVar.mbPay_activate_code, SysVar.mbPay_WebAPI_Http);
                        SysVar.pay_web.StartupPath = AppDomain.CurrentDomain.BaseDirectory + "\\";
                        SysVar.pay_web.Start();
                    }
                    SysVar.pay_web.RefundCreate(sOrderCode, Convert.ToInt32(dAmount * 100), ref r);
                    break;
                case 9:
                    if (SysVar.XPay2 == null)
                    {
                        SysVar.XPay2 = new XPaySDK2(SysVar.mFPay_XJL_Code, SysVar.mFPay_XJL_Key);
                        SysVar.XPay2.Start();
                    }
                    TPaySDK.LFT.PayRet r9 = null;
                    r.isSuccess = SysVar.XPay2.RefundCreate(sOrderCode, dAmount.ToString("0.00"), ref r9);
                    r.Error_Text = r9.err_msg;
                    break;
                default:
                    // No branch matched, so only the message is set here.
                    r.Error_Text = "没有设置移动支付接口";
                    break;
            }
            // Every attempt is logged with order code and amount, whether it succeeded or failed.
            SysFunction.WriteWxPayLog("退款,单号[" + sOrderCode + "]，金额[" + dAmount.ToString("0.00") + "]：" + (r.isSuccess ? "成功" : r.Error_Text), 2, 0, r.isSuccess);
            sInfo = r.Error_Text;
            return r.isSuccess;
        }

        /// <summary>
        /// 会员储值退回：联网会员经总部退回，本机会员在本地退回；iEntryID 为付款明细号，-1 为该单全部会员储值付款
        /// </summary>
        public bool A_SetMemberRefund(int KInterID, int iEntryID, ref string sInfo)
        {
            // Selects the bill's member stored-value payments (mpayindex 1): all of them when
            // iEntryID is negative, else just that entry. FPaidTo is the running total of member
            // payments up to and including each row; payments of 30 (entry 1) and 20 (entry 3)
            // give FPaidTo 30 and 50.
            string strSql = string.Format(@"SELECT a.MEntryID, a.POS_PayID, a.POS_PayJe, c.PBillNo, c.mVIP_ID, c.PRealAmount,
                (SELECT SUM(d.POS_PayJe) FROM dbo.Pr_PosPay AS d INNER JOIN dbo.PayTypeInfo AS e ON d.POS_PayID = e.mpayid
                WHERE d.MInterID = a.MInterID AND e.mpayindex = 1 AND d.MEntryID <= a.MEntryID) AS FPaidTo
                FROM dbo.Pr_PosPay AS a INNER JOIN dbo.PayTypeInfo AS b ON a.POS_PayID = b.mpayid
                INNER JOIN dbo.Pr_PosK AS c ON a.MInterID = c.KInterID
                WHERE a.MInterID = {0} AND b.mpayindex = 1 AND ({1} < 0 OR a.MEntryID = {1})", KInterID, iEntryID);
            DataTable dt = DataHelperLocal.GetDataTable(strSql);
            SysMemberService memSrv = new SysMemberService();
            foreach (DataRow dr in dt.Rows)
            {
                int iVipID = CommFunc.ConvertDBNullToInt32(dr["mVIP_ID"]);
                // Single quotes are doubled because the bill number is placed inside SQL string
                // literals.
                string sBillNo = CommFunc.ConvertDBNullToString(dr["PBillNo"]).Replace("'", "''");
                decimal dAmount = CommFunc.ConvertDBNullToDecimal(dr["POS_PayJe"]);
                //本机会员该单已退回的金额够到本付款行(按付款行顺序累计)的不再退(本机扣款记为负数，退回记为正数)；联网会员由总部拒绝重复退款
                strSql = string.Format("SELECT ISNULL(SUM(mVIPSpareJe), 0) FROM VIP_SpareJe WHERE FBillNo = '{0}' AND mVIPID = {1} AND mVIPSpareJe > 0", sBillNo, iVipID);
                // Example: if 30 has already been refunded locally, the row with FPaidTo 30 is
                // skipped and the row with FPaidTo 50 refunds its 20.
                if (SysVar.mVIP_LinkType < 3 && CommFunc.ConvertDBNullToDecimal(DataHelperLocal.GetValue(strSql)) >= CommFunc.ConvertDBNullToDecimal(dr["FPaidTo"])) continue;

                // Builds a one-row table of refund parameters from literal values; FAmount and
                // FRealAmount both carry the payment amount, and FBillAmount carries the bill's
                // real amount.
                strSql = string.Format(@"Select {0} as FUserID,{1} as FClassID,{2} as FStockID,{3} as FMemberID,{4} as FAmount,{4} as FRealAmount,'' as FAmountStr,0 as FQty,0 as FRealQty,{5} as FBillAmount,{6} as FPaymentID,0 as FGoodsID,2 as FDataType,'{7}' as FBillNo,{8} as FLinkType,'{9}' as FIdentify,{10} as FPosClassID,0 as FIntegral",
                    SysVar.iUserID, SysVar.iClassID, SysVar.iStockID, iVipID, dAmount, CommFunc.ConvertDBNullToDecimal(dr["PRealAmount"]), dr["POS_PayID"],
                    sBillNo, SysVar.mVIP_LinkType, SysVar.sFIdentify, SysVar.mVIP_LinkType >= 3 ? SysFunction.GetHeaQClassID(SysVar.iClassID) : SysVar.iClassID);
                DataSet ds = DataHelperLocal.GetDataSet(strSql);
                DataRow drVip;
                decimal dBegin;
                // mVIP_LinkType of 3 or more sends the refund through the remote service; lower
                // values update the local member.
                if (SysVar.mVIP_LinkType >= 3)
                {
                    DataTable dtRet = RmoWebService.SetMemberRefund(ds);
                    if (dtRet == null || dtRet.Rows.Count == 0)
                    {
                        sInfo = "访问远程服务器出错！";
                        return false;
                    }
                    drVip = dtRet.Rows[0];
                    // A KInterID of -1 in the returned row means the refund was refused, with the
                    // reason in FMessage.
                    if (CommFunc.ConvertDBNullToInt32(drVip["KInterID"]) == -1)
                    {
                        sInfo = CommFunc.ConvertDBNullToString(drVip["FMessage"]);
                        return false;
                    }
                    dBegin = CommFunc.ConvertDBNullToDecimal(drVip["FBeginBalance"]);
                }
                else
                {
                    DataTable dtVip = DataHelperLocal.GetDataTable("SELECT mSpareJe, mSpareFs, FStockQty AS FQty FROM VIP_UserInfo WHERE VIP_InterID = " + iVipID);
                    if (dtVip.Rows.Count == 0)
                    {
                        sInfo = "会员不存在！";
                        return false;
                    }
                    drVip = dtVip.Rows[0];
                    dBegin = CommFunc.ConvertDBNullToDecimal(drVip["mSpareJe"]);
                    // The new balance is the old one plus the refund, e.g. 100 + 20 = 120. It is
                    // set only on this in-memory row and handed to SaveVIP_SpareJe as the end
                    // balance.
                    drVip["mSpareJe"] = dBegin + dAmount;
                }
                // A zero return counts as failure; rows refunded earlier in this loop stay
                // refunded.
                if (memSrv.SaveVIP_SpareJe(ds.Tables[0], dBegin, CommFunc.ConvertDBNullToDecimal(drVip["mSpareJe"]),
                    CommFunc.ConvertDBNullToDecimal(drVip["mSpareFs"]), CommFunc.ConvertDBNullToDecimal(drVip["FQty"])) == 0)
                {
                    sInfo = "保存会员储值记录失败！";
                    return false;
                }
            }
            // This is also returned when no rows match or all are skipped, e.g. a bill with no
            // member payments.
            sInfo = "会员储值已退回";
            return true;
        }

        /// <summary>
        /// 生成退货单：原单的单头、明细、付款取负数，原单内码记入 FSourceInterID
        /// </summary>
        private string A_SaveReturnBill()
        {
            SysFunction sf = new SysFunction();
            int iNewID = sf.GetMaxID("Pr_PosK", "KInterID");
            DataTable dtK = dtBill.Copy();
            DataRow drK = dtK.Rows[0];
            // The tendered amount minus change is stored first and negated by the loop below, e.g.
            // paid 100 with change 12 gives 88, then -88, so this line must run before the loop.
            drK["PPayAmount"] = CommFunc.ConvertDBNullToDecimal(drK["PPayAmount"]) - CommFunc.ConvertDBNullToDecimal(drK["PChangeAmount"]);     //退回的是收下的（实付减找零）
            foreach (string sCol in new string[] { "PAmount", "PRealAmount", "PDisAmount", "PReduceAmount", "PPayAmount", "VIP_Integral" })
                drK[sCol] = -CommFunc.ConvertDBNullToDecimal(drK[sCol]);
            drK["KInterID"] = iNewID;
            drK["PBillNo"] = sf.GetBillNo("POSDH", "Pr_PosK", "PBillNo");
            drK["PPOSDate"] = DateTime.Today;
            drK["PPOSTime"] = DateTime.Now;
            // Change is zeroed only after the line above has used it.
            drK["PChangeAmount"] = 0;
            drK["mczyID"] = SysVar.iUserID;
            drK["mposID"] = SysVar.iClientPosID;
            drK["mClassID"] = SysVar.iClassID;
            drK["FSourceInterID"] = iKInterID;
            drK["DayReckon_bz"] = 0;
            drK["K_UpBz"] = 0;
            // AcceptChanges makes the copied row Unchanged, which SetAdded requires, so the row is
            // saved as a new insert rather than an update.
            dtK.AcceptChanges();
            drK.SetAdded();

            // Details are read fresh from the database; quantities and amounts are negated, and
            // each line is moved to the new bill id.
            DataTable dtMx = DataHelperLocal.GetDataTable("SELECT * FROM Pr_PosMx WHERE MInterID = " + iKInterID + " ORDER BY mEntryNO");
            foreach (DataRow dr in dtMx.Rows)
            {
                foreach (string sCol in new string[] { "mFQty", "mFAmount", "mFActualAmount", "mFDisAmount", "mFReduceAmount" })
                    dr[sCol] = -CommFunc.ConvertDBNullToDecimal(dr[sCol]);
                // When the column exists, each return line keeps a link to the original line's
                // entry number.
                if (dtMx.Columns.Contains("mFScEntryID")) dr["mFScEntryID"] = dr["MEntryID"];
                dr["MInterID"] = iNewID;
                dr["mFPOSType"] = -1;
                dr["Mx_UpBz"] = 0;
            }
            DataTable dtP = dtPay.Copy();
            foreach (DataRow dr in dtP.Rows)
            {
                dr["MInterID"] = iNewID;
                // Each payment amount is negated, e.g. 50 becomes -50.
                dr["POS_PayJe"] = -CommFunc.ConvertDBNullToDecimal(dr["POS_PayJe"]);
                dr["FGiveBackAMT"] = 0;
                dr["FGiveBackFlag"] = false;
            }
            // As with the header, every detail and payment row is reset to Unchanged and then
            // marked Added, so all of them are inserted.
            dtMx.AcceptChanges();
            dtP.AcceptChanges();
            foreach (DataRow dr in dtMx.Rows) dr.SetAdded();
            foreach (DataRow dr in dtP.Rows) dr.SetAdded();
            // Header, details and payments are saved in one call; an empty string means success,
            // as btnOK checks.
            return frmSetBalance.A_SaveTables(dtK, dtMx, dtP);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel only closes the dialog; refunds already completed by an earlier OK click
            // remain.
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
