using System;
using System.IO.Ports;
using System.Windows.Forms;
using AxgrdesLib;
using BaseLib;
using PluSoft.Const;
using PluSoft.DB;
using PluSoft.Override;
using PluSoft.POS;
using PluSoft.Utils;
using POS.Cfg;
using POS.COM;
using POS.moto;
using POS.Properties;
using POS.QT;
using POS.UserControls;
using POS.WXPay;

namespace POS
{
    public partial class frmMainWin : BaseForm
    {
       
        private delegate void SetTextCallback(string text);
        public delegate void SetMemberCustDisp(string sMemberName, decimal dAmount, decimal dIntegral, int sBillState);

        void HangProcess(object sender, EventArgs e)
        {
            string str = ((VipBillSaveEventArgs)e).Desc;
            btn_NewBill.Visible = false;
            btn_NewBill.Text = str;
            if (str != "")
                btn_NewBill.Visible = true;
        }
    }
}
