/*
 * Member lookup and top-up window for the point of sale. It loads a member by typed key, card
 * reader or passed ID and shows the record. The operator can then register or edit the member, add
 * points, add stored value or prepaid service times, and reprint the deposit receipt. A_GetVipInfo
 * is the hub: it fills the controls and the shared fields iVipID, iCardType, bPutOutBz, iCardState
 * and dt_member, and the points, top-up and save actions reload through it after writing.
 * A_CheckMemberState reads those fields and the date and state controls, so it only gives a
 * meaningful answer after a load. Writes go to the remote member service as one-row DataSets built
 * by running a literal SELECT locally, and the owner must be a frmMainWin because every permission
 * check calls its A_GetRsPos.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using KSSecurity;
using BaseLib;

namespace POS
{
    public partial class frmSelVipUser : BaseForm
    {
        /// <summary>
        /// Goods ID of the prepaid service item. It is set from the member's time plan or from the
        /// product picker, and DoOK resets it to 0 before the dialog returns.
        /// </summary>
        public int iGoodsID = 0; //次卡服务项目ID
        /// <summary>
        /// ID of the loaded member, where 0 means no member. A_GetVipInfo sets it to the passed ID
        /// first and then to VIP_InterID from the row. btnSetCancel_Click clears it so the form
        /// closes with OK but no member.
        /// </summary>
        public int iVipID = 0;
        /// <summary>
        /// Card type from the member row; only the value 1 enables the stored-value group and
        /// passes the top-up check in btnSpareJe_Click.
        /// </summary>
        public int iCardType = 0;
        public bool bPutOutBz = false; //发卡标记
        /// <summary>
        /// Card state from the row; any value above 0 makes A_CheckMemberState reject the card as
        /// stopped.
        /// </summary>
        public int iCardState = 0; //卡状态
        /// <summary>
        /// Member ID given to the constructor; when it is above 0 the Load handler fetches that
        /// member with location type 0.
        /// </summary>
        public int sLoca_MemberID = 0;
        /// <summary>
        /// Table from the last successful member lookup. btnSpareJe_Click compares its first row
        /// with the controls to detect unsaved edits. The mall-member action replaces it with the
        /// table the service returns.
        /// </summary>
        public DataTable dt_member = null;
        /// <summary>
        /// Overlay shown over pnl_From while a top-up runs, and hidden again in that method's
        /// finally block.
        /// </summary>
        Loading.OpaqueCommand cmd = new Loading.OpaqueCommand();

        #region 方法

        /// <summary>
        /// Only stores the ID; the lookup waits for the Load handler, which first fills the payment
        /// list and opens the card reader.
        /// </summary>
        public frmSelVipUser(int hMemberID)
        {
            InitializeComponent();
            sLoca_MemberID = hMemberID;
        }

        /// <summary>
        /// 窗口加载完成后，让卡号文本框获得焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void FormShowed(object sender, EventArgs e)
        {
            base.FormShowed(sender, e);

            txtSendKey.Focus();
        }

        /// <summary>
        /// 根据ID时取得会员资料
        /// </summary>
        /// <param name="mLocaType">会员类型</param>
        /// <param name="hMemberID">会员ID</param>
        protected void A_GetVipInfo(int mLocaType, int hMemberID,bool sSaveFlag)
        {
            // Assigned before any early return. So when the card read, the empty-key check or the
            // lookup fails, iVipID holds the passed ID rather than the previous member's.
            // sSaveFlag becomes the enabled state of btnSave further down.
            iVipID = hMemberID;

            // Cleared so that a failed lookup leaves no stored-value type from an earlier member.
            iCardType = 0;

            //以下是读卡的参数，通过调用读卡接口实现
            string FCardNo = "";
            decimal FDiscount = 0;
            decimal FIntegral = 0;
            decimal FCardBalance = 0;
            string mErrStr = "";
            bool iState = false;

            // The card reader is used only when the key box is empty and a reader is configured,
            // so a typed key always takes precedence over the card. A failed read shows the
            // reader's message and stops.
            if (txtSendKey.Text == "" && SysVar.iCardReaderID > 0)
            {
                iState = CardInteface.mwrf32.ReadMemberCard(ref FCardNo, ref FDiscount, ref FIntegral, ref FCardBalance, ref mErrStr);
                if (!iState)
                {
                    MessageBox.Show(mErrStr);
                    txtSendKey.Focus();
                    return;
                }
                txtSendKey.Text = FCardNo;
            }

            // With neither a key nor an ID there is nothing to search by. A passed ID with an
            // empty key is allowed, which is how the Load handler fetches sLoca_MemberID.
            if (txtSendKey.Text == "" && hMemberID == 0)
            {
                MessageBox.Show("请输入会员卡号！");
                txtSendKey.Focus();
                return;
            }

            // Searches by key text, ID and location type together. A null or empty result returns
            // and leaves the controls showing the previous member.
            SysMemberService sysSrv = new SysMemberService();
            dt_member = sysSrv.GetMemberInfo(txtSendKey.Text, hMemberID, mLocaType, true);
            if (dt_member == null || dt_member.Rows.Count <= 0)
            {
                MessageBox.Show("该会员不存在！");
                return;
            }

            DataRow row = dt_member.Rows[0];
            // Runs on the row before any of its fields are copied into the controls, including
            // mSpareJe further down.
            Security.DecryptRow(row, "FAmountStr", "mSpareJe");
            iCardType = CommFunc.ConvertDBNullToInt32(row["CardType"].ToString());
            txtCardNo.Text = row["CardNo"].ToString();
            txtSendKey.Text = row["CardNo"].ToString();
            txtUserName.Text = row["UserName"].ToString();
            txtType.Text = row["VG_Mc"].ToString();
            txtEmployee.Text = CommFunc.ConvertDBNullToString(row["emmc"]);
            txtEmployee.Tag = CommFunc.ConvertDBNullToInt32(row["FEmpID"]).ToString();
            txtDiscount.Text = CommFunc.ConvertDBNullToDecimal(row["VIPagio"].ToString()).ToString("#0.00");
            txtTelephone.Text = row["Telephone"].ToString();
            dt_BeginDate.Value = Convert.ToDateTime(row["BeginDate"]);
            dtEndDate.Value = Convert.ToDateTime(row["EndDate"]);
            rtbRemark.Text = row["FRemark"].ToString();
            txtStockQty.Text = CommFunc.ConvertDBNullToDecimal(row["FStockQty"]).ToString();
            // The row value is used directly as the combo index. Index 1 turns on the card read
            // and card write branches in btnSpareJe_Click and skips its balance consistency check.
            cmb_FVIP_Type.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["FVIP_Type"]);
            cmb_FSourceName.Text = CommFunc.ConvertDBNullToString(row["FSourceName"]);
            // A successful card read forces index 1 whatever the row holds.
            if (iState)
                cmb_FVIP_Type.SelectedIndex = 1;

            // Both groups are enabled first and then disabled by their own rule, so a member never
            // inherits the previous member's locked state. Points need mSpareFsFlag; stored value
            // needs CardType 1.
            gbxSpareFs.Enabled = true;
            btnSave.Enabled = sSaveFlag;
            if (!Convert.ToBoolean(row["mSpareFsFlag"]))
            {
                gbxSpareFs.Enabled = false;
            }
            gbxSpareJe.Enabled = true;
            if (!(CommFunc.ConvertDBNullToInt32(row["CardType"]) == 1))
            {
                gbxSpareJe.Enabled = false;
            }

            // Only "0" is shown as normal. A_CheckMemberState later rejects the member through
            // this text as well as through iCardState.
            if (row["CardState"].ToString() == "0")
            {
                txtState.Text = "正常";
            }
            else
            {
                txtState.Text = "失效";
            }

            bPutOutBz = CommFunc.ConvertDBNullToBool(row["PutOutBz"]);
            iCardState = CommFunc.ConvertDBNullToInt32(row["CardState"]);
            mFOutPut.Text = "未发卡";
            if (bPutOutBz)
                mFOutPut.Text = "已发卡";
            // A null birthday shows the picker's minimum date, because a DateTimePicker cannot
            // hold DBNull.
            dtBirthDay.Value = row["Birthday"] == DBNull.Value ? dtBirthDay.MinDate : Convert.ToDateTime(row["Birthday"]);

            txtSpareFs.Text = CommFunc.ConvertDBNullToDecimal(row["mSpareFs"].ToString()).ToString("#0.00");
            txtSpareJe.Text = CommFunc.ConvertDBNullToDecimal(row["mSpareJe"].ToString()).ToString("#0.00");
            // The cash value of points is shown only when exchange is enabled and the points
            // exceed FBe_Integral. The formula subtracts FLowIntegral, divides by FIntegral and
            // multiplies by FAmount. Example: 1500 points, FLowIntegral 500, FIntegral 100 and
            // FAmount 2 give (1500 - 500) / 100 * 2 = 20.00.
            if (Convert.ToBoolean(row["FCheckFlag"]) && CommFunc.ConvertDBNullToDecimal(row["mSpareFs"]) > CommFunc.ConvertDBNullToDecimal(row["FBe_Integral"]))
            {
                //如果积分要对换余额除以总积分乘以积分兑换基数
                txtGetAmt.Text = ((CommFunc.ConvertDBNullToDecimal(row["mSpareFs"]) - CommFunc.ConvertDBNullToDecimal(row["FLowIntegral"])) / CommFunc.ConvertDBNullToDecimal(row["FIntegral"]) * CommFunc.ConvertDBNullToDecimal(row["FAmount"])).ToString("#0.00");
            }
            else {
                txtGetAmt.Text = "0.00";
            }
            txtEmail.Text = row["Email"].ToString();
            txtAdress.Text = row["Address"].ToString();

            // After a card read, the card number and balance from the card replace the database
            // values, so the screen shows what the card holds.
            if (iState)
            {
                txtCardNo.Text = FCardNo;
                txtSpareJe.Text = FCardBalance.ToString("#0.00");
            }
            // Replaces the passed ID with the row's own ID; this is the value every later action
            // uses.
            iVipID = CommFunc.ConvertDBNullToInt32(row["VIP_InterID"]);

            // The time plan is applied before A_SetStateForMall. For link types 3 and 4 the mall
            // rules therefore decide last which panels are enabled.
            int mTimeID = CommFunc.ConvertDBNullToInt32(row["FTimeID"]);
            A_GetVipTime(mTimeID);

            A_SetStateForMall(CommFunc.ConvertDBNullToInt64(row["FMallMemberID"]));

            // Called for its messages only. Its result is ignored, so a stopped or expired member
            // still fills the screen, but the operator is told at once.
            A_CheckMemberState();
            A_SetEditEnabled();

            txtSendKey.Focus();
            // Moves the caret to the end of the card number, ready for the next scan or edit.
            txtSendKey.SelectionStart = 9999;
        }

        /// <summary>
        /// 检查会员状态
        /// </summary>
        /// <returns></returns>
        private bool A_CheckMemberState()
        {
            // No member returns false without a message; the messages below apply only to a loaded
            // member.
            if (iVipID == 0)
                return false;
            if (!bPutOutBz)
            {
                MessageBox.Show("该卡未发卡，不能使用。");
                return false;
            }
            if (iCardState > 0)
            {
                MessageBox.Show("该卡已停用。");
                return false;
            }
            // c is positive only when the end date lies after a fixed early cutoff date. An end
            // date at or before that cutoff counts as no expiry, so the expiry test below is
            // skipped for it.
            int c = System.DateTime.Compare(CommFunc.ConvertDBNullToDateTime(dtEndDate.Value), CommFunc.ConvertDBNullToDateTime("1901-12-01"));
            if (System.DateTime.Compare(CommFunc.ConvertDBNullToDateTime(dtEndDate.Value), DateTime.Now) < 0 && c > 0)
            {
                MessageBox.Show("该会员已失效，如要重新启用，请修改失效日期！");
                return false;
            }
            // The begin date must be strictly earlier than now. A begin date equal to or later
            // than the current moment counts as not yet active.
            if (!(System.DateTime.Compare(CommFunc.ConvertDBNullToDateTime(dt_BeginDate.Value), DateTime.Now) < 0))
            {
                MessageBox.Show("该会员未启用,如要启用，请修改启用日期！");
                return false;
            }
            // The last check reads the text set by A_GetVipInfo, so any state other than the
            // normal one is rejected.
            if (txtState.Text != "正常")
            {
                string mStr = "该会员处于[" + txtState.Text + "]状态，无法使用会员。";
                MessageBox.Show(mStr);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 取得次卡信息
        /// </summary>
        /// <param name="mTimeID"></param>
        private void A_GetVipTime(int mTimeID)
        {
            // The time-card controls are unlocked first. A member without a plan, or with a plan
            // lacking a goods item or quantity, can still enter times by hand.
            txtQty.Enabled = true;
            txtGiveQty.Enabled = true;
            btn_GetGoods.Enabled = true;
            rbt_Qty.Enabled = true;

            if (mTimeID == 0)
                return;
            string sqlstr = string.Format("SELECT * FROM VIP_TimeInfo where FItemID = {0}", mTimeID);
            DataTable rsData = DataHelperLocal.GetDataTable(sqlstr);
            // A missing plan row, or a goods ID of 0 below, returns with the controls unlocked and
            // the current top-up mode untouched.
            if (rsData.Rows.Count == 0)
                return;

            DataRow row = rsData.Rows[0];
            iGoodsID = CommFunc.ConvertDBNullToInt32(row["FGoodID"]);
            if (iGoodsID == 0)
                return;

            // Switches to times mode. SetAddType, reached both through rbt_Qty_Click and directly,
            // clears all four quantity and amount boxes, so it must run before the plan values are
            // written.
            rbt_Qty.Checked = true;
            rbt_Qty_Click(rbt_Qty, null);
            SetAddType(1);

            decimal tmpQty = CommFunc.ConvertDBNullToDecimal(row["FQty"]);
            // A quantity of 0 stops here, which also keeps the unit-price division below from
            // dividing by zero.
            if (tmpQty == 0)
                return;

            // Name and price are cleared before GetGoodsInfo, so a goods item it cannot find
            // leaves them empty rather than stale.
            txt_GoodsPrice.Text = "";
            txt_GoodsName.Text = "";
            GetGoodsInfo(iGoodsID);
            // The "#" format prints nothing for zero, so a plan with no bonus times leaves
            // txtGiveQty empty.
            txtQty.Text = CommFunc.ConvertDBNullToDecimal(row["FQty"]).ToString("#");
            txtGiveQty.Text = CommFunc.ConvertDBNullToDecimal(row["FGiveQty"]).ToString("#");
            // The unit price is the plan total over its paid times, for example 300 / 10 = 30.00.
            // It replaces the retail price fetched by GetGoodsInfo.
            txt_GoodsPrice.Text = (CommFunc.ConvertDBNullToDecimal(row["FAmount"]) / CommFunc.ConvertDBNullToDecimal(row["FQty"])).ToString("#0.00");
            // Written after the quantity boxes. The plan total and bonus amount therefore replace
            // anything recomputed from quantity times price when those boxes changed.
            txtActualAmount.Text = CommFunc.ConvertDBNullToDecimal(row["FAmount"]).ToString("#0.00");
            txtGiveAmt.Text = CommFunc.ConvertDBNullToDecimal(row["FGiveAmount"]).ToString("#0.00");

            // A plan fixes quantity, bonus and product, so these controls are locked. Only a plan
            // with no bonus times leaves the bonus box open for manual entry.
            txtQty.Enabled = false;
            txtGiveQty.Enabled = false;
            btn_GetGoods.Enabled = false;
            rbt_Qty.Enabled = false;
            if (CommFunc.ConvertDBNullToDecimal(row["FGiveQty"]) == decimal.Zero)
                txtGiveQty.Enabled = true;
        }

        /// <summary>
        /// 窗口OK时执行
        /// </summary>
        public override void DoOK()
        {
            // 如果输入了会员编号或者其他，检查会员卡号是否存在
            if (iVipID == 0)
                A_GetVipInfo(SysVar.mVIP_LocaType, 0, true);

            // The state check decides whether the dialog closes. A failed check leaves the form
            // open so the operator can correct the key or dates.
            if (!A_CheckMemberState())
                return;
            iGoodsID = 0; //此处置次卡服务项目ID为0，保证当SELECT ID时，会员卡TimeCt次卡也会出来
            // Setting DialogResult on a modal form closes it; the public fields keep their values
            // for the code that showed the form.
            this.DialogResult = DialogResult.OK;
        }

        #endregion

        #region 事件

        /// <summary>
        /// 控件事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSendKey_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter (key value 13) confirms through DoOK; the F7 value 118 does nothing in this
            // handler.
            switch (e.KeyValue)
            {
                case 13:
                    this.DoOK();
                    break;
                case 118:
                    break;
            }
        }

        /// <summary>
        /// 读卡
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGetVipCard_Click(object sender, EventArgs e)
        {
            // Passes 0 as ID, so the lookup uses the key text or, when that is empty, the card
            // reader.
            A_GetVipInfo(SysVar.mVIP_LocaType, 0, true);
        }

        /// <summary>
        /// 控件热键事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmSelVipUser_KeyDown(object sender, KeyEventArgs e)
        {
            // Form-level hotkeys. The button handlers are called with null sender and arguments,
            // and none of them reads either.
            switch (e.KeyValue)
            {
                case 27: //ESC
                    this.Close();
                    break;
                case 34: //pagedown
                    btn_GetEmp_Click(null,null);
                    break;
                case 112: //F1
                    txtUserName.Focus();
                    break;
                case 113: //F2
                    txtTelephone.Focus();
                    break;
                case 114: //F3
                    btn_GetGoods_Click(null, null);
                    break;
                case 115: //F4
                    btnChangePsd_Click(null, null);
                    break;
                case 116: //F5
                    btn_SetMallMember_Click(null, null);
                    break;
                case 117: //F6
                    btnSetCancel_Click(null, null);
                    break;
                case 118: //F7
                    // F7 reloads only when a key has been typed. With an empty box it just focuses
                    // it, so it never starts a card read.
                    if (txtSendKey.Text == "")
                    {
                        txtSendKey.Focus();
                    }
                    else
                    {
                        txtSendKey.Focus();
                        A_GetVipInfo(SysVar.mVIP_LocaType, 0, true);
                    }
                    break;
                case 119: //F8
                    // F8 works in two steps. A press with an empty amount switches to amount mode,
                    // which clears the boxes, and focuses the amount; a press with an amount runs
                    // the top-up.
                    if (txtActualAmount.Text == "")
                    {
                        SetAddType(0);
                        txtActualAmount.Focus();
                    }
                    else
                    {
                        btnSpareJe_Click(null, null);
                    }
                    break;
                case 120: //F9
                    // F9 works the same way for points: with no value it focuses the input,
                    // otherwise it adds the points.
                    if (txtSpareFsIn.Text == "")
                    {
                        txtSpareFsIn.Focus();
                    }
                    else
                    {
                        btnSpareFs_Click(null, null);
                    }
                    break;
                case 121: //F10
                    btnPrin_Click(null, null);
                    break;
                case 122: //F11
                    btnSave_Click(null, null);
                    break;
                case 123: //F12
                    btn_GetProductTotal_Click(null, null);
                    break;
            }
        }

        private void txtSpareJeIn_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves on to the bonus amount box.
            if (e.KeyValue == 13)
            {
                txtGiveAmt.Focus();
            }
        }

        /// <summary>
        /// Adds points to the loaded member. It validates the member and the typed value, asks the
        /// owner for the mField_04 right and confirms with the operator. It then sends a one-row
        /// deposit record and reloads the member with btnSave disabled.
        /// </summary>
        private void btnSpareFs_Click(object sender, EventArgs e)
        {
            if (!A_CheckMemberState())
            {
                return;
            }
            if (iVipID == 0)
            {
                MessageBox.Show("请输入会员卡号！");
                txtSendKey.Focus();
                return;
            }
            if (txtSpareFsIn.Text == "")
            {
                MessageBox.Show("没有输入要积分的值！");
                txtSpareFsIn.Focus();
                return;
            }
            double iMoney;
            // Parsed as double in the current culture. The value is later written with the
            // invariant culture, so the SQL text always uses a dot as decimal separator.
            if(!double.TryParse(txtSpareFsIn.Text, out iMoney))
            {
                MessageBox.Show("没有合法的数值!");
                return;
            }

            if (!(this.Owner as frmMainWin).A_GetRsPos("mField_04", true, 0, true, true))
                return;

            try
            {
                string mStr = "确定要为卡号[" + txtSendKey.Text.Trim() + "]增加积分[" + txtSpareFsIn.Text.Trim() + "]吗？";
                DialogResult mrt = MessageBox.Show(mStr, "请问：", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (!(mrt == DialogResult.OK))
                    return;

                // The bill number is requested only after the operator confirms, so cancelling
                // requests none.
                string strBillNo = SysFunction.GetBillNo_Rmo("VIPDepositDH", "VIP_SpareJe", "FBillNo");
                // A SELECT of literals only, giving a one-row record whose columns are the deposit
                // fields. The points value fills FAmount, FRealAmount and FIntegral, while
                // quantities, goods, payment and data type are 0.
                string strSql = @"Select {0} as FUserID,{1} as FClassID,{2} as FStockID,{3} as FMemberID,{4} as FAmount,{5} as FRealAmount,'' as FAmountStr,0 as FQty,0 as FRealQty,0 as FBillAmount,0 as FPaymentID,0 as FGoodsID,0 as FDataType,'{6}' as FBillNo,{7} as FLinkType,'{8}' as FIdentify,{9} as FPosClassID,{4} as FIntegral";
                SysMemberService memSrv = new SysMemberService();
                strSql = string.Format(strSql, SysVar.iUserID, SysVar.iClassID, SysVar.iStockID, iVipID, iMoney.ToString(System.Globalization.CultureInfo.InvariantCulture), iMoney.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    strBillNo, SysVar.mVIP_LinkType, SysVar.sFIdentify, SysFunction.GetHeaQClassID(SysVar.iClassID));
                DataSet rsData = DataHelperLocal.GetDataSet(strSql);
                // A result of 0 from SetMemberDeposit is treated as failure, and the member is not
                // reloaded.
                if (memSrv.SetMemberDeposit(rsData) == 0)
                {
                    MessageBox.Show("会员增加积分失败，可能是远程服务器无法连接!");
                    return;
                }

                // Reloading with false leaves btnSave disabled after the write.
                A_GetVipInfo(SysVar.mVIP_LocaType, 0, false);

                txtSpareFsIn.Text = "";

            }
            catch (Exception ex)
            {
                MessageBox.Show("出错:" + ex.Message);
            }
        }

        /// <summary>
        /// 扫描在线支付条码
        /// </summary>
        /// <returns></returns>
        private string SetMobilePay(decimal Amount, string sBillNo, int iPayType)
        {
            // Returns the payment reference, or an empty string when the dialog is cancelled or
            // the pay type has no case. Callers treat the empty string as failure. Type 0 returns
            // "00" without showing any dialog.
            string m_Wosai_no = "";
            switch (SysVar.mbPay_type)
            {
                case 0: //就算是不在线支付也要求这个功能的提示
                    m_Wosai_no = "00";
                    break;

                case 1: //微信支付
                    WxPay.frmMicroPay f_Micro = new WxPay.frmMicroPay("购物券", Amount.ToString());
                    f_Micro.ShowDialog();
                    if (f_Micro.DialogResult == DialogResult.OK)
                    {
                        m_Wosai_no = f_Micro.TransactionID;
                    }
                    break;

                // These types share the mobile payment dialog with no item list, and take the
                // reference from its Result rather than from TransactionID.
                case 2: case 4: case 6: case 7:
                    MobilePay.frmMobilePay f_Wosai = new POS.MobilePay.frmMobilePay("购物券", Amount.ToString(), sBillNo, iPayType, "", null);
                    f_Wosai.ShowDialog();
                    if (f_Wosai.DialogResult == DialogResult.OK)
                    {
                        m_Wosai_no = f_Wosai.Result.Wosai_No;
                    }
                    break;

                case 3:
                    MobilePay.frmMobilePay_AllInPay f_AllInPay = new POS.MobilePay.frmMobilePay_AllInPay("购物券", Amount.ToString(), sBillNo, iPayType);
                    f_AllInPay.ShowDialog();
                    if (f_AllInPay.DialogResult == DialogResult.OK)
                    {
                        m_Wosai_no = f_AllInPay.TransactionID;
                    }
                    break;

                case 5: case 9:
                    // Types 5 and 9 also pass a one-row item table, built from literals and the
                    // amount, to the same dialog.
                    string strSql = string.Format("SELECT '1001' AS mFNumber, '购物券' AS mFName, {0} AS mFActualPrice, 1 AS mFQty", Amount);
                    DataTable dtCommodity = DataHelperLocal.GetDataTable(strSql);
                    MobilePay.frmMobilePay f_deWall = new POS.MobilePay.frmMobilePay("购物券", Amount.ToString(), sBillNo, iPayType, "", dtCommodity);
                    f_deWall.ShowDialog();
                    if (f_deWall.DialogResult == DialogResult.OK)
                    {
                        m_Wosai_no = f_deWall.TransactionID;
                    }
                    break;

                default:
                    break;
            }
            return m_Wosai_no;
        }

        /// <summary>
        /// Adds stored value or service times. It validates the member, shift, reader and amounts,
        /// and saves edited member data. It then checks the server balance, confirms, reads the
        /// card balance for card members, takes bank or online payment and sends the deposit. Last
        /// it writes the card, prints and reloads. Every check up to and including payment returns
        /// before the deposit is sent; the card write comes after it.
        /// </summary>
        private void btnSpareJe_Click(object sender, EventArgs e)
        {
            // The overlay is hidden in finally, so every return path inside the try clears it.
            cmd.ShowOpaqueLayer(pnl_From, 125, true);     

            try
            {
                // With a member loaded, its state must pass. With none, the flow can still
                // register one from name and phone below.
                if (iVipID != 0 && !A_CheckMemberState())
                {
                    return;
                }
                if (SysVar.iClassID == 0)
                {
                    MessageBox.Show("系统未当班，不能充值！");
                    return;
                }
                // An amount top-up of a card member (index 1) needs a configured reader, because
                // the new balance is written to the card.
                if (cmb_FVIP_Type.SelectedIndex == 1 && SysVar.iCardReaderID == 0 && rbt_Amount.Checked)
                {
                    MessageBox.Show("没有选择IC卡读卡器类型，不能充值!", "提示");
                    return;
                }

                // A new member is registered on the spot when name and phone are filled and none
                // is loaded. A_SaveMemberInfo reloads through A_GetVipInfo, which can set iVipID
                // and dt_member for the check below.
                if (txtUserName.Text.Trim() != "" && txtTelephone.Text.Trim() != "" && iVipID == 0)
                {
                    A_SaveMemberInfo(iVipID);
                }

                // iVipID is tested first, so dt_member is only read once a member has been loaded.
                if (iVipID == 0 || dt_member.Rows.Count == 0)
                {
                    MessageBox.Show("请输入会员卡号！");
                    txtSendKey.Focus();
                    return;
                }

                if (txtActualAmount.Text == "")
                {
                    MessageBox.Show("没有输入要充值的值！");
                    txtActualAmount.Focus();
                    return;
                }
                // iMoney is reused: first for the paid amount, then for the bonus amount. A
                // negative value in either needs the FMcPayRtFlag right from the owner.
                double iMoney;
                if (!double.TryParse(txtActualAmount.Text, out iMoney))
                {
                    MessageBox.Show("没有合法的数值!");
                    txtActualAmount.Focus();
                    return;
                }
                if (iMoney < 0)
                    if (!(this.Owner as frmMainWin).A_GetRsPos("FMcPayRtFlag", true, 0, true, true))
                        return;
                // An empty bonus becomes 0 so that it parses.
                if (txtGiveAmt.Text == "")
                {
                    txtGiveAmt.Text = "0";
                }

                if (!double.TryParse(txtGiveAmt.Text, out iMoney))
                {
                    MessageBox.Show("没有合法的数值!");
                    txtGiveAmt.Focus();
                    return;
                }
                if (iMoney < 0)
                    if (!(this.Owner as frmMainWin).A_GetRsPos("FMcPayRtFlag", true, 0, true, true))
                        return;

                // 储值卡充值
                if (iCardType != 1)
                {
                    MessageBox.Show("该会员类型不是储值卡，不能充值!");
                    return;
                }

                // The mField_04 right is asked for only after all input checks pass.
                if (!(this.Owner as frmMainWin).A_GetRsPos("mField_04", true, 0, true, true))
                    return;

                //如果会员资料有改动先保存
                DataRow rs = dt_member.Rows[0];
                // Any difference between the loaded row and the controls, with dates compared by
                // day, triggers a save before any money moves. For link type 3 and above nothing
                // is saved.
                if (CommFunc.ConvertDBNullToString(rs["UserName"]) != txtUserName.Text ||
                CommFunc.ConvertDBNullToString(rs["Telephone"]) != txtTelephone.Text ||
                CommFunc.ConvertDBNullToString(rs["FRemark"]) != rtbRemark.Text ||
                CommFunc.ConvertDBNullToDateTime(rs["BeginDate"]).ToString("yyyy-MM-dd") != dt_BeginDate.Value.ToString("yyyy-MM-dd") ||
                CommFunc.ConvertDBNullToDateTime(rs["EndDate"]).ToString("yyyy-MM-dd") != dtEndDate.Value.ToString("yyyy-MM-dd") ||
                CommFunc.ConvertDBNullToDateTime(rs["Birthday"]).ToString("yyyy-MM-dd") != dtBirthDay.Value.ToString("yyyy-MM-dd") ||
                CommFunc.ConvertDBNullToString(rs["Email"]) != txtEmail.Text ||
                CommFunc.ConvertDBNullToString(rs["FEmpID"]) != txtEmployee.Tag.ToString() ||
                CommFunc.ConvertDBNullToString(rs["Address"]) != txtAdress.Text)
                {
                    if (SysVar.mVIP_LinkType >= 3)
                    {
                    }
                    else
                    {
                        A_SaveMemberInfo(iVipID);
                    }
                }

                // 充值明细号
                string strBillNo = SysFunction.GetBillNo_Rmo("VIPDepositDH", "VIP_SpareJe", "FBillNo");
                decimal sMoney = new decimal(0);
                // The total credited is the paid amount plus the bonus, for example 100 + 20 =
                // 120.
                sMoney = CommFunc.ConvertDBNullToDecimal(txtActualAmount.Text.Trim()) + CommFunc.ConvertDBNullToDecimal(txtGiveAmt.Text.Trim());

                #region 窜号判断

                // The server copy of the balance is fetched, so the deposit builds on the server
                // value rather than on the screen value.
                string strSql = "select FAmountStr,mSpareJe from VIP_UserInfo where VIP_InterID=" + iVipID.ToString();
                DataTable tb = RmoWebService.GetPosDataTableBySql(strSql);
                if (tb == null)
                {
                    MessageBox.Show("访问远程服务器出错！");
                    return;
                }
                if (tb.Rows.Count == 0)
                {
                    MessageBox.Show("服务器会员不存在!", "提示");
                    return;
                }
                DataRow row = tb.Rows[0];
                decimal serSpareJe = Security.DecryptToDecimal(CommFunc.ConvertDBNullToString(row["FAmountStr"]));
                // The encrypted and plain balances must agree to the tenth after flooring. 12.34
                // and 12.38 both give 123 and pass; 12.34 and 12.45 give 123 and 124 and fail. A
                // negative decrypted balance also fails. Card members (index 1) skip this check.
                if ((Math.Floor(serSpareJe * 10) != Math.Floor(CommFunc.ConvertDBNullToDecimal(row["mSpareJe"]) * 10)
                    || serSpareJe < 0) && cmb_FVIP_Type.SelectedIndex != 1)
                {
                    MessageBox.Show("会员信息异常，无法充值!", "提示");
                    return;
                }
                // The server balance replaces the shown one and becomes the starting balance
                // parsed below.
                txtSpareJe.Text = serSpareJe.ToString();

                #endregion

                string mStr = "确定要为储值卡号[" + txtSendKey.Text.Trim() + "]增加金额[" + sMoney.ToString("#0.00") + "]吗？";
                // Times mode asks the operator to confirm the paid plus bonus times instead of the
                // money.
                if (rbt_Qty.Checked)
                {
                    mStr = "确定要为次卡[" + txtSendKey.Text.Trim() + "]增加次数[" + (CommFunc.ConvertDBNullToDecimal(txtQty.Text) + CommFunc.ConvertDBNullToDecimal(txtGiveQty.Text)).ToString() + "]吗？";
                }
                DialogResult mrt = MessageBox.Show(mStr, "请问：", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (!(mrt == DialogResult.OK))
                {
                    return;
                }

                decimal mBalance = new decimal(0);
                // A balance text that does not parse falls back to 0.
                if (!decimal.TryParse(txtSpareJe.Text, out mBalance))
                {
                    mBalance = 0;
                }
                //如果是一卡通，则余额要读卡
                bool iState = false;
                string strCardNo = txtCardNo.Text;
                decimal FDiscount = 0;
                decimal FIntegral = 0;
                decimal FCardBalance = 0;
                string mErrStr = "";
                // For an amount top-up of a card member, the card's own balance is the base; a
                // negative card balance stops the top-up.
                if (SysVar.iCardReaderID > 0 && cmb_FVIP_Type.SelectedIndex == 1 && rbt_Amount.Checked)
                {
                    iState = CardInteface.mwrf32.ReadMemberCard(ref strCardNo, ref FDiscount, ref FIntegral, ref FCardBalance, ref mErrStr);
                    if (!iState)
                    {
                        MessageBox.Show(mErrStr);
                        txtSendKey.Focus();
                        return;
                    }

                    mBalance = FCardBalance;
                    if (mBalance < 0)
                    {
                        MessageBox.Show("充值后，余额为负数，充值失败!", "提示");
                        return;
                    }
                }

                // The new balance is the credit plus the base, for example 120 + 50 = 170. It is
                // stored encrypted in the amount-mode deposit record.
                decimal FAmount = sMoney + mBalance;
                string FAmountStr = Security.Encrypt(FAmount.ToString());
                int iPaymentID = CommFunc.ConvertDBNullToInt32(cboType.SelectedValue);
                string strSqlPaytype = "SELECT mpayid, mpayindex, mpayzdm FROM PayTypeInfo WHERE mpayid =" + iPaymentID;
                DataTable dtPaytype = DataHelperLocal.GetDataTable(strSqlPaytype);
                if (dtPaytype.Rows.Count == 0)
                {
                    MessageBox.Show("没此付款方式明细,请检查!", "提示");
                    return;
                }
                DataRow rsPaytype = dtPaytype.Rows[0];

                //------银行------
                string sUnit_PayInfo = "";
                // Bank card payment applies only for payment index 2 with a configured port and
                // terminal type. The paid amount must be at least 1.00: 0.99 gives 99 < 100 and is
                // refused, while 1.00 passes.
                if (CommFunc.ConvertDBNullToInt32(rsPaytype["mpayindex"]) == 2 && SysVar.IPComPort > 0 && SysVar.POSTypeID > 0)
                {
                    if (SysFunction.ConvertToDecimal(txtActualAmount.Text) * 100 < 100)
                    {
                        MessageBox.Show("银行刷卡金额必须大于1元！");
                        txtActualAmount.Focus();
                        return;
                    }
                    if (SysVar.POSTypeID == 1) //JSJ机具
                    {
                        // Terminal type 1 uses frmSetBankCard and type 2 uses frmSetAllInPay; both
                        // run under the main window and return the payment text in sUnitPayInfo.
                        frmSetBankCard f_bk = new frmSetBankCard(txtActualAmount.Text);
                        f_bk.Owner = this.Owner as frmMainWin;
                        if (f_bk.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }
                        sUnit_PayInfo = f_bk.sUnitPayInfo.Trim();
                    }
                    else if (SysVar.POSTypeID == 2) //通联机具
                    {
                        frmSetAllInPay f_bk = new frmSetAllInPay(txtSendKey.Text, "", "02");
                        f_bk.Owner = this.Owner as frmMainWin;
                        if (f_bk.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }
                        sUnit_PayInfo = f_bk.sUnitPayInfo.Trim();//银行格式：02+卡号(19位，右靠齐用0补齐)+收款方名称(20位，左靠齐用空格补齐)=41个字节
                    }

                    // A returned payment text shorter than 10 characters is treated as a failed
                    // card payment.
                    if (sUnit_PayInfo.Trim().Length < 10)
                    {
                        MessageBox.Show("卡返回值有误！");
                        txtActualAmount.Focus();
                        return;
                    }
                }

                //------在线支付------
                if (CommFunc.ConvertDBNullToInt32(rsPaytype["mpayindex"]) == 9)
                {
                    // Payment indexes 9 and 8 both start online payment for the paid amount only,
                    // not the bonus, and pass the index as pay type. A zero amount skips payment;
                    // an empty reference stops the top-up.
                    decimal mValue = SysFunction.ConvertToDecimal(txtActualAmount.Text);
                    string mWosai_no = "";
                    //在线支付的要求是： 00为支付功能没开启要到后台输入密码 11,22,33,44,55，左靠齐右补0总共19位为加钱卡号
                    if (mValue != 0)
                    {
                        mWosai_no = SetMobilePay(mValue, strBillNo, 9);
                        if (mWosai_no == "")
                        {
                            MessageBox.Show("微信付款失败！", "提示：");
                            txtActualAmount.Focus();
                            return;
                        }
                    }
                }
                if (CommFunc.ConvertDBNullToInt32(rsPaytype["mpayindex"]) == 8)
                {
                    decimal mValue = SysFunction.ConvertToDecimal(txtActualAmount.Text);
                    string mWosai_no = "";
                    //在线支付的要求是： 00为支付功能没开启要到后台输入密码 11,22,33,44,55，左靠齐右补0总共19位为加钱卡号
                    if (mValue != 0)
                    {
                        mWosai_no = SetMobilePay(mValue, strBillNo, 8);
                        if (mWosai_no == "")
                        {
                            MessageBox.Show("移动支付失败！", "提示：");
                            txtActualAmount.Focus();
                            return;
                        }
                    }
                }

                // iLinkType is passed to SetPrinMemberDeposit: 1 for amount top-ups, 3 for times.
                int iLinkType = 1;
                // Same one-row record shape as the points deposit, but FIntegral is fixed at 0.
                // Amount, quantity, payment, goods and data type come from this top-up.
                string sSql = @"Select {0} as FUserID,{1} as FClassID,{2} as FStockID,{3} as FMemberID,{4} as FAmount,{5} as FRealAmount,'{6}' as FAmountStr,{7} as FQty,{8} as FRealQty,{9} as FBillAmount,{10} as FPaymentID,{11} as FGoodsID,{12} as FDataType,'{13}' as FBillNo,{14} as FLinkType,'{15}' as FIdentify,{16} as FPosClassID,0 as FIntegral";

                SysMemberService memSrv = new SysMemberService();
                // Amount mode sends data type 1 with no goods. FAmount is the total credit and
                // FRealAmount the paid part.
                if (rbt_Amount.Checked)
                {
                    sSql = string.Format(sSql, SysVar.iUserID, SysVar.iClassID, SysVar.iStockID, iVipID, sMoney, CommFunc.ConvertDBNullToDecimal(txtActualAmount.Text),
                        FAmountStr, 0, 0, 0, iPaymentID, 0, 1, strBillNo, SysVar.mVIP_LinkType, SysVar.sFIdentify, SysFunction.GetHeaQClassID(SysVar.iClassID));
                }
                else
                {
                    iLinkType = 3;
                    // Times mode sends data type 3 with the goods ID. FQty is paid plus bonus
                    // times and FRealQty the paid times; for example 10 paid and 2 bonus give 12
                    // and 10. The encrypted field holds the money credited, not a balance.
                    decimal FQty = CommFunc.ConvertDBNullToDecimal(txtQty.Text) + CommFunc.ConvertDBNullToDecimal(txtGiveQty.Text);
                    decimal FRealQty = CommFunc.ConvertDBNullToDecimal(txtQty.Text);
                    if (FQty == 0)
                    {
                        MessageBox.Show("会员充值次数不能为零!");
                        return;
                    }
                    if (txt_GoodsName.Text == "" || iGoodsID == 0)
                    {
                        MessageBox.Show("没有选择充值项目!");
                        return;
                    }
                    sSql = string.Format(sSql, SysVar.iUserID, SysVar.iClassID, SysVar.iStockID, iVipID, sMoney, CommFunc.ConvertDBNullToDecimal(txtActualAmount.Text),
                        Security.Encrypt(sMoney.ToString()), FQty, FRealQty, 0, iPaymentID, iGoodsID, 3, strBillNo, SysVar.mVIP_LinkType, SysVar.sFIdentify, SysFunction.GetHeaQClassID(SysVar.iClassID));
                }
                DataSet rsData = DataHelperLocal.GetDataSet(sSql);
                if (memSrv.SetMemberDeposit(rsData) == 0)
                {
                    MessageBox.Show("会员充值失败，可能是远程服务器无法连接!");
                    return;
                }
                //=======================================================================================================要把卡刷上
                if (SysVar.iCardReaderID > 0 && cmb_FVIP_Type.SelectedIndex == 1 && rbt_Amount.Checked)
                {
                    iState = false;

                    iState = CardInteface.mwrf32.WriteMemberCard(strCardNo, ref FIntegral, ref sMoney, ref mErrStr, 2);
                    if (!iState)
                    {
                        MessageBox.Show(mErrStr);
                        return;
                    }

                }
                //==================打印小票=============================
                SysPrint pnt = new SysPrint();
                // Prints using SysVar.iMemberAddAmountID, the same ID btnPrin_Click reprints from.
                pnt.SetPrinMemberDeposit(SysVar.iMemberAddAmountID.ToString(), iLinkType);
                pnt.OpenCashbox();
                // Reloads with save enabled, then clears the inputs for the next top-up.
                A_GetVipInfo(SysVar.mVIP_LocaType, 0,true);
                txtActualAmount.Text = "";
                txtGiveAmt.Text = "";
                txtQty.Text = "";
                txtGiveQty.Text = "";
                txtSendKey.Focus();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                cmd.HideOpaqueLayer();
            }
        }

        /// <summary>
        /// 充值事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSpareFsIn_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the points action directly.
            if (e.KeyValue == 13)
            {
                btnSpareFs_Click(null, null);
            }
        }

        /// <summary>
        /// 充值事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSetRealAmt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                btnSpareJe_Click(null, null);
            }
        }

        /// <summary>
        /// /充值事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSpareJeIn_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through digits, backspace (8) and a single dot (46), and blocks a second dot.
            // Every other character, including a minus sign, is swallowed.
            if (e.KeyChar < '0' || e.KeyChar > '9')
            {
                e.Handled = true;
            }
            if (e.KeyChar == 8 || Convert.ToInt32(e.KeyChar) == 46)
            {
                e.Handled = false;
            }
            if (Convert.ToInt32(e.KeyChar) == 46 && ((TextBox)sender).Text.IndexOf('.') > -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Applies the link-type rules. Types 3 and 4 allow only times top-ups, lock member editing
        /// and saving, and offer the mall-member button only when the given mall ID is 0. Type 3
        /// also locks points and password change. Other types just re-enable the info group and
        /// disable the mall-member button.
        /// </summary>
        private void A_SetStateForMall(Int64 sFMallMemberID)
        {
            gbxInfo.Enabled = true;
            btn_SetMallMember.Enabled = false;
            if (SysVar.mVIP_LinkType == 3 || SysVar.mVIP_LinkType == 4)
            {
                pnl_Amount.Enabled = false;
                rbt_Amount.Enabled = false;
                rbt_Qty.Checked = true;
                pnl_Times.Enabled = true;

                btnSave.Enabled = false;
                gbxInfo.Enabled = false;
                if(sFMallMemberID == 0)
                    btn_SetMallMember.Enabled = true;
            }
            if (SysVar.mVIP_LinkType == 3)
            {
                gbxSpareFs.Enabled = false;
                btnChangePsd.Enabled = false;
            }
        }

        /// <summary>
        /// 窗口加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmSelVipUser_Load(object sender, EventArgs e)
        {
            // Called with 1, so the mall-member button stays disabled until a loaded member brings
            // a mall ID of 0.
            A_SetStateForMall(1);

            // Default dates for a new member: active from now and ending on a far-future date.
            dtEndDate.Value = CommFunc.ConvertDBNullToDateTime("2099-09-09");
            dt_BeginDate.Value = DateTime.Now;
            // The payment list leaves out payment indexes 1, 4 and 7; cboType.SelectedValue
            // becomes the payment ID of a top-up.
            string strSql = "SELECT mpayid, mpayname FROM PayTypeInfo WHERE (mpayindex <> 4) AND (mpayindex <> 1) AND (mpayindex <> 7) ORDER BY mpayid";
            DataTable tb = DataHelperLocal.GetDataTable(strSql);
            cboType.DataSource = tb;
            cboType.DisplayMember = "mpayname";
            cboType.ValueMember = "mpayid";

            //============注册读卡器
            if (SysVar.iCardReaderID > 0)
            {
                // The reader is opened only while icdev is not above 0, and any text returned by
                // the load call is shown.
                if (CardInteface.mwrf32.icdev <= 0)
                {
                    String re_str = CardInteface.mwrf32.LoadReadCarder();
                    if (re_str != "") MessageBox.Show(re_str);
                }
            }
            //========
            if (sLoca_MemberID > 0)
                A_GetVipInfo(0, sLoca_MemberID, true);

            // A_SetEditEnabled runs last, so the edit right can override the button states set by
            // the lookup.
            SysClass.SetFormColorType(this);
            A_SetEditEnabled();
        }

        /// <summary>
        /// 设置会员资料可编辑性
        /// </summary>
        private void A_SetEditEnabled()
        {
            // Needs an owner of type frmMainWin. Without the mField_05 right, the save and
            // mall-member buttons are disabled; with it they keep the state the lookup set.
            if (!(this.Owner as frmMainWin).A_GetRsPos("mField_05", false, 0, false, true))
            {
                btnSave.Enabled = false;
                btn_SetMallMember.Enabled = false;
            }
        }

        private void btnPrin_Click(object sender, EventArgs e)
        {
            // Reprints the receipt for SysVar.iMemberAddAmountID, choosing times or amount from
            // the current mode; nothing prints while that ID is 0 or less.
            int iLinkType = 1;
            if (rbt_Qty.Checked)
            {
                iLinkType = 3;
            }
            if (SysVar.iMemberAddAmountID > 0)
            {
                SysPrint pnt = new SysPrint();
                pnt.SetPrinMemberDeposit(SysVar.iMemberAddAmountID.ToString(), iLinkType);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {

            // The member, the card number and these three fixed prices are passed to
            // SetMemberInt_Amt.
            decimal SSPrice = 15;
            decimal YPrice = 150;
            decimal HPrice = 500;

            SysFunction sys = new SysFunction();
            int ss = sys.SetMemberInt_Amt(iVipID, txtCardNo.Text, SSPrice, YPrice, HPrice, ""); 
        }

        private void btnSetCancel_Click(object sender, EventArgs e)
        {
            // Closes with OK and iVipID 0, so the code that showed the form gets a result with no
            // member.
            iVipID = 0;
            this.DialogResult = DialogResult.OK;
        }

        private void btnChangePsd_Click(object sender, EventArgs e)
        {
            // The password dialog opens only for a loaded member whose state check passes.
            if (!A_CheckMemberState())
            {
                return;
            }
            if (txtCardNo.Text.Trim() == "" || iVipID == 0)
            {
                MessageBox.Show("请录入会员！");
            }
            else
            {
                frmSelVipUserPass f_pass = new frmSelVipUserPass(iVipID);
                f_pass.ShowDialog();
            }

        }

        private void btnConvert_Click(object sender, EventArgs e)
        {

        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // With no member loaded, this registers a new one and returns. With a member it checks
            // the dates, the mField_05 right and a confirmation before saving.
            if (txtUserName.Text.Trim() == "")
            {
                MessageBox.Show("请输入会员姓名！");
                txtUserName.Focus();
                return;
            }
            if (iVipID == 0)
            {
                if (txtUserName.Text.Trim() != "")
                {
                    A_SaveMemberInfo(iVipID);
                }
                else
                {
                    MessageBox.Show("请输入会员卡号！");
                    txtSendKey.Focus();
                    return;
                }
                return;
            }
            if (dt_BeginDate.Value > dtEndDate.Value)
            {
                MessageBox.Show("启动日期不能大于失效日期！");
                return;
            }
            if (!(this.Owner as frmMainWin).A_GetRsPos("mField_05", true, 0, true, true))
                return;

            string mStr = "确定要为卡号[" + txtSendKey.Text.Trim() + "]进行修改吗？";
            DialogResult mrt = MessageBox.Show(mStr, "请问：", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (!(mrt == DialogResult.OK))
            {
                return;
            }

            // A_SaveMemberInfo returns true only for a successful edit of an existing member, so
            // the reload then disables btnSave. After a failure it stays enabled for another try.
            bool isOnlySave = !A_SaveMemberInfo(iVipID);
            A_GetVipInfo(SysVar.mVIP_LocaType, iVipID, isOnlySave);
        }

        /// <summary>
        /// 保存会员信息
        /// </summary>
        /// <param name="mMemberID">大于零表示编辑状态，如果小于等于零表示新增会员</param>
        private bool A_SaveMemberInfo(int mMemberID)
        {
            // A new member needs the mUserKey_Bz right and an edit the mField_05 right; the choice
            // is made by iVipID, not by the parameter.
            if (iVipID == 0)
            {
                if (!(this.Owner as frmMainWin).A_GetRsPos("mUserKey_Bz", true, 0, true, true))
                    return false;
            }
            else
            {
                if (!(this.Owner as frmMainWin).A_GetRsPos("mField_05", false, 0, false, true))
                    return false;
            }

            // 会员手机号补卡号，此处请注意：手机号是 会员数据的重要字段，因为会员服务中查会员是以此号为关键字
            string sCardNo = txtSendKey.Text.Trim();
            // The card number comes from the key box, else from the phone, and a loaded card
            // number overrides both; the phone falls back to the card number. Example: empty key,
            // no card number and phone P give card number P and phone P.
            if (sCardNo == "") sCardNo = txtTelephone.Text.Trim();
            if (txtCardNo.Text != "") sCardNo = txtCardNo.Text;
            // 手机号
            string sTelephone = txtTelephone.Text.Trim();
            if (sTelephone == "") sTelephone = sCardNo;
            int iEmpID = CommFunc.ConvertDBNullToInt32(txtEmployee.Tag);
            // With both empty the record has no key to be found by.
            if (sCardNo.Trim() == "" && sTelephone == "")
            {
                MessageBox.Show("请输入会员卡号或电话号码！");
                txtTelephone.Focus();
                return false;
            }
            if (txtUserName.Text.Trim() == "")
            {
                MessageBox.Show("请输入会员姓名！");
                txtTelephone.Focus();
                return false;
            }

            int memID = 0;
            try
            {
                // memID holds the stock ID for link types 1 and 2 and 0 otherwise, and is sent as
                // FStockID.
                if (SysVar.mVIP_LinkType == 1 || SysVar.mVIP_LinkType == 2)
                    memID = SysVar.iStockID;
                // Text fields are sent in quotes with single quotes doubled, and dates as
                // yyyy-MM-dd strings. FMemberID carries the parameter and FLinkType the current
                // link type.
                string strSql = "Select {0} as FUserID,{1} as FStockID,'{2}' as FCardNumber,'{3}' as FUserName,'{4}' as FTelphone,'' as FPassword,'{5}' as FBeginDate,'{6}' as FEndDate,'{7}' as FBirthday,'{8}' as FEmail,'{9}' as FAddress,'{10}' as FRemark,{11} as FEmpID,'{12}' as FIdentify,'{13}' as FSourceName,{14} as FMemberID,{15} as FLinkType";
                strSql = string.Format(strSql, SysVar.iUserID, memID, sCardNo.Replace("'", "''"), txtUserName.Text.Trim().Replace("'", "''"), sTelephone.Replace("'", "''"), CommFunc.ConvertDBNullToDateTime(dt_BeginDate.Text).ToString("yyyy-MM-dd"),
                    CommFunc.ConvertDBNullToDateTime(dtEndDate.Text).ToString("yyyy-MM-dd"), CommFunc.ConvertDBNullToDateTime(dtBirthDay.Text).ToString("yyyy-MM-dd"), txtEmail.Text.Trim().Replace("'", "''"), txtAdress.Text.Trim().Replace("'", "''"), rtbRemark.Text.Trim().Replace("'", "''"), iEmpID, SysVar.sFIdentify, cmb_FSourceName.Text.Replace("'", "''"), mMemberID, SysVar.mVIP_LinkType);
                DataSet rsData = DataHelperLocal.GetDataSet(strSql);
                // A null result, an empty table, or a first row without a VIP_InterID above 0
                // counts as failure; in the last case FRemark holds the message shown.
                DataSet rsRet = RmoWebService.SetMemberRegiste(rsData);
                if (rsRet == null)
                {
                    MessageBox.Show("操作失败，无法获取远程返回值!");
                    return false;
                }

                DataTable rsTable = rsRet.Tables[0];
                if (rsTable.Rows.Count == 0)
                {
                    MessageBox.Show("操作失败，无法获取远程返回值!");
                    return false;
                }
                DataRow row = rsTable.Rows[0];
                if (!(CommFunc.ConvertDBNullToInt32(row["VIP_InterID"]) > 0))
                {
                    string Msg = CommFunc.ConvertDBNullToString(row["FRemark"]);
                    MessageBox.Show(Msg);
                    return false;
                }
                // A member registered without a key gets the card number the service returned, so
                // the reload below can find it.
                if (txtSendKey.Text.Trim() == "")
                    txtSendKey.Text = CommFunc.ConvertDBNullToString(row["CardNo"]);

                #region 下载数据

                SysMemberService MemberSrv = new SysMemberService();
                // Runs before the reload below, with sCardNo as the key.
                MemberSrv.A_DownVipInfo(sCardNo, 0, true);

                #endregion

                // iVipID still holds its value from before the reload here. An edit reloads with
                // save disabled and returns true; a registration reloads with save enabled and
                // returns false.
                bool iOnlySave = true;
                if (iVipID > 0)
                    iOnlySave = false;
                // Location type 0 and ID 0 make the reload search by the key box text.
                A_GetVipInfo(0, 0, iOnlySave);
                return !iOnlySave;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        private void SetAddType(int iType)
        {
            // Clears all four boxes, then sets the mode: 0 enables the amount panel, any other
            // value the times panel, and the first box of that panel gets focus. Code that writes
            // plan values must call this first.
            txtQty.Text = "";
            txtGiveQty.Text = "";
            txtActualAmount.Text = "";
            txtGiveAmt.Text = "";
            if (iType == 0)
            {
                rbt_Amount.Checked = true;
                pnl_Amount.Enabled = true;
                pnl_Times.Enabled = false;
                txtActualAmount.Focus();
            }
            else
            {
                rbt_Qty.Checked = true;
                pnl_Amount.Enabled = false;
                pnl_Times.Enabled = true;
                txtQty.Focus();
            }
        }

        private void rbt_Qty_Click(object sender, EventArgs e)
        {
            SetAddType(1);
        }

        private void rbt_Amount_Click(object sender, EventArgs e)
        {
            SetAddType(0);
        }

        private void txtQty_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                txtGiveQty.Focus();
            }
        }

        private void txtGiveQty_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                btnSpareJe_Click(null, null);
            }
        }

        private void btn_GetGoods_Click(object sender, EventArgs e)
        {
            if (!A_CheckMemberState())
            {
                return;
            }
            // Checked here so that the F3 hotkey, which calls this handler directly, respects the
            // lock set by a time plan.
            if (!btn_GetGoods.Enabled)
                return;
            if (SysVar.iClassID == 0)
            {
                MessageBox.Show("系统未当班，不能充值！");
                return;
            }
            if (iVipID == 0)
            {
                MessageBox.Show("请输入会员卡号！");
                txtSendKey.Focus();
                return;
            }
            SetAddType(1);
            // The previous item is cleared before the picker opens. If the operator cancels, no
            // item remains, and a times top-up is refused until one is chosen.
            iGoodsID = 0;
            txt_GoodsPrice.Text = "";
            txt_GoodsName.Text = "";
            frmVIPProductSelect frm = new frmVIPProductSelect();
            frm.sMemberID = iVipID;
            frm.txtKey.Text = "";
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The picker returns the goods ID as text in txtResult.
                iGoodsID = CommFunc.ConvertDBNullToInt32(frm.txtResult.Text);
                GetGoodsInfo(iGoodsID);
            }
            frm.Dispose();
        }

        /// <summary>
        /// Looks up one in-use product with Fcompagesflag 3 and shows its name and price. The price
        /// is replaced by the newest active price adjustment for the current stock. With no
        /// matching product, both fields keep their values.
        /// </summary>
        private void GetGoodsInfo(int mGoodsID)
        {
            try
            {
                // 取得最近指定仓库的促销价
                string strSql = string.Format(@"SELECT FItemID, FNumber, prtm, prmc, ggxh, lsj INTO #DATA FROM ProductK 
                    WHERE (Fcompagesflag = 3) and (isuse > 0) and FItemID = {0}", mGoodsID);
                // For each item and stock, the newest adjustment is the one with the highest
                // MEntryID among rows in state 1, of mode 0 or null, whose date range covers now.
                // Its VSPMx_ndj overwrites lsj in the temporary table.
                strSql += " Update #Data set lsj = b.VSPMx_ndj" + @"
                FROM #Data INNER JOIN
                (SELECT MFitemID, VSPMx_ndj, VSP_stid
                FROM dbo.SalesPriceAdjust INNER JOIN
		        (SELECT MAX(MEntryID) AS MEntryID FROM dbo.SalesPriceAdjust AS a
		        WHERE (VSPAdjustMode is null or VSPAdjustMode = 0) and (VSPstate = 1) AND (VSP_StarDt <= GETDATE()) AND (VSP_EndDt >= GETDATE()) 
		        AND (VSP_stid = " + SysVar.iStockID.ToString() + ") group by MFitemID, VSP_stid) AS b ON " + @"
		        dbo.SalesPriceAdjust.MEntryID = b.MEntryID
                WHERE (VSPstate = 1) and (VSP_StarDt <= GETDATE()) AND (VSP_EndDt >= GETDATE()) AND (VSP_stid = " + SysVar.iStockID.ToString() + ")) AS b ON #Data.FItemID = b.MFitemID";
                // Reads the temporary table and drops it in the same batch.
                strSql += " select * from #Data order by Fnumber drop table #Data ";

                DataTable rsData = DataHelperLocal.GetDataTable(strSql);
                if (rsData.Rows.Count > 0)
                {
                    txt_GoodsName.Text = CommFunc.ConvertDBNullToString(rsData.Rows[0]["prmc"]);
                    txt_GoodsPrice.Text = CommFunc.ConvertDBNullToDecimal(rsData.Rows[0]["lsj"]).ToString("#0.00");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void txtQty_TextChanged(object sender, EventArgs e)
        {
            // Times mode only: the amount is price times quantity, for example 30.00 * 5 = 150.00.
            // A blank box leaves the amount alone.
            if (rbt_Qty.Checked && txtQty.Text.Trim() != "")
            {
                decimal iQty = CommFunc.ConvertDBNullToDecimal(txtQty.Text);
                decimal mPrice = CommFunc.ConvertDBNullToDecimal(txt_GoodsPrice.Text);
                txtActualAmount.Text = (mPrice * iQty).ToString("#0.00");
            }
        }

        private void txtGiveQty_TextChanged(object sender, EventArgs e)
        {
            // Same rule for bonus times, for example 30.00 * 2 = 60.00 as the bonus amount.
            if (rbt_Qty.Checked && txtGiveQty.Text.Trim() != "")
            {
                decimal iQty = CommFunc.ConvertDBNullToDecimal(txtGiveQty.Text);
                decimal mPrice = CommFunc.ConvertDBNullToDecimal(txt_GoodsPrice.Text);
                txtGiveAmt.Text = (mPrice * iQty).ToString("#0.00");
            }
        }

        private void btn_GetProductTotal_Click(object sender, EventArgs e)
        {
            // A loaded member must pass the state check. With none, a lookup is tried first, and
            // the issue and stop flags are checked again below.
            if (iVipID != 0 && !A_CheckMemberState())
            {
                return;
            }
            if (iVipID == 0)
                A_GetVipInfo(SysVar.mVIP_LocaType, 0, true);
            if (iVipID == 0)
            {
                txtSendKey.Focus();
            }
            else if (!bPutOutBz)
            {
                MessageBox.Show("该卡未发卡，不能使用。");
            }
            else if (iCardState > 0)
            {
                MessageBox.Show("该卡已停用。");
            }
            else
            {
                frmVIPProductTotal frm = new frmVIPProductTotal();
                frm.sMemberID = iVipID;
                frm.txtKey.Text = "";
                // When the product dialog ends with OK, this form closes with Cancel.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                }
                frm.Dispose();
            }
        }
        private void A_GetEmployee(string sEmpID)
        {
            // Only active employees are found. The name is shown and the ID kept in Tag, which
            // member saving sends as FEmpID and the unsaved-change check in the top-up compares.
            string sqlstr = "select * from Employee where emisuse = 1 and EmID = " + sEmpID;
            DataTable dt = DataHelperLocal.GetDataTable(sqlstr);
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                txtEmployee.Text = CommFunc.ConvertDBNullToString(row["emmc"]);
                txtEmployee.Tag = CommFunc.ConvertDBNullToInt32(row["EmID"]).ToString();
            }
            else
            {
                MessageBox.Show(this, "没此营业员,请检查!", "提示");
            }
        }

        private void btn_GetEmp_Click(object sender, EventArgs e)
        {
            frmSelEmployee f = new frmSelEmployee();
            if (f.ShowDialog() == DialogResult.OK)
            {
                A_GetEmployee(f.FItemID.ToString());
            }
            f.Dispose();
        }

        private void txtUserName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                txtTelephone.Focus();
        }

        /// <summary>
        /// 根据充值金额，取得对应的赠送金额
        /// </summary>
        private void txtActualAmount_Leave(object sender, EventArgs e)
        {
            // The bonus box is locked first and stays locked when the lookup returns null or finds
            // no tier.
            txtGiveAmt.ReadOnly = true;
            txtGiveAmt.BackColor = System.Drawing.Color.LightGray;

            // Tier lookup: data type 4 rows whose range holds the amount, lower bound inclusive
            // and upper bound exclusive, largest bonus first. Example: an amount of 500 with a
            // tier from 300 to 1000 giving 50 fills 50.00. A matching tier with bonus 0 unlocks
            // the box for manual entry.
            string strSql = "SELECT FCouponID ,FCouponAmount ,FCouponLowAmount,FBillTLAmount FROM VIP_CouponInfo where FDataType = 4 and FCouponLowAmount <= {0} and FBillTLAmount > {0} Order by FCouponAmount desc";
            strSql = string.Format(strSql, CommFunc.ConvertDBNullToDecimal(txtActualAmount.Text));
            DataTable rsData = RmoWebService.GetPosDataTableBySql(strSql);
            if (rsData == null)
                return;
            if (rsData.Rows.Count == 0)
                return;
            DataRow rsTmp = rsData.Rows[0];
            if (CommFunc.ConvertDBNullToDecimal(rsTmp["FCouponAmount"]) == 0)
            {
                txtGiveAmt.ReadOnly = false;
                txtGiveAmt.BackColor = System.Drawing.Color.White;
            }
            else
            {
                txtGiveAmt.Text = CommFunc.ConvertDBNullToDecimal(rsTmp["FCouponAmount"]).ToString("#0.00");
            }
        }

        private void btn_SetMallMember_Click(object sender, EventArgs e)
        {
            // Linking requires a phone number matching the pattern, a passing member state and the
            // mField_05 right.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^[1]+[3-9]+\\d{9}");
            if (!regex.IsMatch(txtTelephone.Text))
            {
                MessageBox.Show("手机号格式不正确，请输入正确的手机号！");
                return;
            }
            if (!A_CheckMemberState())
            {
                return;
            }
            if (!(this.Owner as frmMainWin).A_GetRsPos("mField_05", true, 0, true, true))
                return;

            Int64 sFMallMemberID = 0;
            SysMemberService sysSrv = new SysMemberService();
            // dt_member is replaced by the service result. The panels follow the mall rules only
            // when a mall ID above 0 comes back.
            dt_member = sysSrv.A_SetMemberOnline(iVipID, ref sFMallMemberID);
            if (dt_member == null || dt_member.Rows.Count <= 0)
            {
                MessageBox.Show("该会员不存在！");
                return;
            }
            if (sFMallMemberID > 0)
                A_SetStateForMall(sFMallMemberID);
        }

        private void cmb_FSourceName_DropDown(object sender, EventArgs e)
        {
            // Loaded on the first drop-down only. If the remote query returns null, the DataSource
            // stays null and the next drop-down tries again.
            DataTable dt = cmb_FSourceName.DataSource as DataTable;
            if (dt == null)
            {
                string strSql = "SELECT FName FROM VIP_SourceInfo Group by FName";
                DataTable rs = RmoWebService.GetPosDataTableBySql(strSql);
                cmb_FSourceName.DataSource = rs;
                cmb_FSourceName.ValueMember = "FName";
                cmb_FSourceName.DisplayMember = "FName";
            }
        }
        #endregion
    }
}
