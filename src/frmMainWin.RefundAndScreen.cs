/*
 * Handles the refund, held-bill and input parts of the POS main window. It also loads screen
 * layout from Parameter_Pos and watches for online orders. A refund by original bill number loads
 * whatever quantity of each line has not yet been returned, as negative rows. It then either hands
 * the bill to the mobile-payment return form or copies those rows into binDetail. Holding a bill
 * copies binMaster and binDetail into the Temp_Pr_PosK and Temp_Pr_PosMx tables and starts a new
 * bill. Online-order polling starts on a background thread but creates its hidden exchange form on
 * the UI thread through Invoke. That form's new-bill event updates btn_NewBill.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Media;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Newtonsoft.Json;
using System.Management;

namespace POS
{
    public partial class frmMainWin : BaseLib.BaseForm
    {
        #region 退货
        /// <summary>
        /// With mRefundType 0, bills matching the third-party conditions go through the
        /// mobile-payment return path. Any other value always copies the remaining lines into the
        /// current bill.
        /// </summary>
        private void A_SetDataReback(int mRefundType)
        {
            frmInputKey frm = new frmInputKey();
            frm.Owner = this;
            frm.Text = "按单退货";
            frm.lbFlag.Text = "请输入退货的原始单号:";
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The current bill is reset before the lookup, so it is cleared even when the
                // entered bill number is not found.
                A_SetNewBill();
                string sBillNo = frm.txtSendKey.Text;
                frm.Dispose();
                // Quotes are doubled to keep the entered number inside the SQL literal. The join
                // to refund bills does not filter anything, and only Rows[0]'s KInterID is used
                // afterwards.
                string strSQL = string.Format(@"SELECT dbo.Pr_PosK.KInterID
                        FROM dbo.Pr_PosK LEFT OUTER JOIN
                          (SELECT FSourceInterID FROM dbo.Pr_PosK AS a
                            WHERE (PRealAmount <= 0)) AS b ON dbo.Pr_PosK.KInterID = b.FSourceInterID
                        WHERE (dbo.Pr_PosK.PBillNo = '{0}')", sBillNo.Replace("'", "''"));
                DataTable dtData = DataHelperLocal.GetDataTable(strSQL);
                if (dtData.Rows.Count == 0)
                {
                    MessageBox.Show("退货的单据不存在！");
                    return;
                }
                // Subquery c sums the negated quantities of earlier refund lines per source line
                // (mFScEntryID), giving the quantity already returned. For example, if 5 were sold
                // and 2 were refunded earlier (stored as -2), the row gets mFQty -3 and mFAmount
                // -3*mFPrice. Fully returned lines are dropped by the WHERE, and mFScEntryID is
                // set to the sold line's MEntryID so the new row points back at it.
                strSQL = string.Format(@"SELECT a.MEntryID, a.MInterID, a.mEntryNO, a.mFItemID, a.mF_Przdm, a.mFUnitID, -(a.mFQty - ISNULL(c.mFQty, 0)) AS mFQty, 
                                a.mFPrice, a.mFDiscount, a.mFDisAmount, a.mFActualPrice, -(a.mFQty - ISNULL(c.mFQty, 0))*a.mFPrice as mFAmount, 
                                -((a.mFQty - ISNULL(c.mFQty, 0))*a.mFActualPrice) as mFActualAmount, -a.mFReduceAmount as mFReduceAmount, a.mFCostPrice, 
                                a.mFDiscount2, a.mFUnitXS, a.mFUpload, a.mFDis_Count, a.Mx_UpBz, -1 as mFPOSType, -1 as mFDataType, a.mlb_ID, a.minpfj, a.mFEmItemID, 
                                a.mFPromType, a.FCompagesFlag, a.MEntryID as mFScEntryID, b.KInterID, b.PBillNo, b.mVIP_ID, v.CardNo, v.UserName, g.FNumber AS mFNumber, 
                                g.prtm AS mFCode, g.prmc AS mFName, g.ggxh, u.UnitName AS mUnitName
                                FROM dbo.Pr_PosMx AS a INNER JOIN
                                dbo.Pr_PosK AS b ON a.MInterID = b.KInterID INNER JOIN
                                dbo.ProductK AS g ON a.mFItemID = g.FItemID INNER JOIN
                                dbo.ProductUnit AS u ON g.UnitID = u.FUnitID LEFT OUTER JOIN
                                dbo.VIP_UserInfo AS v ON b.mVIP_ID = v.VIP_InterID LEFT OUTER JOIN
                                (SELECT mFScEntryID, SUM(- mFQty) AS mFQty FROM dbo.Pr_PosMx AS p
                                WHERE(mFScEntryID > 0) GROUP BY mFScEntryID) AS c ON a.MEntryID = c.mFScEntryID
                                WHERE (b.KInterID = {0}) AND ((c.mFScEntryID IS NULL) OR (a.mFQty - c.mFQty > 0))", dtData.Rows[0]["KInterID"]);

                DataTable dtDetail = DataHelperLocal.GetDataTable(strSQL);
                if (dtDetail.Rows.Count == 0)
                {
                    MessageBox.Show("退货的单据明细不存在！");
                    return;
                }
                // FMinutes is the time left in the mobile-pay refund window. With a 30-minute
                // window on a bill sold 45 minutes ago it is -15. Rows are payments with pay index
                // 8 or 9, index 2 when the POS type is 3, or index 1 when the member flag is 3 or
                // 4.
                strSQL = string.Format(@"Declare @mFMPayRtTime int Declare @mFMemberRmoFlag int Declare @mPOSTypeID int 
                        Select @mFMPayRtTime = IsNull(mFMPayRtTime,0),@mFMemberRmoFlag = mFMemberRmoFlag,@mPOSTypeID = mFUPOS_Type FROM Parameter_Pos
                        SELECT a.MInterID, b.mpayindex, a.POS_Refno, a.POS_Trace, a.POS_POSID, a.POS_CardType, b.mpayname, 
                        a.POS_PayJe, c.PPOSTime,@mFMPayRtTime - DATEDIFF(minute, c.PPOSTime, Getdate()) as FMinutes,c.PBillNo,@mFMPayRtTime as FMPayRtTime
                        FROM dbo.Pr_PosPay AS a INNER JOIN
	                        dbo.PayTypeInfo AS b ON a.POS_PayID = b.mpayid INNER JOIN
	                        dbo.Pr_PosK AS c ON a.MInterID = c.KInterID
                        WHERE ((b.mpayindex = 8) OR (b.mpayindex = 9) OR ((@mPOSTypeID = 3) and (b.mpayindex = 2)) Or 
                        ((b.mpayindex = 1) and (@mFMemberRmoFlag = 3 or @mFMemberRmoFlag = 4))) and a.MInterID={0}",dtData.Rows[0]["KInterID"]);
                DataTable dtPayDetail = DataHelperLocal.GetDataTable(strSQL);
                // A false result from the stored-value application step ends the whole refund
                // here.
                if (!A_SetRefundApply(dtPayDetail, CommFunc.ConvertDBNullToInt32(dtData.Rows[0]["KInterID"]))) return;
                //有第三方支付
                if ((SysVar.mbPay_type > 0 || SysVar.mVIP_LinkType == 3 || SysVar.mVIP_LinkType == 4 || SysVar.mVIP_LinkType == 5 || dtPayDetail.Rows.Count > 0) && mRefundType == 0)
                {
                    // This branch is taken only for mRefundType 0, when a pay type is set, the VIP
                    // link type is 3, 4 or 5, or any special payment row exists.
                    frm.Dispose();
                    // Only the first payment row is checked. A configured window of 0 disables the
                    // time limit.
                    if (dtPayDetail.Rows.Count > 0 && CommFunc.ConvertDBNullToInt32(dtPayDetail.Rows[0]["FMinutes"]) <= 0 && CommFunc.ConvertDBNullToInt32(dtPayDetail.Rows[0]["FMPayRtTime"]) > 0)
                    {
                        MessageBox.Show("有移动支付的单据，必须在规定时间内退单！"); return;
                    }
                    // The mobile-payment path refunds the whole bill, so any earlier per-line
                    // refund blocks it.
                    if (!A_CheckRefundAll(CommFunc.ConvertDBNullToInt32(dtData.Rows[0]["KInterID"]))) return;
                    A_SetDataReback_MPay(CommFunc.ConvertDBNullToInt32(dtData.Rows[0]["KInterID"]));
                }
                else
                {
                    // All detail rows come from the same bill header, so the first row carries the
                    // bill's VIP card and customer.
                    DataRow drr = dtDetail.Rows[0];
                    DataRow drm = ((DataRowView)binMaster.Current).Row;
                    if (CommFunc.ConvertDBNullToString(drr["CardNo"]) != "")
                    {
                        drm["mVIP_ID"] = CommFunc.ConvertDBNullToInt32(drr["mVIP_ID"]);
                        lblVIP.Text = "会  员:" + drr["UserName"].ToString();
                        txtCardNo.Text = drr["CardNo"].ToString();
                        txtCardNo.Tag= CommFunc.ConvertDBNullToInt32(drr["mVIP_ID"]);
                    }
                    // FSourceInterID ties the new refund bill to the original bill's KInterID.
                    drm["FSourceInterID"] = drr["KInterID"];
                    foreach (DataRow drd in dtDetail.Rows)
                    {
                        DataRow drNew = ((DataRowView)binDetail.AddNew()).Row;
                        // Only columns that also exist in the bound detail table are copied. Extra
                        // lookup columns such as PBillNo or CardNo are ignored.
                        foreach (DataColumn dc in dtDetail.Columns)
                        {
                            if (drNew.Table.Columns.Contains(dc.ColumnName))
                            {
                                drNew[dc.ColumnName] = drd[dc.ColumnName];
                            }
                        }
                        binDetail.Position = binDetail.Count - 1;   //新行为当前行（Mono 的 AddNew 不移到新行，EndEdit 就不提交它）
                        binDetail.EndEdit();
                    }
                }
                frm.Dispose();
            }
            else frm.Dispose();
        }
        /// <summary>
        /// Returns false when any line of the bill already has a refund line referencing it through
        /// mFScEntryID.
        /// </summary>
        private bool A_CheckRefundAll(int iKInterID)
        {
            string strSQL = string.Format(@"SELECT a.MEntryID FROM dbo.Pr_PosMx AS a INNER JOIN
                        dbo.Pr_PosMx AS p ON a.MEntryID = p.mFScEntryID where a.MInterID = {0}", iKInterID);
            DataTable dtt = DataHelperLocal.GetDataTable(strSQL);
            if (dtt.Rows.Count > 0)
            {
                MessageBox.Show("该单已有部分单品退货，不能再进行整单退货！");
                return false;
            }
            return true;
        }
        /// <summary>
        /// The dialog result is ignored; the return form performs the refund itself.
        /// </summary>
        private void A_SetDataReback_MPay(int iKInterID)
        {
            frmMobilePay_Return frmMpayReturn = new frmMobilePay_Return(iKInterID);
            if (frmMpayReturn.ShowDialog() == DialogResult.OK)
            { }
            frmMpayReturn.Dispose();
        }
        /// <summary>
        /// A prior application is needed only when all of these hold: there is a pay-index-1
        /// (stored value) row, that row has no POS_Trace yet, and the VIP link type is 4. Every
        /// other case returns true. Declining the prompt returns false, which stops the refund.
        /// </summary>
        private bool A_SetRefundApply(DataTable dt, int KInterID)
        {
            DataRow[] drr = dt.Select("mpayindex=1");
            if (drr.Length == 0) return true;
            DataRow dr = drr[0];
            if (CommFunc.ConvertDBNullToString(dr["POS_Trace"]) != "") return true;
            if (SysVar.mVIP_LinkType != 4) return true;
            string mesg = "有会员储值支付的单据，要预先申请，5分种后再进行退货，要提交申请吗?";
            if (MessageBox.Show(mesg, "请问：", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                //储值卡消费撤销申请
                string strTrace = CommFunc.ConvertDBNullToString(dt.Rows[0]["PBillNo"]) + SysFunction.GetTimeStamp().ToString();
                // The trace is the bill number followed by a timestamp. If it is longer than 24
                // characters only the last 24 are kept, so a 33-character string loses its first
                // 9, all from the bill number.
                if (strTrace.Length > 24) strTrace = strTrace.Substring(strTrace.Length - 24, 24);
                // The trace is written only to payment rows that have none. On a later attempt the
                // check above then finds a trace and lets the refund continue without a new
                // application.
                string strSQL = string.Format(@"UPDATE Pr_PosPay SET POS_Trace = '{1}' WHERE (MInterID = {0}) AND (ISNULL(POS_Trace, '') = '')", KInterID, strTrace.Replace("'", "''"));
                DataHelperLocal.ExecuteSQL(strSQL);
                frmMobilePay_Return frmMpayReturn = new frmMobilePay_Return(KInterID);
                string strRInfo = "";
                // The outcome of the member refund call with -1 becomes this method's result, and
                // so decides whether A_SetDataReback continues.
                bool bRefund = frmMpayReturn.A_SetMemberRefund(KInterID, -1, ref strRInfo);
                frmMpayReturn.Dispose();
                return bRefund;
            }
            return false;
        }
        #endregion
        #region 挂单
        /// <summary>
        /// The limit query returns a row only when this operator's held bills have reached
        /// PosTemp_Max and the maximum is above 0. For example, a maximum of 5 with 5 held bills
        /// blocks holding, and a maximum of 0 means no limit.
        /// </summary>
        private void A_SetDataHand()
        {
            string strSQL = string.Format(@"Declare @mBilLCount int
                    SELECT @mBilLCount = Count(*) FROM Temp_Pr_PosK where mczyID = {0}
                    SELECT @mBilLCount as FBilLCount,PosTemp_Max FROM Parameter_Pos 
                    where @mBilLCount >= PosTemp_Max and PosTemp_Max > 0", SysVar.iUserID);
            DataTable dtLimit = DataHelperLocal.GetDataTable(strSQL);
            if (dtLimit.Rows.Count > 0)
            {
                MessageBox.Show("挂单失败，受挂单数限制！");
                return;
            }
            // An empty bill is silently not held, but only after the limit check.
            if (binDetail.Count == 0) return;
            DataSet ds = new DataSet();
            DataTable dtMaster = ((DataTable)binMaster.DataSource).Copy();
            // The table names "1" and "2" are the keys SaveData uses to find each table's target
            // SELECT in htTableName.
            dtMaster.TableName = "1";
            int iTempID = A_GetMaxTempID();
            // Only the first master row gets the temporary ID and operator.
            dtMaster.Rows[0]["KInterID"] = iTempID;
            dtMaster.Rows[0]["mczyID"] = SysVar.iUserID;
            DataTable dtDetail = ((DataTable)binDetail.DataSource).Copy();
            dtDetail.TableName = "2";
            foreach (DataRow dr in dtDetail.Rows)
            {
                // Field values of a Deleted row cannot be read or written. These rows keep their
                // old MInterID and stay deleted in the copy.
                if (dr.RowState == DataRowState.Deleted)
                { continue; }
                dr["MInterID"] = iTempID;
            }
            ds.Tables.Add(dtMaster);
            ds.Tables.Add(dtDetail);
            Hashtable htTableName = new Hashtable();
            htTableName.Add("1", "select * from Temp_Pr_PosK");
            htTableName.Add("2", "select * from Temp_Pr_PosMx");
            string errMsg = DataHelperLocal.SaveData(ds, htTableName);
            // The bill is reset only after a successful save, so a failure keeps the current lines
            // on screen.
            if (errMsg == "")
            {
                A_SetNewBill();
            }
            else
                MessageBox.Show(errMsg, "挂单失败");
        }
        /// <summary>
        /// These four keys are never typed into the input box. A '+' while the goods list is
        /// visible adds the selected item, just as a double-click does.
        /// </summary>
        private void txtInput_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '*' || e.KeyChar == '/' || e.KeyChar == '=' || e.KeyChar == '+')
            {
                if (e.KeyChar == '+' && DGV_GoodsList.Visible)
                {
                    DGV_GoodsList_DoubleClick(null, null);
                }
                e.Handled = true;
            }
        }
        private void btnAmount_Click(object sender, EventArgs e)
        {
            A_ShowInputForm("请输入金额", 3);
        }

        private void btnDisAll_Click(object sender, EventArgs e)
        {
            A_ShowInputForm("请输入折扣", 5);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // When the change panel is showing, cancelling only starts a new bill, with no
            // permission check or log entry.
            if (pnlChange.Visible)
            {
                A_SetNewBill();
            }
            else
            {
                // The permission check comes before logging, so a refused cancel is not logged.
                if (!A_GetRsPos("mCancelOrder", true, 0, true, false)) return;
                SysFunction.A_SetUserLog("mCancelOrder", (DataTable)binMaster.DataSource, binDetail.DataSource as DataTable, null, "整单取消=>");
                if (binDetail.Count == 0)
                {
                    A_SetClearData();
                }
                else
                {
                    // A bill with lines needs confirmation. BindPos runs before the data is
                    // cleared.
                    if (MessageBox.Show("确定要取消本单数据吗?", "请问：", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        BindPos();
                        A_SetClearData();
                    }
                }
            }
        }

        #endregion
        #region 扫描键盘
        /// <summary>
        /// Keys pressed anywhere while the scan panel is visible are appended to txtSendKey. The
        /// box then gets focus, with the caret placed at the end because a start past the text
        /// length is set to the end.
        /// </summary>
        private void MainForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (this.ActiveControl.Name == "txtSendKey") { return; }

            if (pnlGoods_Scan.Visible)
            {             
                txtSendKey.Text = txtSendKey.Text.Trim() + e.KeyChar;
                txtSendKey.Text=txtSendKey.Text.Trim();
                txtSendKey.Focus();
                txtSendKey.SelectionStart = 5000;
                // The appended '\r' is removed by Trim, so the text is empty only if the box was
                // already empty. That lone Enter is then forwarded to txtInput_KeyDown.
                if (e.KeyChar == '\r' && txtSendKey.Text.Trim() == "")
                {
                    txtInput_KeyDown(null, new KeyEventArgs(Keys.Enter));
                }  
            }
        }
        private void btnClear_Click(object sender, EventArgs e)
        {
            txtSendKey.Clear();
        }

        private void btnBackSpace_Click(object sender, EventArgs e)
        {
            txtSendKey.Focus();
            // The backspace is sent as a keystroke to the focused box, so it deletes at the caret
            // rather than at the end.
            SendKeys.Send("\b");
        }
        #endregion

        #region 线上订单
        private void button1_Click(object sender, EventArgs e)
        {
            A_SetDataExStar();
        }
        private void A_SetDataExStar()
        {
            // The thread only Invokes A_SetDataEx back onto the UI thread, so the exchange form is
            // created and owned there.
            System.Threading.Thread getDataEx = new System.Threading.Thread(new System.Threading.ThreadStart(A_GetDataExThread)) { IsBackground = true };
            getDataEx.Start();
        }
        private void A_SetDataEx()
        {
            try
            {
                frmDataExchange fDataEx = new frmDataExchange();
                fDataEx.sNewBillCount += new frmDataExchange.A_SendNewBill(A_SetDataEx_msg);
                // Show followed by Hide brings the form up and then hides it, leaving it running
                // invisibly. Its sNewBillCount event then feeds A_SetDataEx_msg.
                fDataEx.Show();
                fDataEx.Hide();
            }
            catch (Exception ex)
            {
                MessageBox.Show("应用程序异常！" + ex.Message, "系统消息");
            }
        }
        public void A_SetDataEx_msg(string str)
        {
            // Invoke lets this run from the exchange form's events and from A_GetMallBillView. On
            // the UI thread the delegate runs at once.
            btn_NewBill.Invoke(new MethodInvoker(() =>
            {
                btn_NewBill.Visible = true;
                btn_NewBill.Text = string.Format(@"  线上订单:{0}", str);
                btn_NewBill.Refresh();
            }));

        }
        private void A_GetDataExThread()
        {
            MethodInvoker invoker = new MethodInvoker(A_SetDataEx);
            this.Invoke(invoker);
        }
        #endregion
        #region 状态栏
        private void tmrStatus_Tick(object sender, EventArgs e)
        {
            A_GetStatus();
        }

        #endregion

        #region 控制显示及小键盘处理

        private void txtGetQty_TextChanged(object sender, EventArgs e)
        {
            // A quantity of exactly "-1" marks the next entry as a return.
            if (txtGetQty.Text == "-1")
            {
                lbTip.Text = "退货";
            }
            else
            {
                lbTip.Text = "";
            }
        }

        private void binDetail_ListChanged(object sender, ListChangedEventArgs e)
        {
            A_CalTotal();
        }
        private void txtSendKey_Leave(object sender, EventArgs e)
        {
            // Focus is pulled back immediately, keeping keyboard and scanner input in txtSendKey.
            txtSendKey.Focus();
        }

        private void A_GetSysStyle()
        {
            string strSql = "SELECT mpayid,mpayname,mpayindex FROM PayTypeInfo where mpayindex = 8 or mpayindex = 9 or mpayindex = 6";
            DataTable dtPays = DataHelperLocal.GetDataTable(strSql);
            // Pay indexes 8 and 9 both relabel help item 7, so when both exist the row read last
            // wins. Index 6 relabels item 8.
            for (int i = 0; i < dtPays.Rows.Count; i++)
            {
                DataRow drPays = dtPays.Rows[i];
                if (CommFunc.ConvertDBNullToInt32(drPays["mpayindex"]) == 8 || CommFunc.ConvertDBNullToInt32(drPays["mpayindex"]) == 9)
                {
                    lvw_Help.Items[7].SubItems[1].Text = CommFunc.ConvertDBNullToString(drPays["mpayname"]);
                }
                else if (CommFunc.ConvertDBNullToInt32(drPays["mpayindex"]) == 6)
                {
                    lvw_Help.Items[8].SubItems[1].Text = CommFunc.ConvertDBNullToString(drPays["mpayname"]);
                }
            }
            lbl_Input.Visible = false;
            lvw_Help.Visible = false;
            // Rows[0] is read directly, so Parameter_Pos needs at least one row.
            DataTable dtt = DataHelperLocal.GetDataTable("SELECT mFullScreeFlag,mFSysStyle,mFCstShow_Flag,mFShowGoodsList FROM Parameter_Pos");
            DataRow drtt = dtt.Rows[0];
            // When full screen is off, the window becomes a normal resizable maximized window with
            // its title-bar buttons.
            if (!Convert.ToBoolean(drtt["mFullScreeFlag"]))
            {
                WindowState = FormWindowState.Maximized;
                ControlBox = true;
                MinimizeBox = true;
                MaximizeBox = true;
                FormBorderStyle = FormBorderStyle.Sizable;
            }
            pnlData_FooterL.Visible = false;
            pnlData_FooterS.Visible = false;//底部显示2小屏
            if (SysVar.sSysStyle == 1 || SysVar.sSysStyle == 3)
            {
                foreach (Control c in pnlCommand.Controls)
                {
                    // Buttons are matched by type name, so only controls whose class is exactly
                    // KsButton are hidden.
                    if (c.GetType().Name == "KsButton")
                    {
                        c.Visible = false;
                    }
                }
                // In styles 1 and 3, the input box moves into the command panel and the help list
                // fills the narrowed goods panel in place of the goods and scan panels.
                pnlCommand.Controls.Add(txtSendKey);
                txtSendKey.Left = 130;
                txtSendKey.Top = 10;
                txtSendKey.Width = 300;
                txtSendKey.Visible = true;
                txtSendKey.BringToFront();
                lbl_Input.Visible = true;
                lbl_Input.Top = 17;
                lbl_Input.Left = 20;
                pnlGoods_List.Visible = false;
                pnlGoods_Scan.Visible = false;
                pnlGoods.Controls.Add(lvw_Help);
                pnlGoods.Width = 168;
                lvw_Help.Visible = true;
                lvw_Help.Dock = DockStyle.Fill;
            }
            else
            {
                // Footer totals are placed from the panel's right edge. With a width of 1000, the
                // paid amount sits at 830, the amount at 650 and the quantity at 500.
                lbl_Title_RealAmt.Left = pnlData_Footer.Width - 170;
                lbMoney.Left = pnlData_Footer.Width - 170;
                lbMoney.Font = new Font(lbMoney.Font.FontFamily, 30, lbMoney.Font.Style);
                lbl_Title_Amount.Left = pnlData_Footer.Width - 350;
                lblAmount.Left = pnlData_Footer.Width - 350;
                lblAmount.Font = new Font(lblAmount.Font.FontFamily, 30, lblAmount.Font.Style);
                lbl_Title_Qty.Left = pnlData_Footer.Width - 500;
                lbQty.Left = pnlData_Footer.Width - 500;
                lbQty.Font = new Font(lbQty.Font.FontFamily, 30, lbQty.Font.Style);
                if (SysVar.sSysStyle == 2)
                {
                    pnlData_FooterL.Visible = true;
                }
            }
            if (Convert.ToBoolean(drtt["mFCstShow_Flag"]))
            {
                frmCustomerDisplay fCD = new frmCustomerDisplay();
                fCD.Owner = this;
                fCD.Show();
            }
            // The goods list is loaded only when mFShowGoodsList is non-zero and the style is
            // neither 1 nor 3. Its query keeps products with isuse above 0 except 3.
            if (CommFunc.ConvertDBNullToInt32(drtt["mFShowGoodsList"]) == 0
                || SysVar.sSysStyle == 1 || SysVar.sSysStyle == 3)
            {
                DGV_GoodsList.Visible = false;
            }
            else
            {
                strSql = @"SELECT a.FItemID, a.FNumber, a.prtm, a.prpym, a.prmc, a.ggxh, b.UnitName,a.prpym
                        FROM dbo.ProductK AS a INNER JOIN
                             dbo.ProductUnit AS b ON a.UnitID = b.FUnitID
                        WHERE  (a.isuse > 0) AND (a.isuse <> 3) ORDER BY a.FNumber ";
                dtGoodsList = DataHelperLocal.GetDataTable(strSql);
                binGoodsList.DataSource = dtGoodsList;
            }
            if (SysVar.sSysStyle != 1 && SysVar.sSysStyle != 3) A_GetGoodsListType(1);
            if (SysVar.sSysStyle == 3)
            {
                DataGridViewCellStyle styleHeader = new DataGridViewCellStyle();
                styleHeader.ForeColor = Color.FromArgb(0, 102, 153);
                foreach (DataGridViewColumn dc in gridPos.Columns)
                {
                    dc.HeaderCell.Style = styleHeader;
                }
                gridPos.EnableHeadersVisualStyles = false;
                SysClass.SetFormColorType(this);
            }
        }

        #endregion
        #region 控制
        private void frmMainWin_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A false checkExit cancels the close. Otherwise Environment.Exit ends the process,
            // including the background threads.
            if (!checkExit())
            {
                MessageBox.Show("有未结帐的明细，不能退出，请取消单据数据后退出！");
                txtSendKey.Focus();
                System.Threading.Thread.Sleep(100);
                e.Cancel = true;
            }
            else
                Environment.Exit(Environment.ExitCode);

        }

        private void btnBigPre_Click(object sender, EventArgs e)
        {
            pcType.PrePage();
        }
        private void btnBigNext_Click(object sender, EventArgs e)
        {
            pcType.NextPage();
        }

        /// <summary>
        /// The button's text is inserted at the caret. For example, "123" with the caret at 1 and
        /// button "9" gives "1923", with the caret moved to 2.
        /// </summary>
        private void btn_One_Click(object sender, EventArgs e)
        {
            if (!pnlGoods_Scan.Visible) return;
            string strnumber = (sender as Button).Text;
            string key = txtSendKey.Text;
            int startPostion = txtSendKey.SelectionStart;
            int strLenth = strnumber.Length;
            string returnStr = key.Insert(startPostion, strnumber);
            txtSendKey.Text = returnStr;
            txtSendKey.Focus();
            txtSendKey.SelectionStart = startPostion + strLenth;
            txtSendKey.SelectionLength = 0;
        }

        private void btnFirstpage_Click(object sender, EventArgs e)
        {
            pcGoods.FirstPage();
        }

        private void kbt_refresh_Load(object sender, EventArgs e)
        {

        }
        private void btnLastPage_Click(object sender, EventArgs e)
        {
            pcGoods.PrePage();
        }

        private void btnNextPage_Click(object sender, EventArgs e)
        {
            pcGoods.NextPage();
        }

        private void btnEndPage_Click(object sender, EventArgs e)
        {
            pcGoods.EndPage();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            BindGoodsType();
        }

        private void btnSmallPre_Click(object sender, EventArgs e)
        {
            pcSmallType.PrePage();
        }

        private void btnSmallNext_Click(object sender, EventArgs e)
        {
            pcSmallType.NextPage();
        }

        #endregion
        #region 商品列表
        private void txtSendKey_TextChanged(object sender, EventArgs e)
        {
            // Filtering is skipped when the goods list is hidden or the box is blank.
            if (!DGV_GoodsList.Visible) return;
            if (txtSendKey.Text.Trim() == "") return;
            DateTime dCurenttTime = DateTime.Now;
            // A change filters only if it comes more than 100 ms after the previous one. dLastTime
            // is updated on every change, so in a burst of keys 50 ms apart only the first one
            // filters.
            if (dCurenttTime.Subtract(dLastTime).TotalMilliseconds > 100)
            {
                if (binGoodsList.DataSource == null) return;
                DataView dvGoods = new DataView(dtGoodsList);
                // Quotes are doubled so the key stays inside the RowFilter string literals. The
                // key is matched anywhere in the number, barcode, name or pinyin code.
                string sKey = txtSendKey.Text.Replace("'", "''");
                dvGoods.RowFilter = "FNumber like '%" + sKey + "%' or prtm like '%"
                    + sKey + "%' or prmc like '%" + sKey + "%' or prpym like '%" + sKey + "%'";
                dvGoods.RowStateFilter = DataViewRowState.OriginalRows;
                // ToTable gives the grid a filtered copy, so dtGoodsList itself always keeps the
                // full product list.
                binGoodsList.DataSource = dvGoods.ToTable();
            }
            dLastTime = dCurenttTime;
        }

        private void DGV_GoodsList_DoubleClick(object sender, EventArgs e)
        {
            if (DGV_GoodsList.Rows.Count > 0)
            {
                bool bScale = false;
                int rIndex = DGV_GoodsList.CurrentRow.Index;
                int iItemID = CommFunc.ConvertDBNullToInt32(DGV_GoodsList.Rows[rIndex].Cells["FItemID"].Value);
                // The quantity comes from the quantity box unless the scale footer is visible and
                // shows a positive weight. In that case the weight is used and the line is flagged
                // as weighed.
                decimal decQty = CommFunc.ConvertDBNullToDecimal(txtGetQty.Text);
                if (lblScaleQty.Text.Length > 0 && pnlData_FooterQty.Visible)
                {
                    decimal decScaleQty;
                    if (decimal.TryParse(lblScaleQty.Text, out decScaleQty))
                    {
                        if (decScaleQty > 0)//称重
                        {
                            decQty = decScaleQty;
                            bScale = true;
                        }
                    }
                }
                AddDataRow(iItemID.ToString(), 1, decQty, bScale);
            }
        }

        #endregion
        #region 主窗体键盘事件

        private void frmMainWin_KeyDown(object sender, KeyEventArgs e)
        {
            //ctrl+F5 总库存量
            if (e.Control && e.KeyCode == Keys.F5)
            {
                A_GetStockTotal();
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == Keys.F6)
            {
                // Ctrl+F6 flips the web-service flag and refreshes the status bar to show the new
                // state.
                SysVar.bWebServiceFlag = !SysVar.bWebServiceFlag;
                A_GetStatus();
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == Keys.F7)
            {
                //ctrl+F7 获取会员赠送礼品
                A_GetVIPPresent();
                e.Handled = true;
            }
        }
        #endregion
        #region 员工信息
        private void lblSeller_Click(object sender, EventArgs e)
        {
            frmSelEmployee frm = new frmSelEmployee();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // A chosen employee is applied with mode 1. Cancelling clears the employee with an
                // empty ID and mode 0.
                A_GetEmployee(frm.FItemID.ToString(),1);
            }
            else
            {
                A_GetEmployee("",0);
            }
            frm.Dispose();
        }

        #endregion

        private void frmMainWin_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The card reader is closed only when one is configured and its device handle was
            // opened (above 0).
            if (SysVar.iCardReaderID > 0 && POS.CardInteface.mwrf32.icdev > 0)
                POS.CardInteface.mwrf32.rf_exit(POS.CardInteface.mwrf32.icdev);
        }

        private void A_GetMallBillView()
        {
            frmMallBillView fm = new frmMallBillView();
            fm.ShowDialog();
            fm.Dispose();
            // After the bill viewer closes, the online-order count is reloaded and shown on
            // btn_NewBill.
            SysFunction sf = new SysFunction();
            A_SetDataEx_msg(sf.GetNewBillCount());
        }
        private void btn_NewBill_Click(object sender, EventArgs e)
        {
            A_GetMallBillView();
        }

        private void frmMainWin_Load(object sender, EventArgs e)
        {
            SysClass.SetFormColorType(this);
            // Online-order watching starts as soon as the form loads.
            A_SetDataExStar();
            //设了财务接口时，营业结算与交款单在自己的后台线程上每十分钟上传一次
            if (SysVar.financeID > 0) new System.Threading.Thread(FcInterfaces.upClassAndMoneyData) { IsBackground = true }.Start();
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer components before the base form's own cleanup.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
