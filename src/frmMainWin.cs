/*
 * Runs a point-of-sale checkout window. A bill header row sits in binMaster and the line rows sit
 * in binDetail; BindPos builds both empty, and lines are added as goods are scanned, typed or
 * picked from picture buttons. Keys and buttons send new codes to AddDataRow and send quantity,
 * price, amount and discount edits through A_ShowInputForm or A_SetEditRow. Those methods check a
 * right with A_GetRsPos, write the edited column and let A_SetCaltRow rebuild the current row's
 * dependent columns. Choosing or dropping a member reprices every discountable line, and
 * A_CalTotal sums the lines into the header and the on-screen totals.
 */
using System;
using System.Data;
using System.IO.Ports;
using System.Timers;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Linq;
using BaseLib;
using ControlLib;
using Loading;
using KSSecurity;
using TPaySDK;
using System.Data.SqlClient;
using System.Net.NetworkInformation;
using System.Management;

namespace POS
{
    public partial class frmMainWin : BaseLib.BaseForm
    {
        /// <summary>
        /// The order matters: rights are read before anything can call A_GetRsPos, and A_SetNewBill
        /// must run before any handler reads binMaster.Current, because the BindPos call inside it
        /// is what creates the header row.
        /// </summary>
        public frmMainWin()
        {
            InitializeComponent();
            BindRsPos();
            UserInit();
            A_SetNewBill();
        }

        #region 事务处理

        /// <summary>
        /// Takes the typed quantity unless the footer quantity panel is visible and the scale label
        /// parses to a positive number. In that case the weight replaces it and bFlag tells
        /// AddDataRow the line is weighed, so it will not be merged. Example: txtGetQty "2" with
        /// lblScaleQty "0.356" adds 0.356 with bFlag true.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {

            Boolean bFlag = false;
            decimal decQty = CommFunc.ConvertDBNullToDecimal(txtGetQty.Text);
            if (lblScaleQty.Text.Length > 0 && pnlData_FooterQty.Visible)
            {
                decimal decScaleQty;
                if (decimal.TryParse(lblScaleQty.Text, out decScaleQty))
                {
                    if (decScaleQty > 0)
                    {
                        decQty = decScaleQty;
                        bFlag = true;
                    }

                }
            }
            AddDataRow(txtSendKey.Text, 0, decQty, bFlag);



        }


        /// <summary>
        /// Enter key handling: an empty input box means the cashier wants to settle the bill.
        /// Otherwise it follows the same quantity and scale rule as btnOK_Click.
        /// </summary>
        private void A_SetEnterKey()
        {
            Boolean bFlag = false;
            //常规商品输入
            if (txtSendKey.Text == "")
            {
                // Settling is reached with null sender and args, so btnBalance_Click must not
                // depend on them.
                btnBalance_Click(null, null); return;
            }
            decimal decQty = CommFunc.ConvertDBNullToDecimal(txtGetQty.Text);
            if (lblScaleQty.Text.Length > 0 && pnlData_FooterQty.Visible)
            {
                decimal decScaleQty;
                if (decimal.TryParse(lblScaleQty.Text, out decScaleQty))
                {
                    if (decScaleQty > 0)
                    {
                        decQty = decScaleQty;
                        bFlag = true;
                    }

                }
            }
            AddDataRow(txtSendKey.Text, 0, decQty, bFlag);
        }


        /// <summary>
        /// Edits one field of the current line with a value already parsed from the input box:
        /// hdatatype 1 is quantity, 2 is unit price, 3 is line amount and 4 is discount. Each case
        /// checks its own right, then refuses lines whose mFDataType is not 1. Cases 2 to 4 also
        /// refuse lines with mFDiscount2 other than 1 and lines flagged 3 in Fcompagesflag. Every
        /// refusal returns before anything is written. Otherwise the new value is stored and
        /// A_SetCaltRow is called with the same hdatatype to derive the other columns.
        /// </summary>
        private void A_SetEditRow(int hdatatype, decimal hvalue)
        {
            // With no lines there is nothing to edit, and binDetail.Current could not be cast to a
            // row.
            if (binDetail.Count < 1) return;
            DataRow dr_pos = null;
            switch (hdatatype)
            {
                case 1:
                    {
                        // 数量
                        if (!A_GetRsPos("mChanegelsj", true, 0, true, true)) return;
                        // The edited line is whichever row the binding source currently points at,
                        // so the Up and Down keys choose the target.
                        dr_pos = ((DataRowView)binDetail.Current).Row;
                        //促销、绑定销售修改
                        if (CommFunc.ConvertDBNullToInt32(dr_pos["mFDataType"]) != 1)
                        {
                            MessageBox.Show("绑定促销，不能直接修改"); return;
                        }

                        // Zero is refused but negative quantities pass, which is how a line
                        // becomes a return (A_SetGoodsRow marks negative lines with mFPOSType -1).
                        if (hvalue == 0)
                        {
                            MessageBox.Show("数量不能为0", "提示："); return;
                        }

                        

                        int intMode = CommFunc.ConvertDBNullToInt32(dr_pos["FPriceMode"]);

                        // Only lines with price mode 0 have their decimal places checked. Weighed
                        // goods, which A_GetScaleGoods loads with FPriceMode 1, accept any
                        // precision.
                        if (intMode == 0 && !SysFunction.VerifyQtyScale(CommFunc.ConvertDBNullToDouble(hvalue), intMode))
                        {
                            MessageBox.Show("输入的数量小数位不能大于所设置的非生鲜商品数量小数位."); return;
                        }

                        dr_pos["mFQty"] = hvalue;
                        break;
                    }
                case 2:
                    {
                        //单价
                        if (!A_GetRsPos("mChangeDjBz", true, 0, true, true)) return;
                        dr_pos = ((DataRowView)binDetail.Current).Row;

                        //促销、绑定销售修改
                        if (CommFunc.ConvertDBNullToInt32(dr_pos["mFDataType"]) != 1)
                        {
                            MessageBox.Show("绑定促销，不能直接修改"); return;
                        }

                        if (CommFunc.ConvertDBNullToDecimal(dr_pos["mFDiscount2"]) != 1)
                        {
                            MessageBox.Show("不允许折扣，不能直接修改"); return;
                        }

                        if (CommFunc.ConvertDBNullToDecimal(dr_pos["Fcompagesflag"]) == 3)
                        {
                            MessageBox.Show("记次消费商品，不能修改单价"); return;
                        }

                        // The new price is turned into a ratio against the list price and compared
                        // with the line's minpfj floor. Example: mFPrice 10 and minpfj 0.8 refuse
                        // 7.5 (ratio 0.75) but accept 8. A zero list price skips the check and
                        // avoids dividing by zero.
                        decimal curMFPrice = CommFunc.ConvertDBNullToDecimal(dr_pos["mFPrice"]);
                        decimal curMinDisc = CommFunc.ConvertDBNullToDecimal(dr_pos["minpfj"]);
                        if (curMFPrice != 0)
                        {
                            if (hvalue / curMFPrice < curMinDisc)
                            {
                                MessageBox.Show("输入的折扣不能小于最低折扣");
                                return;
                            }
                        }

                        // The log is written before the change so its text can show the old actual
                        // price next to the new one.
                        SysFunction.A_SetUserLog("mChangeDjBz", null, null, dr_pos, "单价" + CommFunc.ConvertDBNullToString(dr_pos["mFActualPrice"]) + "改成：" + hvalue.ToString());


                        dr_pos["mFActualPrice"] = hvalue;
                        break;
                    }
                case 3:
                    {
                        //金额
                        if (!A_GetRsPos("mChangeDjBz", true, 0, true, true)) return;
                        dr_pos = ((DataRowView)binDetail.Current).Row;


                        //促销、绑定销售修改
                        if (CommFunc.ConvertDBNullToInt32(dr_pos["mFDataType"]) != 1)
                        {
                            MessageBox.Show("绑定促销，不能直接修改"); return;
                        }

                        if (CommFunc.ConvertDBNullToDecimal(dr_pos["mFDiscount2"]) != 1)
                        {
                            MessageBox.Show("不允许折扣，不能直接修改"); return;
                        }

                        //记次消费的商品价格不能修改
                        if (CommFunc.ConvertDBNullToDecimal(dr_pos["Fcompagesflag"]) == 3)
                        {
                            MessageBox.Show("记次消费商品，不能修改单价"); return;
                        }

                        // Here the new amount is compared with mFAmount, the line's quantity times
                        // its list price. Example: qty 2 at 10 gives 20; with minpfj 0.8, a new
                        // amount of 15 gives a ratio of 0.75 and is refused.
                        decimal curMFAmount = CommFunc.ConvertDBNullToDecimal(dr_pos["mFAmount"]);
                        decimal curMinDisc = CommFunc.ConvertDBNullToDecimal(dr_pos["minpfj"]);
                        if (curMFAmount != 0)
                        {
                            if (hvalue / curMFAmount < curMinDisc)
                            {
                                MessageBox.Show("输入的折扣不能小于最低折扣");
                                return;
                            }
                        }


                        SysFunction.A_SetUserLog("mChangeDjBz", null, null, dr_pos, "金额" + CommFunc.ConvertDBNullToString(dr_pos["mFActualAmount"]) + "改成：" + hvalue.ToString());


                        SysFunction sFun = new SysFunction();
                        // The amount goes through GetRealAmountRow before it is stored, and
                        // A_SetCaltRow(3) then works the unit price and discount back from that
                        // stored figure.
                        dr_pos["mFActualAmount"] = sFun.GetRealAmountRow(hvalue);
                        break;
                    }
                case 4:
                    {
                        //折扣
                        if (!A_GetRsPos("mOnePr_Agio", true, hvalue, true, true)) return;
                        // Unlike the other cases, the discount itself was passed to A_GetRsPos, so
                        // the user's own mMaxPr_Agio floor applies as well as the line's minpfj.
                        dr_pos = ((DataRowView)binDetail.Current).Row;

                        //促销、绑定销售修改
                        if (CommFunc.ConvertDBNullToInt32(dr_pos["mFDataType"]) != 1)
                        {
                            MessageBox.Show("绑定促销，不能直接修改"); return;
                        }

                        if (CommFunc.ConvertDBNullToDecimal(dr_pos["mFDiscount2"]) != 1)
                        {
                            MessageBox.Show("不允许折扣，不能直接修改"); return;
                        }

                        //记次消费的商品价格不能修改
                        if (CommFunc.ConvertDBNullToDecimal(dr_pos["Fcompagesflag"]) == 3)
                        {
                            MessageBox.Show("记次消费商品，不能修改单价"); return;
                        }

                        decimal decMinDisc = CommFunc.ConvertDBNullToDecimal(dr_pos["minpfj"]);
                        // The discount is compared with minpfj directly because both are already
                        // ratios of the list price, so no zero-price guard is needed.
                        if (hvalue < decMinDisc)
                        {
                            MessageBox.Show("输入的折扣不能小于最低折扣");
                            return;
                        }

                        SysFunction.A_SetUserLog("mChangeDjBz", null, null, dr_pos, "折扣" + CommFunc.ConvertDBNullToString(dr_pos["mFDiscount"]) + "改成：" + hvalue.ToString());

                        dr_pos["mFDiscount"] = hvalue;
                        break;
                    }
            }
            // The edit is committed before A_SetCaltRow reads the row back.
            binDetail.EndEdit();
            A_SetCaltRow(hdatatype);
        }

