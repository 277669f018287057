// 临时脚手架: 仅为编译, 逐步由正式代码取代后删除
using System; using System.Data; using System.Data.SqlClient; using System.Collections.Generic;
using WinForms = System.Windows.Forms; using Collections = System.Collections; using Drawing = System.Drawing; using ComponentModel = System.ComponentModel;

namespace POS {
public partial class frmSelCoupon : System.Windows.Forms.Form {
    public Collections.ArrayList rows_data;
    public decimal sBillAmount;
}
public partial class frmSelLargess : System.Windows.Forms.Form {
    public DataTable dtGoodsGet;
}
public partial class frmSelVIPPresent : System.Windows.Forms.Form {
    public WinForms.TextBox iVipID;
    public WinForms.TextBox txtCardNo;
    public WinForms.TextBox txtSpareFs;
    public WinForms.TextBox txtVipName;
}
}
