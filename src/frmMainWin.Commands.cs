/*
 * Handles the cashier commands of the point-of-sale form: button handlers and a command dispatcher
 * open modal dialogs, then write the results into the open bill. The bill is held in two bindings,
 * binMaster for the current header row and binDetail for the DataTable of item rows, and most
 * methods read or change these. Lookups go to the local database through DataHelperLocal. Checkout
 * validates every item row and reworks gift and promotion rows through SysLargessMade before it
 * shows the settlement dialog. Returns flip the signs of quantities and amounts, and held bills
 * are read back from Temp_Pr_PosK and Temp_Pr_PosMx and then deleted. Several entry points call
 * A_SetNewBill first when pnlChange is visible, so the finished sale is cleared before the next
 * action.
 */
using BaseLib;
using ControlLib;
using Loading;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime;
using System.Threading;
using System.Windows.Forms;
using TPaySDK;

namespace POS
{
    public partial class frmMainWin : BaseForm
    {
        #region 方法

        /// <summary>
        /// Removes the member from the current bill and reprices every detail row. The header
        /// mVIP_ID goes to 0 and the member text boxes are emptied. Each row then gets discount 1,
        /// a new actual price from GetSpPrice for SysVar.iStockID, and recomputed actual, discount
        /// and list amounts, with mFReduceAmount set to 0.
        /// </summary>
        private void A_SetRecoverData()
        {
            decimal decDiscount = 1;
            // intFix is passed by ref to GetSpPrice. It is seeded with the row's current
            // mFPromType, and whatever GetSpPrice leaves in it is written back as the row's
            // promotion type.
            int intFix = 0;
            DataRow drCurrent = ((DataRowView)binMaster.Current).Row;
            drCurrent["mVIP_ID"] = 0;
            lblVIP.Text = "会  员:";
            txtCardNo.Text = "";
            txtCardNo.Tag = 0;
            txtVipName.Text = "";
            txtSpareFs.Text = "";
            DataTable dtSlaver = (DataTable)binDetail.DataSource;

            foreach (DataRow drRow in dtSlaver.Rows)
            {
                drRow["mFDiscount"] = decDiscount;
                int intItemId = Convert.ToInt32(drRow["mFItemID"]);
                decimal decQty = CommFunc.ConvertDBNullToDecimal(drRow["mFQty"]);
                decimal decPrice = CommFunc.ConvertDBNullToDecimal(drRow["mFPrice"]);
                decimal decActualPrice = CommFunc.ConvertDBNullToDecimal(drRow["mFActualPrice"]);
                intFix = CommFunc.ConvertDBNullToInt32(drRow["mFPromType"]);
                SysFunction sfSys = new SysFunction();
                drRow["mFActualPrice"] = sfSys.GetSpPrice(SysVar.iStockID, intItemId, decQty, decPrice, decActualPrice, ref intFix);
                drRow["mFPromType"] = intFix;
                // This reads back the price GetSpPrice just stored. A DBNull price counts as 0, so
                // that row's actual amount becomes 0.
                decimal decActualPrice1 = drRow["mFActualPrice"] == System.DBNull.Value ? 0 : CommFunc.ConvertDBNullToDecimal(drRow["mFActualPrice"]);
                drRow["mFActualAmount"] = sfSys.GetRealAmountRow(decQty * decActualPrice1);
                // The discount amount is the list amount minus the rounded actual amount. For
                // example, qty 2, price 10 and actual price 8 give mFAmount 20, mFActualAmount 16
                // (if GetRealAmountRow leaves 16 unchanged) and mFDisAmount 4.
                drRow["mFDisAmount"] = decQty * decPrice - CommFunc.ConvertDBNullToDecimal(drRow["mFActualAmount"]);
                drRow["mFAmount"] = decQty * decPrice;
                drRow["mFReduceAmount"] = 0;//清除
            }
        }

        /// <summary>
        /// Finds a salesperson and stores their EmID in the header's mywyID, and shows their emmc
        /// name on lblSeller. FItemFlag chooses the key. With 0, sEmpID is matched as text against
        /// emzdm. With 1, it is parsed as an integer EmID. Both filters also require emisuse = 1.
        /// </summary>
        private void A_GetEmployee(string sEmpID, int FItemFlag)
        {
            DataRow drCurrent = ((DataRowView)binMaster.Current).Row;
            drCurrent["mywyID"] = 0;
            lblSeller.Text = "营业员:";
            // The seller is cleared before this return, so passing an empty code removes the
            // salesperson from the bill.
            if (sEmpID == "") return;

            string sSql = "select * from Employee";
            if (FItemFlag == 0)
                sSql = sSql + " where emisuse = 1 and emzdm = '" + (sEmpID ?? "").Replace("'", "''") + "'";
            if (FItemFlag == 1)
            {
                int iEmpID;
                // A failed parse leaves iEmpID at 0, so non-numeric input queries EmID = 0.
                int.TryParse(sEmpID, out iEmpID);
                sSql = sSql + " where emisuse = 1 and EmID = " + iEmpID;
            }

            DataTable dt1 = DataHelperLocal.GetDataTable(sSql);
            if (dt1.Rows.Count > 0)
            {
                // Only the first returned row is used. When no row comes back, mywyID stays 0 and
                // a message is shown.
                DataRow dr = dt1.Rows[0];
                drCurrent["mywyID"] = dr["EmID"];
                lblSeller.Text = "营业员:" + dr["emmc"].ToString();
            }
            else
            {
                MessageBox.Show(this, "没此营业员,请检查!", "提示");
            }
        }

