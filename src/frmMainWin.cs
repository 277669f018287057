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
        public frmMainWin()
        {
            InitializeComponent();
        }

        #region 事务处理

        private void btnOK_Click(object sender, EventArgs e)
        {

            Boolean bFlag = false;
            decimal decQty = CommFunc.ConvertDBNullToDecimal(txtGetQty.Text.ToString());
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


        private void A_SetEnterKey()
        {
            Boolean bFlag = false;
            //常规商品输入
            if (txtSendKey.Text == "")
            {
                btnBalance_Click(null, null); return;
            }
            decimal decQty = CommFunc.ConvertDBNullToDecimal(txtGetQty.Text.ToString());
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


        private void A_SetEditRow(int hdatatype, decimal hvalue)
        {
            if (binDetail.Count < 1) return;
            DataRow dr_pos = null;
            switch (hdatatype)
            {
                case 1:
                    {
                        // 数量
                        if (!A_GetRsPos("mChanegelsj", true, 0, true, true)) return;
                        dr_pos = ((DataRowView)binDetail.Current).Row;
                        //促销、绑定销售修改
                        if (CommFunc.ConvertDBNullToInt32(dr_pos["mFDataType"]) != 1)
                        {
                            MessageBox.Show("绑定促销，不能直接修改"); return;
                        }

                        if (hvalue == 0)
                        {
                            MessageBox.Show("数量不能为0", "提示："); return;
                        }

                        

                        int intMode = CommFunc.ConvertDBNullToInt32(dr_pos["FPriceMode"]);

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
                        dr_pos["mFActualAmount"] = sFun.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(hvalue));
                        break;
                    }
                case 4:
                    {
                        //折扣
                        if (!A_GetRsPos("mOnePr_Agio", true, hvalue, true, true)) return;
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
            binDetail.EndEdit();
            A_SetCaltRow(hdatatype);
        }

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
                        DataRow dr = ((DataRowView)binDetail.Current).Row;
                        decimal iQty = CommFunc.ConvertDBNullToDecimal(dr["mFQty"]);
                        decimal iPrice = CommFunc.ConvertDBNullToDecimal(dr["mFPrice"]);
                        decimal iActualPrice = CommFunc.ConvertDBNullToDecimal(dr["mFActualPrice"]);
                        decimal a_curPrice;
                        a_curPrice = iActualPrice;
                        intFix = CommFunc.ConvertDBNullToInt32(dr["mFPromType"]);
                        if (hDataType == 1)
                        {
                            int intGiftId = Convert.ToInt32(dr["mFItemID"]);
                            a_curPrice = sFun.GetSpPrice(SysVar.iStockID, intGiftId, iQty, iPrice, iActualPrice, ref intFix);
                            dr["mFActualPrice"] = a_curPrice;
                            dr["mFPromType"] = intFix;

                        }
                        decimal a_mFDiscount = 1;
                        if (iPrice != 0)
                        {
                            a_mFDiscount = Math.Round(a_curPrice / iPrice, 2);
                            dr["mFDiscount"] = a_mFDiscount;
                        }
                        dr["mFActualAmount"] = sFun.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(iQty * a_curPrice));
                        dr["mFAmount"] = iQty * iPrice;
                        dr["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(dr["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(dr["mFActualAmount"]);
                        dr["mFReduceAmount"] = 0;
                        break;
                    case 3:
                        DataRow dr_3 = ((DataRowView)binDetail.Current).Row;
                        decimal _iQty = CommFunc.ConvertDBNullToDecimal(dr_3["mFQty"]);
                        if (_iQty != 0)
                        {
                            decimal a_mFActualAmount = CommFunc.ConvertDBNullToDecimal(dr_3["mFActualAmount"]);
                            dr_3["mFActualPrice"] = a_mFActualAmount / _iQty;
                            decimal _iPrice = CommFunc.ConvertDBNullToDecimal(dr_3["mFPrice"]);
                            if (_iPrice != 0)
                            {
                                dr_3["mFDiscount"] = Math.Round(a_mFActualAmount / _iQty / _iPrice, 2);
                            }
                        }
                        dr_3["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(dr_3["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(dr_3["mFActualAmount"]);
                        break;
                    case 4:
                        DataRow dr_4 = ((DataRowView)binDetail.Current).Row;
                        decimal drdecQty = CommFunc.ConvertDBNullToDecimal(dr_4["mFQty"]);
                        decimal drdiscQty = CommFunc.ConvertDBNullToDecimal(dr_4["mFDiscount"]);
                        decimal drdecPeQty = CommFunc.ConvertDBNullToDecimal(dr_4["mFPrice"]);
                        dr_4["mFActualPrice"] = drdecPeQty * drdiscQty;
                        dr_4["mFActualAmount"] = sFun.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(drdecPeQty * drdiscQty * drdecQty));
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
                        dr["mFActualPrice"] = CommFunc.ConvertDBNullToDecimal(dr["mFPrice"]) * CommFunc.ConvertDBNullToDecimal(dDisc);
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

        private void txtInput_KeyDown(object sender, KeyEventArgs e)
        {
            //保存数据前
            if (pnlChange.Visible)
            {
                A_SetNewBill();
            }
            switch (e.KeyValue)
            {
                case 13:        //回车
                    A_SetEnterKey();
                    break;
                case 27:        //ESC
                    btnExit_Click(null, null);
                    break;
                case 33://PageUp
                    A_setClassTo();
                    break;
                case 34: //PageDown
                    lblSeller_Click(null, null);
                    break;
                case 35://end
                    btnAmount_Click(null, null);
                    break;
                case 36://home
                    btnPrice_Click(null, null);
                    break;
                case 38: //方向上
                    binDetail.MovePrevious();
                    break;

                case 40: //方向下
                    binDetail.MoveNext();
                    break;
                case 45: //insert
                    btnOther_Click(null, null);
                    break;
                case 46: //Delete
                    btnDel_Click(null, null);
                    break;
                case 106: //*
                    btnQty_Click(null, null);
                    break;
                case 107: //+ 打印小票。
                    SysPrint sFunc0 = new SysPrint();
                    sFunc0.setPrinDataPos(txtBillNo.Text, false);
                    break;
                case 111: // /
                    btnDis_Click(null, null);
                    break;
                case 112: //F1
                    if (!A_GetRsPos("mReturnPrs", true, 0, true, true)) return;
                    A_GetHelpFrm();
                    break;
                case 113: //F2
                    if (!A_GetRsPos("mField_09", true, 0, true, true)) return;
                    A_SetBackAll();
                    break;
                case 114: //F3
                    if (!A_GetRsPos("mReturnPrs", true, 0, true, true)) return;
                    A_SetBackOne();
                    break;
                case 115: //F4	赠送
                    if (!A_GetRsPos("mPr_Largess", true, 0, true, true)) return;
                    A_SetLargess(true, true);
                    break;
                case 116: //F5
                    A_GetGoods("");
                    break;
                case 117: //F6
                    btnCancel_Click(null, null);
                    break;
                case 118: //F7
                    btnVIP_Click(null, null);
                    break;
                case 119: //F8
                    if (!A_GetRsPos("mOpenMoneyBox", true, 0, true, true)) return;
                    SysPrint sFunc = new SysPrint();
                    sFunc.OpenCashbox();
                    break;
                case 120: //F9
                    A_SetBalance(8);//快捷现金
                    break;
                case 121://F10
                    A_SetBalance(6);//快捷会员
                    break;
                case 122://F11
                    A_SetDataHand();
                    break;
                case 123://F12
                    A_GetDataHand();
                    break;
                case 187:
                    btnDisAll_Click(null, null);
                    break;
            }
        }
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
                    if (decSendKey > 999999999)
                    {
                        MessageBox.Show(this, "输入的数据超出可接受的范围!", "提示"); return;
                    }
                    if (iFlag == 5)
                    {
                        if (!A_GetRsPos("mOrderAgio", true, 0, true, true)) return;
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

                            decimal curPriceAmount = CommFunc.ConvertDBNullToDecimal(dr_pos["mFPrice"]);
                            decimal curInputAmount = CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text) / CommFunc.ConvertDBNullToDecimal(dr_pos["mFQty"]);
                            decimal curMinPriceAmout = CommFunc.ConvertDBNullToDecimal(dr_pos["minpfj"]);
                            if (curPriceAmount != 0)
                            {
                                //check min discount;
                                if (curInputAmount / curPriceAmount < curMinPriceAmout)
                                {
                                    MessageBox.Show("输入的折扣不能小于最底折扣!"); return;
                                }
                            }

                            SysFunction.A_SetUserLog("mChangeDjBz", null, null, dr_pos, "金额" + CommFunc.ConvertDBNullToString(dr_pos["mFActualAmount"]) + "改成：" + frm.txtSendKey.Text);

                            dr_pos["mFActualAmount"] = CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text);
                            dr_pos["mFActualAmount"] = sFun.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(dr_pos["mFActualAmount"]));
                            A_SetCaltRow(3);
                            break;
                        case 4:
                            //折扣
                            decimal decInput = CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text);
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

                            dr_pos["mFDiscount"] = decSendKey;
                            A_setDiscAll(decSendKey);
                            break;
                        case 6:
                            break;
                    }
                    binDetail.EndEdit();

                }
                else
                {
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

        private void A_GetVipData(int sCardID)
        {
            int intFix = 0;
            decimal viprati =1;
            string sql = "select * from VIP_UserInfo where VIP_InterID = " + sCardID.ToString();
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
                txtCardNo.Tag = sCardID;
                DataTable dt_pos = (DataTable)binDetail.DataSource;
                foreach (DataRow dr_pos in dt_pos.Rows)
                {
                    if ((CommFunc.ConvertDBNullToInt32(dr_pos["mFDataType"]) == 1 || CommFunc.ConvertDBNullToInt32(dr_pos["mFDataType"]) == 91) && CommFunc.ConvertDBNullToDecimal(dr_pos["mFDiscount2"]) == 1)
                    {

                        dr_pos["mFDiscount"] =viprati;
                        int intGiftId = Convert.ToInt32(dr_pos["mFItemID"]);
                        decimal decQty = CommFunc.ConvertDBNullToDecimal(dr_pos["mFQty"]);
                        decimal decPrice = CommFunc.ConvertDBNullToDecimal(dr_pos["mFPrice"]);
                        decimal decActualPrice = CommFunc.ConvertDBNullToDecimal(dr_pos["mFActualPrice"]);
                        intFix = CommFunc.ConvertDBNullToInt32(dr_pos["mFPromType"]);
                        SysFunction sFun = new SysFunction();

                        if (SysVar.mFScaleSpPrice == 1 || CommFunc.ConvertDBNullToInt32(dr_pos["FPriceMode"]) == 0)
                        {
                            dr_pos["mFActualPrice"] = sFun.GetSpPrice(SysVar.iStockID, intGiftId, decQty, decPrice, decActualPrice, ref intFix);
                        }

                        if (SysVar.mFScaleVipPrice == 1 || CommFunc.ConvertDBNullToInt32(dr_pos["FPriceMode"]) == 0)
                        {
                            int Vip_ID = CommFunc.ConvertDBNullToInt32(dr_pos0["mVIP_ID"]);
                            decimal decVipPrice = sFun.GetVipPrice(Vip_ID, intGiftId, decPrice, ref intFix);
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
                            if (decDiscount < decMinDisc)
                            {
                                dr_pos["mFDiscount"] = decMinDisc;
                                //修改单价
                                dr_pos["mFActualPrice"] = CommFunc.ConvertDBNullToDecimal(dr_pos["mFPrice"]) * decMinDisc;
                            }
                        }

                        decimal decRealPrice = CommFunc.ConvertDBNullToDecimal(dr_pos["mFActualPrice"]);
                        dr_pos["mFActualAmount"] = sFun.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(decQty * decRealPrice));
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

        private void A_GetVipDataUn()
        {
            decimal viprati = 1;
            int intFix = 0;//促销
            DataRow dr_pos0 = ((DataRowView)binMaster.Current).Row;
            dr_pos0["mVIP_ID"] = 0;
            lblVIP.Text = "会  员:";
            txtCardNo.Text = "";
            txtCardNo.Tag = "0";

            DataTable dt_pos = (DataTable)binDetail.DataSource;
            foreach (DataRow dr_pos in dt_pos.Rows)
            {
                if ((CommFunc.ConvertDBNullToInt32(dr_pos["mFDataType"]) == 1 || CommFunc.ConvertDBNullToInt32(dr_pos["mFDataType"]) == 91) && CommFunc.ConvertDBNullToDecimal(dr_pos["mFDiscount2"]) == 1)
                {
                    dr_pos["mFDiscount"] = viprati;

                    int intGiftId = Convert.ToInt32(dr_pos["mFItemID"]);
                    decimal decQty = CommFunc.ConvertDBNullToDecimal(dr_pos["mFQty"]);
                    decimal decPrice = CommFunc.ConvertDBNullToDecimal(dr_pos["mFPrice"]);
                    decimal decActualPrice = CommFunc.ConvertDBNullToDecimal(dr_pos["mFActualPrice"]);
                    intFix = CommFunc.ConvertDBNullToInt32(dr_pos["mFPromType"]);
                    SysFunction sFun = new SysFunction();
                    if (CommFunc.ConvertDBNullToInt32(dr_pos["FPriceMode"]) == 0)
                    {
                        dr_pos["mFActualPrice"] = decPrice;
                    }
                    if (SysVar.mFScaleSpPrice == 1 || CommFunc.ConvertDBNullToInt32(dr_pos["FPriceMode"]) == 0)
                    {
                        dr_pos["mFActualPrice"] = sFun.GetSpPrice(SysVar.iStockID, intGiftId, decQty, decPrice, decPrice, ref intFix);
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
                    dr_pos["mFActualAmount"] = sFun.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(decQty * decRealPrice));
                    dr_pos["mFAmount"] = decQty * decPrice;
                    dr_pos["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(dr_pos["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(dr_pos["mFActualAmount"]);
                    dr_pos["mFReduceAmount"] = 0;
                    //恢复券的数据类型。
                    if (CommFunc.ConvertDBNullToInt32(dr_pos["mFDataType"]) == 91) dr_pos["mFDataType"] = 1;

                }
            }
        }
        #endregion

    }
}
