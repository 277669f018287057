/*
 * Pulls promotion, price-adjustment and buy-and-gift bills, plus member, operator and
 * operator-rights data, from the remote web service into the local SQL Server database, and sends
 * gathered error text back to it. Bills are fetched in two steps: a list request (types 102, 104,
 * 106) returns bill ids, then each id is fetched in detail (103, 105, 107) and upserted in one
 * local transaction. After each saved bill, a row with FSwapFlag 0 is written to the matching swap
 * table. The next list request carries those rows and, once the service replies, sets their flag
 * to 1. The base-data savers upsert rows in their own transaction and can record the highest id
 * and modify time in B_UpdateTimeEx, which GetPosBaseDataDs later sends as its starting point.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections;
using System.IO;

namespace POS
{
    /// <summary>
    /// All members are static and share one piece of mutable state, the sHandlerErr buffer, besides
    /// the global settings they read from SysVar at call time.
    /// </summary>
    public class SysDownRmoData
    {
        #region 获取资料
        //获取资料
        #region 万能取数
        public static DataSet GetPosBaseDataDs(int FItemID, int FPageIndex, string FTableName)
        {
            // Builds a one-row request from the local progress row of item FItemID and asks the
            // web service for that page of base data. It returns the service's DataSet, or null
            // when no service URL is set or any step throws.
            try
            {
                // An empty service URL means no remote link is set up, and returning null here
                // gives the caller the same result as a failed call.
                if (SysVar.sWebServiceUrl == "")
                {
                    return null;
                }
                //01 更资料id
                string strSql = @"if not exists(SELECT * FROM B_UpdateTimeEx where FItemID = @FItemID)
                begin
	                Insert into B_UpdateTimeEx(FItemID,FTableName,FLastID,FLastTime,FModifyTime)
	                values(@FItemID,@FTableName,0,'1900-01-01',0)
                end 
                Select FItemID,FLastID,FModifyTime as FLastTime,@FPageIndex as FPageIndex,
                @FUserID as FUserID,@FStockID as FStockID,@FLinkType as FLinkType,@FIdentify as FIdentify 
                From B_UpdateTimeEx Where FItemID = @FItemID";

                SqlParameterList sqlParams = new SqlParameterList();
                sqlParams.Add("@FItemID", SqlDbType.Int, FItemID);
                sqlParams.Add("@FPageIndex", SqlDbType.Int, FPageIndex);
                // FTableName is only written when the progress row does not exist yet; an existing
                // row keeps the table name it already stores.
                sqlParams.Add("@FTableName", SqlDbType.VarChar, FTableName);
                // These four values tell the service which store, station, VIP link mode and
                // station identity are asking; they come from SysVar as it stands when the method
                // runs.
                sqlParams.Add("@FStockID", SqlDbType.Int, SysVar.iStockID);
                sqlParams.Add("@FUserID", SqlDbType.Int, SysVar.iClientPosID);
                sqlParams.Add("@FLinkType", SqlDbType.Int, SysVar.mVIP_LinkType);
                sqlParams.Add("@FIdentify", SqlDbType.VarChar, SysVar.sFIdentify);

                // Running the script locally first creates a missing progress row with FLastID 0
                // and FModifyTime 0, so the first request for a new item starts from zero. It then
                // yields the request: one table with one row, in which FModifyTime is renamed
                // FLastTime and the page index and station identity are added.
                DataSet requestParams = DataHelperLocal.GetDataSet(strSql, sqlParams.Get_List());
                // The reply is returned unchanged; no local table is written from it in this
                // method.
                return RmoWebService.GetPosBaseData(requestParams);
            }
            catch (Exception )
            {
                // Any exception, whether from the local script or from the service call, ends in
                // null.
                return null;
            }
        }

        #endregion
        /// <summary>
        /// Sends a bill request of type FDataType and returns the service reply, or null when there
        /// is no service URL or anything throws. For the list types 102, 104 and 106, the request
        /// also carries the locally pending swap rows, and they are flagged once a non-null reply
        /// comes back.
        /// </summary>
        public static DataSet GetPosBillDataDs( int FDataType, int KInterID)
        {
            try
            {
                // As in GetPosBaseDataDs, an empty URL gives null before any local query runs.
                if (SysVar.sWebServiceUrl == "") return null;
                //01 更资料id
                string strSql = @"SELECT @FClientPosID as FClientPosID,@FIdentify as FIdentify,@FDataType as FDataType,@FStockID as FStockID,@KInterID as KInterID
                if (@FDataType = 102)
                begin                    
					SELECT MInterID, FDetailCount FROM SalesPromotionSwap WHERE (ISNULL(FSwapFlag, 0) = 0)
                end 
                else if (@FDataType = 104)
                begin
					SELECT MInterID, FDetailCount FROM SalesPriceAdjustSwap WHERE (ISNULL(FSwapFlag, 0) = 0)
                end 
                else if (@FDataType = 106)
                begin
					SELECT MInterID, FDetailCount FROM Pr_LargessSwap WHERE (ISNULL(FSwapFlag, 0) = 0)
                end 
                else 
                begin 
                    SELECT 0 as MInterID, 0 as FDetailCount 
                end";

                // The script yields two result sets. Table 0 is a single identity row with
                // station, identity, type, store and bill id. Table 1 holds, for 102, 104 or 106,
                // every row of the matching swap table whose FSwapFlag is 0 or null, and for any
                // other type a single row of zeros.
                SqlParameterList sqlParams = new SqlParameterList();
                sqlParams.Add("@FDataType", SqlDbType.Int, FDataType);
                sqlParams.Add("@FClientPosID", SqlDbType.Int, SysVar.iClientPosID);
                sqlParams.Add("@FIdentify", SqlDbType.VarChar, SysVar.sFIdentify);
                sqlParams.Add("@FStockID", SqlDbType.Int, SysVar.iStockID);
                // KInterID is 0 for the list types and the bill id for the detail types 103, 105
                // and 107, as the callers in this class pass it.
                sqlParams.Add("@KInterID", SqlDbType.Int, KInterID);

                // The swap rows are read here, before the service call, so rows written after this
                // point are left at 0 for the next list request.
                DataSet requestParams = DataHelperLocal.GetDataSet(strSql, sqlParams.Get_List());
                DataSet ds = RmoWebService.GetPosBillData(requestParams);
                strSql = "";
                // Swap rows are flagged only after a non-null reply, so when the call fails they
                // stay at 0 and go out again with the next list request.
                if (ds != null)
                {
                    // Table 1 of the request, not of the reply, decides what gets flagged, so
                    // exactly the rows that were sent are marked.
                    DataTable dtH = requestParams.Tables[1];
                    foreach (DataRow r in dtH.Rows)
                    {
                        // Example: a type-104 request that carried swap rows for MInterID 31 and
                        // 32 runs two updates, setting FSwapFlag to 1 on SalesPriceAdjustSwap rows
                        // 31 and 32.
                        if (FDataType == 102)
                        {
                            strSql = string.Format("Update SalesPromotionSwap Set FSwapFlag = 1 where MInterID = {0}", CommFunc.ConvertDBNullToInt32(r["MInterID"]));
                        }
                        else if (FDataType == 104)
                        {
                            strSql = string.Format("Update SalesPriceAdjustSwap Set FSwapFlag = 1 where MInterID = {0}", CommFunc.ConvertDBNullToInt32(r["MInterID"]));
                        }
                        else if (FDataType == 106)
                        {
                            strSql = string.Format("Update Pr_LargessSwap Set FSwapFlag = 1 where MInterID = {0}", CommFunc.ConvertDBNullToInt32(r["MInterID"]));
                        }
                        // Each row is updated by its own statement outside any transaction, so an
                        // error partway leaves the earlier rows flagged and the catch returns null
                        // even though a reply arrived.
                        DataHelperLocal.ExecuteSQL(strSql);
                    }
                }
                return ds;
            }
            catch (Exception )
            {
                // As above, any exception gives null; swap rows already flagged before it stay
                // flagged.
                return null;
            }
        }
        #endregion

        #region 下载促销资料
        /// <summary>
        /// 下载所有促销资料
        /// </summary>
        /// <returns>失败,返回失败信息</returns>
        public static string A_DownSalesPro(bool isDelete)
        {
            // Runs the promotion, price-adjustment and buy-and-gift downloads in that order and
            // returns the error text gathered in sHandlerErr during the run. An exception from any
            // of them is swallowed and skips the ones after it.
            string strErr = "";
            try
            {
                // Clearing the buffer first makes the returned text cover only this run; any text
                // still unsent from an earlier run is discarded here.
                sHandlerErr = "";
                // The three download methods always return an empty string, so their results are
                // not read.
                A_GetPosBase_SalesPromotion(false);   //促销单
                A_GetPosBase_SalesPriceAdjust(false); //售价调整单
                A_GetPosBase_Pr_Largess(false); //买赠
                
            }
            catch { }
            // The copy is taken before SetErrToServer, which clears sHandlerErr after a successful
            // send, so the caller still gets this run's errors. An error from the send itself is
            // appended afterwards and is not in the returned text.
            strErr = sHandlerErr;
            SetErrToServer();
            return strErr;
        }
        /// <summary>
        /// Error text appended by HandlerErrRmo and sent by SetErrToServer, shared by every caller
        /// in the process; it is cleared at the start of A_DownSalesPro and after a successful
        /// send.
        /// </summary>
        public static string sHandlerErr;
        /// <summary>
        /// Appends sErr to sHandlerErr and to a per-day text file in the log folder under the
        /// application start-up path. Empty text is ignored, no separator or line break is added
        /// between messages, and any folder or file error is swallowed.
        /// </summary>
        public static void HandlerErrRmo(string sErr)
        {
            if (sErr == "")
                return;
            // The buffer is extended before the file write, so the message still reaches the
            // server buffer when the file cannot be written.
            sHandlerErr += sErr;
            try
            {
                string sPath = Application.StartupPath + @"\log\";
                if (!Directory.Exists(sPath))
                {
                    Directory.CreateDirectory(sPath);
                }
                // The format uses full-width colons, which the Replace calls leave in place. Once
                // dashes, spaces and slashes are removed, the first eight characters are the year,
                // month and day digits, so every message from one calendar day goes to one file
                // named in yyyyMMdd.txt form.
                string sDate = DateTime.Now.ToString("yyyy-MM-dd HH：mm：ss：ffff").Trim().Replace("/", "").Replace(":", "").Replace(" ", "").Replace("-", "");
                string file = sDate.Substring(0, 8);
                sPath = sPath + file + ".txt";
                // Both branches write the same text: AppendText adds to an existing file, and the
                // StreamWriter constructor creates the file when it is not there yet.
                if (File.Exists(sPath))
                {
                    StreamWriter sr = File.AppendText(sPath);
                    sr.Write(sErr);
                    sr.Close();
                }
                else
                {
                    StreamWriter sr = new StreamWriter(sPath);
                    sr.Write(sErr);
                    sr.Close();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Sends the whole of sHandlerErr to the server as one new row of t_WebServiceLog; nothing
        /// is sent when the buffer is empty.
        /// </summary>
        public static void SetErrToServer()
        {
            if (sHandlerErr == "")
            {
                return;
            }
            try
            {
                // The condition 1 = 0 returns no rows, only the columns, which gives an empty
                // table of the right shape to fill and send.
                DataTable dtDestination = RmoWebService.GetPosDataTableBySql("Select * from t_WebServiceLog where 1 = 0");
                // A null table means the schema query failed; the buffer is kept unchanged for a
                // later call.
                if (dtDestination == null)
                {
                    return;
                }
                else
                {
                    // The name "1" is the same key used in htSql below, which pairs this table
                    // with the SQL text given under that key.
                    dtDestination.TableName = "1";
                    DataRow dr = dtDestination.NewRow();
                    dr["FDateTime"] = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    dr["FDataType"] = -88;
                    dr["FSendStr"] = sHandlerErr;
                    // FResultStr joins the class id and store id with a comma; for example, class
                    // 3 and store 15 give "3,15".
                    dr["FResultStr"] = SysVar.iClassID.ToString() + "," + SysVar.iStockID.ToString();
                    dr["FResultFlag"] = 1;
                    dtDestination.Rows.Add(dr);
                    DataSet requestParams = new DataSet();
                    // Adding a copy lets the table go into the new DataSet even if it already
                    // belongs to another one, which Tables.Add would reject.
                    requestParams.Tables.Add(dtDestination.Copy());
                    // 设置sql
                    string sSql = "select * from t_WebServiceLog";
                    Hashtable htSql = new Hashtable();
                    htSql.Add("1", sSql);
                    if (RmoWebService.SaveDataEx(requestParams, htSql) == 0)
                    {
                        sHandlerErr = "";
                    }
                    //未送出时 sHandlerErr 保留，下次再送
                }
            }
            catch (Exception ex)
            {
                // A failure here is appended to sHandlerErr and the log through HandlerErrRmo, so
                // the next call sends it together with the earlier text.
                HandlerErrRmo(ex.Message);

            }
        }
        #endregion

        #region 1.2.3.3请求促销单（ 点击“促销接收”时提交,多单）

        //GetPosBillData 传入DataType = 102
        //如果返回的DataSet是空，则无东西接收

        public static string A_GetPosBase_SalesPromotion(bool isDelete)
        {
            // Type 102 with bill id 0 asks for the list of promotion bills; the same call reports
            // and flags the promotion swap rows saved earlier.
            DataSet ds = GetPosBillDataDs( 102, 0);
            if (ds == null)
            {
                return "";
            }
            // This method has no try, so a reply without tables makes Tables[0] throw to the
            // caller; in A_DownSalesPro that skips the remaining downloads.
            DataTable dtH = ds.Tables[0];

            int i = 0;

            foreach (DataRow r in dtH.Rows)
            {
                i = 0;
                i = CommFunc.ConvertDBNullToInt32(r["KInterID"]);
                // Each listed bill is fetched and saved on its own, so one failed bill does not
                // stop the others. Ids of 0 or less are skipped, and the bool result of the save
                // is not read.
                if (i > 0) A_SetPosBase_SalesPromotion(i);
            }

            return "";
        }
        #endregion

        #region 1.2.3.4请求售价调整单（ 点击“售价调整接收”时提交,多单）

        //GetPosBillData 传入DataType = 104
        //如果返回的DataSet是空，则无东西接收
        /// <summary>
        /// 下载售价调整资料
        /// </summary>
        /// <returns>失败,返回失败信息</returns>
        public static String A_GetPosBase_SalesPriceAdjust(bool isDelete)
        {
            // Same two-step flow as the promotion download, with list type 104 and
            // A_SetPosBase_SalesPriceAdjust for each bill.
            DataSet ds = GetPosBillDataDs(104, 0);
            if (ds == null)
            {
                return "";
            }
            DataTable dtH = ds.Tables[0];

            int i = 0;

            foreach (DataRow r in dtH.Rows)
            {
                i = 0;
                i = CommFunc.ConvertDBNullToInt32(r["KInterID"]);
                // Only positive ids are fetched; a failed save still lets the loop go on to the
                // next bill.
                if (i > 0) A_SetPosBase_SalesPriceAdjust(i);
            }

            return "";
        }
        #endregion

        #region 1.2.3.7.1请求买赠单（ 点击“买赠接收”时提交,多单）
        //GetPosBillData 传入DataType = 106
        //如果返回的DataSet是空，则无东西接收 
        public static string A_GetPosBase_Pr_Largess(bool isDelete)
        {
            // List type 106 returns the buy-and-gift bills, each saved by A_SetPosBase_Pr_Largess.
            DataSet ds = GetPosBillDataDs(106, 0);
            if (ds == null) return "";
            DataTable dtH = ds.Tables[0];

            int i = 0;
            foreach (DataRow r in dtH.Rows)
            {
                i = 0;
                i = CommFunc.ConvertDBNullToInt32(r["KInterID"]);
                if (i > 0) A_SetPosBase_Pr_Largess(i);
            }
            // SetSalesPromFlag runs whenever the reply listed at least one bill, whether or not
            // each bill was saved; an empty list does not call it.
            if (dtH.Rows.Count > 0) SysClass.SetSalesPromFlag();

            return "";
        }
        #endregion

        #region 1.2.3.3.1请求促销单（ 点击“促销接收”时提交）

        //GetPosBillData 传入DataType = 103
        //如果返回的DataSet是空，则无东西接收


        public static bool A_SetPosBase_SalesPromotion(int mKInterID)
        {
            // Downloads the detail rows of one promotion bill with type 103 and upserts them into
            // SalesPromotion in one local transaction, then rebuilds the bill's swap row. It
            // returns true only when the transaction result is above 0 and the swap rebuild does
            // not throw.
            bool isOk = false;
            try
            {
                string sSql = "";
                DataSet ds = GetPosBillDataDs(103, mKInterID);
                // A null reply returns false without writing any error text.
                if (ds == null) return false;

                // Detail rows come from table 0 of the reply; a reply with no tables throws into
                // the catch below.
                DataTable dtDtl = ds.Tables[0];
                SqlParameterList sqlParams = new SqlParameterList();
                List<CommandInfo> cmdList = new List<CommandInfo>();

                // The upsert is keyed on MEntryID alone, so a detail row already stored under
                // another bill is moved to this bill by the update branch. The same script text is
                // queued once per row.
                sSql = @"if not EXISTS(Select MEntryID from SalesPromotion where MEntryID = @MEntryID)
                        begin 
                            insert SalesPromotion(MEntryID, MInterID, mStID, mTime_Begin, mTime_End, mFitemID, mUnitID, 
                            mState, mSp_Price, mSp_Qty, mSPtype, SPshsj)values(@MEntryID, @MInterID, @mStID, 
                            @mTime_Begin, @mTime_End, @MFitemID, @mUnitID, @mState, @mSp_Price, @mSp_Qty, @mSPtype, @SPshsj)
                        End else begin
                            update SalesPromotion set MInterID=@MInterID, mStID=@mStID, mTime_Begin=@mTime_Begin, mTime_End=@mTime_End, 
                            mFitemID=@MFitemID, mUnitID=@mUnitID, mState=@mState, mSp_Price=@mSp_Price, mSp_Qty=@mSp_Qty, mSPtype=@mSPtype, 
                            SPshsj=@SPshsj where MEntryID=@MEntryID
                        end";

                foreach (DataRow dr in dtDtl.Rows)
                {                    
                    // Each row gets its own parameter list, so every queued command carries only
                    // that row's values.
                    sqlParams = new SqlParameterList();
                    sqlParams.Add("@MEntryID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["MEntryID"]));
                    sqlParams.Add("@MInterID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["MInterID"]));
                    sqlParams.Add("@mStID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["mStID"]));
                    sqlParams.Add("@mTime_Begin", SqlDbType.DateTime, CommFunc.ConvertDBNullToDateTime(dr["mTime_Begin"]));
                    sqlParams.Add("@mTime_End", SqlDbType.DateTime, CommFunc.ConvertDBNullToDateTime(dr["mTime_End"]));
                    sqlParams.Add("@MFitemID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["MFitemID"]));
                    sqlParams.Add("@mUnitID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["mUnitID"]));
                    sqlParams.Add("@mState", SqlDbType.Bit, CommFunc.ConvertDBNullToBool(dr["mState"]));
                    sqlParams.Add("@mSp_Price", SqlDbType.Decimal, CommFunc.ConvertDBNullToDecimal(dr["mSp_Price"]));
                    sqlParams.Add("@mSp_Qty", SqlDbType.Decimal, CommFunc.ConvertDBNullToDecimal(dr["mSp_Qty"]));
                    sqlParams.Add("@mSPtype", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["mSPtype"]));
                    sqlParams.Add("@SPshsj", SqlDbType.DateTime, CommFunc.ConvertDBNullToDateTime(dr["SPshsj"]));
                    CommandInfo cmd = new CommandInfo(sSql, sqlParams.Get_List());
                    cmdList.Add(cmd);
                }
                // ExecuteSqlTran runs every queued upsert together. Only a result above 0 counts
                // as saved; anything else is reported with the bill id and leaves the swap table
                // untouched.
                if (DataHelperLocal.ExecuteSqlTran(cmdList) > 0)
                {
                    //返回数据整理
                    sSql = string.Format(@"Delete from SalesPromotionSwap where MInterID = {0}
                        Insert into SalesPromotionSwap(MInterID, FDetailCount, FSwapFlag)
                        SELECT MInterID, COUNT(MEntryID) AS FDetailCount,0 as FSwapFlag
                        FROM dbo.SalesPromotion Where MInterID = {0} GROUP BY MInterID", mKInterID);
                    // The swap rebuild runs outside the transaction: it deletes the bill's old
                    // swap row and inserts one with FDetailCount counted from SalesPromotion and
                    // FSwapFlag 0, so the next type-102 request reports it. Example: after 3
                    // detail rows are saved for bill 57, the swap row becomes (57, 3, 0). If no
                    // SalesPromotion row has that MInterID, the GROUP BY yields nothing and no
                    // swap row is left.
                    DataHelperLocal.ExecuteSQL(sSql);
                    isOk = true;
                }                
                else
                {
                    // Both failure paths write through SysClass.HandlerErr; this one ends the text
                    // with the bill id, and the catch ends it with the exception message.
                    SysClass.HandlerErr("表名[SalesPromotion]保存错误:" + mKInterID.ToString());
                }
            }
            catch (Exception exc)
            {
                SysClass.HandlerErr("表名[SalesPromotion]保存错误:" + exc.Message);
            }
            return isOk;
        }
        #endregion


        #region 1.2.3.4.1请求售价调整单（ 点击“售价调整接收”时提交）

        //GetPosBillData 传入DataType = 105
        //如果返回的DataSet是空，则无东西接收

        public static bool A_SetPosBase_SalesPriceAdjust(int mKInterID)
        {
            // Same flow as the promotion saver, with detail type 105, target table
            // SalesPriceAdjust and swap table SalesPriceAdjustSwap.
            bool isOk = false;
            try
            {
                string sSql = "";
                DataSet ds = GetPosBillDataDs(105, mKInterID);
                if (ds == null) return false;

                DataTable dtDtl = ds.Tables[0];
                SqlParameterList sqlParams = new SqlParameterList();
                List<CommandInfo> cmdList = new List<CommandInfo>();

                sSql = @"if not EXISTS(Select MEntryID from SalesPriceAdjust where MEntryID = @MEntryID)
                            begin 
                                insert SalesPriceAdjust(MEntryID, MInterID, MFitemID, VSPMx_ndj, VSP_StarDt, VSP_EndDt, VSPstate, VSPshsj, VSP_stid, VSPAdjustMode) 
                                values(@MEntryID, @MInterID, @MFitemID, @VSPMx_ndj, @VSP_StarDt, @VSP_EndDt, @VSPstate, @VSPshsj, @VSP_stid, @VSPAdjustMode)
                            End else begin
                                update SalesPriceAdjust set MInterID=@MInterID, MFitemID=@MFitemID, VSPMx_ndj=@VSPMx_ndj, VSP_StarDt=@VSP_StarDt, 
                                VSP_EndDt=@VSP_EndDt, VSPstate=@VSPstate, VSPshsj=@VSPshsj, VSP_stid=@VSP_stid, VSPAdjustMode=@VSPAdjustMode 
                                where MEntryID=@MEntryID
                            end";

                foreach (DataRow dr in dtDtl.Rows)
                {
                    
                    sqlParams = new SqlParameterList();
                    sqlParams.Add("@MEntryID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["MEntryID"]));
                    sqlParams.Add("@MInterID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["MInterID"]));
                    sqlParams.Add("@MFitemID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["MFitemID"]));
                    sqlParams.Add("@VSPMx_ndj", SqlDbType.Decimal, CommFunc.ConvertDBNullToDecimal(dr["VSPMx_ndj"]));
                    sqlParams.Add("@VSP_StarDt", SqlDbType.DateTime, CommFunc.ConvertDBNullToDateTime(dr["VSP_StarDt"]));
                    sqlParams.Add("@VSP_EndDt", SqlDbType.DateTime, CommFunc.ConvertDBNullToDateTime(dr["VSP_EndDt"]));
                    sqlParams.Add("@VSPstate", SqlDbType.Bit, CommFunc.ConvertDBNullToBool(dr["VSPstate"]));
                    sqlParams.Add("@VSPshsj", SqlDbType.DateTime, CommFunc.ConvertDBNullToDateTime(dr["VSPshsj"]));
                    // The store id is taken from the local setting rather than the reply, so every
                    // saved row is tied to this store whatever the server sent.
                    sqlParams.Add("@VSP_stid", SqlDbType.Int, SysVar.iStockID);
                    sqlParams.Add("@VSPAdjustMode", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["VSPAdjustMode"]));
                    CommandInfo cmd = new CommandInfo(sSql, sqlParams.Get_List());
                    cmdList.Add(cmd);
                }
                if (DataHelperLocal.ExecuteSqlTran(cmdList) > 0)
                {
                    sSql = string.Format(@"Delete from SalesPriceAdjustSwap where MInterID = {0}
                        Insert into SalesPriceAdjustSwap(MInterID, FDetailCount, FSwapFlag)
                        SELECT MInterID, COUNT(MEntryID) AS FDetailCount,0 as FSwapFlag
                        FROM dbo.SalesPriceAdjust Where MInterID = {0} GROUP BY MInterID", mKInterID);
                    // FDetailCount counts the SalesPriceAdjust rows whose MInterID equals the bill
                    // id passed in.
                    DataHelperLocal.ExecuteSQL(sSql);
                    isOk = true;
                }
                else
                {
                    SysClass.HandlerErr("表名[SalesPriceAdjust]保存错误:" + mKInterID.ToString());
                }
            }
            catch (Exception exc)
            {
                SysClass.HandlerErr("表名[SalesPriceAdjust]保存错误:" + exc.Message);
            }
            return isOk;
        }
        #endregion

        #region 1.2.3.7.1.1请求买赠单（ 点击“买赠接收”时提交）

        //GetPosBillData 传入DataType = 107
        //如果返回的DataSet是空，则无东西接收


        public static bool A_SetPosBase_Pr_Largess(int mKInterID)
        {
            // Saves one buy-and-gift bill fetched with type 107. Head rows from table 0 go to
            // Pr_LargessK keyed by KInterID, and detail rows from table 1 go to Pr_LargessMx keyed
            // by MEntryID. Both sets are queued in one list, so they commit or fail together.
            bool isOk = false;
            try
            {
                string sSql = "";
                DataSet ds = GetPosBillDataDs(107, mKInterID);
                if (ds == null) return false;

                DataTable dtHead = ds.Tables[0];
                // A reply with fewer than two tables throws here and is reported through the
                // catch.
                DataTable dtDtl = ds.Tables[1];
                SqlParameterList sqlParams = new SqlParameterList();
                List<CommandInfo> cmdList = new List<CommandInfo>();

                // The update branch never changes KInterID, because it is the lookup key.
                sSql = @"if not EXISTS(Select KInterID from Pr_LargessK where KInterID = @KInterID)
                            begin 
                                insert Pr_LargessK(KInterID, PLKdh, PLKsj, PLstID, PLbrID, BeginDate, EndDate, BeginJe, 
                                EndJe, KFitemID, PLKprsl, PLKprdj, PLKprje, PLKshbz, PLKshsj, PLKczyID, PLKshyID, 
                                PLKcgyID, Selectbz, PLtype, PLKspace, PLstate, FSProDateID, FPackCode, FPackName,FSaleType) 
                                values(@KInterID, @PLKdh, @PLKsj, @PLstID, @PLbrID, @BeginDate, @EndDate, @BeginJe, 
                                @EndJe, @KFitemID, @PLKprsl, @PLKprdj, @PLKprje, @PLKshbz, @PLKshsj, @PLKczyID, @PLKshyID, 
                                @PLKcgyID, @Selectbz, @PLtype, @PLKspace, @PLstate, @FSProDateID, @FPackCode, @FPackName,@FSaleType)
                            End else begin
                                update Pr_LargessK set PLKdh=@PLKdh, PLKsj=@PLKsj, PLstID=@PLstID, PLbrID=@PLbrID, BeginDate=@BeginDate, 
                                EndDate=@EndDate, BeginJe=@BeginJe,EndJe=@EndJe, KFitemID=@KFitemID, PLKprsl=@PLKprsl, PLKprdj=@PLKprdj, 
                                PLKprje=@PLKprje, PLKshbz=@PLKshbz, PLKshsj=@PLKshsj, PLKczyID=@PLKczyID, PLKshyID=@PLKshyID, 
                                PLKcgyID=@PLKcgyID, Selectbz=@Selectbz, PLtype=@PLtype, PLKspace=@PLKspace, PLstate=@PLstate, 
                                FSProDateID=@FSProDateID, FPackCode=@FPackCode, FPackName=@FPackName,FSaleType = @FSaleType
                                where KInterID = @KInterID
                            end";

                foreach (DataRow dr in dtHead.Rows)
                {
                    
                    sqlParams = new SqlParameterList();
                    sqlParams.Add("@KInterID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["KInterID"]));
                    sqlParams.Add("@PLKdh", SqlDbType.VarChar, CommFunc.ConvertDBNullToString(dr["PLKdh"]));
                    sqlParams.Add("@PLKsj", SqlDbType.DateTime, CommFunc.ConvertDBNullToDateTime(dr["PLKsj"]));
                    // PLstID is set to the local store id instead of the reply's value.
                    sqlParams.Add("@PLstID", SqlDbType.Int, SysVar.iStockID);
                    sqlParams.Add("@PLbrID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["PLbrID"]));
                    sqlParams.Add("@BeginDate", SqlDbType.DateTime, CommFunc.ConvertDBNullToDateTime(dr["BeginDate"]));
                    sqlParams.Add("@EndDate", SqlDbType.DateTime, CommFunc.ConvertDBNullToDateTime(dr["EndDate"]));
                    sqlParams.Add("@BeginJe", SqlDbType.Decimal, CommFunc.ConvertDBNullToDecimal(dr["BeginJe"]));
                    sqlParams.Add("@EndJe", SqlDbType.Decimal, CommFunc.ConvertDBNullToDecimal(dr["EndJe"]));
                    sqlParams.Add("@KFitemID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["KFitemID"]));
                    sqlParams.Add("@PLKprsl", SqlDbType.Decimal, CommFunc.ConvertDBNullToDecimal(dr["PLKprsl"]));
                    sqlParams.Add("@PLKprdj", SqlDbType.Decimal, CommFunc.ConvertDBNullToDecimal(dr["PLKprdj"]));
                    sqlParams.Add("@PLKprje", SqlDbType.Decimal, CommFunc.ConvertDBNullToDecimal(dr["PLKprje"]));
                    sqlParams.Add("@PLKshbz", SqlDbType.Bit, CommFunc.ConvertDBNullToBool(dr["PLKshbz"]));
                    sqlParams.Add("@PLKshsj", SqlDbType.DateTime, CommFunc.ConvertDBNullToDateTime(dr["PLKshsj"]));
                    sqlParams.Add("@PLKczyID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["PLKczyID"]));
                    sqlParams.Add("@PLKcgyID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["PLKcgyID"]));
                    sqlParams.Add("@PLKshyID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["PLKshyID"]));
                    sqlParams.Add("@Selectbz", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["Selectbz"]));
                    sqlParams.Add("@PLtype", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["PLtype"]));
                    sqlParams.Add("@PLKspace", SqlDbType.VarChar, CommFunc.ConvertDBNullToString(dr["PLKspace"]));
                    sqlParams.Add("@PLstate", SqlDbType.Bit, CommFunc.ConvertDBNullToBool(dr["PLstate"]));
                    sqlParams.Add("@FSProDateID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["FSProDateID"]));
                    sqlParams.Add("@FPackCode", SqlDbType.VarChar, CommFunc.ConvertDBNullToString(dr["FPackCode"]));
                    sqlParams.Add("@FPackName", SqlDbType.VarChar, CommFunc.ConvertDBNullToString(dr["FPackName"]));
                    sqlParams.Add("@FSaleType", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["FSaleType"]));
                    CommandInfo cmd = new CommandInfo(sSql, sqlParams.Get_List());
                    cmdList.Add(cmd);
                }

                // Reassigning sSql does not change the head commands already queued, because each
                // CommandInfo was given the head script text when it was built.
                sSql = @"if not EXISTS(Select MEntryID from Pr_LargessMx where MEntryID = @MEntryID)
                            begin 
                                insert Pr_LargessMx(MEntryID, MInterID, mEntryNO, MFitemID, mF_Przdm, MUnit_ID, 
                                PLMxprsl, PLMxprdj, PLMxPrje, PLMxspace, mFDataType,mFItemType)values(@MEntryID, @MInterID,@mEntryNO,  
                                @MFitemID, @mF_Przdm, @MUnit_ID, @PLMxprsl, @PLMxprdj, @PLMxPrje, @PLMxspace, @mFDataType,@mFItemType)
                            End else begin
                                update Pr_LargessMx set MInterID=@MInterID,mEntryNO=@mEntryNO,MFitemID=@MFitemID, mF_Przdm=@mF_Przdm,   
                                MUnit_ID=@MUnit_ID, PLMxprsl=@PLMxprsl, PLMxprdj=@PLMxprdj, PLMxPrje=@PLMxPrje, PLMxspace=@PLMxspace, 
                                mFDataType=@mFDataType,mFItemType = @mFItemType where MEntryID = @MEntryID
                            end";
                foreach (DataRow dr in dtDtl.Rows)
                {
                    
                    sqlParams = new SqlParameterList();
                    sqlParams.Add("@MEntryID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["MEntryID"]));
                    sqlParams.Add("@MInterID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["MInterID"]));
                    sqlParams.Add("@mEntryNO", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["mEntryNO"]));
                    sqlParams.Add("@MFitemID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["MFitemID"]));
                    sqlParams.Add("@mF_Przdm", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["mF_Przdm"]));
                    sqlParams.Add("@MUnit_ID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["MUnit_ID"]));
                    sqlParams.Add("@PLMxprsl", SqlDbType.Decimal, CommFunc.ConvertDBNullToDecimal(dr["PLMxprsl"]));
                    sqlParams.Add("@PLMxprdj", SqlDbType.Decimal, CommFunc.ConvertDBNullToDecimal(dr["PLMxprdj"]));
                    sqlParams.Add("@PLMxPrje", SqlDbType.Decimal, CommFunc.ConvertDBNullToDecimal(dr["PLMxPrje"]));
                    sqlParams.Add("@PLMxspace", SqlDbType.VarChar, CommFunc.ConvertDBNullToString(dr["PLMxspace"]));
                    sqlParams.Add("@mFDataType", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["mFDataType"]));
                    sqlParams.Add("@mFItemType", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["mFItemType"]));
                    CommandInfo cmd = new CommandInfo(sSql, sqlParams.Get_List());
                    cmdList.Add(cmd);
                }
                if (DataHelperLocal.ExecuteSqlTran(cmdList)>0)
                {
                    sSql = string.Format(@"Delete from Pr_LargessSwap where MInterID = {0}
                        Insert into Pr_LargessSwap(MInterID, FDetailCount, FSwapFlag)
                        SELECT MInterID, COUNT(MEntryID) AS FDetailCount,0 as FSwapFlag
                        FROM dbo.Pr_LargessMx Where MInterID = {0} GROUP BY MInterID", mKInterID);
                    // FDetailCount counts detail rows in Pr_LargessMx, not head rows; for example,
                    // a bill with one head and 4 gift lines gives a swap row of (MInterID, 4, 0).
                    DataHelperLocal.ExecuteSQL(sSql);
                    isOk = true;
                }
                else
                {
                    SysClass.HandlerErr("表名[Pr_LargessMx]保存错误:" + mKInterID.ToString());
                }
            }
            catch (Exception exc)
            {
                SysClass.HandlerErr("表名[Pr_LargessMx]保存错误:" + exc.Message);
            }
            return isOk;
        }
        #endregion

        #region 基础资料

        #region 1.2.4.2.1获取会员基础资料（更资料 点击“更新会员信息”时提交,单张时提交）
        //GetPosBaseData  
        /// <summary>
        /// 保存下载的会员资料
        /// </summary>
        /// <param name="ds">会员资料</param>
        /// <param name="hDataType">项目编号</param>
        /// <param name="isSaveLog">是否记录交换进度</param>
        /// <returns>是否成功</returns>
        public static bool A_SetPosBase_MemberPage(DataSet ds, int hDataType, bool isSaveLog)
        {
            // Upserts every row of table 0 of a downloaded member page into VIP_UserInfo on one
            // local connection and transaction, then records progress for item hDataType when
            // isSaveLog is set. It returns false for a null DataSet or when any row fails, and in
            // that case every row of the page is rolled back.
            bool isOk = false;
            string sSql = "";
            if (ds == null) return false;
            DataTable dtHead = ds.Tables[0];
            // DataTable2ArrayList turns each row of the page into a Hashtable, which SetArgs reads
            // below.
            ArrayList queryList = DataHelperLocal.DataTable2ArrayList(dtHead);

            // 本地数据库执行维护
            SqlConnection mSqlcon = new SqlConnection(SysVar.sLocalCon);
            // The connection is opened before the try, so a failure to open throws to the caller
            // rather than being logged, and no transaction exists yet to roll back.
            mSqlcon.Open();
            SqlTransaction tran = mSqlcon.BeginTransaction();
            try
            {
                #region 储存会员信息
                // Keyed by VIP_InterID; the update branch overwrites every other column, Password
                // included, with the downloaded values.
                sSql = @"if not EXISTS(Select VIP_InterID from VIP_UserInfo where VIP_InterID = @VIP_InterID)
                            begin 
                                insert VIP_UserInfo(VIP_InterID, VIP_VGID, CardNo, VIPagio, BeginDate, EndDate, CardType, 
                                CardMadeBz, PutOutBz, CardState, UserName, Birthday, Telephone, Email, Address, Password, 
                                mSpareFs, mSpareJe, BeginMoney, VIPspace, Updata_Fs, Updata_Je, mSpareFsFlag,
                                FPapers, FOhterStr, FJob, FRemark, FIntroduce, FUser,FVIP_Type, FModifyTime, 
                                FAmountStr, FStockID, FEmpID, FStockQty,FMallMemberID,FSourceName)values
                                (@VIP_InterID, @VIP_VGID, @CardNo, @VIPagio, @BeginDate, @EndDate, @CardType, 
                                @CardMadeBz, @PutOutBz, @CardState, @UserName, @Birthday, @Telephone, @Email, @Address, @Password, 
                                @mSpareFs, @mSpareJe, @BeginMoney, @VIPspace, @Updata_Fs, @Updata_Je, @mSpareFsFlag, 
                                @FPapers, @FOhterStr, @FJob, @FRemark, @FIntroduce, @FUser,@FVIP_Type, @FModifyTime,
                                @FAmountStr, @FStockID, @FEmpID, @FStockQty,@FMallMemberID,@FSourceName)
                            End else begin
                                update VIP_UserInfo set VIP_VGID=@VIP_VGID, CardNo=@CardNo, VIPagio=@VIPagio, BeginDate=@BeginDate, 
                                EndDate=@EndDate, CardType=@CardType,CardMadeBz=@CardMadeBz, PutOutBz=@PutOutBz, CardState=@CardState, 
                                UserName=@UserName, Birthday=@Birthday, Telephone=@Telephone, Email=@Email, Address=@Address, Password=@Password, 
                                mSpareFs=@mSpareFs, mSpareJe=@mSpareJe, BeginMoney=@BeginMoney, VIPspace=@VIPspace, Updata_Fs=@Updata_Fs, 
                                Updata_Je=@Updata_Je, mSpareFsFlag=@mSpareFsFlag, FPapers=@FPapers, FOhterStr=@FOhterStr, 
                                FJob=@FJob, FRemark=@FRemark, FIntroduce=@FIntroduce, FUser=@FUser,FVIP_Type=@FVIP_Type, FModifyTime=@FModifyTime, 
                                FAmountStr= @FAmountStr,FStockID= @FStockID,FEmpID= @FEmpID,FStockQty= @FStockQty,FMallMemberID = @FMallMemberID, 
                                FSourceName = @FSourceName where VIP_InterID=@VIP_InterID
                            end";

                // The FSourceName default applies only when a row's Hashtable has no such key; a
                // key that is present with an empty or null value keeps that value.
                foreach (Hashtable queryData in queryList)
                {
                    //没有来源类型时默认为“不定”
                    if (!queryData.Contains("FSourceName")) queryData["FSourceName"] = "不定";

                    //执行SQL
                    SqlCommand sqlCommand = new SqlCommand(sSql, mSqlcon);
                    sqlCommand.Connection = mSqlcon;
                    // Every command must carry the open transaction, because SqlClient rejects a
                    // command on a connection with a pending local transaction when its
                    // Transaction property is not set.
                    sqlCommand.Transaction = tran;
                    sqlCommand.Parameters.Clear();
                    //获取sql中的变量,根据变量名给变量赋值                                
                    if (queryData != null) DataHelperLocal.SetArgs(sSql, queryData, sqlCommand);
                    // An error on any row jumps to the catch, which rolls back the rows of this
                    // page that have already run.
                    sqlCommand.ExecuteNonQuery();

                }

                tran.Commit();
                // Progress is recorded after the commit and outside it; a failure there shows a
                // message box, but the method still returns true because that result is not read.
                if (isSaveLog)
                {
                    A_SetDataExchange("VIP_UserInfo", "VIP_InterID", "FModifyTime", hDataType);
                }
                isOk = true;
                #endregion
            }
            catch (Exception E)
            {
                tran.Rollback();
                SysClass.HandlerErr("表名[VIP_UserInfo] 错误信息:" + E.Message);
            }
            finally
            {
                // The connection is closed on every path once it has been opened, whether the page
                // was committed or rolled back.
                mSqlcon.Close();
                mSqlcon = null;
            }

            return isOk;
        }
        /// <summary>
        /// 设置数据交换完成
        /// </summary>
        /// <param name="sTableName">表名</param>
        /// <param name="sIDField">InterID字段</param>
        /// <param name="sDtField">ModifyTime字段</param>
        /// <param name="hDataType">项目编号</param>
        /// <returns></returns>
        public static bool A_SetDataExchange(string sTableName, string sIDField, string sDtField, int hDataType)
        {
            // Stores the largest id and the largest modify time of the whole table in the
            // B_UpdateTimeEx row for hDataType, creating the row first if needed; GetPosBaseDataDs
            // later sends that FModifyTime as FLastTime. Example: if VIP_UserInfo holds a maximum
            // VIP_InterID of 1200 and a maximum FModifyTime of 987654, the item's row gets FLastID
            // 1200 and FModifyTime 987654. An empty table stores 0 for both.
            try
            {
                // The placeholders are {0} table, {1} id column, {2} modify-time column and {3}
                // item id, inserted as text, so the arguments must be plain table and column
                // names. The two maximums are taken separately and can come from different rows.
                string sql = string.Format(@"
                        if not exists(SELECT * FROM B_UpdateTimeEx where FItemID = {3})
                        begin
	                        Insert into B_UpdateTimeEx(FItemID,FTableName,FLastID,FLastTime,FModifyTime)
	                        values({3},'{0}',0,'1900-01-01',0)
                        end 
                        Declare @mLastID int
                        Declare @mModifyTime bigint
                        Select @mLastID = IsNull(max({1}),0) from {0}
                        Select @mModifyTime = IsNull(max({2}),0) from {0}
                        Update B_UpdateTimeEx set FLastID = @mLastID,FModifyTime = @mModifyTime 
                        where FItemID = {3}"
                , sTableName, sIDField, sDtField, hDataType);
                DataHelperLocal.ExecuteSQL(sql);
                return true;
            }
            catch (Exception E)
            {
                // Errors here are shown to the user in a message box rather than logged, and false
                // is returned.
                MessageBox.Show(E.Message);
                return false;
            }
        }
        #endregion

        #region 1.2.4.1.1获取操作员基础资料（ 点击“操作员权限下载”时提交）
        //GetPosBaseData   
        /// <summary>
        /// 保存下载的操作员资料
        /// </summary>
        /// <param name="dt">操作员资料</param>
        /// <param name="mDataType">项目编号</param>
        /// <param name="isSaveLog">是否记录交换进度</param>
        /// <returns>是否成功</returns>
        public static bool A_SetPosBase_User(DataTable dt, int mDataType, bool isSaveLog)
        {
            // Same pattern as the member saver, for operators: every row of dt is upserted into
            // handlers keyed by haID inside one transaction, and progress for mDataType is
            // recorded after the commit when isSaveLog is set.
            bool isOk = false;
            string sSql = "";
            ArrayList queryList = DataHelperLocal.DataTable2ArrayList(dt);

            //获取数据成功转，保存到数据库
            SqlConnection mSqlcon = new SqlConnection(SysVar.sLocalCon);
            mSqlcon.Open();
            SqlTransaction tran = mSqlcon.BeginTransaction();
            try
            {
                #region 储存操作员信息
                // haID is the key; all other columns, password and FModifyTime included, are
                // replaced on update.
                sSql = @"if not EXISTS(Select haID from handlers where haID = @haID)
                        begin 
                            insert handlers(haID, hazdm, hamc, password, ha_grID, sysmode, usesystem, uses_name, FModifyTime, FRightCodeBar) 
                            values(@haID, @hazdm, @hamc, @password, @ha_grID, @sysmode, @usesystem, @uses_name, @FModifyTime, @FRightCodeBar)
                        End else begin
                            update handlers set hazdm=@hazdm, hamc=@hamc, password=@password,ha_grID=@ha_grID,
                            sysmode = @sysmode,usesystem = @usesystem,uses_name=@uses_name,FModifyTime =@FModifyTime,
                            FRightCodeBar =@FRightCodeBar where haID=@haID
                        end";

                //执行SQL
                foreach (Hashtable queryData in queryList)
                {
                    SqlCommand sqlCommand = new SqlCommand(sSql, mSqlcon);
                    sqlCommand.Connection = mSqlcon;
                    sqlCommand.Transaction = tran;
                    sqlCommand.Parameters.Clear();
                    //获取sql中的变量,根据变量名给变量赋值                                
                    if (queryData != null) DataHelperLocal.SetArgs(sSql, queryData, sqlCommand);
                    // One failing row rolls back every operator written in this call.
                    sqlCommand.ExecuteNonQuery();
                }
                tran.Commit();
                // Progress uses haID and FModifyTime of the whole handlers table.
                if (isSaveLog)
                    A_SetDataExchange("handlers", "haID", "FModifyTime", mDataType);
                isOk = true;
                #endregion
                
            }
            catch (Exception E)
            {
                tran.Rollback();
                SysClass.HandlerErr("表名[handlers] 错误信息:" + E.Message);
            }
            finally
            {
                mSqlcon.Close();
                mSqlcon = null;
            }

            return isOk;
        }

        #endregion

        #region 1.2.4.1.2获取操作员权限基础资料（网点操作员权限下载）
        //GetPosBaseData
        /// <summary>
        /// 保存下载的操作员权限资料
        /// </summary>
        /// <param name="dt">操作员权限资料</param>
        /// <param name="mDataType">项目编号</param>
        /// <param name="isSaveLog">是否记录交换进度</param>
        /// <returns>是否成功</returns>
        public static bool A_SetPosBase_UserRight(DataTable dt, int mDataType, bool isSaveLog)
        {
            // Same pattern for operator rights: rows go to ha_RestrictPos keyed by MPos_haID, so
            // each operator holds at most one rights row, and a later download overwrites it
            // column by column.
            bool isOk = false;
            string sSql = "";
            ArrayList queryList = DataHelperLocal.DataTable2ArrayList(dt);
            //获取数据成功转，保存到数据库
            SqlConnection mSqlcon = new SqlConnection(SysVar.sLocalCon);
            mSqlcon.Open();
            SqlTransaction tran = mSqlcon.BeginTransaction();
            try
            {
                #region 储存操作员权限信息
                // The insert and update lists must name the same columns as the parameters SetArgs
                // fills from each row's Hashtable.
                sSql = @"if not EXISTS(Select MPos_haID from ha_RestrictPos where MPos_haID = @MPos_haID)
                            begin 
                                insert ha_RestrictPos(MPos_haID, FItemID, ModuleName, mChanegelsj, mClearMoney, mReturnPrs,mOpenMoneyBox,  
                                mOnePr_Agio, mCancelOrder, mPrinBjMore, mSystemSetup,mDeleteARow, mHanguppOrder,mPreferential, mOrderAgio,  
                                mPr_Largess, mChangeDjBz, mPrinDataBz, mUserKey_Bz, mPosOrderBz, mField_01,mField_02, mField_03,  
                                mField_04, mField_05, mField_06, mField_07, mField_08, mMaxPr_Agio, mMaxOrderJe,FModifyTime, FMcPayRtFlag,  
                                FMcPayCcFlag, mField_09, mField_10, mField_11, mField_12, mField_13, mField_14, mField_15) 
                                values(@MPos_haID, @FItemID, @ModuleName, @mChanegelsj, @mClearMoney, @mReturnPrs,@mOpenMoneyBox,  
                                @mOnePr_Agio, @mCancelOrder, @mPrinBjMore, @mSystemSetup,@mDeleteARow, @mHanguppOrder,@mPreferential, @mOrderAgio,  
                                @mPr_Largess, @mChangeDjBz, @mPrinDataBz, @mUserKey_Bz, @mPosOrderBz, @mField_01,@mField_02, @mField_03,  
                                @mField_04, @mField_05, @mField_06, @mField_07, @mField_08, @mMaxPr_Agio, @mMaxOrderJe,@FModifyTime, @FMcPayRtFlag,  
                                @FMcPayCcFlag, @mField_09, @mField_10, @mField_11, @mField_12, @mField_13, @mField_14, @mField_15)
                            End else begin
                                update ha_RestrictPos set FItemID=@FItemID, ModuleName=@ModuleName, mChanegelsj=@mChanegelsj, mClearMoney=@mClearMoney, 
                                mReturnPrs=@mReturnPrs,mOpenMoneyBox=@mOpenMoneyBox,mOnePr_Agio=@mOnePr_Agio, mCancelOrder=@mCancelOrder, 
                                mPrinBjMore=@mPrinBjMore, mSystemSetup=@mSystemSetup,mDeleteARow=@mDeleteARow, mHanguppOrder=@mHanguppOrder,
                                mPreferential=@mPreferential, mOrderAgio=@mOrderAgio,mPr_Largess=@mPr_Largess, mChangeDjBz=@mChangeDjBz, 
                                mPrinDataBz=@mPrinDataBz, mUserKey_Bz=@mUserKey_Bz, mPosOrderBz=@mPosOrderBz, mField_01=@mField_01,mField_02=@mField_02, 
                                mField_03=@mField_03,mField_04=@mField_04, mField_05=@mField_05, mField_06=@mField_06, mField_07=@mField_07, 
                                mField_08=@mField_08,mMaxPr_Agio=@mMaxPr_Agio, mMaxOrderJe=@mMaxOrderJe,FModifyTime=@FModifyTime, FMcPayRtFlag=@FMcPayRtFlag,  
                                FMcPayCcFlag=@FMcPayCcFlag, mField_09=@mField_09, mField_10=@mField_10, mField_11=@mField_11, mField_12=@mField_12, 
                                mField_13=@mField_13, mField_14=@mField_14, mField_15=@mField_15 where MPos_haID=@MPos_haID
                            end";

                //执行SQL
                foreach (Hashtable queryData in queryList)
                {

                    SqlCommand sqlCommand = new SqlCommand(sSql, mSqlcon);
                    sqlCommand.Connection = mSqlcon;
                    sqlCommand.Transaction = tran;
                    sqlCommand.Parameters.Clear();
                    //获取sql中的变量,根据变量名给变量赋值                                
                    if (queryData != null) DataHelperLocal.SetArgs(sSql, queryData, sqlCommand);
                    sqlCommand.ExecuteNonQuery();
                }
                tran.Commit();
                // Progress uses MPos_haID as the id column, so FLastID becomes the highest
                // operator id that has a rights row.
                if (isSaveLog)
                    A_SetDataExchange("ha_RestrictPos", "MPos_haID", "FModifyTime", mDataType);
                isOk = true;
                #endregion

            }
            catch (Exception E)
            {
                tran.Rollback();
                SysClass.HandlerErr("表名[ha_RestrictPos] 错误信息:" + E.Message);
            }
            finally
            {
                mSqlcon.Close();
                mSqlcon = null;
            }

            return isOk;
        }
        #endregion

        #endregion

    }
}