        #endregion

        /// <summary>
        /// The second argument given to A_ShowInputForm differs per button: 1 for quantity, 4 for
        /// discount and 2 for price.
        /// </summary>
        private void btnQty_Click(object sender, EventArgs e)
        {
            A_ShowInputForm("请输入数量", 1);
        }

        private void btnDis_Click(object sender, EventArgs e)
        {
            A_ShowInputForm("请输入折扣", 4);
        }

        private void btnPrice_Click(object sender, EventArgs e)
        {
            A_ShowInputForm("请输入价格", 2);
        }

        private void btnBalance_Click(object sender, EventArgs e)
        {
            A_SetBalance(0);
        }

        /// <summary>
        /// Checkout. mPayType is passed straight to frmSetBalance: the balance button sends 0 and
        /// the cash-payment command sends 8.
        /// </summary>
        private void A_SetBalance(int mPayType)
        {
            // While the change panel of the last sale is still shown, checkout starts a new bill
            // instead of settling again.
            if (pnlChange.Visible)
            {
                A_SetNewBill();
                return;
            }
            if (SysVar.iClientPosID == 0)
            {
                MessageBox.Show("没有设置本机机台号，不能结帐！");
                return;
            }
            DataRow drCurrent = ((DataRowView)binMaster.Current).Row;
            // When iSelEmpType is 1, a salesperson is required. The selection dialog opens once,
            // and checkout stops if mywyID is still 0 afterwards.
            if (SysVar.iSelEmpType == 1 && CommFunc.ConvertDBNullToInt32(drCurrent["mywyID"]) == 0)
            {
                lblSeller_Click(null, null);
                if (CommFunc.ConvertDBNullToInt32(drCurrent["mywyID"]) == 0)
                {
                    MessageBox.Show("没有选择营业员，不能结帐！");
                    return;
                }
            }

            // iItemCount is the 1-based row number quoted in the error messages.
            int iItemCount = 1;
            // Quantities are rounded to iDcPointQty places, or 6 when that is not above 0, before
            // the zero test. With 6 places, 0.0000004 rounds to 0 and is rejected.
            int iDecimalPlace = 6;
            if (SysVar.iDcPointQty > 0) iDecimalPlace = SysVar.iDcPointQty;
            DataTable dtSlaver = (DataTable)binDetail.DataSource;
            foreach (DataRow drRow in dtSlaver.Rows)
            {
                if (SysFunction.ConvertToDecimal(drRow["mFDiscount"]) < 0)
                {
                    MessageBox.Show(this, "第[" + iItemCount.ToString() + "]行的折扣不能小于0!", "错误:");
                    return;
                }
                if (Math.Round(SysFunction.ConvertToDecimal(drRow["mFQty"]), iDecimalPlace) == 0)
                {
                    MessageBox.Show(this, "第[" + iItemCount.ToString() + "]行的数量不能为0!", "错误:");
                    return;
                }
                // The sign of mFPOSType marks a row as sale or return, and the quantity sign must
                // agree with it. A positive quantity on a negative type fails, and so does a
                // negative quantity on a positive type. A type of 0 passes both tests.
                if (SysFunction.ConvertToDecimal(drRow["mFQty"]) > 0 && SysFunction.ConvertToInt(drRow["mFPOSType"]) < 0)
                {
                    MessageBox.Show(this, "第[" + iItemCount.ToString() + "]行为退货，数量不能大于0!", "错误:");
                    return;
                }
                if (SysFunction.ConvertToDecimal(drRow["mFQty"]) < 0 && SysFunction.ConvertToInt(drRow["mFPOSType"]) > 0)
                {
                    MessageBox.Show(this, "第[" + iItemCount.ToString() + "]行为销售数量，数量不能小于0!", "错误:");
                    return;
                }

                iItemCount++;
            }
            // With no rows, the loop above checks nothing, so an empty bill leaves here silently,
            // before any gift work or dialog.
            if (dtSlaver.Rows.Count == 0)
            {
                return;
            }

            int iVipID = CommFunc.ConvertDBNullToInt32(drCurrent["mVIP_ID"]);

            ///刷新数据
            SysLargessMade sysLrg = new SysLargessMade();
            // The gift steps run in this order: SetLargessSomeFor, then SetLargessSome with the
            // member and header pAmount, then a step chosen by iFSelLgType, then GetLargessSome4
            // and SetLargessPack with the header FBatchID. An iFSelLgType of 1 opens gift
            // selection without messages, and 2 calls SetLargessSome1.
            sysLrg.SetLargessSomeFor(dtSlaver);        //以前计算促销为赠品的销售金额
            sysLrg.SetLargessSome(dtSlaver, iVipID, CommFunc.ConvertDBNullToDecimal(drCurrent["pAmount"])); 

            if (SysVar.iFSelLgType == 1)
            {
                A_SetLargess(false, false);
            }
            else if (SysVar.iFSelLgType == 2)
            {
                sysLrg.SetLargessSome1(dtSlaver, iVipID, CommFunc.ConvertDBNullToDecimal(drCurrent["pAmount"]));
            }

            sysLrg.GetLargessSome4(dtSlaver);
            sysLrg.SetLargessPack(dtSlaver, CommFunc.ConvertDBNullToInt32(drCurrent["FBatchID"]));

            // The dialog gets the same DataTable objects that sit behind binMaster and binDetail,
            // so changes it makes to them are the rows this form shows.
            frmSetBalance frm = new frmSetBalance(iVipID, mPayType);
            frm.dtMaster = (DataTable)binMaster.DataSource;
            frm.dtSlaver = (DataTable)binDetail.DataSource;
            frm.txtCardNo.Text = txtCardNo.Text;
            frm.txtCardNo.Tag = txtCardNo.Tag;
            frm.Owner = this;
            // On OK, change is computed and the receipt is printed iFBillPrintPcs times when
            // iPrinMode is 0. The customer display is then updated. On any other result, the same
            // SysLargessMade instance calls SetLargessSomeUn on the detail table.
            if (frm.ShowDialog() == DialogResult.OK)
            {
                A_CalChange();
                SysPrint pt = new SysPrint();
                if (SysVar.iPrinMode == 0)
                {
                    for (int ii = 0; ii < SysVar.iFBillPrintPcs; ii++)
                    {
                        pt.setPrinDataPos(txtBillNo.Text, frm.isOpenCashBox);
                    }
                }
                A_SetMemberCustDisp(false, 1);

            }
            else
                sysLrg.SetLargessSomeUn(dtSlaver);

            frm.Dispose();
        }

