using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using TPaySDK;

namespace POS.MobilePay
{
    public partial class frmMobilePay : Form
    {
        /// <summary>
        /// Set true by the pay methods just before the SDK call and reset in every finally block,
        /// in both pay and query methods; while it is true a second pay request returns at once,
        /// and btnQueryAgin_Click skips its "no payment yet" check.
        /// </summary>
        private bool isSendPay = false;

        /// <summary>
        /// Filled in frmMicroPay_Load with pnl_Data and pnlTool; otherSetStateControls enables or
        /// disables exactly these, so any call made before Load runs does nothing.
        /// </summary>
        private List<Control> stateControls = new List<Control>();

        /// <summary>
        /// Set by SetPaySDK and getQueryAgin10 to the SDK's result, by getQueryAgin20 from the cast
        /// query result, and by A_SetPay_XJL2 to a new PayResult whose only set member is Wosai_No;
        /// the other methods leave it unchanged.
        /// </summary>
        public PayResult Result { get; private set; }
        /// <summary>
        /// Provider transaction number for mbPay_type 5 and 9; cleared at the start of
        /// SetPaySDK_XJL and A_SetPay_XJL2 and filled only by a successful pay or query.
        /// </summary>
        public string TransactionID = "";
        /// <summary>
        /// POS bill number from the constructor; every pay attempt derives the order number in
        /// txtBillCode from it, so repeated attempts on one form start from the same value.
        /// </summary>
        private string sPosBillNo = "";

        /// <summary>
        /// Bill lines from the constructor; only A_SetPay_XJL2 reads them, taking the mFNumber,
        /// mFName, mFActualPrice and mFQty columns of each row.
        /// </summary>
        public DataTable dt_good = null;

        /// <summary>
        /// Set only by A_SetPay_XJL2 from the provider's discountAmount on success; it stays 0 for
        /// every other mbPay_type.
        /// </summary>
        public decimal DiscountAmount = 0;
        
        /// <summary>
        /// Sent as PayParam.type by SetPaySDK; the Start* switches choose it from iPayType and
        /// SetAutoPayType may override it from the scanned code. An iPayType that matches no case
        /// leaves it at Auto.
        /// </summary>
        PayType paytype = PayType.Auto; // 默认

        /// <summary>
        /// sRealAmt must parse as a decimal, because SetPaySDK converts lblRealAmt.Text with
        /// Convert.ToDecimal; the other two pay methods send the text unchanged.
        /// </summary>
        public frmMobilePay(string sDesc, string sRealAmt, string sBillNo, int iPayType, string sPayCode, DataTable dtSlaver)
        {
            InitializeComponent();
            this.sPosBillNo = sBillNo;
            this.lblRealAmt.Text = sRealAmt;
            // Every '&' is removed from the description before it is shown and later sent as
            // PayParam.Mark.
            this.txtDesc.Text = sDesc.Replace("&","");
            this.txtPayCode.Text = sPayCode;
            dt_good = dtSlaver;

            // Global pay index taken from the caller's choice; SetAutoPayType may replace it once
            // a code is scanned, so code that reads SysVar.mPOS_PayIndex after payment sees the
            // scanned type.
            SysVar.mPOS_PayIndex =  iPayType;

            // Starts the SDK client that button1_Click and btnQueryAgin_Click will use for the
            // same mbPay_type; any value other than 1 to 7 or 9 starts nothing, and button1_Click
            // later writes "支付参数错误." to txt_Msg.
            switch (SysVar.mbPay_type)
            {
                case 1:         // 2013-10-14 以前
                case 2:         //联迪继续支付支付返佣
                case 3:   //随行付返佣                   
                    this.StartWosai_10(iPayType);
                    break;
                case 4: //公司-- 新微生活微信、支付宝零售接口 KeyCode 
                    this.StartWosai_20(iPayType);
                    break;
                case 5: //新希捷微信、支付宝接口
                    this.StartCash_XJL(iPayType);
                    break;
                case 6: // 开店宝微信、支付宝接口
                case 7: 
                    this.StartWosai_WebAPI(iPayType);
                    break;
                case 9://连连微信、支付宝接口

                    if (iPayType == (int)FunctionHelper.BillPayType.Alipay)
                        lbType.Text = "支付宝";
                    if (iPayType == (int)FunctionHelper.BillPayType.Weixin)
                        lbType.Text = "微信";

                    A_StartCash_XJL2(iPayType);
                    break;
            }
        }


