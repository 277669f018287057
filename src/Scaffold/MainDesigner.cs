// 临时脚手架: 仅为编译, 逐步由正式代码取代后删除
using System; using System.Data; using System.Data.SqlClient; using System.Collections.Generic;
using WinForms = System.Windows.Forms; using Collections = System.Collections; using Drawing = System.Drawing; using ComponentModel = System.ComponentModel;

namespace POS {
public partial class frmMainWin {
    private void InitializeComponent() { }
    public WinForms.BindingSource binDetail;
    public WinForms.BindingSource binGoodsList;
    public WinForms.BindingSource binMaster;
    public WinForms.Button btn_NewBill;
    public ControlLib.KsButton btnGoods;
    public ComponentModel.IContainer components;
    public WinForms.DataGridView DGV_GoodsList;
    public WinForms.DataGridView gridPos;
    public WinForms.Label lbl_Input;
    public WinForms.Label lbl_input1;
    public WinForms.Label lbl_Title_Amount;
    public WinForms.Label lbl_Title_Qty;
    public WinForms.Label lbl_Title_RealAmt;
    public WinForms.Label lblAmount;
    public WinForms.Label lblScaleQty;
    public WinForms.Label lblSeller;
    public WinForms.Label lblVIP;
    public WinForms.Label lbMoney;
    public WinForms.Label lbQty;
    public WinForms.Label lbTip;
    public WinForms.ListView lvw_Help;
    public ControlLib.KsPagePanel pcGoods;
    public ControlLib.KsPagePanel pcSmallType;
    public ControlLib.KsPagePanel pcType;
    public WinForms.Panel pnlChange;
    public WinForms.Panel pnlCommand;
    public WinForms.Panel pnlData_Footer;
    public WinForms.Panel pnlData_FooterL;
    public WinForms.Panel pnlData_FooterQty;
    public WinForms.Panel pnlData_FooterS;
    public WinForms.Panel pnlGoods;
    public WinForms.Panel pnlGoods_List;
    public WinForms.Panel pnlGoods_Scan;
    public WinForms.Panel pnlGoods_Scan_Keyb;
    public WinForms.TextBox txtBillNo;
    public WinForms.TextBox txtCardNo;
    public WinForms.TextBox txtGetQty;
    public WinForms.TextBox txtSendKey;
    public WinForms.TextBox txtSpareFs;
    public WinForms.TextBox txtVipName;
}
}
