/*
 * Upgrades a local POS SQL Server database in numbered steps and records progress in FLastID of
 * the AutoID row named PosDBVersion. DataBaseUpgrade runs the steps in a fixed order. Before each
 * step it asks checkPosDataVersion whether the stored number already reaches that step, and it
 * calls the step's Exe method only when it does not. Each Exe method sends T-SQL text through
 * DataHelperLocal.ExecuteSQL and treats a non-empty returned string as failure: it shows the text
 * and returns false, which stops the chain. Otherwise it writes its own number into FLastID. Most
 * schema changes sit inside syscolumns or sysobjects existence tests, so a step can meet a
 * database that already has some of its changes.
 */
using System;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// Keeps no fields; all progress lives in the AutoID.PosDBVersion row, so separate instances
    /// see the same state. The Exe methods are public and can be called one at a time, but their
    /// scripts build on one another. For example, Exe20200909 alters a procedure that Exe20200904
    /// creates, and Exe20180807 reads a column that Exe20180806 adds. Calling them outside
    /// DataBaseUpgrade's order can therefore fail.
    /// </summary>
    public class SysAutoUpdate
    {
        /// <summary>
        /// Returns true only when a PosDBVersion row exists whose FLastID is at least mVersion.
        /// Example: with 20180809 stored and mVersion 20180810, the first query returns no rows,
        /// the second query finds the row, nothing is inserted and false comes back. With mVersion
        /// 20180808 the first query matches and true comes back. A missing row is created with
        /// FLastID 0, which gives the closing UPDATE of the Exe step that follows a row to change.
        /// </summary>
        public bool checkPosDataVersion(int mVersion)
        {
            // Defaults to false, so a thrown exception, a missing row and a low version all tell
            // the caller to run the step.
            bool mResult = false;
            // The empty catch hides any exception from DataHelperLocal and leaves the result
            // false. If the AutoID table does not exist yet and the lookup throws, DataBaseUpgrade
            // runs Exe20180806, whose script creates AutoID. That step's version update then finds
            // no row, so the next check inserts the row at 0 and returns false, and Exe20180807
            // runs.
            try
            {
                // mVersion is an int placed straight into the text. The >= test counts a database
                // that is already past this step as done, so a database at 20200909 skips every
                // step numbered up to that value.
                string strSql = string.Format("select * from AutoID where FName ='PosDBVersion' and FLastID >= {0}", mVersion);
                // Any returned row means the stored version is high enough; the row's content is
                // never read.
                System.Data.DataTable dt = DataHelperLocal.GetDataTable(strSql);
                // An empty result covers two cases: there is no PosDBVersion row, or the row's
                // FLastID is lower than mVersion or NULL, since NULL fails the >= comparison.
                if (dt.Rows.Count == 0)
                {
                    // Looks the row up without the version test to tell a missing row from a low
                    // one, so only the missing case leads to an insert and this method does not
                    // add a second PosDBVersion row.
                    strSql = string.Format("Select * from AutoID where FName = 'PosDBVersion'");
                    System.Data.DataTable dt_ID = DataHelperLocal.GetDataTable(strSql);
                    // A row with a low or NULL version is left alone here; the Exe step overwrites
                    // it after its script succeeds.
                    if (dt_ID.Rows.Count == 0)
                    {
                        // Seeds FLastID with 0, below every step number DataBaseUpgrade passes in.
                        // mResult stays false, so the caller still runs the step for this
                        // mVersion.
                        strSql = "Insert into AutoID(FName,FLastID)values('PosDBVersion',0)";
                        // The text returned by ExecuteSQL is dropped, so a failed insert goes
                        // unreported, and the step's final UPDATE will then match no row.
                        DataHelperLocal.ExecuteSQL(strSql);
                    }
                }
                else
                {
                    // The only path that returns true: the first query found the stored version at
                    // or above mVersion.
                    mResult = true;
                }
            }
            catch { }
            return mResult;
        }

     
        /// <summary>
        /// Step 20180806. Sends one large guarded script, then records mVersion. Besides new tables
        /// and columns, the script creates the AutoID table that checkPosDataVersion reads. It also
        /// adds Parameter_Pos.mFUPOSComPort, which Exe20180807 later reads to derive mFUPOS_Type.
        /// </summary>
        public bool Exe20180806(int mVersion)
        {
            // Collects the text from ExecuteSQL; anything non-empty means the script failed.
            string erroStr = "";
            // Each block tests sysobjects for a table or syscolumns for a column before changing
            // it, so blocks that were already applied are passed over. Fills of a just-added
            // column go through Exec(...), because a statement that names a column added earlier
            // in the same batch fails to compile; Exec compiles its text only when it is reached.
            // NOT NULL columns with a default, such as mFchkFinanceAccount and mFUPOSComBaudRate,
            // give existing rows that default when they are added. VIP_VGID is made a nullable int
            // only while its syscolumns type code is 56. prmc becomes varchar(100) whenever no
            // prmc column of length 100 exists.
            string strSql = "if not exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_GoodsScaleObj]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n" +
                        "begin\r\n" +
                            "CREATE TABLE [dbo].[t_GoodsScaleList] (\r\n" +
		                        "[FItemID] [int] NOT NULL,\r\n" +
		                        "[FName] varchar(50) NULL\r\n" +
                            ")\r\n" +
                            "Exec('alter table t_GoodsScaleList add constraint PK_t_GoodsScaleList primary key(FItemID)')" +
                            "\r\n" +
                            "CREATE TABLE [dbo].[t_GoodsScaleObj] (\r\n" +
		                        "[FEntryID] [int] NOT NULL,\r\n" +
		                        "[FObjectID] [int] NULL,\r\n" +
		                        "[FItemID] [int] NULL,\r\n" +
		                        "[FOrder] [int] NULL\r\n" +
                            ")\r\n" +
                            "Exec('alter table t_GoodsScaleObj add constraint PK_t_GoodsScaleObj primary key(FEntryID)')\r\n" +
                        "End\r\n" +
                        "IF NOT EXISTS (select * from sysobjects where parent_obj=object_id(N't_FL_RebateConvert') and name='PK_t_FL_RebateConvert' and xtype='PK')\r\n" +
                        "BEGIN\r\n" +
                            "ALTER TABLE t_FL_RebateConvert Add Constraint PK_t_FL_RebateConvert Primary Key (FInterID)\r\n" +
                        "END\r\n" +
                        "if not exists(select * from syscolumns where id=object_id('B_UpdateTime') and name='FRebateConvert') \r\n" +
                        "begin\r\n" +
                                    "alter table B_UpdateTime add FRebateConvert DateTime \r\n" +
                                    "Exec('Update B_UpdateTime set FRebateConvert = getdate()')\r\n" +
                        "end\r\n" +
                        "if not exists(select * from syscolumns where id=object_id('t_FL_RebateConvert') and name='update_time') \r\n" +
                        "begin\r\n" +
                                    "alter table t_FL_RebateConvert add update_time DateTime \r\n" +
                                    "Exec('Update t_FL_RebateConvert set update_time = getdate()')\r\n" +
                        "end\r\n" +                                           
                        "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFchkFinanceAccount') \r\n" +
                        "begin\r\n" +
                                    "alter table Parameter_Pos add mFchkFinanceAccount bit not null default '1'\r\n" +
                        "end\r\n" +   
                        "if not exists(select * from syscolumns where id=object_id('t_Fc_Interface') and name='FIsDetail') \r\n" +
                        "begin\r\n" +
                        "alter table t_Fc_Interface add FIsDetail BIT DEFAULT(0) \r\n" +
                        "end\r\n" +    
                        "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFUPOSNumber') \r\n" +
                        "begin\r\n" +
                                    "alter table Parameter_Pos add mFUPOSNumber varchar(50)\r\n" +
                        "alter table Parameter_Pos add mFUPOSComPort int not null default 0\r\n" +
                        "alter table Parameter_Pos add mFUPOSComBaudRate int not null default 9600\r\n" +
                        "alter table Parameter_Pos add mFUPOSComTimeOut int not null default 60\r\n" +
                        "end\r\n" +                          
                        "if not exists(select * from syscolumns where id=object_id('Pr_PosPay') and name='POS_Refno') \r\n" +
                        "begin\r\n" +
                        "alter table Pr_PosPay add POS_Refno varchar(50)\r\n" +
                        "alter table Pr_PosPay add POS_Trace varchar(50)\r\n" +
                        "alter table Pr_PosPay add POS_POSID varchar(50)\r\n" +
                        "end\r\n" +
                        "if not exists(select * from syscolumns where id=object_id('Pr_PosPay') and name='POS_CardType') \r\n" +
                        "begin\r\n" +
                        "alter table Pr_PosPay add POS_CardType varchar(50)\r\n" +
                        "end\r\n" +      
                         "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFCstShow_Width') \r\n" +
                        "begin\r\n" +
                                    "alter table Parameter_Pos add mFCstShow_Width int\r\n" +
                                    "Exec('Update Parameter_Pos set mFCstShow_Width = 100')\r\n" +
                        "end\r\n" + 
                         "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFCstShow_Show') \r\n" +
                        "begin\r\n" +
                                    "alter table Parameter_Pos add mFCstShow_Show varchar(1000)\r\n" +
                        "end\r\n" +                          
                       "if not exists(select * from syscolumns where id=object_id('productk') and name='prmc' and length = 100) \r\n" +
                        "begin\r\n" +
                                    "alter table productk alter column prmc varchar(100)\r\n" +
                        "end\r\n" +                          
                        "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFPay_storeid') \r\n" +
                        "begin\r\n" +
                                    "alter table Parameter_Pos add mFPay_storeid varchar(100)\r\n" +
                        "alter table Parameter_Pos add mFPay_appid varchar(100)\r\n" +
                        "alter table Parameter_Pos add mFPay_appkey varchar(100)\r\n" +
                        "end\r\n" +
                        "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFScaleSpPrice') \r\n" +
                        "begin\r\n" +
                                    "alter table Parameter_Pos add mFScaleSpPrice int\r\n" +
                        "exec('Update Parameter_Pos set mFScaleSpPrice = 0')\r\n" +
                        "end\r\n" +
                        "if not exists(select * from syscolumns where id=object_id('SalesPriceAdjust') and name='VSPAdjustMode') \r\n" +
                        "begin\r\n" +
                                    "alter table SalesPriceAdjust add VSPAdjustMode int\r\n" +
                        "end\r\n" +
                        "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFRebateCvtFlag') \r\n" +
                        "begin\r\n" +
                                    "alter table Parameter_Pos add mFRebateCvtFlag bit not null default '0'\r\n" +
                        "end\r\n" +
                        "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFPay_shopid') \r\n" +
                        "begin\r\n" +
                                    "alter table Parameter_Pos add mFPay_shopid varchar(100)\r\n" +
                        "end\r\n" +
                        "if exists(select * from syscolumns where id=object_id('VIP_UserInfo') and name='VIP_VGID' and type = 56) \r\n" +
                        "begin\r\n" +
                                    "alter table VIP_UserInfo alter column VIP_VGID int null\r\n" +
                        "end\r\n" +
                        "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFGetRightType') \r\n" +
                        "begin\r\n" +
                                    "alter table Parameter_Pos add mFGetRightType int\r\n" +
                        "exec('Update Parameter_Pos set mFGetRightType = 0')\r\n" +
                        "end\r\n" +
                        "if not exists(select * from syscolumns where id=object_id('handlers') and name='FRightCodeBar') \r\n" +
                        "begin\r\n" +
                                    "alter table handlers add FRightCodeBar varchar(50)\r\n" +
                        "end\r\n" +
                        "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFCodeBarVerify') \r\n" +
                        "begin\r\n" +
                                    "alter table Parameter_Pos add mFCodeBarVerify int\r\n" +
                        "exec('Update Parameter_Pos set mFCodeBarVerify = 0')\r\n" +
                        "end\r\n" +
                        "if not exists(select * from syscolumns where id=object_id('Pr_LargessK') and name='FPackCode') \r\n" +
                        "begin\r\n" +
                                    "alter table Pr_LargessK add FPackCode varchar(50)\r\n" +
                        "end\r\n" +
                        "if not exists(select * from syscolumns where id=object_id('Pr_LargessK') and name='FPackName') \r\n" +
                        "begin\r\n" +
                                    "alter table Pr_LargessK add FPackName varchar(50)\r\n" +
                        "end\r\n" +
                        "if Not exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[AutoID]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n" +
                        "Begin\r\n" +
                            "CREATE TABLE [dbo].[AutoID] (\r\n" +
                            "[FItemID] [int] IDENTITY (1, 1) NOT NULL ,\r\n" +
                            "[FName] [varchar] (50) NULL ,\r\n" +
                            "[FLastID] [int] NULL ) ON [PRIMARY]\r\n" +
                        "end\r\n" +
                        "if not exists(select * from syscolumns where id=object_id('ProductK') and name='prpym' and length <> 50) \r\n" +
                        "begin\r\n" +
                                    "alter table ProductK alter column prpym varchar(50) \r\n" +
                        "end\r\n" +
                        "if not exists(select * from syscolumns where id=object_id('VIP_SpareJe') and name='FPosClassID') \r\n" +
                        "begin\r\n" +
                                    "alter table VIP_SpareJe add FPosClassID int\r\n" +
                        "end\r\n" +
                        "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFTradeType') \r\n" +
                        "begin\r\n" +
                                    "alter table Parameter_Pos add mFTradeType int\r\n" +
                        "Exec('Update Parameter_Pos set mFTradeType = 0')\r\n" +
                        "end\r\n" +
                       "if not exists(select * from syscolumns where id=object_id('t_PosDeposit') and name='FHeaQ_InterID') \r\n" +
                        "begin\r\n" +
                                    "alter table t_PosDeposit add FHeaQ_InterID int\r\n" +
                        "end\r\n" +
                        "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFPay_type') \r\n" +
                        "begin\r\n" +
                                    "alter table Parameter_Pos add mFPay_type int\r\n" +
                        "Exec('Update Parameter_Pos set mFPay_type = 2')\r\n" +
                        "end\r\n" +
                        "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFLgDisFlag') \r\n" +
                        "begin\r\n" +
                                    "alter table Parameter_Pos add mFLgDisFlag bit\r\n" +
                        "Exec('Update Parameter_Pos set mFLgDisFlag = 0')\r\n" +
                        "end\r\n" +
                        "if not exists(select * from syscolumns where id=object_id('VIP_Group') and name='FIntRate')\r\n" +
                        "begin\r\n" +
                                    "alter table VIP_Group add FIntRate decimal(18,4)\r\n" +
                                    "exec('Update VIP_Group set FIntRate = 1') \t\r\n" +
                        "end\r\n" +
                        "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='FWebServiceUrl')\r\n" +
                        "begin\r\n" +
                                    "alter table Parameter_Pos add FWebServiceUrl varchar(200)\t\r\n" +
                        "end\r\n" +
                        "if not exists(select * from syscolumns where id=object_id('Pr_PosPay') and name='FGiveBackAMT') \r\n" +
                        "begin\r\n" +
                                    "alter table Pr_PosPay add FGiveBackAMT decimal(18,4) default 0\r\n" +
                                    "alter table Pr_PosPay add FGiveBackFlag bit \r\n" +
                        "end";

            // ExecuteSQL hands back error text, and an empty string is treated as success. The
            // whole script above goes to the server as one batch, so a compile error anywhere in
            // it can stop all of it.
            erroStr = DataHelperLocal.ExecuteSQL(strSql);      
            // Any non-empty text fails the step, whatever the message says.
            if (erroStr != "")
            {
                // Shows the server's text under a fixed caption. The dialog is modal, so the
                // method waits until the user dismisses it.
                MessageBox.Show(erroStr, "数据升级出错:");
                // Returning before the version update leaves FLastID unchanged. DataBaseUpgrade
                // stops here, and the next upgrade call retries this same step.
                return false;
            }
            // Reached only on success. Writes exactly mVersion, so a later checkPosDataVersion for
            // this number returns true and the step is skipped.
            strSql = string.Format("Update AutoID Set FLastID = {0} where FName = 'PosDBVersion'", mVersion);
            // The result is not checked. If writing the version fails, the method still returns
            // true, and the step is attempted again on the next upgrade.
            DataHelperLocal.ExecuteSQL(strSql);
            return true;
        }

        /// <summary>
        /// Step 20180807. One guarded script adds columns to Parameter_Pos, VIP_UserInfo, ProductK,
        /// ha_RestrictPos, Temp_Pr_PosMx and Pr_LargessK, and creates the t_SysLeasePay table. It
        /// relies on the mFUPOSComPort column from Exe20180806 being present when mFUPOS_Type is
        /// derived.
        /// </summary>
        public bool Exe20180807(int mVersion)
        {
            string erroStr = "";
            // mFUPOS_Type is derived from existing data inside one Exec. Every row is first set to
            // 0; then, if any row has mFUPOSComPort above 0, every row is set to 1. Example: rows
            // with ports 0 and 3 both end with 1, while rows with ports 0 and 0 both end with 0.
            // The ha_RestrictPos block adds nine bit columns only when FMcPayRtFlag is absent and
            // zeroes all nine in one Exec. New columns without a fill, such as FStockID or
            // mFVerification, stay NULL on existing rows.
            string strSql = "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFUPOS_Type') \r\n" +
                            "begin\r\n" +
                                        "alter table Parameter_Pos add mFUPOS_Type int\r\n" +
                            "exec('Update Parameter_Pos set mFUPOS_Type = 0 \r\n" +
                                    "if exists(Select mFUPOSComPort from dbo.Parameter_Pos where mFUPOSComPort > 0)\r\n" +
                                    "begin Update Parameter_Pos set mFUPOS_Type = 1 end')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFDcPointQty') \r\n" +
                            "begin\r\n" +
                                        "alter table Parameter_Pos add mFDcPointQty int\r\n" +
                            "exec('Update Parameter_Pos set mFDcPointQty = 3')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('VIP_UserInfo') and name='FStockID') \r\n" +
                            "begin\r\n" +
                                        "alter table VIP_UserInfo add FStockID int\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('ProductK') and name='FCouponType') \r\n" +
                            "begin\r\n" +
                                        "alter table ProductK add FCouponType int\r\n" +
                            "exec('Update ProductK set FCouponType = 0')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFVerification') \r\n" +
                            "begin\r\n" +
                                        "alter table Parameter_Pos add mFVerification image\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFMemberRmoFlag') \r\n" +
                            "begin\r\n" +
                                        "alter table Parameter_Pos add mFMemberRmoFlag int\r\n" +
                                "exec('Update Parameter_Pos set mFMemberRmoFlag = 0')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFMPayRtTime') \r\n" +
                            "begin\r\n" +
                                        "alter table Parameter_Pos add mFMPayRtTime int\r\n" +
                                "exec('Update Parameter_Pos set mFMPayRtTime = 0')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFShowGoodsList')\r\n" +
                            "begin\r\n" +
                                        "alter table Parameter_Pos add mFShowGoodsList int\r\n" +
                                        "exec('Update Parameter_Pos set mFShowGoodsList = 0') \t\r\n" +    
                            "end\r\n" +                       
                            "if Not exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_SysLeasePay]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n" +
                            "begin\r\n" +
                                    "CREATE TABLE [dbo].[t_SysLeasePay] (\r\n" +
                                            "[KInterID] [int] NOT NULL ,\r\n" +
                                            "[FBillNo] [varchar] (50) NULL ,\r\n" +
                                            "[FStockID] [int] NULL ,\r\n" +
                                            "[FDate] [datetime] NULL ,\r\n" +
                                            "[FAmount] [decimal](18, 4) NULL ,\r\n" +
                                            "[FPayType] [int] NULL ,\r\n" +
                                            "[FSendFlag] [int] NULL ,\r\n" +
                                            "[FHeaQ_InterID] [int] NULL ,\r\n" +
                                            "[FExplanation] [varchar] (50) NULL \r\n" +
                                    ") ON [PRIMARY]\r\n" +
                            "end\r\n" +  
                            "if not exists(select * from syscolumns where id=object_id('ha_RestrictPos') and name='FMcPayRtFlag') \r\n" +
                            "begin\r\n" +
                                        "alter table ha_RestrictPos add FMcPayRtFlag bit \r\n" +
                                        "alter table ha_RestrictPos add FMcPayCcFlag bit\r\n" +
                                        "alter table ha_RestrictPos add mField_09 bit\r\n" +
                                        "alter table ha_RestrictPos add mField_10 bit\r\n" +
                                        "alter table ha_RestrictPos add mField_11 bit\r\n" +
                                        "alter table ha_RestrictPos add mField_12 bit\r\n" +
                                        "alter table ha_RestrictPos add mField_13 bit\r\n" +
                                        "alter table ha_RestrictPos add mField_14 bit\r\n" +
                                        "alter table ha_RestrictPos add mField_15 bit\r\n" +
                                        "exec('Update ha_RestrictPos set FMcPayRtFlag = 0, FMcPayCcFlag = 0, mField_09 = 0, mField_10 = 0, mField_11 = 0, mField_12 = 0, mField_13 = 0, mField_14 = 0, mField_15 = 0')\r\n" +
                            "end\r\n" +
                            "\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFPay_endor_sn')\r\n" +
                            "begin\r\n" +
                                        "alter table Parameter_Pos add mFPay_endor_sn varchar(50)\r\n" +
                                        "alter table Parameter_Pos add mFPay_vendor_key varchar(50)\r\n" +
                            "alter table Parameter_Pos add mFPay_activate_code varchar(50) \t\r\n" +
                            "end\r\n" +
                             "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFScaleVipPrice')\r\n" +
                            "begin\r\n" +
                                        "alter table Parameter_Pos add mFScaleVipPrice int\r\n" +
                                        "exec('Update Parameter_Pos set mFScaleVipPrice = 0')\r\n" +
                            "end\r\n" +
                             "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFLookName')\r\n" +
                            "begin\r\n" +
                                        "alter table Parameter_Pos add mFLookName bit\r\n" +
                                        "exec('Update Parameter_Pos set mFLookName = 1')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Temp_Pr_PosMx') and name='FCouponType')\r\n" +
                            "begin\r\n" +
                                        "alter table Temp_Pr_PosMx add FCouponType int\r\n" +
                                        "alter table Temp_Pr_PosMx add FPriceMode int\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Pr_LargessK') and name='FSaleType')\r\n" +
                            "begin\r\n" +
                                        "alter table Pr_LargessK add FSaleType int\r\n" +
                                        "exec('Update Pr_LargessK set FSaleType = 0')\r\n" +
                            "end";

            erroStr = DataHelperLocal.ExecuteSQL(strSql);
            if (erroStr != "")
            {
                MessageBox.Show(erroStr, "数据升级出错:");
                // Leaving early keeps FLastID at its old value. On the retry, the existence tests
                // skip any of this script's objects that did get created.
                return false;
            }
            // Marks 20180807 as done. The next check in DataBaseUpgrade, for 20180808, still finds
            // a lower value and runs that step.
            strSql = string.Format("Update AutoID Set FLastID = {0} where FName = 'PosDBVersion'", mVersion);
            DataHelperLocal.ExecuteSQL(strSql);
            return true;
        }

        /// <summary>
        /// Step 20180808. Trims the web service log, adds settings columns and creates
        /// B_UpdateTimeEx, which Exe20180809 extends with FModifyTime. It also creates three swap
        /// tables, each keyed by an identity FEntryID and indexed on MInterID.
        /// </summary>
        public bool Exe20180808(int mVersion)
        {
            string erroStr = "";
            // The log cleanup counts t_WebServiceLog and deletes every row, not just the excess,
            // once the count passes 10000: 10000 rows stay, 10001 rows all go. The three
            // mFVipPrice columns are added together under a test on mFVipPrice_Prom alone, and all
            // three are set to 1. Each swap table's primary key and index are added by Exec after
            // its CREATE TABLE, inside the same IF block.
            string strSql = "if exists(select a.FQty from (SELECT COUNT(*) AS FQty FROM t_WebServiceLog) as a where FQty > 10000)\r\n" +
                            "begin\r\n" +
                                    "Delete from t_WebServiceLog\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFClassBillType')\r\n" +
                            "begin\r\n" +
                                        "alter table Parameter_Pos add mFClassBillType int\r\n" +
                            "exec('Update Parameter_Pos set mFClassBillType = 0')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFVipPrice_Prom')\r\n" +
                            "begin\r\n" +
                            "alter table Parameter_Pos add mFVipPrice_Base int\r\n" +
                                        "alter table Parameter_Pos add mFVipPrice_Prom int\r\n" +
                            "alter table Parameter_Pos add mFVipPrice_TDis int\r\n" +
                            "exec('Update Parameter_Pos set mFVipPrice_Prom = 1,mFVipPrice_TDis = 1,mFVipPrice_Base = 1')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFPay_XJL_Code')\r\n" +
                            "begin\r\n" +
                                        "alter table Parameter_Pos add mFPay_XJL_Code varchar(50)\r\n" +
                            "alter table Parameter_Pos add mFPay_XJL_Key varchar(50)\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('VIP_SpareJe') and name='FQty')\r\n" +
                            "begin\r\n" +
                                        "alter table VIP_SpareJe add FQty decimal(18,4)\r\n" +
                            "alter table VIP_SpareJe add FRealQty decimal(18,4)\r\n" +
                            "alter table VIP_SpareJe add FGoodsID int\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('VIP_UserInfo') and name='FEmpID')\r\n" +
                            "begin\r\n" +
                            "alter table VIP_UserInfo add FEmpID int\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='FSetClassType')\r\n" +
                            "begin\r\n" +
                            "alter table Parameter_Pos add FSetClassType int\r\n" +
                            "exec('Update Parameter_Pos set FSetClassType = 0')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('VIP_SpareJe') and name='FStockQty')\r\n" +
                            "begin\r\n" +
                            "alter table VIP_SpareJe add FStockQty decimal(18,4)\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('VIP_UserInfo') and name='FStockQty')\r\n" +
                            "begin\r\n" +
                            "alter table VIP_UserInfo add FStockQty decimal(18,4)\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('B_POSInfo') and name='FPosNumber')\r\n" +
                            "begin\r\n" +
                            "alter table B_POSInfo add FPosNumber varchar(10)\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter') and name='FScaleConvert')\r\n" +
                            "begin\r\n" +
                            "alter table Parameter add FScaleConvert smallint\r\n" +
                            "exec('Update Parameter set FScaleConvert = 0')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='FSelEmpType')\r\n" +
                            "begin\r\n" +
                            "alter table Parameter_Pos add FSelEmpType smallint\r\n" +
                            "exec('Update Parameter_Pos set FSelEmpType = 0')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Employee') and name='emisuse')\r\n" +
                            "begin\r\n" +
                            "alter table Employee add emisuse smallint\r\n" +
                            "exec('Update Employee set emisuse = 1')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Storage') and name='FCompID')\r\n" +
                            "begin\r\n" +
                            "alter table Storage add FCompID int\r\n" +
                            "end\r\n" +
                            "if not exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[B_UpdateTimeEx]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n" +
                            "begin\r\n" +
                            "CREATE TABLE [dbo].[B_UpdateTimeEx] (\r\n" +
                                    "[FItemID] [int] NOT NULL ,\r\n" +
                                    "[FTableName] [varchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,\r\n" +
                                    "[FLastID] [int] NULL ,\r\n" +
                                    "[FLastTime] [datetime] NULL \r\n" +
                            ") ON [PRIMARY]\r\n" +
                            "end\r\n" +
                            "if not exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[SalesPromotionSwap]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n" +
                            "begin\r\n" +
                            "CREATE TABLE [dbo].[SalesPromotionSwap] (\r\n" +
                                "[FEntryID] [bigint] IDENTITY(1,1) NOT NULL,\r\n" +
                                "[MInterID] [int] NULL,\r\n" +
                                "[FDetailCount] [int] NULL,\r\n" +
                                "[FSwapFlag] [smallint] NULL\r\n" +
                            ") ON [PRIMARY]\r\n" +

                        "exec('ALTER TABLE [dbo].[SalesPromotionSwap] ADD \r\n" +
                                "CONSTRAINT [PK_SalesPromotionSwap] PRIMARY KEY  CLUSTERED \r\n" +
                                "(\r\n" +
                                        "[FEntryID]\r\n" +
                                ")  ON [PRIMARY]')\r\n" +
                        "exec('CREATE  INDEX [IX_SalesPromotionSwap] ON [dbo].[SalesPromotionSwap]([MInterID]) ON [PRIMARY]')\r\n" +
                        "end\r\n" +

                        "if not exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[SalesPriceAdjustSwap]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n" +
                        "begin\r\n" +
                            "CREATE TABLE [dbo].[SalesPriceAdjustSwap] (\r\n" +
                                "[FEntryID] [bigint] IDENTITY(1,1) NOT NULL,\r\n" +
                                "[MInterID] [int] NULL,\r\n" +
                                "[FDetailCount] [int] NULL,\r\n" +
                                "[FSwapFlag] [smallint] NULL\r\n" +
                            ") ON [PRIMARY]\r\n" +

                        "exec('ALTER TABLE [dbo].[SalesPriceAdjustSwap] ADD \r\n" +
                                "CONSTRAINT [PK_SalesPriceAdjustSwap] PRIMARY KEY  CLUSTERED \r\n" +
                                "(\r\n" +
                                        "[FEntryID]\r\n" +
                                ")  ON [PRIMARY]')\r\n" +
                        "exec('CREATE  INDEX [IX_SalesPriceAdjustSwap] ON [dbo].[SalesPriceAdjustSwap]([MInterID]) ON [PRIMARY]')\r\n" +
                        "end\r\n" +

                        "if not exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[Pr_LargessSwap]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n" +
                        "begin\r\n" +
                            "CREATE TABLE [dbo].[Pr_LargessSwap] (\r\n" +
                                "[FEntryID] [bigint] IDENTITY(1,1) NOT NULL,\r\n" +
                                "[MInterID] [int] NULL,\r\n" +
                                "[FDetailCount] [int] NULL,\r\n" +
                                "[FSwapFlag] [smallint] NULL\r\n" +
                            ") ON [PRIMARY]\r\n" +

                        "exec('ALTER TABLE [dbo].[Pr_LargessSwap] ADD \r\n" +
                                "CONSTRAINT [PK_Pr_LargessSwapp] PRIMARY KEY  CLUSTERED \r\n" +
                                "(\r\n" +
                                        "[FEntryID]\r\n" +
                                ")  ON [PRIMARY]')\r\n" +
                        "exec('CREATE  INDEX [IX_Pr_LargessSwap] ON [dbo].[Pr_LargessSwap]([MInterID]) ON [PRIMARY]')\r\n" +
                        "end";

            // One round trip carries the cleanup, the column blocks and all table creations.
            // B_UpdateTimeEx must exist before Exe20180809 runs, and DataBaseUpgrade's order
            // ensures it does.
            erroStr = DataHelperLocal.ExecuteSQL(strSql);
            if (erroStr != "")
            {
                // The message is the server's own text; the dialog caption is the same for every
                // step.
                MessageBox.Show(erroStr, "数据升级出错:");
                return false;
            }
            // After this, checkPosDataVersion(20180808) returns true, so later upgrades do not
            // repeat the log cleanup or the table creation.
            strSql = string.Format("Update AutoID Set FLastID = {0} where FName = 'PosDBVersion'", mVersion);
            DataHelperLocal.ExecuteSQL(strSql);
            return true;
        }

        /// <summary>
        /// Step 20180809. Sends two scripts. The first adds FModifyTime to many tables and
        /// back-fills it; the second registers ProductBrand in B_UpdateTimeEx and adds more
        /// columns. The first script's error is shown at once but kept in erroStr, so it also makes
        /// the step fail after the second script has run.
        /// </summary>
        public bool Exe20180809(int mVersion)
        {
            // Starts empty; both scripts' results end up in it, so one test at the end covers
            // both.
            string erroStr = "";
            // Each table gets a bigint FModifyTime set to 0. Rows whose time column is at or after
            // the fixed base time in the text then get DATEDIFF in seconds from that base, minus
            // 28800. Example: a time exactly one day after the base gives 86400 - 28800 = 57600,
            // while an earlier time keeps 0. The source column is FLastTime for B_UpdateTimeEx,
            // FModifyDate for SalesProDateList and Update_time elsewhere. The script also deletes
            // VIP_UserInfo rows whose VIP_InterID is 0, and widens handlers.password to 500 when
            // it is shorter.
            string strSql = "if not exists(select * from syscolumns where id=object_id('B_UpdateTimeEx') and name='FModifyTime')\r\n" +
                            "begin\r\n" +
                                "alter table B_UpdateTimeEx add FModifyTime bigint\r\n" +
                                "exec('Update B_UpdateTimeEx set FModifyTime = 0')\r\n" +
                                "exec('Update B_UpdateTimeEx set FModifyTime = DATEDIFF(S,''2000-01-01 00:00:00'', FLastTime) - 28800 where FLastTime >= ''2000-01-01 00:00:00''')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('ProductK') and name='FModifyTime')\r\n" +
                            "begin\r\n" +
                                "alter table ProductK add FModifyTime bigint\r\n" +
                                "exec('Update ProductK set FModifyTime = 0')\r\n" +
                                "exec('Update ProductK set FModifyTime = DATEDIFF(S,''2000-01-01 00:00:00'', Update_time) - 28800 where Update_time >= ''2000-01-01 00:00:00''')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('ProductLb') and name='FModifyTime')\r\n" +
                            "begin\r\n" +
                                "alter table ProductLb add FModifyTime bigint\r\n" +
                                "exec('Update ProductLb set FModifyTime = 0')\r\n" +
                                "exec('Update ProductLb set FModifyTime = DATEDIFF(S,''2000-01-01 00:00:00'', Update_time) - 28800 where Update_time >= ''2000-01-01 00:00:00''')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('SalesProDateList') and name='FModifyTime')\r\n" +
                            "begin\r\n" +
                                "alter table SalesProDateList add FModifyTime bigint\r\n" +
                                "exec('Update SalesProDateList set FModifyTime = 0')\r\n" +
                                "exec('Update SalesProDateList set FModifyTime = DATEDIFF(S,''2000-01-01 00:00:00'', FModifyDate) - 28800 where FModifyDate >= ''2000-01-01 00:00:00''')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Employee') and name='FModifyTime')\r\n" +
                            "begin\r\n" +
                                "alter table Employee add FModifyTime bigint\r\n" +
                                "exec('Update Employee set FModifyTime = 0')\r\n" +
                                "exec('Update Employee set FModifyTime = DATEDIFF(S,''2000-01-01 00:00:00'', Update_time) - 28800 where Update_time >= ''2000-01-01 00:00:00''')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('handlers') and name='FModifyTime')\r\n" +
                            "begin\r\n" +
                                "alter table handlers add FModifyTime bigint\r\n" +
                                "exec('Update handlers set FModifyTime = 0')\r\n" +
                                "exec('Update handlers set FModifyTime = DATEDIFF(S,''2000-01-01 00:00:00'', Update_time) - 28800 where Update_time >= ''2000-01-01 00:00:00''')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('ha_RestrictPos') and name='FModifyTime')\r\n" +
                            "begin\r\n" +
                                "alter table ha_RestrictPos add FModifyTime bigint\r\n" +
                                "exec('Update ha_RestrictPos set FModifyTime = 0')\r\n" +
                                "exec('Update ha_RestrictPos set FModifyTime = DATEDIFF(S,''2000-01-01 00:00:00'', Update_time) - 28800 where Update_time >= ''2000-01-01 00:00:00''')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Storage') and name='FModifyTime')\r\n" +
                            "begin\r\n" +
                                "alter table Storage add FModifyTime bigint\r\n" +
                                "exec('Update Storage set FModifyTime = 0')\r\n" +
                                "exec('Update Storage set FModifyTime = DATEDIFF(S,''2000-01-01 00:00:00'', Update_time) - 28800 where Update_time >= ''2000-01-01 00:00:00''')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('PayTypeInfo') and name='FModifyTime')\r\n" +
                            "begin\r\n" +
                                "alter table PayTypeInfo add FModifyTime bigint\r\n" +
                                "exec('Update PayTypeInfo set FModifyTime = 0')\r\n" +
                                "exec('Update PayTypeInfo set FModifyTime = DATEDIFF(S,''2000-01-01 00:00:00'', Update_time) - 28800 where Update_time >= ''2000-01-01 00:00:00''')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('VIP_Group') and name='FModifyTime')\r\n" +
                            "begin\r\n" +
                                "alter table VIP_Group add FModifyTime bigint\r\n" +
                                "exec('Update VIP_Group set FModifyTime = 0')\r\n" +
                                "exec('Update VIP_Group set FModifyTime = DATEDIFF(S,''2000-01-01 00:00:00'', Update_time) - 28800 where Update_time >= ''2000-01-01 00:00:00''')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('VIP_UserInfo') and name='FModifyTime')\r\n" +
                            "begin\r\n" +
                                "alter table VIP_UserInfo add FModifyTime bigint\r\n" +
                                "exec('Update VIP_UserInfo set FModifyTime = 0')\r\n" +
                                "exec('Update VIP_UserInfo set FModifyTime = DATEDIFF(S,''2000-01-01 00:00:00'', Update_time) - 28800 where Update_time >= ''2000-01-01 00:00:00''')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('ProductUnit') and name='FModifyTime')\r\n" +
                            "begin\r\n" +
                                "alter table ProductUnit add FModifyTime bigint\r\n" +
                                "exec('Update ProductUnit set FModifyTime = 0')\r\n" +
                                "exec('Update ProductUnit set FModifyTime = DATEDIFF(S,''2000-01-01 00:00:00'', Update_time) - 28800 where Update_time >= ''2000-01-01 00:00:00''')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('B_ClassInfo') and name='FModifyTime')\r\n" +
                            "begin\r\n" +
                                "alter table B_ClassInfo add FModifyTime bigint\r\n" +
                                "exec('Update B_ClassInfo set FModifyTime = 0')\r\n" +
                                "exec('Update B_ClassInfo set FModifyTime = DATEDIFF(S,''2000-01-01 00:00:00'', Update_time) - 28800 where Update_time >= ''2000-01-01 00:00:00''')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('VIP_PileRule') and name='FModifyTime')\r\n" +
                            "begin\r\n" +
                                "alter table VIP_PileRule add FModifyTime bigint\r\n" +
                                "exec('Update VIP_PileRule set FModifyTime = 0')\r\n" +
                                "exec('Update VIP_PileRule set FModifyTime = DATEDIFF(S,''2000-01-01 00:00:00'', Update_time) - 28800 where Update_time >= ''2000-01-01 00:00:00''')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('t_FL_RebateConvert') and name='FModifyTime')\r\n" +
                            "begin\r\n" +
                                "alter table t_FL_RebateConvert add FModifyTime bigint\r\n" +
                                "exec('Update t_FL_RebateConvert set FModifyTime = 0')\r\n" +
                                "exec('Update t_FL_RebateConvert set FModifyTime = DATEDIFF(S,''2000-01-01 00:00:00'', Update_time) - 28800 where Update_time >= ''2000-01-01 00:00:00''')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('VIP_Group') and name='FTimeID')\r\n" +
                            "begin\r\n" +
                                "alter table VIP_Group add FTimeID int\r\n" +
                                "exec('Update VIP_Group set FTimeID = 0')\r\n" +
                            "end\r\n" +
                            "if exists(select VIP_InterID from VIP_UserInfo where VIP_InterID = 0)\r\n" +
                            "begin\r\n" +
                                "delete from VIP_UserInfo where VIP_InterID = 0\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('ProductK') and name='IsStorage')\r\n" +
                            "begin\r\n" +
                                "alter table ProductK add IsStorage int\r\n" +
                                "exec('Update ProductK set IsStorage = 1')\r\n" +
                            "end\r\n" +
                            "if exists(select * from syscolumns WHERE (id = OBJECT_ID('handlers')) AND (name = 'password') AND (length < 500))\r\n" +
                            "begin\r\n" +
                                "alter table handlers alter column password varchar(500)\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFCardReaderID')\r\n" +
                            "begin\r\n" +
                                "alter table Parameter_Pos add mFCardReaderID int\r\n" +
                                "exec('Update Parameter_Pos set mFCardReaderID = 0')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFGetVipPhone')\r\n" +
                            "begin\r\n" +
                                "alter table Parameter_Pos add mFGetVipPhone int\r\n" +
                                "exec('Update Parameter_Pos set mFGetVipPhone = 0')\r\n" +
                            "end";
            // Stores the first script's outcome; nothing acts on it until the second script has
            // also been sent.
            erroStr = DataHelperLocal.ExecuteSQL(strSql);

            // A first-script failure is only reported here, not returned, so the second script
            // still runs. Only a message longer than one character is shown.
            if (erroStr.Length > 1)
                MessageBox.Show("错误：" + erroStr);

            // Inserts B_UpdateTimeEx row 16 for ProductBrand only when it is missing. The insert
            // writes FModifyTime, a column the first script adds, so this part fails if that
            // script did not complete. The Pr_LargessMx block, gated only on mFTmp_mFQty, also
            // adds mFInterID and mghdwID to t_FL_LargessSome. The FIntegralFlag block adds columns
            // to both Pr_PosK and Parameter_Pos and fills both with one Exec. mFBillPrintPcs
            // starts at 1, and the other filled columns start at 0.
            strSql = "if not exists(SELECT * FROM B_UpdateTimeEx WHERE (FItemID = 16))\r\n" +
                            "begin\r\n" +
                                "Insert into B_UpdateTimeEx(FItemID,FTableName,FLastID,FLastTime,FModifyTime)\r\n" +
                                "values(16,'ProductBrand',0,'1900-01-01',0)\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('ProductBrand') and name='FModifyTime')\r\n" +
                            "begin\r\n" +
                                "alter table ProductBrand add FModifyTime bigint\r\n" +
                                "exec('Update ProductBrand set FModifyTime = 0')\r\n" +                    
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('t_SC_CheckOrder') and name='FEmpID')\r\n" +
                            "begin\r\n" +
                                "alter table t_SC_CheckOrder add FEmpID int\r\n" +                                   
                                "alter table t_SC_CheckOrder add FEmpName varchar(50)\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFBrokenNetCls')\r\n" +
                            "begin\r\n" +
                                "alter table Parameter_Pos add mFBrokenNetCls int\r\n" +
                                "exec('Update Parameter_Pos set mFBrokenNetCls = 0')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFReduceType')\r\n" +
                            "begin\r\n" +
                                "alter table Parameter_Pos add mFReduceType int\r\n" +                                   
                                "exec('Update Parameter_Pos set mFReduceType = 0')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('ProductK') and name='mghdwID')\r\n" +
                            "begin\r\n" +
                                "alter table ProductK add mghdwID int\r\n" +                                   
                                "exec('Update ProductK set mghdwID = 0')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Pr_LargessMx') and name='mFTmp_mFQty') \r\n" +
                            "begin\r\n" +
                                        "alter table Pr_LargessMx add mFTmp_mFQty decimal(18,4)\r\n" +
                                        "alter table Pr_LargessMx add mFTmp_mFActualAmount decimal(18,4)\r\n" +
                                        "alter table Pr_LargessMx add mFTmp_mFInterID int\r\n" +
                                        "alter table t_FL_LargessSome add mFInterID int\r\n" +
                            "alter table t_FL_LargessSome add mghdwID int\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('t_FL_LargessSome') and name='FLgBillID') \r\n" +
                            "begin\r\n" +
                                        "alter table t_FL_LargessSome add FLgBillID int\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('t_FL_LargessMade') and name='mghdwID') \r\n" +
                            "begin\r\n" +
                                        "alter table t_FL_LargessMade add mghdwID int\r\n" +
                            "alter table t_FL_LargessMade add FLgBillID int\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Pr_LargessMx') and name='mFTmp_mFAmount') \r\n" +
                            "begin\r\n" +
                                        "alter table Pr_LargessMx add mFTmp_mFAmount decimal(18,4)\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Pr_LargessMx') and name='mFTmp_mFEntryNo') \r\n" +
                            "begin\r\n" +
                                        "alter table Pr_LargessMx add mFTmp_mFEntryNo int\r\n" +
                            "alter table Pr_LargessMx add mFTmp_mFLgFlag int\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Pr_PosK') and name='FBatchID') \r\n" +
                            "begin\r\n" +
                            "alter table Pr_PosK add FBatchID int\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Pr_PosK') and name='FIntegralFlag') \r\n" +
                            "begin\r\n" +
                            "alter table Pr_PosK add FIntegralFlag int\r\n" +
                            "alter table Parameter_Pos add mFIntegralFlag int\r\n" +
                            "exec('Update Pr_PosK set FIntegralFlag = 0 Update Parameter_Pos set mFIntegralFlag = 0')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter') and name='mFMallBillID') \r\n" +
                            "begin\r\n" +
                            "alter table Parameter add mFMallBillID int\r\n" +
                            "alter table Parameter add mFMallBillPrinFlag int\r\n" +
                             "exec('Update Parameter set mFMallBillID = 0,mFMallBillPrinFlag = 0')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFMallPrinFlag') \r\n" +
                            "begin\r\n" +
                            "alter table Parameter_Pos add mFMallPrinFlag bit\r\n" +
                            "exec('Update Parameter_Pos set mFMallPrinFlag = 0')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFBillPrintPcs') \r\n" +
                            "begin\r\n" +
                            "alter table Parameter_Pos add mFBillPrintPcs int\r\n" +
                                "exec('Update Parameter_Pos set mFBillPrintPcs = 1')\r\n" +
                            "end";

            // Appends the second script's text to the first's. An error from either script
            // therefore fails the check below, and a first-script error appears again in this
            // dialog.
            erroStr += DataHelperLocal.ExecuteSQL(strSql);
            if (erroStr != "")
            {
                MessageBox.Show(erroStr, "数据升级出错:");
                // FLastID stays at its earlier value, so both scripts are sent again next time and
                // their guards skip whatever they already finished.
                return false;
            }
            strSql = string.Format("Update AutoID Set FLastID = {0} where FName = 'PosDBVersion'", mVersion);
            DataHelperLocal.ExecuteSQL(strSql);
            return true;
        }

        /// <summary>
        /// Step 20180810. One script creates VIP_TimeInfo and AutoUpdate, adds
        /// Parameter_Pos.PrinNullRowsH, ProductUnit.FUnitType and temporary Pr_LargessK columns,
        /// and adds t_FL_LargessSome.mFLgQty and mFLgPrice, which pr_GetLargessPack reads and
        /// writes.
        /// </summary>
        public bool Exe20180810(int mVersion)
        {
            string erroStr = "";
            // VIP_TimeInfo is created and keyed on FItemID through two Exec strings inside the IF.
            // The ALTER of Pr_LargessK.PLKprje to decimal(18,4) has no guard and runs whenever
            // this step runs. ProductUnit.FUnitType is NOT NULL DEFAULT 0, so existing units get 0
            // when it is added. The temporary Pr_LargessK columns are all added under a test on
            // FTmp_FInterID alone. FTmp_FQty and FTmp_FAmount are nullable, so their default of 0
            // reaches only rows inserted later, and existing rows hold NULL.
            string strSql = "\r\n" +
                            "if not exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[VIP_TimeInfo]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n" +
                            "begin\r\n" +
                "	                exec('CREATE TABLE [dbo].[VIP_TimeInfo] (\r\n" +
		                            "[FItemID] [int] NOT NULL ,\r\n" +
		                            "[FClassID] [int] NULL ,\r\n" +
		                            "[FNumber] [varchar] (50) ,\r\n" +
		                            "[FName] [varchar] (50),\r\n" +
		                            "[FGoodID] [int] NULL ,\r\n" +
		                            "[FSaveDay] [int] NULL ,\r\n" +
		                            "[FQty] [decimal](18, 4) NULL ,\r\n" +
		                            "[FGiveQty] [decimal](18, 4) NULL ,\r\n" +
		                            "[FAmount] [decimal](18, 4) NULL ,\r\n" +
		                            "[FGiveAmount] [decimal](18, 4) NULL ,\r\n" +
		                            "[FUniqueFlag] [int] NULL ,\r\n" +
		                            "[FModifyTime] [bigint] NULL ,\r\n" +
		                            "[FRemark] [nchar] (10)) ON [PRIMARY]')\r\n" +
                "	                exec('ALTER TABLE [dbo].[VIP_TimeInfo] ADD CONSTRAINT [PK_VIP_TimeInfo] PRIMARY KEY  CLUSTERED ([FItemID])  ON [PRIMARY]')\r\n" +
                            "end\r\n" +


                            "if not exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[AutoUpdate]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n" +
                            "begin\r\n" +
                                "CREATE TABLE [dbo].[AutoUpdate] (\r\n" +
                                        "[FItemID] [int] IDENTITY (1, 1) NOT NULL ,\r\n" +
                                        "[FName] [varchar] (50) NULL ,\r\n" +
                                        "[FLastID] [int] NULL \r\n" +
                                ") ON [PRIMARY]\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='PrinNullRowsH')\r\n" +
                                "begin\r\n" +
                                            "alter table Parameter_Pos add PrinNullRowsH int\r\n" +
                                "exec('Update Parameter_Pos set PrinNullRowsH = 0')	\r\n" +
                                "end\r\n" +
                                "if not exists(select * from syscolumns where id=object_id('ProductUnit') and name='FUnitType')\r\n" +
                                "begin\r\n" +
                                            "alter table ProductUnit add FUnitType int not null default 0  	\r\n" +

                                "end\r\n" +
                        "alter table Pr_LargessK alter column PLKprje decimal(18,4)\r\n" +

                        "if not exists(select * from syscolumns where id=object_id('t_FL_LargessSome') and name='mFLgQty') \r\n" +
                        "begin\r\n" +
                        "	alter table t_FL_LargessSome add mFLgQty decimal(18,4) default 0  \r\n" +
                        "	alter table t_FL_LargessSome add mFLgPrice decimal(18,4) default 0  \r\n" +
                        "end\r\n" +
                        "if not exists(select * from syscolumns where id=object_id('Pr_LargessK') and name='FTmp_FInterID') \r\n" +
                        "begin\r\n" +
                        "	alter table Pr_LargessK add FTmp_FInterID int\r\n" +
                        "	alter table Pr_LargessK add FTmp_FQty decimal(18,4) default 0  \r\n" +
                        "	alter table Pr_LargessK add FTmp_FAmount decimal(18,4) default 0  \r\n" +
                        "	alter table Pr_LargessK add FTmp_FLgFlag int\r\n" +
                        "	alter table Pr_LargessK add FTmp_FConvert int\r\n" +
                        "end";

            // A failure leaves FLastID below 20180810, so the whole script, including the
            // unguarded PLKprje change, is sent again on the next upgrade.
            erroStr = DataHelperLocal.ExecuteSQL(strSql);
            if (erroStr != "")
            {
                MessageBox.Show(erroStr, "数据升级出错:");
                return false;
            }
            strSql = string.Format("Update AutoID Set FLastID = {0} where FName = 'PosDBVersion'", mVersion);
            DataHelperLocal.ExecuteSQL(strSql);
            return true;
        }

        public bool Exe20190326(int mVersion)
        {
            string erroStr = "";
            // ALTER PROCEDURE must be alone in its batch and cannot sit directly inside IF, so the
            // body runs as an Exec string; any quote added to the body would have to be doubled.
            // The marker row GetClassData20190326 is inserted only after that Exec, so a rerun
            // skips the ALTER. In the body, FGoodsCount is the number of lines with mFPOSType 1
            // minus the number with -1, so 12 and 2 give 10. FDate_End becomes the latest bill
            // time, or the current time when the shift has no bills.
            string strSql = "\r\n" +
                "if not exists(SELECT * FROM AutoID  where FName ='GetClassData20190326') begin\r\n" +
    	        "exec('ALTER PROCEDURE [dbo].[pr_GetClassData]\r\n" +
		        "@mClassID Integer\r\n" +
		        "as \r\n" +
		        "begin\r\n" +
			        "Set NoCount On \r\n" +
			        "Create Table #DATA1 (FIndex int IDENTITY (1, 1) NOT NULL ,\r\n" +
				        "FClassBillNo varchar(20) null,\r\n" +
				        "FClassName varchar(50) null,\r\n" +
				        "FDate_Begin Datetime null,\r\n" +
				        "FDate_End Datetime null,\r\n" +
				        "FBillCount smallint not null Default(0),\r\n" +
				        "FBillCountRt smallint not null Default(0),\r\n" +
				        "FHanderNumber varchar(20) null,\r\n" +
				        "FHanderName varchar(20) null,\r\n" +
				        "BeginBoxMoney decimal(19, 4) not null default(0),\r\n" +
				        "FAmountTotal decimal(19, 4) not null default(0), \r\n" +
				        "FRealAmount_Pay1 decimal(19, 4) not null default(0),\r\n" +
				        "FRealAmount_Pay2 decimal(19, 4) not null default(0),\r\n" +
				        "FRealAmount_Pay3 decimal(19, 4) not null default(0),\r\n" +
				        "FRealAmount_Pay4 decimal(19, 4) not null default(0),\r\n" +
				        "FRealAmount_Pay5 decimal(19, 4) not null default(0),\r\n" +
				        "FRealAmount_Pay6 decimal(19, 4) not null default(0),\r\n" +
				        "FRealAmountTotal decimal(19, 4) not null default(0),\r\n" +
				        "FDisAmountTotal decimal(19, 4) not null default(0),	\r\n" +
				        "FReduceAmount decimal(19, 4) not null default(0),	\r\n" +
				        "FReduceAmountTotal decimal(19, 4) not null default(0),\r\n" +
				        "FReturnDataTotal decimal(19, 4) not null default(0),\r\n" +
				        "FVIPSpareAmount decimal(19, 4) not null default(0),\r\n" +
				        "FDatatype smallint not null Default(0),FClassID int,\r\n" +
				        "FGoodsCount int not null Default(0))\r\n" +

			        "Insert into #DATA1(FClassBillNo,FClassName,FDate_Begin,FDate_End,FBillCount,FBillCountRt,\r\n" +
			        "FHanderNumber,FHanderName,FAmountTotal,FRealAmountTotal,FDisAmountTotal,FReduceAmount,FReduceAmountTotal,BeginBoxMoney,FVIPSpareAmount,FClassID)\r\n" +
			        "SELECT Pr_PosClass.ClassBillNo AS FClassBillNo, \r\n" +
				        "B_ClassInfo.FClassName AS FClassName, Pr_PosClass.BeginTime AS FDate_Begin, \r\n" +
				        "Pr_PosClass.EndTime AS FDate_End, ISNULL(COUNT(Pr_PosK.PBillNo), 0) \r\n" +
				        "AS FBillCount,0 as FBillCountRt, handlers.hazdm AS FHanderNumber, \r\n" +
				        "handlers.hamc AS FHanderName, ISNULL(SUM(Pr_PosK.PAmount), 0) \r\n" +
				        "AS FAmountTotal, ISNULL(SUM(Pr_PosK.PRealAmount), 0) AS FRealAmountTotal, \r\n" +
				        "ISNULL(SUM(Pr_PosK.PDisAmount), 0) AS FDisAmountTotal, \r\n" +
				        "ISNULL(SUM(Pr_PosK.PReduceAmount), 0) AS FReduceAmount, \r\n" +
				        "ISNULL(SUM(Pr_PosK.PDisAmount + Pr_PosK.PReduceAmount), 0) \r\n" +
				        "AS FReduceAmountTotal,ISNULL(Pr_PosClass.FBoxBeginAmount,0) AS BeginBoxMoney,ISNULL(Pr_PosClass.FVIPSpareAmount,0) AS FVIPSpareAmount,@mClassID\r\n" +
			        "FROM Pr_PosClass LEFT OUTER JOIN\r\n" +
				        "B_ClassInfo ON \r\n" +
				        "Pr_PosClass.mClassItemID = B_ClassInfo.FItemID LEFT OUTER JOIN\r\n" +
				        "handlers ON Pr_PosClass.CLczyID = handlers.haID LEFT OUTER JOIN\r\n" +
				        "Pr_PosK ON Pr_PosClass.KInterID = Pr_PosK.mClassID\r\n" +
			        "WHERE (Pr_PosClass.KInterID = @mClassID)\r\n" +
			        "GROUP BY Pr_PosClass.ClassBillNo, B_ClassInfo.FClassName, Pr_PosClass.BeginTime, \r\n" +
				        "Pr_PosClass.EndTime, handlers.hazdm, handlers.hamc,Pr_PosClass.FBoxBeginAmount,FVIPSpareAmount\r\n" +
			        "--统计金额\r\n" +

			        "-->>统计记录数\r\n" +
			        "Declare @mCount1 int\r\n" +
			        "Declare @mCount2 int\r\n" +
			        "SELECT @mCount1=COUNT(Pr_PosMx.MEntryID)\r\n" +
			        "FROM Pr_PosK INNER JOIN\r\n" +
				        "Pr_PosMx ON Pr_PosK.KInterID = Pr_PosMx.MInterID\r\n" +
			        "where Pr_PosK.mClassID = @mClassID and Pr_PosMx.mFPOSType = 1\r\n" +
			        "SELECT @mCount2=COUNT(Pr_PosMx.MEntryID)\r\n" +
			        "FROM Pr_PosK INNER JOIN\r\n" +
				        "Pr_PosMx ON Pr_PosK.KInterID = Pr_PosMx.MInterID\r\n" +
			        "where Pr_PosK.mClassID = @mClassID and Pr_PosMx.mFPOSType = -1\r\n" +
			        "Update #DATA1 set FGoodsCount = @mCount1-@mCount2\r\n" +
			        "-->>统计记录数\r\n" +

			        "Create Table #DATA_PayList (mpayid smallint not null Default(0),\r\n" +
				        "mpayname varchar(20) null,\r\n" +
				        "mpay_Je decimal(19, 4) not null default(0))\r\n" +
			        "Insert into #DATA_PayList(mpayid,mpayname,mpay_Je)\r\n" +
			        "SELECT mpayid, mpayname, mpay_Je FROM dbo.PayTypeInfo ORDER BY mpayid\r\n" +

			        "Create Table #DATA_PosPay (mPOS_PayID smallint not null Default(0),\r\n" +
				        "mPayAmount decimal(19, 4) not null default(0))\r\n" +
			        "Insert into #DATA_PosPay(mPOS_PayID,mPayAmount)\r\n" +
			        "SELECT dbo.Pr_PosPay.POS_PayID as mPOS_PayID, SUM(dbo.Pr_PosPay.POS_PayJe) AS mPayAmount\r\n" +
			        "FROM dbo.Pr_PosPay INNER JOIN\r\n" +
				        "dbo.Pr_PosK ON dbo.Pr_PosPay.MInterID = dbo.Pr_PosK.KInterID\r\n" +
			        "WHERE (dbo.Pr_PosK.mClassID = @mClassID)\r\n" +
			        "GROUP BY dbo.Pr_PosPay.POS_PayID\r\n" +

			        "--会员卡消费\r\n" +
			        "Declare @FCardAmt Decimal(18,4)\r\n" +
			        "Set @FCardAmt = 0\r\n" +

			        "if exists(Select mFClassBillType from Parameter_Pos where mFClassBillType = 1)\r\n" +
			        "begin\r\n" +
				        "Insert into #DATA_PosPay(mPOS_PayID,mPayAmount)\r\n" +
				        "SELECT a.FPayTypeID,SUM(a.mActualAmount) AS FRealAmount\r\n" +
				        "FROM dbo.VIP_SpareJe AS a \r\n" +
				        "WHERE (a.mDatatype = 1 or a.mDatatype = 3) AND (a.mClassID = @mClassID)\r\n" +
				        "GROUP BY a.FPayTypeID\r\n" +
			        "end\r\n" +

			        "Select mPOS_PayID,Sum(mPayAmount) as mPayAmount INTO #DATA_AllPay from #DATA_PosPay Group by  mPOS_PayID \r\n" +

			        "UPDATE #DATA_PayList\r\n" +
			        "SET #DATA_PayList.mpay_Je = #DATA_AllPay.mPayAmount\r\n" +
			        "FROM #DATA_PayList INNER JOIN\r\n" +
			        "#DATA_AllPay ON #DATA_PayList.mpayid = #DATA_AllPay.mPOS_PayID\r\n" +

			        "--往#Data1添加付款方式\r\n" +
			        "Declare @i int\r\n" +
			        "Declare @payID int\r\n" +
			        "Declare @payName Varchar(30)\r\n" +
			        "Declare @payAmount decimal(19, 4)\r\n" +

			        "SET @i = 1\r\n" +
			        "Declare Data_cursor CURSOR FOR\r\n" +
			        "Select mpayid,mpayname,mpay_je from #DATA_PayList Order by mpayid\r\n" +
			        "Open  Data_cursor\r\n" +
			        "Fetch From Data_cursor Into @payID,@payName,@payAmount\r\n" +
			        "WHILE @@FETCH_STATUS = 0\r\n" +
			        "begin\r\n" +
				        "if @I = 1 \r\n" +
					        "Update #DATA1 set FRealAmount_Pay1 =@payAmount\r\n" +
				        "else if @I = 2\r\n" +
					        "Update #DATA1 set FRealAmount_Pay2 =@payAmount\r\n" +
				        "else if @I = 3\r\n" +
					        "Update #DATA1 set FRealAmount_Pay3 =@payAmount\r\n" +
				        "else if @I = 4\r\n" +
					        "Update #DATA1 set FRealAmount_Pay4 =@payAmount\r\n" +
				        "else if @I = 5\r\n" +
					        "Update #DATA1 set FRealAmount_Pay5 =@payAmount\r\n" +
				        "else if @I = 6\r\n" +
					        "Update #DATA1 set FRealAmount_Pay6 =@payAmount\r\n" +
				        "select @i = @i+1\r\n" +
				        "Fetch From Data_cursor Into @payID,@payName,@payAmount\r\n" +
			        "end\r\n" +
			        "Close Data_cursor\r\n" +
			        "DEALLOCATE Data_cursor\r\n" +
			        "--select * from #DATA_PayList\r\n" +
			        "Drop table #DATA_PosPay\r\n" +
			        "drop table #DATA_PayList\r\n" +
			        "Declare @mLastBillTime Datetime\r\n" +
			        "SELECT @mLastBillTime = Max(PPOSTime) FROM dbo.Pr_PosK where mClassID = @mClassID\r\n" +
			        "IF  @mLastBillTime is null \r\n" +
				        "set  @mLastBillTime  =Getdate()\r\n" +
			        "Update #DATA1 set Fdate_end = @mLastBillTime\r\n" +
			        "--总单数\r\n" +
			        "Declare @BillCount int\r\n" +
			        "Select @BillCount = COUNT(Pr_PosK.KInterID)\r\n" +
			        "FROM Pr_PosK WHERE (mClassID = @mClassID)\r\n" +
			        "Update #DATA1 set FBillCount = @BillCount\r\n" +
			        "--总单数\r\n" +
			        "--总退单数\r\n" +
			        "Select @BillCount = COUNT(Pr_PosK.KInterID)\r\n" +
			        "FROM Pr_PosK WHERE (PRealAmount < 0)  and (mClassID = @mClassID)\r\n" +
			        "Update #DATA1 set FBillCountRt = @BillCount\r\n" +
			        "--总退单数\r\n" +
			        "--退货金额\r\n" +
			        "Declare @ReturnAmt Decimal(18,4)\r\n" +
			        "Select @ReturnAmt = Sum(Pr_PosK.PRealAmount)\r\n" +
			        "FROM Pr_PosK WHERE (PRealAmount < 0) and (mClassID = @mClassID)\r\n" +
			        "Update #DATA1 set FReturnDataTotal = isNull(@ReturnAmt,0)\r\n" +
			        "--退货金额\r\n" +
			        "Update #DATA1 set FReturnDataTotal = isNull(@ReturnAmt,0)\r\n" +
			        "--退货金额\r\n" +
			        "select #DATA1.*,b.*,#DATA1.BeginBoxMoney+#DATA1.FRealAmountTotal as FAllAmount from #DATA1 LEFT OUTER JOIN\r\n" +
				        "(SELECT PayTypeInfo.mpayid, PayTypeInfo.mpayname, \r\n" +
					        "SUM(#DATA_AllPay.mPayAmount) AS mPayAmount, @mClassID as mClassID\r\n" +
				        "FROM #DATA_AllPay INNER JOIN\r\n" +
					        "PayTypeInfo ON #DATA_AllPay.mPOS_PayID = PayTypeInfo.mpayid\r\n" +
				        "GROUP BY PayTypeInfo.mpayid, PayTypeInfo.mpayname) \r\n" +
			        "b ON #DATA1.FClassID = b.mClassID\r\n" +

			        "drop table #DATA1\r\n" +
			        "drop table #DATA_AllPay\r\n" +
                "end')\r\n" +
	            "Insert into AutoID(FName,FLastID) values('GetClassData20190326',0)\r\n" +
                "end";
            // When the marker row already exists, the script does nothing and succeeds, so FLastID
            // still advances to 20190326.
            erroStr = DataHelperLocal.ExecuteSQL(strSql);
            if (erroStr != "")
            {
                MessageBox.Show(erroStr, "数据升级出错:");
                return false;
            }
            strSql = string.Format("Update AutoID Set FLastID = {0} where FName = 'PosDBVersion'", mVersion);
            DataHelperLocal.ExecuteSQL(strSql);
            return true;
        }

        /// <summary>
        /// Step 20190822. Two scripts: the first adds many columns, a TRService row, a
        /// B_UpdateTimeEx row and the ProductDetail table; the second adds and back-fills
        /// Pr_PosClass.FBillCount. Errors from both are concatenated, and any error fails the step
        /// after both have run.
        /// </summary>
        public bool Exe20190822(int mVersion)
        {
            string erroStr = "";
            // Several blocks change a table other than the one they test. The
            // t_UserRights.FUploadFlag test also adds three t_UserLog columns and deletes log rows
            // with the keys mDeleteARow, mCancelOrder and mHanguppOrder. FOffWorkUpFlag copies
            // FOffWorkFlag for the values 1 and 0 only, so other values stay NULL. FUpLoadFlag
            // becomes 1 only where K_UpBz is 1. Parameter.mFSignInPosDate starts 365 days before
            // the current time. PayTypeInfo.FDeleted is set to 1 on every existing pay type, and
            // PLMxspace and hamc are widened only at the lengths tested.
            string strSql = "  \r\n" +
                            "if not exists(select * from syscolumns where id=object_id('VIP_UserInfo') and name='FMallMemberID')\r\n" +
                            "begin\r\n" +
                "	            alter table VIP_UserInfo add FMallMemberID bigint 	\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFMallBillFlag')\r\n" +
                            "begin\r\n" +
                "	            alter table Parameter_Pos add mFMallBillFlag bit\r\n" +
                                "exec('Update Parameter_Pos set mFMallBillFlag = 0')	\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('t_FL_LargessSome') and name='mFConvert') \r\n" +
                            "begin\r\n" +
                "	            alter table t_FL_LargessSome add mFConvert int\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Pr_LargessMx') and name='mFItemType') \r\n" +
                            "begin\r\n" +
                "	            alter table Pr_LargessMx add mFItemType smallint default 0  \r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('t_FL_LargessMade') and name='mFInterID') \r\n" +
                            "begin\r\n" +
                "	            alter table t_FL_LargessMade add mFInterID int \r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFSelLgType')\r\n" +
                            "begin\r\n" +
                "	            alter table Parameter_Pos add mFSelLgType smallint\r\n" +
                                "exec('Update Parameter_Pos set mFSelLgType = 0')	\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFSelPayType')\r\n" +
                            "begin\r\n" +
                "	            alter table Parameter_Pos add mFSelPayType smallint\r\n" +
                                "exec('Update Parameter_Pos set mFSelPayType = 0')	\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter') and name='mFSignInPosDate') \r\n" +
                            "begin\r\n" +
                                "alter table Parameter add mFSignInPosDate datetime\r\n" +
                                "exec('Update Parameter set mFSignInPosDate = GetDate()-365')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from TRService where FItemID= 10)\r\n" +
                            "begin\r\n" +
                "	            INSERT INTO TRService(FItemID, FInterfaceNo, FItemName, FServiceName)\r\n" +
                                "VALUES (10, '1010', '10,银行POS机支付', '银行POS机支付')	\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('t_UserRights') and name='FUploadFlag') \r\n" +
                            "begin\r\n" +
                                "alter table t_UserRights add FUploadFlag smallint\r\n" +
                                "exec('Update t_UserRights set FUploadFlag = 0')\r\n" +
                                "alter table t_UserLog add FContent varchar(5000)\r\n" +
                                "alter table t_UserLog add FUploadFlag smallint\r\n" +
                                "alter table t_UserLog add FBatchID int\r\n" +
                                "DELETE FROM t_UserLog WHERE (FKey = 'mDeleteARow') OR (FKey = 'mCancelOrder') OR (FKey = 'mHanguppOrder')\r\n" +
                            "end\r\n" +
                            "if not exists(SELECT * FROM B_UpdateTimeEx WHERE (FItemID = 18))\r\n" +
                            "begin\r\n" +
                                "Insert into B_UpdateTimeEx(FItemID,FTableName,FLastID,FLastTime,FModifyTime)\r\n" +
                                "values(18,'ProductImg',0,'1900-01-01',0)\r\n" +
                            "end\r\n" +
                            "if not exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[ProductDetail]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n" +
                            "begin\r\n" +
                    "CREATE TABLE [dbo].[ProductDetail] (\r\n" +
		                    "[FGoodsID] [int] NOT NULL,\r\n" +
		                    "[FImgUrl] varchar(200) NULL,\r\n" +
                            "[FImgModifyTime] bigint NULL\r\n" +
                        ")\r\n" +
                            "exec('ALTER TABLE [dbo].[ProductDetail] ADD \r\n" +
	                            "CONSTRAINT [PK_ProductDetail] PRIMARY KEY  CLUSTERED \r\n" +
	                            "([FGoodsID])  ON [PRIMARY]')\r\n" +
                "End\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFSendPayAmt')\r\n" +
                            "begin\r\n" +
                                "alter table Parameter_Pos add mFSendPayAmt smallint\r\n" +
                                "exec('Update Parameter_Pos set mFSendPayAmt = 0')	\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Pr_PosMx') and name='mFPromType')\r\n" +
                            "begin\r\n" +
                                "alter table Pr_PosMx add mFPromType smallint\r\n" +
                                "exec('Update Pr_PosMx set mFPromType = 0')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFGetLargessKey')\r\n" +
                            "begin\r\n" +
                                "alter table Parameter_Pos add mFGetLargessKey smallint\r\n" +
                                "exec('Update Parameter_Pos set mFGetLargessKey = 0')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('PayTypeInfo') and name='FDeleted')\r\n" +
                            "begin\r\n" +
                                "alter table PayTypeInfo add FDeleted smallint\r\n" +
                                "exec('Update PayTypeInfo set FDeleted = 1')\r\n" +
                            "end\r\n" +
                            "if exists(SELECT * FROM syscolumns WHERE (id = OBJECT_ID('Pr_LargessMx')) AND (name = 'PLMxspace') AND (length = 50)) \r\n" +
                            "begin\r\n" +
                                "alter table Pr_LargessMx alter column PLMxspace varchar(200)\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Pr_PosClass') and name='FOffWorkUpFlag')\r\n" +
                            "begin\r\n" +
                                "alter table Pr_PosClass add FOffWorkUpFlag smallint\r\n" +
                                "exec('Update Pr_PosClass set FOffWorkUpFlag = 1 Where FOffWorkFlag = 1')\r\n" +
                                "exec('Update Pr_PosClass set FOffWorkUpFlag = 0 Where FOffWorkFlag = 0')\r\n" +
                            "end\r\n" +
                            "if exists(SELECT * FROM syscolumns WHERE (id = OBJECT_ID('handlers')) AND (name = 'hamc') AND (length < 50)) \r\n" +
                            "begin\r\n" +
                                "alter table handlers alter column hamc varchar(50)\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('DBGridEh_Seek') and name='FHdsHeight')\r\n" +
                            "begin\r\n" +
                                "alter table DBGridEh_Seek add FHdsHeight int\r\n" +
                                "alter table DBGridEh_Seek add FRowHeight int\r\n" +
                                "exec('Update DBGridEh_Seek set FHdsHeight = 30,FRowHeight=36,KFont_Size = 12,MFont_Size=15')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFUpdataType')\r\n" +
                            "begin\r\n" +
                                "alter table Parameter_Pos add mFUpdataType smallint\r\n" +
                                "alter table Parameter_Pos add mFUpdataQty smallint\r\n" +
                                "exec('Update Parameter_Pos set mFUpdataType = 0,mFUpdataQty = 2000')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Pr_PosK') and name='FUpBatchID')\r\n" +
                            "begin\r\n" +
                                "alter table Pr_PosK add FUpBatchID int\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Pr_PosK') and name='FUpLoadFlag')\r\n" +
                            "begin\r\n" +
                                "alter table Pr_PosK add FUpLoadFlag smallint\r\n" +
                                "exec('Update Pr_PosK set FUpLoadFlag = 1 Where K_UpBz = 1')\r\n" +
                            "end";

            // Keeps the first script's text for the final check.
            erroStr += DataHelperLocal.ExecuteSQL(strSql);
            // Shown at once but not returned; the FBillCount script below still runs.
            if (erroStr.Length > 1)
                MessageBox.Show("错误：" + erroStr);

            // Back-fills Pr_PosClass.FBillCount with the number of Pr_PosK bills whose mClassID
            // equals the class's KInterID. The LEFT JOIN plus ISNULL gives 0 to classes without
            // bills; for example, three bills for class 5 give that class the value 3. The UPDATE
            // names the just-added column, so it runs inside Exec.
            strSql = " if not exists(select * from syscolumns where id=object_id('Pr_PosClass') and name='FBillCount')\r\n" +
                            "begin\r\n" +
                                "alter table Pr_PosClass add FBillCount int\r\n" +
                                "Exec('Update Pr_PosClass Set FBillCount =ISNULL(b.FBillCount,0)\r\n" +
                                "FROM dbo.Pr_PosClass LEFT OUTER JOIN\r\n" +
                                "(SELECT mClassID, COUNT(KInterID) AS FBillCount FROM dbo.Pr_PosK\r\n" +
                                "GROUP BY mClassID) AS b ON dbo.Pr_PosClass.KInterID = b.mClassID')\r\n" +
                            "end";

            // Appends to the first result, so a failure in either script reaches the check below.
            erroStr += DataHelperLocal.ExecuteSQL(strSql);
            if (erroStr != "")
            {
                MessageBox.Show(erroStr, "数据升级出错:");
                return false;
            }
            strSql = string.Format("Update AutoID Set FLastID = {0} where FName = 'PosDBVersion'", mVersion);
            DataHelperLocal.ExecuteSQL(strSql);
            return true;
        }

        /// <summary>
        /// Step 20200903. One script makes column changes and creates the VIP_SpareJeUn table.
        /// Among the changes is t_FL_LargessSome.bSourceEntryID, which pr_GetLargessPack reads in
        /// its later form.
        /// </summary>
        public bool Exe20200903(int mVersion)
        {
            string erroStr = "";
            // Printer_COM is set to varchar(300) whenever its length is anything else, larger or
            // smaller. VIP_SpareJeUn is created with its clustered key declared inline. A separate
            // block adds FStockID and FUserID whenever FStockID is absent, whether the table was
            // just created or already existed. mFLgDisFlag becomes smallint only while a join of
            // syscolumns to systypes on xtype still reports the type name bit. FSourceName is
            // filled for every existing member with the fixed text in the Exec.
            string strSql = "\r\n" +
                            "if exists(SELECT * FROM syscolumns WHERE (id = OBJECT_ID('Parameter_Pos')) AND (name = 'Printer_COM') AND (length <> 300)) \r\n" +
                            "begin\r\n" +
                            "alter table Parameter_Pos alter column Printer_COM varchar(300)\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('VIP_UserInfo') and name='FSourceName')\r\n" +
                            "begin\r\n" +
                                "alter table VIP_UserInfo add FSourceName varchar(100)\r\n" +
                                "Exec('Update VIP_UserInfo Set FSourceName = ''不定''')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFAutoDeletePosDays')\r\n" +
                            "begin\r\n" +
                                "alter table Parameter_Pos add mFAutoDeletePosDays int\r\n" +
                                "Exec('Update Parameter_Pos Set mFAutoDeletePosDays = 0')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Pr_PosPay') and name='FVIP_SpareJeID')\r\n" +
                            "begin\r\n" +
                                "alter table Pr_PosPay add FVIP_SpareJeID int\r\n" +
                            "end\r\n" +
                            "if not exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[VIP_SpareJeUn]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)\r\n" +
                            "begin\r\n" +
                    "	exec('CREATE TABLE [dbo].[VIP_SpareJeUn]([KInterID] [int] NOT NULL,[FPay_No] [varchar](50) NULL,\r\n" +
	                    "[FCheckFlag] [smallint] NULL,[FPosItemID] [int] NULL,CONSTRAINT [PK_VIP_SpareJeUn] PRIMARY KEY CLUSTERED \r\n" +
                        "([KInterID] ASC) ON [PRIMARY] ) ON [PRIMARY]')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('VIP_SpareJeUn') and name='FStockID')\r\n" +
                            "begin\r\n" +
                                "alter table VIP_SpareJeUn add FStockID int\r\n" +
                                "alter table VIP_SpareJeUn add FUserID int\r\n" +
                            "end\r\n" +
                            "if exists(select a.name as [column],b.name as ftype from syscolumns a,systypes b\r\n" +
                            "where a.id=object_id('Parameter_Pos') and a.xtype=b.xtype and a.name='mFLgDisFlag' and b.name = 'bit') \r\n" +
                            "begin\r\n" +
                                "alter table Parameter_Pos alter column mFLgDisFlag smallint\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('t_FL_LargessSome') and name='bSourceEntryID') \r\n" +
                            "begin\r\n" +
                                "alter table t_FL_LargessSome add bSourceEntryID int\r\n" +
                            "end";
            // erroStr starts empty, so += here has the same effect as plain assignment.
            erroStr += DataHelperLocal.ExecuteSQL(strSql);
            if (erroStr != "")
            {
                MessageBox.Show(erroStr, "数据升级出错:");
                return false;
            }
            strSql = string.Format("Update AutoID Set FLastID = {0} where FName = 'PosDBVersion'", mVersion);
            DataHelperLocal.ExecuteSQL(strSql);
            return true;
        }

        /// <summary>
        /// Step 20200904. Drops pr_GetLargessPack if it is present, then creates it afresh in a
        /// second batch. Exe20200909 later alters this procedure, so this step must run first.
        /// </summary>
        public bool Exe20200904(int mVersion)
        {
            string erroStr = "";
            // Sent alone because CREATE PROCEDURE must be the first statement of its batch. The
            // type test on P or PC matches both T-SQL and CLR procedures.
            string strSql = "IF  EXISTS (SELECT * FROM dbo.sysobjects WHERE id = object_id(N'[dbo].[pr_GetLargessPack]') AND type in (N'P', N'PC'))\r\n" +
                            "DROP PROCEDURE [dbo].[pr_GetLargessPack]";

            // Holds the drop result for the final check.
            erroStr += DataHelperLocal.ExecuteSQL(strSql);
            // A drop failure is shown and the create is still attempted. The kept text then makes
            // the step fail either way.
            if (erroStr.Length > 1)
                MessageBox.Show("错误：" + erroStr);

            // For batch @mBatchID, the procedure clears allocations in t_FL_LargessSome, untags
            // Pr_LargessMx lines whose required PLMxprsl exceeds their tagged quantity, and marks
            // the Pr_LargessK headers whose count of still-tagged lines reaches BeginJe. A cursor
            // visits those headers from the highest KInterID down. For each, it sets @mConvert to
            // the smallest floor(mFTmp_mFQty / PLMxprsl) over the header's lines and allocates
            // PLMxprsl times that to matching sale lines. Example: needs of 2 and 3 with 5 and 7
            // sold give min(2, 2) = 2, so 4 and 6 are allocated.
            strSql = "CREATE PROCEDURE [dbo].[pr_GetLargessPack]\r\n" +
                    "@mBatchID int\r\n" +
                    "as \r\n" +
                    "begin\r\n" +
                        "Set NoCount On \r\n" +
                        "Declare @mKInterID int\r\n" +
	                    "Declare @mEntryNo int\r\n" +
	                    "Declare @mBillCount int\r\n" +
	                    "Declare @mLargessQty decimal(18,4)\r\n" +
	                    "Declare @mFSaleType int\r\n" +
	                    "Declare @mFItemType int\r\n" +
	                    "Declare @mMaxEntryNo int\r\n" +
	                    "Declare @mConvert int\r\n" +

	                    "Update t_FL_LargessSome set mFLgQty = 0,mFLgFlag = 0,FLgBillID = 0\r\n" +

	                    "Update Pr_LargessMx Set mFTmp_mFInterID = 0 where mFTmp_mFInterID = @mBatchID and PLMxprsl > mFTmp_mFQty\r\n" +
	                    "Update dbo.Pr_LargessK Set FTmp_FInterID = b.mFTmp_mFInterID,EndJe = b.FPosCount,FTmp_FLgFlag = 0\r\n" +
	                    "FROM dbo.Pr_LargessK INNER JOIN\r\n" +
	                    "(SELECT MInterID, mFTmp_mFInterID, COUNT(MEntryID) AS FPosCount FROM dbo.Pr_LargessMx\r\n" +
	                    "WHERE (mFTmp_mFInterID = @mBatchID) GROUP BY MInterID, mFTmp_mFInterID) AS b ON dbo.Pr_LargessK.KInterID = b.MInterID \r\n" +
	                    "Where dbo.Pr_LargessK.BeginJe <= b.FPosCount\r\n" +
	
	                    "Declare Data_cursor CURSOR FOR\r\n" +
	                    "SELECT KInterID,PLKprsl,FSaleType FROM Pr_LargessK Where FTmp_FInterID = @mBatchID and BeginJe <= EndJe\r\n" +
	                    "Group by KInterID,PLKprsl,FSaleType Order by KInterID desc\r\n" +
	                    "Open Data_cursor\r\n" +
	                    "Fetch From Data_cursor Into @mKInterID,@mLargessQty,@mFSaleType\r\n" +
	                    "WHILE @@FETCH_STATUS = 0\r\n" +
	                    "begin\r\n" +
		                    "--套餐基数\r\n" +
		                    "Select @mConvert = MIN(floor(mFTmp_mFQty/PLMxprsl)) from Pr_LargessMx where mFTmp_mFInterID = @mBatchID and MInterID = 	@mKInterID	\r\n" +
	
		                    "Update dbo.t_FL_LargessSome Set mFLgQty = dbo.Pr_LargessMx.PLMxprsl*@mConvert, \r\n" +
		                    "mFLgPrice = dbo.Pr_LargessMx.PLMxprdj,mFLgFlag = 1,FLgBillID = @mKInterID\r\n" +
		                    "FROM dbo.t_FL_LargessSome INNER JOIN\r\n" +
			                    "dbo.Pr_LargessMx ON dbo.t_FL_LargessSome.mEntryNO = dbo.Pr_LargessMx.mFTmp_mFEntryNo \r\n" +
			                    "AND dbo.t_FL_LargessSome.mFItemID = dbo.Pr_LargessMx.MFitemID\r\n" +
		                    "where dbo.Pr_LargessMx.MInterID = @mKInterID and dbo.t_FL_LargessSome.FLgBillID = 0 and mFLgFlag = 0\r\n" +
			
		                    "--选择所有明细商品\r\n" +
		                    "if (@mFSaleType = 0)\r\n" +
		                    "begin\r\n" +
			                    "if exists(Select mEntryNO from t_FL_LargessSome where mFQty < mFLgQty and FLgBillID = @mKInterID)\r\n" +
			                    "begin						\r\n" +
				                    "Update t_FL_LargessSome set FLgBillID = 0,mFLgFlag = 0 where FLgBillID = @mKInterID\r\n" +
			                    "end		\r\n" +
		                    "end else begin\r\n" +
			                    "--判断分组是否都有\r\n" +
			                    "Select @mFItemType = MAX(mFItemType),@mEntryNo = 1 from Pr_LargessMx where MInterID = @mKInterID\r\n" +
			                    "WHILE @mEntryNo <= @mFItemType\r\n" +
			                    "begin					\r\n" +
				                    "if not exists(Select MInterID from Pr_LargessMx where MInterID = @mKInterID and mFItemType = @mEntryNo)\r\n" +
				                    "begin						\r\n" +
					                    "Update t_FL_LargessSome set FLgBillID = 0,mFLgFlag = 0 where FLgBillID = @mKInterID\r\n" +
				                    "end				\r\n" +
				                    "set @mEntryNo = @mEntryNo + 1\r\n" +
			                    "end	\r\n" +
			
			                    "--某个商品的数量不满足，清除整个单据\r\n" +
			                    "if exists(Select mEntryNO from t_FL_LargessSome where mFQty < mFLgQty and FLgBillID = @mKInterID)\r\n" +
			                    "begin						\r\n" +
				                    "Update t_FL_LargessSome set FLgBillID = 0,mFLgFlag = 0 where FLgBillID = @mKInterID\r\n" +
			                    "end				\r\n" +
		                    "end\r\n" +
		
		                    "--套餐基数\r\n" +
		                    "Select @mConvert = MIN(floor(mFQty/mFLgQty)) from t_FL_LargessSome where FLgBillID = @mKInterID and mFLgFlag = 1\r\n" +
		                    "Update t_FL_LargessSome set mFLgQty = mFLgQty*@mConvert where FLgBillID = @mKInterID and mFLgFlag = 1	\r\n" +
		
		                    "-- 有销售数量大于促销数量，分行处理。\r\n" +
		                    "if exists(Select mEntryNO from t_FL_LargessSome where mFQty > mFLgQty and FLgBillID = @mKInterID \r\n" +
		                    "and mFLgFlag = 1 and mFQty > mFLgQty)\r\n" +
		                    "begin\r\n" +
			                    "Update t_FL_LargessSome set mFGroupID = 0\r\n" +
			                    "Select @mMaxEntryNo = MAX(mEntryNo) from t_FL_LargessSome\r\n" +
			                    "Update t_FL_LargessSome set mFGroupID = @mMaxEntryNo where mFQty > mFLgQty and FLgBillID = @mKInterID and mFLgFlag = 1\r\n" +
			
			                    "Select Identity(int,1,1) as FRowID,* Into #temptable From t_FL_LargessSome\r\n" +
			                    "where mFQty > mFLgQty*@mConvert and FLgBillID = @mKInterID and mFLgFlag = 1\r\n" +
			
			                    "--mFDataType=1为新的行\r\n" +
			                    "Insert into dbo.t_FL_LargessSome(mEntryNO, mFItemID, mFQty, mFPrice, mFActualPrice, mFAmount, \r\n" +
			                    "mFActualAmount, mFRealAmt, mFLgFlag, mFDataType, mFInterID, mFConvert, mFLgQty, mFLgPrice,bSourceEntryID,FLgBillID)\r\n" +
			                    "Select FRowID + @mMaxEntryNo as mEntryNO, mFItemID,mFLgQty as mFQty, mFPrice, mFActualPrice, mFAmount, \r\n" +
			                    "mFActualAmount, mFRealAmt, mFLgFlag,1 as mFDataType, mFInterID, mFConvert, mFLgQty, mFLgPrice,bSourceEntryID,FLgBillID\r\n" +
			                    "From #temptable\r\n" +
	        
			                    "drop table #temptable\r\n" +						
			
			                    "--未分配出去的\r\n" +
			                    "Update t_FL_LargessSome set mFQty = mFQty - mFLgQty,FLgBillID = 0,mFLgFlag = 0 \r\n" +
			                    "where mFQty > mFLgQty and mFGroupID = @mMaxEntryNo\r\n" +
		                    "end\r\n" +
		
		                    "Fetch From Data_cursor Into @mKInterID,@mLargessQty,@mFSaleType\r\n" +
	                    "end\r\n" +
	                    "Close Data_cursor\r\n" +
	                    "DEALLOCATE Data_cursor\r\n" +

	                    "select * from t_FL_LargessSome    \r\n" +
                    "end ";

            // Inside the cursor, a header with FSaleType 0 loses all its allocations if any line
            // was allocated more than it sold. For other headers, every mFItemType group from 1 up
            // to the maximum must appear, and a shortfall also clears the header. Lines sold
            // beyond their allocation are split: a copy holding the allocated quantity is inserted
            // with mFDataType 1 and an entry number above the previous maximum, and the original
            // keeps the rest, unallocated. The procedure returns all of t_FL_LargessSome.
            erroStr += DataHelperLocal.ExecuteSQL(strSql);
            if (erroStr != "")
            {
                MessageBox.Show(erroStr, "数据升级出错:");
                // Returning false leaves FLastID below 20200904, so the next upgrade drops and
                // recreates the procedure again.
                return false;
            }
            // Once this is recorded, Exe20200909 is the next step, and it alters this procedure.
            strSql = string.Format("Update AutoID Set FLastID = {0} where FName = 'PosDBVersion'", mVersion);
            DataHelperLocal.ExecuteSQL(strSql);
            return true;
        }

        /// <summary>
        /// Step 20200909. Makes sure t_FL_LargessSome has bSourceEntryID and mFTmp_mFQty, then
        /// rewrites pr_GetLargessPack with ALTER, which needs the procedure that Exe20200904
        /// created.
        /// </summary>
        public bool Exe20200909(int mVersion)
        {
            string erroStr = "";
            // bSourceEntryID may already exist from Exe20200903; the guard turns the repeat into a
            // no-op. mFTmp_mFQty is nullable, so its default of 0 reaches only rows inserted
            // later, and existing rows get NULL.
            string strSql = "if not exists(select * from syscolumns where id=object_id('t_FL_LargessSome') and name='bSourceEntryID') \r\n" +
                                "begin\r\n" +
            	                "alter table t_FL_LargessSome add bSourceEntryID int\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('t_FL_LargessSome') and name='mFTmp_mFQty') \r\n" +
                            "begin\r\n" +
            	                "alter table t_FL_LargessSome add mFTmp_mFQty decimal(18,4) default 0  \r\n" +
                            "end";

            // Neither checked nor shown on its own. The text is combined with the procedure result
            // and judged once at the end, so the ALTER is attempted even if these columns failed.
            erroStr += DataHelperLocal.ExecuteSQL(strSql);

            // The rewritten procedure works on temp copies. #LargessSomeUn mirrors the sale lines
            // with the running totals mFLgQty_AllGet and mFLgQty_This, #LargessSomeGet collects
            // the answer, and the only write to t_FL_LargessSome is the reset at the start. For
            // FSaleType 0 headers, highest KInterID first, every detail line must be tagged with
            // this batch and an entry number. Each line then claims PLMxprsl times @mConvert from
            // the first sale line of its item that has quantity left. If an item has none, the
            // header's claims are cleared, and setting the counter to 99999999 ends the loop while
            // the row count is below that.
            strSql = "ALTER PROCEDURE [dbo].[pr_GetLargessPack]\r\n" +
                "@mBatchID int\r\n" +
                "as \r\n" +
                "begin\r\n" +
                    "Set NoCount On \r\n" +
                    "Declare @mKInterID int\r\n" +
	                "Declare @mConvert int\t\t\r\n" +
	                "Declare @MEntryID int \r\n" +
	                "Declare @mFRowID_Min int\r\n" +
	                "Declare @mFRowID_Max int\r\n" +
	                "Declare @mFItemID int\r\n" +
	                "Declare @PLMxprsl decimal(18,4)\r\n" +
	                "Declare @mFLgPrice decimal(18,4)\r\n" +
	                "Declare @MEntryNo int\r\n" +

	                "--分配置的零售数理表，mFLgQty_This本促销单使用的数量，mFLgQty_All已使用的促销数量\r\n" +
	                "Select mEntryNO, mFItemID, mFQty, mFPrice,mFLgQty,mFLgPrice,CONVERT(decimal(18,4),0) as mFLgQty_AllGet,\r\n" +
	                "CONVERT(decimal(18,4),0) as mFLgQty_This Into #LargessSomeUn From t_FL_LargessSome\r\n" +
		
	                "--已分配的零售数据表\r\n" +
	                "Select Identity(int,1,1) as FEntryID,mEntryNO, mFItemID, mFQty, mFPrice,mFLgQty,mFLgPrice,mFLgFlag,\r\n" +
	                "bSourceEntryID,0 as FLgBillID Into #LargessSomeGet From t_FL_LargessSome where 1 = 0\r\n" +
		
	                "Update t_FL_LargessSome set mFLgQty = 0,mFLgFlag = 0,FLgBillID = 0\r\n" +

	                "Update Pr_LargessMx Set mFTmp_mFInterID = 0,mFTmp_mFLgFlag = 0 \r\n" +
	                "where mFTmp_mFInterID = @mBatchID and PLMxprsl > mFTmp_mFQty\r\n" +
		
	                "Update dbo.Pr_LargessK Set FTmp_FInterID = b.mFTmp_mFInterID,EndJe = b.FPosCount,FTmp_FLgFlag = 0\r\n" +
	                "FROM dbo.Pr_LargessK INNER JOIN\r\n" +
	                "(SELECT MInterID, mFTmp_mFInterID, COUNT(MEntryID) AS FPosCount FROM dbo.Pr_LargessMx\r\n" +
	                "WHERE (mFTmp_mFInterID = @mBatchID) GROUP BY MInterID, mFTmp_mFInterID) AS b ON dbo.Pr_LargessK.KInterID = b.MInterID \r\n" +
	                "Where dbo.Pr_LargessK.BeginJe <= b.FPosCount	\r\n" +
		
	                "-->>>>>>>>>>>选择所有明细商品-FSaleType = 0。\r\n" +
	                "SELECT Identity(int,1,1) as FRowID,MEntryID, PLMxprsl, PLMxprdj,MFitemID, mFTmp_mFQty, mFTmp_mFLgFlag,mFItemType\r\n" +
	                "INTO #Data_LargessMx FROM  dbo.Pr_LargessMx where 1 = 0\r\n" +
		
	                "Declare Data_cursor0 CURSOR FOR\r\n" +
	                "SELECT KInterID FROM Pr_LargessK Where FTmp_FInterID = @mBatchID and BeginJe <= EndJe and FSaleType = 0 and @mBatchID > 0\r\n" +
	                "Group by KInterID Order by KInterID desc\r\n" +
	                "Open Data_cursor0\r\n" +
	                "Fetch From Data_cursor0 Into @mKInterID\r\n" +
	                "WHILE @@FETCH_STATUS = 0\r\n" +
	                "begin	\r\n" +
		                "if not exists(Select MEntryID from Pr_LargessMx \r\n" +
		                "where MInterID = @mKInterID and (isNull(mFTmp_mFEntryNo,0) = 0 or mFTmp_mFInterID <> @mBatchID))\r\n" +
		                "begin						\r\n" +
			                "--套餐基数\r\n" +
			                "Select @mConvert = MIN(floor(mFTmp_mFQty/PLMxprsl)) from Pr_LargessMx \r\n" +
			                "where mFTmp_mFInterID = @mBatchID and MInterID = @mKInterID\r\n" +
			
			                "Delete From #Data_LargessMx\r\n" +
			                "Insert into #Data_LargessMx(MEntryID, PLMxprsl, PLMxprdj, MFitemID, mFTmp_mFQty, mFTmp_mFLgFlag,mFItemType)\r\n" +
			                "Select MEntryID, PLMxprsl, PLMxprdj,MFitemID, 0 as mFTmp_mFQty, 0 as mFTmp_mFLgFlag,mFItemType\r\n" +
			                "From Pr_LargessMx where MInterID = @mKInterID\r\n" +
		
			                "Update #LargessSomeUn set mFLgQty_This = 0\r\n" +
			
			                "Select @mFRowID_Min = MIN(FRowID) from #Data_LargessMx\r\n" +
			                "Select @mFRowID_Max = MAX(FRowID) from #Data_LargessMx\r\n" +
			
			                "--按促销单，循环查询并生成零售明细\r\n" +
			                "while @mFRowID_Min <= @mFRowID_Max\r\n" +
			                "begin\r\n" +
				                "Select @mFItemID = MFitemID,@PLMxprsl = PLMxprsl*@mConvert,@mFLgPrice = PLMxprdj From #Data_LargessMx where FRowID = @mFRowID_Min\r\n" +
				                "if exists(Select * from #LargessSomeUn where mFItemID = @mFItemID and (mFQty > mFLgQty_AllGet))\r\n" +
				                "begin\r\n" +
					                "select Top 1 @MEntryNo = mEntryNO from #LargessSomeUn where mFItemID = @mFItemID and (mFQty > mFLgQty_AllGet)\r\n" +
					
					                "Update #LargessSomeUn set mFLgQty_This = mFLgQty_This + @PLMxprsl,mFLgPrice = @mFLgPrice where mEntryNO = @MEntryNo\r\n" +
					
					                "set @mFRowID_Min = @mFRowID_Min+1\r\n" +
				                "end	else begin\r\n" +
					                "Update #LargessSomeUn set mFLgQty_This = 0\r\n" +
					                "set @mFRowID_Min = 99999999\r\n" +
				                "end\r\n" +
			                "end	\r\n" +
			
			                "if exists(Select * from #LargessSomeUn where mFLgQty_This > 0)\r\n" +
			                "begin\r\n" +
				                "Insert into #LargessSomeGet(mEntryNO, mFItemID, mFQty, mFPrice,mFLgQty,mFLgPrice,mFLgFlag,bSourceEntryID,FLgBillID)\r\n" +
				                "Select mEntryNO, mFItemID, mFLgQty_This, mFPrice,mFLgQty_This,mFLgPrice,1,mEntryNO,@mKInterID from #LargessSomeUn where mFLgQty_This > 0	\r\n" +
				
				                "update #LargessSomeUn set mFLgQty_AllGet = mFLgQty_AllGet + mFLgQty_This where mFLgQty_This > 0		\r\n" +
			                "end				\r\n" +
		                "end\r\n" +
				
		                "Fetch From Data_cursor0 Into @mKInterID\r\n" +
	                "end\r\n" +
	                "Close Data_cursor0\r\n" +
	                "DEALLOCATE Data_cursor0\r\n" +
	
	                "drop table #Data_LargessMx\r\n" +
	                "--<<<<<<<<<<<<<<<<选择所有明细商品-FSaleType = 0。\r\n" +
	
	                "--选择组合明细商品-FSaleType = 1	\r\n" +
	                "SELECT Identity(int,1,1) as FRowID,MEntryID, PLMxprsl, PLMxprdj,MFitemID, mFTmp_mFQty as mFQty_PosUn, mFTmp_mFLgFlag,mFItemType,\r\n" +
	              "CONVERT(decimal(18,4),0) as mFLgQty_AllGet INTO #Data_LargessMx1 FROM  dbo.Pr_LargessMx where 1 = 0	\r\n" +
	
	                "SELECT Identity(int,1,1) as FRowID,MEntryID, PLMxprsl, PLMxprdj,MFitemID, mFTmp_mFQty as mFQty_PosUn, mFTmp_mFLgFlag,mFItemType,\r\n" +
	              "CONVERT(decimal(18,4),0) as mFLgQty_AllGet INTO #Data_LargessMx2 FROM  dbo.Pr_LargessMx where 1 = 0		\r\n" +
	
	                "Declare @MEntryID_1 int\r\n" +
	                "Declare @MEntryID_2 int\r\n" +
	                "Declare @PLMxprsl_1 decimal(18,4)\r\n" +
	                "Declare @PLMxprsl_2 decimal(18,4)\r\n" +
	                "Declare @PLMxprdj_1 decimal(18,4)\r\n" +
	                "Declare @PLMxprdj_2 decimal(18,4)\t\r\n" +
	                "Declare @FItemID_1 int\r\n" +
	                "Declare @FItemID_2 int\t\r\n" +
	                "Declare @MEntryNo_1 int\r\n" +
	                "Declare @MEntryNo_2 int\t\r\n" +
	
	                "Declare Data_cursor1 CURSOR FOR\r\n" +
	                "SELECT KInterID FROM Pr_LargessK Where FTmp_FInterID = @mBatchID and BeginJe <= EndJe and FSaleType = 1 and @mBatchID > 0\r\n" +
	                "Group by KInterID Order by KInterID desc\r\n" +
	                "Open Data_cursor1\r\n" +
	                "Fetch From Data_cursor1 Into @mKInterID\r\n" +
	                "WHILE @@FETCH_STATUS = 0\r\n" +
	                "begin	\r\n" +
		                "Delete From #Data_LargessMx1\r\n" +
		                "Delete From #Data_LargessMx2\r\n" +
		
		                "Insert into #Data_LargessMx1(MEntryID, PLMxprsl, PLMxprdj, MFitemID, mFQty_PosUn, mFTmp_mFLgFlag,mFItemType,mFLgQty_AllGet)\r\n" +
		                "Select MEntryID, PLMxprsl, PLMxprdj,MFitemID, mFTmp_mFQty as mFQty_PosUn, 0 as mFTmp_mFLgFlag ,mFItemType,0 as mFLgQty_AllGet\r\n" +
		                "From Pr_LargessMx where MInterID = @mKInterID and mFTmp_mFInterID = @mBatchID and PLMxprsl <= mFTmp_mFQty and mFItemType = 1\r\n" +
		
		                "Insert into #Data_LargessMx2(MEntryID, PLMxprsl, PLMxprdj, MFitemID, mFQty_PosUn, mFTmp_mFLgFlag,mFItemType,mFLgQty_AllGet)\r\n" +
		                "Select MEntryID, PLMxprsl, PLMxprdj,MFitemID, mFTmp_mFQty as mFQty_PosUn, 0 as mFTmp_mFLgFlag ,mFItemType,0 as mFLgQty_AllGet\r\n" +
		                "From Pr_LargessMx where MInterID = @mKInterID and mFTmp_mFInterID = @mBatchID and PLMxprsl <= mFTmp_mFQty and mFItemType = 2		\r\n" +
	
		                "Update #LargessSomeUn set mFLgQty_This = 0	\r\n" +

		                "while exists(Select * from #Data_LargessMx1) and exists(Select * from #Data_LargessMx2)\r\n" +
		                "begin		\r\n" +
			                "Select @MEntryID_1 = 0,@MEntryID_2 = 0,@PLMxprsl_1 = 0,@PLMxprsl_2 = 0\r\n" +
			                "Select @MEntryID_1 = Min(MEntryID) from #Data_LargessMx1\r\n" +
			                "Select @MEntryID_2 = Min(MEntryID) from #Data_LargessMx2\r\n" +
			                "Select @PLMxprsl_1 =  PLMxprsl,@FItemID_1 = MFitemID,@PLMxprdj_1 = PLMxprdj From #Data_LargessMx1 where MEntryID = @MEntryID_1\r\n" +
			                "Select @PLMxprsl_2 =  PLMxprsl,@FItemID_2 = MFitemID,@PLMxprdj_2 = PLMxprdj From #Data_LargessMx2 where MEntryID = @MEntryID_2	\r\n" +
			
			                "while exists(Select * from #LargessSomeUn where mFItemID = @FItemID_1 and (mFQty - mFLgQty_AllGet - mFLgQty_This >= @PLMxprsl_1))\r\n" +
			                "and exists(Select * from #LargessSomeUn where mFItemID = @FItemID_2 and (mFQty - mFLgQty_AllGet - mFLgQty_This >= @PLMxprsl_2))\r\n" +
			                "begin\r\n" +
				                "Select Top 1 @MEntryNo_1 = mEntryNO from #LargessSomeUn where  mFItemID = @FItemID_1 and (mFQty > mFLgQty_AllGet) \r\n" +
				                "Select Top 1 @MEntryNo_2 = mEntryNO from #LargessSomeUn where  mFItemID = @FItemID_2 and (mFQty > mFLgQty_AllGet) \r\n" +
				
				                "Update #LargessSomeUn set mFLgQty_This = mFLgQty_This + @PLMxprsl_1,mFLgPrice = @PLMxprdj_1 where mEntryNO = @MEntryNo_1 \r\n" +
				                "Update #LargessSomeUn set mFLgQty_This = mFLgQty_This + @PLMxprsl_2,mFLgPrice = @PLMxprdj_2 where mEntryNO = @MEntryNo_2\r\n" +
				
				                "Update #Data_LargessMx1 set mFLgQty_AllGet = mFLgQty_AllGet + @PLMxprsl_1 where MEntryID = @MEntryID_1   \r\n" +
				                "Update #Data_LargessMx2 set mFLgQty_AllGet = mFLgQty_AllGet + @PLMxprsl_2 where MEntryID = @MEntryID_2\r\n" +
			                "end	\r\n" +
			
			                "if not exists(Select * from #LargessSomeUn where mFItemID = @FItemID_1 and (mFQty - mFLgQty_AllGet - mFLgQty_This >= @PLMxprsl_1))\r\n" +
			                "begin\r\n" +
				                "Delete from #Data_LargessMx1 where MEntryID = @MEntryID_1\r\n" +
			                "end\r\n" +
			                "if not exists(Select * from #LargessSomeUn where mFItemID = @FItemID_2 and (mFQty - mFLgQty_AllGet - mFLgQty_This >= @PLMxprsl_2))\r\n" +
			                "begin\r\n" +
				                "Delete from #Data_LargessMx2 where MEntryID = @MEntryID_2\r\n" +
			                "end		\r\n" +
			
			                "Delete from #Data_LargessMx1 where MEntryID = @MEntryID_1 and mFQty_PosUn <= mFLgQty_AllGet  		\r\n" +
			                "Delete from #Data_LargessMx2 where MEntryID = @MEntryID_2 and mFQty_PosUn <= mFLgQty_AllGet	\r\n" +
		                "end	\r\n" +
		
		                "if exists(Select * from #LargessSomeUn where mFLgQty_This > 0)\r\n" +
		                "begin\r\n" +
			                "Insert into #LargessSomeGet(mEntryNO, mFItemID, mFQty, mFPrice,mFLgQty,mFLgPrice,mFLgFlag,bSourceEntryID,FLgBillID)\r\n" +
			                "Select mEntryNO, mFItemID, mFLgQty_This, mFPrice,mFLgQty_This,mFLgPrice,1,mEntryNO,@mKInterID\r\n" +
			                "from #LargessSomeUn where mFLgQty_This > 0	\r\n" +
			
			                "update #LargessSomeUn set mFLgQty_AllGet = mFLgQty_AllGet + mFLgQty_This where mFLgQty_This > 0		\r\n" +
		                "end	\r\n" +
				
		                "Fetch From Data_cursor1 Into @mKInterID\r\n" +
	                "end\r\n" +
	                "Close Data_cursor1\r\n" +
	                "DEALLOCATE Data_cursor1\r\n" +

	
	                "drop table #Data_LargessMx1\r\n" +
	                "drop table #Data_LargessMx2\r\n" +

	                "Insert into #LargessSomeGet(mEntryNO, mFItemID, mFQty, mFPrice,mFLgQty,mFLgPrice,mFLgFlag,bSourceEntryID,FLgBillID)\r\n" +
	                "Select mEntryNO, mFItemID, mFQty - mFLgQty_AllGet as mFQty, mFPrice,0,mFPrice,0,mEntryNO,0\r\n" +
	                "from #LargessSomeUn where mFQty > mFLgQty_AllGet and ISNULL(mFLgQty_AllGet,0) = 0\r\n" +

	                "Select Identity(int,1,1) as FRowID,* Into #LargessSomeUn1\r\n" +
	                "from #LargessSomeUn where mFQty > mFLgQty_AllGet and mFLgQty_AllGet > 0\r\n" +
	
	                "Declare @MaxEntryNo int\r\n" +
	                "Select @MaxEntryNo = MAX(mEntryNO) from #LargessSomeUn\r\n" +
	
	                "Insert into #LargessSomeGet(mEntryNO, mFItemID, mFQty, mFPrice,mFLgQty,mFLgPrice,mFLgFlag,bSourceEntryID,FLgBillID)\r\n" +
	                "Select @MaxEntryNo + FRowID as mEntryNO, mFItemID, mFQty - mFLgQty_AllGet as mFQty, mFPrice,0,mFPrice,0 ,\r\n" +
	                "mEntryNO as bSourceEntryID,0 from #LargessSomeUn1	\r\n" +

	                "select * from #LargessSomeGet Order by mFLgFlag,mEntryNO\r\n" +
	
	                "drop table #LargessSomeUn\r\n" +
	                "drop table #LargessSomeUn1\r\n" +
	                "drop table #LargessSomeGet\r\n" +
                "end  ";
            // For FSaleType 1 headers, the procedure pairs the lowest remaining group-1 and
            // group-2 detail lines and claims one PLMxprsl of each while both items still have
            // that much unclaimed. It drops a detail line once its item runs short or its sold
            // quantity is used up. Untouched sale lines are then returned whole with flag 0.
            // Partly claimed lines return their remainder under new entry numbers, MAX(mEntryNO)
            // plus the row number, with bSourceEntryID pointing back: with a maximum of 4, two
            // such lines become 5 and 6. Rows come out ordered by mFLgFlag, then mEntryNO.
            erroStr += DataHelperLocal.ExecuteSQL(strSql);
            if (erroStr != "")
            {
                // Reached when either the column script or the ALTER failed; both are sent again
                // on the next upgrade.
                MessageBox.Show(erroStr, "数据升级出错:");
                return false;
            }
            strSql = string.Format("Update AutoID Set FLastID = {0} where FName = 'PosDBVersion'", mVersion);
            DataHelperLocal.ExecuteSQL(strSql);
            return true;
        }

        /// <summary>
        /// Step 20201121. Replaces the body of pr_GetLargessSome2, which fills t_FL_LargessSets
        /// with the gifts that the sale lines in t_FL_LargessMade qualify for. ALTER needs the
        /// procedure to exist already; the comment line before ALTER is allowed in the same batch.
        /// </summary>
        public bool Exe20201121(int mVersion)
        {
            string erroStr = "";
            // The gift quantity is PLMxprsl times 1 when PLKprdj is 0. Otherwise it is PLMxprsl
            // times floor(total / BeginJe), where the total is the amount for FSaleType 0 and the
            // quantity for other values. Example: BeginJe 100, amount 350 and PLKprdj 1 give 3, so
            // a detail of 2 gives 6 gifts. Whole-store offers (PLKPrsl 0) are tested first, and if
            // any matched, the procedure returns at once. Buy-one-get-one (PLtype 0) is then
            // matched by item, followed by the class, brand, item and supplier scopes. The store
            // comes from Parameter_Pos.DefaultStBm.
            string strSql = "--买一送一促销,买100加1促销,定额赠送促销(按F4或结算时自动弹窗口进行选择的，适合赠品在收银台)\r\n" +
                            "ALTER PROCEDURE [dbo].[pr_GetLargessSome2]\r\n" +
                            "@FStockID int,\r\n" +
                            "@FMemberID int\r\n" +
                            "as \r\n" +
                            "begin\r\n" +
	                            "Declare @iStockID int\r\n" +
                                "Declare @KInterID int\r\n" +
                                "Declare @BeginAmt Decimal(18,4)\r\n" +
                                "Declare @EndAmt Decimal(18,4)\r\n" +
                                "Declare @FItemID Int\r\n" +
                                "Declare @FSaleType int\r\n" +
                                "Declare @PosAmt Decimal(18,4)\r\n" +
                                "Declare @PosQty Decimal(18,4)\r\n" +
    	
                                "Select @iStockID = DefaultStBm From Parameter_Pos\r\n" +
    
                                "Delete From t_FL_LargessSets\r\n" + 
    
                                "--定额赠送（含买100加1促销）->0、按全场(PLKPrsl=0)\r\n" +
                                "select @PosAmt = isnull(SUM(mFActualAmount),0),@PosQty = isnull(SUM(mFQty),0)\r\n" +
                                "FROM dbo.t_FL_LargessMade\r\n" +
    
                                "insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)\r\n" +
                                "SELECT b.MEntryID, a.PLtype, (CASE a.PLtype WHEN 2 THEN '买100加1赠送' ELSE '定额赠送促销' END) AS mFSetName, \r\n" +
                                "b.MFitemID, a.KFitemID AS mFParentID, b.PLMxprsl*(case a.PLKprdj when 0 then 1 else \r\n" +
                                "(\r\n" +
		                        "case a.FSaleType when 0 then FLOOR(@PosAmt/a.BeginJe) else FLOOR(@PosQty/a.BeginJe) end\r\n" +
	                            ") end) AS mFQty, b.PLMxprdj AS mFPrice, a.Selectbz, a.KInterID AS mFGroupID\r\n" +
                                "FROM dbo.Pr_LargessK AS a INNER JOIN\r\n" +
                                  "dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID\r\n" +
                                "WHERE (a.BeginDate <= GETDATE()) AND (a.EndDate >= GETDATE()) AND (a.PLKshbz = 1) \r\n" +
                                "AND (a.PLtype = 1 OR a.PLtype = 2) and (a.PLKPrsl = 0) and (a.PLstID = @iStockID) and (a.PLstate = 1)\r\n" +
                                "and ((a.BeginJe <= @PosAmt) and (a.EndJe >= @PosAmt) and (a.FSaleType = 0)\r\n" +
                                "or (a.BeginJe <= @PosQty) and (a.EndJe >= @PosQty) and (a.FSaleType = 1)) \r\n" +
    
                                "if exists(Select * from  t_FL_LargessSets) return  \r\n" +
    
                                "insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)\r\n" +
                                "SELECT dbo.Pr_LargessMx.MEntryID, dbo.Pr_LargessK.PLtype, '买一送一促销' AS mFSetName, dbo.Pr_LargessMx.MFitemID, \r\n" +
                                "      dbo.t_FL_LargessMade.mFItemID AS mFParentID, dbo.Pr_LargessMx.PLMxprsl AS mFQty, \r\n" +
                                "      dbo.Pr_LargessMx.PLMxprdj AS mFPrice, dbo.Pr_LargessK.Selectbz, dbo.Pr_LargessK.KInterID AS mFGroupID\r\n" +
                                "FROM  dbo.t_FL_LargessMade INNER JOIN\r\n" +
                                "      dbo.Pr_LargessK ON dbo.t_FL_LargessMade.mFItemID = dbo.Pr_LargessK.KFitemID INNER JOIN\r\n" +
                                "      dbo.Pr_LargessMx ON dbo.Pr_LargessK.KInterID = dbo.Pr_LargessMx.MInterID\r\n" +
                                "WHERE (Pr_LargessK.BeginDate <= GETDATE()) AND (Pr_LargessK.EndDate >= GETDATE()) \r\n" +
                                "AND (Pr_LargessK.PLKshbz = 1) AND (Pr_LargessK.PLtype = 0) \r\n" +
                                "and (dbo.Pr_LargessK.PLstate = 1) and Pr_LargessK.PLstID = @iStockID  \r\n" +

                                "Delete From t_FL_LargessMade where mFItemID in (select mFParentID from t_FL_LargessSets)\r\n" +

                                "---定额赠送（含买100加1促销）->1、按分类(PLKPrsl=1)\r\n" +
                                "DECLARE Dt_Cursor CURSOR FOR\r\n" +
                                "SELECT KInterID, BeginJe, EndJe, KFitemID,FSaleType FROM dbo.Pr_LargessK\r\n" +
                                "WHERE (BeginDate <= GETDATE()) AND (EndDate >= GETDATE()) \r\n" +
                                "AND (PLKshbz = 1) AND ((PLtype = 1) or (PLtype = 2)) AND (PLKPrsl = 1) and (PLstate = 1) and PLstID = @iStockID\r\n" +
                                "OPEN Dt_Cursor\r\n" +
                                "FETCH NEXT FROM Dt_Cursor into @KInterID,@BeginAmt,@EndAmt,@FItemID,@FSaleType\r\n" +
                                "WHILE @@FETCH_STATUS = 0\r\n" +
                                "BEGIN\r\n" +
                                    "Set @PosAmt = 0\r\n" +
                                    "if (@FSaleType = 0)\r\n" +
                                    "begin --按金额\r\n" +
		                            "SELECT @PosAmt = ISNull(SUM(mFActualAmount),0) FROM t_FL_LargessMade\r\n" +
		                            "WHERE mFClassID in (Select FItemID from f_GetGoodsClass(@FItemID))\r\n" +
		                        "end\r\n" +
		                        "else\r\n" +
		                        "begin\r\n" +
		                            "SELECT @PosAmt = ISNull(SUM(mFQty),0) FROM t_FL_LargessMade\r\n" +
		                            "WHERE mFClassID in (Select FItemID from f_GetGoodsClass(@FItemID))\r\n" +
		                        "end\t\r\n" +
		                        "if (@PosAmt >=@BeginAmt) and (@PosAmt<=@EndAmt)\r\n" +
		                        "begin\t\r\n" +
		                            "insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)\r\n" +
		                            "SELECT b.MEntryID, a.PLtype, (CASE a.PLtype WHEN 2 THEN '买100加1赠送' ELSE '定额赠送促销' END) AS mFSetName, \r\n" +
		                            "b.MFitemID,a.KFitemID as mFParentID, b.PLMxprsl*(case a.PLKprdj when 0 then 1 else (\r\n" +
		                            "case a.FSaleType when 0 then FLOOR(@PosAmt/a.BeginJe) else FLOOR(@PosAmt/a.BeginJe) end\r\n" +
		                            ") end) AS mFQty,b.PLMxprdj AS mFPrice, a.Selectbz, a.KInterID AS mFGroupID\r\n" +
		                            "FROM dbo.Pr_LargessK AS a INNER JOIN dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID\r\n" +
		                            "WHERE (a.BeginDate <= GETDATE()) AND (a.EndDate >= GETDATE()) AND (a.PLKshbz = 1)  \r\n" +
		                            "AND (a.PLtype = 1 or a.PLtype = 2) and (a.PLstate = 1) and a.PLstID = @iStockID and a.KInterID = @KInterID\r\n" +

		                            "Delete From t_FL_LargessMade WHERE mFClassID in (Select FItemID from f_GetGoodsClass(@FItemID)) \t\r\n" +
		                        "end	\r\n" +
	
                                    "FETCH NEXT FROM Dt_Cursor into @KInterID,@BeginAmt,@EndAmt,@FItemID,@FSaleType\r\n" +
                                "End\r\n" +
                                "CLOSE Dt_Cursor\r\n" +
                                "DEALLOCATE Dt_Cursor\r\n" +

                                "---定额赠送（含买100加1促销）->2、按品牌(PLKPrsl=2)\r\n" +
                                "insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)\r\n" +
                                "SELECT b.MEntryID, a.PLtype, (CASE a.PLtype WHEN 2 THEN '买100加1赠送' ELSE '定额赠送促销' END) AS mFSetName, \r\n" +
                                "b.MFitemID, a.KFitemID AS mFParentID, b.PLMxprsl*(case a.PLKprdj when 0 then 1 else (\r\n" +
	                        "case a.FSaleType when 0 then FLOOR(c.FAmount/a.BeginJe) else FLOOR(c.FQty/a.BeginJe) end\r\n" +
	                            ") end) AS mFQty, b.PLMxprdj AS mFPrice, a.Selectbz, a.KInterID AS mFGroupID\r\n" +
                                "FROM dbo.Pr_LargessK AS a INNER JOIN\r\n" +
                                  "dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID INNER JOIN\r\n" +
                                  "(SELECT mPrB_ID, SUM(mFActualAmount) AS FAmount, SUM(mFQty) AS FQty FROM dbo.t_FL_LargessMade\r\n" +
                                  "GROUP BY mPrB_ID) AS c ON a.KFitemID = c.mPrB_ID\r\n" +
                                "WHERE (a.BeginDate <= GETDATE()) AND (a.EndDate >= GETDATE()) AND (a.PLKshbz = 1) \r\n" +
                                "AND (a.PLtype = 1 OR a.PLtype = 2) and (a.PLKPrsl = 2) and (a.PLstID = @iStockID) and (a.PLstate = 1)\r\n" +
                                "and ((a.BeginJe <= c.FAmount) and (a.EndJe >= c.FAmount) and (a.FSaleType = 0)\r\n" +
                                "Or (a.BeginJe <= c.FQty) and (a.EndJe >= c.FQty) and (a.FSaleType = 1))\r\n" +

                                "---定额赠送（含买100加1促销）->3、按商品(PLKPrsl=3)\r\n" +
                                "insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)\r\n" +
                                "SELECT b.MEntryID, a.PLtype, (CASE a.PLtype WHEN 2 THEN '买100加1赠送' ELSE '定额赠送促销' END) AS mFSetName, \r\n" +
                                "b.MFitemID, a.KFitemID AS mFParentID, b.PLMxprsl*(case a.PLKprdj when 0 then 1 else (\r\n" +
	                        "case a.FSaleType when 0 then FLOOR(c.FAmount/a.BeginJe) else FLOOR(c.FQty/a.BeginJe) end\r\n" +
	                            ") end) AS mFQty, b.PLMxprdj AS mFPrice, a.Selectbz, a.KInterID AS mFGroupID\r\n" +
                                "FROM dbo.Pr_LargessK AS a INNER JOIN\r\n" +
                                  "dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID INNER JOIN\r\n" +
                                  "(SELECT mFItemID, SUM(mFActualAmount) AS FAmount, SUM(mFQty) AS FQty FROM dbo.t_FL_LargessMade\r\n" +
                                  "GROUP BY mFItemID) AS c ON a.KFitemID = c.mFItemID\r\n" +
                                "WHERE (a.BeginDate <= GETDATE()) AND (a.EndDate >= GETDATE()) AND (a.PLKshbz = 1) \r\n" +
                                "AND (a.PLtype = 1 OR a.PLtype = 2) and (a.PLKPrsl = 3) and (a.PLstID = @iStockID) and (a.PLstate = 1)\r\n" +
                                "and ((a.BeginJe <= c.FAmount) and (a.EndJe >= c.FAmount) and (a.FSaleType = 0)\r\n" +
                                "Or (a.BeginJe <= c.FQty) and (a.EndJe >= c.FQty) and (a.FSaleType = 1))\r\n" +

                                "---定额赠送（含买100加1促销）->4、按供应商(PLKPrsl=4)\r\n" +
                                "insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)\r\n" +
                                "SELECT b.MEntryID, a.PLtype, (CASE a.PLtype WHEN 2 THEN '买100加1赠送' ELSE '定额赠送促销' END) AS mFSetName, \r\n" +
                                "b.MFitemID, a.KFitemID AS mFParentID, b.PLMxprsl*(case a.PLKprdj when 0 then 1 else (\r\n" +
	                        "case a.FSaleType when 0 then FLOOR(c.FAmount/a.BeginJe) else FLOOR(c.FQty/a.BeginJe) end\r\n" +
	                            ") end) AS mFQty, b.PLMxprdj AS mFPrice, a.Selectbz, a.KInterID AS mFGroupID\r\n" +
                                "FROM dbo.Pr_LargessK AS a INNER JOIN\r\n" +
                                  "dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID INNER JOIN\r\n" +
                                  "(SELECT mghdwID, SUM(mFActualAmount) AS FAmount, SUM(mFQty) AS FQty FROM dbo.t_FL_LargessMade\r\n" +
                                  "GROUP BY mghdwID) AS c ON a.KFitemID = c.mghdwID\r\n" +
                                "WHERE (a.BeginDate <= GETDATE()) AND (a.EndDate >= GETDATE()) AND (a.PLKshbz = 1) \r\n" +
                                "AND (a.PLtype = 1 OR a.PLtype = 2) and (a.PLKPrsl = 4) and (a.PLstID = @iStockID) and (a.PLstate = 1)\r\n" +
                                "and ((a.BeginJe <= c.FAmount) and (a.EndJe >= c.FAmount) and (a.FSaleType = 0)\r\n" +
                                "Or (a.BeginJe <= c.FQty) and (a.EndJe >= c.FQty) and (a.FSaleType = 1))\r\n" +

                                "Delete From t_FL_LargessMade where mFItemID in (select mFParentID from t_FL_LargessSets)\r\n" +
    
                                "---定额赠送（含买100加1促销）->5、按多个商品(PLKPrsl=5) -同一单不允许多次使用PLKprdj = 0  \r\n" +
                                "Declare @mFInterID int\r\n" +
                                "Select @mFInterID = IsNull(MAX(mFTmp_mFInterID),0) From dbo.Pr_LargessMx\r\n" +
    
	                            "Update dbo.Pr_LargessMx set mFTmp_mFQty = e.FQty, mFTmp_mFAmount = e.FAmount,mFTmp_mFInterID = @mFInterID\r\n" +
	                            "FROM dbo.Pr_LargessMx AS b INNER JOIN\r\n" +
	                            "dbo.Pr_LargessK AS a ON b.MInterID = a.KInterID INNER JOIN\r\n" +
	                            "(SELECT mFItemID, SUM(mFActualAmount) AS FAmount, SUM(mFQty) AS FQty, mFInterID\r\n" +
	                            "FROM dbo.t_FL_LargessMade GROUP BY mFItemID, mFInterID) AS e ON b.MFitemID = e.mFItemID\r\n" +
	                            "WHERE (a.BeginDate <= GETDATE()) AND (a.EndDate >= GETDATE()) AND (a.PLKshbz = 1) \r\n" +
	                            "AND (a.PLtype = 1 OR a.PLtype = 2) and (a.PLKPrsl = 5) and (a.PLstID = @iStockID) and (a.PLstate = 1)\r\n" +
        
                                "SELECT b.MInterID, b.FAmount, b.FQty,\r\n" +
                                "case a.PLKprdj when 0 then 1 else (case a.FSaleType when 0 then FLOOR(b.FAmount/a.BeginJe) else FLOOR(b.FQty/a.BeginJe) end\r\n" +
	                        ") end as FConvert INTO #Data_Made_Sale FROM (\r\n" +
		                        "SELECT MInterID,SUM(mFTmp_mFQty) as FQty,SUM(mFTmp_mFAmount) as FAmount\r\n" +
		                        "FROM dbo.Pr_LargessMx WHERE (mFItemType = 1) and mFTmp_mFInterID = @mFInterID\r\n" +
		                        "GROUP BY MInterID) AS b INNER JOIN\r\n" +
                                "dbo.Pr_LargessK AS a ON a.KInterID = b.MInterID \r\n" +
                                "WHERE ((a.BeginJe <= b.FAmount) and (a.EndJe >= b.FAmount) and (a.FSaleType = 0) and (a.PLKprdj = 0)\r\n" +
                                "or (a.BeginJe <= b.FAmount) and (a.FSaleType = 0) and (a.PLKprdj = 1)\r\n" +
                                "Or (a.BeginJe <= b.FQty) and (a.EndJe >= b.FQty) and (a.FSaleType = 1) and (a.PLKprdj = 0)\r\n" +
                                "or (a.BeginJe <= b.FQty) and (a.FSaleType = 1) and (a.PLKprdj = 1))\r\n" +
    
                                "insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)\r\n" +
                                "SELECT b.MEntryID, a.PLtype, (CASE a.PLtype WHEN 2 THEN '买100加1赠送' ELSE '定额赠送促销' END) AS mFSetName, \r\n" +
                                "b.MFitemID, a.KFitemID AS mFParentID, b.PLMxprsl*c.FConvert AS mFQty, b.PLMxprdj AS mFPrice, a.Selectbz, a.KInterID AS mFGroupID\r\n" +
                                "FROM dbo.Pr_LargessK AS a INNER JOIN\r\n" +
		                        "dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID INNER JOIN\r\n" +
		                        "#Data_Made_Sale as c ON a.KInterID = c.MInterID\r\n" +
	                            "where b.mFItemType = 0\r\n" +
		
	                            "drop table #Data_Made_Sale\r\n" +
                             "end  ";

            // Matched sale lines are deleted from t_FL_LargessMade after several scopes, so later
            // scopes do not count them again. In the multi-item scope (PLKPrsl 5), sold totals per
            // item are copied onto matching Pr_LargessMx lines tagged with MAX(mFTmp_mFInterID).
            // Trigger lines (mFItemType 1) are summed per header into #Data_Made_Sale, and gift
            // lines (mFItemType 0) are inserted with that header's FConvert. With PLKprdj 1 the
            // total only has to reach BeginJe; with 0 it must also stay within EndJe.
            erroStr += DataHelperLocal.ExecuteSQL(strSql);
            if (erroStr != "")
            {
                MessageBox.Show(erroStr, "数据升级出错:");
                return false;
            }
            strSql = string.Format("Update AutoID Set FLastID = {0} where FName = 'PosDBVersion'", mVersion);
            DataHelperLocal.ExecuteSQL(strSql);
            return true;
        }

        /// <summary>
        /// Step 20201123. Replaces pr_GetLargessSome2 once more and adds an attribute scope
        /// (PLKPrsl 6) that groups t_FL_LargessMade by mPrA_ID. That column is added by the
        /// unversioned script in DataBaseUpgrade, which runs earlier in the same call.
        /// </summary>
        public bool Exe20201123(int mVersion)
        {
            string erroStr = "";
            // For the multi-item scope the tag is MAX(mFTmp_mFInterID) + 1, so an empty table
            // gives 1 and a current maximum of 7 gives 8. Lines tagged by earlier runs, which
            // carry 7 or less, are not summed with this sale. The last delete of matched lines
            // comes before the PLKPrsl 5 block, so lines matched there stay in t_FL_LargessMade
            // for the attribute scope that follows.
            string strSql = "--买一送一促销,买100加1促销,定额赠送促销(按F4或结算时自动弹窗口进行选择的，适合赠品在收银台)\r\n" +
                        "ALTER PROCEDURE [dbo].[pr_GetLargessSome2]\r\n" +
                        "@FStockID int,\r\n" +
                        "@FMemberID int\r\n" +
                        "as \r\n" +
                        "begin\r\n" +
    	                    "Declare @iStockID int\r\n" +
                            "Declare @KInterID int\r\n" +
                            "Declare @BeginAmt Decimal(18,4)\r\n" +
                            "Declare @EndAmt Decimal(18,4)\r\n" +
                            "Declare @FItemID Int\r\n" +
                            "Declare @FSaleType int\r\n" +
                            "Declare @PosAmt Decimal(18,4)\r\n" +
                            "Declare @PosQty Decimal(18,4)\r\n" +
    	
                            "Select @iStockID = DefaultStBm From Parameter_Pos\r\n" +
    
                            "Delete From t_FL_LargessSets\r\n" + 
    
                            "--定额赠送（含买100加1促销）->0、按全场(PLKPrsl=0)\r\n" +
                            "select @PosAmt = isnull(SUM(mFActualAmount),0),@PosQty = isnull(SUM(mFQty),0)\r\n" +
                            "FROM dbo.t_FL_LargessMade\r\n" +
    
                            "insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)\r\n" +
                            "SELECT b.MEntryID, a.PLtype, (CASE a.PLtype WHEN 2 THEN '买100加1赠送' ELSE '定额赠送促销' END) AS mFSetName, \r\n" +
                            "b.MFitemID, a.KFitemID AS mFParentID, b.PLMxprsl*(case a.PLKprdj when 0 then 1 else \r\n" +
                            "(\r\n" +
		                "case a.FSaleType when 0 then FLOOR(@PosAmt/a.BeginJe) else FLOOR(@PosQty/a.BeginJe) end\r\n" +
	                        ") end) AS mFQty, b.PLMxprdj AS mFPrice, a.Selectbz, a.KInterID AS mFGroupID\r\n" +
                            "FROM dbo.Pr_LargessK AS a INNER JOIN\r\n" +
                              "dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID\r\n" +
                            "WHERE (a.BeginDate <= GETDATE()) AND (a.EndDate >= GETDATE()) AND (a.PLKshbz = 1) \r\n" +
                            "AND (a.PLtype = 1 OR a.PLtype = 2) and (a.PLKPrsl = 0) and (a.PLstID = @iStockID) and (a.PLstate = 1)\r\n" +
                            "and ((a.BeginJe <= @PosAmt) and (a.EndJe >= @PosAmt) and (a.FSaleType = 0)\r\n" +
                            "or (a.BeginJe <= @PosQty) and (a.EndJe >= @PosQty) and (a.FSaleType = 1)) \r\n" +
    
                            "if exists(Select * from  t_FL_LargessSets) return  \r\n" +
    
                            "insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)\r\n" +
                            "SELECT dbo.Pr_LargessMx.MEntryID, dbo.Pr_LargessK.PLtype, '买一送一促销' AS mFSetName, dbo.Pr_LargessMx.MFitemID, \r\n" +
                            "      dbo.t_FL_LargessMade.mFItemID AS mFParentID, dbo.Pr_LargessMx.PLMxprsl AS mFQty, \r\n" +
                            "      dbo.Pr_LargessMx.PLMxprdj AS mFPrice, dbo.Pr_LargessK.Selectbz, dbo.Pr_LargessK.KInterID AS mFGroupID\r\n" +
                            "FROM  dbo.t_FL_LargessMade INNER JOIN\r\n" +
                            "      dbo.Pr_LargessK ON dbo.t_FL_LargessMade.mFItemID = dbo.Pr_LargessK.KFitemID INNER JOIN\r\n" +
                            "      dbo.Pr_LargessMx ON dbo.Pr_LargessK.KInterID = dbo.Pr_LargessMx.MInterID\r\n" +
                            "WHERE (Pr_LargessK.BeginDate <= GETDATE()) AND (Pr_LargessK.EndDate >= GETDATE()) \r\n" +
                            "AND (Pr_LargessK.PLKshbz = 1) AND (Pr_LargessK.PLtype = 0) \r\n" +
                            "and (dbo.Pr_LargessK.PLstate = 1) and Pr_LargessK.PLstID = @iStockID  \r\n" +

                            "Delete From t_FL_LargessMade where mFItemID in (select mFParentID from t_FL_LargessSets)\r\n" +

                            "---定额赠送（含买100加1促销）->1、按分类(PLKPrsl=1)\r\n" +
                            "DECLARE Dt_Cursor CURSOR FOR\r\n" +
                            "SELECT KInterID, BeginJe, EndJe, KFitemID,FSaleType FROM dbo.Pr_LargessK\r\n" +
                            "WHERE (BeginDate <= GETDATE()) AND (EndDate >= GETDATE()) \r\n" +
                            "AND (PLKshbz = 1) AND ((PLtype = 1) or (PLtype = 2)) AND (PLKPrsl = 1) and (PLstate = 1) and PLstID = @iStockID\r\n" +
                            "OPEN Dt_Cursor\r\n" +
                            "FETCH NEXT FROM Dt_Cursor into @KInterID,@BeginAmt,@EndAmt,@FItemID,@FSaleType\r\n" +
                            "WHILE @@FETCH_STATUS = 0\r\n" +
                            "BEGIN\r\n" +
                                "Set @PosAmt = 0\r\n" +
                                "if (@FSaleType = 0)\r\n" +
                                "begin --按金额\r\n" +
		                        "SELECT @PosAmt = ISNull(SUM(mFActualAmount),0) FROM t_FL_LargessMade\r\n" +
		                        "WHERE mFClassID in (Select FItemID from f_GetGoodsClass(@FItemID))\r\n" +
		                    "end\r\n" +
		                    "else\r\n" +
		                    "begin\r\n" +
		                        "SELECT @PosAmt = ISNull(SUM(mFQty),0) FROM t_FL_LargessMade\r\n" +
		                        "WHERE mFClassID in (Select FItemID from f_GetGoodsClass(@FItemID))\r\n" +
		                    "end\t\r\n" +
		                    "if (@PosAmt >=@BeginAmt) and (@PosAmt<=@EndAmt)\r\n" +
		                    "begin\t\r\n" +
		                        "insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)\r\n" +
		                        "SELECT b.MEntryID, a.PLtype, (CASE a.PLtype WHEN 2 THEN '买100加1赠送' ELSE '定额赠送促销' END) AS mFSetName, \r\n" +
		                        "b.MFitemID,a.KFitemID as mFParentID, b.PLMxprsl*(case a.PLKprdj when 0 then 1 else (\r\n" +
		                        "case a.FSaleType when 0 then FLOOR(@PosAmt/a.BeginJe) else FLOOR(@PosAmt/a.BeginJe) end\r\n" +
		                        ") end) AS mFQty,b.PLMxprdj AS mFPrice, a.Selectbz, a.KInterID AS mFGroupID\r\n" +
		                        "FROM dbo.Pr_LargessK AS a INNER JOIN dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID\r\n" +
		                        "WHERE (a.BeginDate <= GETDATE()) AND (a.EndDate >= GETDATE()) AND (a.PLKshbz = 1)  \r\n" +
		                        "AND (a.PLtype = 1 or a.PLtype = 2) and (a.PLstate = 1) and a.PLstID = @iStockID and a.KInterID = @KInterID\r\n" +

		                        "Delete From t_FL_LargessMade WHERE mFClassID in (Select FItemID from f_GetGoodsClass(@FItemID)) \t\r\n" +
		                    "end	\r\n" +
	
                                "FETCH NEXT FROM Dt_Cursor into @KInterID,@BeginAmt,@EndAmt,@FItemID,@FSaleType\r\n" +
                            "End\r\n" +
                            "CLOSE Dt_Cursor\r\n" +
                            "DEALLOCATE Dt_Cursor\r\n" +

                            "---定额赠送（含买100加1促销）->2、按品牌(PLKPrsl=2)\r\n" +
                            "insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)\r\n" +
                            "SELECT b.MEntryID, a.PLtype, (CASE a.PLtype WHEN 2 THEN '买100加1赠送' ELSE '定额赠送促销' END) AS mFSetName, \r\n" +
                            "b.MFitemID, a.KFitemID AS mFParentID, b.PLMxprsl*(case a.PLKprdj when 0 then 1 else (\r\n" +
	                    "case a.FSaleType when 0 then FLOOR(c.FAmount/a.BeginJe) else FLOOR(c.FQty/a.BeginJe) end\r\n" +
	                        ") end) AS mFQty, b.PLMxprdj AS mFPrice, a.Selectbz, a.KInterID AS mFGroupID\r\n" +
                            "FROM dbo.Pr_LargessK AS a INNER JOIN\r\n" +
                              "dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID INNER JOIN\r\n" +
                              "(SELECT mPrB_ID, SUM(mFActualAmount) AS FAmount, SUM(mFQty) AS FQty FROM dbo.t_FL_LargessMade\r\n" +
                              "GROUP BY mPrB_ID) AS c ON a.KFitemID = c.mPrB_ID\r\n" +
                            "WHERE (a.BeginDate <= GETDATE()) AND (a.EndDate >= GETDATE()) AND (a.PLKshbz = 1) \r\n" +
                            "AND (a.PLtype = 1 OR a.PLtype = 2) and (a.PLKPrsl = 2) and (a.PLstID = @iStockID) and (a.PLstate = 1)\r\n" +
                            "and ((a.BeginJe <= c.FAmount) and (a.EndJe >= c.FAmount) and (a.FSaleType = 0)\r\n" +
                            "Or (a.BeginJe <= c.FQty) and (a.EndJe >= c.FQty) and (a.FSaleType = 1))\r\n" +

                            "---定额赠送（含买100加1促销）->3、按商品(PLKPrsl=3)\r\n" +
                            "insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)\r\n" +
                            "SELECT b.MEntryID, a.PLtype, (CASE a.PLtype WHEN 2 THEN '买100加1赠送' ELSE '定额赠送促销' END) AS mFSetName, \r\n" +
                            "b.MFitemID, a.KFitemID AS mFParentID, b.PLMxprsl*(case a.PLKprdj when 0 then 1 else (\r\n" +
	                    "case a.FSaleType when 0 then FLOOR(c.FAmount/a.BeginJe) else FLOOR(c.FQty/a.BeginJe) end\r\n" +
	                        ") end) AS mFQty, b.PLMxprdj AS mFPrice, a.Selectbz, a.KInterID AS mFGroupID\r\n" +
                            "FROM dbo.Pr_LargessK AS a INNER JOIN\r\n" +
                              "dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID INNER JOIN\r\n" +
                              "(SELECT mFItemID, SUM(mFActualAmount) AS FAmount, SUM(mFQty) AS FQty FROM dbo.t_FL_LargessMade\r\n" +
                              "GROUP BY mFItemID) AS c ON a.KFitemID = c.mFItemID\r\n" +
                            "WHERE (a.BeginDate <= GETDATE()) AND (a.EndDate >= GETDATE()) AND (a.PLKshbz = 1) \r\n" +
                            "AND (a.PLtype = 1 OR a.PLtype = 2) and (a.PLKPrsl = 3) and (a.PLstID = @iStockID) and (a.PLstate = 1)\r\n" +
                            "and ((a.BeginJe <= c.FAmount) and (a.EndJe >= c.FAmount) and (a.FSaleType = 0)\r\n" +
                            "Or (a.BeginJe <= c.FQty) and (a.EndJe >= c.FQty) and (a.FSaleType = 1))\r\n" +

                            "---定额赠送（含买100加1促销）->4、按供应商(PLKPrsl=4)\r\n" +
                            "insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)\r\n" +
                            "SELECT b.MEntryID, a.PLtype, (CASE a.PLtype WHEN 2 THEN '买100加1赠送' ELSE '定额赠送促销' END) AS mFSetName, \r\n" +
                            "b.MFitemID, a.KFitemID AS mFParentID, b.PLMxprsl*(case a.PLKprdj when 0 then 1 else (\r\n" +
	                    "case a.FSaleType when 0 then FLOOR(c.FAmount/a.BeginJe) else FLOOR(c.FQty/a.BeginJe) end\r\n" +
	                        ") end) AS mFQty, b.PLMxprdj AS mFPrice, a.Selectbz, a.KInterID AS mFGroupID\r\n" +
                            "FROM dbo.Pr_LargessK AS a INNER JOIN\r\n" +
                              "dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID INNER JOIN\r\n" +
                              "(SELECT mghdwID, SUM(mFActualAmount) AS FAmount, SUM(mFQty) AS FQty FROM dbo.t_FL_LargessMade\r\n" +
                              "GROUP BY mghdwID) AS c ON a.KFitemID = c.mghdwID\r\n" +
                            "WHERE (a.BeginDate <= GETDATE()) AND (a.EndDate >= GETDATE()) AND (a.PLKshbz = 1) \r\n" +
                            "AND (a.PLtype = 1 OR a.PLtype = 2) and (a.PLKPrsl = 4) and (a.PLstID = @iStockID) and (a.PLstate = 1)\r\n" +
                            "and ((a.BeginJe <= c.FAmount) and (a.EndJe >= c.FAmount) and (a.FSaleType = 0)\r\n" +
                            "Or (a.BeginJe <= c.FQty) and (a.EndJe >= c.FQty) and (a.FSaleType = 1))\r\n" +

                            "Delete From t_FL_LargessMade where mFItemID in (select mFParentID from t_FL_LargessSets)\r\n" +
    
                            "---定额赠送（含买100加1促销）->5、按多个商品(PLKPrsl=5) -同一单不允许多次使用PLKprdj = 0  \r\n" +
                            "Declare @mFInterID int\r\n" +
                            "Select @mFInterID = IsNull(MAX(mFTmp_mFInterID),0)+1 From dbo.Pr_LargessMx\r\n" +
    
	                        "Update dbo.Pr_LargessMx set mFTmp_mFQty = e.FQty, mFTmp_mFAmount = e.FAmount,mFTmp_mFInterID = @mFInterID\r\n" +
	                        "FROM dbo.Pr_LargessMx AS b INNER JOIN\r\n" +
	                        "dbo.Pr_LargessK AS a ON b.MInterID = a.KInterID INNER JOIN\r\n" +
	                        "(SELECT mFItemID, SUM(mFActualAmount) AS FAmount, SUM(mFQty) AS FQty, mFInterID\r\n" +
	                        "FROM dbo.t_FL_LargessMade GROUP BY mFItemID, mFInterID) AS e ON b.MFitemID = e.mFItemID\r\n" +
	                        "WHERE (a.BeginDate <= GETDATE()) AND (a.EndDate >= GETDATE()) AND (a.PLKshbz = 1) \r\n" +
	                        "AND (a.PLtype = 1 OR a.PLtype = 2) and (a.PLKPrsl = 5) and (a.PLstID = @iStockID) and (a.PLstate = 1)\r\n" +
        
                            "SELECT b.MInterID, b.FAmount, b.FQty,\r\n" +
                            "case a.PLKprdj when 0 then 1 else (case a.FSaleType when 0 then FLOOR(b.FAmount/a.BeginJe) else FLOOR(b.FQty/a.BeginJe) end\r\n" +
	                    ") end as FConvert INTO #Data_Made_Sale FROM (\r\n" +
		                    "SELECT MInterID,SUM(mFTmp_mFQty) as FQty,SUM(mFTmp_mFAmount) as FAmount\r\n" +
		                    "FROM dbo.Pr_LargessMx WHERE (mFItemType = 1) and mFTmp_mFInterID = @mFInterID\r\n" +
		                    "GROUP BY MInterID) AS b INNER JOIN\r\n" +
                            "dbo.Pr_LargessK AS a ON a.KInterID = b.MInterID \r\n" +
                            "WHERE ((a.BeginJe <= b.FAmount) and (a.EndJe >= b.FAmount) and (a.FSaleType = 0) and (a.PLKprdj = 0)\r\n" +
                            "or (a.BeginJe <= b.FAmount) and (a.FSaleType = 0) and (a.PLKprdj = 1)\r\n" +
                            "Or (a.BeginJe <= b.FQty) and (a.EndJe >= b.FQty) and (a.FSaleType = 1) and (a.PLKprdj = 0)\r\n" +
                            "or (a.BeginJe <= b.FQty) and (a.FSaleType = 1) and (a.PLKprdj = 1)) \r\n" +
    
                            "insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)\r\n" +
                            "SELECT b.MEntryID, a.PLtype, (CASE a.PLtype WHEN 2 THEN '买100加1赠送' ELSE '定额赠送促销' END) AS mFSetName, \r\n" +
                            "b.MFitemID, a.KFitemID AS mFParentID, b.PLMxprsl*c.FConvert AS mFQty, b.PLMxprdj AS mFPrice, a.Selectbz, a.KInterID AS mFGroupID\r\n" +
                            "FROM dbo.Pr_LargessK AS a INNER JOIN\r\n" +
		                    "dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID INNER JOIN\r\n" +
		                    "#Data_Made_Sale as c ON a.KInterID = c.MInterID\r\n" +
	                        "where b.mFItemType = 0\r\n" +
		
	                        "---定额赠送（含买100加1促销）->6、按属性(PLKPrsl=6)\r\n" +
                            "insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)\r\n" +
                            "SELECT b.MEntryID, a.PLtype, (CASE a.PLtype WHEN 2 THEN '买100加1赠送' ELSE '定额赠送促销' END) AS mFSetName, \r\n" +
                            "b.MFitemID, a.KFitemID AS mFParentID, b.PLMxprsl*(case a.PLKprdj when 0 then 1 else (\r\n" +
	                    "case a.FSaleType when 0 then FLOOR(c.FAmount/a.BeginJe) else FLOOR(c.FQty/a.BeginJe) end\r\n" +
	                        ") end) AS mFQty, b.PLMxprdj AS mFPrice, a.Selectbz, a.KInterID AS mFGroupID\r\n" +
                            "FROM dbo.Pr_LargessK AS a INNER JOIN\r\n" +
                              "dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID INNER JOIN\r\n" +
                              "(SELECT mPrA_ID, SUM(mFActualAmount) AS FAmount, SUM(mFQty) AS FQty FROM dbo.t_FL_LargessMade\r\n" +
                              "GROUP BY mPrA_ID) AS c ON a.KFitemID = c.mPrA_ID\r\n" +
                            "WHERE (a.BeginDate <= GETDATE()) AND (a.EndDate >= GETDATE()) AND (a.PLKshbz = 1) \r\n" +
                            "AND (a.PLtype = 1 OR a.PLtype = 2) and (a.PLKPrsl = 6) and (a.PLstID = @iStockID) and (a.PLstate = 1)\r\n" +
                            "and ((a.BeginJe <= c.FAmount) and (a.EndJe >= c.FAmount) and (a.FSaleType = 0)\r\n" +
                            "Or (a.BeginJe <= c.FQty) and (a.EndJe >= c.FQty) and (a.FSaleType = 1))\t\t\r\n" +
		
	                        "drop table #Data_Made_Sale\r\n" +
                         "end  ";

            // If the ALTER does not compile, the step fails as a whole and FLastID stays at
            // 20201121.
            erroStr += DataHelperLocal.ExecuteSQL(strSql);
            if (erroStr != "")
            {
                MessageBox.Show(erroStr, "数据升级出错:");
                return false;
            }
            strSql = string.Format("Update AutoID Set FLastID = {0} where FName = 'PosDBVersion'", mVersion);
            DataHelperLocal.ExecuteSQL(strSql);
            return true;
        }

        public bool Exe20210908(int mVersion)
        {
            string erroStr = "";
            // A cursor builds the payment text as name:amount pairs joined by single spaces, each
            // amount trimmed from STR(...,18,2); payments of 50 and 20.5 show as :50.00 and :20.50
            // after their names. When the bill number occurs more than once, the highest KInterID
            // is used. mFPacks counts 1 for each line whose product has FPriceMode 1 and
            // floor(mFQty) for the others, so a 2.7 line counts 2. mReturnAmount is PPayAmount
            // minus PRealAmount: 100 paid on 86.5 gives 13.5. Product and cashier are inner joins,
            // so lines lacking either drop out.
            string strSql = "ALTER PROCEDURE [dbo].[pr_GetPOSPrinData]\r\n" +
                    "@hBillNo Varchar(50)\r\n" +
                "AS\r\n" +
                "begin\r\n" +
                    "SET NOCOUNT ON \r\n" +
                    "Declare @mPayName varchar(100)\r\n" +
                    "Declare @RcPayName varchar(100)\r\n" +
                    "Declare @RcPayNumber varchar(100)\r\n" +

                    "Declare @POS_CardNo varchar(100)\r\n" +
                    "Declare @FPayIndex int\r\n" +

                    "set @mPayName =''\r\n" +
                    "Declare Data_cursor CURSOR FOR\r\n" +
                    "SELECT ltrim(rtrim(dbo.PayTypeInfo.mpayname))+':'+ltrim(rtrim(STR(POS_PayJe,18,2))) as mpayname,FPayIndex,POS_CardNo\r\n" +
                    "FROM dbo.PayTypeInfo INNER JOIN\r\n" +
                          "dbo.Pr_PosPay ON dbo.PayTypeInfo.mpayid = dbo.Pr_PosPay.POS_PayID INNER JOIN\r\n" +
                          "dbo.Pr_PosK ON dbo.Pr_PosPay.MInterID = dbo.Pr_PosK.KInterID\r\n" +
                    "Where Pr_PosK.PBillNo = @hBillNo\r\n" +
                    "Open  Data_cursor\r\n" +
                    "Fetch From Data_cursor Into @RcPayName,@FPayIndex,@POS_CardNo\r\n" +
                    "WHILE @@FETCH_STATUS = 0\r\n" +
                    "BEGIN\t\r\n" +
                        "if (@mPayName <> '') Set @mPayName =@mPayName+' '\t\r\n" +
                        "Set @mPayName = @mPayName+@RcPayName\r\n" +

                        "if (@FPayIndex = 2)\r\n" +
                        "begin\r\n" +
                            "Set @mPayName =@mPayName\r\n" +
                            "set @RcPayNumber = @POS_CardNo\r\n" +
                        "end\r\n" +

                        "Fetch From Data_cursor Into @RcPayName,@FPayIndex,@POS_CardNo\r\n" +
                    "end\r\n" +
                    "Close Data_cursor\r\n" +
                    "DEALLOCATE Data_cursor\r\n" +

                    "Declare @mKInterID int\r\n" +
                    "Declare @mPacks int\r\n" +
                    "Declare @mGiveAmt decimal(18,4)\r\n" +

                    "Select @mKInterID = Max(KInterID) From Pr_PosK Where PBillNo = @hBillNo\r\n" +

                    "Select @mPacks = Sum(case g.FPriceMode when 1 then 1 else FLOOR(mFQty) end) \r\n" +
                    "From dbo.Pr_PosMx AS a INNER JOIN\r\n" +
                        "dbo.ProductK AS g ON a.mFItemID = g.FItemID where a.MInterID  = @mKInterID\r\n" +
        
                    "Select @mGiveAmt = Sum(isNull(FGiveBackAMT,0)) From Pr_PosPay where MInterID  = @mKInterID\r\n" +

                    "SELECT dbo.Pr_PosMx.mEntryNO, dbo.ProductK.FNumber AS mFNumber, \r\n" +
                        "dbo.ProductK.prmc AS mFName, dbo.ProductK.ggxh AS mggxh, dbo.Pr_PosMx.mFQty, \r\n" +
                        "dbo.Pr_PosMx.mFPrice, dbo.Pr_PosMx.mFDiscount, dbo.Pr_PosMx.mFActualPrice, \r\n" +
                        "dbo.Pr_PosMx.mFActualAmount, dbo.ProductK.prtm AS mFCode, prcd AS mprcd, dbo.ProductK.grading,\r\n" +
                        "dbo.Pr_PosK.PBillNo, dbo.Pr_PosK.PPOSDate, dbo.Pr_PosK.PPOSTime, \r\n" +
                        "dbo.Pr_PosK.PAmount, dbo.Pr_PosK.PRealAmount, dbo.Pr_PosK.PDisAmount+dbo.Pr_PosK.PReduceAmount as PDisAmount, \r\n" +
                        "dbo.Pr_PosK.PPayAmount,dbo.Pr_PosK.PPayAmount - dbo.Pr_PosK.PRealAmount AS mReturnAmount, \r\n" +
                        "dbo.Pr_PosK.VIP_Integral, dbo.Employee.emzdm, dbo.Employee.emmc, \r\n" +
                        "dbo.handlers.hazdm, dbo.handlers.hamc, dbo.B_POSInfo.FPosNo, \r\n" +
                        "dbo.B_POSInfo.FPCName, dbo.VIP_UserInfo.*, @mPayName AS mPayList, \r\n" +
                        "dbo.Pr_PosTakeOut.FBillNo, dbo.Pr_PosTakeOut.FDate, dbo.Pr_PosTakeOut.FName, \r\n" +
                        "dbo.Pr_PosTakeOut.FTelepho, dbo.Pr_PosTakeOut.FAddress, dbo.Pr_PosTakeOut.FRemark, dbo.ProductUnit.UnitName,\r\n" +
                        "dbo.Pr_PosMx.mFDisAmount+dbo.Pr_PosMx.mFReduceAmount as mFAllDisAmt,@mPacks as mFPacks, \r\n" +
                        "dbo.Pr_PosK.PChangeAmount,@mGiveAmt as FGiveAmount, dbo.VIP_UserInfo.FStockQty\r\n" +
                    "FROM dbo.Pr_PosMx INNER JOIN\r\n" +
                          "dbo.Pr_PosK ON dbo.Pr_PosMx.MInterID = dbo.Pr_PosK.KInterID LEFT OUTER JOIN\r\n" +
                          "dbo.Employee ON dbo.Pr_PosMx.mFEmItemID = dbo.Employee.EmID LEFT OUTER JOIN\r\n" +
                          "dbo.VIP_UserInfo ON dbo.Pr_PosK.mVIP_ID = dbo.VIP_UserInfo.VIP_InterID LEFT OUTER JOIN\r\n" +
                          "dbo.Pr_PosTakeOut ON dbo.Pr_PosK.KInterID = dbo.Pr_PosTakeOut.MInterID LEFT OUTER JOIN\r\n" +
                          "dbo.B_POSInfo ON dbo.Pr_PosK.mposID = dbo.B_POSInfo.FItemID LEFT OUTER JOIN\r\n" +
                          "dbo.ProductUnit ON dbo.Pr_PosMx.mFUnitID = dbo.ProductUnit.FUnitID INNER JOIN\r\n" +
                          "dbo.ProductK ON dbo.Pr_PosMx.mFItemID = dbo.ProductK.FItemID INNER JOIN\r\n" +
                          "dbo.handlers ON dbo.Pr_PosK.mczyID = dbo.handlers.haID\r\n" +
                    "Where Pr_PosK.KInterID = @mKInterID\r\n" +
                    "ORDER BY Pr_PosMx.mEntryNO\r\n" +
                "end";
            erroStr += DataHelperLocal.ExecuteSQL(strSql);
            if (erroStr != "")
            {
                MessageBox.Show(erroStr, "数据升级出错:");
                return false;
            }
            strSql = string.Format("Update AutoID Set FLastID = {0} where FName = 'PosDBVersion'", mVersion);
            DataHelperLocal.ExecuteSQL(strSql);
            return true;
        }

        /// <summary>
        /// Step 20211209. Replaces pr_GetClassData again. PayTypeInfo.mpayindex is carried through
        /// the payment temp tables, so the six pay columns follow mpayindex order.
        /// </summary>
        public bool Exe20211209(int mVersion)
        {
            string erroStr = "";
            // The cursor reads mpayindex into @payID, but the slot comes from the separate counter
            // @mpayindex, which starts at 1 and rises with each fetched row. A slot is therefore a
            // position in mpayindex order, not the index value: types with indexes 2, 5 and 9 fill
            // Pay1, Pay2 and Pay3. #DATA_PosPay gets mpayindex through an inner join to
            // PayTypeInfo, so POS payments whose type is absent there are left out of the totals.
            string strSql = "ALTER PROCEDURE [dbo].[pr_GetClassData]\r\n" +
            "@mClassID Integer\r\n" +
            "as \r\n" +
            "begin\r\n" +
	            "Set NoCount On \r\n" +
	            "Create Table #DATA1 (FIndex int IDENTITY (1, 1) NOT NULL ,\r\n" +
		            "FClassBillNo varchar(20) null,\r\n" +
		            "FClassName varchar(50) null,\r\n" +
		            "FDate_Begin Datetime null,\r\n" +
		            "FDate_End Datetime null,\r\n" +
		            "FBillCount smallint not null Default(0),\r\n" +
		            "FBillCountRt smallint not null Default(0),\r\n" +
		            "FHanderNumber varchar(20) null,\r\n" +
		            "FHanderName varchar(20) null,\r\n" +
		            "BeginBoxMoney decimal(19, 4) not null default(0),\r\n" +
		            "FAmountTotal decimal(19, 4) not null default(0), \r\n" +
		            "FRealAmount_Pay1 decimal(19, 4) not null default(0),\r\n" +
		            "FRealAmount_Pay2 decimal(19, 4) not null default(0),\r\n" +
		            "FRealAmount_Pay3 decimal(19, 4) not null default(0),\r\n" +
		            "FRealAmount_Pay4 decimal(19, 4) not null default(0),\r\n" +
		            "FRealAmount_Pay5 decimal(19, 4) not null default(0),\r\n" +
		            "FRealAmount_Pay6 decimal(19, 4) not null default(0),\r\n" +
		            "FRealAmountTotal decimal(19, 4) not null default(0),\r\n" +
		            "FDisAmountTotal decimal(19, 4) not null default(0),	\r\n" +
		            "FReduceAmount decimal(19, 4) not null default(0),	\r\n" +
		            "FReduceAmountTotal decimal(19, 4) not null default(0),\r\n" +
		            "FReturnDataTotal decimal(19, 4) not null default(0),\r\n" +
		            "FVIPSpareAmount decimal(19, 4) not null default(0),\r\n" +
		            "FDatatype smallint not null Default(0),FClassID int,\r\n" +
		            "FGoodsCount int not null Default(0))\r\n" +

	            "Insert into #DATA1(FClassBillNo,FClassName,FDate_Begin,FDate_End,FBillCount,FBillCountRt,\r\n" +
	            "FHanderNumber,FHanderName,FAmountTotal,FRealAmountTotal,FDisAmountTotal,FReduceAmount,FReduceAmountTotal,BeginBoxMoney,FVIPSpareAmount,FClassID)\r\n" +
	            "SELECT Pr_PosClass.ClassBillNo AS FClassBillNo, \r\n" +
		            "B_ClassInfo.FClassName AS FClassName, Pr_PosClass.BeginTime AS FDate_Begin, \r\n" +
		            "Pr_PosClass.EndTime AS FDate_End, ISNULL(COUNT(Pr_PosK.PBillNo), 0) \r\n" +
		            "AS FBillCount,0 as FBillCountRt, handlers.hazdm AS FHanderNumber, \r\n" +
		            "handlers.hamc AS FHanderName, ISNULL(SUM(Pr_PosK.PAmount), 0) \r\n" +
		            "AS FAmountTotal, ISNULL(SUM(Pr_PosK.PRealAmount), 0) AS FRealAmountTotal, \r\n" +
		            "ISNULL(SUM(Pr_PosK.PDisAmount), 0) AS FDisAmountTotal, \r\n" +
		            "ISNULL(SUM(Pr_PosK.PReduceAmount), 0) AS FReduceAmount, \r\n" +
		            "ISNULL(SUM(Pr_PosK.PDisAmount + Pr_PosK.PReduceAmount), 0) \r\n" +
		            "AS FReduceAmountTotal,ISNULL(Pr_PosClass.FBoxBeginAmount,0) AS BeginBoxMoney,ISNULL(Pr_PosClass.FVIPSpareAmount,0) AS FVIPSpareAmount,@mClassID\r\n" +
	            "FROM Pr_PosClass LEFT OUTER JOIN\r\n" +
		            "B_ClassInfo ON \r\n" +
		            "Pr_PosClass.mClassItemID = B_ClassInfo.FItemID LEFT OUTER JOIN\r\n" +
		            "handlers ON Pr_PosClass.CLczyID = handlers.haID LEFT OUTER JOIN\r\n" +
		            "Pr_PosK ON Pr_PosClass.KInterID = Pr_PosK.mClassID\r\n" +
	            "WHERE (Pr_PosClass.KInterID = @mClassID)\r\n" +
	            "GROUP BY Pr_PosClass.ClassBillNo, B_ClassInfo.FClassName, Pr_PosClass.BeginTime, \r\n" +
		            "Pr_PosClass.EndTime, handlers.hazdm, handlers.hamc,Pr_PosClass.FBoxBeginAmount,FVIPSpareAmount\r\n" +
	            "--统计金额\r\n" +

	            "-->>统计记录数\r\n" +
	            "Declare @mCount1 int\r\n" +
	            "Declare @mCount2 int\r\n" +
	            "SELECT @mCount1=COUNT(Pr_PosMx.MEntryID)\r\n" +
	            "FROM Pr_PosK INNER JOIN\r\n" +
		            "Pr_PosMx ON Pr_PosK.KInterID = Pr_PosMx.MInterID\r\n" +
	            "where Pr_PosK.mClassID = @mClassID and Pr_PosMx.mFPOSType = 1\r\n" +
	            "SELECT @mCount2=COUNT(Pr_PosMx.MEntryID)\r\n" +
	            "FROM Pr_PosK INNER JOIN\r\n" +
		            "Pr_PosMx ON Pr_PosK.KInterID = Pr_PosMx.MInterID\r\n" +
	            "where Pr_PosK.mClassID = @mClassID and Pr_PosMx.mFPOSType = -1\r\n" +
	            "Update #DATA1 set FGoodsCount = @mCount1-@mCount2\r\n" +
	            "-->>统计记录数\r\n" +

	            "Create Table #DATA_PayList (mpayid smallint not null Default(0),mpayindex smallint not null Default(0),\r\n" +
		            "mpayname varchar(20) null,mpay_Je decimal(19, 4) not null default(0))\r\n" +
	            "Insert into #DATA_PayList(mpayid,mpayindex,mpayname,mpay_Je)\r\n" +
	            "SELECT mpayid,mpayindex, mpayname, mpay_Je FROM dbo.PayTypeInfo ORDER BY mpayid\r\n" +

	            "Create Table #DATA_PosPay (mPOS_PayID smallint not null Default(0),mpayindex smallint not null Default(0),\r\n" +
		            "mPayAmount decimal(19, 4) not null default(0))\r\n" +
	            "Insert into #DATA_PosPay(mPOS_PayID,mpayindex,mPayAmount)\r\n" +
	            "SELECT dbo.Pr_PosPay.POS_PayID as mPOS_PayID, dbo.PayTypeInfo.mpayindex, SUM(dbo.Pr_PosPay.POS_PayJe) AS mPayAmount\r\n" +
	            "FROM dbo.Pr_PosPay INNER JOIN\r\n" +
		            "dbo.Pr_PosK ON dbo.Pr_PosPay.MInterID = dbo.Pr_PosK.KInterID INNER JOIN\r\n" +
		            "dbo.PayTypeInfo ON dbo.Pr_PosPay.POS_PayID = dbo.PayTypeInfo.mpayid\r\n" +
	            "WHERE (dbo.Pr_PosK.mClassID = @mClassID)\r\n" +
	            "GROUP BY dbo.Pr_PosPay.POS_PayID,dbo.PayTypeInfo.mpayindex\r\n" +

	            "--会员卡消费\r\n" +
	            "Declare @FCardAmt Decimal(18,4)\r\n" +
	            "Set @FCardAmt = 0\r\n" +

	            "if exists(Select mFClassBillType from Parameter_Pos where mFClassBillType = 1)\r\n" +
	            "begin\r\n" +
		            "Insert into #DATA_PosPay(mPOS_PayID,mpayindex,mPayAmount)\r\n" +
		            "SELECT a.FPayTypeID,dbo.PayTypeInfo.mpayindex,SUM(a.mActualAmount) AS FRealAmount\r\n" +
		            "FROM dbo.VIP_SpareJe AS a LEFT OUTER JOIN\r\n" +
		              "dbo.PayTypeInfo ON a.FPayTypeID = dbo.PayTypeInfo.mpayid\r\n" +
		            "WHERE (a.mDatatype = 1 or a.mDatatype = 3) AND (a.mClassID = @mClassID)\r\n" +
		            "GROUP BY a.FPayTypeID,dbo.PayTypeInfo.mpayindex\r\n" +
	            "end\r\n" +

	            "Select mPOS_PayID,mpayindex,Sum(mPayAmount) as mPayAmount INTO #DATA_AllPay from #DATA_PosPay Group by  mPOS_PayID,mpayindex\r\n" +

	            "UPDATE #DATA_PayList\r\n" +
	            "SET #DATA_PayList.mpay_Je = #DATA_AllPay.mPayAmount\r\n" +
	            "FROM #DATA_PayList INNER JOIN\r\n" +
	            "#DATA_AllPay ON #DATA_PayList.mpayid = #DATA_AllPay.mPOS_PayID\r\n" +

	            "--往#Data1添加付款方式\r\n" +
	            "Declare @mpayindex int\r\n" +
	            "Declare @payID int\r\n" +
	            "Declare @payName Varchar(30)\r\n" +
	            "Declare @payAmount decimal(19, 4)\r\n" +

	            "SET @mpayindex = 1\r\n" +
	            "Declare Data_cursor CURSOR FOR\r\n" +
	            "Select mpayindex,mpayname,mpay_je from #DATA_PayList Order by mpayindex\r\n" +
	            "Open  Data_cursor\r\n" +
	            "Fetch From Data_cursor Into @payID,@payName,@payAmount\r\n" +
	            "WHILE @@FETCH_STATUS = 0\r\n" +
	            "begin\r\n" +
		            "if @mpayindex = 1 \r\n" +
			            "Update #DATA1 set FRealAmount_Pay1 =@payAmount\r\n" +
		            "else if @mpayindex = 2\r\n" +
			            "Update #DATA1 set FRealAmount_Pay2 =@payAmount\r\n" +
		            "else if @mpayindex = 3\r\n" +
			            "Update #DATA1 set FRealAmount_Pay3 =@payAmount\r\n" +
		            "else if @mpayindex = 4\r\n" +
			            "Update #DATA1 set FRealAmount_Pay4 =@payAmount\r\n" +
		            "else if @mpayindex = 5\r\n" +
			            "Update #DATA1 set FRealAmount_Pay5 =@payAmount\r\n" +
		            "else if @mpayindex = 6\r\n" +
			            "Update #DATA1 set FRealAmount_Pay6 =@payAmount\r\n" +
		            "select @mpayindex = @mpayindex+1\r\n" +
		            "Fetch From Data_cursor Into @payID,@payName,@payAmount\r\n" +
	            "end\r\n" +
	            "Close Data_cursor\r\n" +
	            "DEALLOCATE Data_cursor\r\n" +

	            "--select * from #DATA_PayList\r\n" +
	            "Drop table #DATA_PosPay\r\n" +
	            "drop table #DATA_PayList\r\n" +

	            "Declare @mLastBillTime Datetime\r\n" +

	            "SELECT @mLastBillTime = Max(PPOSTime) FROM dbo.Pr_PosK where mClassID = @mClassID\r\n" +

	            "IF  @mLastBillTime is null \r\n" +
		            "set  @mLastBillTime  =Getdate()\r\n" +

	            "Update #DATA1 set Fdate_end = @mLastBillTime\r\n" +

	            "--总单数\r\n" +
	            "Declare @BillCount int\r\n" +
	            "Select @BillCount = COUNT(Pr_PosK.KInterID)\r\n" +
	            "FROM Pr_PosK WHERE (mClassID = @mClassID)\r\n" +
	            "Update #DATA1 set FBillCount = @BillCount\r\n" +
	            "--总单数\r\n" +

	            "--总退单数\r\n" +
	            "Select @BillCount = COUNT(Pr_PosK.KInterID)\r\n" +
	            "FROM Pr_PosK WHERE (PRealAmount < 0)  and (mClassID = @mClassID)\r\n" +
	            "Update #DATA1 set FBillCountRt = @BillCount\r\n" +
	            "--总退单数\r\n" +

	            "--退货金额\r\n" +
	            "Declare @ReturnAmt Decimal(18,4)\r\n" +
	            "Select @ReturnAmt = Sum(Pr_PosK.PRealAmount)\r\n" +
	            "FROM Pr_PosK WHERE (PRealAmount < 0) and (mClassID = @mClassID)\r\n" +

	            "Update #DATA1 set FReturnDataTotal = isNull(@ReturnAmt,0)\r\n" +
	            "--退货金额\r\n" +

	            "Update #DATA1 set FReturnDataTotal = isNull(@ReturnAmt,0)\r\n" +
	            "--退货金额\r\n" +

	            "select #DATA1.*,b.*,#DATA1.BeginBoxMoney+#DATA1.FRealAmountTotal as FAllAmount from #DATA1 LEFT OUTER JOIN\r\n" +
		            "(SELECT PayTypeInfo.mpayid, PayTypeInfo.mpayname, \r\n" +
			            "SUM(#DATA_AllPay.mPayAmount) AS mPayAmount, @mClassID as mClassID\r\n" +
		            "FROM #DATA_AllPay INNER JOIN\r\n" +
			            "PayTypeInfo ON #DATA_AllPay.mPOS_PayID = PayTypeInfo.mpayid\r\n" +
		            "GROUP BY PayTypeInfo.mpayid, PayTypeInfo.mpayname) \r\n" +
	            "b ON #DATA1.FClassID = b.mClassID\r\n" +

	            "drop table #DATA1\r\n" +
	            "drop table #DATA_AllPay\r\n" +
            "end";

            erroStr += DataHelperLocal.ExecuteSQL(strSql);
            if (erroStr != "")
            {
                MessageBox.Show(erroStr, "数据升级出错:");
                return false;
            }
            strSql = string.Format("Update AutoID Set FLastID = {0} where FName = 'PosDBVersion'", mVersion);
            DataHelperLocal.ExecuteSQL(strSql);
            return true;
        }

        /// <summary>
        /// Step 20220305. Replaces pr_GetLargessSome2 with a body covering scopes 0 to 5. In this
        /// body, buy-one-get-one requires the sale line's quantity to reach PLKprsl, and the
        /// multi-item scope reads t_FL_LargessMade totals per trigger item directly, without
        /// tagging Pr_LargessMx.
        /// </summary>
        public bool Exe20220305(int mVersion)
        {
            string erroStr = "";
            // Buy-one-get-one example: with PLKprsl 2, a sale line of quantity 1 adds no gift,
            // while one of quantity 2 adds PLMxprsl of each gift item; the test is per
            // t_FL_LargessMade line, not per summed item. In the multi-item scope each pair of
            // trigger item and header is matched against that item's summed amount and quantity,
            // so BeginJe applies to each trigger item on its own. Example: BeginJe 100 with two
            // trigger items sold for 60 each qualifies neither.
            string strSql = "ALTER PROCEDURE [dbo].[pr_GetLargessSome2]\r\n" +
                    "@FStockID int,\r\n" +
                    "@FMemberID int\r\n" +
                    "as \r\n" +
                    "begin\r\n" +
	                    "Declare @iStockID int\r\n" +
                        "Declare @KInterID int\r\n" +
                        "Declare @BeginAmt Decimal(18,4)\r\n" +
                        "Declare @EndAmt Decimal(18,4)\r\n" +
                        "Declare @FItemID Int\r\n" +
                        "Declare @FSaleType int\r\n" +
                        "Declare @PosAmt Decimal(18,4)\r\n" +
                        "Declare @PosQty Decimal(18,4)\r\n" +
    	
                        "Select @iStockID = DefaultStBm From Parameter_Pos\r\n" +
    
                        "Delete From t_FL_LargessSets\r\n" + 
    
                        "--定额赠送（含买100加1促销）->0、按全场(PLKPrsl=0)\r\n" +
                        "select @PosAmt = isnull(SUM(mFActualAmount),0),@PosQty = isnull(SUM(mFQty),0)\r\n" +
                        "FROM dbo.t_FL_LargessMade\r\n" +
    
                        "insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)\r\n" +
                        "SELECT b.MEntryID, a.PLtype, (CASE a.PLtype WHEN 2 THEN '买100加1赠送' ELSE '定额赠送促销' END) AS mFSetName, \r\n" +
                        "b.MFitemID, a.KFitemID AS mFParentID, b.PLMxprsl*(case a.PLKprdj when 0 then 1 else \r\n" +
                        "(\r\n" +
		                    "case a.FSaleType when 0 then FLOOR(@PosAmt/a.BeginJe) else FLOOR(@PosQty/a.BeginJe) end\r\n" +
	                    ") end) AS mFQty, b.PLMxprdj AS mFPrice, a.Selectbz, a.KInterID AS mFGroupID\r\n" +
                        "FROM dbo.Pr_LargessK AS a INNER JOIN\r\n" +
                          "dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID\r\n" +
                        "WHERE (a.BeginDate <= GETDATE()) AND (a.EndDate >= GETDATE()) AND (a.PLKshbz = 1) \r\n" +
                        "AND (a.PLtype = 1 OR a.PLtype = 2) and (a.PLKPrsl = 0) and (a.PLstID = @iStockID) and (a.PLstate = 1)\r\n" +
                        "and ((a.BeginJe <= @PosAmt) and (a.EndJe >= @PosAmt) and (a.FSaleType = 0)\r\n" +
                        "or (a.BeginJe <= @PosQty) and (a.EndJe >= @PosQty) and (a.FSaleType = 1)) \r\n" +
    
                        "if exists(Select * from  t_FL_LargessSets) return  \r\n" +
    
                        "insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)\r\n" +
                        "SELECT dbo.Pr_LargessMx.MEntryID, dbo.Pr_LargessK.PLtype, '买一送一促销' AS mFSetName, dbo.Pr_LargessMx.MFitemID, \r\n" +
                              "dbo.t_FL_LargessMade.mFItemID AS mFParentID, dbo.Pr_LargessMx.PLMxprsl AS mFQty, \r\n" +
                              "dbo.Pr_LargessMx.PLMxprdj AS mFPrice, dbo.Pr_LargessK.Selectbz, dbo.Pr_LargessK.KInterID AS mFGroupID\r\n" +
                        "FROM  dbo.t_FL_LargessMade INNER JOIN\r\n" +
                              "dbo.Pr_LargessK ON dbo.t_FL_LargessMade.mFItemID = dbo.Pr_LargessK.KFitemID INNER JOIN\r\n" +
                              "dbo.Pr_LargessMx ON dbo.Pr_LargessK.KInterID = dbo.Pr_LargessMx.MInterID\r\n" +
                        "WHERE (Pr_LargessK.BeginDate <= GETDATE()) AND (Pr_LargessK.EndDate >= GETDATE()) \r\n" +
                        "AND (Pr_LargessK.PLKshbz = 1) AND (Pr_LargessK.PLtype = 0) and Pr_LargessK.PLKprsl <= dbo.t_FL_LargessMade.mFQty\r\n" +
                        "and (dbo.Pr_LargessK.PLstate = 1) and Pr_LargessK.PLstID = @iStockID  \r\n" +

                        "Delete From t_FL_LargessMade where mFItemID in (select mFParentID from t_FL_LargessSets)\r\n" +

                        "---定额赠送（含买100加1促销）->1、按分类(PLKPrsl=1)\r\n" +
                        "DECLARE Dt_Cursor CURSOR FOR\r\n" +
                        "SELECT KInterID, BeginJe, EndJe, KFitemID,FSaleType FROM dbo.Pr_LargessK\r\n" +
                        "WHERE (BeginDate <= GETDATE()) AND (EndDate >= GETDATE()) \r\n" +
                        "AND (PLKshbz = 1) AND ((PLtype = 1) or (PLtype = 2)) AND (PLKPrsl = 1) and (PLstate = 1) and PLstID = @iStockID\r\n" +
                        "OPEN Dt_Cursor\r\n" +
                        "FETCH NEXT FROM Dt_Cursor into @KInterID,@BeginAmt,@EndAmt,@FItemID,@FSaleType\r\n" +
                        "WHILE @@FETCH_STATUS = 0\r\n" +
                        "BEGIN\r\n" +
                            "Set @PosAmt = 0\r\n" +
                            "if (@FSaleType = 0)\r\n" +
                            "begin --按金额\r\n" +
		                    "SELECT @PosAmt = ISNull(SUM(mFActualAmount),0) FROM t_FL_LargessMade\r\n" +
		                    "WHERE mFClassID in (Select FItemID from f_GetGoodsClass(@FItemID))\r\n" +
		                "end\r\n" +
		                "else\r\n" +
		                "begin\r\n" +
		                    "SELECT @PosAmt = ISNull(SUM(mFQty),0) FROM t_FL_LargessMade\r\n" +
		                    "WHERE mFClassID in (Select FItemID from f_GetGoodsClass(@FItemID))\r\n" +
		                "end\t\r\n" +
		                "if (@PosAmt >=@BeginAmt) and (@PosAmt<=@EndAmt)\r\n" +
		                "begin\t\r\n" +
		                    "insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)\r\n" +
		                    "SELECT b.MEntryID, a.PLtype, (CASE a.PLtype WHEN 2 THEN '买100加1赠送' ELSE '定额赠送促销' END) AS mFSetName, \r\n" +
		                    "b.MFitemID,a.KFitemID as mFParentID, b.PLMxprsl*(case a.PLKprdj when 0 then 1 else (\r\n" +
		                    "case a.FSaleType when 0 then FLOOR(@PosAmt/a.BeginJe) else FLOOR(@PosAmt/a.BeginJe) end\r\n" +
		                    ") end) AS mFQty,b.PLMxprdj AS mFPrice, a.Selectbz, a.KInterID AS mFGroupID\r\n" +
		                    "FROM dbo.Pr_LargessK AS a INNER JOIN dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID\r\n" +
		                    "WHERE (a.BeginDate <= GETDATE()) AND (a.EndDate >= GETDATE()) AND (a.PLKshbz = 1)  \r\n" +
		                    "AND (a.PLtype = 1 or a.PLtype = 2) and (a.PLstate = 1) and a.PLstID = @iStockID and a.KInterID = @KInterID\r\n" +

		                    "Delete From t_FL_LargessMade WHERE mFClassID in (Select FItemID from f_GetGoodsClass(@FItemID)) \t\r\n" +
		                "end	\r\n" +
	
                            "FETCH NEXT FROM Dt_Cursor into @KInterID,@BeginAmt,@EndAmt,@FItemID,@FSaleType\r\n" +
                        "End\r\n" +
                        "CLOSE Dt_Cursor\r\n" +
                        "DEALLOCATE Dt_Cursor\r\n" +

                        "---定额赠送（含买100加1促销）->2、按品牌(PLKPrsl=2)\r\n" +
                        "insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)\r\n" +
                        "SELECT b.MEntryID, a.PLtype, (CASE a.PLtype WHEN 2 THEN '买100加1赠送' ELSE '定额赠送促销' END) AS mFSetName, \r\n" +
                        "b.MFitemID, a.KFitemID AS mFParentID, b.PLMxprsl*(case a.PLKprdj when 0 then 1 else (\r\n" +
	                    "case a.FSaleType when 0 then FLOOR(c.FAmount/a.BeginJe) else FLOOR(c.FQty/a.BeginJe) end\r\n" +
	                    ") end) AS mFQty, b.PLMxprdj AS mFPrice, a.Selectbz, a.KInterID AS mFGroupID\r\n" +
                        "FROM dbo.Pr_LargessK AS a INNER JOIN\r\n" +
                          "dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID INNER JOIN\r\n" +
                          "(SELECT mPrB_ID, SUM(mFActualAmount) AS FAmount, SUM(mFQty) AS FQty FROM dbo.t_FL_LargessMade\r\n" +
                          "GROUP BY mPrB_ID) AS c ON a.KFitemID = c.mPrB_ID\r\n" +
                        "WHERE (a.BeginDate <= GETDATE()) AND (a.EndDate >= GETDATE()) AND (a.PLKshbz = 1) \r\n" +
                        "AND (a.PLtype = 1 OR a.PLtype = 2) and (a.PLKPrsl = 2) and (a.PLstID = @iStockID) and (a.PLstate = 1)\r\n" +
                        "and ((a.BeginJe <= c.FAmount) and (a.EndJe >= c.FAmount) and (a.FSaleType = 0)\r\n" +
                        "Or (a.BeginJe <= c.FQty) and (a.EndJe >= c.FQty) and (a.FSaleType = 1))\r\n" +

                        "---定额赠送（含买100加1促销）->3、按商品(PLKPrsl=3)\r\n" +
                        "insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)\r\n" +
                        "SELECT b.MEntryID, a.PLtype, (CASE a.PLtype WHEN 2 THEN '买100加1赠送' ELSE '定额赠送促销' END) AS mFSetName, \r\n" +
                        "b.MFitemID, a.KFitemID AS mFParentID, b.PLMxprsl*(case a.PLKprdj when 0 then 1 else (\r\n" +
	                    "case a.FSaleType when 0 then FLOOR(c.FAmount/a.BeginJe) else FLOOR(c.FQty/a.BeginJe) end\r\n" +
	                    ") end) AS mFQty, b.PLMxprdj AS mFPrice, a.Selectbz, a.KInterID AS mFGroupID\r\n" +
                        "FROM dbo.Pr_LargessK AS a INNER JOIN\r\n" +
                          "dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID INNER JOIN\r\n" +
                          "(SELECT mFItemID, SUM(mFActualAmount) AS FAmount, SUM(mFQty) AS FQty FROM dbo.t_FL_LargessMade\r\n" +
                          "GROUP BY mFItemID) AS c ON a.KFitemID = c.mFItemID\r\n" +
                        "WHERE (a.BeginDate <= GETDATE()) AND (a.EndDate >= GETDATE()) AND (a.PLKshbz = 1) \r\n" +
                        "AND (a.PLtype = 1 OR a.PLtype = 2) and (a.PLKPrsl = 3) and (a.PLstID = @iStockID) and (a.PLstate = 1)\r\n" +
                        "and ((a.BeginJe <= c.FAmount) and (a.EndJe >= c.FAmount) and (a.FSaleType = 0)\r\n" +
                        "Or (a.BeginJe <= c.FQty) and (a.EndJe >= c.FQty) and (a.FSaleType = 1))\r\n" +

                        "---定额赠送（含买100加1促销）->4、按供应商(PLKPrsl=4)\r\n" +
                        "insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)\r\n" +
                        "SELECT b.MEntryID, a.PLtype, (CASE a.PLtype WHEN 2 THEN '买100加1赠送' ELSE '定额赠送促销' END) AS mFSetName, \r\n" +
                        "b.MFitemID, a.KFitemID AS mFParentID, b.PLMxprsl*(case a.PLKprdj when 0 then 1 else (\r\n" +
	                    "case a.FSaleType when 0 then FLOOR(c.FAmount/a.BeginJe) else FLOOR(c.FQty/a.BeginJe) end\r\n" +
	                    ") end) AS mFQty, b.PLMxprdj AS mFPrice, a.Selectbz, a.KInterID AS mFGroupID\r\n" +
                        "FROM dbo.Pr_LargessK AS a INNER JOIN\r\n" +
                          "dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID INNER JOIN\r\n" +
                          "(SELECT mghdwID, SUM(mFActualAmount) AS FAmount, SUM(mFQty) AS FQty FROM dbo.t_FL_LargessMade\r\n" +
                          "GROUP BY mghdwID) AS c ON a.KFitemID = c.mghdwID\r\n" +
                        "WHERE (a.BeginDate <= GETDATE()) AND (a.EndDate >= GETDATE()) AND (a.PLKshbz = 1) \r\n" +
                        "AND (a.PLtype = 1 OR a.PLtype = 2) and (a.PLKPrsl = 4) and (a.PLstID = @iStockID) and (a.PLstate = 1)\r\n" +
                        "and ((a.BeginJe <= c.FAmount) and (a.EndJe >= c.FAmount) and (a.FSaleType = 0)\r\n" +
                        "Or (a.BeginJe <= c.FQty) and (a.EndJe >= c.FQty) and (a.FSaleType = 1))\r\n" +

                        "Delete From t_FL_LargessMade where mFItemID in (select mFParentID from t_FL_LargessSets)\r\n" +
    
                        "---定额赠送（含买100加1促销）->5、按多个商品(PLKPrsl=5) -同一单不允许多次使用PLKprdj = 0  \r\n" +
                        "SELECT c.MInterID, b.FAmount, b.FQty,\r\n" +
                        "case a.PLKprdj when 0 then 1 else \r\n" +
                        "(\r\n" +
		                    "case a.FSaleType when 0 then FLOOR(b.FAmount/a.BeginJe) else FLOOR(b.FQty/a.BeginJe) end\r\n" +
	                    ") end as FConvert INTO #Data_Made_Sale\r\n" +
	                    "FROM (SELECT MFitemID, MInterID FROM dbo.Pr_LargessMx WHERE (mFItemType = 1)\r\n" +
	                      "GROUP BY MFitemID, MInterID) AS c INNER JOIN\r\n" +
	                      "(SELECT mFItemID, SUM(mFActualAmount) AS FAmount, SUM(mFQty) AS FQty\r\n" +
	                       "FROM dbo.t_FL_LargessMade GROUP BY mFItemID) AS b ON c.MFitemID = b.mFItemID INNER JOIN\r\n" +
                        "dbo.Pr_LargessK AS a ON a.KInterID = c.MInterID\r\n" +
                        "WHERE (a.BeginDate <= GETDATE()) AND (a.EndDate >= GETDATE()) AND (a.PLKshbz = 1) \r\n" +
                        "AND (a.PLtype = 1 OR a.PLtype = 2) and (a.PLKPrsl = 5) and (a.PLstID = @iStockID) and (a.PLstate = 1)\r\n" +
                        "and ((a.BeginJe <= b.FAmount) and (a.EndJe >= b.FAmount) and (a.FSaleType = 0) and (a.PLKprdj = 0)\r\n" +
                        "or (a.BeginJe <= b.FAmount) and (a.FSaleType = 0) and (a.PLKprdj = 1)\r\n" +
                        "Or (a.BeginJe <= b.FQty) and (a.EndJe >= b.FQty) and (a.FSaleType = 1) and (a.PLKprdj = 0)\r\n" +
                        "or (a.BeginJe <= b.FQty) and (a.FSaleType = 1) and (a.PLKprdj = 1))\r\n" +
    
                        "insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)\r\n" +
                        "SELECT b.MEntryID, a.PLtype, (CASE a.PLtype WHEN 2 THEN '买100加1赠送' ELSE '定额赠送促销' END) AS mFSetName, \r\n" +
                        "b.MFitemID, a.KFitemID AS mFParentID, b.PLMxprsl*c.FConvert AS mFQty, b.PLMxprdj AS mFPrice, a.Selectbz, a.KInterID AS mFGroupID\r\n" +
                        "FROM dbo.Pr_LargessK AS a INNER JOIN\r\n" +
		                    "dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID INNER JOIN\r\n" +
		                    "#Data_Made_Sale as c ON a.KInterID = c.MInterID\r\n" +
	                    "where b.mFItemType = 0\r\n" +
		
	                    "drop table #Data_Made_Sale\r\n" +
                     "end";
            erroStr += DataHelperLocal.ExecuteSQL(strSql);
            if (erroStr != "")
            {
                MessageBox.Show(erroStr, "数据升级出错:");
                return false;
            }
            strSql = string.Format("Update AutoID Set FLastID = {0} where FName = 'PosDBVersion'", mVersion);
            DataHelperLocal.ExecuteSQL(strSql);
            return true;
        }
        /// <summary>
        /// Runs the steps in ascending number order and returns false at the first failing step.
        /// Each line asks checkPosDataVersion first and calls the Exe method only when the stored
        /// version is lower, so on an up-to-date database no step runs. One unversioned script in
        /// the middle runs on every call; its errors neither stop the chain nor change the result.
        /// </summary>
        public bool DataBaseUpgrade()
        {
            // && short-circuits. When the check returns true the Exe call is skipped, and the line
            // returns only when the check is false and the step then fails. Example: with 20180806
            // stored, this line is skipped and Exe20180807 runs next.
            if (!checkPosDataVersion(20180806) && !Exe20180806(20180806)) return false;
            // Reads Parameter_Pos.mFUPOSComPort, which the step above adds.
            if (!checkPosDataVersion(20180807) && !Exe20180807(20180807)) return false;
            // Creates B_UpdateTimeEx, which the next step extends and fills.
            if (!checkPosDataVersion(20180808) && !Exe20180808(20180808)) return false;
            if (!checkPosDataVersion(20180809) && !Exe20180809(20180809)) return false;
            // Adds t_FL_LargessSome.mFLgQty and mFLgPrice, which pr_GetLargessPack uses.
            if (!checkPosDataVersion(20180810) && !Exe20180810(20180810)) return false;
            // This step also checks an AutoID marker row of its own, besides the version row.
            if (!checkPosDataVersion(20190326) && !Exe20190326(20190326)) return false;
            // Both of its scripts run before the result is judged.
            if (!checkPosDataVersion(20190822) && !Exe20190822(20190822)) return false;
            // Repeats the line above. When the first attempt succeeded, FLastID is 20190822, so
            // this check returns true and nothing runs.
            if (!checkPosDataVersion(20190822) && !Exe20190822(20190822)) return false;
            // Adds bSourceEntryID, which pr_GetLargessPack reads later.
            if (!checkPosDataVersion(20200903) && !Exe20200903(20200903)) return false;
            // Creates pr_GetLargessPack; the next line's ALTER depends on it.
            if (!checkPosDataVersion(20200904) && !Exe20200904(20200904)) return false;
            // The last versioned step before the unversioned script below.
            if (!checkPosDataVersion(20200909) && !Exe20200909(20200909)) return false;
            // Holds the unversioned script's result until the end.
            string erroStr = "";
            // Not tied to any version number, so it is sent on every call; every block tests
            // syscolumns first, so once applied it changes nothing. It adds
            // t_FL_LargessMade.mPrA_ID, which the procedure text of Exe20201123 groups by, so it
            // must come before that step.
            string strSql = "\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Pr_PosMx') and name='FCompagesFlag')\r\n" +
                            "begin\r\n" +
                "	             alter table Pr_PosMx add FCompagesFlag int\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Temp_Pr_PosMx') and name='FCompagesFlag')\r\n" +
                            "begin\r\n" +
                "	             alter table Temp_Pr_PosMx add FCompagesFlag int\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('t_FL_LargessMade') and name='mPrA_ID')\r\n" +
                            "begin\r\n" +
                "	             alter table t_FL_LargessMade add mPrA_ID int\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFRefundPosFlag')\r\n" +
                            "begin\r\n" +
                            "alter table Parameter_Pos add mFRefundPosFlag bit\r\n" +
                            "exec('Update Parameter_Pos set mFRefundPosFlag = 0')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Pr_PosMx') and name='mFScEntryID')\r\n" +
                            "begin\r\n" +
                "	            alter table Pr_PosMx add mFScEntryID int\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFDcPointQtyUn')\r\n" +
                            "begin\r\n" +
                "	            alter table Parameter_Pos add mFDcPointQtyUn int\r\n" +
                            "	exec('Update Parameter_Pos set mFDcPointQtyUn = 0')\r\n" +
                            "end\r\n" +
                            "if not exists(select * from syscolumns where id=object_id('Parameter_Pos') and name='mFGetherType')\r\n" +
                            "begin\r\n" +
                "	            alter table Parameter_Pos add mFGetherType int\r\n" +
                            "	exec('Update Parameter_Pos set mFGetherType = 0')\r\n" +
                            "end";

            // The result is stored but not tested here, so a failure does not stop the steps
            // below.
            erroStr = DataHelperLocal.ExecuteSQL(strSql);
            // Needs pr_GetLargessSome2 to exist, since the step uses ALTER.
            if (!checkPosDataVersion(20201121) && !Exe20201121(20201121)) return false;
            // Brings in the attribute scope that reads mPrA_ID, the column added by the script
            // above.
            if (!checkPosDataVersion(20201123) && !Exe20201123(20201123)) return false;
            // Replaces pr_GetPOSPrinData with ALTER, so that procedure must already exist.
            if (!checkPosDataVersion(20210908) && !Exe20210908(20210908)) return false;
            // Replaces pr_GetClassData, which Exe20190326 also alters; the body written here is
            // the one left in place.
            if (!checkPosDataVersion(20211209) && !Exe20211209(20211209)) return false;
            // The last replacement of pr_GetLargessSome2 in this chain, so its body is the one
            // left in place.
            if (!checkPosDataVersion(20220305) && !Exe20220305(20220305)) return false;
            // The unversioned script's error is shown only here, after the later steps have
            // succeeded. If one of them returned false first, this text is never shown.
            if (erroStr.Length > 1)
                MessageBox.Show("错误：" + erroStr);
            // Returns true even when the unversioned script failed, since its error is only
            // displayed.
            return true;
        }
    }
}
