/*
 * Applies promotion pricing to a sale's line table (dtSlaver) by staging the lines in local SQL
 * Server work tables, running stored procedures that choose the qualifying lines, and writing the
 * results back into the in-memory rows. Each path is gated by a nonzero entry in
 * SysVar.aLargess_Type and, for most, by at least one active Pr_LargessK rule of the matching
 * PLtype. SaveLargessSome is the shared staging step: it empties t_FL_LargessSome and refills it
 * from dtSlaver before pr_GetLargessSome, pr_GetLargessSome1 or pr_GetLargessSome4 runs.
 * SetLargessPack stages its own lines inside a transaction instead. SetLargessSomeFor copies the
 * actual price, amount and discount into the For columns, and SetLargessSomeUn copies them back
 * for rows whose mFSendForFlag is 1, so callers can snapshot and restore pricing.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace POS
{
    /// <summary>
    /// Has no fields; every method creates its own SysFunction and connections, so state is shared
    /// only through the local tables t_FL_LargessSome, t_FL_LargessMade, Pr_LargessK and
    /// Pr_LargessMx, and two calls running at once would clear each other's staged rows.
    /// </summary>
    class SysLargessMade
    {
        /// <summary>
        /// Prices lines against this store's active rules whose PLtype is 93: it resets their
        /// temporary totals, stages every line with mFDataType 1 under mBatchID, runs
        /// pr_GetLargessPack, then rewrites or splits the matching dtSlaver rows. It returns with
        /// dtSlaver's prices unchanged when the flag is 0, when staging throws, or when the
        /// procedure returns no rows.
        /// </summary>
        public void SetLargessPack(DataTable dtSlaver, int mBatchID)
        {
            // Index 93 of aLargess_Type gates this path; zero skips everything, including the
            // table reset.
            if (SysVar.aLargess_Type[93] == 0) return;

            // Runs before staging, because the mEntryNO values sent to the database are the keys
            // used later to match result rows back to dtSlaver.
            SysClass.setSlaverDtEntryNo(dtSlaver);

            // One batch zeroes the mFTmp_ columns in Pr_LargessMx and the FTmp_FInterID and EndJe
            // columns in Pr_LargessK for rules active now (inside the date window, PLtype 93,
            // PLKshbz 1, PLstate 1, this store), then empties t_FL_LargessSome. The quantity sums
            // added below therefore start from zero.
            string mSQL = @"Update Pr_LargessMx Set mFTmp_mFQty = 0, mFTmp_mFEntryNo = 0, mFTmp_mFAmount = 0,mFTmp_mFInterID = 0,mFTmp_mFLgFlag = 0
                            From Pr_LargessMx as b INNER JOIN Pr_LargessK as a ON a.KInterID = b.MInterID
                            where (a.BeginDate <= GETDATE()) AND (GETDATE() <= a.EndDate) and (a.PLtype = 93)
                            and (a.PLKshbz = 1) and (a.PLstate = 1) and (a.PLstID = {0})
                            Update Pr_LargessK Set FTmp_FInterID = 0, EndJe = 0 
                            where (BeginDate <= GETDATE()) AND (GETDATE() <= EndDate) and (PLtype = 93)
                            and (PLKshbz = 1) and (PLstate = 1) and (PLstID ={0})
                            Delete From t_FL_LargessSome";
            // Both {0} placeholders take the same store id.
            mSQL = string.Format(mSQL, SysVar.iStockID);
            // Runs before the transaction opens, so a rollback below does not undo this reset.
            DataHelperLocal.ExecuteSQL(mSQL);

            // A separate connection with its own transaction makes the per-line staging
            // all-or-nothing.
            SqlConnection Cn = new SqlConnection(SysVar.sLocalCon);
            Cn.Open();
            SqlTransaction Tran = Cn.BeginTransaction();
            SqlCommand SqlComm;
            try
            {
                // For each line, the first statement adds the quantity to mFTmp_mFQty on the
                // active rule detail for that item (IsNull treats an empty total as 0) and
                // overwrites the entry number, amount and batch id. The second statement inserts
                // the line into t_FL_LargessSome with mFLgFlag 0, mFConvert 1, mFRealAmt equal to
                // the actual amount and bSourceEntryID equal to its own entry number. Example: two
                // lines of one item with 2 and 3 units leave mFTmp_mFQty at 5, with the entry
                // number and amount of the second line.
                mSQL = @"Update Pr_LargessMx Set mFTmp_mFQty = IsNull(mFTmp_mFQty,0) + @mFQty, mFTmp_mFEntryNo = @mEntryNo,
                        mFTmp_mFAmount = @mFAmount,mFTmp_mFInterID = @mBatchID
                        From Pr_LargessMx as b INNER JOIN Pr_LargessK as a ON a.KInterID = b.MInterID
                        where (a.BeginDate <= GETDATE()) AND (GETDATE() <= a.EndDate) and (a.PLtype = 93)
                        and (a.PLKshbz = 1) and (a.PLstate = 1) and (a.PLstID = @mFStockID) and (b.MFitemID = @mFItemID)
                        Insert into dbo.t_FL_LargessSome(mEntryNO, mFItemID, mFQty, mFPrice, mFActualPrice, mFAmount,mFActualAmount, mFRealAmt,  
                        mFLgFlag, mFDataType, mFInterID, mFConvert, mFLgQty, mFLgPrice,FLgBillID,bSourceEntryID)values(@mEntryNo,
                        @mFItemID,@mFQty,@mFPrice,@mFActualPrice,@mFAmount,@mFActualAmount,@mFActualAmount,0,0,@mBatchID,1,0,0,0,@mEntryNo)";
                
                // Only rows with mFDataType 1 are staged; other rows are skipped here and can only
                // be changed later if a result row names their entry number.
                foreach (DataRow Dr in dtSlaver.Rows)
                {
                    if (CommFunc.ConvertDBNullToInt32(Dr["mFDataType"]) == 1)   //普通商品
                    {
                        // Each row gets a new command on the shared connection. The Transaction
                        // property must be set, because SqlClient rejects commands on a connection
                        // that has a pending local transaction.
                        SqlComm = new SqlCommand(mSQL, Cn);
                        SqlComm.Connection = Cn;
                        SqlComm.Transaction = Tran;

                        SqlComm.Parameters.Clear();
                        SqlComm.Parameters.Add("@mEntryNo", SqlDbType.Decimal).Value = CommFunc.ConvertDBNullToDecimal(Dr["mEntryNO"]);
                        SqlComm.Parameters.Add("@mBatchID", SqlDbType.Decimal).Value = mBatchID;
                        SqlComm.Parameters.Add("@mFQty", SqlDbType.Decimal).Value = CommFunc.ConvertDBNullToDecimal(Dr["mFQty"]);
                        SqlComm.Parameters.Add("@mFAmount", SqlDbType.Decimal).Value = CommFunc.ConvertDBNullToDecimal(Dr["mFAmount"]);
                        SqlComm.Parameters.Add("@mFItemID", SqlDbType.Int).Value = CommFunc.ConvertDBNullToInt32(Dr["mFitemID"]);
                        SqlComm.Parameters.Add("@mFStockID", SqlDbType.Int).Value = SysVar.iStockID;
                        SqlComm.Parameters.Add("@mFPrice", SqlDbType.Decimal).Value = CommFunc.ConvertDBNullToDecimal(Dr["mFPrice"]);
                        SqlComm.Parameters.Add("@mFActualPrice", SqlDbType.Decimal).Value = CommFunc.ConvertDBNullToDecimal(Dr["mFActualPrice"]);
                        SqlComm.Parameters.Add("@mFActualAmount", SqlDbType.Decimal).Value = CommFunc.ConvertDBNullToDecimal(Dr["mFActualAmount"]);

                        SqlComm.ExecuteNonQuery();
                    }
                }

                // The commit happens only after every qualifying row has been written.
                Tran.Commit();
            }
            catch (Exception Err)
            {
                // Any exception rolls back all staged rows. The early reset stays in place, and
                // dtSlaver is left unpriced.
                Tran.Rollback();
                return;     //没有存入打包明细，不做打包促销
            }
            finally
            {
                // Runs on every path, including the return in the catch block.
                Cn.Close();
                Cn = null;
            }

            // The result rows supply mEntryNO, bSourceEntryID, mFQty, mFLgFlag, mFLgPrice and
            // FLgBillID for each line to price.
            mSQL = string.Format("Exec pr_GetLargessPack {0}", mBatchID);
            DataTable dtTmp = DataHelperLocal.GetDataTable(mSQL);
            if (dtTmp.Rows.Count == 0) return;

            // mDiscount starts at 1 and changes only when a row's list price is nonzero.
            decimal mQty = 0;
            decimal mRealAmount = 0;
            decimal mRealPrice = 0;
            decimal mDiscount = 1;
            int mEntryNO = 0;

            SysFunction Sale = new SysFunction();

            // Each result row is matched by mEntryNO. If no line has that number, the line named
            // by bSourceEntryID is cloned into a new row that carries the result's quantity, so
            // one sold line can appear as several priced rows.
            foreach (DataRow Dr in dtTmp.Rows)
            {
                mEntryNO = CommFunc.ConvertDBNullToInt32(Dr["mEntryNO"]);
                DataRow[] DR_Tmp = dtSlaver.Select("mEntryNO = " + mEntryNO.ToString());
                DataRow DrRow = null;
                if (DR_Tmp.Length > 0)
                {
                    DrRow = DR_Tmp[0];
                }
                else
                {
                    mEntryNO = CommFunc.ConvertDBNullToInt32(Dr["bSourceEntryID"]);
                    DataRow[] DrS_Tmp = dtSlaver.Select("mEntryNO = " + mEntryNO.ToString());
                    if (DrS_Tmp.Length > 0)
                    {
                        DataRow DrS = DrS_Tmp[0];
                        DrRow = dtSlaver.NewRow();
                        foreach (DataColumn col in dtSlaver.Columns)
                        {
                            DrRow[col.ColumnName] = DrS[col.ColumnName];
                        }
                        // The new row's entry number is the row count before the add; for example,
                        // a table of 4 rows gives the clone entry number 4.
                        DrRow["mEntryNO"] = dtSlaver.Rows.Count;
                        DrRow["mFQty"] = CommFunc.ConvertDBNullToDecimal(Dr["mFQty"]);
                        dtSlaver.Rows.Add(DrRow);
                    }
                }
                // A result row that matches neither an entry number nor a source entry is ignored.
                if (DrRow != null)
                {
                    // The priced quantity is the smaller of the line's and the result's quantity.
                    // Example: a line of 5 with a result of 3 gives mQty 3, and the line's mFQty
                    // is rewritten to 3 below.
                    mQty = CommFunc.ConvertDBNullToDecimal(DrRow["mFQty"]);
                    if (mQty > CommFunc.ConvertDBNullToDecimal(Dr["mFQty"]))
                    {
                        mQty = CommFunc.ConvertDBNullToDecimal(Dr["mFQty"]);
                    }

                    // When mFLgFlag is 1, the promotion price comes from the result; otherwise the
                    // line keeps its current actual price.
                    if (CommFunc.ConvertDBNullToInt32(Dr["mFLgFlag"]) == 1)
                    {
                        mRealPrice = CommFunc.ConvertDBNullToDecimal(Dr["mFLgPrice"]);
                    }
                    else
                    {
                        mRealPrice = CommFunc.ConvertDBNullToDecimal(DrRow["mFActualPrice"]);
                    }
                    // The actual amount is rounded through GetRealAmountRow, the same call this
                    // file uses for other computed actual amounts.
                    mRealAmount = Sale.GetRealAmountRow(mQty * mRealPrice);
                    // The discount is the promotion price divided by the list price; for example,
                    // 8 / 10 gives 0.8. A zero list price keeps the previous mDiscount value.
                    if (CommFunc.ConvertDBNullToDecimal(DrRow["mFPrice"]) != 0) mDiscount = mRealPrice / CommFunc.ConvertDBNullToDecimal(DrRow["mFPrice"]);

                    DrRow.BeginEdit();
                    // Reads the actual price before it is overwritten further down, so this line
                    // must stay ahead of that assignment.
                    DrRow["mFAmountFor"] = CommFunc.ConvertDBNullToDecimal(DrRow["mFActualPrice"]) * mQty;
                    // Formatted with at most two decimals before the assignment, so 2.5 stays
                    // "2.5" and 1.234 becomes "1.23".
                    DrRow["mFQty"] = mQty.ToString("0.##");
                    // mFAmount is recomputed from the list price here, because mFDisAmount below
                    // reads this new value.
                    DrRow["mFAmount"] = Sale.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(DrRow["mFPrice"]) * mQty);
                    DrRow["mFActualAmount"] = mRealAmount;
                    DrRow["mFActualPrice"] = mRealPrice;
                    DrRow["mFDiscount"] = Math.Round(mDiscount, 2);
                    // Example: list price 10, mQty 3 and promotion price 8 give amount 30, actual
                    // amount 24 and a discount amount of 6.
                    DrRow["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(DrRow["mFAmount"]) - mRealAmount;
                    // The result's FLgBillID is stored in mFDis_Count.
                    DrRow["mFDis_Count"] = CommFunc.ConvertDBNullToInt32(Dr["FLgBillID"]);
                    // With the flag at 1, SetLargessSomeUn will copy this row's For columns back
                    // over its actual price, amount and discount.
                    DrRow["mFSendForFlag"] = 1;

                    DrRow.EndEdit();
                }
            }
        }
        /// <summary>
        /// 促销小票
        /// </summary>
        public void SetLargessData(DataTable dtSlaver)
        {
            // This runs when any of indexes 0, 1 or 2 is nonzero.
            if (SysVar.aLargess_Type[0] == 0 && SysVar.aLargess_Type[1] == 0 && SysVar.aLargess_Type[2] == 0) return;
            SysFunction Sale = new SysFunction();
            // The id is read before the table is emptied, and every row inserted below shares it.
            int mFInterID = Sale.GetMaxID("t_FL_LargessMade", "mFInterID");
            // Both tables are emptied in one batch.
            string sSQL = "DELETE FROM t_FL_LargessMade DELETE FROM t_FL_LargessSets";
            DataHelperLocal.ExecuteSQL(sSQL);

            SqlConnection SqlC = null;
            sSQL = "Select * From t_FL_LargessMade";
            // The table has just been emptied, so dtData holds only the schema. The command
            // builder creates the INSERT used by SqlDa.Update from the SELECT * command, and every
            // row added here is in the Added state.
            DataTable dtData = DataHelperLocal.GetDataTable(sSQL);
            SqlC = new SqlConnection(SysVar.sLocalCon);
            SqlDataAdapter SqlDa = new SqlDataAdapter();
            SqlDa.SelectCommand = new SqlCommand(sSQL, SqlC);
            SqlCommandBuilder SqlCB = new SqlCommandBuilder(SqlDa);
            SqlC.Open();
            SqlDa.Fill(dtData);
            try
            {
                // Lines are merged by item: the first line of an item creates a row with its
                // price, data type and class, and each later line adds its amount, actual amount
                // and quantity. Example: item lines of 1 unit for 10 and 2 units for 20 become one
                // row of 3 units for 30.
                foreach (DataRow dr in dtSlaver.Rows)
                {
                    DataRow[] Dr_d = dtData.Select("mFitemID = " + dr["mFitemID"].ToString());
                    if (Dr_d.Length > 0)
                    {
                        //不分类存放
                        DataRow Dr = Dr_d[0];
                        Dr.BeginEdit();
                        Dr["mFAmount"] = CommFunc.ConvertDBNullToDecimal(Dr["mFAmount"]) + CommFunc.ConvertDBNullToDecimal(dr["mFAmount"]);
                        Dr["mFActualAmount"] = CommFunc.ConvertDBNullToDecimal(Dr["mFActualAmount"]) + CommFunc.ConvertDBNullToDecimal(dr["mFActualAmount"]);
                        Dr["mFQty"] = CommFunc.ConvertDBNullToDecimal(Dr["mFQty"]) + CommFunc.ConvertDBNullToDecimal(dr["mFQty"]);
                        Dr.EndEdit();
                    }
                    else
                    {
                        DataRow Dr = dtData.NewRow();
                        //不分类存放
                        Dr["mFItemID"] = dr["mFitemID"];
                        Dr["mFPrice"] = dr["mFPrice"];
                        Dr["mFActualPrice"] = dr["mFActualPrice"];
                        Dr["mFAmount"] = dr["mFAmount"];
                        Dr["mFActualAmount"] = dr["mFActualAmount"];
                        Dr["mFQty"] = dr["mFQty"];
                        Dr["mFDataType"] = dr["mFDataType"];
                        // The class taken from mlb_ID is replaced by ProductK.prlbID in the SQL
                        // below for items found in ProductK.
                        Dr["mFClassID"] = dr["mlb_ID"];
                        Dr["mFInterID"] = mFInterID;

                        dtData.Rows.Add(Dr);
                    }
                }
                // Writes the added rows; AcceptChanges then marks them unchanged in memory.
                SqlDa.Update(dtData);
                dtData.AcceptChanges();
                // The batch copies class and the other attribute columns from ProductK by item. It
                // then copies the table into #DATA (where 1 = 0 copies only the structure),
                // grouping by item, price, data type and attributes and summing quantity, actual
                // price and amounts. Finally it empties the table and writes the grouped rows
                // back. SET NOCOUNT ON suppresses the row-count messages.
                sSQL = @"Update t_FL_LargessMade set mFClassID=ProductK.prlbID,mPrB_ID=ProductK.mPrB_ID,mghdwID = ProductK.mghdwID,
                    mPrA_ID = ProductK.mPrA_ID FROM dbo.t_FL_LargessMade INNER JOIN 
                    dbo.ProductK ON dbo.t_FL_LargessMade.mFItemID = dbo.ProductK.FItemID 
                    Set nocount on Select * Into #DATA From t_FL_LargessMade where 1 = 0 
                    Insert into #DATA(mFItemID, mFQty, mFPrice, mFActualPrice, mFAmount, mFActualAmount, mFDataType, mFClassID,mPrB_ID,mghdwID,mPrA_ID) 
                    Select mFItemID, Sum(mFQty) as mFQty, mFPrice, Sum(mFActualPrice) as mFActualPrice,Sum(mFAmount) as mFAmount,
                    Sum(mFActualAmount) as mFActualAmount, mFDataType, mFClassID,mPrB_ID,mghdwID,mPrA_ID From t_FL_LargessMade 
                    Group by mFItemID,mFPrice,mFDataType, mFClassID,mPrB_ID,mghdwID,mPrA_ID Delete From t_FL_LargessMade 
                    Insert into t_FL_LargessMade(mFItemID, mFQty, mFPrice, mFActualPrice, mFAmount, mFActualAmount, mFDataType, mFClassID,mPrB_ID,mghdwID,mPrA_ID) 
                    Select mFItemID, mFQty, mFPrice, mFActualPrice, mFAmount, mFActualAmount, mFDataType, mFClassID,mPrB_ID,mghdwID,mPrA_ID
                    From #DATA Drop table #DATA";
                DataHelperLocal.ExecuteSQL(sSQL);
            }
            catch (SqlException)
            {
            }
            finally
            {
                // The connection closes on every path; a SqlException inside the try is swallowed,
                // so the caller continues with whatever was written.
                SqlC.Close();
            }
        }
        /// <summary>
        /// -------------------------------促销小票做单---------------------------------------
        /// </summary>
        public void SetLargessMade()
        {
            // This uses the same gate as SetLargessData: it runs only when index 0, 1 or 2 is
            // nonzero.
            if (SysVar.aLargess_Type[0] == 0 && SysVar.aLargess_Type[1] == 0 && SysVar.aLargess_Type[2] == 0) return;

            // pr_GetLargessSome2 receives 0 and the store id. Any exception is swallowed and the
            // method simply returns.
            string sSQL = string.Format("Exec pr_GetLargessSome2 0,{0}", SysVar.iStockID);
            try
            {
                DataHelperLocal.ExecuteSQL(sSQL);
            }
            catch { };
        }
        /// <summary>
        /// //联票优惠
        /// </summary>
        public void GetLargessSome4(DataTable dtSlaver)
        {
            // Runs only when index 4 is nonzero and an active rule exists.
            if (SysVar.aLargess_Type[4] == 0) return;
            // AND binds tighter than OR, so this reads as (date window AND PLtype 90) OR (date
            // window AND PLtype 4), combined with PLstate 1. No store filter is applied.
            string sSQL = @"SELECT KInterID FROM Pr_LargessK WHERE ((BeginDate <= GETDATE()) AND (EndDate >= GETDATE()) AND (PLtype = 90)
                     OR (BeginDate <= GETDATE()) AND (EndDate >= GETDATE()) AND (PLtype = 4)) and (PLstate = 1)";
            DataTable dtTmp = DataHelperLocal.GetDataTable(sSQL);
            if (dtTmp.Rows.Count == 0) return;

            try
            {
                // Staging with iVip_ID 0 stores each line's current actual price and amount; if
                // staging fails, nothing is changed.
                if (!this.SaveLargessSome(dtSlaver, 0)) return;
                // Each result row gives an entry number and the quantity of that line to price at
                // zero.
                sSQL = string.Format("Exec pr_GetLargessSome4 {0},0", SysVar.iStockID);
                DataTable dTmp = DataHelperLocal.GetDataTable(sSQL);

                decimal mQty = 0;
                decimal mLgQty = 0;
                int mEntryNO = 0;

                foreach (DataRow Dr in dTmp.Rows)
                {
                    mEntryNO = CommFunc.ConvertDBNullToInt32(Dr["mEntryNO"]);
                    DataRow[] Dr_d = dtSlaver.Select("mEntryNO = " + mEntryNO.ToString());
                    if (Dr_d.Length > 0)
                    {
                        DataRow Dr_S = Dr_d[0];

                        mQty = CommFunc.ConvertDBNullToDecimal(Dr["mFQty"]);
                        // When the result covers the whole line, the line becomes free: actual
                        // values and discount go to 0, mFDataType goes to 0, and the discount
                        // amount becomes the full amount. Example: 2 units at list price 5 give
                        // mFDisAmount 10.
                        if (CommFunc.ConvertDBNullToDecimal(Dr_S["mFQty"]) == mQty)
                        {
                            Dr_S.BeginEdit();
                            Dr_S["mFActualAmount"] = (decimal)0;
                            Dr_S["mFActualPrice"] = (decimal)0;
                            Dr_S["mFDiscount"] = (decimal)0;
                            Dr_S["mFDataType"] = 0;
                            Dr_S["mFPromType"] = 124; //联票优惠
                            Dr_S["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(Dr_S["mFAmount"]);
                            Dr_S.EndEdit();
                        }
                        else
                        {
                            // Otherwise the row keeps the remaining quantity at its actual price,
                            // and a clone carries the free units. Example: a line of 5 at list 10
                            // and actual 9, with a result of 2, keeps 3 units (amount 30, actual
                            // 27, discount amount 3, discount 0.9). The clone gets 2 units (amount
                            // 20, actual 0, discount amount 20).
                            mLgQty = CommFunc.ConvertDBNullToDecimal(Dr_S["mFQty"]) - mQty;
                            Dr_S.BeginEdit();
                            Dr_S["mFQty"] = mLgQty;
                            Dr_S["mFAmount"] = CommFunc.ConvertDBNullToDecimal(Dr_S["mFPrice"]) * mLgQty;
                            Dr_S["mFActualAmount"] = CommFunc.ConvertDBNullToDecimal(Dr_S["mFActualPrice"]) * mLgQty;
                            Dr_S["mFPromType"] = 124; //联票优惠
                            Dr_S["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(Dr_S["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(Dr_S["mFActualAmount"]);
                            // If the amount is 0, the previous discount is kept and then rounded.
                            if (CommFunc.ConvertDBNullToDecimal(Dr_S["mFAmount"]) != 0) Dr_S["mFDiscount"] = CommFunc.ConvertDBNullToDecimal(Dr_S["mFActualAmount"]) / CommFunc.ConvertDBNullToDecimal(Dr_S["mFAmount"]);
                            Dr_S["mFDiscount"] = Math.Round(CommFunc.ConvertDBNullToDecimal(Dr_S["mFDiscount"]), 2);
                            Dr_S["mFAmountFor"] = CommFunc.ConvertDBNullToDecimal(Dr_S["mFActualPrice"]) * mLgQty;
                            Dr_S.EndEdit();

                            // The clone starts as a copy of the already-updated remainder row, so
                            // its For columns take the list price, the actual price times the free
                            // quantity, and the remainder's rounded discount. These hold the
                            // values SetLargessSomeUn would restore.
                            DataRow Dr_SN = dtSlaver.NewRow();
                            foreach (DataColumn col in dtSlaver.Columns)
                            {
                                Dr_SN[col.ColumnName] = Dr_S[col.ColumnName];
                            }
                            // Entry number equals the row count before the add. mFPromType -1
                            // marks the free row, while the paid remainder keeps 124.
                            Dr_SN["mEntryNO"] = dtSlaver.Rows.Count;
                            Dr_SN["mFSendForFlag"] = 1;

                            Dr_SN["mFPriceFor"] = CommFunc.ConvertDBNullToDecimal(Dr_S["mFPrice"]);
                            Dr_SN["mFAmountFor"] = CommFunc.ConvertDBNullToDecimal(Dr_S["mFActualPrice"]) * mQty;
                            Dr_SN["mFDiscountFor"] = CommFunc.ConvertDBNullToDecimal(Dr_S["mFDiscount"]);

                            Dr_SN["mFPOSType"] = 0;
                            Dr_SN["mFDataType"] = 0;
                            Dr_SN["mFDiscount2"] = (decimal)0;
                            Dr_SN["mFActualPrice"] = (decimal)0;
                            Dr_SN["mFDiscount"] = (decimal)0;
                            Dr_SN["mFDis_Count"] = 0;
                            Dr_SN["mFQty"] = mQty;
                            Dr_SN["mFPromType"] = -1;
                            Dr_SN["mFActualAmount"] = (decimal)0;
                            Dr_SN["mFDisAmount"] = mQty * CommFunc.ConvertDBNullToDecimal(Dr_S["mFPrice"]);
                            Dr_SN["mFAmount"] = mQty * CommFunc.ConvertDBNullToDecimal(Dr_S["mFPrice"]);
                            Dr_SN["mFReduceAmount"] = 0;
                            dtSlaver.Rows.Add(Dr_SN);
                        }
                    }
                }
            }
            catch (SqlException)
            {
            }
        }
        /// <summary>
        /// Snapshots every row: it sets mFSendForFlag to 1 and copies actual price, actual amount
        /// and discount into the For columns, so a later SetLargessSomeUn can undo promotion
        /// pricing applied after this call.
        /// </summary>
        public void SetLargessSomeFor(DataTable dtSlaver)
        {
            try
            {
                foreach (DataRow Dr_S in dtSlaver.Rows)
                {
                    Dr_S.BeginEdit();
                    Dr_S["mFSendForFlag"] = 1;
                    Dr_S["mFPriceFor"] = Dr_S["mFActualPrice"];
                    Dr_S["mFAmountFor"] = Dr_S["mFActualAmount"];
                    Dr_S["mFDiscountFor"] = Dr_S["mFDiscount"];
                    Dr_S.EndEdit();
                }
            }
            catch (SqlException)
            {
            }
        }
        /// <summary>
        /// Empties t_FL_LargessSome and inserts one row per dtSlaver row, whatever its data type,
        /// all sharing the mFInterID read before the delete. It returns false only when Update
        /// throws a SqlException. Other exceptions, including those from the reads and Open before
        /// the try, propagate to the caller.
        /// </summary>
        public bool SaveLargessSome(DataTable dtSlaver, int iVip_ID)
        {
            SysFunction Sale = new SysFunction();
            int mFInterID = Sale.GetMaxID("t_FL_LargessSome", "mFInterID");
            string sSQL = "DELETE FROM t_FL_LargessSome";
            DataHelperLocal.ExecuteSQL(sSQL);

            SqlConnection SqlC = null;
            sSQL = "Select * From t_FL_LargessSome";
            DataTable dtData = DataHelperLocal.GetDataTable(sSQL);
            SqlC = new SqlConnection(SysVar.sLocalCon);
            SqlDataAdapter SqlDa = new SqlDataAdapter();
            SqlDa.SelectCommand = new SqlCommand(sSQL, SqlC);
            SqlCommandBuilder SqlCB = new SqlCommandBuilder(SqlDa);
            SqlC.Open();
            SqlDa.Fill(dtData);

            try
            {
                int id = 0;
                foreach (DataRow dr in dtSlaver.Rows)
                {
                    DataRow Dr = dtData.NewRow();
                    Dr["mEntryNO"] = dr["mEntryNO"];
                    Dr["mFInterID"] = mFInterID;
                    Dr["mFItemID"] = dr["mFitemID"];
                    Dr["mFQty"] = dr["mFQty"];
                    Dr["mFPrice"] = dr["mFPrice"];
                    Dr["mFAmount"] = dr["mFAmount"];
                    // When iVip_ID is positive, list price and amount are staged as the actual
                    // values; otherwise the current actual values are used. Example: 2 units at
                    // price 10 with actual amount 16 stage mFActualAmount 20 for a member and 16
                    // otherwise. mFRealAmt follows the same choice.
                    if (iVip_ID > 0) //会员优先
                    {
                        Dr["mFActualPrice"] = dr["mFPrice"];
                        Dr["mFActualAmount"] = dr["mFAmount"];
                        Dr["mFRealAmt"] = dr["mFAmount"];
                    }
                    else
                    {
                        Dr["mFActualPrice"] = dr["mFActualPrice"];
                        Dr["mFActualAmount"] = dr["mFActualAmount"];
                        Dr["mFRealAmt"] = dr["mFActualAmount"];
                    }

                    Dr["mFDataType"] = dr["mFDataType"];
                    //判断是否依据商品分类设置优惠
                    Dr["mFClassID"] = dr["mlb_ID"];

                    // Rows start with mFLgFlag 0; the callers read back only rows where mFLgFlag
                    // is 1. mFGroupID is 0 on every row because id never changes.
                    Dr["mFLgFlag"] = 0;
                    Dr["mFGroupID"] = id;
                    Dr["mFConvert"] = 1;

                    dtData.Rows.Add(Dr);

                }

                // Inserts every staged row through the command builder's INSERT.
                SqlDa.Update(dtData);
                dtData.AcceptChanges();
            }
            catch (SqlException)
            {
                return false;
            }
            finally
            {
                SqlC.Close();
            }
            return true;
        }
        /// <summary>
        /// -----------------分解出组合商品-----------------------
        /// </summary>
        public void SetLargessSome(DataTable dtSlaver, int iVip_ID, decimal dAmount)
        {
            if (SysVar.aLargess_Type[90] == 0 && SysVar.aLargess_Type[91] == 0) return;

            string sSQL = "";
            sSQL = @"SELECT KInterID FROM Pr_LargessK WHERE ((BeginDate <= GETDATE()) AND (EndDate >= GETDATE()) AND (PLtype = 90)
                     OR (BeginDate <= GETDATE()) AND (EndDate >= GETDATE()) AND (PLtype = 91)) and (PLstate = 1)";
            DataTable dtK = DataHelperLocal.GetDataTable(sSQL);
            if (dtK.Rows.Count == 0) return;

            // A staging failure returns before the procedure runs, leaving dtSlaver unchanged.
            if (!this.SaveLargessSome(dtSlaver, iVip_ID)) return;
            try
            {
                SysFunction Sale = new SysFunction();


                sSQL = string.Format("Exec pr_GetLargessSome {0},{1}", SysVar.iStockID, iVip_ID);
                DataHelperLocal.ExecuteSQL(sSQL);

                sSQL = "select * from dbo.t_FL_LargessSome where mFLgFlag = 1";
                DataTable dTmp = DataHelperLocal.GetDataTable(sSQL);

                decimal mQty = 0;

                foreach (DataRow Dr in dTmp.Rows)
                {
                    DataRow[] Dr_d = dtSlaver.Select("mEntryNO=" + Dr["mEntryNO"]);
                    if (Dr_d.Length > 0)
                    {
                        DataRow Dr_S = dtSlaver.Select("mEntryNO=" + Dr["mEntryNO"])[0];

                        // mQty holds an amount here: the result's mFRealAmt, rounded through
                        // GetRealAmountRow.
                        mQty = Sale.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(Dr["mFRealAmt"]));
                        Dr_S.BeginEdit();
                        // The change is applied only when the result is lower. Example: amount
                        // 100, actual 90, result 80 and quantity 4 give actual 80, discount 0.8,
                        // actual price 20 and discount amount 20.
                        if (mQty < CommFunc.ConvertDBNullToDecimal(Dr_S["mFActualAmount"]))
                        {
                            Dr_S["mFActualAmount"] = mQty;
                            if (CommFunc.ConvertDBNullToDecimal(Dr_S["mFAmount"]) != 0) Dr_S["mFDiscount"] = CommFunc.ConvertDBNullToDecimal(Dr_S["mFActualAmount"]) / CommFunc.ConvertDBNullToDecimal(Dr_S["mFAmount"]);
                            Dr_S["mFDiscount"] = Math.Round(CommFunc.ConvertDBNullToDecimal(Dr_S["mFDiscount"]), 2);
                            // The actual price is derived from the amount and rounded to two
                            // decimals, so price times quantity can differ from the amount; for
                            // example, 80 / 3 gives 26.67.
                            if (CommFunc.ConvertDBNullToDecimal(Dr_S["mFQty"]) != 0) Dr_S["mFActualPrice"] = CommFunc.ConvertDBNullToDecimal(Dr_S["mFActualAmount"]) / CommFunc.ConvertDBNullToDecimal(Dr_S["mFQty"]);
                            Dr_S["mFActualPrice"] = Math.Round(CommFunc.ConvertDBNullToDecimal(Dr_S["mFActualPrice"]), 2);
                            Dr_S["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(Dr_S["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(Dr_S["mFActualAmount"]);
                            Dr_S["mFPromType"] = 190;
                            Dr_S.EndEdit();
                        }
                    }
                }

            }
            catch (SqlException)
            {
            }
        }
        /// <summary>
        /// Runs when index 1 or 90 is nonzero and an active rule with PLtype 1 or 90 exists.
        /// Flagged results with a positive mFLgQty set that many units of the line to mFLgPrice,
        /// splitting the line when the result covers only part of it.
        /// </summary>
        public void SetLargessSome1(DataTable dtSlaver, int iVip_ID, decimal dAmount)
        {
            if (SysVar.aLargess_Type[1] == 0 && SysVar.aLargess_Type[90] == 0) return;

            string sSQL = "";
            sSQL = @"SELECT KInterID FROM Pr_LargessK WHERE ((BeginDate <= GETDATE()) AND (EndDate >= GETDATE()) AND (PLtype = 90)
                     OR (BeginDate <= GETDATE()) AND (EndDate >= GETDATE()) AND (PLtype = 1)) and (PLstate = 1)";
            DataTable dtK = DataHelperLocal.GetDataTable(sSQL);
            if (dtK.Rows.Count == 0) return;

            SysFunction Sale = new SysFunction();
            int mFInterID = Sale.GetMaxID("t_FL_LargessSome", "mFInterID");
            sSQL = "DELETE FROM t_FL_LargessSome";
            DataHelperLocal.ExecuteSQL(sSQL);

            SqlConnection SqlC = null;
            sSQL = "Select * From t_FL_LargessSome";
            DataTable dtData = DataHelperLocal.GetDataTable(sSQL);
            SqlC = new SqlConnection(SysVar.sLocalCon);
            SqlDataAdapter SqlDa = new SqlDataAdapter();
            SqlDa.SelectCommand = new SqlCommand(sSQL, SqlC);
            SqlCommandBuilder SqlCB = new SqlCommandBuilder(SqlDa);
            SqlC.Open();
            SqlDa.Fill(dtData);

            try
            {
                // SaveLargessSome clears and restages t_FL_LargessSome on its own connection. A
                // false return exits through the finally block, which closes SqlC.
                if (!this.SaveLargessSome(dtSlaver, iVip_ID)) return;
                sSQL = string.Format("Exec pr_GetLargessSome1 {0},{1}", SysVar.iStockID, iVip_ID);
                DataHelperLocal.ExecuteSQL(sSQL);

                // Only rows the procedure flagged and gave a positive replacement quantity are
                // applied.
                sSQL = "Select * from t_FL_LargessSome where mFLgFlag = 1 and mFLgQty > 0";
                DataTable dTmp = DataHelperLocal.GetDataTable(sSQL);

                decimal mLgPrice = 0;
                decimal mLgQty = 0;
                decimal mQty = 0;
                foreach (DataRow Dr in dTmp.Rows)
                {
                    DataRow[] Dr_d = dtSlaver.Select("mEntryNO=" + Dr["mEntryNO"]);
                    if (Dr_d.Length > 0)
                    {
                        DataRow Dr_S = dtSlaver.Select("mEntryNO=" + Dr["mEntryNO"])[0];

                        mLgQty = CommFunc.ConvertDBNullToDecimal(Dr["mFLgQty"]);
                        mLgPrice = CommFunc.ConvertDBNullToDecimal(Dr["mFLgPrice"]);
                        //拆行
                        if (mLgQty < CommFunc.ConvertDBNullToDecimal(Dr_S["mFQty"]))
                        {
                            // Example: a line of 5 at list 10 and actual 9, with mFLgQty 2 at
                            // mFLgPrice 6, keeps 3 units (amount 30, actual 27, discount amount 3,
                            // discount 0.9). A new row gets 2 units (amount 20, actual 12,
                            // discount amount 8, discount 0.6, promo type 121).
                            mQty = CommFunc.ConvertDBNullToDecimal(Dr_S["mFQty"]) - mLgQty;
                            Dr_S.BeginEdit();
                            Dr_S["mFQty"] = mQty.ToString("0.##");
                            Dr_S["mFAmount"] = mQty * CommFunc.ConvertDBNullToDecimal(Dr_S["mFPrice"]);
                            Dr_S["mFActualAmount"] = Sale.GetRealAmountRow(mQty * CommFunc.ConvertDBNullToDecimal(Dr_S["mFActualPrice"]));
                            Dr_S["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(Dr_S["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(Dr_S["mFActualAmount"]);
                            if (CommFunc.ConvertDBNullToDecimal(Dr_S["mFAmount"]) != 0) Dr_S["mFDiscount"] = CommFunc.ConvertDBNullToDecimal(Dr_S["mFActualAmount"]) / CommFunc.ConvertDBNullToDecimal(Dr_S["mFAmount"]);
                            Dr_S["mFDiscount"] = Math.Round(CommFunc.ConvertDBNullToDecimal(Dr_S["mFDiscount"]), 2);
                            Dr_S["mFAmountFor"] = CommFunc.ConvertDBNullToDecimal(Dr_S["mFActualPrice"]) * mQty;
                            Dr_S.EndEdit();

                            DataRow Dr_SN = dtSlaver.NewRow();
                            foreach (DataColumn col in dtSlaver.Columns)
                            {
                                Dr_SN[col.ColumnName] = Dr_S[col.ColumnName];
                            }

                            Dr_SN["mFSendForFlag"] = 1;

                            // The clone's For columns are set from the copied actual price and
                            // discount before they are replaced below, so they hold the
                            // pre-promotion values for SetLargessSomeUn. Example: price 9 and 2
                            // units give mFAmountFor 18.
                            Dr_SN["mFPriceFor"] = CommFunc.ConvertDBNullToDecimal(Dr_SN["mFActualPrice"]);
                            Dr_SN["mFAmountFor"] = CommFunc.ConvertDBNullToDecimal(Dr_SN["mFActualPrice"]) * mLgQty;
                            Dr_SN["mFDiscountFor"] = CommFunc.ConvertDBNullToDecimal(Dr_SN["mFDiscount"]);


                            Dr_SN["mFPromType"] = 121;

                            Dr_SN["mEntryNO"] = dtSlaver.Rows.Count;
                            Dr_SN["mFQty"] = mLgQty.ToString("0.##");
                            Dr_SN["mFAmount"] = mLgQty * CommFunc.ConvertDBNullToDecimal(Dr_SN["mFPrice"]);
                            Dr_SN["mFActualPrice"] = mLgPrice;
                            Dr_SN["mFActualAmount"] = mLgQty * mLgPrice;
                            Dr_SN["mFDisAmount"] = mLgQty * CommFunc.ConvertDBNullToDecimal(Dr_SN["mFPrice"]) - mLgQty * mLgPrice;
                            if (CommFunc.ConvertDBNullToDecimal(Dr_SN["mFAmount"]) != 0) Dr_SN["mFDiscount"] = CommFunc.ConvertDBNullToDecimal(Dr_SN["mFActualAmount"]) / CommFunc.ConvertDBNullToDecimal(Dr_SN["mFAmount"]);
                            Dr_SN["mFDiscount"] = Math.Round(CommFunc.ConvertDBNullToDecimal(Dr_SN["mFDiscount"]), 2);

                            dtSlaver.Rows.Add(Dr_SN);
                        }
                        else //全部置换
                        {
                            // When the replacement quantity covers the whole line, the row itself
                            // takes mFLgPrice. The actual amount reads the price just written, so
                            // the order matters. Example: 2 units at list 10 with replacement
                            // price 6 give actual 12, discount amount 8 and discount 0.6.
                            mQty = CommFunc.ConvertDBNullToDecimal(Dr_S["mFQty"]);
                            Dr_S.BeginEdit();
                            Dr_S["mFActualPrice"] = mLgPrice;
                            Dr_S["mFPromType"] = 121;
                            Dr_S["mFActualAmount"] = Sale.GetRealAmountRow(mQty * CommFunc.ConvertDBNullToDecimal(Dr_S["mFActualPrice"]));
                            Dr_S["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(Dr_S["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(Dr_S["mFActualAmount"]);
                            if (CommFunc.ConvertDBNullToDecimal(Dr_S["mFAmount"]) != 0) Dr_S["mFDiscount"] = CommFunc.ConvertDBNullToDecimal(Dr_S["mFActualAmount"]) / CommFunc.ConvertDBNullToDecimal(Dr_S["mFAmount"]);
                            Dr_S["mFDiscount"] = Math.Round(CommFunc.ConvertDBNullToDecimal(Dr_S["mFDiscount"]), 2);
                            Dr_S.EndEdit();
                        }
                    }
                }

            }
            catch (SqlException)
            {
            }
            finally
            {
                // Closes the connection opened by this method; SaveLargessSome opens and closes
                // its own.
                SqlC.Close();
            }
        }

        /// <summary>
        /// Restores the For values into actual price, amount and discount for rows whose
        /// mFSendForFlag is 1. It then recomputes the discount amount and clears the flag, so
        /// calling it again leaves those rows alone.
        /// </summary>
        public void SetLargessSomeUn(DataTable dtSlaver)
        {
            try
            {
                foreach (DataRow Dr in dtSlaver.Rows)
                {
                    if (CommFunc.ConvertDBNullToInt32(Dr["mFSendForFlag"]) == 1)
                    {
                        Dr.BeginEdit();
                        Dr["mFActualPrice"] = Dr["mFPriceFor"];
                        Dr["mFActualAmount"] = Dr["mFAmountFor"];
                        Dr["mFDiscount"] = Dr["mFDiscountFor"];
                        Dr["mFDiscount"] = Dr["mFDiscountFor"];
                        // Recomputed from the restored amount; for example, amount 30 with
                        // restored actual 27 gives 3.
                        Dr["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(Dr["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(Dr["mFActualAmount"]);
                        Dr["mFSendForFlag"] = 0;
                        Dr.EndEdit();
                    }
                }
            }
            catch (SqlException)
            {
            }
        }
    }
}
