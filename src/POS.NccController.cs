/*
 * Exchanges POS data with an NCC finance interface through RmoWebService, reading the current
 * user, stock and identity from SysVar. The submission methods return true at once when the
 * configured finance system is not NC5. Otherwise they build a one-row request from local values,
 * send it and read FBillID, FResulID and FMassge from the first returned row. SaveInterfaceToSvr
 * merges local interface settings into the server's tables before saving them. The two coupon
 * methods filter coupons through a selection dialog and then turn one unit of a matched sale line
 * into a free item. Failures are reported by message box or through the msg argument rather than
 * thrown.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using BaseLib;

namespace POS
{
    public static  class NccController
    {

        #region NCC对接接口函数

        /// <summary>
        /// Same quoting as in FcInterfaces: single quotes are doubled, and null is turned into an
        /// empty string.
        /// </summary>
        private static string SqlQuote(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns true when no submission is needed or the server reports a positive FBillID;
        /// otherwise returns false with msg set to a reason, except when the service returns no
        /// DataSet, where msg is left unchanged.
        /// </summary>
        public static bool SetReceiveData(int mDataType, ref string msg)
        {
            if (SysVar.financeID != Convert.ToInt32(sysEnum.enumFinance.NC5)) return true;
            try
            {
                string sSql;
                DataSet ds;

                // The request is one row produced by the local database, so the service receives a
                // DataSet carrying the user, stock, identity and data type.
                sSql = "Select {0} as FUserID,{1} as FStockID,'{2}' as FIdentify,{3} as FDataType";
                sSql = String.Format(sSql, SysVar.iUserID, SysVar.iStockID, SqlQuote(SysVar.sFIdentify), mDataType);
                ds = DataHelperLocal.GetDataSet(sSql);

                ds = RmoWebService.SetReceiveData(ds);
                if (ds == null) return false;
                DataTable dt = ds.Tables[0];

                if (dt.Rows.Count == 0)
                {
                    msg = "交款单提交失败。";
                    return false;
                }


                DataRow dr = dt.Rows[0];

                // A positive bill ID is the only success signal; any other value makes FMassge the
                // message.
                if (CommFunc.ConvertDBNullToInt32(dr["FBillID"]) > 0)
                {
                    msg = "交款单提交成功。";
                    return true;
                }

                msg = CommFunc.ConvertDBNullToString(dr["FMassge"]);
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("NC提交订单错误，" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Loads the server's type-2 rows for this stock and overlays the local t_FC_Interface
        /// type-2 rows by FPayID. It then fills the server's single parameter row from local type-1
        /// settings and sends both tables back in one call.
        /// </summary>
        public static bool SaveInterfaceToSvr()
        {
            try
            {
                string sSql;
                sSql = String.Format("SELECT * FROM  dbo.t_NC_Interface where FDataType = 2 and FStockID = {0}", SysVar.iStockID);
                string sSqlSvr = sSql;
                DataTable dtSvr = RmoWebService.GetPosDataTableBySql(sSql);
                // Table names "1" and "2" match the hashtable keys below, pairing each table with
                // the query that loaded it.
                dtSvr.TableName = "1";

                string strWhere = "";
                // FStockID is written in as a constant and FAmount as 0, so the copied rows carry
                // this stock and no amount.
                sSql = "SELECT {0} AS FStockID, FPayID, FDataType, FCode, FName, FVales, FExplanation, 0 AS FAmount, FRemark, FChecked, FIsDetail FROM  dbo.t_FC_Interface WHERE (FDataType = 2)";
                sSql = string.Format(sSql, SysVar.iStockID);

                DataTable dtInfo = DataHelperLocal.GetDataTable(sSql);
                DataRow[] drs;

                foreach (DataRow dr in dtInfo.Rows)
                {
                    strWhere = "FPayID = " + CommFunc.ConvertDBNullToInt32(dr["FPayID"]).ToString();
                    drs = dtSvr.Select(strWhere);
                    // A payment type missing on the server gets a new row and an existing one is
                    // overwritten; in both cases only columns present in both tables are copied.
                    if (drs.Length == 0)
                    {
                        DataRow dr1 = dtSvr.NewRow();
                        foreach (DataColumn dc in dtInfo.Columns)
                        {
                            if (dtSvr.Columns.Contains(dc.ColumnName))
                            {
                                dr1[dc.ColumnName] = dr[dc.ColumnName];
                            }
                        }
                        dtSvr.Rows.Add(dr1);
                    }
                    else
                    {
                        DataRow dr1 = drs[0];
                        foreach (DataColumn dc in dtInfo.Columns)
                        {
                            if (dtSvr.Columns.Contains(dc.ColumnName))
                            {
                                dr1[dc.ColumnName] = dr[dc.ColumnName];
                            }
                        }
                    }
                   
                }
                sSql = String.Format("SELECT * FROM  dbo.t_NC_Parameter where FStockID = {0}", SysVar.iStockID);
                string sSqlSvrP = sSql;
                DataTable dtSvrP = RmoWebService.GetPosDataTableBySql(sSql);
                dtSvrP.TableName = "2";

                sSql = "SELECT FItemID,FCode, FVales FROM  dbo.t_FC_Interface WHERE (FDataType = 1)";
                sSql = string.Format(sSql, SysVar.iStockID);

                DataTable dtInfoP = DataHelperLocal.GetDataTable(sSql);
                // The server keeps one parameter row per stock; if none exists, an empty one with
                // only FStockID is added, so row 0 below always exists.
                if (dtSvrP.Rows.Count == 0)
                {
                    DataRow dr1 = dtSvrP.NewRow();
                    dr1["FStockID"] = SysVar.iStockID;
                    dtSvrP.Rows.Add(dr1);
                }
                DataRow drP = dtSvrP.Rows[0];
                string sCol = "";
                // Each type-1 setting names a column of t_NC_Parameter in FCode; its FVales is
                // stored there as text, and codes with no such column are ignored.
                foreach (DataRow dr in dtInfoP.Rows)
                {
                    sCol = CommFunc.ConvertDBNullToString(dr["FCode"]);
                    if (dtSvrP.Columns.Contains(sCol))
                    {
                        drP[sCol] = CommFunc.ConvertDBNullToString(dr["FVales"]);
                    }
                }

                DataSet ds = new DataSet();
                // Copies are added because a DataTable that already belongs to another DataSet
                // cannot be added to a new one.
                ds.Tables.Add(dtSvr.Copy());
                ds.Tables.Add(dtSvrP.Copy());
                Hashtable ht = new Hashtable();
                ht.Add("1", sSqlSvr);
                ht.Add("2", sSqlSvrP);
                RmoWebService.SaveDataEx(ds, ht);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("错误SaveInterfaceToSvr;" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// mClassID is the class's remote ID, matched locally against FHeaQ_InterID. Returns true
        /// only when submission is skipped, the VIP deposit path succeeds or the order upload
        /// succeeds; each failure shows a message and returns false.
        /// </summary>
        public static bool SetClassOrderToAPI(int mClassID)
        {
            if (SysVar.financeID != Convert.ToInt32(sysEnum.enumFinance.NC5)) return true;
            try
            {
                string sSql;
                // Refreshes FBillCount on every local class with FOffWorkFlag 0 and a positive
                // FHeaQ_InterID by counting its Pr_PosK sales rows, so the check below compares
                // current counts.
                sSql = @"Update Pr_PosClass set FBillCount = b.FBillCount FROM dbo.Pr_PosClass AS a INNER JOIN
                    (SELECT mClassID, COUNT(KInterID) AS FBillCount FROM dbo.Pr_PosK
                    GROUP BY mClassID) AS b ON a.KInterID = b.mClassID
                    WHERE (ISNULL(a.FOffWorkFlag, 0) = 0) AND (a.FHeaQ_InterID > 0)";
                DataHelperLocal.ExecuteSQL(sSql);

                sSql = string.Format("exec sp_API_Ncc_SetPosClassAccount {0}", mClassID);
                DataTable dt = RmoWebService.GetPosDataTableBySql(sSql);
                if (dt == null)
                {
                    MessageBox.Show("访问远程服务器出错！");
                    return false;
                }
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("无法取到订单数据！");
                    return false;
                }
                DataRow dr = dt.Rows[0];
                int iRes = CommFunc.ConvertDBNullToInt32(dr["FResulID"]);
                // FResulID below 1 means the server refused the class; the message is shown and
                // logged under code 1001 for SysVar.iClassID.
                if (iRes < 1)
                {
                    MessageBox.Show(CommFunc.ConvertDBNullToString(dr["FMassge"]));
                    SysFunction.WriteTRServiceLog(SysVar.iClassID.ToString(), "1001", "", CommFunc.ConvertDBNullToString(dr["FMassge"]), 0);
                    return false;
                }

                int FBillCount = CommFunc.ConvertDBNullToInt32(dr["FBillCount"]);

                sSql = string.Format("Select FHeaQ_InterID,FBillCount from Pr_PosClass where FHeaQ_InterID = {0}", mClassID);
                DataTable dtInfo = DataHelperLocal.GetDataTable(sSql);
                if (dtInfo.Rows.Count == 0)
                {
                    MessageBox.Show("班次单据不存在！");
                    return false;
                }
                // The server's count of retail bills must equal the local one; for example, 12
                // against 11 blocks the submission.
                if (FBillCount != CommFunc.ConvertDBNullToInt32(dtInfo.Rows[0]["FBillCount"]))
                {
                    MessageBox.Show("后台零售单数与前台不符，无法提交订单");
                    return false;
                }

                // With no sales bills, only the VIP card recharge bill is generated, and the
                // method returns without uploading an order or setting FStepsFlag01.
                if (FBillCount == 0)
                {
                    //充值会员卡业务
                    sSql = string.Format("Exec sp_API_Ncc_SetPosDeposit_VIP {0},''", mClassID);
                    DataTable dtDep = RmoWebService.GetPosDataTableBySql(sSql);
                    if (dtDep == null || dtDep.Rows.Count==0)
                    {
                        MessageBox.Show("生成会员充值帐单失败！");
                        return false;
                    }
                    DataRow drDep = dtDep.Rows[0];
                    if (CommFunc.ConvertDBNullToInt32(drDep["FResulID"]) <= 0)
                    {
                        MessageBox.Show(CommFunc.ConvertDBNullToString(drDep["FMassge"]));
                        SysFunction.WriteTRServiceLog(SysVar.iClassID.ToString(), "1001", "", CommFunc.ConvertDBNullToString(drDep["FMassge"]), 0);
                        return false;
                    }
                    return true;
                }

                sSql = "Select {0} as FUserID,{1} as FStockID,{2} as FClassID,'{3}' as FIdentify";
                sSql = String.Format(sSql, SysVar.iUserID, SysVar.iStockID, mClassID, SqlQuote(SysVar.sFIdentify));
                DataSet ds = DataHelperLocal.GetDataSet(sSql);

                ds = RmoWebService.SetPOSClassDataToAPI(ds);
                if (ds == null)
                {
                    MessageBox.Show("销售订单上传返回失败！");
                    return false;
                }
                DataTable dt1 = ds.Tables[0];

                if (dt1.Rows.Count == 0)
                {
                    MessageBox.Show("销售订单上传返回失败！");
                    return false;
                }

                DataRow dr1 = dt1.Rows[0];

                // Both the bill ID and the result ID must be positive for success.
                if (CommFunc.ConvertDBNullToInt32(dr1["FBillID"]) <= 0 || CommFunc.ConvertDBNullToInt32(dr1["FResulID"]) <= 0)
                {
                    MessageBox.Show(CommFunc.ConvertDBNullToString(dr1["FMassge"]));
                    SysFunction.WriteTRServiceLog(SysVar.iClassID.ToString(), "1001", "", CommFunc.ConvertDBNullToString(dr1["FMassge"]), 0);
                    return false;
                }
                // Storing the NCC bill code lets FcInterfaces pick this class up later, since it
                // selects only classes with a non-empty FBillcode; FStepsFlag01 is set to 1 at the
                // same time.
                sSql = "Update Pr_PosClass set FBillcode = '{0}',FStepsFlag01 = 1 where FHeaQ_InterID = {1}";
                sSql = String.Format(sSql, SqlQuote(CommFunc.ConvertDBNullToString(dr1["FBillcode"])), mClassID);
                DataHelperLocal.ExecuteSQL(sSql);
                MessageBox.Show("NCC提交订单成功，NCC订单号:" + CommFunc.ConvertDBNullToString(dr1["FBillcode"]));
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("NC提交订单错误，" + ex.Message);
                return false;
            }
        }


        /// <summary>
        /// Keeps only coupons already in effect, not expired, and whose start_amount does not
        /// exceed the bill amount; for example, a coupon starting at 100 is skipped for an 80 bill.
        /// With none eligible it returns true without a dialog and leaves mCouponList unchanged.
        /// Otherwise mCouponList is replaced by the dialog's rows only when the user confirms, and
        /// false is returned on cancel.
        /// </summary>
        public static bool GetCouponList_Ncc(ref System.Collections.ArrayList mCouponList, decimal dBillAmount)
        {
            bool bSel = false;
            DateTime dtNow = System.DateTime.Now;
            System.Collections.ArrayList list = new ArrayList();
            foreach( Hashtable ht in mCouponList)
            {
                if (CommFunc.ConvertDBNullToDateTime(ht["effect_date"]) > dtNow) continue;
                if (CommFunc.ConvertDBNullToDateTime(ht["exp_date"]) < dtNow) continue;
                if (CommFunc.ConvertDBNullToInt32(ht["start_amount"]) > dBillAmount) continue;
                list.Add(ht);
            }
            if (list.Count == 0) return true;
            frmSelCoupon f = new frmSelCoupon();
            f.rows_data = list;
            f.sBillAmount = dBillAmount;
            if (f.ShowDialog() == DialogResult.OK)
            {
                mCouponList = f.rows_data;
                bSel = true;
            }
            f.Dispose();
            return bSel;
        }
        /// <summary>
        /// For each type-6 coupon, makes one unit of the first matching sale line free, and returns
        /// true if any coupon found a line. The line must have mFUnitXS = 1 and mFNumber equal to
        /// the coupon's FGoodsNumber.
        /// </summary>
        public static bool SetCouponToPOS_Ncc(System.Collections.ArrayList mCouponList, System.Data.DataTable dtSlaver)
        {
            bool bSel = false;
            string sNumber = "";
            double dDisAmount=0;
            double dActAmount = 0;
            DataRow[] rDr;
            DataRow drNew;
            DataRow drOld;
            foreach ( Hashtable ht in mCouponList)
            {
                if(CommFunc.ConvertDBNullToInt32(ht["FType"])!= 6 ) 
                    continue;
                //找到商品
                sNumber = CommFunc.ConvertDBNullToString (ht["FGoodsNumber"]);
                rDr = dtSlaver.Select ("mFUnitXS = 1 and mFNumber = '" +  sNumber.Replace("'", "''") + "'");
                if (rDr.Length > 0)
                {
                    bSel = true;
                    drOld = rDr[0];
                    // dDisAmount holds the line's actual amount and dActAmount its actual unit
                    // price.
                    dDisAmount = CommFunc.ConvertDBNullToDouble(drOld["mFActualAmount"]);
                    dActAmount = CommFunc.ConvertDBNullToDouble(drOld["mFActualPrice"]);
                    // A single-unit line is made free in place, and its former actual amount
                    // becomes the discount amount.
                    if (CommFunc.ConvertDBNullToDouble(drOld["mFQty"]) == 1)
                    {
                        drOld["mFDisAmount"] = dDisAmount;
                        drOld["mFActualPrice"] = 0;
                        drOld["mFActualAmount"] = 0;
                        drOld["mFDiscount"] = 0;
                    }
                    else
                    {
                        // Otherwise one unit is split off. For example, qty 3, price 10 and actual
                        // price 9 leave this line at qty 2, mFAmount 20 and an actual amount
                        // derived from 18 through GetRealAmountRow. The new row gets qty 1,
                        // mFAmount 10, mFDisAmount 9 and an actual amount of 0.
                        drOld["mFQty"] = CommFunc.ConvertDBNullToDouble(drOld["mFQty"]) - 1;
                        // mFQty was just written as a double and is read back here, so both
                        // amounts use the reduced quantity.
                        drOld["mFAmount"] = CommFunc.ConvertDBNullToDecimal(drOld["mFQty"]) * CommFunc.ConvertDBNullToDecimal(drOld["mFPrice"]);
                        drOld["mFActualAmount"] = new SysFunction().GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(drOld["mFQty"]) * CommFunc.ConvertDBNullToDecimal(drOld["mFActualPrice"]));
                        //增加一笔 
                        drNew = dtSlaver.NewRow();
                        // All columns are copied first so the new row keeps the goods and other
                        // fields, then the price and discount fields are overwritten.
                        foreach (DataColumn dc in dtSlaver.Columns)
                            {
                                drNew[dc.ColumnName] = drOld[dc.ColumnName];
                            }
                        // The count is taken before the row is added; for example, with 5 rows the
                        // new entry number is 6.
                        drNew["mEntryNO"] = dtSlaver.Rows.Count + 1;
                        // The For fields keep the original price, actual price and discount of the
                        // unit made free.
                        drNew["mFPriceFor"] = CommFunc.ConvertDBNullToDecimal(drOld["mFPrice"]);
                        drNew["mFAmountFor"] = CommFunc.ConvertDBNullToDecimal(drOld["mFActualPrice"]);
                        drNew["mFDiscountFor"] = CommFunc.ConvertDBNullToDecimal(drOld["mFDiscount"]);
                        drNew["mFPOSType"] = 0;
                        drNew["mFDataType"] = 0;
                        drNew["mFDiscount2"] = 0;
                        drNew["mFActualPrice"] = 0;
                        drNew["mFDiscount"] = 0;
                        drNew["mFDis_Count"] = 0;
                        drNew["mFQty"] = 1;
                        drNew["mFPromType"] = -1;
                        drNew["mFActualAmount"] = 0;
                        drNew["mFDisAmount"] = dActAmount;
                        drNew["mFAmount"] = CommFunc.ConvertDBNullToDecimal(drOld["mFPrice"]);
                        drNew["mFReduceAmount"] = 0;                        
                        dtSlaver.Rows.Add(drNew);
                    }
                }
            }
            return bSel;
        }
        #endregion
    }
}