        private void btnGoods_Click(object sender, EventArgs e)
        {
            A_SetGoodsSel(pnlGoods_List.Visible);
        }

        /// <summary>
        /// hType is the current visibility of the list panel, so each call swaps between list view
        /// and scan view. The single txtSendKey box is moved into whichever panel becomes visible,
        /// at the same width, and gets focus.
        /// </summary>
        private void A_SetGoodsSel(bool hType)
        {
            pnlGoods_List.Visible = !hType;
            pnlGoods_Scan.Visible = !pnlGoods_List.Visible;
            // The small footer is hidden first and is shown again only in list mode.
            pnlData_FooterS.Visible = false;
            //如果是扫描窗口
            if (pnlGoods_Scan.Visible)
            {
                // Only when sSysStyle is 2 does the large footer follow the mode: shown in scan
                // view, hidden in list view.
                if (SysVar.sSysStyle == 2) pnlData_FooterL.Visible = true;

                //把文本框加到扫描窗口
                pnlGoods_Scan_Keyb.Controls.Add(txtSendKey);
                txtSendKey.Top = 5;
                txtSendKey.Left = 2;
                txtSendKey.Width = 328;
                txtSendKey.Visible = true;
                txtSendKey.BringToFront();
                txtSendKey.Focus();

                pnlGoods.Width = pnlGoods_Scan.Width;
                // The button text names the view the next press switches to: 图形 while scanning, 扫描
                // while the list is shown.
                btnGoods.ButtonText = "图形";
            }
            else
            {
                if (SysVar.sSysStyle == 2) pnlData_FooterL.Visible = false;
                pnlData_FooterS.Visible = true;
                //加到下面
                pnlData_FooterS.Controls.Add(txtSendKey);
                txtSendKey.Left = lbl_input1.Width + 2;
                txtSendKey.Top = 5;
                txtSendKey.Width = 328;
                txtSendKey.Visible = true;
                txtSendKey.BringToFront();
                txtSendKey.Focus();

                pnlGoods.Width = 520;
                btnGoods.ButtonText = "扫描";
                // Goods categories are rebound every time the list view opens.
                BindGoodsType();
            }
        }

