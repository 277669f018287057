// 临时脚手架: 仅为编译, 逐步由正式代码取代后删除
using System; using System.Data; using System.Data.SqlClient; using System.Collections.Generic;
using WinForms = System.Windows.Forms; using Collections = System.Collections; using Drawing = System.Drawing; using ComponentModel = System.ComponentModel;

namespace POS {
public partial class frmMainWin {
    public void A_CalChange() { }
    public void A_CalTotal() { }
    public void A_GetGoodsListType(int p0) { }
    public void A_GetGridPos() { }
    public bool A_GetRsPos(string p0, bool p1, decimal p2, bool p3, bool p4) { throw new System.NotImplementedException(); }
    public void A_GetStatus() { }
    public void A_SetClearData() { }
    public void A_SetMemberCustDisp(bool p0, int p1) { }
    public void A_SetNewBill() { }
    public void AddDataRow(string p0, int p1, decimal p2, bool p3) { }
    public void AddDataRow_Lg(string p0, decimal p1, decimal p2, int p3, int p4, int p5, int p6) { }
    public void BindGoodsType() { }
    public void BindPos() { }
    public void BindRsPos() { }
    private void btnExit_Click(object sender, EventArgs e) { }
    public bool checkExit() { throw new System.NotImplementedException(); }
    public DateTime dLastTime;
    public DataTable dtGoodsList;
    public event SetMemberCustDisp setMemberCustDisp;
    public void UserInit() { }
}
}