        #region 连连测试
        /// <summary>
        /// Creates and logs in the shared XPay2 client once. It sets SysVar.XPay2 back to null when
        /// loginRet.Success is false, so the next form tries again; a Start that throws leaves the
        /// new instance assigned.
        /// </summary>
        private void A_StartCash_XJL2(int iPayType)
        {
            lbType.Text = "微信/支付宝";
            if (SysVar.XPay2 == null)
            {
                try
                {
                    SysVar.XPay2 = new XPaySDK2(SysVar.mFPay_XJL_Code, SysVar.mFPay_XJL_Key);
                    SysVar.XPay2.Start();

                    if (SysVar.XPay2.loginRet.Success == false)
                    {
                        // txt_Msg collects ';'-separated messages over the form's lifetime, and
                        // this login error is appended to them.
                        txt_Msg.Text = txt_Msg.Text + ";登陆失败，错误码：" + SysVar.XPay2.loginRet.err_msg;
                        SysVar.XPay2 = null;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        #endregion


      #region 开店宝

        //开店宝，支付宝、微信
        private void StartWosai_WebAPI(int iPayType)
        {
            // Maps the caller's pay index to the SDK type and label; in this variant Weixin uses
            // WeixinNative.
            switch (iPayType)
            {
               case (int)FunctionHelper.BillPayType.Weixin:    //微信返佣
                    paytype = PayType.WeixinNative;
                    lbType.Text = "微信支付";
                    break;
                case (int)FunctionHelper.BillPayType.Alipay:   //支付宝返佣
                    paytype = PayType.Alipay;
                    lbType.Text = "支付宝";
                    break;
                case (int)FunctionHelper.BillPayType.BaiduWallet:   // 百度
                    paytype = PayType.BaiduWallet;
                    lbType.Text = "百度钱包";
                    break;
                case (int)FunctionHelper.BillPayType.JDWallet:   // 京東
                    paytype = PayType.JDWallet;
                    lbType.Text = "京东钱包";
                    break;
            }

            // pay_web is shared through SysVar by every form with mbPay_type 6 or 7 and is built
            // only once; StartupPath is set to the application folder with a trailing backslash
            // before Start. If Start throws, the instance already assigned stays in
            // SysVar.pay_web, so later forms skip creating it.
            if (SysVar.pay_web == null)
            {
                try
                {
                    SysVar.pay_web = new WoSai_WebPay(SysVar.mbPay_endor_sn, SysVar.mbPay_vendor_key, SysVar.mbPay_activate_code, SysVar.mbPay_WebAPI_Http);
                    SysVar.pay_web.StartupPath = AppDomain.CurrentDomain.BaseDirectory + "\\";
                    SysVar.pay_web.Start();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

      #endregion


        #region 简装版
        //简装版，支付宝、微信
        private void StartWosai_10(int iPayType)
        {
            // In this variant Weixin maps to PayType.Auto rather than to WeixinNative.
            switch (iPayType)
            {
                case (int)FunctionHelper.BillPayType.Weixin:    //微信返佣
                    paytype = PayType.Auto;
                    lbType.Text = "微信支付";
                    break;
                case (int)FunctionHelper.BillPayType.Alipay:   //支付宝返佣
                    paytype = PayType.Alipay;
                    lbType.Text = "支付宝";
                    break;
                case 11:   //银联钱包返佣
                    paytype = PayType.WeixinNative;
                    lbType.Text = "银联钱包";
                    break;
                case (int)FunctionHelper.BillPayType.BaiduWallet:   // 百度
                    paytype = PayType.BaiduWallet;
                    lbType.Text = "百度钱包";
                    break;
                case (int)FunctionHelper.BillPayType.JDWallet:   // 京東
                    paytype = PayType.JDWallet;
                    lbType.Text = "京东钱包";
                    break;
            }

            // Created once, with isUI set to false before Start, and shared by every form with
            // mbPay_type 1 to 3; getQueryAgin10 also queries through it.
            if (SysVar.pay == null)
            {
                try
                {
                    SysVar.pay = new TPay(SysVar.mbPay_storeid, SysVar.mbPay_appid, SysVar.mbPay_appkey);
                    SysVar.pay.isUI = false;
                    SysVar.pay.Start();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        #endregion

        #region 标准收银
        //标准收银 支付宝、微信
        private void StartWosai_20(int iPayType)
        {
            switch (iPayType)
            {
                case (int)FunctionHelper.BillPayType.Weixin:    //微信返佣
                    paytype = PayType.WeixinNative;
                    lbType.Text = "微信支付";
                    break;
                case (int)FunctionHelper.BillPayType.Alipay:   //支付宝返佣
                    paytype = PayType.Alipay;
                    lbType.Text = "支付宝";
                    break;
                case (int)FunctionHelper.BillPayType.BaiduWallet:   // 百度
                    paytype = PayType.BaiduWallet;
                    lbType.Text = "百度钱包";
                    break;
                case (int)FunctionHelper.BillPayType.JDWallet:   // 京東
                    paytype = PayType.JDWallet;
                    lbType.Text = "京东钱包";
                    break;
            }

            // pay2 is shared by every form with mbPay_type 4 and also serves getQueryAgin20.
            if (SysVar.pay2 == null)
            {
                try
                {
                    SysVar.pay2 = new TPay2(SysVar.mbPay_endor_sn, SysVar.mbPay_vendor_key, SysVar.mbPay_activate_code);
                    SysVar.pay2.Start();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        #endregion


        #region 家付
        //新希捷家付
        private void StartCash_XJL(int iPayType)
        {
            // The label starts as the combined text and is narrowed only for the Alipay or Weixin
            // index; no PayType is chosen here, because SetPaySDK_XJL sends none.
            lbType.Text = "微信/支付宝";
            if (iPayType == (int)FunctionHelper.BillPayType.Alipay)
                lbType.Text = "支付宝";
            if (iPayType == (int)FunctionHelper.BillPayType.Weixin)
                lbType.Text = "微信";

            // XPay is created once and used by SetPaySDK_XJL, getQueryAginXJL and the polling
            // methods.
            if (SysVar.XPay == null)
            {
                try
                {
                    SysVar.XPay = new XPaySDK(SysVar.mFPay_XJL_Code, SysVar.mFPay_XJL_Key);
                    SysVar.XPay.Start();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        #endregion

        /// <summary>
        /// The pay code is cleared first because frmMicroPay_FormClosing cancels any close while
        /// txtPayCode holds text.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.txtPayCode.Text = "";
            this.Close();
        }

        /// <summary>
        /// Registers the panels that otherSetStateControls toggles, clears the status line and
        /// applies the shared colour scheme.
        /// </summary>
        private void frmMicroPay_Load(object sender, EventArgs e)
        {
            this.stateControls.Add(this.pnl_Data);
            this.stateControls.Add(this.pnlTool);

            lbl_msg1.Text = "";

            SysClass.SetFormColorType(this);
        }

        /// <summary>
        /// When the caller passed a pay code whose trimmed length is 18, payment starts without
        /// user input; a 19-character code passed in does not start on its own.
        /// </summary>
        private void frmMicroPay_Shown(object sender, EventArgs e)
        {
            this.txtPayCode.Focus();

            //如果是，右键调用时，自动开始支付
            if (this.txtPayCode.Text.Trim().Length == 18)
                this.button1_Click(null, null);
        }

        /// <summary>
        /// Returns false and shows error_info in a message box when the box is empty or whitespace
        /// only, e.g. "   "; otherwise it returns true.
        /// </summary>
        private bool checkData(TextBox textbox, String error_info)
        {
            if (string.IsNullOrEmpty(textbox.Text.Trim()))
            {
                MessageBox.Show(error_info);
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Control.Invoke runs each change on the control's UI thread, so this can be called from a
        /// worker thread; it needs the controls' window handles to exist.
        /// </summary>
        private void otherSetStateControls(bool _Enabled)
        {
            foreach (Control item in this.stateControls)
                item.Invoke(new MethodInvoker(() => { item.Enabled = _Enabled; }));
        }

        /// <summary>
        /// Derives the pay type from the scanned code's first character, and codes shorter than 15
        /// characters keep the constructor's choice. A leading '1' sets the Weixin index and a
        /// leading '2' the Alipay index, and each changes paytype only when mbPay_type is 4 or 6. A
        /// leading '6', or any 19-character code, then sets Bestpay and forces the index to Weixin
        /// unless it is already Alipay or Weixin; e.g. a 19-character code starting with '2' ends
        /// with the Alipay index and the Bestpay type.
        /// </summary>
        private void SetAutoPayType()
        {
            string sPayCode = this.txtPayCode.Text;
            if (sPayCode.Length < 15)
                return;

            string codeType = sPayCode.Substring(0, 1);
            if (codeType == "1")
            {
                SysVar.mPOS_PayIndex = (int)FunctionHelper.BillPayType.Weixin;
                if (SysVar.mbPay_type == 4 || SysVar.mbPay_type == 6)
                    paytype = PayType.WeixinNative;
            }

            if (codeType == "2")
            {
                SysVar.mPOS_PayIndex = (int)FunctionHelper.BillPayType.Alipay;
                if (SysVar.mbPay_type == 4 || SysVar.mbPay_type == 6)
                    paytype = PayType.Alipay;
            }

            if (codeType == "6" || sPayCode.Length == 19)
            {
                paytype = PayType.Bestpay;
                if (SysVar.mPOS_PayIndex != (int)FunctionHelper.BillPayType.Alipay && SysVar.mPOS_PayIndex != (int)FunctionHelper.BillPayType.Weixin)
                    SysVar.mPOS_PayIndex = (int)FunctionHelper.BillPayType.Weixin;
            }
        }
        /// <summary>
        /// 联迪【返佣】支付操作
        /// </summary>
        public void SetPaySDK()
        {
            // A click or Enter that arrives while a send is in progress does nothing.
            if (isSendPay)
                return;

            //2013-10-11 单号 加入计算机编号
            this.txtBillCode.Text = SysFunction.GetMobilePayClientSn(sPosBillNo);

            // The order number was just regenerated from sPosBillNo; this check fails only when
            // GetMobilePayClientSn returns blank text, and then the send is skipped with a
            // message.
            if (this.checkData(this.txtBillCode, "请输入订单号！") == false)
            {
                this.txtBillCode.Focus();
                return;
            }

            lbl_msg1.Text = "提示：正在处理,请稍候........";
            // The panels stay disabled for the call and are re-enabled in every outcome, at the
            // latest in finally.
            this.otherSetStateControls(false);

            SysClass.SetPayResultNull();//设置调取前为 null
            // The flag is set only after validation has passed, so an attempt that stops earlier
            // leaves it false.
            isSendPay = true;
           
            string logMsg = lbType.Text + ",单号[" + txtBillCode.Text.Trim() + "]，支付金额[" + lblRealAmt.Text + "]";
            // The id returned for the start entry is passed to every later log call of this
            // attempt, which links the result entries to it.
            int iLogid = SysFunction.WriteWxPayLog(logMsg, 0, 0, false);

            try
            {
                PayParam input = new PayParam();
                input.Mark = this.txtDesc.Text;
                input.OrderCode = this.txtBillCode.Text;
                input.Operator = "p1";
                input.type = paytype; // 默认

                input.Shopid = SysVar.mbPay_shopid;
                // The amount is sent in hundredths: "12.34" becomes 1234. Convert.ToInt32 rounds a
                // half to even, so "12.345" gives 1234.5 and then 1234; text that does not parse
                // throws into the outer catch.
                input.Amount = Convert.ToInt32(Convert.ToDecimal(this.lblRealAmt.Text) * 100);
                input.PayCode = this.txtPayCode.Text.Trim();
                
                
                // Created before the call so the checks below still have an object when the SDK
                // call throws.
                PayResult result = new PayResult();
                try
                {
                    // button1_Click routes only types 1 to 4, 6 and 7 here, and these match the
                    // clients the constructor started.
                    switch (SysVar.mbPay_type)
                    {
                        case 1:
                        case 2: // 继续支付【返佣】
                        case 3:
                            SysVar.pay.PayCreate(input, ref result);
                            break;
                        case 4: //公司-- 新微生活微信、支付宝零售接口 KeyCode 【返佣】
                            SysVar.pay2.PayCreate(input, ref result);
                            break;
                        case 6: // 开店宝
                        case 7:
                            SysVar.pay_web.PayCreate(input, ref result);
                            break;
                    }
                   
                  
                }
                catch
                {
                    // An SDK exception is swallowed here and turned into a failed result, so flow
                    // continues into the failure branch below and its status query.
                    this.otherSetStateControls(true);
                    result.isSuccess = false;
                    lbl_msg1.Text = "错误：" + result.Error_Text;
                    this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;
                }

                // Published before the outcome checks, so the caller sees the SDK result even on
                // failure.
                this.Result = result;

                if (result.isSuccess)
                {
                    // '\0' characters are stripped from provider strings before they are logged or
                    // stored.
                    string logMsg2 = "交易单号：" + CommFunc.ConvertDBNullToString(result.Pay_No).Replace("\0", "") + ";平台单号：" + result.Wosai_No.Replace("\0", "");
                    SysFunction.WriteWxPayLog(logMsg2, 1, iLogid, result.isSuccess);

                    this.txtPayCode.Text = "";
                    this.btnQueryAgin.Enabled = true;

                    // These shared fields hold the payment references the caller reads after
                    // DialogResult.OK: order number, platform number, label text and pay number.
                    SysVar.mPOS_Refno = this.txtBillCode.Text.Trim();
                    SysVar.mPOS_Trace = CommFunc.ConvertDBNullToString(result.Wosai_No).Replace("\0", "");
                    SysVar.mPOS_CardType = this.lbType.Text;
                    SysVar.mPOS_POSID = CommFunc.ConvertDBNullToString(result.Pay_No).Replace("\0", "");

                    // For types 6 and 7 the POS id is replaced by the result's Voucher instead of
                    // Pay_No.
                    switch (SysVar.mbPay_type)
                    {
                        case 6: // 开店宝
                        case 7:
                            SysVar.mPOS_POSID = CommFunc.ConvertDBNullToString(result.Voucher).Replace("\0", "");
                            break;
                    }

                    SysFunction.WriteWxPayLog(result.Result_Text, 1, iLogid, result.isSuccess);

                    
                    // Setting DialogResult closes the modal form; txtPayCode was cleared above
                    // because FormClosing would otherwise cancel the close.
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    this.otherSetStateControls(true);
                    lbl_msg1.Text = "返回失败：" + result.Error_Text.Replace("\0", "");
                    this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;
                    
                    // Clearing the code leaves the box empty for the next scan and lets the form
                    // close later.
                    this.txtPayCode.Text = "";
                    this.txtPayCode.Focus();
                    this.btnQueryAgin.Enabled = true;

                    SysFunction.WriteWxPayLog(lbl_msg1.Text.Replace("\0", ""), 1, iLogid, result.isSuccess);

                    SysFunction.WriteWxPayLog(result.Result_Text, 1, iLogid, result.isSuccess);


                    // Queries the same order number right away, and if the query reports it paid,
                    // the form still closes with OK. isSendPay is still true here, which lets
                    // btnQueryAgin_Click pass its first check; the query's finally resets it
                    // before this method's finally does.
                    this.btnQueryAgin_Click(null, null);
                }


            }
            catch (Exception ex)
            {
                this.otherSetStateControls(true);

                lbl_msg1.Text = "错误：" + ex.Message.Replace("\0", "");
                this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;
                
                this.txtPayCode.Text = "";
                this.txtPayCode.Focus();
                this.btnQueryAgin.Enabled = true;

                SysFunction.WriteWxPayLog(lbl_msg1.Text, 1, iLogid, false);

                this.btnQueryAgin_Click(null, null);
            }
            finally
            {
                // This also runs after the success path, so the controls are re-enabled even after
                // DialogResult.OK was set.
                this.otherSetStateControls(true);
                isSendPay = false;
            }
        }

        /// <summary>
        /// 新希捷【家付】支付操作
        /// </summary>
        public void SetPaySDK_XJL()
        {
            // TransactionID is reset so that a failed attempt leaves it empty.
            this.TransactionID = "";
            if (isSendPay)
                return;

            //2013-10-11 单号 加入计算机编号
            this.txtBillCode.Text = SysFunction.GetMobilePayClientSn(sPosBillNo);

            if (this.checkData(this.txtBillCode, "请输入订单号！") == false)
            {
                this.txtBillCode.Focus();
                return;
            }

            lbl_msg1.Text = "提示：正在处理,请稍候........";
            this.otherSetStateControls(false);

            SysClass.SetPayResultNull();//设置调取前为 null
            isSendPay = true;

            string logMsg = lbType.Text + ",单号[" + txtBillCode.Text.Trim() + "]，支付金额[" + lblRealAmt.Text + "]";
            int iLogid = SysFunction.WriteWxPayLog(logMsg, 0, 0, false);

            try
            {
                bool RetVal = false;
                TPaySDK.PayReq input = new PayReq();
                input.orderNo = this.txtBillCode.Text;
                // The amount goes as the label's text and is not converted to hundredths as in
                // SetPaySDK.
                input.realAmt = this.lblRealAmt.Text;
                input.payerAccount = this.txtPayCode.Text.Trim();



                TPaySDK.Result result = new TPaySDK.Result();

                try
                {
                    // RetVal is only passed to the log below; the outcome is read from
                    // result.Success.
                    RetVal = SysVar.XPay.PayCreate(input, ref result);
                }
                catch (Exception ex)
                {
                    this.otherSetStateControls(true);
                    lbl_msg1.Text = "错误：" + ex.Message;
                    this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;
                }


                // If PayCreate threw, result is still the fresh object created above, and its
                // Success decides the branch.
                if (result.Success)
                {
                    // The transaction id comes from the client's payResults rather than from
                    // result, and below it serves as both trace and POS id.
                    this.TransactionID = SysVar.XPay.payResults.orderInfo.order.orderNo.Trim().Replace("\0", "");

                    string logMsg2 = "交易单号：" + TransactionID;
                    SysFunction.WriteWxPayLog(logMsg2, 1, iLogid, RetVal);

                    this.txtPayCode.Text = "";
                    this.btnQueryAgin.Enabled = true;

                    //写入返回信息
                    SysVar.mPOS_Refno = this.txtBillCode.Text.Trim();
                    SysVar.mPOS_Trace = this.TransactionID;
                    SysVar.mPOS_CardType = this.lbType.Text;
                    SysVar.mPOS_POSID = this.TransactionID;

                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    // Error code "S0002" is handled on its own: the pay code is kept, the panels
                    // are re-enabled only by finally, and no status query follows.
                    if (result.err_code == "S0002")
                    {
                        lbl_msg1.Text = "返回失败：" + SysVar.XPay.payResults.err_msg.Replace("\0", "");
                        this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;
                        SysFunction.WriteWxPayLog(lbl_msg1.Text.Replace("\0", ""), 1, iLogid, result.Success);
                    }
                    else
                    {
                        // Other failures clear the code, enable the query button and query the
                        // order at once, as in SetPaySDK.
                        this.otherSetStateControls(true);

                        lbl_msg1.Text = "返回失败：" + SysVar.XPay.payResults.err_msg.Replace("\0", "");
                        this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;
                        this.txtPayCode.Text = "";
                        this.txtPayCode.Focus();
                        this.btnQueryAgin.Enabled = true;

                        SysFunction.WriteWxPayLog(lbl_msg1.Text.Replace("\0", ""), 1, iLogid, result.Success);


                        this.btnQueryAgin_Click(null, null);
                    }
                }


            }
            catch (Exception ex)
            {
                this.otherSetStateControls(true);

                lbl_msg1.Text = "错误：" + ex.Message.Replace("\0", "");
                this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;

                this.txtPayCode.Text = "";
                this.txtPayCode.Focus();
                this.btnQueryAgin.Enabled = true;

                SysFunction.WriteWxPayLog(lbl_msg1.Text, 1, iLogid, false);

                this.btnQueryAgin_Click(null, null);
            }
            finally
            {
                this.otherSetStateControls(true);
                isSendPay = false;
            }
        }

        /// <summary>
        /// The description and the scanned code must both be non-blank; SetAutoPayType then adjusts
        /// the type from the code before mbPay_type routes the send.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (!checkData(this.txtDesc, "请输入订单描述！"))
            {
                this.txtDesc.Focus();
                return;
            }

            if (!checkData(this.txtPayCode, "请扫描付款条码！"))
            {
                this.txtPayCode.Focus();
                return;
            }

            SetAutoPayType();

            switch (SysVar.mbPay_type)
            {
                case 1: // 以前
                case 2: //
                case 3:
                case 4: //新微生活
                case 6: //开店宝
                case 7:
                    this.SetPaySDK();//联迪支付
                    break;
                case 5://新希捷
                    this.SetPaySDK_XJL();
                    break;
                case 9://连连
                    this.A_SetPay_XJL2();
                    break;
                default:
                    this.txt_Msg.Text = "支付参数错误.";
                    break;
            }
        }

        /// <summary>
        /// Any close, including the one that setting DialogResult causes, is cancelled while
        /// txtPayCode holds text; every path meant to close clears it first.
        /// </summary>
        private void frmMicroPay_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.txtPayCode.Text != "")
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Enter submits only when the raw text length is 18 or 19, and any other length clears the
        /// box and shows an error. F5 runs the status query, but only while btnQueryAgin is
        /// enabled, which the pay methods do after a send.
        /// </summary>
        private void frmMicroPay_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if ((this.txtPayCode.TextLength == 18) || (this.txtPayCode.TextLength == 19))
                {
                    e.Handled = true;
                    this.button1_Click(this.button1, null);
                }
                else
                {
                    lbl_msg1.Text = "错误：输入的支付码无效。";
                    this.txtPayCode.Clear();
                    if (this.txtPayCode.Enabled)
                        this.txtPayCode.Focus();
                }
            }
            else if (e.KeyCode == Keys.F5)
            {
                if (this.btnQueryAgin.Enabled)
                    this.btnQueryAgin_Click(this.btnQueryAgin, null);
            }
        }

        private void panel4_Click(object sender, EventArgs e)
        {
            // Clicking the panel returns focus to the pay code and selects its text from the
            // start.
            this.txtPayCode.Focus();
            this.txtPayCode.SelectionStart = 0;
            this.txtPayCode.SelectionLength = 220;
        }

        /// <summary>
        /// txtBillCode is empty before any send, so a query made before paying only writes an
        /// error; the order number checked is the one the last pay attempt generated.
        /// </summary>
        private void btnQueryAgin_Click(object sender, EventArgs e)
        {
            if (!isSendPay && this.txtBillCode.Text.Trim() == "")
            {
                this.txt_Msg.Text = "错误：没有支付完成.";
            }
            else if (!checkData(this.txtBillCode, "请输入订单号！"))
            {
                this.txtBillCode.Focus();
            }
            else
            {
                // Routes by the same mbPay_type values as button1_Click; every query method below
                // resets isSendPay in finally.
                switch (SysVar.mbPay_type)
                {
                    case 1:
                    case 2:
                    case 3:
                        this.getQueryAgin10(this.txtBillCode.Text);//联迪： 订单号或授权码，但是上送二维码授权码
                        break;
                    case 4:
                        this.getQueryAgin20(this.txtBillCode.Text);//微生活： 订单流水号，授权码和客户端订单号之一不能为空
                        break;
                    case 5:
                        this.getQueryAginXJL(this.txtBillCode.Text);//新希捷： 订单号
                        break;
                    case 6:
                    case 7:
                        this.getQueryAginWebAPI(this.txtBillCode.Text);//开店宝： 订单流水号，authorization_code和out_trade_no均不能为空
                        break;
                   case 9:
                       this.A_getQueryAgin_XJL2(this.txtBillCode.Text);//连连： 订单号
                        break;
                    default:
                        this.txt_Msg.Text = "支付参数错误.";
                        break;
                }
            }
        }


        /// <summary>
        /// Queries by order number through XPay2; result starts as null and QueryCreate fills it
        /// through ref.
        /// </summary>
        private void A_getQueryAgin_XJL2(string sBillCode)
        {
            lbl_msg1.Text = "提示：正在处理,请稍候........";
            this.otherSetStateControls(false);

            string logMsg = lbType.Text + ",查询单号[" + txtBillCode.Text.Trim() + "]";
            int iLogid = SysFunction.WriteWxPayLog(logMsg, 0, 0, false);

            try
            {
                bool RetVal = false;
                TPaySDK.LFT.PayCheckRet result = null;
                try
                {
                    RetVal = SysVar.XPay2.QueryCreate(sBillCode, ref result);
                }
                catch (Exception ex)
                {
                    this.otherSetStateControls(true);
                    lbl_msg1.Text = "查询错误：" + ex.Message;
                    this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;
                }

                // On success the provider's outTransactionId becomes both trace and POS id, with
                // the bill code as reference.
                if (result.Success == true)
                {
                    //微信、支付宝 上报的单号一样 
                    this.TransactionID = result.orderInfo.order.outTransactionId;

                    string logMsg2 = "查询-交易单号：" + TransactionID;
                    SysFunction.WriteWxPayLog(logMsg2, 1, iLogid, RetVal);

                    this.txtPayCode.Text = "";
                    this.btnQueryAgin.Enabled = true;

                    //写入返回信息
                    SysVar.mPOS_Refno = this.txtBillCode.Text.Trim();
                    SysVar.mPOS_Trace = this.TransactionID;
                    SysVar.mPOS_CardType = this.lbType.Text;
                    SysVar.mPOS_POSID = this.TransactionID;

                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    this.otherSetStateControls(true);

                    // Runs of whitespace in the error collapse to one space, e.g. "a\r\n  b"
                    // becomes "a b".
                    System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(@"[\s]+");
                    string strErrMsg = re.Replace(result.err_msg, " ");

                    lbl_msg1.Text = "返回失败：" + strErrMsg.Replace("\0", "");
                    this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;

                    SysFunction.WriteWxPayLog(lbl_msg1.Text.Replace("\0", ""), 1, iLogid, false);
                }


            }
            catch (Exception ex)
            {
                this.otherSetStateControls(true);

                // Any exception while reading the result shows a fixed message instead of the
                // exception text.
                lbl_msg1.Text = "错误：无法取返回值。";
                this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;

                this.txtPayCode.Text = "";
                this.txtPayCode.Focus();

                SysFunction.WriteWxPayLog(lbl_msg1.Text, 1, iLogid, false);
            }
            finally
            {
                this.otherSetStateControls(true);
                isSendPay = false;
            }
        }
        /// <summary>
        /// 开店宝查询支付状态
        /// </summary>
        /// <param name="sWosaiCode"></param>
        private void getQueryAginWebAPI(string sWosaiCode)
        {
            
            lbl_msg1.Text = "提示：正在处理,请稍候........";
            this.otherSetStateControls(false);

            string logMsg = lbType.Text + ",查询单号[" + txtBillCode.Text.Trim() + "]";
            int iLogid = SysFunction.WriteWxPayLog(logMsg, 0, 0, false);

            try
            {
                QueryResult result = new QueryResult();
                try
                {
                    // The first argument is passed empty and the order number second; the returned
                    // object replaces the one created above.
                    result = SysVar.pay_web.QueryCreate("", sWosaiCode);
                }
                catch
                {
                    this.otherSetStateControls(true);
                    // When QueryCreate throws, the pre-created result is marked "FAILE" and flow
                    // falls through to the status check.
                    result.biz_response.result_code="FAILE";
                    lbl_msg1.Text = "查询错误：" + result.error_message;
                    this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;
                }

                // Here only data.status equal to "SUCCESS" counts as paid; the trace takes sn and
                // the POS id takes trade_no.
                if (result.biz_response.data.status == "SUCCESS")
                {
                    //写入返回信息
                    SysVar.mPOS_Refno = this.txtBillCode.Text.Trim();
                    SysVar.mPOS_Trace = CommFunc.ConvertDBNullToString(result.biz_response.data.sn).Replace("\0", "");
                    SysVar.mPOS_CardType = this.lbType.Text;
                    SysVar.mPOS_POSID = CommFunc.ConvertDBNullToString(result.biz_response.data.trade_no).Replace("\0", "");

                    string logMsg2 = "查询交易单号：" + result.biz_response.data.client_sn.Replace("\0", "") + ";平台单号：" + result.biz_response.data.sn.Replace("\0", "");
                    SysFunction.WriteWxPayLog(logMsg2, 1, iLogid, true);

                    this.txtPayCode.Text = "";
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    this.otherSetStateControls(true);

                    lbl_msg1.Text = "查询返回失败：" + result.error_message.Replace("\0", "");
                    this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;

                    this.txtPayCode.Text = "";
                    this.txtPayCode.Focus();

                    SysFunction.WriteWxPayLog(lbl_msg1.Text.Replace("\0", ""), 1, iLogid, false);
                }

            }
            catch (Exception ex)
            {
                this.otherSetStateControls(true);

                lbl_msg1.Text = "错误：无法取返回值。";
                this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;

                this.txtPayCode.Text = "";
                this.txtPayCode.Focus();

                SysFunction.WriteWxPayLog(lbl_msg1.Text, 1, iLogid, false);
            }
            finally
            {
                this.otherSetStateControls(true);
                isSendPay = false;
            }
        }

        /// <summary>
        /// 简装版查询支付状态
        /// </summary>
        /// <param name="sWosaiCode"></param>
        private void getQueryAgin10(string sWosaiCode) 
        {
            lbl_msg1.Text = "提示：正在处理,请稍候........";
            this.otherSetStateControls(false);

            string logMsg = lbType.Text + ",查询单号[" + txtBillCode.Text.Trim() + "]";
            int iLogid = SysFunction.WriteWxPayLog(logMsg, 0, 0, false);

            try
            {
                PayResult result = new PayResult();
                try
                {
                    // Fills result through ref; on success Wosai_No becomes the trace and Pay_No
                    // the POS id, as in SetPaySDK.
                    SysVar.pay.QueryAgin(sWosaiCode, ref result);
                }
                catch
                {
                    this.otherSetStateControls(true);
                    result.isSuccess = false;
                    lbl_msg1.Text = "查询错误：" + result.Error_Text;
                    this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;
                }

                this.Result = result;

                if (result.isSuccess)
                {
                    string logMsg2 = "查询交易单号：" + result.Pay_No.Replace("\0", "") + ";平台单号：" + result.Wosai_No.Replace("\0", "");
                    SysFunction.WriteWxPayLog(logMsg2, 1, iLogid, result.isSuccess);

                    //写入返回信息
                    SysVar.mPOS_Refno = this.txtBillCode.Text.Trim();
                    SysVar.mPOS_Trace = CommFunc.ConvertDBNullToString(result.Wosai_No).Replace("\0", "");
                    SysVar.mPOS_CardType = this.lbType.Text;
                    SysVar.mPOS_POSID = CommFunc.ConvertDBNullToString(result.Pay_No).Replace("\0", "");

                    this.txtPayCode.Text = "";
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    this.otherSetStateControls(true);

                    // On failure the code is cleared but the query button state is left as it was.
                    lbl_msg1.Text = "查询返回失败：" + result.Error_Text.Replace("\0", "");
                    this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;

                    this.txtPayCode.Text = "";
                    this.txtPayCode.Focus();

                    SysFunction.WriteWxPayLog(lbl_msg1.Text.Replace("\0", ""), 1, iLogid, result.isSuccess);
                }

            }
            catch (Exception ex)
            {
                this.otherSetStateControls(true);

                lbl_msg1.Text = "查询错误：" + ex.Message.Replace("\0", "");
                this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;

                this.txtPayCode.Text = "";
                this.txtPayCode.Focus();

                SysFunction.WriteWxPayLog(lbl_msg1.Text, 1, iLogid, false);
            }
            finally
            {
                this.otherSetStateControls(true);
                isSendPay = false;
            }
        }

        private void getQueryAgin20(string sWosaiCode)
        {
            lbl_msg1.Text = "提示：正在处理,请稍候........";
            this.otherSetStateControls(false);

            string logMsg = lbType.Text + ",查询单号[" + txtBillCode.Text.Trim() + "]";
            int iLogid = SysFunction.WriteWxPayLog(logMsg, 0, 0, false);

            try
            {
                QueryResult result = new QueryResult();
                try
                {
                    // Queries pay2 with an empty first argument and the order number second, as
                    // getQueryAginWebAPI does with pay_web.
                    result = SysVar.pay2.QueryCreate("", sWosaiCode);
                }
                catch
                {
                    this.otherSetStateControls(true);
                    result.biz_response.result_code="FAILE" ;
                    lbl_msg1.Text = "查询错误：" + result.error_message;
                    this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;
                }
                this.Result = (PayResult)result;

                // Stricter than getQueryAginWebAPI: it requires both data.status "SUCCESS" and
                // order_status "PAID".
                if (result.biz_response.data.status == "SUCCESS" && result.biz_response.data.order_status == "PAID")
                {
                    //写入返回信息
                    SysVar.mPOS_Refno = this.txtBillCode.Text.Trim();
                    // Trace and POS id are read from Result, the cast query result, rather than
                    // from biz_response.
                    SysVar.mPOS_Trace = CommFunc.ConvertDBNullToString(Result.Wosai_No).Replace("\0", "");//流水号
                    SysVar.mPOS_CardType = this.lbType.Text;
                    SysVar.mPOS_POSID = CommFunc.ConvertDBNullToString(Result.Pay_No).Replace("\0", "");//系统参考号

                    string logMsg2 = "查询交易单号：" + result.biz_response.data.client_sn.Replace("\0", "") + ";平台单号：" + result.biz_response.data.sn.Replace("\0", "") + "返回结果：" + CommFunc.ConvertDBNullToString(result.result_text);
                    SysFunction.WriteWxPayLog(logMsg2, 1, iLogid, true);

                    this.txtPayCode.Text = "";
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    this.otherSetStateControls(true);

                    lbl_msg1.Text = "查询返回失败：" + result.error_message.Replace("\0", "");
                    this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;

                    this.txtPayCode.Text = "";
                    this.txtPayCode.Focus();

                    SysFunction.WriteWxPayLog(lbl_msg1.Text.Replace("\0", ""), 1, iLogid, false);
                }

            }
            catch (Exception ex)
            {
                this.otherSetStateControls(true);

                lbl_msg1.Text = "查询错误：" + ex.Message.Replace("\0", "");
                this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;

                this.txtPayCode.Text = "";
                this.txtPayCode.Focus();

                SysFunction.WriteWxPayLog(lbl_msg1.Text, 1, iLogid, false);
            }
            finally
            {
                this.otherSetStateControls(true);
                isSendPay = false;
            }
        }

        private void getQueryAginXJL(string sBillCode)
        {
            lbl_msg1.Text = "提示：正在处理,请稍候........";
            this.otherSetStateControls(false);

            string logMsg = lbType.Text + ",查询单号[" + txtBillCode.Text.Trim() + "]";
            int iLogid = SysFunction.WriteWxPayLog(logMsg, 0, 0, false);

            try
            {
                TPaySDK.Result result = null;
                try
                {
                    // The order number is taken trimmed from txtBillCode; result starts as null
                    // and is filled through ref.
                    SysVar.XPay.QueryCreate(txtBillCode.Text.Trim(), ref result);
                }
                catch
                {
                    this.otherSetStateControls(true);
                    lbl_msg1.Text = "查询错误：" + result.err_msg;
                    this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;
                }

                if (result.Success)
                {
                    // On success the trimmed order number from XPay.QueryResults becomes the POS
                    // id, while the bill code serves as both reference and trace.
                    this.TransactionID = SysVar.XPay.QueryResults.orderInfo.order.orderNo.Trim();

                    //写入返回信息
                    SysVar.mPOS_Refno = this.txtBillCode.Text.Trim();
                    SysVar.mPOS_Trace = this.txtBillCode.Text.Trim();
                    SysVar.mPOS_CardType = this.lbType.Text;
                    SysVar.mPOS_POSID = this.TransactionID;


                    string logMsg2 = "查询交易单号：" + this.txtBillCode.Text.Trim();
                    SysFunction.WriteWxPayLog(logMsg2, 1, iLogid, true);

                    this.txtPayCode.Text = "";
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    this.otherSetStateControls(true);

                    lbl_msg1.Text = "查询返回失败：" + result.err_msg.Replace("\0", "");
                    this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;

                    this.txtPayCode.Text = "";
                    this.txtPayCode.Focus();

                    SysFunction.WriteWxPayLog(lbl_msg1.Text.Replace("\0", ""), 1, iLogid, false);
                }

            }
            catch (Exception ex)
            {
                this.otherSetStateControls(true);

                lbl_msg1.Text = "查询错误：" + ex.Message.Replace("\0", "");
                this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;

                // Unlike the failure branch, an exception here leaves the pay code in the box.
                this.txtPayCode.Focus();

                SysFunction.WriteWxPayLog(lbl_msg1.Text, 1, iLogid, false);
            }
            finally
            {
                this.otherSetStateControls(true);
                isSendPay = false;
            }
        }

        /// <summary>
        /// A single quiet poll used by setQueryAginXJL_Auto: it returns true and stores the
        /// references only on success and otherwise puts the error in msg. It neither toggles the
        /// panels nor resets isSendPay.
        /// </summary>
        bool getQueryAginXJL_Auto(string sBillCode, ref string msg)
        {
            bool result = false;
            
            lbl_msg1.Text = "提示：正在等待输入密码,请稍候........";

            try
            {
                TPaySDK.Result r = null;
                try
                {
                    SysVar.XPay.QueryCreate(txtBillCode.Text.Trim(), ref r);
                }
                catch
                {
                    msg = r.err_msg;
                }

                if (r.Success)
                {
                    this.TransactionID = SysVar.XPay.QueryResults.orderInfo.order.orderNo.Trim();

                    //写入返回信息
                    SysVar.mPOS_Refno = this.txtBillCode.Text.Trim();
                    SysVar.mPOS_Trace = this.txtBillCode.Text.Trim();
                    SysVar.mPOS_CardType = this.lbType.Text;
                    SysVar.mPOS_POSID = this.TransactionID;

                    result = true;
                }
                else
                {
                    msg = r.err_msg;
                }
            }
            catch (Exception ex)
            {
                lbl_msg1.Text = "查询错误：" + ex.Message.Replace("\0", "");
                this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;
            }
            return result;
        }
        /// <summary>
        /// Polls the order up to 10 times and sleeps 5000 ms before each try, about 50 seconds in
        /// all: iTimes runs from 1 to 10, and the loop breaks after the try made with iTimes 10.
        /// The sleep blocks whichever thread calls this method. On success it clears the code and
        /// sets DialogResult.OK with the panels still disabled; on timeout it re-enables them and
        /// asks for F5.
        /// </summary>
        public void setQueryAginXJL_Auto()
        {
            this.otherSetStateControls(false);

            string msg = "";
            bool bPaid=false;

            int iTimes = 1;
            while (true)
            {
                this.txt_Msg.Text = "正在等待输入密码,请稍候";
                System.Threading.Thread.Sleep(5000);
                bPaid=getQueryAginXJL_Auto(txtBillCode.Text, ref msg);
                if (bPaid == true)
                {
                    iTimes = 10;
                    break;
                }

                if (iTimes > 9)
                    break;
                iTimes++;
               
            }

            if (bPaid == true)
            {
                this.txtPayCode.Text = "";
                this.DialogResult = DialogResult.OK;
                return;
            }

            this.otherSetStateControls(true);
           
            this.txtPayCode.Text = "";

            this.txt_Msg.Text = "等待输入密码超时，如要再次确认，请按F5.";
            // Logged with id 0, not linked to any start entry.
            SysFunction.WriteWxPayLog(this.txt_Msg.Text, 1, 0, false);
        }

        #region 【返佣】

        private string A_GetGoodsList(DataTable dt)
        {
            if (dt == null)
                return "[]";
            SysClass sys = new SysClass();
            return sys.GetGoodsList(dt);
        }
        public void A_SetPay_XJL2()
        {
            this.TransactionID = "";
           
            if (isSendPay)
                return;

            //2013-10-11 单号 加入计算机编号
            this.txtBillCode.Text = SysFunction.GetMobilePayClientSn(sPosBillNo);

            if (this.checkData(this.txtBillCode, "请输入订单号！") == false)
            {
                this.txtBillCode.Focus();
                return;
            }

            lbl_msg1.Text = "提示：正在处理,请稍候........";
            this.otherSetStateControls(false);

            SysClass.SetPayResultNull();//设置调取前为 null
            isSendPay = true;

            string logMsg = lbType.Text + ",单号[" + txtBillCode.Text.Trim() + "]，支付金额[" + lblRealAmt.Text + "]";
            int iLogid = SysFunction.WriteWxPayLog(logMsg, 0, 0, false);

            try
            {
                bool RetVal = false;
                // The request carries the order number, the amount text and the auth code, plus
                // one goodsDetail per dt_good row; a null dt_good makes the loop throw into the
                // outer catch.
                TPaySDK.LFT.PayReq input = new TPaySDK.LFT.PayReq();
                TPaySDK.LFT.PayRet result = new TPaySDK.LFT.PayRet();

                input.outTradeNo = this.txtBillCode.Text;
                input.totalAmount = this.lblRealAmt.Text;
                input.authCode = this.txtPayCode.Text.Trim();
                foreach (DataRow dr in dt_good.Rows)
                {
                    TPaySDK.LFT.goodsDetail item=new TPaySDK.LFT.goodsDetail();
                    // Each column value goes through ConvertDBNullToString and Trim, so price and
                    // quantity are sent as the text stored in the table.
                    item.goods_id = CommFunc.ConvertDBNullToString(dr["mFNumber"]).Trim();
                    item.goods_name = CommFunc.ConvertDBNullToString(dr["mFName"]).Trim();
                    item.price = CommFunc.ConvertDBNullToString(dr["mFActualPrice"]).Trim();
                    item.quantity = CommFunc.ConvertDBNullToString(dr["mFQty"]).Trim();
                    input.goodsDetailList.Add(item);
                }

                try
                {
                    // RetVal only feeds the log; result.Success decides the outcome.
                    RetVal = SysVar.XPay2.PayCreate(input, ref result);
                }
                catch (Exception ex)
                {
                    this.otherSetStateControls(true);
                    lbl_msg1.Text = "错误：" + ex.Message;
                    this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;
                }


                if (result.Success)
                {
                    // The id used is the order's outTransactionId, not orderNo as in
                    // SetPaySDK_XJL.
                    this.TransactionID = SysVar.XPay2.payResults.orderInfo.order.outTransactionId.Trim();
                    string logMsg2 = "交易单号：" + TransactionID;
                    SysFunction.WriteWxPayLog(logMsg2, 1, iLogid, RetVal);

                    this.txtPayCode.Text = "";
                    this.btnQueryAgin.Enabled = true;
                    // The provider's discount reaches the caller through DiscountAmount.
                    this.DiscountAmount = CommFunc.ConvertDBNullToDecimal(result.orderInfo.order.discountAmount);

                    //连连 二维码牛行扣手续费问题 处理，使单据金额统一
                    PayResult r = new PayResult();
                    // Result is replaced by a bare PayResult that holds only the transaction id as
                    // Wosai_No.
                    r.Wosai_No=this.TransactionID;
                    Result = r;

                    //写入返回信息
                    SysVar.mPOS_Refno = this.TransactionID;
                    // On this path the reference field holds the transaction id and the trace
                    // holds the bill code, the reverse of SetPaySDK_XJL.
                    SysVar.mPOS_Trace = this.txtBillCode.Text.Trim();
                    SysVar.mPOS_CardType = this.lbType.Text;
                    SysVar.mPOS_POSID = this.TransactionID;


                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    // As in SetPaySDK_XJL, "S0002" keeps the code and skips the immediate query;
                    // here the message comes from result rather than from the client's payResults.
                    if (result.err_code == "S0002")
                    {
                        lbl_msg1.Text = "返回失败：" + result.err_msg.Replace("\0", "");
                        this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;
                        SysFunction.WriteWxPayLog(lbl_msg1.Text.Replace("\0", ""), 1, iLogid, result.Success);
                    }
                    else
                    {
                        this.otherSetStateControls(true);

                        lbl_msg1.Text = "返回失败：" + result.err_msg.Replace("\0", "");
                        this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;
                        this.txtPayCode.Text = "";
                        this.txtPayCode.Focus();
                        this.btnQueryAgin.Enabled = true;

                        SysFunction.WriteWxPayLog(lbl_msg1.Text.Replace("\0", ""), 1, iLogid, result.Success);


                        this.btnQueryAgin_Click(null, null);
                    }
                }


            }
            catch (Exception ex)
            {
                this.otherSetStateControls(true);

                lbl_msg1.Text = "错误：" + ex.Message.Replace("\0", "");
                this.txt_Msg.Text = this.txt_Msg.Text + ";" + lbl_msg1.Text;

                this.txtPayCode.Text = "";
                this.txtPayCode.Focus();
                this.btnQueryAgin.Enabled = true;

                SysFunction.WriteWxPayLog(lbl_msg1.Text, 1, iLogid, false);

                this.btnQueryAgin_Click(null, null);
            }
            finally
            {
                // Re-enables the panels and clears isSendPay in every outcome, including after
                // DialogResult.OK.
                this.otherSetStateControls(true);
                isSendPay = false;
            }
        }
        #endregion
    }
}