        /// <summary>
        /// Deletes the current detail row once A_GetRsPos approves mDeleteARow, and logs the row
        /// before removing it. Afterwards, rows are renumbered through setSlaverDtEntryNo and a
        /// neighbouring row is selected.
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            if (binDetail.Current != null)
            {
                if (!A_GetRsPos("mDeleteARow", true, 0, true, false)) return;
                // The grid row index is taken before anything is removed, so it can be used to
                // reselect a nearby row afterwards.
                int rowIndex = gridPos.SelectedCells[0].RowIndex;
                DataRow dr = ((DataRowView)binDetail.Current).Row;
                SysFunction.A_SetUserLog("mDeleteARow", (DataTable)binMaster.DataSource, null, dr, "删除行=>");
                // Rows of a pack share one mFDis_Count value, which A_SetLargessPack passes to
                // AddDataRow_Lg. Deleting a type-93 row therefore removes every row with that
                // value, not just the selected one.
                if (CommFunc.ConvertDBNullToInt32(dr["mFDataType"]) == 93)  //删除分类打包
                {
                    if (MessageBox.Show("该商品为分类打包销售，必须删除所属打包商品，确定删除吗?", "请问：", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                    {
                        return;
                    }
                    int iDisCount = CommFunc.ConvertDBNullToInt32(dr["mFDis_Count"]);
                    // Walking from the end keeps the indexes still to visit valid while rows are
                    // removed. With 5 rows, ii runs 5 to 1 and the rows checked are 4 down to 0.
                    for (int ii = (binDetail.DataSource as DataTable).Rows.Count; ii > 0; ii--)
                    {
                        if (CommFunc.ConvertDBNullToInt32((binDetail.DataSource as DataTable).Rows[ii - 1]["mFDis_Count"]) == iDisCount)
                        {
                            (binDetail.DataSource as DataTable).Rows.Remove((binDetail.DataSource as DataTable).Rows[ii - 1]);

                        }
                    }

                    // After a pack delete, rowIndex is set to the row count, so the check below
                    // moves the selection to the last remaining row.
                    rowIndex = (binDetail.DataSource as DataTable).Rows.Count;
                }
                else
                    binDetail.RemoveCurrent();

                SysClass.setSlaverDtEntryNo(binDetail.DataSource as DataTable);

                // Deleting index 3 of 4 rows leaves 3 rows, so rowIndex 3 becomes 2. Deleting the
                // only row gives -1, and nothing is selected.
                if (rowIndex == (binDetail.DataSource as DataTable).Rows.Count)  //如果超出末行，就往回移1行
                {
                    rowIndex--;
                }
                if (rowIndex >= 0)
                {
                    gridPos.Rows[rowIndex].Selected = true;
                }
            }
        }

        /// <summary>
        /// Whole-bill return. For an empty bill, or when mFRefundPosFlag is set, it hands over to
        /// A_SetDataReback(0). Otherwise it flips the sign of every row in place.
        /// </summary>
        private void A_SetBackAll()
        {
            if (pnlChange.Visible) A_SetNewBill();
            DataTable dtSlaver = (DataTable)binDetail.DataSource;
            if (dtSlaver.Rows.Count == 0 || SysVar.mFRefundPosFlag)
            {
                A_SetDataReback(0);
            }
            else
            {
                // This toggles the quantity box: 1 becomes -1, and any other value becomes 1. A
                // second call therefore turns the bill back into a sale.
                if (CommFunc.ConvertDBNullToInt32(txtGetQty.Text) == 1)
                {
                    txtGetQty.Text = "-1"; //销售数量必须小于0
                }
                else
                {
                    txtGetQty.Text = "1";
                }
                foreach (DataRow drRow in dtSlaver.Rows)
                {
                    drRow.BeginEdit();
                    drRow["mFQty"] = -CommFunc.ConvertDBNullToDecimal(drRow["mFQty"]);
                    // Every row gets the same type, the new quantity-box value, whatever its type
                    // was before.
                    drRow["mFPOSType"] = CommFunc.ConvertDBNullToInt32(txtGetQty.Text);
                    drRow["mFActualAmount"] = -CommFunc.ConvertDBNullToDecimal(drRow["mFActualAmount"]);
                    drRow["mFAmount"] = -CommFunc.ConvertDBNullToDecimal(drRow["mFAmount"]);
                    // The discount amount is recomputed from the negated values, so it changes
                    // sign too. Amount 20 and actual 16 become -20 and -16, giving -4.
                    drRow["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(drRow["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(drRow["mFActualAmount"]);
                    drRow.EndEdit();
                }
            }
        }

        /// <summary>
        /// Single-item return. With mFRefundPosFlag set, it requires checkExit to pass and then
        /// calls A_SetDataReback(1). Otherwise it flips the signs of the current row only.
        /// </summary>
        private void A_SetBackOne()
        {

            if (SysVar.mFRefundPosFlag)
            {
                if (!checkExit())
                {
                    MessageBox.Show("有未结帐的明细，不能进行单品退货操作！");
                    return;
                }
                A_SetDataReback(1);
            }
            else
            {

                if (binDetail.Current != null)
                {
                    DataRow drRow = ((DataRowView)binDetail.Current).Row;
                    drRow.BeginEdit();
                    drRow["mFQty"] = -CommFunc.ConvertDBNullToDecimal(drRow["mFQty"]);
                    // Here the type is negated from the row's own value rather than taken from the
                    // quantity box. Running it twice restores the row.
                    drRow["mFPOSType"] = -CommFunc.ConvertDBNullToDecimal(drRow["mFPOSType"]);
                    drRow["mFActualAmount"] = -CommFunc.ConvertDBNullToDecimal(drRow["mFActualAmount"]);
                    drRow["mFAmount"] = -CommFunc.ConvertDBNullToDecimal(drRow["mFAmount"]);
                    drRow["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(drRow["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(drRow["mFActualAmount"]);
                    drRow.EndEdit();
                }
            }
        }

        /// <summary>
        /// Returns true whenever the scanned code matches an active type-93 pack promotion, whether
        /// or not the pack dialog is confirmed. It returns false when type 93 is switched off or no
        /// promotion matches.
        /// </summary>
        private bool A_SetLargessPack(string sCodeBar)
        {
            // A zero at index 93 of aLargess_Type skips the database query altogether.
            if (SysVar.aLargess_Type[93] == 0) return false;
            // A promotion matches only with PLtype 93, FSaleType 0, PLKshbz 1, PLstate 1, this
            // store's PLstID, the same FPackCode, and the database server's current time within
            // BeginDate and EndDate.
            string sSql = string.Format(@"Select FPackCode from Pr_LargessK 
                where (PLtype = 93) and FSaleType = 0 and (PLKshbz = 1) and (BeginDate <= GETDATE()) AND 
                (GETDATE() <= EndDate) and (PLstate = 1) and (PLstID = {0}) and FPackCode ='{1}'"
                , SysVar.iStockID, (sCodeBar ?? "").Replace("'", "''"));
            DataTable dt = DataHelperLocal.GetDataTable(sSql);
            if (dt.Rows.Count == 0) return false;

            frmSelLargessPack frm = new frmSelLargessPack();
            frm.Owner = this;
            frm.sCodeBar = sCodeBar;
            frm.sMemberNum = txtCardNo.Text;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                DataTable dt1 = (DataTable)frm.binDetail.DataSource;
                foreach (DataRow dr in dt1.Rows)
                {
                    // Each chosen item is added with data type 93 and its mFDis_Count, the value
                    // btnDel uses to remove a whole pack together.
                    AddDataRow_Lg(dr["mFItemID"].ToString(), CommFunc.ConvertDBNullToDecimal(dr["mFQty"])
                        , CommFunc.ConvertDBNullToDecimal(dr["mFPrice"]), 93, CommFunc.ConvertDBNullToInt32(dr["mFDis_Count"]),
                        0, 0);
                }
            }
            frm.Dispose();
            return true;
        }

        /// <summary>
        /// isShowMsg controls the message about an existing gift. mGetLargessKey, together with
        /// SysVar.bGetLargessKey and a non-empty bill, turns the current row into a gift instead of
        /// opening gift selection. Checkout calls this with both flags false.
        /// </summary>
        private void A_SetLargess(bool isShowMsg, bool mGetLargessKey)
        {
            // The current row gets actual price 0, promotion type -1 and data type 0, and
            // A_SetCaltRow(2) then recalculates it. Nothing else runs on this path.
            if (SysVar.bGetLargessKey && binDetail.Count > 0&&mGetLargessKey)
            {
                DataRow mDrCur1 = ((DataRowView)binDetail.Current).Row;
                mDrCur1["mFActualPrice"] =0;
                mDrCur1["mFPromType"] = -1;
                mDrCur1["mFDataType"] = 0;
                A_SetCaltRow(2);
                return;
            }
            // When entries 0, 1 and 2 of aLargess_Type are all 0, no gift selection takes place.
            if (SysVar.aLargess_Type[0] == 0 && SysVar.aLargess_Type[1] == 0 && SysVar.aLargess_Type[2] == 0) return;
            DataTable dtSlaver = (DataTable)binDetail.DataSource;
            // mFDataType 0 is the value this method gives to gift rows. Any such row blocks a
            // second gift selection.
            DataRow[] drsLargess = dtSlaver.Select("mFDataType=0");
            if (drsLargess.Count() > 0)
            {
                if(isShowMsg)  MessageBox.Show("该单已有赠送商品，不能重复赠送!");

            }
            else
            {

                SysLargessMade sysLrg = new SysLargessMade();
                sysLrg.SetLargessData(dtSlaver);  //先删除没用的赠品
                sysLrg.SetLargessMade();
                string sSql1 =
                    @"SELECT b.KInterID, b.PLKdh, a.*, c.FNumber, c.prtm, c.prmc, c.ggxh, d.UnitName
                    FROM dbo.t_FL_LargessSets AS a INNER JOIN
                      dbo.Pr_LargessK AS b ON a.mFGroupID = b.KInterID INNER JOIN
                      dbo.ProductK AS c ON a.mFItemID = c.FItemID INNER JOIN
                      dbo.ProductUnit AS d ON c.UnitID = d.FUnitID order by b.KInterID,a.mFEntryID";
                // The set-up rows are only counted here. An empty result means the selection
                // dialog is never opened.
                DataTable dtLarg = DataHelperLocal.GetDataTable(sSql1);

                if (dtLarg.Rows.Count == 0) return;

                frmSelLargess frm = new frmSelLargess();
                frm.Owner = this;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    DataTable dt1 = frm.dtGoodsGet;
                    foreach (DataRow dr in dt1.Rows)
                    {
                        // Each chosen gift is added with data type 0 and its entry, parent and
                        // group IDs from the selection.
                        AddDataRow_Lg(dr["FItemID"].ToString(), CommFunc.ConvertDBNullToDecimal(dr["mFQty"])
                            , CommFunc.ConvertDBNullToDecimal(dr["mFPrice"]), 0,
                            CommFunc.ConvertDBNullToInt32(dr["mFEntryID"])
                            , CommFunc.ConvertDBNullToInt32(dr["mFParentID"]), CommFunc.ConvertDBNullToInt32(dr["mFGroupID"]));
                    }
                }
                frm.Dispose();
            }
        }

        private void btnVIP_Click(object sender, EventArgs e)
        {
            if (pnlChange.Visible) A_SetNewBill();
            // The current member ID is passed only when the card box has text; otherwise the
            // dialog opens with 0.
            int iID = 0;
            if (txtCardNo.Text != "")
                iID = CommFunc.ConvertDBNullToInt32(txtCardNo.Tag);
            frmSelVipUser frm = new frmSelVipUser(iID);
            frm.Owner = this;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // A positive ID from the dialog loads that member. Any other result on OK removes
                // the member through A_GetVipDataUn.
                if (frm.iVipID > 0)
                {
                    A_GetVipData(frm.iVipID);
                }
                else
                {
                    A_GetVipDataUn();
                }
            }

            frm.Dispose();
        }

