/*
 * Copies the store's settlement and deposit data from the local POS database to the remote server
 * by sending formatted SQL text through RmoWebService, and marks local rows as uploaded only after
 * the remote calls succeed. One pass first rebuilds the remote t_PosAccount rows for the current
 * stock from getMoneyDataSelect, which totals unchecked amounts per payment type. It then pushes
 * the bill codes and check data of local Pr_PosClass rows, and finally uploads each pending
 * t_PosDeposit header and replaces its remote detail rows. upClassAndMoneyData repeats that pass
 * forever with a ten-minute pause, while SetClassAndMoneyMore runs it once with deposits limited
 * to one day. An empty string from SetPosExecuteSQL is treated as success throughout, and the
 * local flags FStepsFlag08 and K_UpBz keep finished rows out of later passes.
 */
using System;
using System.Linq;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using BaseLib;

namespace POS
{
    /// <summary>
    /// 自定义对象接口
    /// </summary>
    public static class FcInterfaces
    {
        #region 自定义对象接口

        /// <summary>
        /// Doubles each single quote so the text can sit between quotes in the SQL built below;
        /// null becomes an empty string, so a null column is written as ''.
        /// </summary>
        private static string SqlQuote(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 营业结算及交款单上载
        /// </summary>
        public static void upClassAndMoneyData()
        {
            // The loop never exits, so a call blocks its thread for good; every pass runs the same
            // three steps and then waits, and class or deposit rows that fail stay unflagged and
            // are retried on the next pass.
            while (true)
            {
                try
                {
                    #region 营业结算
                    string sSql = "";
                    // Each row is one payment type of interface type 2, with FAmount already
                    // replaced by the unchecked total computed in getMoneyDataSelect.
                    DataTable dtSelect = getMoneyDataSelect();
                    string strMsg = "";
                    string existstype = "";
                    foreach (DataRow drM in dtSelect.Rows)
                    {

                        // Upsert on the remote side keyed by stock and payment ID: the row is
                        // inserted with only its keys if missing, then every value column is
                        // overwritten, so repeated passes refresh the row rather than duplicate
                        // it.
                        sSql = @"
                        declare @FInterID int
                        if not exists(select 1 from t_PosAccount where FStockID={0} and FPayID={1})
                            begin 
                                insert into t_PosAccount(
                                FStockID,FPayID
                                )
                                values
                                (
                                {0},{1}
                                ) 
                            end

                        update t_PosAccount set 
                        FPay='{2}',Fpj_jsfs='{3}',Fbfyhzh='{4}',FAmount={5},Fzy='{6}'
                        where FStockID={0} and FPayID={1}
                        ";
                        sSql = String.Format(sSql
                        , SysVar.iStockID
                        , SysFunction.ConvertToInt(drM["FPayID"])
                        , SqlQuote(SysFunction.ConvertToString(drM["FPay"]))
                        , SqlQuote(SysFunction.ConvertToString(drM["pj_jsfs"]))
                        , SqlQuote(SysFunction.ConvertToString(drM["bfyhzh"]))
                        , SysFunction.ConvertToDecimal(drM["FAmount"])
                        , SqlQuote(SysFunction.ConvertToString(drM["zy"]))
                        );
                        strMsg = RmoWebService.SetPosExecuteSQL(sSql);
                        if (strMsg == "")
                        {
                            // Collects the IDs whose upsert succeeded as a comma list; for
                            // example, successes for 1 and 3 give "1,3".
                            existstype = existstype + (existstype == "" ? "" : ",") + SysFunction.ConvertToInt(drM["FPayID"]).ToString();
                        }
                    }
                    // Removes remote rows of this stock whose payment type was not refreshed in
                    // this pass, so a failed upsert also drops that type's old row; with no
                    // successes the list falls back to "0", which keeps only FPayID 0.
                    sSql = string.Format("delete t_PosAccount where FStockID={0} and FPayID not in ({1})"
                           , SysVar.iStockID, existstype == "" ? "0" : existstype);
                    RmoWebService.SetPosExecuteSQL(sSql);



                    // Only classes that already hold a bill code and have FStepsFlag08 null or 0
                    // are taken.
                    sSql = "select * from Pr_PosClass where ISNULL(FBillcode,'')!='' and ISNULL(FStepsFlag08,0)=0";
                    DataTable dtClass = DataHelperLocal.GetDataTable(sSql);
                    foreach (DataRow dr in dtClass.Rows)
                    {
                        // The remote class row is addressed by the local FHeaQ_InterID, while the
                        // local flag below uses the local KInterID.
                        sSql = "update Pr_PosClass set FBillcode='{0}',FCheckAmount={1},FCheckNumber='{2}' where KInterID={3}";
                        sSql = String.Format(sSql
                        , SqlQuote(SysFunction.ConvertToString(dr["FBillcode"]))
                        , SysFunction.ConvertToDecimal(dr["FCheckAmount"])
                        , SqlQuote(SysFunction.ConvertToString(dr["FCheckNumber"]))
                        , CommFunc.ConvertDBNullToInt32(dr["FHeaQ_InterID"])
                        );
                        strMsg = RmoWebService.SetPosExecuteSQL(sSql);

                        // The class is flagged only when the remote update succeeded and a check
                        // number exists; a class still without a check number is sent again on
                        // every pass.
                        if (strMsg == "" && SysFunction.ConvertToString(dr["FCheckNumber"]) != "")
                        {
                            sSql = string.Format("update Pr_PosClass set FStepsFlag08=1 where KInterID={0}", dr["KInterID"]);
                            DataHelperLocal.ExecuteSQL(sSql);
                        }
                    }

                    #endregion


                    #region 交款单
                    //交款单上载
                    sSql = "select * from t_PosDeposit where ISNULL(K_UpBz,0)=0";
                    // Pending deposits are those whose K_UpBz is null or 0.
                    dtSelect = DataHelperLocal.GetDataTable(sSql);
                    foreach (DataRow dr in dtSelect.Rows)
                    {
                        // The remote header is matched on FInterID, which receives the local
                        // KInterID, plus the stock; after the insert-if-missing step, the remote
                        // row's own KInterID is read into @KInterID so the update touches exactly
                        // that row.
                        sSql = @"
                        declare @KInterID int
                        if not exists(select 1 from t_PosDeposit where FInterID={0} and FStockID={2})
                        begin 
                            insert into t_PosDeposit(
                            FInterID,FStockID
                            )
                            values
                            (
                            {0},{2}
                            ) 
                        end

                        select @KInterID=isnull(KInterID,0) from t_PosDeposit where FInterID={0} and FStockID={2}

                        update t_PosDeposit set
                        FInterID={0},FBillNo='{1}',FStockID={2},FUserID={3},FDate='{4}',FAmount={5},FCheckNumber='{6}'
                        where KInterID=@KInterID
                        ";
                        sSql = string.Format(sSql
                            , SysFunction.ConvertToInt(dr["KInterID"])
                            , SqlQuote(SysFunction.ConvertToString(dr["FBillNo"]))
                            , SysFunction.ConvertToInt(dr["FStockID"])
                            , SysFunction.ConvertToInt(dr["FUserID"])
                            , SqlQuote(SysFunction.ConvertToString(dr["FDate"]))
                            , SysFunction.ConvertToDecimal(dr["FAmount"])
                            , SqlQuote(SysFunction.ConvertToString(dr["FCheckNumber"]))
                            );

                        strMsg = RmoWebService.SetPosExecuteSQL(sSql);
                        if (strMsg == "")
                        {
                            // The batch above returns no key, so the remote KInterID is read back;
                            // if no row is found it stays "0".
                            sSql = string.Format("select isnull(KInterID,0) AS KInterID from t_PosDeposit where FInterID={0} and FStockID={1}"
                            , SysFunction.ConvertToInt(dr["KInterID"])
                            , SysFunction.ConvertToInt(dr["FStockID"])
                            );
                            DataTable dttemp = RmoWebService.GetPosDataTableBySql(sSql);
                            string KInterID = "0";
                            if (dttemp.Rows.Count > 0)
                            {
                                KInterID = CommFunc.ConvertDBNullToString(dttemp.Rows[0]["KInterID"]);
                            }
                            //删除存在的
                            sSql = string.Format("delete t_PosDepositMaster where ISNULL(FInterID,0)={0}", KInterID);
                            // Existing remote detail rows of this header are deleted first, so
                            // re-uploading a deposit replaces its details instead of adding
                            // copies.
                            RmoWebService.SetPosExecuteSQL(sSql);

                            // Local detail rows of the deposit are linked by MInterID to the local
                            // KInterID; the inner joins leave out any detail whose payment type
                            // has no PayTypeInfo or t_Fc_Interface row, and repeat a detail when
                            // several interface rows share its FPayID.
                            sSql = string.Format(@"select t_PosDepositMaster.*,dbo.t_Fc_Interface.FExplanation from t_PosDepositMaster
                                INNER JOIN dbo.PayTypeInfo ON dbo.t_PosDepositMaster.FPayID = dbo.PayTypeInfo.mpayid INNER JOIN
                                dbo.t_Fc_Interface ON dbo.t_Fc_Interface.FPayID = dbo.PayTypeInfo.mpayid
                                where ISNULL(t_PosDepositMaster.MInterID,0)={0}", SysFunction.ConvertToInt(dr["KInterID"]));
                            // The enclosing foreach already holds the enumerator of the first
                            // table, so reusing dtSelect here does not change which deposits the
                            // outer loop visits.
                            dtSelect = DataHelperLocal.GetDataTable(sSql);
                            foreach (DataRow dr1 in dtSelect.Rows)
                            {
                                sSql = @"insert into t_PosDepositMaster(
                                    FInterID,MEntryID,MInterID,FEntryNo,FPayID,FAmount,FRemark,FExplanation
                                    )
                                    values
                                    (
                                    {0},{1},{2},{3},{4},{5},'{6}','{7}'
                                    )";
                                // FInterID links the detail to the remote header's KInterID, while
                                // MInterID keeps the local header key.
                                sSql = string.Format(sSql
                                    , KInterID
                                    , SysFunction.ConvertToInt(dr1["MEntryID"])
                                    , SysFunction.ConvertToInt(dr1["MInterID"])
                                    , SysFunction.ConvertToInt(dr1["FEntryNo"])
                                    , SysFunction.ConvertToInt(dr1["FPayID"])
                                    , SysFunction.ConvertToDecimal(dr1["FAmount"])
                                    , SqlQuote(SysFunction.ConvertToString(dr1["FRemark"]))
                                    , SqlQuote(SysFunction.ConvertToString(dr1["FExplanation"]))
                                    );
                                // strMsg is empty on entry to this branch, so appending collects
                                // every insert's error text and stays empty only if all of them
                                // succeeded.
                                strMsg += RmoWebService.SetPosExecuteSQL(sSql);
                            }
                            //明细都已上传时更新本地的同步标志为 1;
                            sSql = string.Format("update t_PosDeposit set K_UpBz=1 where KInterID={0}", dr["KInterID"]);
                            // Only then is the local deposit flagged, so one failed detail insert
                            // causes the whole deposit to be uploaded again on the next pass, with
                            // its remote details deleted again first.
                            if (strMsg == "") DataHelperLocal.ExecuteSQL(sSql);
                        }


                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    // Errors are logged and the loop goes on to the wait; rows already flagged in
                    // this pass stay flagged and the rest are picked up next time.
                    SysClass.HandlerErr("\r\n 错误信息:" + ex.Message);
                }
                // 600 one-second sleeps give a pause of about ten minutes between passes.
                for (int i = 0; i < 600; i++)
                {
                    Thread.Sleep(1000);
                }

            }

        }

        /// <summary>
        /// 营业结算及所给日期的交款单上载（做一遍）
        /// </summary>
        public static void SetClassAndMoneyMore(string mDate, int iType)
        {
            // Runs the same steps as one pass of upClassAndMoneyData and returns; only the deposit
            // query differs, and an exception ends the run early after being logged.
            try
            {
                #region 营业结算
                string sSql = "";
                DataTable dtSelect = getMoneyDataSelect();
                string strMsg = "";
                string existstype = "";
                foreach (DataRow drM in dtSelect.Rows)
                {

                    sSql = @"
                    declare @FInterID int
                    if not exists(select 1 from t_PosAccount where FStockID={0} and FPayID={1})
                        begin 
                            insert into t_PosAccount(
                            FStockID,FPayID
                            )
                            values
                            (
                            {0},{1}
                            ) 
                        end

                    update t_PosAccount set 
                    FPay='{2}',Fpj_jsfs='{3}',Fbfyhzh='{4}',FAmount={5},Fzy='{6}'
                    where FStockID={0} and FPayID={1}
                    ";
                    sSql = String.Format(sSql
                    , SysVar.iStockID
                    , SysFunction.ConvertToInt(drM["FPayID"])
                    , SqlQuote(SysFunction.ConvertToString(drM["FPay"]))
                    , SqlQuote(SysFunction.ConvertToString(drM["pj_jsfs"]))
                    , SqlQuote(SysFunction.ConvertToString(drM["bfyhzh"]))
                    , SysFunction.ConvertToDecimal(drM["FAmount"])
                    , SqlQuote(SysFunction.ConvertToString(drM["zy"]))
                    );
                    strMsg = RmoWebService.SetPosExecuteSQL(sSql);
                    if (strMsg == "")
                    {
                        existstype = existstype + (existstype == "" ? "" : ",") + SysFunction.ConvertToInt(drM["FPayID"]).ToString();
                    }
                }
                sSql = string.Format("delete t_PosAccount where FStockID={0} and FPayID not in ({1})"
                       , SysVar.iStockID, existstype == "" ? "0" : existstype);
                RmoWebService.SetPosExecuteSQL(sSql);



                sSql = "select * from Pr_PosClass where ISNULL(FBillcode,'')!='' and ISNULL(FStepsFlag08,0)=0";
                DataTable dtClass = DataHelperLocal.GetDataTable(sSql);
                foreach (DataRow dr in dtClass.Rows)
                {
                    sSql = "update Pr_PosClass set FBillcode='{0}',FCheckAmount={1},FCheckNumber='{2}' where KInterID={3}";
                    sSql = String.Format(sSql
                    , SqlQuote(SysFunction.ConvertToString(dr["FBillcode"]))
                    , SysFunction.ConvertToDecimal(dr["FCheckAmount"])
                    , SqlQuote(SysFunction.ConvertToString(dr["FCheckNumber"]))
                    , CommFunc.ConvertDBNullToInt32(dr["FHeaQ_InterID"])
                    );
                    strMsg = RmoWebService.SetPosExecuteSQL(sSql);

                    if (strMsg == "" && SysFunction.ConvertToString(dr["FCheckNumber"]) != "")
                    {
                        sSql = string.Format("update Pr_PosClass set FStepsFlag08=1 where KInterID={0}", dr["KInterID"]);
                        DataHelperLocal.ExecuteSQL(sSql);
                    }
                }

                #endregion


                #region 交款单
                //交款单上载
                sSql = string.Format("select * from t_PosDeposit where ISNULL(K_UpBz,0)=0 and datediff(day, FDate, '{0}') = 0", SqlQuote(mDate));
                // A day difference of 0 keeps deposits whose FDate falls on the same calendar day
                // as mDate, whatever the time of day; mDate must be a date string SQL Server can
                // convert.
                dtSelect = DataHelperLocal.GetDataTable(sSql);
                foreach (DataRow dr in dtSelect.Rows)
                {
                    sSql = @"
                    declare @KInterID int
                    if not exists(select 1 from t_PosDeposit where FInterID={0} and FStockID={2})
                    begin 
                        insert into t_PosDeposit(
                        FInterID,FStockID
                        )
                        values
                        (
                        {0},{2}
                        ) 
                    end

                    select @KInterID=isnull(KInterID,0) from t_PosDeposit where FInterID={0} and FStockID={2}

                    update t_PosDeposit set
                    FInterID={0},FBillNo='{1}',FStockID={2},FUserID={3},FDate='{4}',FAmount={5},FCheckNumber='{6}'
                    where KInterID=@KInterID
                    ";
                    sSql = string.Format(sSql
                        , SysFunction.ConvertToInt(dr["KInterID"])
                        , SqlQuote(SysFunction.ConvertToString(dr["FBillNo"]))
                        , SysFunction.ConvertToInt(dr["FStockID"])
                        , SysFunction.ConvertToInt(dr["FUserID"])
                        , SqlQuote(SysFunction.ConvertToString(dr["FDate"]))
                        , SysFunction.ConvertToDecimal(dr["FAmount"])
                        , SqlQuote(SysFunction.ConvertToString(dr["FCheckNumber"]))
                        );

                    strMsg = RmoWebService.SetPosExecuteSQL(sSql);
                    if (strMsg == "")
                    {
                        sSql = string.Format("select isnull(KInterID,0) AS KInterID from t_PosDeposit where FInterID={0} and FStockID={1}"
                        , SysFunction.ConvertToInt(dr["KInterID"])
                        , SysFunction.ConvertToInt(dr["FStockID"])
                        );
                        DataTable dttemp = RmoWebService.GetPosDataTableBySql(sSql);
                        string KInterID = "0";
                        if (dttemp.Rows.Count > 0)
                        {
                            KInterID = CommFunc.ConvertDBNullToString(dttemp.Rows[0]["KInterID"]);
                        }
                        //删除存在的
                        sSql = string.Format("delete t_PosDepositMaster where ISNULL(FInterID,0)={0}", KInterID);
                        RmoWebService.SetPosExecuteSQL(sSql);

                        sSql = string.Format(@"select t_PosDepositMaster.*,dbo.t_Fc_Interface.FExplanation from t_PosDepositMaster
                            INNER JOIN dbo.PayTypeInfo ON dbo.t_PosDepositMaster.FPayID = dbo.PayTypeInfo.mpayid INNER JOIN
                            dbo.t_Fc_Interface ON dbo.t_Fc_Interface.FPayID = dbo.PayTypeInfo.mpayid
                            where ISNULL(t_PosDepositMaster.MInterID,0)={0}", SysFunction.ConvertToInt(dr["KInterID"]));
                        dtSelect = DataHelperLocal.GetDataTable(sSql);
                        foreach (DataRow dr1 in dtSelect.Rows)
                        {
                            sSql = @"insert into t_PosDepositMaster(
                                FInterID,MEntryID,MInterID,FEntryNo,FPayID,FAmount,FRemark,FExplanation
                                )
                                values
                                (
                                {0},{1},{2},{3},{4},{5},'{6}','{7}'
                                )";
                            sSql = string.Format(sSql
                                , KInterID
                                , SysFunction.ConvertToInt(dr1["MEntryID"])
                                , SysFunction.ConvertToInt(dr1["MInterID"])
                                , SysFunction.ConvertToInt(dr1["FEntryNo"])
                                , SysFunction.ConvertToInt(dr1["FPayID"])
                                , SysFunction.ConvertToDecimal(dr1["FAmount"])
                                , SqlQuote(SysFunction.ConvertToString(dr1["FRemark"]))
                                , SqlQuote(SysFunction.ConvertToString(dr1["FExplanation"]))
                                );
                            strMsg += RmoWebService.SetPosExecuteSQL(sSql);
                        }
                        //明细都已上传时更新本地的同步标志为 1;
                        sSql = string.Format("update t_PosDeposit set K_UpBz=1 where KInterID={0}", dr["KInterID"]);
                        // As in the repeating pass, the flag is set only when every detail insert
                        // returned an empty message, so deposits of that day that were not fully
                        // sent stay pending.
                        if (strMsg == "") DataHelperLocal.ExecuteSQL(sSql);
                    }


                }
                #endregion
            }
            catch (Exception ex)
            {
                SysClass.HandlerErr("\r\n 错误信息:" + ex.Message);
            }
        }

        /// <summary>
        /// 营业结算
        /// </summary>
        /// <returns></returns>
        public static DataTable getMoneyDataSelect()
        {
            // FPay takes the name of the first matching PayTypeInfo row, and FAmount starts as the
            // literal 0.00 so the column exists and can be filled in below.
            string sqltemp = @"
                SELECT FPayID,(select top 1 mpaylbmc from dbo.PayTypeInfo where mpayid=FPayID) FPay,FCode pj_jsfs,FVales bfyhzh,0.00 FAmount,FChecked,FExplanation zy FROM dbo.t_FC_Interface where FDatatype=2 order by FPayID
                ";
            DataTable dt = DataHelperLocal.GetDataTable(sqltemp);
            // Sums the unchecked remainder per payment type; for example, rows 100/80 and 50/50
            // for FPayID 3 give 20, because the fully checked row is filtered out.
            sqltemp = @"
                SELECT FPayID, SUM(FAmount-FCheckAmount) AS FUnCheckAmount FROM t_PosClassAccount
                WHERE (FAmount <> FCheckAmount) GROUP BY FPayID
                ";
            DataTable dtBi = DataHelperLocal.GetDataTable(sqltemp);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The direct cast needs FPayID to be a non-null int column; a payment type with no
                // unchecked rows gets 0.
                dt.Rows[i]["FAmount"] = getMoneyData(dtBi, (int)dt.Rows[i]["FPayID"]);

            }
            return dt;
        }

        /// <summary>
        /// Finds the payment type's row in the totals table through a DataTable filter expression
        /// and returns its sum, or 0 when no row matches.
        /// </summary>
        private static decimal getMoneyData(DataTable dt, int FPayID)
        {

            DataRow[] rows = dt.Select(string.Format("FPayID={0}", FPayID));
            if (rows.Length > 0)
                return SysFunction.ConvertToDecimal(rows[0]["FUnCheckAmount"]);
            return 0;
        }
        #endregion
    }
}
