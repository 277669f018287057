namespace POS
{
    /// <summary>
    /// 系统全局变量：登录、参数设置与收银会话状态
    /// </summary>
    public static class SysVar
    {
        public static int[] aLargess_Type = new int[200];
        public static int bGetCouponID;
        public static bool bGetLargessKey;
        public static bool bGoodsImgFlag;
        public static bool bLookNameFlag;
        public static bool bMergedRowFlag;
        public static bool bRebateCvtFlag;
        public static bool bReg;
        public static bool bUpUserLogFlag;
        public static bool bWebServiceFlag = true;
        public static int financeID;
        public static string iBalanceInfo = "";
        public static int iBalanceMode;
        public static int iCardReaderID;
        public static int iCashBoxID;
        public static int iClassID;
        public static int iClientPosID;
        public static int iCodeBarVerify;
        public static int iCompID;
        public static int iCustShowSpec;
        public static int iDcPointQty;
        public static int iDcPointQtyUn;
        public static bool iDepositFlag;
        public static int iFBillPrintPcs;
        public static int iFIntegralFlag;
        public static bool iFMallBillFlag;
        public static bool iFMallPrinFlag;
        public static int iFReduceType;
        public static int iFSelLgType;
        public static int iFSelPayType;
        public static int iFSendPayAmt;
        public static int iGetVipPhone;
        public static int iMemberAddAmountID;
        public static uint IPComBaudRate;
        public static int IPComPort;
        public static int IPComTimeOut;
        public static int iPrDecimal;
        public static int iPrinMode;
        public static int iPrinPaperSpec;
        public static bool iSaveLogFlag;
        public static int iScaleConvert;
        public static int iSelEmpType;
        public static int iStockID;
        public static int iUserID;
        public static int iVipPrice_Base;
        public static int iVipPrice_Prom;
        public static int iVipPrice_TDis;
        public static string mbPay_activate_code = "";
        public static string mbPay_appid = "";
        public static string mbPay_appkey = "";
        public static string mbPay_endor_sn = "";
        public static string mbPay_shopid = "";
        public static string mbPay_storeid = "";
        public static int mbPay_type;
        public static string mbPay_vendor_key = "";
        public static string mbPay_WebAPI_Http = "";
        public static string mFPay_XJL_Code = "";
        public static string mFPay_XJL_Key = "";
        public static bool mFRefundPosFlag;
        public static int mFScaleSpPrice;
        public static int mFScaleVipPrice;
        public static string mPOS_CardType = "";
        public static int mPOS_PayIndex;
        public static string mPOS_POSID = "";
        public static string mPOS_Refno = "";
        public static string mPOS_Trace = "";
        public static int mUpdataQty;
        public static int mUpdataType;
        public static int mVIP_LinkType;
        public static int mVIP_LocaType;
        public static int mVIP_SpareJeID;
        public static bool NetState;
        public static string POSID = "";
        public static int POSTypeID;
        public static string sCashBoxPort = "";
        public static string sFIdentify = "";
        public static string sGetPriceLog = "";
        public static string sLedBaudRate = "";
        public static string sLedPortName = "";
        public static string sLocalCon = "";
        public static string sPosNumber = "";
        public static string sPosVersion = "";
        public static string sReportCon = "";
        public static int sSysStyle;
        public static string sUCode = "";
        public static string sUName = "";
        public static string sVerification = "";
        public static string sVersion = "";
        public static string sWebServiceUrl = "";
    }
}
