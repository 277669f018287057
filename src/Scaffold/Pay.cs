// 临时脚手架: 仅为编译, 逐步由正式代码取代后删除
using System; using System.Data; using System.Data.SqlClient; using System.Collections.Generic;
using WinForms = System.Windows.Forms; using Collections = System.Collections; using Drawing = System.Drawing; using ComponentModel = System.ComponentModel;

namespace POS {
public partial class frmMobilePay_Return : System.Windows.Forms.Form {
    public frmMobilePay_Return(int payType) { }
    public bool A_SetMemberRefund(int p0, int p1, ref string p2) { throw new System.NotImplementedException(); }
}
public partial class frmSetAllInPay : System.Windows.Forms.Form {
    public frmSetAllInPay(string p0, string p1, string p2) { }
    public string sUnitPayInfo;
}
public partial class frmSetBalance : System.Windows.Forms.Form {
    public frmSetBalance(int p0, int p1) { }
    public DataTable dtMaster;
    public DataTable dtSlaver;
    public bool isOpenCashBox;
    public WinForms.TextBox txtCardNo;
}
public partial class frmSetBankCard : System.Windows.Forms.Form {
    public frmSetBankCard(string p0) { }
    public string sUnitPayInfo;
}
public partial class frmSetBankCardPF : System.Windows.Forms.Form {
    public frmSetBankCardPF(string p0, string p1, int p2) { }
    public void GetSignInPos() { }
}
}
namespace POS.MobilePay {
public partial class frmMobilePay_AllInPay : System.Windows.Forms.Form {
    public frmMobilePay_AllInPay(string p0, string p1, string p2, int p3) { }
    public string TransactionID;
}
}
namespace POS.WxPay {
public partial class frmMicroPay : System.Windows.Forms.Form {
    public frmMicroPay(string title, string amount) { }
    public string TransactionID;
}
}