        /// <summary>
        /// SetOtherID returns a command code, and the switch runs the matching action. Several
        /// cases first need A_GetRsPos to approve a named right. When that check fails, the method
        /// returns before the A_GetStatus call at the end.
        /// </summary>
        private void btnOther_Click(object sender, EventArgs e)
        {
            SysFunction sf = new SysFunction();
            switch (sf.SetOtherID(this))
            {
                case (int)Commands.SalesPrice:
                    A_GetGoodsSalePr("");
                    break;
                case (int)Commands.EmployeeSel:
                    lblSeller_Click(null, null);
                    break;
                case (int)Commands.ClassTo:
                    A_setClassTo();
                    break;
                case (int)Commands.HelpFrm:
                    // The help screen is gated by the same right name, mReturnPrs, as the
                    // single-item return.
                    if (!A_GetRsPos("mReturnPrs", true, 0, true, true)) return;
                    A_GetHelpFrm();
                    break;
                case (int)Commands.BackAll:
                    if (!A_GetRsPos("mField_09", true, 0, true, true)) return;
                    A_SetBackAll();
                    break;
                case (int)Commands.BackOne:
                    if (!A_GetRsPos("mReturnPrs", true, 0, true, true)) return;
                    A_SetBackOne();
                    break;
                case (int)Commands.CalcLargess:
                    if (!A_GetRsPos("mPr_Largess", true, 0, true, true)) return;
                    A_SetLargess(true, true);
                    break;

                case (int)Commands.GetGoods:
                    A_GetGoods("");
                    break;
                case (int)Commands.GetVipData:
                    A_GetVipUser();
                    break;

                case (int)Commands.OpenCashBox://打开钱箱
                    if (!A_GetRsPos("mOpenMoneyBox", true, 0, true, true)) return;
                    new SysPrint().OpenCashbox();
                    break;
                case (int)Commands.BalCash:      //现金支付
                    A_SetBalance(8);
                    break;
                case (int)Commands.GetPresentVIP:      //获取赠品
                    A_GetVIPPresent();
                    break;
                case (int)Commands.SetHandBill:      //挂单
                    if (!A_GetRsPos("mHanguppOrder", true, 0, true, true)) return;
                    A_SetDataHand();
                    break;
                case (int)Commands.GetHandBill:      //取单
                    A_GetDataHand();
                    break;
                case (int)Commands.StatusFrm:      //显示状态
                    A_GetStatus();
                    break;
                case (int)Commands.GridPosFrm:      //数据网格
                    A_GetGridPos();
                    break;
                case (int)Commands.StockSale:      //库存
                    A_GetStockTotal();
                    break;
                case (int)Commands.PosDataView:      //POS当日数据统计
                    A_GetPosView();
                    break;
                case (int)Commands.SundriesStore:      //物品寄存
                    frmSundriesStore frmSund = new frmSundriesStore();
                    frmSund.ShowDialog();
                    frmSund.Dispose();
                    break;
                case (int)Commands.PrintClassBill:      //补打交班单
                    frmPrintClassBill frmClass = new frmPrintClassBill();
                    frmClass.ShowDialog();
                    frmClass.Dispose();
                    break;
                case (int)Commands.PosBillReturn:      //补打小票
                    frmPosBillReturn frmBill = new frmPosBillReturn();
                    frmBill.ShowDialog();
                    frmBill.Dispose();
                    break;
            }
            // Runs after every command except those stopped by a failed right check. The StatusFrm
            // case therefore calls A_GetStatus twice.
            A_GetStatus();
        }
        //赠品界面
        private void A_GetVIPPresent()
        {
            // A member must be on the bill. Their card number, ID, name and txtSpareFs text are
            // copied into the dialog, and confirming it starts a new bill.
            if (pnlChange.Visible)
            {
                A_SetNewBill();
                return;
            }
            if (txtCardNo.Text == "")
            {
                MessageBox.Show("没有输入会员资料!");
                return;
            }
            frmSelVIPPresent frm = new frmSelVIPPresent();
            frm.txtCardNo.Text = txtCardNo.Text;
            frm.iVipID.Text = txtCardNo.Tag.ToString();
            frm.txtVipName.Text = txtVipName.Text;
            frm.txtSpareFs.Text = txtSpareFs.Text;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                A_SetNewBill();
            }
            frm.Dispose();
        }

