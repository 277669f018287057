// 临时脚手架: 仅为编译, 逐步由正式代码取代后删除
using System; using System.Data; using System.Data.SqlClient; using System.Collections.Generic;
using WinForms = System.Windows.Forms; using Collections = System.Collections; using Drawing = System.Drawing; using ComponentModel = System.ComponentModel;

namespace POS {
public partial class frmDataExchange : System.Windows.Forms.Form {
    public event A_SendNewBill sNewBillCount;
}
public partial class frmGetHandBill : System.Windows.Forms.Form {
    public WinForms.DataGridView gridPos;
    public int mKinterID;
}
public partial class frmGoods : System.Windows.Forms.Form {
    public WinForms.TextBox txtKey;
    public WinForms.TextBox txtResult;
}
public partial class frmGoodsSalesPr : System.Windows.Forms.Form {
    public WinForms.TextBox txtKey;
    public WinForms.TextBox txtResult;
}
public partial class frmHelp : System.Windows.Forms.Form {
}
public partial class frmInputKey : System.Windows.Forms.Form {
    public WinForms.Label lbFlag;
    public WinForms.TextBox txtSendKey;
}
public partial class frmInputTxt : System.Windows.Forms.Form {
    public WinForms.Label lbFlag;
    public WinForms.TextBox txtSendKey;
}
public partial class frmOther : System.Windows.Forms.Form {
    public WinForms.TextBox txtKey;
}
public partial class frmPosView : System.Windows.Forms.Form {
}
public partial class frmSelEmployee : System.Windows.Forms.Form {
    public int FItemID;
}
}
namespace POS { public partial class frmDataExchange {
public delegate void A_SendNewBill(string msg);

}}