        /// <summary>
        /// Rebuilds the current line's derived columns after one field changed. hDataType has the
        /// same meaning as in A_SetEditRow. Any exception is caught and shown as a message box, so
        /// callers carry on as if nothing failed and A_CalTotal still runs after it where the
        /// caller calls it.
        /// </summary>
        private void A_SetCaltRow(int hDataType)
        {
            try
            {
                int intFix = 0;
                SysFunction sFun = new SysFunction();
                switch (hDataType)
                {
                    case 1:
                    case 2:
                        // Quantity and price edits share this branch. Example: qty 3, list 10,
                        // actual 8 gives discount 0.8, mFAmount 30, mFActualAmount
                        // GetRealAmountRow(24) and mFDisAmount 30 minus that.
                        DataRow dr = ((DataRowView)binDetail.Current).Row;
                        decimal decQty = CommFunc.ConvertDBNullToDecimal(dr["mFQty"]);
                        decimal decPrice = CommFunc.ConvertDBNullToDecimal(dr["mFPrice"]);
                        decimal decActualPrice = CommFunc.ConvertDBNullToDecimal(dr["mFActualPrice"]);
                        decimal a_curPrice;
                        a_curPrice = decActualPrice;
                        intFix = CommFunc.ConvertDBNullToInt32(dr["mFPromType"]);
                        // Only a quantity change asks GetSpPrice again, since the special price
                        // may depend on quantity. intFix carries the current mFPromType in and the
                        // chosen one out. A price edit keeps the typed price as entered.
                        if (hDataType == 1)
                        {
                            int intItemId = Convert.ToInt32(dr["mFItemID"]);
                            a_curPrice = sFun.GetSpPrice(SysVar.iStockID, intItemId, decQty, decPrice, decActualPrice, ref intFix);
                            dr["mFActualPrice"] = a_curPrice;
                            dr["mFPromType"] = intFix;

                        }
                        // When the list price is zero the stored discount is left as it was,
                        // because a ratio cannot be formed.
                        decimal a_mFDiscount = 1;
                        if (decPrice != 0)
                        {
                            a_mFDiscount = Math.Round(a_curPrice / decPrice, 2);
                            dr["mFDiscount"] = a_mFDiscount;
                        }
                        dr["mFActualAmount"] = sFun.GetRealAmountRow(decQty * a_curPrice);
                        dr["mFAmount"] = decQty * decPrice;
                        dr["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(dr["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(dr["mFActualAmount"]);
                        // Any earlier reduction on the line is dropped, because the amounts have
                        // just been rebuilt from price and quantity.
                        dr["mFReduceAmount"] = 0;
                        break;
                    case 3:
                        // An amount edit leaves quantity and list amount alone and works
                        // backwards. Example: amount 15 for qty 2 at list 10 gives actual price
                        // 7.5 and discount 0.75.
                        DataRow dr_3 = ((DataRowView)binDetail.Current).Row;
                        decimal decRowQty = CommFunc.ConvertDBNullToDecimal(dr_3["mFQty"]);
                        // A zero quantity leaves price and discount untouched; only the discount
                        // amount below is refreshed.
                        if (decRowQty != 0)
                        {
                            decimal a_mFActualAmount = CommFunc.ConvertDBNullToDecimal(dr_3["mFActualAmount"]);
                            dr_3["mFActualPrice"] = a_mFActualAmount / decRowQty;
                            decimal decRowPrice = CommFunc.ConvertDBNullToDecimal(dr_3["mFPrice"]);
                            if (decRowPrice != 0)
                            {
                                dr_3["mFDiscount"] = Math.Round(a_mFActualAmount / decRowQty / decRowPrice, 2);
                            }
                        }
                        dr_3["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(dr_3["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(dr_3["mFActualAmount"]);
                        break;
                    case 4:
                        // A discount edit derives the actual price from list price times discount.
                        // Example: list 10, discount 0.85, qty 2 gives actual price 8.5 and amount
                        // GetRealAmountRow(17). mFAmount is not rebuilt because quantity and list
                        // price did not change.
                        DataRow dr_4 = ((DataRowView)binDetail.Current).Row;
                        decimal drdecQty = CommFunc.ConvertDBNullToDecimal(dr_4["mFQty"]);
                        decimal drdecDisc = CommFunc.ConvertDBNullToDecimal(dr_4["mFDiscount"]);
                        decimal drdecPrice = CommFunc.ConvertDBNullToDecimal(dr_4["mFPrice"]);
                        dr_4["mFActualPrice"] = drdecPrice * drdecDisc;
                        dr_4["mFActualAmount"] = sFun.GetRealAmountRow(drdecPrice * drdecDisc * drdecQty);
                        dr_4["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(dr_4["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(dr_4["mFActualAmount"]);
                        break;
                }
                binDetail.EndEdit();
            }
            catch (Exception ex)
            {
                MessageBox.Show("应用程序异常！" + ex.Message, "系统消息");
            }
        }

        /// <summary>
        /// Applies one discount to every line of type 1 or 91 whose mFDiscount2 is 1. A line is
        /// changed only when its minpfj is strictly below dDisc; others are skipped without a
        /// message. Example: dDisc 0.9 on a line at list 10, qty 2 and minpfj 0.8 gives actual
        /// price 9 and amount GetRealAmountRow(18), while a line with minpfj 0.9 is left as it was.
        /// </summary>
        private void A_setDiscAll(decimal dDisc)
        {
            decimal decMinPrice = 0;
            DataTable dt = (DataTable)binDetail.DataSource;
            foreach (DataRow dr in dt.Rows)
            {
                if ((CommFunc.ConvertDBNullToInt32(dr["mFDataType"]) == 1 || CommFunc.ConvertDBNullToInt32(dr["mFDataType"]) == 91) && CommFunc.ConvertDBNullToDecimal(dr["mFDiscount2"]) == 1)
                {
                    decMinPrice = CommFunc.ConvertDBNullToDecimal(dr["minpfj"]);
                    if (decMinPrice < dDisc)
                    {
                        dr["mFDiscount"] = dDisc;
                        dr["mFActualPrice"] = CommFunc.ConvertDBNullToDecimal(dr["mFPrice"]) * dDisc;
                        // The raw amount is stored first and then replaced by its GetRealAmountRow
                        // result, so the line always keeps the rounded figure.
                        dr["mFActualAmount"] = CommFunc.ConvertDBNullToDecimal(dr["mFActualPrice"]) * CommFunc.ConvertDBNullToDecimal(dr["mFQty"]);
                        SysFunction sFun = new SysFunction();
                        dr["mFActualAmount"] = sFun.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(dr["mFActualAmount"]));
                        dr["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(dr["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(dr["mFActualAmount"]);
                        //恢复券的数据类型。
                        if (CommFunc.ConvertDBNullToInt32(dr["mFDataType"]) == 91) dr["mFDataType"] = 1;

                    }

                }

            }
        }
        #endregion

        #region 按键

        /// <summary>
        /// Maps the input box's keys to bill actions. Several keys first check a right through
        /// A_GetRsPos, and the handler returns without acting when it is refused.
        /// </summary>
        private void txtInput_KeyDown(object sender, KeyEventArgs e)
        {
            //保存数据前
            if (pnlChange.Visible)
            {
                // A visible change panel means the last bill was settled, so any key starts a
                // fresh bill before the key itself is handled. An Enter with a new code therefore
                // goes to the new bill.
                A_SetNewBill();
            }
            switch (e.KeyValue)
            {
                case (int)Keys.Enter:
                    A_SetEnterKey();
                    break;
                case (int)Keys.Escape:
                    btnExit_Click(null, null);
                    break;
                case (int)Keys.PageUp:
                    A_setClassTo();
                    break;
                case (int)Keys.PageDown:
                    lblSeller_Click(null, null);
                    break;
                case (int)Keys.End:
                    btnAmount_Click(null, null);
                    break;
                case (int)Keys.Home:
                    btnPrice_Click(null, null);
                    break;
                case (int)Keys.Up:
                    // Up and Down move the binding source, which chooses the line that later edits
                    // and deletions act on.
                    binDetail.MovePrevious();
                    break;

                case (int)Keys.Down:
                    binDetail.MoveNext();
                    break;
                case (int)Keys.Insert:
                    btnOther_Click(null, null);
                    break;
                case (int)Keys.Delete:
                    btnDel_Click(null, null);
                    break;
                case (int)Keys.Multiply:
                    btnQty_Click(null, null);
                    break;
                case (int)Keys.Add: //打印小票。
                    // The reprint uses the bill number shown in txtBillNo, which A_CalChange fills
                    // after settling.
                    new SysPrint().setPrinDataPos(txtBillNo.Text, false);
                    break;
                case (int)Keys.Divide:
                    btnDis_Click(null, null);
                    break;
                case (int)Keys.F1:
                    // F1 and F3 are gated by the same mReturnPrs right.
                    if (!A_GetRsPos("mReturnPrs", true, 0, true, true)) return;
                    A_GetHelpFrm();
                    break;
                case (int)Keys.F2:
                    if (!A_GetRsPos("mField_09", true, 0, true, true)) return;
                    A_SetBackAll();
                    break;
                case (int)Keys.F3:
                    if (!A_GetRsPos("mReturnPrs", true, 0, true, true)) return;
                    A_SetBackOne();
                    break;
                case (int)Keys.F4: //赠送
                    if (!A_GetRsPos("mPr_Largess", true, 0, true, true)) return;
                    A_SetLargess(true, true);
                    break;
                case (int)Keys.F5:
                    A_GetGoods("");
                    break;
                case (int)Keys.F6:
                    btnCancel_Click(null, null);
                    break;
                case (int)Keys.F7:
                    btnVIP_Click(null, null);
                    break;
                case (int)Keys.F8:
                    if (!A_GetRsPos("mOpenMoneyBox", true, 0, true, true)) return;
                    new SysPrint().OpenCashbox();
                    break;
                case (int)Keys.F9:
                    A_SetBalance(8);//快捷现金
                    break;
                case (int)Keys.F10:
                    A_SetBalance(6);//快捷会员
                    break;
                case (int)Keys.F11:
                    A_SetDataHand();
                    break;
                case (int)Keys.F12:
                    A_GetDataHand();
                    break;
                case (int)Keys.Oemplus:
                    btnDisAll_Click(null, null);
                    break;
            }
        }
        /// <summary>
        /// Switches the shift. Only when the shift dialog returns OK must the user sign in again;
        /// cancelling that sign-in ends the application. Rights are reloaded because a different
        /// user may now be signed in. UserInit runs on both paths so the title shows the current
        /// shift name.
        /// </summary>
        public void A_setClassTo()
        {
            //切换到另一个班次
            frmSetClass frmSC = new frmSetClass();
            frmSC.Owner = this;
            frmSC.BindData(SysVar.iClassID.ToString());
            if (frmSC.ShowDialog() == DialogResult.OK)
            {
                frmLogin frmSign = new frmLogin();
                if (frmSign.ShowDialog() != DialogResult.OK)
                {
                    Application.Exit();
                    return;
                }
                frmSign.Dispose();
                BindRsPos();
            }
            frmSC.Dispose();
            UserInit();
        }


        /// <summary>
        /// Collects a value for an edit. When the goods list is hidden and iFlag is below 6, the
        /// number already typed in txtSendKey is used: iFlag 5 discounts the whole bill and 1 to 4
        /// go to A_SetEditRow. Otherwise frmInputTxt is shown with sText as its label, and its
        /// value is applied by the switch below. Text that does not parse shows sText as the
        /// message instead.
        /// </summary>
        private void A_ShowInputForm(string sText, int iFlag)
        {
            decimal decSendKey;
            if (!pnlGoods_List.Visible && iFlag < 6)
            {
                //直接输入数量、价格、金额、折扣
                if (!decimal.TryParse(txtSendKey.Text, out decSendKey))
                {
                    MessageBox.Show(sText);
                }
                else
                {
                    // Values above 999999999 are refused before any row is touched.
                    if (decSendKey > 999999999)
                    {
                        MessageBox.Show(this, "输入的数据超出可接受的范围!", "提示"); return;
                    }
                    if (iFlag == 5)
                    {
                        if (!A_GetRsPos("mOrderAgio", true, decSendKey, true, true)) return;
                        A_setDiscAll(decSendKey);
                    }
                    else
                    {
                        A_SetEditRow(iFlag, decSendKey);
                    }
                    txtSendKey.Text = "";
                }
            }
            else
            {
                // Edit flags need a line to act on; flags 6 and 7 still open the dialog with an
                // empty bill.
                if (iFlag < 6 && binDetail.Count < 1) return;
                SysFunction sFun = new SysFunction();
                frmInputTxt frm = new frmInputTxt();
                frm.lbFlag.Text = sText;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    DataRow dr_pos = null;
                    switch (iFlag)
                    {
                        //修改原单中的数据，判断状态
                        case 1:
                            if (!A_GetRsPos("mChanegelsj", true, 0, true, true)) return;
                            dr_pos = ((DataRowView)binDetail.Current).Row;

                            //促销、绑定销售修改
                            if (CommFunc.ConvertDBNullToInt32(dr_pos["mFDataType"]) != 1)
                            {
                                MessageBox.Show("打包促销，不能直接修改"); return;
                            }
                            // The quantity from the dialog goes through the same zero check as in
                            // A_SetEditRow, but not through the decimal-place check.
                            if (CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text) == 0)
                            {
                                MessageBox.Show("数量不能为0", "提示："); return;
                            }
                            // GetPriceRecover is given the row before the new quantity is stored,
                            // and A_SetCaltRow(1) then reprices it for that quantity.
                            sFun.GetPriceRecover(dr_pos);
                            dr_pos["mFQty"] = CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text);
                            A_SetCaltRow(1);
                            break;
                        case 2:
                            //单价
                            if (!A_GetRsPos("mChangeDjBz", true, 0, true, true)) return;
                            dr_pos = ((DataRowView)binDetail.Current).Row;


                            //促销、绑定销售修改
                            if (CommFunc.ConvertDBNullToInt32(dr_pos["mFDataType"]) != 1)
                            {
                                MessageBox.Show("打包促销，不能直接修改"); return;
                            }

                            if (CommFunc.ConvertDBNullToDecimal(dr_pos["mFDiscount2"]) != 1)
                            {
                                MessageBox.Show("不允许折扣，不能直接修改"); return;
                            }

                            //记次消费的商品价格不能修改
                            if (CommFunc.ConvertDBNullToDecimal(dr_pos["Fcompagesflag"]) == 3)
                            {
                                MessageBox.Show("记次消费商品，不能修改单价"); return;
                            }

                            // Same floor rule as in A_SetEditRow: new price divided by list price
                            // must not fall below minpfj. Example: list 10 and minpfj 0.8 refuse
                            // 7.5.
                            decimal curMFPrice = CommFunc.ConvertDBNullToDecimal(dr_pos["mFPrice"]);
                            decimal curInputPrice = CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text);
                            decimal curMinDisc = CommFunc.ConvertDBNullToDecimal(dr_pos["minpfj"]);
                            if (curMFPrice != 0)
                            {
                                if (curInputPrice / curMFPrice < curMinDisc)
                                {
                                    MessageBox.Show("输入的折扣不能小于最底折扣!"); return;
                                }
                            }

                            SysFunction.A_SetUserLog("mChangeDjBz", null, null, dr_pos, "单价" + CommFunc.ConvertDBNullToString(dr_pos["mFActualPrice"]) + "改成：" + frm.txtSendKey.Text);
                            dr_pos["mFActualPrice"] = CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text);
                            A_SetCaltRow(2);
                            break;
                        case 3:
                            //金额
                            if (!A_GetRsPos("mChangeDjBz", true, 0, true, true)) return;
                            dr_pos = ((DataRowView)binDetail.Current).Row;

                            //促销、绑定销售修改
                            if (CommFunc.ConvertDBNullToInt32(dr_pos["mFDataType"]) != 1)
                            {
                                MessageBox.Show("打包促销，不能直接修改"); return;
                            }

                            if (CommFunc.ConvertDBNullToDecimal(dr_pos["mFDiscount2"]) != 1)
                            {
                                MessageBox.Show("不允许折扣，不能直接修改"); return;
                            }

                            //记次消费的商品价格不能修改
                            if (CommFunc.ConvertDBNullToDecimal(dr_pos["Fcompagesflag"]) == 3)
                            {
                                MessageBox.Show("记次消费商品，不能修改单价"); return;
                            }

                            decimal curAmtMFPrice = CommFunc.ConvertDBNullToDecimal(dr_pos["mFPrice"]);
                            // The new amount is divided by the quantity to get an implied unit
                            // price, which is then compared like a price edit. Example: 15 over
                            // qty 2 gives 7.5; against list 10 that is 0.75, refused when minpfj
                            // is 0.8.
                            decimal curAmtInputPrice = CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text) / CommFunc.ConvertDBNullToDecimal(dr_pos["mFQty"]);
                            decimal curAmtMinDisc = CommFunc.ConvertDBNullToDecimal(dr_pos["minpfj"]);
                            if (curAmtMFPrice != 0)
                            {
                                //check min discount;
                                if (curAmtInputPrice / curAmtMFPrice < curAmtMinDisc)
                                {
                                    MessageBox.Show("输入的折扣不能小于最底折扣!"); return;
                                }
                            }

                            SysFunction.A_SetUserLog("mChangeDjBz", null, null, dr_pos, "金额" + CommFunc.ConvertDBNullToString(dr_pos["mFActualAmount"]) + "改成：" + frm.txtSendKey.Text);

                            // The typed amount is stored and then replaced by its GetRealAmountRow
                            // result, and A_SetCaltRow(3) derives price and discount from that.
                            dr_pos["mFActualAmount"] = CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text);
                            dr_pos["mFActualAmount"] = sFun.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(dr_pos["mFActualAmount"]));
                            A_SetCaltRow(3);
                            break;
                        case 4:
                            //折扣
                            decimal decInput = CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text);
                            // The typed discount is handed to the right check, so the user's own
                            // discount floor is enforced before the line's minpfj.
                            if (!A_GetRsPos("mOnePr_Agio", true, decInput, true, true)) return;
                            dr_pos = ((DataRowView)binDetail.Current).Row;

                            //促销、绑定销售修改
                            if (CommFunc.ConvertDBNullToInt32(dr_pos["mFDataType"]) != 1)
                            {
                                MessageBox.Show("打包促销，不能直接修改"); return;
                            }

                            if (CommFunc.ConvertDBNullToDecimal(dr_pos["mFDiscount2"]) != 1)
                            {
                                MessageBox.Show("不允许折扣，不能直接修改"); return;
                            }

                            //记次消费的商品价格不能修改
                            if (CommFunc.ConvertDBNullToDecimal(dr_pos["Fcompagesflag"]) == 3)
                            {
                                MessageBox.Show("记次消费商品，不能修改单价"); return;
                            }

                            decimal decMinDisc = CommFunc.ConvertDBNullToDecimal(dr_pos["minpfj"]);
                            if (CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text) < decMinDisc)
                            {
                                MessageBox.Show("输入的折扣不能小于最底折扣!"); return;
                            }

                            SysFunction.A_SetUserLog("mOnePr_Agio", null, null, dr_pos, "折扣" + CommFunc.ConvertDBNullToString(dr_pos["mFDiscount"]) + "改成：" + frm.txtSendKey.Text);

                            dr_pos["mFDiscount"] = CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text);
                            A_SetCaltRow(4);
                            break;
                        case 5:
                            //全单折扣 
                            decimal curInputAgio5 = CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text);
                            // The whole-bill discount is checked against the mOrderAgio right with
                            // the typed value. The current line must still pass the usual line
                            // restrictions before anything changes.
                            if (!A_GetRsPos("mOrderAgio", true, curInputAgio5, true, true)) return;

                            decSendKey = CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text);
                            dr_pos = ((DataRowView)binDetail.Current).Row;
                            //促销、绑定销售修改
                            if (CommFunc.ConvertDBNullToInt32(dr_pos["mFDataType"]) != 1)
                            {
                                MessageBox.Show("打包促销，不能直接修改"); return;
                            }

                            if (CommFunc.ConvertDBNullToDecimal(dr_pos["mFDiscount2"]) != 1)
                            {
                                MessageBox.Show("不允许折扣，不能直接修改"); return;
                            }

                            //记次消费的商品价格不能修改
                            if (CommFunc.ConvertDBNullToDecimal(dr_pos["Fcompagesflag"]) == 3)
                            {
                                MessageBox.Show("记次消费商品，不能修改单价"); return;
                            }

                            SysFunction.A_SetUserLog("mOrderAgio", null, null, dr_pos, "整单折扣" + CommFunc.ConvertDBNullToString(dr_pos["mFDiscount"]) + "改成：" + CommFunc.ConvertDBNullToString(decSendKey));

                            // The current line's discount is written here and A_setDiscAll then
                            // applies the same value to every eligible line under its minpfj rule.
                            dr_pos["mFDiscount"] = decSendKey;
                            A_setDiscAll(decSendKey);
                            break;
                        case 6:
                            break;
                    }
                    // Commits whatever the chosen case wrote; flag 6 reaches this with nothing
                    // changed.
                    binDetail.EndEdit();

                }
                else
                {
                    // Cancelling the dialog with flag 7 while a member card is set offers to drop
                    // the member through A_SetRecoverData.
                    if (iFlag == 7)
                    {
                        if (txtCardNo.Text != "")
                        {
                            if (MessageBox.Show("要取消会员选择吗?", "请问：", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                            {
                                A_SetRecoverData();
                            }
                        }
                    }
                }
                frm.Dispose();
            }
        }

        /// <summary>
        /// Attaches a member to the bill and reprices its lines. If VIP_UserInfo has no row for the
        /// id, only a message is shown. Otherwise the member id goes into the header and the name,
        /// mSpareFs and card number are shown. Each line of type 1 or 91 with mFDiscount2 1 is then
        /// priced from the special price and the member price, whichever is lower. Example: list
        /// 10, special 9, member 8.5 and minpfj 0.9 give discount 0.85, which is raised to 0.9, so
        /// the actual price is 9.
        /// </summary>
        private void A_GetVipData(int iVipID)
        {
            int intFix = 0;
            decimal viprati =1;
            // The id is an int, so only digits are placed into the query text.
            string sql = "select * from VIP_UserInfo where VIP_InterID = " + iVipID.ToString();
            System.Data.DataTable dt = DataHelperLocal.GetDataTable(sql);
            if (dt.Rows.Count > 0)
            {
                DataRow rsVip = dt.Rows[0];
                DataRow dr_pos0 = ((DataRowView)binMaster.Current).Row;
                viprati = CommFunc.ConvertDBNullToDecimal(rsVip["VIPagio"]);
                dr_pos0["mVIP_ID"] = rsVip["VIP_InterID"];
                lblVIP.Text = "会  员:" + rsVip["UserName"].ToString();
                txtVipName.Text = rsVip["UserName"].ToString();
                txtSpareFs.Text = rsVip["mSpareFs"].ToString();
                txtCardNo.Text = rsVip["CardNo"].ToString();
                // The member id is kept in the card box's Tag, which other code reads back to know
                // which member is set.
                txtCardNo.Tag = iVipID;
                DataTable dt_pos = (DataTable)binDetail.DataSource;
                foreach (DataRow dr_pos in dt_pos.Rows)
                {
                    if ((CommFunc.ConvertDBNullToInt32(dr_pos["mFDataType"]) == 1 || CommFunc.ConvertDBNullToInt32(dr_pos["mFDataType"]) == 91) && CommFunc.ConvertDBNullToDecimal(dr_pos["mFDiscount2"]) == 1)
                    {

                        // VIPagio is written first and stays only for lines whose list price is
                        // zero; otherwise the discount is recomputed from the final actual price
                        // further down.
                        dr_pos["mFDiscount"] =viprati;
                        int intItemId = Convert.ToInt32(dr_pos["mFItemID"]);
                        decimal decQty = CommFunc.ConvertDBNullToDecimal(dr_pos["mFQty"]);
                        decimal decPrice = CommFunc.ConvertDBNullToDecimal(dr_pos["mFPrice"]);
                        decimal decActualPrice = CommFunc.ConvertDBNullToDecimal(dr_pos["mFActualPrice"]);
                        intFix = CommFunc.ConvertDBNullToInt32(dr_pos["mFPromType"]);
                        SysFunction sFun = new SysFunction();

                        // The special price is asked for only when mFScaleSpPrice is 1 or the line
                        // has price mode 0; weighed lines otherwise keep their current price.
                        if (SysVar.mFScaleSpPrice == 1 || CommFunc.ConvertDBNullToInt32(dr_pos["FPriceMode"]) == 0)
                        {
                            dr_pos["mFActualPrice"] = sFun.GetSpPrice(SysVar.iStockID, intItemId, decQty, decPrice, decActualPrice, ref intFix);
                        }

                        if (SysVar.mFScaleVipPrice == 1 || CommFunc.ConvertDBNullToInt32(dr_pos["FPriceMode"]) == 0)
                        {
                            // The member id is read back from the header row that was just set
                            // above.
                            int Vip_ID = CommFunc.ConvertDBNullToInt32(dr_pos0["mVIP_ID"]);
                            decimal decVipPrice = sFun.GetVipPrice(Vip_ID, intItemId, decPrice, ref intFix);
                            // A member price replaces the current one only when it is positive and
                            // lower, so a zero or missing member price never raises or zeroes a
                            // line.
                            if (decVipPrice < CommFunc.ConvertDBNullToDecimal(dr_pos["mFActualPrice"]) && decVipPrice > 0)
                            {
                                dr_pos["mFActualPrice"] = decVipPrice;
                            }
                        }
                        if (CommFunc.ConvertDBNullToDecimal(dr_pos["mFPrice"]) != 0)
                        {
                            dr_pos["mFDiscount"] = Math.Round((CommFunc.ConvertDBNullToDecimal(dr_pos["mFActualPrice"]) / CommFunc.ConvertDBNullToDecimal(dr_pos["mFPrice"])), 2);
                            viprati = CommFunc.ConvertDBNullToDecimal(dr_pos["mFDiscount"]);
                        //检查最底折扣

                            decimal decDiscount = CommFunc.ConvertDBNullToDecimal(dr_pos["mFDiscount"]);
                            decimal decMinDisc = CommFunc.ConvertDBNullToDecimal(dr_pos["minpfj"]);
                            // Clamping to minpfj sets both the discount and the actual price, so
                            // the line never sells under its floor. Example: list 10, discount
                            // 0.85, floor 0.9 gives actual price 9.
                            if (decDiscount < decMinDisc)
                            {
                                dr_pos["mFDiscount"] = decMinDisc;
                                //修改单价
                                dr_pos["mFActualPrice"] = CommFunc.ConvertDBNullToDecimal(dr_pos["mFPrice"]) * decMinDisc;
                            }
                        }

                        decimal decRealPrice = CommFunc.ConvertDBNullToDecimal(dr_pos["mFActualPrice"]);
                        // The amounts are rebuilt from the final actual price. mFAmount is
                        // recomputed from list price so the discount amount matches, and any line
                        // reduction is dropped.
                        dr_pos["mFActualAmount"] = sFun.GetRealAmountRow(decQty * decRealPrice);
                        dr_pos["mFAmount"] = decQty * decPrice;
                        dr_pos["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(dr_pos["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(dr_pos["mFActualAmount"]);
                        dr_pos["mFReduceAmount"] = 0;
                        //恢复券的数据类型。
                        if (CommFunc.ConvertDBNullToInt32(dr_pos["mFDataType"]) == 91) dr_pos["mFDataType"] = 1;

                    }
                }
            }
            else
            {
                MessageBox.Show(this, "没此会员卡号,请检查!", "提示");
            }
        }

        /// <summary>
        /// Removes the member from the bill. The header id and member boxes are cleared, then the
        /// same eligible lines are repriced without member prices: actual price goes back to list,
        /// the special price is applied, and the result is clamped to minpfj as in A_GetVipData.
        /// </summary>
        private void A_GetVipDataUn()
        {
            decimal viprati = 1;
            int intFix = 0;//促销
            DataRow dr_pos0 = ((DataRowView)binMaster.Current).Row;
            dr_pos0["mVIP_ID"] = 0;
            lblVIP.Text = "会  员:";
            txtCardNo.Text = "";
            txtCardNo.Tag = "0";
            txtVipName.Text = "";
            txtSpareFs.Text = "";

            DataTable dt_pos = (DataTable)binDetail.DataSource;
            foreach (DataRow dr_pos in dt_pos.Rows)
            {
                if ((CommFunc.ConvertDBNullToInt32(dr_pos["mFDataType"]) == 1 || CommFunc.ConvertDBNullToInt32(dr_pos["mFDataType"]) == 91) && CommFunc.ConvertDBNullToDecimal(dr_pos["mFDiscount2"]) == 1)
                {
                    dr_pos["mFDiscount"] = viprati;

                    int intItemId = Convert.ToInt32(dr_pos["mFItemID"]);
                    decimal decQty = CommFunc.ConvertDBNullToDecimal(dr_pos["mFQty"]);
                    decimal decPrice = CommFunc.ConvertDBNullToDecimal(dr_pos["mFPrice"]);
                    decimal decActualPrice = CommFunc.ConvertDBNullToDecimal(dr_pos["mFActualPrice"]);
                    intFix = CommFunc.ConvertDBNullToInt32(dr_pos["mFPromType"]);
                    SysFunction sFun = new SysFunction();
                    if (SysVar.mFScaleVipPrice == 1 || CommFunc.ConvertDBNullToInt32(dr_pos["FPriceMode"]) == 0)
                    {
                        // Resetting to the list price first removes any member price that
                        // A_GetVipData may have placed on the line.
                        dr_pos["mFActualPrice"] = decPrice;
                    }
                    if (SysVar.mFScaleSpPrice == 1 || CommFunc.ConvertDBNullToInt32(dr_pos["FPriceMode"]) == 0)
                    {
                        // The list price is passed as both base and current price, so the special
                        // price is worked out from list and not from the member price still held
                        // in the row; the returned promotion type is stored.
                        dr_pos["mFActualPrice"] = sFun.GetSpPrice(SysVar.iStockID, intItemId, decQty, decPrice, decPrice, ref intFix);
                        dr_pos["mFPromType"] = intFix;
                    }

                    if (CommFunc.ConvertDBNullToDecimal(dr_pos["mFPrice"]) != 0)
                    {
                        dr_pos["mFDiscount"] = Math.Round((CommFunc.ConvertDBNullToDecimal(dr_pos["mFActualPrice"]) / CommFunc.ConvertDBNullToDecimal(dr_pos["mFPrice"])), 2);
                        viprati = CommFunc.ConvertDBNullToDecimal(dr_pos["mFDiscount"]);
                        //检查最底折扣

                        decimal decDiscount = CommFunc.ConvertDBNullToDecimal(dr_pos["mFDiscount"]);
                        decimal decMinDisc = CommFunc.ConvertDBNullToDecimal(dr_pos["minpfj"]);
                        if (decDiscount < decMinDisc)
                        {
                            dr_pos["mFDiscount"] = decMinDisc;
                            //修改单价
                            dr_pos["mFActualPrice"] = CommFunc.ConvertDBNullToDecimal(dr_pos["mFPrice"]) * decMinDisc;
                        }
                    }

                    decimal decRealPrice = CommFunc.ConvertDBNullToDecimal(dr_pos["mFActualPrice"]);
                    // Amounts are rebuilt exactly as in A_GetVipData, with the reduction reset to
                    // 0.
                    dr_pos["mFActualAmount"] = sFun.GetRealAmountRow(decQty * decRealPrice);
                    dr_pos["mFAmount"] = decQty * decPrice;
                    dr_pos["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(dr_pos["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(dr_pos["mFActualAmount"]);
                    dr_pos["mFReduceAmount"] = 0;
                    //恢复券的数据类型。
                    if (CommFunc.ConvertDBNullToInt32(dr_pos["mFDataType"]) == 91) dr_pos["mFDataType"] = 1;

                }
            }
        }
        #endregion

        #region 单据、商品行

        public DateTime dLastTime;
        public DataTable dtGoodsList;
        /// <summary>
        /// Raised by A_SetMemberCustDisp with a display name, an amount, a points value and a bill
        /// state; nothing is sent when no handler is attached.
        /// </summary>
        public event SetMemberCustDisp setMemberCustDisp;
        /// <summary>
        /// One row of true or false rights columns for the signed-in user's group, loaded by
        /// BindRsPos and read by A_GetRsPos.
        /// </summary>
        private DataTable dtRsPos;          //当前用户的前台权限(ha_RestrictPos)
        /// <summary>
        /// Filled by UserInit and shown in the window title by A_GetStatus.
        /// </summary>
        private string sClassName = "";     //当前班次名称

        /// <summary>
        /// 窗体第一次显示：界面样式、数据网格、状态栏
        /// </summary>
        protected override void FormShowed(object sender, EventArgs e)
        {
            // Style, grid fonts and the title are set once the form is on screen, and focus goes
            // to the scan box so input can start at once.
            base.FormShowed(sender, e);
            A_GetSysStyle();
            A_GetGridPos();
            A_GetStatus();
            txtSendKey.Focus();
        }

        /// <summary>
        /// 新建空的单头(Pr_PosK)、明细(挂单明细的列)
        /// </summary>
        public void BindPos()
        {
            // The WHERE 1 = 0 query returns only the Pr_PosK columns, so the header table starts
            // with the right schema and no rows. FBatchID is added when the table lacks it because
            // the header row below writes it.
            DataTable dtMaster = DataHelperLocal.GetDataTable("SELECT * FROM Pr_PosK WHERE 1 = 0").Clone();
            if (!dtMaster.Columns.Contains("FBatchID")) dtMaster.Columns.Add("FBatchID", typeof(int));
            DataRow dr = dtMaster.NewRow();
            // KInterID 0 marks a header not yet stored. The cashier, till and shift ids are copied
            // from SysVar at creation, so a shift change applies from the next new bill.
            dr["KInterID"] = 0;
            dr["PPOSDate"] = DateTime.Now;
            dr["PAmount"] = 0;
            dr["PRealAmount"] = 0;
            dr["PDisAmount"] = 0;
            dr["PReduceAmount"] = 0;
            dr["mVIP_ID"] = 0;
            dr["mczyID"] = SysVar.iUserID;
            dr["mywyID"] = 0;
            dr["mposID"] = SysVar.iClientPosID;
            dr["mClassID"] = SysVar.iClassID;
            dr["FSourceInterID"] = 0;
            dr["FBatchID"] = Convert.ToInt32(SysFunction.GetTimeStamp());
            dtMaster.Rows.Add(dr);

            // The line table takes its columns from Temp_Pr_PosMx. The extra int columns are added
            // when missing because A_SetGoodsRow and AddDataRow_Lg write them.
            DataTable dtDetail = DataHelperLocal.GetDataTable("SELECT * FROM Temp_Pr_PosMx WHERE 1 = 0").Clone();
            foreach (string sCol in new string[] { "FPriceMode", "FCompagesFlag", "mFEntryID", "mFParentID", "mFGroupID" })
            {
                if (!dtDetail.Columns.Contains(sCol)) dtDetail.Columns.Add(sCol, typeof(int));
            }
            // Rebinding replaces both tables, so any lines of the previous bill that were not
            // saved elsewhere are dropped here.
            binMaster.DataSource = dtMaster;
            binDetail.DataSource = dtDetail;
            A_CalTotal();
        }

        /// <summary>
        /// Starts an empty bill: hides the change panel so keys act normally again, rebuilds the
        /// tables, clears member, seller and input, and tells the customer display that a new bill
        /// has begun.
        /// </summary>
        public void A_SetNewBill()
        {
            pnlChange.Visible = false;
            BindPos();
            A_SetClearData();
            A_SetMemberCustDisp(true, 0);
            txtSendKey.Focus();
        }

        /// <summary>
        /// 清除会员、营业员及输入
        /// </summary>
        public void A_SetClearData()
        {
            // Clears the member and seller on the header and resets the quantity box to 1, so the
            // next scan defaults to one unit.
            DataRow dr = ((DataRowView)binMaster.Current).Row;
            dr["mVIP_ID"] = 0;
            dr["mywyID"] = 0;
            lblVIP.Text = "会  员:";
            lblSeller.Text = "营业员:";
            txtCardNo.Text = "";
            txtCardNo.Tag = 0;
            txtVipName.Text = "";
            txtSpareFs.Text = "";
            txtSendKey.Text = "";
            txtGetQty.Text = "1";
            A_CalTotal();
        }

        /// <summary>
        /// 合计数量、金额、应收
        /// </summary>
        public void A_CalTotal()
        {
            // Sums the lines into the header and the labels, and quietly returns if the tables are
            // not bound yet. Deleted rows are skipped because their values cannot be read.
            // Example: lines of qty 2 and 1 with list amounts 20 and 5 and actual amounts 18 and 5
            // give qty 3, PAmount 25, PRealAmount GetRealAmount(23) and PDisAmount 25 minus that.
            DataTable dt = binDetail.DataSource as DataTable;
            DataRowView drv = binMaster.Current as DataRowView;
            if (dt == null || drv == null) return;
            decimal dQty = 0, dAmount = 0, dRealAmount = 0;
            foreach (DataRow dr in dt.Rows)
            {
                if (dr.RowState == DataRowState.Deleted) continue;
                dQty += CommFunc.ConvertDBNullToDecimal(dr["mFQty"]);
                dAmount += CommFunc.ConvertDBNullToDecimal(dr["mFAmount"]);
                dRealAmount += CommFunc.ConvertDBNullToDecimal(dr["mFActualAmount"]);
            }
            // Rounding is applied to the bill total after the per-line rounding, so the header can
            // differ slightly from the plain sum.
            dRealAmount = new SysFunction().GetRealAmount(dRealAmount);
            drv.Row["PAmount"] = dAmount;
            drv.Row["PRealAmount"] = dRealAmount;
            drv.Row["PDisAmount"] = dAmount - dRealAmount;
            // "0.###" shows up to three decimals, so a weight like 0.356 is visible while whole
            // quantities show as "3".
            lbQty.Text = dQty.ToString("0.###");
            lblAmount.Text = dAmount.ToString("0.00");
            lbMoney.Text = dRealAmount.ToString("0.00");
            // The display receives the amount due with code 3; AddDataRow uses code 1 for a new
            // line's price and A_CalChange uses 4 for change.
            new SysClass().SetLedShow(lbMoney.Text, 3);
        }

        /// <summary>
        /// 结帐后显示找零
        /// </summary>
        public void A_CalChange()
        {
            // Runs after settling, when the header already holds PBillNo and PChangeAmount.
            // Showing the change panel is what lets the next key start a new bill and lets
            // checkExit allow leaving.
            DataRow dr = ((DataRowView)binMaster.Current).Row;
            if (CommFunc.ConvertDBNullToString(dr["PBillNo"]) != "") txtBillNo.Text = dr["PBillNo"].ToString();
            decimal dChange = CommFunc.ConvertDBNullToDecimal(dr["PChangeAmount"]);
            lblChange.Text = dChange.ToString("0.00");
            pnlChange.Visible = true;
            pnlChange.BringToFront();
            new SysClass().SetLedShow(dChange.ToString("0.00"), 4);
        }

        /// <summary>
        /// 客显：会员名称、金额、积分；bNewBill 为新单(来宾、0)
        /// </summary>
        public void A_SetMemberCustDisp(bool bNewBill, int iBillState)
        {
            // Without a subscriber nothing is sent.
            if (setMemberCustDisp == null) return;
            // A new bill, or one without a member card, shows as a guest: the amount is 0 for a
            // new bill and the current lbMoney figure otherwise.
            if (bNewBill || txtCardNo.Text == "")
            {
                setMemberCustDisp("来宾", bNewBill ? 0 : CommFunc.ConvertDBNullToDecimal(lbMoney.Text), 0, iBillState);
                return;
            }
            DataRow dr = ((DataRowView)binMaster.Current).Row;
            // The member's amount and points come from the header row, so it must already hold
            // PRealAmount and VIP_Integral.
            setMemberCustDisp(txtVipName.Text, CommFunc.ConvertDBNullToDecimal(dr["PRealAmount"]),
                CommFunc.ConvertDBNullToDecimal(dr["VIP_Integral"]), iBillState);
        }

        /// <summary>
        /// 没有未结帐的明细时可以退出
        /// </summary>
        public bool checkExit()
        {
            // Leaving is allowed when the bill was just settled, when no line table is bound or
            // when it has no rows.
            DataTable dt = binDetail.DataSource as DataTable;
            return pnlChange.Visible || dt == null || dt.Rows.Count == 0;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            if (!checkExit())
            {
                MessageBox.Show("有未结帐的明细，不能退出，请取消单据数据后退出！");
                txtSendKey.Focus();
                return;
            }
            // Environment.Exit ends the process at once with the current exit code, without
            // closing the forms one by one.
            Environment.Exit(Environment.ExitCode);
        }

        /// <summary>
        /// 输入的数量，电子秤有重量时取重量
        /// </summary>
        private decimal A_GetInputQty(ref bool bScale)
        {
            // Same rule as btnOK_Click: a positive weight from the visible scale panel replaces
            // the typed quantity. bScale is only ever set to true, so callers must start it as
            // false.
            decimal decQty = CommFunc.ConvertDBNullToDecimal(txtGetQty.Text);
            decimal decScaleQty;
            if (lblScaleQty.Text.Length > 0 && pnlData_FooterQty.Visible && decimal.TryParse(lblScaleQty.Text, out decScaleQty) && decScaleQty > 0)
            {
                decQty = decScaleQty;
                bScale = true;
            }
            return decQty;
        }

        /// <summary>
        /// The text ends with "AND " so every caller must append one more condition. The isuse
        /// filter keeps goods whose isuse is positive and not 3. AddDataRow_Lg removes this filter
        /// by replacing the exact text, so both must change together.
        /// </summary>
        private const string sGoodsSql = @"SELECT a.*, b.UnitName FROM ProductK AS a LEFT OUTER JOIN ProductUnit AS b ON a.UnitID = b.FUnitID
                WHERE (a.isuse > 0) AND (a.isuse <> 3) AND ";

        /// <summary>
        /// 秤码(13位, 2开头)：第3～7位为商品编码, 第8～12位为重量(克, 两位小数设置时为十克), 第13位校验
        /// </summary>
        private DataTable A_GetScaleGoods(string sCode, ref decimal decQty)
        {
            // Only 13-digit codes starting with 2 are read as scale codes, and the check digit is
            // tested only when iCodeBarVerify is 1. Example: in "2012345001506" the goods part is
            // "12345" and the weight part is "00150". That gives 0.15 when iScaleConvert is not 2,
            // or 1.5 when it is 2.
            if (sCode.Length != 13 || sCode[0] != '2' || !sCode.All(char.IsDigit)) return null;
            if (SysVar.iCodeBarVerify == 1 && !SysFunction.GetCodeBarVerify(sCode)) return null;
            string sNumber = sCode.Substring(2, 5);
            // Every character was checked to be a digit, so int.Parse cannot fail here. It drops
            // leading zeros, letting "00123" match Przdm 123 while FNumber must match the five
            // characters. Only goods with FPriceMode 1 are found.
            DataTable dt = DataHelperLocal.GetDataTable(sGoodsSql + string.Format("(a.FPriceMode = 1) AND (a.FNumber = '{0}' OR a.Przdm = {1})", sNumber, int.Parse(sNumber)));
            if (dt.Rows.Count == 0) return null;
            decQty = int.Parse(sCode.Substring(7, 5)) / (SysVar.iScaleConvert == 2 ? 100m : 1000m);
            return dt;
        }

        /// <summary>
        /// 加一行商品：hKeyType 0 为编码/条码(含秤码、分类打包码)，1 为商品内码
        /// </summary>
        public void AddDataRow(string sKey, int hKeyType, decimal decQty, bool bScale)
        {
            // Adds one line for a typed code (hKeyType 0) or an item id (hKeyType 1). Codes are
            // tried first as a pack code, then as barcode or number, then as a scale code. A code
            // that still finds nothing opens the goods search with that code, while an id that
            // finds nothing shows a message. Lines of the same item may be merged. Otherwise the
            // price is worked out from the adjust price or lsj, then the special price, then the
            // member price, and clamped to the wholesale-based floor.
            sKey = (sKey ?? "").Trim();
            if (sKey == "") return;
            // Scanning after a settled bill first starts a new bill.
            if (pnlChange.Visible) A_SetNewBill();
            // A zero quantity counts as one unit.
            if (decQty == 0) decQty = 1;
            DataTable dt;
            if (hKeyType == 1)
            {
                int iItemID;
                // An id that does not parse leaves iItemID at 0.
                int.TryParse(sKey, out iItemID);
                dt = DataHelperLocal.GetDataTable(sGoodsSql + "a.FItemID = " + iItemID);
            }
            else
            {
                if (A_SetLargessPack(sKey))
                {
                    txtSendKey.Text = "";
                    return;
                }
                // Single quotes are doubled so the key stays a literal in the query. When several
                // goods share a code, ORDER BY makes the lowest FItemID win because only the first
                // row is used.
                dt = DataHelperLocal.GetDataTable(sGoodsSql + string.Format("(a.prtm = '{0}' OR a.FNumber = '{0}') ORDER BY a.FItemID", sKey.Replace("'", "''")));
                if (dt.Rows.Count == 0)
                {
                    decimal decScaleQty = 0;
                    DataTable dtScale = A_GetScaleGoods(sKey, ref decScaleQty);
                    if (dtScale != null)
                    {
                        dt = dtScale;
                        // The sign of the typed quantity is kept on the weight. Example: -1 with a
                        // weight of 0.15 gives -0.15, a weighed return.
                        decQty = decQty < 0 ? -decScaleQty : decScaleQty;
                        bScale = true;
                    }
                }
            }
            // The box is cleared before the not-found branch, so the search gets the key only
            // through its argument.
            txtSendKey.Text = "";
            if (dt.Rows.Count == 0)
            {
                if (hKeyType == 0) A_GetGoods(sKey);
                else MessageBox.Show(this, "没有此商品,请检查!", "提示");
                return;
            }
            DataRow drGoods = dt.Rows[0];
            int iItemID1 = CommFunc.ConvertDBNullToInt32(drGoods["FItemID"]);
            int iPriceMode = CommFunc.ConvertDBNullToInt32(drGoods["FPriceMode"]);
            DataTable dtDetail = (DataTable)binDetail.DataSource;

            //合并相同商品的行
            if (SysVar.bMergedRowFlag && !bScale)
            {
                foreach (DataRow drOld in dtDetail.Rows)
                {
                    if (CommFunc.ConvertDBNullToInt32(drOld["mFItemID"]) == iItemID1 && CommFunc.ConvertDBNullToInt32(drOld["mFDataType"]) == 1
                        && Math.Sign(CommFunc.ConvertDBNullToDecimal(drOld["mFQty"])) == Math.Sign(decQty))
                    {
                        // The position is moved first because A_SetCaltRow reprices
                        // binDetail.Current.
                        A_SetGridRow(dtDetail.Rows.IndexOf(drOld));
                        drOld["mFQty"] = CommFunc.ConvertDBNullToDecimal(drOld["mFQty"]) + decQty;
                        A_SetCaltRow(1);
                        A_CalTotal();
                        return;
                    }
                }
            }

            SysFunction sFun = new SysFunction();
            // The price log is emptied before GetSpPrice and GetVipPrice run for this line.
            SysVar.sGetPriceLog = "";
            int intFix = 0;
            decimal decPrice = A_GetSAdjustPrice(iItemID1);  //有调价时以最近调价代替零售价
            // A zero adjust price counts as no adjustment, so the goods' lsj is used.
            if (decPrice == 0) decPrice = CommFunc.ConvertDBNullToDecimal(drGoods["lsj"]);
            decimal decActualPrice = decPrice;
            if (SysVar.mFScaleSpPrice == 1 || iPriceMode == 0)
                decActualPrice = sFun.GetSpPrice(SysVar.iStockID, iItemID1, decQty, decPrice, decPrice, ref intFix);
            int iVipID = CommFunc.ConvertDBNullToInt32(((DataRowView)binMaster.Current).Row["mVIP_ID"]);
            if (iVipID > 0 && (SysVar.mFScaleVipPrice == 1 || iPriceMode == 0))
            {
                // A copy of the promotion type is used so the member pricing result is kept only
                // when its price wins.
                int intVipFix = intFix;
                decimal decVipPrice = sFun.GetVipPrice(iVipID, iItemID1, decPrice, ref intVipFix);
                if (decVipPrice < decActualPrice && decVipPrice > 0)
                {
                    decActualPrice = decVipPrice;
                    intFix = intVipFix;
                }
            }
            //最低折扣：不低于批发价
            decimal decMinDisc = 0;
            // The floor exists only when the list price is not zero and pfj is positive; otherwise
            // it stays 0 and nothing is clamped. Example: lsj 10 and pfj 7 give 0.7, so a special
            // price of 6.5 is raised to 7.
            if (decPrice != 0 && CommFunc.ConvertDBNullToDecimal(drGoods["pfj"]) > 0)
                decMinDisc = Math.Round(CommFunc.ConvertDBNullToDecimal(drGoods["pfj"]) / decPrice, 2);
            if (decPrice != 0 && decActualPrice / decPrice < decMinDisc) decActualPrice = decPrice * decMinDisc;

            DataRow dr = dtDetail.NewRow();
            // The common columns are filled first; the type, promotion, mFDiscount2 1 and floor
            // that follow are what make this an ordinary line open to edits and bill discounts.
            A_SetGoodsRow(dr, drGoods, decQty, decPrice, decActualPrice);
            dr["mFDataType"] = 1;
            dr["mFPromType"] = intFix;
            dr["mFDiscount2"] = 1;
            dr["minpfj"] = decMinDisc;
            dtDetail.Rows.Add(dr);
            // The new row is last, so Count - 1 after adding selects it.
            A_SetGridRow(binDetail.Count - 1);
            new SysClass().SetLedShow(decActualPrice.ToString("0.00"), 1);
            A_CalTotal();
        }

        /// <summary>
        /// 当前行：表格中选中
        /// </summary>
        private void A_SetGridRow(int iRow)
        {
            // The binding position is set before the range check, so the current line moves even
            // when the grid has fewer rows; the grid highlight is changed only for a valid index.
            binDetail.Position = iRow;
            if (iRow < 0 || iRow >= gridPos.Rows.Count) return;
            gridPos.ClearSelection();
            gridPos.Rows[iRow].Selected = true;
        }

        /// <summary>
        /// 商品行的公共列
        /// </summary>
        private void A_SetGoodsRow(DataRow dr, DataRow drGoods, decimal decQty, decimal decPrice, decimal decActualPrice)
        {
            // Fills the columns shared by normal, gift and pack lines from the goods row and the
            // header. The caller sets type, promotion and floor afterwards. Example: qty 2, list
            // 10 and actual 9 give discount 0.9, mFAmount 20 and mFDisAmount 20 minus
            // GetRealAmountRow(18).
            DataRow drMaster = ((DataRowView)binMaster.Current).Row;
            dr["MInterID"] = drMaster["KInterID"];
            // The row is not in the table yet, so Count + 1 numbers it after the existing lines:
            // the first line gets 1.
            dr["mEntryNO"] = dr.Table.Rows.Count + 1;
            dr["mFItemID"] = drGoods["FItemID"];
            dr["mFNumber"] = drGoods["FNumber"];
            dr["mFCode"] = drGoods["prtm"];
            dr["mFName"] = drGoods["prmc"];
            dr["ggxh"] = drGoods["ggxh"];
            dr["mUnitName"] = drGoods["UnitName"];
            dr["mF_Przdm"] = drGoods["Przdm"];
            dr["mFUnitID"] = drGoods["UnitID"];
            dr["mFUnitXS"] = drGoods["UnitXS"];
            dr["mlb_ID"] = drGoods["prlbID"];
            dr["mPrB_ID"] = drGoods["mPrB_ID"];
            dr["FPriceMode"] = CommFunc.ConvertDBNullToInt32(drGoods["FPriceMode"]);
            dr["FCompagesFlag"] = CommFunc.ConvertDBNullToInt32(drGoods["Fcompagesflag"]);
            // The seller id is copied from the header, so only lines added after a seller is
            // chosen carry it.
            dr["mFEmItemID"] = CommFunc.ConvertDBNullToInt32(drMaster["mywyID"]);
            // mFPOSType records the sign of the quantity: -1 for a return, 1 otherwise.
            dr["mFPOSType"] = decQty < 0 ? -1 : 1;
            dr["mFQty"] = decQty;
            dr["mFPrice"] = decPrice;
            dr["mFActualPrice"] = decActualPrice;
            dr["mFDiscount"] = decPrice == 0 ? 1 : Math.Round(decActualPrice / decPrice, 2);
            dr["mFAmount"] = decQty * decPrice;
            dr["mFActualAmount"] = new SysFunction().GetRealAmountRow(decQty * decActualPrice);
            dr["mFDisAmount"] = decQty * decPrice - CommFunc.ConvertDBNullToDecimal(dr["mFActualAmount"]);
            dr["mFReduceAmount"] = 0;
            dr["mFCostPrice"] = 0;
            dr["mFDis_Count"] = 0;
            dr["mFScEntryID"] = 0;
            dr["mFUpload"] = 0;
            dr["Mx_UpBz"] = 0;
            dr["mFSendForFlag"] = 0;
        }

        /// <summary>
        /// 加赠品行(hDataType 0)或分类打包行(93, iEntryID 为打包单号)
        /// </summary>
        public void AddDataRow_Lg(string sItemID, decimal decQty, decimal decPrice, int hDataType, int iEntryID, int iParentID, int iGroupID)
        {
            // Adds a gift line or a pack line without merging and without special or member
            // prices. mFDiscount2 0 and minpfj 0 keep these lines out of line edits, whole-bill
            // discounts and member repricing, which all require mFDiscount2 1.
            int iItemID;
            int.TryParse(sItemID, out iItemID);
            // The isuse filter is cut out of the shared text, so a gift or pack line still loads
            // goods that are hidden from normal scanning.
            DataTable dt = DataHelperLocal.GetDataTable(sGoodsSql.Replace("(a.isuse > 0) AND (a.isuse <> 3) AND ", "") + "a.FItemID = " + iItemID);
            if (dt.Rows.Count == 0) return;
            DataTable dtDetail = (DataTable)binDetail.DataSource;
            DataRow dr = dtDetail.NewRow();
            // A pack line uses the given price as its list price, so its discount is 1. Other
            // lines keep lsj as list price. Example: a gift at price 0 over lsj 10 gets discount 0
            // and a discount amount equal to the full list amount.
            decimal decRetail = hDataType == 93 ? decPrice : CommFunc.ConvertDBNullToDecimal(dt.Rows[0]["lsj"]);
            A_SetGoodsRow(dr, dt.Rows[0], decQty, decRetail, decPrice);
            dr["mFDataType"] = hDataType;
            dr["mFDiscount2"] = 0;
            dr["minpfj"] = 0;
            if (hDataType == 93)
            {
                // A pack line keeps its pack entry in mFDis_Count; other lines get promotion type
                // -1 and the entry, parent and group ids in their own columns.
                dr["mFDis_Count"] = iEntryID;
                dr["mFPromType"] = 0;
            }
            else
            {
                dr["mFPromType"] = -1;
                dr["mFEntryID"] = iEntryID;
                dr["mFParentID"] = iParentID;
                dr["mFGroupID"] = iGroupID;
            }
            dtDetail.Rows.Add(dr);
            A_SetGridRow(binDetail.Count - 1);
            A_CalTotal();
        }

        #endregion

        #region 权限、状态

        /// <summary>
        /// 读取当前用户的前台权限
        /// </summary>
        public void BindRsPos()
        {
            // Rights come through the user's group. If none are found, CheckUserRight is called
            // and the query is tried once more. It may still be empty, in which case each check
            // fails unless someone authorises.
            dtRsPos = A_GetRsTable("b.haID = " + SysVar.iUserID);
            if (dtRsPos.Rows.Count == 0)
            {
                new SysClass().CheckUserRight(SysVar.iUserID);
                dtRsPos = A_GetRsTable("b.haID = " + SysVar.iUserID);
            }
        }

        private DataTable A_GetRsTable(string sWhere)
        {
            // The rights row is found through the handler's group id. sWhere is placed into the
            // SQL as given, so callers escape their own values.
            return DataHelperLocal.GetDataTable(@"SELECT a.* FROM ha_RestrictPos AS a INNER JOIN handlers AS b ON a.MPos_haID = b.ha_grID
                WHERE " + sWhere);
        }

        /// <summary>
        /// Reads only the first rights row. A right is granted when its column exists and is true,
        /// and when the value is 0 or less, or mMaxPr_Agio is 0 or less, or the value reaches
        /// mMaxPr_Agio. Example: with 0.8, a discount of 0.75 fails, 0.85 passes and 0 passes,
        /// which is how rights that carry no discount are checked.
        /// </summary>
        private static bool A_HasRight(DataTable dt, string sKey, decimal dValue)
        {
            if (dt == null || dt.Rows.Count == 0 || !dt.Columns.Contains(sKey)) return false;
            DataRow dr = dt.Rows[0];
            if (!CommFunc.ConvertDBNullToBool(dr[sKey])) return false;
            //折扣不能低于权限的最低折扣
            decimal dMinAgio = CommFunc.ConvertDBNullToDecimal(dr["mMaxPr_Agio"]);
            return dValue <= 0 || dMinAgio <= 0 || dValue >= dMinAgio;
        }

        /// <summary>
        /// 权限检查：sKey 为 ha_RestrictPos 的权限列，dValue 为要检查的折扣；
        /// bAuthorize 为没有权限时可由有权限者刷权限条码授权，bLog 为记录操作日志
        /// </summary>
        public bool A_GetRsPos(string sKey, bool bShowMsg, decimal dValue, bool bAuthorize, bool bLog)
        {
            // Checks one right for the signed-in user. When refused and bAuthorize is set, another
            // handler can scan their rights barcode, and their group's rights are tested instead.
            // Success can be written to t_UserLog; refusal can show a message that names the
            // discount range when a value was given.
            if (dtRsPos == null) BindRsPos();
            bool bRight = A_HasRight(dtRsPos, sKey, dValue);
            int iUserID = SysVar.iUserID;
            if (!bRight && bAuthorize)
            {
                DataTable dtPara = DataHelperLocal.GetDataTable("SELECT * FROM Parameter_Pos");
                // The authorisation prompt appears only when Parameter_Pos has mFGetRightType
                // above 0; the first parameter row is read, so the table must hold one.
                if (dtPara.Columns.Contains("mFGetRightType") && CommFunc.ConvertDBNullToInt32(dtPara.Rows[0]["mFGetRightType"]) > 0)
                {
                    frmInputKey frm = new frmInputKey();
                    frm.Owner = this;
                    frm.Text = "权限授权";
                    frm.lbFlag.Text = "没有此权限，请刷授权人的权限条码:";
                    if (frm.ShowDialog() == DialogResult.OK && frm.txtSendKey.Text.Trim() != "")
                    {
                        DataTable dtAuth = A_GetRsTable("b.FRightCodeBar = '" + frm.txtSendKey.Text.Trim().Replace("'", "''") + "'");
                        bRight = A_HasRight(dtAuth, sKey, dValue);
                        // After a successful authorisation the log records the authoriser's id
                        // instead of the cashier's.
                        if (bRight) iUserID = CommFunc.ConvertDBNullToInt32(DataHelperLocal.GetValue("SELECT haID FROM handlers WHERE FRightCodeBar = '"
                            + frm.txtSendKey.Text.Trim().Replace("'", "''") + "'"));
                    }
                    frm.Dispose();
                }
            }
            if (!bRight)
            {
                // Refusals show a different text when a discount value was part of the check.
                if (bShowMsg) MessageBox.Show(this, dValue > 0 ? "没有此权限或折扣超出权限范围!" : "没有此权限!", "提示");
                return false;
            }
            if (bLog)
                DataHelperLocal.ExecuteSQL(string.Format("INSERT INTO t_UserLog(FUserID, FDate, FKey) VALUES ({0}, GETDATE(), '{1}')", iUserID, sKey.Replace("'", "''")));
            return true;
        }

        /// <summary>
        /// 收银员、班次显示
        /// </summary>
        public void UserInit()
        {
            // A shift id with no Pr_PosClass row leaves the name empty, and the title then shows a
            // blank shift.
            sClassName = CommFunc.ConvertDBNullToString(DataHelperLocal.GetValue("SELECT mClassName FROM Pr_PosClass WHERE KInterID = " + SysVar.iClassID));
            A_GetStatus();
        }

        /// <summary>
        /// 状态：收银员、班次、机台、联网状态
        /// </summary>
        public void A_GetStatus()
        {
            // Any exception from the network check counts as offline.
            try
            {
                RmoWebService.GetRmoState(true);
            }
            catch
            {
                SysVar.NetState = false;
            }
            // The title says online only when the web service is enabled and the last state check
            // succeeded; otherwise it shows offline.
            Text = string.Format("收银员:{0} {1}  班次:{2}  机台:{3}  {4}", SysVar.sUCode, SysVar.sUName, sClassName, SysVar.sPosNumber,
                SysVar.bWebServiceFlag && SysVar.NetState ? "联网" : "脱机");
        }

        /// <summary>
        /// 数据网格的字体、行高(DBGridEh_Seek)
        /// </summary>
        public void A_GetGridPos()
        {
            // Only the first DBGridEh_Seek row by FItemID is used. Sizes of zero or less keep the
            // designer fonts, and the height columns are read only when the table has them.
            DataTable dt = DataHelperLocal.GetDataTable("SELECT * FROM DBGridEh_Seek ORDER BY FItemID");
            if (dt.Rows.Count == 0) return;
            DataRow dr = dt.Rows[0];
            int iHeadSize = CommFunc.ConvertDBNullToInt32(dr["KFont_Size"]);
            int iRowSize = CommFunc.ConvertDBNullToInt32(dr["MFont_Size"]);
            if (iHeadSize > 0) gridPos.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(gridPos.Font.FontFamily, iHeadSize);
            if (iRowSize > 0) gridPos.DefaultCellStyle.Font = new System.Drawing.Font(gridPos.Font.FontFamily, iRowSize);
            if (dt.Columns.Contains("FHdsHeight") && CommFunc.ConvertDBNullToInt32(dr["FHdsHeight"]) > 0)
            {
                gridPos.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                gridPos.ColumnHeadersHeight = CommFunc.ConvertDBNullToInt32(dr["FHdsHeight"]);
            }
            if (dt.Columns.Contains("FRowHeight") && CommFunc.ConvertDBNullToInt32(dr["FRowHeight"]) > 0)
            {
                gridPos.RowTemplate.Height = CommFunc.ConvertDBNullToInt32(dr["FRowHeight"]);
                // RowTemplate affects only rows added later, so existing rows are resized here
                // too.
                foreach (DataGridViewRow row in gridPos.Rows) row.Height = gridPos.RowTemplate.Height;
            }
        }

        #endregion

        #region 图形选择商品

        private Button A_NewButton(string sText, EventHandler click)
        {
            // Every picture-panel button gets the same fixed size; the handler passed in holds
            // which category or item it stands for.
            Button btn = new Button() { Text = sText, Width = 120, Height = 60 };
            btn.Click += click;
            return btn;
        }

        /// <summary>
        /// 大类(顶级分类)
        /// </summary>
        public void BindGoodsType()
        {
            // Top categories are those with lb_fl null or 0. Each button loads that category's
            // subcategories, and the first category is shown at start. With no categories, -1 is
            // passed on.
            DataTable dt = DataHelperLocal.GetDataTable("SELECT LB_ID, lb_mc FROM ProductLb WHERE ISNULL(lb_fl, 0) = 0 ORDER BY lb_zdm");
            System.Collections.Generic.List<Control> items = new System.Collections.Generic.List<Control>();
            foreach (DataRow dr in dt.Rows)
            {
                // The id is copied into a local each pass so every button's lambda holds its own
                // category.
                int iID = CommFunc.ConvertDBNullToInt32(dr["LB_ID"]);
                items.Add(A_NewButton(dr["lb_mc"].ToString(), (s, e) => A_BindSmallType(iID)));
            }
            pcType.SetItems(items);
            A_BindSmallType(dt.Rows.Count > 0 ? CommFunc.ConvertDBNullToInt32(dt.Rows[0]["LB_ID"]) : -1);
        }

        /// <summary>
        /// 小类(大类的下级)
        /// </summary>
        private void A_BindSmallType(int iBigID)
        {
            // Lists the children of a category, leaving out the category itself. The first child's
            // goods are shown; with no children, the goods of the category itself are shown.
            DataTable dt = DataHelperLocal.GetDataTable("SELECT LB_ID, lb_mc FROM ProductLb WHERE lb_fl = " + iBigID + " AND LB_ID <> " + iBigID + " ORDER BY lb_zdm");
            System.Collections.Generic.List<Control> items = new System.Collections.Generic.List<Control>();
            foreach (DataRow dr in dt.Rows)
            {
                int iID = CommFunc.ConvertDBNullToInt32(dr["LB_ID"]);
                items.Add(A_NewButton(dr["lb_mc"].ToString(), (s, e) => A_BindGoods(iID)));
            }
            pcSmallType.SetItems(items);
            A_BindGoods(dt.Rows.Count > 0 ? CommFunc.ConvertDBNullToInt32(dt.Rows[0]["LB_ID"]) : iBigID);
        }

        /// <summary>
        /// 分类(含下级分类)的商品，点击加到单据
        /// </summary>
        private void A_BindGoods(int iTypeID)
        {
            // Goods in the category or in its direct children are listed, with the same isuse
            // filter as scanning, each button showing name and lsj.
            DataTable dt = DataHelperLocal.GetDataTable(string.Format(@"SELECT FItemID, prmc, lsj FROM ProductK WHERE (isuse > 0) AND (isuse <> 3)
                AND (prlbID = {0} OR prlbID IN (SELECT LB_ID FROM ProductLb WHERE lb_fl = {0})) ORDER BY FNumber", iTypeID));
            System.Collections.Generic.List<Control> items = new System.Collections.Generic.List<Control>();
            foreach (DataRow dr in dt.Rows)
            {
                string sID = dr["FItemID"].ToString();
                // The quantity and scale weight are read when the button is clicked, not when it
                // is built, and the line is added by item id.
                items.Add(A_NewButton(dr["prmc"] + "\r\n" + CommFunc.ConvertDBNullToDecimal(dr["lsj"]).ToString("0.00"), (s, e) =>
                {
                    bool bScale = false;
                    decimal decQty = A_GetInputQty(ref bScale);
                    AddDataRow(sID, 1, decQty, bScale);
                }));
            }
            pcGoods.SetItems(items);
        }

        /// <summary>
        /// 商品列表的列(iType 1：编码、条码、名称、规格、单位；其它只有名称)
        /// </summary>
        public void A_GetGoodsListType(int iType)
        {
            // Rebuilds the goods list columns. Type 1 shows number, barcode, name, spec and unit;
            // other types show only the name. The item id column is always added but hidden, so
            // code can read it from the selected row.
            DGV_GoodsList.AutoGenerateColumns = false;
            DGV_GoodsList.Columns.Clear();
            string[,] cols = { { "FItemID", "内码" }, { "FNumber", "编码" }, { "prtm", "条码" }, { "prmc", "名称" }, { "ggxh", "规格" }, { "UnitName", "单位" } };
            for (int i = 0; i < cols.GetLength(0); i++)
            {
                if (iType != 1 && i > 0 && i != 3) continue;
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn() { Name = cols[i, 0], DataPropertyName = cols[i, 0], HeaderText = cols[i, 1] };
                col.Visible = i > 0;
                DGV_GoodsList.Columns.Add(col);
            }
            DGV_GoodsList.ReadOnly = true;
            DGV_GoodsList.AllowUserToAddRows = false;
            DGV_GoodsList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            DGV_GoodsList.DataSource = binGoodsList;
        }

        #endregion

    }
}