        private void A_GetHelpFrm()
        {
            // The dialog result is not used; the form is only shown and then disposed.
            frmHelp frm = new frmHelp();
            if (frm.ShowDialog() == DialogResult.OK)
            {
            }
            frm.Dispose();
        }
        /// <summary>
        /// 如果扫描没有的话弹出列表框
        /// </summary>
        /// <param name="sKey">弹出必传参数</param>
        private void A_GetGoods(string sKey)
        {
            // sGet stays empty when the dialog is cancelled or returns no text, and then nothing
            // is added.
            string sGet = "";
            bool bQtyCal = false;
            frmGoods frm = new frmGoods();
            frm.txtKey.Text = sKey;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                sGet = frm.txtResult.Text;
            }
            frm.Dispose();
            if (sGet != "")
            {
                decimal decGetQty = CommFunc.ConvertDBNullToDecimal(txtGetQty.Text);
                // A scale reading replaces the typed quantity only while the quantity footer is
                // visible and the label parses to a positive number. A label of "1.25" makes the
                // quantity 1.25 and sets bQtyCal to true for AddDataRow.
                if (lblScaleQty.Text.Length > 0 && pnlData_FooterQty.Visible)
                {
                    decimal decScaleQty;
                    if (decimal.TryParse(lblScaleQty.Text, out decScaleQty))
                    {
                        if (decScaleQty > 0)
                        {
                            decGetQty = decScaleQty;
                            bQtyCal = true;
                        }
                    }
                }
                AddDataRow(sGet, 1, decGetQty, bQtyCal);
            }
        }

        private void A_GetStockTotal()
        {
            // Follows the same steps as A_GetGoods, but the item is picked from the stock-total
            // dialog.
            string sGet = "";
            bool bQtyCal = false;
            frmStockTotalTime frm = new frmStockTotalTime();
            frm.txtKey.Text = "";
            if (frm.ShowDialog() == DialogResult.OK)
            {
                sGet = frm.txtResult.Text;
            }
            frm.Dispose();
            if (sGet != "")
            {
                decimal decGetQty = CommFunc.ConvertDBNullToDecimal(txtGetQty.Text);
                if (lblScaleQty.Text.Length > 0 && pnlData_FooterQty.Visible)
                {
                    decimal decScaleQty;
                    if (decimal.TryParse(lblScaleQty.Text, out decScaleQty))
                    {
                        if (decScaleQty > 0)
                        {
                            decGetQty = decScaleQty;
                            bQtyCal = true;
                        }
                    }
                }
                AddDataRow(sGet, 1, decGetQty, bQtyCal);
            }
        }

        private void A_GetGoodsSalePr(string sKey)
        {
            // Follows the same steps as A_GetGoods, but the item is picked from the sales-price
            // dialog.
            string sGet = "";
            bool bQtyCal = false;
            frmGoodsSalesPr frm = new frmGoodsSalesPr();

            frm.txtKey.Text = sKey;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                sGet = frm.txtResult.Text;
            }
            frm.Dispose();
            if (sGet != "")
            {
                decimal decGetQty = CommFunc.ConvertDBNullToDecimal(txtGetQty.Text);
                if (lblScaleQty.Text.Length > 0 && pnlData_FooterQty.Visible)
                {
                    decimal decScaleQty;
                    if (decimal.TryParse(lblScaleQty.Text, out decScaleQty))
                    {
                        if (decScaleQty > 0)
                        {
                            decGetQty = decScaleQty;
                            bQtyCal = true;
                        }
                    }
                }
                AddDataRow(sGet, 1, decGetQty, bQtyCal);
            }
        }
        /// <summary>
        /// 获取会员
        /// </summary>
        private void A_GetVipUser()
        {
            // The member is loaded only on OK, and the dialog's result text is read as an integer
            // member ID.
            int iGet = 0;
            frmGetVipUser frm = new frmGetVipUser("");

            if (frm.ShowDialog() == DialogResult.OK)
            {
                iGet = CommFunc.ConvertDBNullToInt32(frm.txtResult.Text);
                A_GetVipData(iGet);
            }
            frm.Dispose();
        }

        private void A_GetPosView()
        {
            // The daily POS view opens only after A_GetRsPos approves mField_03.
            if (!A_GetRsPos("mField_03", true, 0, true, true)) return;

            frmPosView frm = new frmPosView();

            frm.ShowDialog();
            frm.Dispose();
        }

        /// <summary>
        /// Returns the new price of the latest adjustment for the item. Rows are ordered by
        /// VSPstate first and then by MEntryID, so a higher state wins over a newer entry.
        /// </summary>
        private decimal A_GetSAdjustPrice(int iGoodsID)
        {
            ///读取商品最近一次调价价格
            string sSql = string.Format(@"SELECT TOP 1 VSPMx_ndj FROM SalesPriceAdjust WHERE (MFitemID = {0}) ORDER BY VSPstate DESC, MEntryID DESC", iGoodsID);
            return CommFunc.ConvertDBNullToDecimal(DataHelperLocal.GetValue(sSql));
        }

        /// <summary>
        /// 取得最大临时单号
        /// </summary>
        private int A_GetMaxTempID()
        {
            // isnull makes an empty table give 1. A largest KInterID of 41 gives 42.
            string sSql = @"select isnull(Max(KInterID),0) + 1 from Temp_Pr_PosK";
            return Convert.ToInt32(DataHelperLocal.GetValue(sSql));
        }

        /// <summary>
        /// Restores a held bill. If checkExit fails, it refuses with a message and refocuses the
        /// entry box. On OK, it starts a new bill, loads the held header with member and
        /// salesperson names, copies the held lines into new detail rows, and deletes the held
        /// records.
        /// </summary>
        private void A_GetDataHand()
        {
            if (!checkExit())
            {
                MessageBox.Show("有未结帐的明细，不能取单！");
                txtSendKey.Focus();
                System.Threading.Thread.Sleep(100);
                return;
            }
            frmGetHandBill frm = new frmGetHandBill();
            frm.Owner = this;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                A_SetNewBill();
                // handlers is an inner join, so a held bill whose mczyID has no handlers row
                // returns nothing and is not restored. The member and employee joins are outer, so
                // a bill without either still loads.
                string sSql1 = @"SELECT Temp_Pr_PosK.*, handlers.hazdm, handlers.hamc, VIP_UserInfo.CardNo, 
                            VIP_UserInfo.UserName,Employee.emmc
                         FROM Temp_Pr_PosK INNER JOIN
                            handlers ON Temp_Pr_PosK.mczyID = handlers.haID LEFT OUTER JOIN
                            VIP_UserInfo ON Temp_Pr_PosK.mVIP_ID = VIP_UserInfo.VIP_InterID LEFT OUTER JOIN
                            Employee ON Temp_Pr_PosK.mywyID = Employee.EmID 
                        Where Temp_Pr_PosK.KInterID = " + frm.mKinterID.ToString();
                DataTable dt1 = DataHelperLocal.GetDataTable(sSql1);
                if (dt1.Rows.Count > 0)
                {
                    DataRow drHand = dt1.Rows[0];
                    lblVIP.Text = "会  员:" + CommFunc.ConvertDBNullToString(drHand["CardNo"]);
                    lblSeller.Text = "营业员:" + CommFunc.ConvertDBNullToString(drHand["emmc"]);
                    lblVIP.Text = "会  员:" + CommFunc.ConvertDBNullToString(drHand["UserName"]);
                    txtVipName.Text = CommFunc.ConvertDBNullToString(drHand["UserName"]);
                    txtCardNo.Text = CommFunc.ConvertDBNullToString(drHand["CardNo"]);
                    // The member ID is stored in Tag as a string here, and as the header mVIP_ID
                    // just below.
                    txtCardNo.Tag = CommFunc.ConvertDBNullToInt32(drHand["mVIP_ID"]).ToString();

                    DataRow drCurrent = ((DataRowView)binMaster.Current).Row;
                    drCurrent["mVIP_ID"] = CommFunc.ConvertDBNullToInt32(drHand["mVIP_ID"]);

                    DataTable dt = (DataTable)frm.gridPos.DataSource;
                    foreach (DataRow dr in dt.Rows)
                    {
                        DataRow drRow = ((DataRowView)binDetail.AddNew()).Row;
                        // Only columns present in both tables are copied. Other detail columns
                        // keep the values AddNew gave them.
                        foreach (DataColumn col in dt.Columns)
                        {
                            if (drRow.Table.Columns.Contains(col.ColumnName))
                            {
                                drRow[col.ColumnName] = dr[col.ColumnName];
                            }
                        }
                        binDetail.Position = binDetail.Count - 1;   //新行为当前行（Mono 的 AddNew 不移到新行，EndEdit 就不提交它）
                        binDetail.EndEdit();
                    }
                    // The header and its lines, linked by MInterID, are deleted in one batch, and
                    // only after all lines have been copied in.
                    string sSql = "DELETE FROM Temp_Pr_PosK WHERE KInterID =" + drHand["KInterID"] + " DELETE FROM Temp_Pr_PosMx WHERE MInterID =" + drHand["KInterID"];
                    DataHelperLocal.ExecuteSQL(sSql);

                }
            }
            frm.Dispose();
            // Totals are recalculated whether or not a held bill was picked.
            A_CalTotal();
        }

    }
}
