/*
 * Shows a bill-save event's description on the new-bill button, which stays hidden when that
 * description is empty.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using BaseLib;
using POS.Properties;

namespace POS
{
    public partial class frmMainWin : BaseForm
    {
       
        private delegate void SetTextCallback(string text);
        public delegate void SetMemberCustDisp(string sMemberName, decimal dAmount, decimal dIntegral, int iBillState);

        void HangProcess(object sender, EventArgs e)
        {
            // Any other EventArgs type throws an InvalidCastException at this cast.
            string str = ((VipBillSaveEventArgs)e).Desc;
            btn_NewBill.Visible = false;
            btn_NewBill.Text = str;
            if (str != "")
                btn_NewBill.Visible = true;
        }
    }
}
