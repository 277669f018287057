/*
 * Settles a sale. It totals the lines in dtSlaver, may apply member coupons, and takes payments of
 * several types. Once the amount due is covered it saves header, lines and payments together and
 * writes the results into dtMaster. A negative amount due means a refund, so every "covered" test
 * flips sign. btnAdd_Click handles Enter, OK and quick-pay. A_TakePay adds a payment row only
 * after its type-specific step succeeds, and A_Finish runs once nothing remains. Closing without
 * finishing is refused after a non-cash payment; otherwise coupon changes to the lines are undone.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 结算：按付款方式收款、计算找零、保存零售单（Pr_PosK、Pr_PosMx、Pr_PosPay）
    /// </summary>
    public partial class frmSetBalance : BaseLib.BaseForm
    {
        /// <summary>
        /// The caller fills both tables before showing the form. Row 0 of dtMaster receives the
        /// saved values, and coupons may rewrite the dtSlaver lines.
        /// </summary>
        public DataTable dtMaster;
        public DataTable dtSlaver;
        /// <summary>
        /// Set by A_Finish when the payments include any cash row (FPayIndex 0).
        /// </summary>
        public bool isOpenCashBox = false;

        /// <summary>
        /// 0 means no member. Load then falls back to the card box's Tag.
        /// </summary>
        private int iVipID = 0;
        private int iPayType = 0;           //0 结算，8 快捷现金，6 快捷会员
        private DataTable dtPayType;        //付款方式
        private DataTable dtPay;            //本单已收的付款
        private decimal dAmount = 0;        //原价金额
        private decimal dActualAmount = 0;  //成交金额
        private decimal dRealAmount = 0;    //应收金额（整单小数处理后）
        /// <summary>
        /// A_GetBillNo fills this once, so member pay, mobile pay and the save all share one
        /// number. A_GetCoupon runs during Load before any number is drawn, so it passes an empty
        /// string.
        /// </summary>
        private string sBillNo = "";
        private ArrayList alCoupon = null;  //本单用上的券
        /// <summary>
        /// Snapshot of the lines taken just before coupons change them.
        /// </summary>
        private DataTable dtBefore = null;  //用券前的商品行，取消结算时恢复

        public frmSetBalance(int vipId, int payType)
        {
            InitializeComponent();
            iVipID = vipId;
            iPayType = payType;
        }

        private void frmSetBalance_Load(object sender, EventArgs e)
        {
            if (iVipID == 0) iVipID = CommFunc.ConvertDBNullToInt32(txtCardNo.Tag);
            dtPayType = DataHelperLocal.GetDataTable("SELECT mpayid, mpayname, mpayindex FROM PayTypeInfo ORDER BY mpayzdm, mpayid");
            lstPayType.DisplayMember = "mpayname";
            lstPayType.ValueMember = "mpayid";
            lstPayType.DataSource = dtPayType;

            // WHERE 1 = 0 returns no rows but gives Pr_PosPay's columns. mpayname is added so the
            // payment grid can show the type name.
            dtPay = DataHelperLocal.GetDataTable("SELECT * FROM Pr_PosPay WHERE 1 = 0");
            dtPay.Columns.Add("mpayname", typeof(string));
            gridPay.AutoGenerateColumns = false;
            gridPay.DataSource = dtPay;

            // A_CalAmount must come first, because A_GetCoupon passes dAmount and dRealAmount and
            // recalculates them if coupons change the lines.
            A_CalAmount();
            A_GetCoupon();
            A_ShowAmount();
            SysClass.SetFormColorType(this);
            new SysClass().SetLedShow(dRealAmount.ToString("0.00"), 3);
        }

        protected override void FormShowed(object sender, EventArgs e)
        {
            txtAmount.Focus();
            txtAmount.SelectAll();
            // Quick-pay selects the type with mpayindex 0 (mode 8) or 1 (mode 6) and pays the
            // remaining amount already in the entry box, so a covered sale finishes at once. If
            // that type is missing, nothing happens.
            if (iPayType == 8 && A_SelPayIndex(0))
                btnAdd_Click(null, null);
            else if (iPayType == 6 && A_SelPayIndex(1))
                btnAdd_Click(null, null);
        }

        #region 金额
        private void A_CalAmount()
        {
            dAmount = 0;
            dActualAmount = 0;
            foreach (DataRow dr in dtSlaver.Rows)
            {
                // Reading fields of a deleted row would throw, so deleted lines are skipped here
                // and in the save.
                if (dr.RowState == DataRowState.Deleted) continue;
                dAmount += CommFunc.ConvertDBNullToDecimal(dr["mFAmount"]);
                dActualAmount += CommFunc.ConvertDBNullToDecimal(dr["mFActualAmount"]);
            }
            dRealAmount = new SysFunction().GetRealAmount(dActualAmount);
        }

        private decimal A_GetPaid()
        {
            decimal dPaid = 0;
            foreach (DataRow dr in dtPay.Rows)
                dPaid += CommFunc.ConvertDBNullToDecimal(dr["POS_PayJe"]);
            return dPaid;
        }

        private void A_ShowAmount()
        {
            decimal dPaid = A_GetPaid();
            decimal dRemain = dRealAmount - dPaid;
            // A sale is covered when remain ≤ 0, a refund when remain ≥ 0. Example: due 45.50 and
            // paid 50 gives remain -4.50, so remain shows 0.00 and change shows 4.50. A due of 0
            // counts as covered at once.
            bool bDone = dRealAmount >= 0 ? dRemain <= 0 : dRemain >= 0;
            lblRealAmt.Text = dRealAmount.ToString("0.00");
            lblPaid.Text = dPaid.ToString("0.00");
            lblRemain.Text = (bDone ? 0 : dRemain).ToString("0.00");
            lblChange.Text = (bDone ? -dRemain : 0).ToString("0.00");
            txtAmount.Text = (bDone ? 0 : dRemain).ToString("0.00");
        }

        private bool A_SelPayIndex(int iIndex)
        {
            for (int i = 0; i < dtPayType.Rows.Count; i++)
            {
                // Picks the first type with a matching mpayindex; returns false if there is none.
                if (CommFunc.ConvertDBNullToInt32(dtPayType.Rows[i]["mpayindex"]) == iIndex)
                {
                    lstPayType.SelectedIndex = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 财务接口为 NC 时：总部给出会员本单可用的券，收银员选用后，商品券把一件该商品免单
        /// </summary>
        private void A_GetCoupon()
        {
            // Runs only for one finance setting and only when a member is known.
            if (SysVar.financeID != Convert.ToInt32(sysEnum.enumFinance.NC5) || iVipID == 0) return;
            ArrayList alList = RmoWebService.GetCouponBudget(dtSlaver, iVipID, sBillNo, dAmount, dRealAmount);
            ArrayList alSel = alList;
            //选了券时对话框给出新的列表
            if (alList == null || !NccController.GetCouponList_Ncc(ref alSel, dRealAmount) || alSel == alList) return;
            dtBefore = dtSlaver.Copy();
            //只有抵扣了商品的券，保存后才在总部核销
            alCoupon = new ArrayList();
            foreach (Hashtable ht in alSel)
                if (NccController.SetCouponToPOS_Ncc(new ArrayList { ht }, dtSlaver)) alCoupon.Add(ht);
            // Coupons may have changed the line amounts, so the totals are worked out again.
            A_CalAmount();
        }

        private void A_GetBillNo()
        {
            if (sBillNo == "") sBillNo = new SysFunction().GetBillNo("POSDH", "Pr_PosK", "PBillNo");
        }
        #endregion

        #region 收款
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (lstPayType.SelectedIndex < 0) return;
            DataRow drType = ((DataRowView)lstPayType.SelectedItem).Row;
            int iIndex = CommFunc.ConvertDBNullToInt32(drType["mpayindex"]);
            decimal dRemain = dRealAmount - A_GetPaid();
            // Pressing Enter with nothing left to pay goes straight to saving.
            if (dRealAmount >= 0 ? dRemain <= 0 : dRemain >= 0)
            {
                A_Finish();
                return;
            }
            string sInput = txtAmount.Text.Trim();
            string sPayCode = "";
            long lCode;
            // For types 8 and 9, an all-digit input of 18 or more characters is taken as the
            // customer's payment code, and the amount becomes the whole remainder.
            if ((iIndex == 8 || iIndex == 9) && sInput.Length >= 18 && long.TryParse(sInput, out lCode))
            {
                sPayCode = sInput;      //直接扫入了顾客付款码
                sInput = dRemain.ToString();
            }
            decimal dPay;
            // Refuses text that isn't a number, zero, or a sign that differs from the amount due.
            // For example, -5 on a due of 30 is refused.
            if (!decimal.TryParse(sInput, out dPay) || dPay == 0 || (dPay > 0) != (dRealAmount > 0))
            {
                MessageBox.Show("请输入正确的收款金额！");
                txtAmount.Focus();
                return;
            }
            if (iIndex != 0 && dRealAmount < 0)
            {
                MessageBox.Show("退货只能以现金退款！");
                return;
            }
            // Only cash may exceed the remainder, since change is paid from cash. Example: due 30
            // with 10 paid, a card amount of 25 is refused and the entry is reset to 20.00.
            if (iIndex != 0 && Math.Abs(dPay) > Math.Abs(dRemain))
            {
                MessageBox.Show("非现金付款不能超过未收金额！");
                txtAmount.Text = dRemain.ToString("0.00");
                return;
            }
            if (!A_TakePay(drType, iIndex, dPay, sPayCode))
            {
                txtAmount.Focus();
                return;
            }
            A_ShowAmount();
            dRemain = dRealAmount - A_GetPaid();
            // Same covered test as above, now including the new payment.
            if (dRealAmount >= 0 ? dRemain <= 0 : dRemain >= 0)
                A_Finish();
            else
                txtAmount.SelectAll();
        }

        /// <summary>
        /// 按付款方式收取一笔付款，成功后记入付款明细
        /// </summary>
        private bool A_TakePay(DataRow drType, int iIndex, decimal dPay, string sPayCode)
        {
            // Called before the type-specific step and again after the row is built. The SysVar
            // reference fields copied into the row lie between the two calls.
            SysClass.SetPayResultNull();
            string sCardNo = "";
            // Types without a case, cash among them, need no outside step and are just recorded.
            switch (iIndex)
            {
                case 1:     //会员卡储值
                    if (!A_SetMemberPay(drType, dPay)) return false;
                    sCardNo = txtCardNo.Text.Trim();
                    break;
                case 2:     //银行卡
                    if (!A_SetBankPay(dPay)) return false;
                    sCardNo = SysVar.mPOS_CardType;
                    break;
                case 8:     //支付宝
                case 9:     //微信
                    if (!A_SetMobilePay(drType, iIndex, dPay, sPayCode)) return false;
                    break;
            }
            DataRow dr = dtPay.NewRow();
            dr["POS_PayID"] = drType["mpayid"];
            dr["FPayIndex"] = iIndex;
            dr["mpayname"] = drType["mpayname"];
            dr["POS_PayJe"] = dPay;
            dr["POS_CardNo"] = sCardNo;
            dr["FGiveBackAMT"] = 0;
            dr["FGiveBackFlag"] = false;
            // Set by the local member payment; for other types it carries whatever SysVar holds.
            dr["FVIP_SpareJeID"] = SysVar.mVIP_SpareJeID;
            // Name and value pairs; a column is set only if it exists in Pr_PosPay.
            string[] sRefs = { "POS_Refno", SysVar.mPOS_Refno, "POS_Trace", SysVar.mPOS_Trace, "POS_POSID", SysVar.mPOS_POSID, "POS_CardType", SysVar.mPOS_CardType };
            for (int i = 0; i < sRefs.Length; i += 2)
                if (dtPay.Columns.Contains(sRefs[i])) dr[sRefs[i]] = sRefs[i + 1];
            dtPay.Rows.Add(dr);
            SysClass.SetPayResultNull();
            return true;
        }

        /// <summary>
        /// 会员卡储值付款：联网会员经总部扣款，本机会员在本地扣款
        /// </summary>
        private bool A_SetMemberPay(DataRow drType, decimal dPay)
        {
            if (iVipID == 0)
            {
                MessageBox.Show("请先输入会员卡号！");
                return false;
            }
            // The consume record needs the bill number, so it is drawn now if not yet drawn.
            A_GetBillNo();
            SysMemberService memSrv = new SysMemberService();
            // {4} fills both FAmount and FRealAmount. Linked members get a positive amount here,
            // while the local path passes -dPay.
            string strSql = @"Select {0} as FUserID,{1} as FClassID,{2} as FStockID,{3} as FMemberID,{4} as FAmount,{4} as FRealAmount,'' as FAmountStr,0 as FQty,0 as FRealQty,{5} as FBillAmount,{6} as FPaymentID,0 as FGoodsID,2 as FDataType,'{7}' as FBillNo,{8} as FLinkType,'{9}' as FIdentify,{10} as FPosClassID,0 as FIntegral";
            if (SysVar.mVIP_LinkType >= 3)
            {
                if (!memSrv.CheckMemberPassword(iVipID)) return false;
                strSql = string.Format(strSql, SysVar.iUserID, SysVar.iClassID, SysVar.iStockID, iVipID, dPay, dRealAmount, drType["mpayid"], sBillNo,
                    SysVar.mVIP_LinkType, SysVar.sFIdentify, SysFunction.GetHeaQClassID(SysVar.iClassID));
                // SetMemberConsume returning 0 counts as failure; any other value is success.
                if (memSrv.SetMemberConsume(DataHelperLocal.GetDataSet(strSql)) == 0)
                {
                    MessageBox.Show("会员卡付款失败！");
                    return false;
                }
                return true;
            }
            DataTable dtVip = DataHelperLocal.GetDataTable("SELECT mSpareJe, mSpareFs, FStockQty, Password FROM VIP_UserInfo WHERE VIP_InterID = " + iVipID);
            if (dtVip.Rows.Count == 0)
            {
                MessageBox.Show("会员不存在！");
                return false;
            }
            DataRow drVip = dtVip.Rows[0];
            decimal dBalance = CommFunc.ConvertDBNullToDecimal(drVip["mSpareJe"]);
            // Example: balance 80 and payment 100 is refused, showing 80.00.
            if (dBalance < dPay)
            {
                MessageBox.Show("会员卡余额不足，余额：" + dBalance.ToString("0.00"));
                return false;
            }
            string sPassword = CommFunc.ConvertDBNullToString(drVip["Password"]);
            if (sPassword != "" && sPassword != "33T2WpK7pcFZPE+RTWRpJm==")
            {
                frmInputKey frm = new frmInputKey();
                frm.lbFlag.Text = "请输入密码：";
                frm.txtSendKey.PasswordChar = '*';
                // Cancelling the prompt counts as a wrong password. The typed text is encrypted
                // and compared with the stored value.
                bool bOK = frm.ShowDialog() == DialogResult.OK && KSSecurity.Security.Encrypt(frm.txtSendKey.Text) == sPassword;
                frm.Dispose();
                if (!bOK)
                {
                    MessageBox.Show("密码错误!");
                    return false;
                }
            }
            strSql = string.Format(strSql, SysVar.iUserID, SysVar.iClassID, SysVar.iStockID, iVipID, -dPay, dRealAmount, drType["mpayid"], sBillNo,
                SysVar.mVIP_LinkType, SysVar.sFIdentify, SysVar.iClassID);
            // Passes the old and new balance, for example 80 and 50 for a payment of 30. The
            // returned ID must be above 0 and stays in SysVar for the payment row.
            SysVar.mVIP_SpareJeID = memSrv.SaveVIP_SpareJe(DataHelperLocal.GetDataTable(strSql), dBalance, dBalance - dPay,
                CommFunc.ConvertDBNullToDecimal(drVip["mSpareFs"]), CommFunc.ConvertDBNullToDecimal(drVip["FStockQty"]));
            return SysVar.mVIP_SpareJeID > 0;
        }

        /// <summary>
        /// 银行卡付款：设置了银行卡终端时经终端刷卡
        /// </summary>
        private bool A_SetBankPay(decimal dPay)
        {
            // Without a configured terminal, the card payment is recorded with no device step.
            if (SysVar.IPComPort == 0 || SysVar.POSTypeID == 0) return true;
            if (dPay < 1)
            {
                MessageBox.Show("银行刷卡金额必须大于1元！");
                return false;
            }
            Form frm;
            if (SysVar.POSTypeID == 1)          //JSJ机具
                frm = new frmSetBankCard(dPay.ToString("0.00"));
            else if (SysVar.POSTypeID == 2)     //通联机具
                frm = new frmSetAllInPay("", dPay.ToString("0.00"), "00");
            else                                //浦发机具
                frm = new frmSetBankCardPF("00", SysVar.iUserID.ToString(), Convert.ToInt32(dPay * 100));
            frm.Owner = this;
            bool bOK = frm.ShowDialog() == DialogResult.OK;
            frm.Dispose();
            return bOK;
        }

        /// <summary>
        /// 移动支付：按移动支付接口类型打开收款窗口
        /// </summary>
        private bool A_SetMobilePay(DataRow drType, int iIndex, decimal dPay, string sPayCode)
        {
            A_GetBillNo();
            string sDesc = CommFunc.ConvertDBNullToString(drType["mpayname"]) + "-" + sBillNo;
            int iType = iIndex == 8 ? (int)FunctionHelper.BillPayType.Alipay : (int)FunctionHelper.BillPayType.Weixin;
            Form frm;
            switch (SysVar.mbPay_type)
            {
                case 0:
                    MessageBox.Show("没有设置移动支付接口，不能移动支付！");
                    return false;
                case 1:
                    frm = new WxPay.frmMicroPay(sDesc, dPay.ToString("0.00"));
                    break;
                case 3:
                    frm = new MobilePay.frmMobilePay_AllInPay(sDesc, dPay.ToString("0.00"), sBillNo, iType);
                    break;
                default:
                    // DataView.ToTable hands over a copy of the current lines, without deleted
                    // rows.
                    frm = new MobilePay.frmMobilePay(sDesc, dPay.ToString("0.00"), sBillNo, iType, sPayCode, new DataView(dtSlaver).ToTable());
                    break;
            }
            frm.ShowDialog(this);
            // Success needs both an OK result and a non-empty reference left in SysVar by the
            // payment window.
            bool bOK = frm.DialogResult == DialogResult.OK && SysVar.mPOS_Refno != "";
            frm.Dispose();
            return bOK;
        }

        private void btnDelPay_Click(object sender, EventArgs e)
        {
            if (gridPay.CurrentRow == null) return;
            DataRow dr = ((DataRowView)gridPay.CurrentRow.DataBoundItem).Row;
            // Only cash rows can be removed, since other types were already charged through an
            // outside step.
            if (CommFunc.ConvertDBNullToInt32(dr["FPayIndex"]) != 0)
            {
                MessageBox.Show("已收取的非现金付款不能删除！");
                return;
            }
            dtPay.Rows.Remove(dr);
            A_ShowAmount();
        }
        #endregion

        #region 保存
        private void A_Finish()
        {
            // Example: paid 50 on a due of 45.50 gives change 4.50. A refund paid exactly gives 0.
            decimal dChange = A_GetPaid() - dRealAmount;
            A_GetBillNo();
            int iKInterID = A_SaveBill(dChange);
            // If the save fails, the form stays open with all payments kept.
            if (iKInterID == 0) return;
            // Coupons are redeemed only after the bill is saved.
            if (alCoupon != null && alCoupon.Count > 0) RmoWebService.SetCouponBudget(alCoupon, iVipID, sBillNo, dAmount, dRealAmount);

            isOpenCashBox = dtPay.Select("FPayIndex = 0").Length > 0;
            DataRow drm = dtMaster.Rows[0];
            // Name and value pairs copied into dtMaster row 0 for the caller, only where that
            // column exists.
            object[] oValues = { "KInterID", iKInterID, "PBillNo", sBillNo, "PAmount", dAmount, "PRealAmount", dRealAmount, "PPayAmount", A_GetPaid(), "PChangeAmount", dChange, "mVIP_ID", iVipID };
            for (int i = 0; i < oValues.Length; i += 2)
                if (dtMaster.Columns.Contains(oValues[i].ToString())) drm[oValues[i].ToString()] = oValues[i + 1];
            new SysClass().SetLedShow(dChange.ToString("0.00"), 4);
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 保存零售单，返回单据内码（失败为0）
        /// </summary>
        private int A_SaveBill(decimal dChange)
        {
            int iKInterID = new SysFunction().GetMaxID("Pr_PosK", "KInterID");
            DataTable dtK = DataHelperLocal.GetDataTable("SELECT * FROM Pr_PosK WHERE 1 = 0");
            DataRow drK = dtK.NewRow();
            A_CopyRow(dtMaster.Rows[0], drK);
            drK["KInterID"] = iKInterID;
            drK["PBillNo"] = sBillNo;
            drK["PPOSDate"] = DateTime.Today;
            drK["PPOSTime"] = DateTime.Now;
            drK["PAmount"] = dAmount;
            drK["PRealAmount"] = dRealAmount;
            // Example: list 100, deal 95 and due 94.90 store a discount of 5 and a rounding
            // reduction of 0.10.
            drK["PDisAmount"] = dAmount - dActualAmount;
            drK["PReduceAmount"] = dActualAmount - dRealAmount;
            drK["PPayAmount"] = A_GetPaid();
            drK["PChangeAmount"] = dChange;
            drK["VIP_Integral"] = 0;
            drK["mVIP_ID"] = iVipID;
            drK["mczyID"] = SysVar.iUserID;
            drK["mposID"] = SysVar.iClientPosID;
            drK["mClassID"] = SysVar.iClassID;
            drK["DayReckon_bz"] = 0;
            drK["K_UpBz"] = 0;
            dtK.Rows.Add(drK);

            DataTable dtMx = DataHelperLocal.GetDataTable("SELECT * FROM Pr_PosMx WHERE 1 = 0");
            foreach (DataRow dr in dtSlaver.Rows)
            {
                if (dr.RowState == DataRowState.Deleted) continue;
                DataRow drMx = dtMx.NewRow();
                A_CopyRow(dr, drMx);
                drMx["MInterID"] = iKInterID;
                dtMx.Rows.Add(drMx);
            }
            // A_CopyRow skips MEntryID, so entry numbers are set here after copying.
            SysClass.setSlaverDtEntryNo(dtMx);

            // Works on a copy, so splitting out the change leaves dtPay as shown if the save
            // fails.
            DataTable dtP = dtPay.Copy();
            // Walks backwards so change comes from the latest cash first. Example: cash 20 then 50
            // with change 15 saves the 50 as 35 with 15 given back, and the 20 untouched.
            for (int i = dtP.Rows.Count - 1; i >= 0; i--)
            {
                DataRow dr = dtP.Rows[i];
                dr["MInterID"] = iKInterID;
                //找零从最后收的现金中找出
                if (dChange > 0 && CommFunc.ConvertDBNullToInt32(dr["FPayIndex"]) == 0)
                {
                    decimal dGive = Math.Min(dChange, CommFunc.ConvertDBNullToDecimal(dr["POS_PayJe"]));
                    dr["POS_PayJe"] = CommFunc.ConvertDBNullToDecimal(dr["POS_PayJe"]) - dGive;
                    dr["FGiveBackAMT"] = dGive;
                    dr["FGiveBackFlag"] = true;
                    dChange -= dGive;
                }
            }

            string sErr = A_SaveTables(dtK, dtMx, dtP);
            if (sErr != "")
            {
                MessageBox.Show("保存单据失败：" + sErr, "错误");
                return 0;
            }
            // The class bill count is only updated after a successful save.
            new SysClass().setPosClassBillCount(SysVar.iClassID);
            return iKInterID;
        }

        /// <summary>
        /// 在一个事务中保存单头、明细和付款，返回错误信息（成功为空）
        /// </summary>
        internal static string A_SaveTables(DataTable dtK, DataTable dtMx, DataTable dtP)
        {
            DataSet ds = new DataSet();
            DataTable[] dtTables = { dtK, dtMx, dtP };
            for (int i = 0; i < dtTables.Length; i++)
            {
                DataTable dt = dtTables[i].Copy();
                // The tables are named "1" to "3" so that htTableName can map each one to the
                // select statement of its own table.
                dt.TableName = (i + 1).ToString();
                ds.Tables.Add(dt);
            }
            Hashtable htTableName = new Hashtable();
            htTableName.Add("1", "select * from Pr_PosK");
            htTableName.Add("2", "select * from Pr_PosMx");
            htTableName.Add("3", "select * from Pr_PosPay");
            try
            {
                return DataHelperLocal.SaveData(ds, htTableName);
            }
            catch (Exception ex)
            {
                // A thrown error is returned as its message, so callers only need to check for a
                // non-empty string.
                return ex.Message;
            }
        }

        internal static void A_CopyRow(DataRow drFrom, DataRow drTo)
        {
            // Copies by column name, for columns that both rows have. MEntryID is left out, and
            // columns missing from the source keep their default.
            foreach (DataColumn dc in drTo.Table.Columns)
                if (dc.ColumnName != "MEntryID" && drFrom.Table.Columns.Contains(dc.ColumnName))
                    drTo[dc] = drFrom[dc.ColumnName];
        }
        #endregion

        private void frmSetBalance_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    e.Handled = true;
                    // Also suppresses the key press, so Enter doesn't reach the focused control as
                    // well.
                    e.SuppressKeyPress = true;
                    btnAdd_Click(null, null);
                    break;
                case Keys.Escape:
                    this.Close();
                    break;
                case Keys.Delete:
                    btnDelPay_Click(null, null);
                    break;
                case Keys.Up:
                case Keys.Down:
                    // Up and Down move through the payment type list from any control and stop at
                    // both ends.
                    int i = lstPayType.SelectedIndex + (e.KeyCode == Keys.Up ? -1 : 1);
                    if (i >= 0 && i < lstPayType.Items.Count) lstPayType.SelectedIndex = i;
                    e.Handled = true;
                    break;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmSetBalance_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A finished sale closes freely; so does a form whose Load never built dtPay.
            if (this.DialogResult == DialogResult.OK || dtPay == null) return;
            // A non-cash payment has already been charged, so closing is refused until the sale is
            // finished.
            if (dtPay.Select("FPayIndex <> 0").Length > 0)
            {
                MessageBox.Show("已收取非现金付款，请完成结算！");
                e.Cancel = true;
                return;
            }
            //取消结算：商品行恢复到用券之前
            if (dtBefore != null)
            {
                while (dtSlaver.Rows.Count > dtBefore.Rows.Count) dtSlaver.Rows.RemoveAt(dtSlaver.Rows.Count - 1);
                // Lines beyond the snapshot count were added by coupons and are removed first.
                // Each remaining line then gets its snapshot values back, except lines marked
                // deleted.
                for (int i = 0; i < dtBefore.Rows.Count; i++)
                    if (dtSlaver.Rows[i].RowState != DataRowState.Deleted) dtSlaver.Rows[i].ItemArray = dtBefore.Rows[i].ItemArray;
            }
            // Sets Cancel so the caller sees a cancel however the form was closed.
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
