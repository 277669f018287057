// 临时脚手架: 仅为编译, 逐步由正式代码取代后删除
using System; using System.Data; using System.Data.SqlClient; using System.Collections.Generic;
using WinForms = System.Windows.Forms; using Collections = System.Collections; using Drawing = System.Drawing; using ComponentModel = System.ComponentModel;

namespace POS {
public partial class frm_flash : System.Windows.Forms.Form {
}
public partial class frmClassBegin : System.Windows.Forms.Form {
}
public partial class frmClearData : System.Windows.Forms.Form {
}
public partial class frmConnectToDB : System.Windows.Forms.Form {
}
public partial class frmConnectToRmo : System.Windows.Forms.Form {
}
public partial class frmSetClass : System.Windows.Forms.Form {
    public void BindData(string classId) { }
}
public partial class frmVerification : System.Windows.Forms.Form {
}
public partial class frmVerificationPay : System.Windows.Forms.Form {
    public int SaveSysLeasePay(string p0, int p1, int p2) { throw new System.NotImplementedException(); }
    public bool SendSysLeasePay(int p0, int p1) { throw new System.NotImplementedException(); }
}
public partial class frmParaSetup {
    public WinForms.ComboBox cbm_mFUpdataType;
    public WinForms.ComboBox cbo_FSelEmpType;
    public WinForms.ComboBox cbo_mFGetherType;
    public WinForms.ComboBox cbo_mFLgDisFlag;
    public WinForms.ComboBox cboBalanceMode;
    public WinForms.ComboBox cboBaudRate;
    public WinForms.ComboBox cboCodeBarVerify;
    public WinForms.ComboBox cboCustShowSpec;
    public WinForms.ComboBox cboFfinanceID;
    public WinForms.ComboBox cboGetCoupon;
    public WinForms.ComboBox cboGetRightType;
    public WinForms.ComboBox cboLedPort;
    public WinForms.ComboBox cboLedType;
    public WinForms.ComboBox cbomFCardReaderID;
    public WinForms.ComboBox cbomFMemberRmoFlag;
    public WinForms.ComboBox cbomFPrDecimal;
    public WinForms.ComboBox cbomFScaleSpPrice;
    public WinForms.ComboBox cbomFScaleVipPrice;
    public WinForms.ComboBox cbomFShowGoodsList;
    public WinForms.ComboBox cbomFTradeType;
    public WinForms.ComboBox cboOpenCashbox;
    public WinForms.ComboBox cboPaperSpec;
    public WinForms.ComboBox cboPayType;
    public WinForms.ComboBox cboPrinCodeMode;
    public WinForms.ComboBox cboPrinMode;
    public WinForms.ComboBox cboPrinter;
    public WinForms.ComboBox cboPrinterMode;
    public WinForms.ComboBox cboPrinterPort;
    public WinForms.ComboBox cboPrinterSpec;
    public WinForms.ComboBox cboPrinVIPInfo;
    public WinForms.ComboBox cboScaleConvert;
    public WinForms.ComboBox cboSysStyle;
    public WinForms.ComboBox cboUPOSComPort;
    public WinForms.ComboBox cboUserInfo;
    public WinForms.ComboBox cboYwyInfo;
    public WinForms.CheckBox chb_mFBrokenNetCls;
    public WinForms.CheckBox chb_mFGetLargessKey;
    public WinForms.CheckBox chb_mFGetVipPhone;
    public WinForms.CheckBox chb_mFiled_03;
    public WinForms.CheckBox chb_mFiled_04;
    public WinForms.CheckBox chb_mFLookName;
    public WinForms.CheckBox chb_mFMallBillFlag;
    public WinForms.CheckBox chb_mFMallPrinFlag;
    public WinForms.CheckBox chb_mFReduceType;
    public WinForms.CheckBox chb_mFRefundPosFlag;
    public WinForms.CheckBox chb_mVIP_Link;
    public WinForms.CheckBox chb_PAgio_AgioBZ;
    public WinForms.CheckBox chb_Promo_AgioBZ;
    public WinForms.CheckBox chbmFCstShow_Flag;
    public WinForms.CheckBox chbRebateCvtFlag;
    public WinForms.CheckBox chkFchkFinanceAccount;
    public WinForms.CheckBox chkMergedRowFlag;
    public WinForms.CheckBox chkmFullScreeFlag;
    public WinForms.ComboBox cmb_FSetClassType;
    public WinForms.ComboBox cmb_mFClassBillType;
    public WinForms.ComboBox cmb_mFIntegralFlag;
    public WinForms.ComboBox cmb_mFSelLgType;
    public WinForms.ComboBox cmb_mFSelPayType;
    public WinForms.ComboBox cmb_mFSendPayAmt;
    public WinForms.ComboBox cmb_mVIP_LocaType;
    public WinForms.ComboBox cmbmFBaudRate;
    public WinForms.ComboBox cmbmFScaleType;
    public WinForms.ComboBox cmbmFUPOS_Type;
    public WinForms.ComboBox cmomFPay_type;
    public WinForms.GroupBox gbx_wocai;
    public WinForms.DataGridView gridList;
    public WinForms.NumericUpDown nu_mFDcPointQty;
    public WinForms.NumericUpDown nu_mFDcPointQtyUn;
    public WinForms.NumericUpDown nud_mFAutoDeletePosDays;
    public WinForms.NumericUpDown nud_mFBillPrintPcs;
    public WinForms.NumericUpDown nud_mFMPayRtTime;
    public WinForms.NumericUpDown nud_mFUpdataQty;
    public WinForms.NumericUpDown nud_mVIP_minJe;
    public WinForms.NumericUpDown nud_PosTemp_Max;
    public WinForms.NumericUpDown nudComBaudRate;
    public WinForms.NumericUpDown nudComTimeOut;
    public WinForms.NumericUpDown nudFCustdispHeight;
    public WinForms.NumericUpDown nudFCustdispLeft;
    public WinForms.NumericUpDown nudFCustdispTop;
    public WinForms.NumericUpDown nudFCustdispWidth;
    public WinForms.NumericUpDown nudNullRows;
    public WinForms.NumericUpDown nudNullRowsH;
    public WinForms.TabPage tctScale;
    public WinForms.TextBox txt_CorpName;
    public WinForms.TextBox txtAPPID;
    public WinForms.TextBox txtBalanceInfo;
    public WinForms.TextBox txtFooter1;
    public WinForms.TextBox txtFooter2;
    public WinForms.TextBox txtFPay_activate_code;
    public WinForms.TextBox txtFPay_endor_sn;
    public WinForms.TextBox txtFPay_vendor_key;
    public WinForms.TextBox txtKEY;
    public WinForms.TextBox txtMCHID;
    public WinForms.TextBox txtmFCstShow_Show;
    public WinForms.TextBox txtmFPay_XJL_Code;
    public WinForms.TextBox txtmFPay_XJL_Key;
    public WinForms.TextBox txtmFScalePort;
    public WinForms.TextBox txtPosNumber;
    public WinForms.TextBox txtPrinTitle1;
    public WinForms.TextBox txtPrinTitle2;
    public WinForms.TextBox txtShopID;
    public WinForms.TextBox txtStock;
    public WinForms.TextBox txtUPOSNumber;
    public WinForms.TextBox txtWebServiceUrl;
    public void A_SaveParaMain() { }
    public void A_setWeiXinPara() { }
}
public partial class frmSundriesStore {
    private void btn_Print_Click(object sender, EventArgs e) { }
    private void btnPrin_Click(object sender, EventArgs e) { }
}
}
