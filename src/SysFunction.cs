/*
 * Collects the helper routines that the point-of-sale screens call for bill numbers, auto IDs,
 * promotion and member prices, amount rounding, barcode check digits, logging and a licence
 * record. Queries go either to the local database through DataHelperLocal or to the remote server
 * through RmoWebService. Most methods read global settings and session values from SysVar, such as
 * stock ID, user ID, rounding modes and the licence text, so those must be loaded before the
 * methods are called. The pricing methods only ever lower a running price and append each step to
 * SysVar.sGetPriceLog. The licence methods share SysVar.sVerification: SetVerification fills it,
 * saveVerificationTimes rewrites it and the database, and getVerification reads single keys from
 * it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Threading;
using System.Web.Services;
using System.IO;
using Microsoft.Win32;
using System.Drawing;
using LitJson;

using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace POS
{
    /// <summary>
    /// None of the members keep any fields, so instance methods such as GetSpPrice or
    /// SetNewBillHint behave the same on a new instance as on a shared one. All of their state
    /// lives in SysVar and in the databases.
    /// </summary>
    public class SysFunction
    {
        #region 获取单据编码
        /// <summary>
        /// Gets the next bill number from the local stored procedure pr_GetBillNumber and puts the
        /// POS number in front of it. The remote variant GetBillNo_Rmo adds no such prefix.
        /// </summary>
        public string GetBillNo(string hbillName, string htbname, string hfieldname)
        {
            // The output parameter is selected as the last statement, so GetValue receives it as a
            // single scalar.
            string hSql = "declare @Rec varchar(50) "
                        + "EXEC [pr_GetBillNumber] '" + hbillName + "','" + htbname + "','" + hfieldname + "',@Rec OutPut select @Rec";
            // The result is the station prefix followed by the procedure's value. For example,
            // prefix "01" and value "000123" give "01000123".
            return SysVar.sPosNumber + DataHelperLocal.GetValue(hSql).ToString();
        }
        /// <summary>
        /// 获取微信条码
        /// </summary>
        /// <returns></returns>
        public static string GetTimeStamp()
        {
            // The difference from the Unix epoch is measured in UTC, so the result does not depend
            // on the local time zone.
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // Convert.ToInt64 rounds the fractional seconds to the nearest whole number (a
            // midpoint goes to the even value), so the result can be one second ahead of the
            // truncated value.
            return Convert.ToInt64(ts.TotalSeconds).ToString();
        }
        #endregion

        /// <summary>
        /// Counts the significant digits after the decimal point of a double, using its default
        /// string form. Trailing zeros do not count, and exponent forms such as "2.869E-05" are
        /// expanded by adding the exponent to the digits of the mantissa. Integers and positive
        /// exponents give 0.
        /// </summary>
        public static int GetNumberOfDecimalPlaces(double decimalV) //DECIMAL
        {
            int numberOfDecimalPlaces = 0;

            string sNum = decimalV.ToString();
            
            // Splits the number into an integer part and a fraction part. For 1.25 the parts are
            // "1" and "25", and the first branch counts 2.
            string[] arrNum = sNum.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

            // The first branch runs only for plain decimals. Integers (a single part) and exponent
            // forms (an "E" inside the fraction) both go to the else branch.
            if (arrNum.Length == 2 && arrNum[1].Length > 0 && !arrNum[1].ToUpper().Contains("E"))//小数点后的数值不等于零
            {
                int j = arrNum[1].Length - 1;
                // Walks back over trailing zeros and stops at the first non-zero digit. For "50",
                // j goes from 1 to 0, so the count is 1.
                while (arrNum[1][j] == '0' && j-- > 0) { }
                numberOfDecimalPlaces = j + 1;
            }
            else
            {
                //判断原因：科学技术 money类型的会转换为2.869E-05，表示2.869*(10的-5次方),从而出现出现Bug23856，因此需要做出判断
                string strDecimaValue = decimalV.ToString();
                // Splitting on '-' separates the mantissa from a negative exponent. "2.869E-05"
                // becomes "2.869E" and "05", which gives 5 places before the mantissa is looked
                // at. A leading minus sign is dropped because of RemoveEmptyEntries.
                arrNum = strDecimaValue.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                if (arrNum.Length == 2 && arrNum[1].Length > 0)
                {
                    numberOfDecimalPlaces = int.Parse(arrNum[1]);
                }
                // Drops the final character, which is the 'E' in exponent form. For a plain
                // integer such as "5" this leaves an empty string, which then adds nothing.
                strDecimaValue = arrNum[0].Substring(0, arrNum[0].Length - 1);
                arrNum = strDecimaValue.Split(new char[] { '.' });
                if (arrNum.Length == 2 && arrNum[1].Length > 0)
                {
                    //记录数值后面的0
                    int j = arrNum[1].Length - 1;
                    while (arrNum[1][j] == '0' && j-- > 0) { }
                    // Adds the mantissa's fraction digits to the exponent. For 2.869E-05 this is 5
                    // + 3 = 8, which matches 0.00002869.
                    numberOfDecimalPlaces = numberOfDecimalPlaces + j + 1;
                }
            }
            return numberOfDecimalPlaces;
        }

        /// <summary>
        /// Checks a quantity against the allowed decimal places. Only an FPriceType of 0 is
        /// restricted, and the limit comes from SysVar.iDcPointQtyUn.
        /// </summary>
        public static bool VerifyQtyScale(double mQty, int FPriceType)//DECIMAL
        {
            //取得当前数量的小数位数
            int numberOfDecimalPlaces = GetNumberOfDecimalPlaces(mQty);
            //判断数量的小数位是否为零
            if (FPriceType == 0 && numberOfDecimalPlaces > SysVar.iDcPointQtyUn)
            {
                // Example: quantity 1.25 has 2 places, so with a limit of 1 and FPriceType 0 it is
                // rejected. Any other price type accepts it.
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// 再包装Json
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static string GetValidJson(string json)
        {
            string strJson = "";
            // The start and the end are checked separately, so a missing bracket is added only on
            // the side that lacks it. "{a}" becomes "[{a}]". An empty or null input throws,
            // because Substring needs at least one character.
            if (json.Substring(0, 1) != "[")
                strJson = "[" + json;
            else
                strJson = json;
             // The end test looks at the original json, not at strJson, but the last character is
             // the same either way.
             if (json.Substring(json.Length - 1, 1) != "]")
                 strJson += "]";
             return strJson;
        }

        /// <summary>
        /// 获取交易单号，最大长度为32位
        /// </summary>
        /// <param name="sBillNo"></param>
        /// <returns></returns>
        public static string GetMobilePayClientSn(string sBillNo)
        {
            // The client serial is the bill number followed by the current 10-digit Unix
            // timestamp, so repeated payments for the same bill get different serials.
            string strClientSn = sBillNo + GetTimeStamp();

            if (strClientSn.Length > 32)
            {
                // Keeps the last 32 characters, so the timestamp always survives and the start of
                // the bill number is cut. A 25-character bill number plus 10 digits (35
                // characters) loses its first 3 characters.
                strClientSn = strClientSn.Substring(strClientSn.Length - 32);
            }
            return strClientSn;
        }
        #region 获取单据编码
        /// <summary>
        /// 获取单据编码
        /// 用于查询Case时没有初始化DataAccess的情况下使用
        /// </summary>
        /// <param name="sBillName"></param>
        /// <param name="sTableName"></param>
        /// <param name="sFieldName"></param>
        /// <returns></returns>
        public static string GetBillNo_Rmo(string sBillName, string sTableName, string sFieldName)
        {
            try
            {
                // Calls the same numbering procedure as GetBillNo, but on the remote server
                // through the web service. A NULL output becomes '0001' in the query itself.
                string strSql = @"declare @ERESULT VARCHAR(100), @mResult varchar(30), @RC int EXEC @RC =.[dbo].[pr_GetBillNumber] '" + sBillName + "', '" + sTableName + "', '" + sFieldName + @"',@mResult  OUTPUT  DECLARE @mNumber nvarchar(100) SELECT isnull(CONVERT(nvarchar, @mResult), '0001') as FBillNo";
                DataTable tmpDt = RmoWebService.GetPosDataTableBySql(strSql);
                // When the web service returns no table, returns no rows or throws, the method
                // falls back to a Unix timestamp. Callers therefore always get some non-empty
                // number.
                if(tmpDt == null)
                {
                    return GetTimeStamp();
                }
                if (tmpDt.Rows.Count > 0)
                {
                    return CommFunc.ConvertDBNullToString(tmpDt.Rows[0]["FBillNo"]);
                }
                else
                {
                    return GetTimeStamp();
                }
            }
            catch
            {
                return GetTimeStamp();
            }
        }
        #endregion

        #region 根据主键返回分页SQL
        /// <summary>
        /// 根据主键返回分页SQL
        /// 用于Grid2中
        /// 将Grid2的Case的值返回过来
        /// </summary>
        /// <param name="sPrimary"></param>
        /// <param name="sFieldList"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static string GetPageSQL(string sPrimary, string sFieldList, string sql)
        {
            // Builds paging SQL around a caller's query. The sql argument must begin with its FROM
            // clause, because it is appended both after Count({0}) and after the field list. The
            // text leaves @PageIndex and @PageSize undeclared, so the caller has to declare and
            // supply them. Example: page index 2 with page size 20 returns rows 41 to 60, and
            // FRowCount carries the total. A page size of 0 is replaced by 2.
            return string.Format(@"Declare @RowCount int 
                    Declare @StartRecord int
                    Declare @EndRecord int 
                    if (@PageSize = 0) Set @PageSize = 2
                    set @StartRecord = @PageIndex*@PageSize
                    set @EndRecord = @StartRecord + @PageSize
                    Select @RowCount=Count({0}) {2}
                    select *,@RowCount as FRowCount from (select row_number() over (order by {0}) as FRowId,
                    {1} {2}) as t where FRowId > @StartRecord and FRowId <= @EndRecord", sPrimary, sFieldList, sql);
        }
        #endregion

        #region 全局的必要函数
        #region ConvertToString(object obj)
        /// <summary>
        /// 转换成字符串
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string ConvertToString(object obj)
        {
            // Both null and DBNull give an empty string, so callers can concatenate the result
            // without checks.
            if (obj == null)
            {
                return "";
            }
            else if (obj == DBNull.Value)
            {
                return "";
            }
            else
                return Convert.ToString(obj);
        }
        #endregion

        #region ConvertToDecimal(object obj)
        /// <summary>
        /// 转换为decimal
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static decimal ConvertToDecimal(object obj)
        {
            // Null and DBNull give 0 here before CommFunc is called, so the conversion for other
            // values is left to CommFunc.ConvertDBNullToDecimal.
            if (obj == null)
            {
                return 0;
            }
            else if (obj == DBNull.Value)
            {
                return 0;
            }
            else
                return CommFunc.ConvertDBNullToDecimal(obj);
        }
        #endregion
        #region ConvertToInt(object obj)
        /// <summary>
        /// 转换为Int
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static int ConvertToInt(object obj)
        {
            int hResult = 0;
            try
            {
                // The DBNull test comes first. Both DBNull and null give 0.
                if (Convert.IsDBNull(obj) || obj == null)
                {
                    hResult = 0;
                }
                else
                {
                    // A blank or whitespace-only value skips parsing and keeps 0.
                    if (obj.ToString().Trim().Length > 0)
                    {
                        // TryParse sets hResult to 0 when it fails, so "3.5" or "abc" gives 0
                        // instead of throwing. Surrounding whitespace is accepted by the default
                        // integer parsing.
                        int.TryParse(obj.ToString(), out hResult);
                    }
                }
                return hResult;
            }
            catch
            {
                // An exception, for example from a ToString override, still returns the current
                // value of hResult, which is 0 at that point.
                return hResult;
            }
        }
        #endregion
        #endregion

        #region"获取自动编码"

        /// <summary>
        /// 获取自动编码
        /// </summary>
        /// <param name="htbname">表名</param>
        /// <param name="hfieldname">自编字段</param>
        /// <returns></returns>
        public int GetMaxID(string htbname, string hfieldname)
        {
            //方法优化取得一个数之后立刻将数据保存到Autoid表中
            string mSql = string.Format(@"Declare @msql varchar(5000)
                        Declare @mMaxID int
                        if not exists(Select * from AutoID where FName = '{0}')
                        begin Insert into AutoID(FName,FLastID) values('{0}',0) end
                        Declare @mUseMaxID int Declare @mTmpMaxID int 
                        Select @mUseMaxID = isnull(max({1}),0) from {0}
                        Select @mTmpMaxID = IsNull(FLastID,0) from AutoID where FName = '{0}'
                        if (@mUseMaxID > @mTmpMaxID) 
                        begin 
	                        Update AutoID set FLastID = @mUseMaxID+1 where FName = '{0}'
                        end else begin 
	                        Update AutoID set FLastID = isnull(FLastID,0)+1 where FName = '{0}'
                        end
                        Select FLastID from AutoID where FName = '{0}'", htbname, hfieldname);

            // The SQL keeps one AutoID row per table name and returns a new ID that is larger than
            // both the table's current maximum and the last ID it handed out. Example: table
            // maximum 50 and FLastID 40 give 51; table maximum 50 and FLastID 60 give 61. The
            // AutoID row is created with 0 the first time a table name is used. The table and
            // field names are placed into the SQL as identifiers.
            DataTable dtmp = DataHelperLocal.GetDataTable(mSql);

            // Returns 0 only when the final select finds no AutoID row.
            if (dtmp.Rows.Count > 0)
            {
                return Convert.ToInt32(dtmp.Rows[0]["FLastID"]);
            }
            else
            {
                return 0;
            }
        }
        #endregion

        #region 获取自动编码
        /// <summary>
        /// 获取自动编码
        /// </summary>
        /// <param name="strTablename">表名</param>
        /// <param name="strFieldname">自编字段</param>
        /// <returns></returns>
        public static int GetRmoMaxID(string strTablename, string strFieldname)
        {
            // Same ID logic as GetMaxID, but it runs against the remote server through
            // RmoWebService, so IDs come from the server's AutoID table.
            string mSql = string.Format(@"Declare @msql varchar(5000)
                        Declare @mMaxID int
                        if not exists(Select * from AutoID where FName = '{0}')
                        begin Insert into AutoID(FName,FLastID) values('{0}',0) end
                        Declare @mUseMaxID int Declare @mTmpMaxID int 
                        Select @mUseMaxID = isnull(max({1}),0) from {0}
                        Select @mTmpMaxID = IsNull(FLastID,0) from AutoID where FName = '{0}'
                        if (@mUseMaxID > @mTmpMaxID) 
                        begin 
	                        Update AutoID set FLastID = @mUseMaxID+1 where FName = '{0}'
                        end else begin 
	                        Update AutoID set FLastID = isnull(FLastID,0)+1 where FName = '{0}'
                        end
                        Select FLastID from AutoID where FName = '{0}'", strTablename, strFieldname);

            DataTable dtmp = RmoWebService.GetPosDataTableBySql(mSql);
            // A null table from the web service is treated like an empty result and gives 0, so 0
            // also means the remote call failed.
            if (dtmp == null)
            {
                return 0;
            }
            else if (dtmp.Rows.Count > 0)
            {
                return Convert.ToInt32(dtmp.Rows[0]["FLastID"]);
            }
            else
            {
                return 0;
            }
        }
        #endregion
      
        #region"获行取上操作员的关联上级ID"
        /// <summary>
        /// Looks up the class record that this class is linked to through FHeaQ_InterID. A class
        /// with no row, or a NULL link, gives 0. SetMemberInt_Amt and AutoOffWorkFlag use the same
        /// link.
        /// </summary>
        public static int GetHeaQClassID(int mClassID)
        {
            string vSql = string.Format(@"SELECT FHeaQ_InterID FROM Pr_PosClass WHERE (KInterID = {0})", mClassID);
            DataTable dta = DataHelperLocal.GetDataTable(vSql);
            if (dta.Rows.Count > 0)
            {
                return CommFunc.ConvertDBNullToInt32(dta.Rows[0]["FHeaQ_InterID"]);
            }
            else
            {
                return 0;
            }
        }
        #endregion

        #region"检查最低售价中是否有此商品"
        /// <summary>
        /// 检查最低售价中是否有此商品
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public bool GetPriceRecover(DataRow dr)
        {
            // Checks whether the row's current actual price is exactly a promotion price that
            // applies to its quantity. If it is, the row is reset to its list price and true is
            // returned. The DataRow passed in is changed in place.
            bool bFlag = false;
            int mItemID = CommFunc.ConvertDBNullToInt32(dr["mFItemID"]);
            decimal mQty = CommFunc.ConvertDBNullToDecimal(dr["mFQty"]);
            decimal mPrice = CommFunc.ConvertDBNullToDecimal(dr["mFPrice"]);
            decimal mActualPrice = CommFunc.ConvertDBNullToDecimal(dr["mFActualPrice"]);

            #region"定量限价"

            // Type 2 promotions match when their quantity threshold is at most the row's quantity
            // and their price equals the current actual price. Only the current store's promotions
            // active right now are considered.
            string strSql = "select * from SalesPromotion where (mState = 1) and mTime_Begin <= GetDate() and mTime_End >= GetDate() and mFItemID =" + mItemID.ToString() + " and mStID =" + SysVar.iStockID.ToString() + " and mSPtype = 2 and mSp_Qty <= " + mQty.ToString() + " and mSp_Price = " + mActualPrice.ToString() + " Order by MEntryID Desc";
            DataTable tmpDt = DataHelperLocal.GetDataTable(strSql);
            if (tmpDt.Rows.Count > 0)
            {
                // Restores mFActualPrice from mFPrice. Because both checks compare against the
                // price read at the start, the second check is not affected by this change.
                dr["mFActualPrice"] = mPrice;
                bFlag = true;
            }
            #endregion

            #region"限量特价"

            // Type 1 promotions need the quantity to equal mSp_Qty exactly, not merely to reach
            // it.
            strSql = "select * from SalesPromotion where (mState = 1) and mTime_Begin <= GetDate() and mTime_End >= GetDate() and mFItemID =" + mItemID.ToString() + " and mStID =" + SysVar.iStockID.ToString() + " and mSPtype = 1 and mSp_Qty = " + mQty.ToString() + " and mSp_Price = " + mActualPrice.ToString() + " Order by MEntryID Desc";
            tmpDt = DataHelperLocal.GetDataTable(strSql);
            if (tmpDt.Rows.Count > 0)
            {
                dr["mFActualPrice"] = mPrice;
                bFlag = true;
            }
            #endregion

            return bFlag;
        }
        #endregion

        #region"销售促销价格求解"
        /// <summary>
        /// Starts from dActualdPrice and runs five promotion checks in order: store-wide discount,
        /// item special, exact-quantity price, quantity-threshold price and timed discount. Each
        /// one replaces the running price only when it is lower. mPromType ends up as the code of
        /// the last rule that lowered the price, and stays unchanged if none did. Example: list
        /// price 20, current price 20, store rate 0.9 gives 18 (110); an item special of 15 gives
        /// 15 (100); an exact-quantity price of 16 is higher and is ignored.
        /// </summary>
        public decimal GetSpPrice(int hStockID, int hFItemID, decimal hQty, decimal hPrice, decimal dActualdPrice, ref int mPromType)
        {
            // Works on a copy of the price so that every rule compares against the best price
            // found so far.
            decimal dActualdPrice_Dito = dActualdPrice;
            //全场折扣相关信息
            decimal hisFDisCount = 0;

            #region"全场折扣促销判断"
            // Type 10 has no item filter, so it applies to every item in the store. The newest
            // entry (highest MEntryID) wins.
            string strSqlOne = "select * from SalesPromotion where (mState = 1) and mTime_Begin <= GetDate() and mTime_End >= GetDate() and mStID =" + hStockID.ToString() + " and mSPtype = 10 Order by MEntryID Desc";
            DataTable tmpDtOne = DataHelperLocal.GetDataTable(strSqlOne);
            if (tmpDtOne.Rows.Count > 0)
            {
                DataRow drs_OneSpPro = tmpDtOne.Rows[0];
                // For the discount rules mSp_Price holds a rate, not a price. It is multiplied by
                // the list price hPrice, not by the already lowered price, so two discounts do not
                // stack.
                hisFDisCount = CommFunc.ConvertDBNullToDecimal(drs_OneSpPro["mSp_Price"]);
                if (hPrice * hisFDisCount < dActualdPrice_Dito)
                {
                    dActualdPrice_Dito = hPrice * hisFDisCount;
                    // The new price and each following one are appended to SysVar.sGetPriceLog, so
                    // this text grows with every call until something else clears it.
                    mPromType = 110;
                    SysVar.sGetPriceLog = SysVar.sGetPriceLog + "\r\n执行全场折扣促销后单价：" + dActualdPrice_Dito.ToString();
                }
            }
            #endregion

            #region"点点特价"
            // The item special accepts promotion types 0 and 6 and uses the price of the newest
            // matching entry.
            string strSql = "select * from SalesPromotion where (mState = 1) and mTime_Begin <= GetDate() and mTime_End >= GetDate() and mFItemID =" + hFItemID.ToString() + " and mStID =" + hStockID.ToString() + " and (mSPtype = 0 or mSPtype = 6) Order by MEntryID Desc";
            DataTable tmpDt = DataHelperLocal.GetDataTable(strSql);
            if (tmpDt.Rows.Count > 0)
            {
                DataRow drs_SpPro = tmpDt.Rows[0];
                // Only the newest matching entry is compared. An older entry with a lower price is
                // not considered.
                if (CommFunc.ConvertDBNullToDecimal(drs_SpPro["mSp_Price"]) < dActualdPrice_Dito)
                {
                    dActualdPrice_Dito = CommFunc.ConvertDBNullToDecimal(drs_SpPro["mSp_Price"]);
                    mPromType = 100;
                    SysVar.sGetPriceLog = SysVar.sGetPriceLog + "\r\n执行商品特价促销后单价：" + dActualdPrice_Dito.ToString();
                }
            }
            #endregion

            #region"定量限价"
            // Matches only when the quantity equals mSp_Qty exactly. For example, a rule for 3
            // items does not apply to 4.
            strSql = "select * from SalesPromotion where (mState = 1) and mTime_Begin <= GetDate() and mTime_End >= GetDate() and mFItemID =" + hFItemID.ToString() + " and mStID =" + hStockID.ToString() + " and mSPtype = 1 and mSp_Qty = " + hQty.ToString() + " Order by MEntryID Desc";
            tmpDt = DataHelperLocal.GetDataTable(strSql);
            if (tmpDt.Rows.Count > 0)
            {
                DataRow drs_SpPro = tmpDt.Rows[0];
                if (CommFunc.ConvertDBNullToDecimal(drs_SpPro["mSp_Price"]) < dActualdPrice_Dito)
                {
                    dActualdPrice_Dito = CommFunc.ConvertDBNullToDecimal(drs_SpPro["mSp_Price"]);
                    mPromType = 101;
                    SysVar.sGetPriceLog = SysVar.sGetPriceLog + "\r\n执行限量购买特价后单价：" + dActualdPrice_Dito.ToString();
                }
            }
            #endregion

            #region"定量特价"
            // Matches when the quantity is at least the threshold. For example, with thresholds 5
            // and 10 and a quantity of 12, both rows match and the newest entry is used.
            strSql = "select * from SalesPromotion where (mState = 1) and mTime_Begin <= GetDate() and mTime_End >= GetDate() and mFItemID =" + hFItemID.ToString() + " and mStID =" + hStockID.ToString() + " and mSPtype = 2 and mSp_Qty <= " + hQty.ToString() + " Order by MEntryID Desc";
            tmpDt = DataHelperLocal.GetDataTable(strSql);
            if (tmpDt.Rows.Count > 0)
            {
                DataRow drs_SpPro = tmpDt.Rows[0];
                if (CommFunc.ConvertDBNullToDecimal(drs_SpPro["mSp_Price"]) < dActualdPrice_Dito)
                {
                    dActualdPrice_Dito = CommFunc.ConvertDBNullToDecimal(drs_SpPro["mSp_Price"]);
                    mPromType = 102;
                    SysVar.sGetPriceLog = SysVar.sGetPriceLog + "\r\n执行量大特价促销后单价：" + dActualdPrice_Dito.ToString();
                }
            }
            #endregion

            #region"定时折扣"

            // The date parts (style 120) and the time-of-day parts (style 108) are compared
            // separately. The result is a daily window: for example, begin 10:00 and end 14:00
            // applies between those hours on every day in the date range. Only entries whose
            // mSp_Qty is 0 or 2 take part.
            strSql = @"select * from SalesPromotion where (mState = 1) and (mSp_Qty = 0 or mSp_Qty = 2) 
                and CONVERT(varchar(10),mTime_Begin,120) <= CONVERT(varchar(10),GetDate(),120)
                and CONVERT(varchar(10),mTime_End,120) >= CONVERT(varchar(10),GetDate(),120)
                and CONVERT(varchar(8),mTime_Begin,108) <= CONVERT(varchar(8),GetDate(),108) 
                and CONVERT(varchar(8),mTime_End,108) >= CONVERT(varchar(8),GetDate(),108)  
                and mFItemID =" + hFItemID.ToString() + " and mStID =" + hStockID.ToString() + " and mSPtype = 11 Order by MEntryID Desc";
            tmpDt = DataHelperLocal.GetDataTable(strSql);
            if (tmpDt.Rows.Count > 0)
            {
                DataRow drs_SpPro = tmpDt.Rows[0];
                // hisFDisCount is reused for the timed rate. Like the store-wide rate, it is
                // applied to hPrice.
                hisFDisCount = CommFunc.ConvertDBNullToDecimal(drs_SpPro["mSp_Price"]);
                if (hPrice * hisFDisCount < dActualdPrice_Dito)
                {
                    dActualdPrice_Dito = hPrice * hisFDisCount;
                    mPromType = 111;
                    SysVar.sGetPriceLog = SysVar.sGetPriceLog + "\r\n执行定时折扣促销后单价：" + dActualdPrice_Dito.ToString();
                }
            }
            #endregion

            // The result is never higher than the price passed in, because every rule only lowers
            // it.
            return dActualdPrice_Dito;
        }
        /// <summary>
        /// 促销有礼中的主商品促销
        /// </summary>
        /// <param name="lgKInterID"></param>
        /// <param name="dActualdPrice"></param>
        /// <returns></returns>
        public static decimal GetLgMainGoodsPrice(int lgKInterID, decimal dActualdPrice)
        {
            // Gets the main-item price of a gift promotion. The record's PLKprdj replaces the
            // incoming price only while the record is inside its begin and end dates. Otherwise
            // the price passes through unchanged.
            decimal dActualdPrice_Dito = dActualdPrice;
            string strSql = "SELECT PLKprdj, KInterID FROM dbo.Pr_LargessK where BeginDate <= GetDate() and EndDate >= GetDate() and KInterID =" + lgKInterID.ToString();
            DataTable tmpDt = DataHelperLocal.GetDataTable(strSql);
            if (tmpDt.Rows.Count > 0)
            {
                DataRow drs_SpPro = tmpDt.Rows[0];
                // PLKprdj is taken even when it is higher than the incoming price, unlike the
                // comparisons in GetSpPrice.
                dActualdPrice_Dito = CommFunc.ConvertDBNullToDecimal(drs_SpPro["PLKprdj"]);
            }
            return dActualdPrice_Dito;
        }
        #endregion

        #region"会员价格求解"
        /// <summary>
        /// Works out up to three member prices: a fixed promotion price, a timed discount and a
        /// card-based price. A temporary table then picks one of them using the priority values in
        /// SysVar. An unknown member or an inactive item returns hPrice unchanged. Fcompagesflag 3
        /// returns 0.
        /// </summary>
        public decimal GetVipPrice(int hVipItemID, int hFItemID, decimal hPrice, ref int mPromType)
        {
            // Each candidate starts at 0. A zero candidate is later left out of the choice, so 0
            // means "no such price".
            decimal mBasePrice = 0;
            decimal mProPrice = 0;
            decimal dToPrice = hPrice;
            decimal dVip_FPrice = 0;
            decimal dVip_PPrice = 0;
            decimal dVip_TPrice = 0;

            //会员的信息
            string vSql = "SELECT b.VIPCardLx, a.VIPagio, b.VG_salesdj FROM VIP_UserInfo a INNER JOIN VIP_Group b ON a.VIP_VGID = b.VGItemID where a.VIP_InterID =" + hVipItemID.ToString();
            // The member's card type, default discount rate and price-column name all come from
            // the member's group.
            DataTable dts_VipUser = DataHelperLocal.GetDataTable(vSql);
            // A member without a group match gives the list price unchanged.
            if (!(dts_VipUser.Rows.Count > 0))
            {
                return dToPrice;
            }

            DataRow drs_VipUser = dts_VipUser.Rows[0];
            vSql = "select * from ProductK where (isuse > 0) and FItemID =" + hFItemID.ToString();
            DataTable dts_ItemPricek = DataHelperLocal.GetDataTable(vSql);

            if (!(dts_ItemPricek.Rows.Count > 0))
            {
                return dToPrice;
            }

            DataRow drs_Pricek = dts_ItemPricek.Rows[0];
            // An item flagged with Fcompagesflag 3 gets a member price of 0 before any promotion
            // is looked at.
            if (CommFunc.ConvertDBNullToInt32(drs_Pricek["Fcompagesflag"]) == 3)
                return 0;

            //定价促销
            vSql = "select Top 1 * from SalesPromotion where (mState = 1) and mTime_Begin <= GetDate() and mTime_End >= GetDate() and mFitemID =" + hFItemID.ToString() + " and mSPtype = 3 Order by MEntryID Desc";
            // Type 3 is searched across all stores (there is no mStID filter) and takes the newest
            // active entry's price as a fixed price.
            DataTable dts_Pro = DataHelperLocal.GetDataTable(vSql);
            if (dts_Pro.Rows.Count > 0)
            {
                DataRow drs_ProPrice = dts_Pro.Rows[0];
                SysVar.sGetPriceLog = SysVar.sGetPriceLog + "\r\n执行会员促俏单后单价：" + drs_ProPrice["mSp_Price"].ToString();
                dVip_PPrice = CommFunc.ConvertDBNullToDecimal(drs_ProPrice["mSp_Price"]);
                // mPromType is set as soon as a candidate exists, even if the final priority
                // choice later picks a different candidate.
                mPromType = 103;
            }

            //折扣促销
            vSql = @"select * from SalesPromotion where (mState = 1) and (mSp_Qty = 0 or mSp_Qty = 1) 
                and CONVERT(varchar(10),mTime_Begin,120) <= CONVERT(varchar(10),GetDate(),120)
                and CONVERT(varchar(10),mTime_End,120) >= CONVERT(varchar(10),GetDate(),120)
                and CONVERT(varchar(8),mTime_Begin,108) <= CONVERT(varchar(8),GetDate(),108) 
                and CONVERT(varchar(8),mTime_End,108) >= CONVERT(varchar(8),GetDate(),108) and mFitemID = " + hFItemID.ToString() + " and mSPtype = 11 Order by MEntryID Desc";
            // Same daily time-window test as the timed discount in GetSpPrice, but here entries
            // with mSp_Qty 0 or 1 apply, and there is no store filter.
            DataTable tmpDt = DataHelperLocal.GetDataTable(vSql);
            if (tmpDt.Rows.Count > 0)
            {
                DataRow drs_ProPrice = tmpDt.Rows[0];
                SysVar.sGetPriceLog = SysVar.sGetPriceLog + "\r\n执行会员促俏单后单价：" + drs_ProPrice["mSp_Price"].ToString();
                // The rate is applied to the list price. For example, a rate of 0.8 on 20 gives a
                // candidate of 16.
                dVip_TPrice = CommFunc.ConvertDBNullToDecimal(drs_ProPrice["mSp_Price"]) * hPrice;
                mPromType = 111;
            }
            #region"会员折扣卡"

            // Passes the member's own discount rate through GetSalesProDate, which can lower it
            // when a date-based member rule applies today. The result is the discount rate used
            // below.
            mBasePrice = GetSalesProDate(hVipItemID, 0, CommFunc.ConvertDBNullToDecimal(drs_VipUser["VIPagio"]));
            switch (Convert.ToInt32(drs_VipUser["VIPCardLx"]))
            {
                // Discount card types 0, 1, 14 and 15 apply the rate to the list price hPrice.
                case 0:
                case 1:
                case 14:
                case 15: //会员折扣卡
                    SysVar.sGetPriceLog = SysVar.sGetPriceLog + "\r\n执行会员折扣卡后单价：" + (hPrice * mBasePrice).ToString();
                    dVip_FPrice = hPrice * mBasePrice;
                    break;
                // Type 9 applies the rate to the item's vipdj column instead of the list price.
                case 9://计点卡
                    mProPrice = CommFunc.ConvertDBNullToDecimal(drs_Pricek["vipdj"]);
                    SysVar.sGetPriceLog = SysVar.sGetPriceLog + "\r\n执行会员价后单价：" + (mProPrice * mBasePrice).ToString();
                    dVip_FPrice = mProPrice * mBasePrice;
                    break;
                // For other card types, the group's VG_salesdj holds the name of a ProductK
                // column, and the item's value in that column is the base price. The name must
                // match an existing column, or the row indexer throws.
                default://会员价的情况
                    string vPriceVGID = drs_VipUser["VG_salesdj"].ToString();
                    mProPrice = CommFunc.ConvertDBNullToDecimal(drs_Pricek[vPriceVGID]);
                    SysVar.sGetPriceLog = SysVar.sGetPriceLog + "\r\n执行会员价等后单价：" + (mProPrice * mBasePrice).ToString();
                    dVip_FPrice = mProPrice * mBasePrice;
                    break;
            }
            #endregion

            // When every candidate is 0, the list price is returned without running the priority
            // query.
            if (dVip_FPrice == 0 && dVip_PPrice == 0 && dVip_TPrice == 0)
                return dToPrice;

            //根据优先级设置返回价格
            vSql = string.Format(@"SELECT P_FitemID as FDataType,SalesJe as FPrice INTO #Data_Price FROM VIP_PileRule where 1 = 0
                    Insert into #Data_Price(FDataType,FPrice)
                    Select {0} as FDataType,{1} as FPrice Union
                    Select {2} as FDataType,{3} as FPrice Union
                    Select {4} as FDataType,{5} as FPrice
                    Select * from #Data_Price Where FPrice > 0 Order by FDataType Desc,FPrice  
                    Drop table #Data_Price", SysVar.iVipPrice_Base, dVip_FPrice, SysVar.iVipPrice_Prom, dVip_PPrice, SysVar.iVipPrice_TDis, dVip_TPrice);
            // The query drops candidates of 0 or less and sorts by priority descending, then by
            // price ascending. So the highest priority wins, and a tie goes to the cheaper price.
            // Example: priorities base 1, promotion 2, timed 2 with prices 18, 16 and 15 give 15.
            // Because the candidates are joined with UNION, identical priority and price pairs
            // collapse into one row.
            DataTable tmpOrder = DataHelperLocal.GetDataTable(vSql);
            if (tmpOrder.Rows.Count > 0)
                dToPrice = CommFunc.ConvertDBNullToDecimal(tmpOrder.Rows[0]["FPrice"]);

            return dToPrice;
        }
        #endregion

        #region 循环日期是否满足会员偏日子内折扣
        /// <summary>
        /// Finds the newest active member gift rule (PLtype 92, data type 2) for the member's
        /// group. When that rule is tied to a date list, the dynamic SQL drops the rule unless some
        /// SalesProDateList row is switched on for today's day-of-month column, today's weekday
        /// column, or a birthday equal to the member's. Birthdays are compared as month*100+day, so
        /// May 3 is 503. With hDataType 0, the smaller of dSourceVal and the rule's rate is
        /// returned. With any other value, dSourceVal is multiplied by the rule's FIntegral.
        /// </summary>
        public decimal GetSalesProDate(int hVipItemID, int hDataType, decimal dSourceVal)
        {
            try
            {
                //求满足要求的折扣
                string vSql = string.Format(@"Declare @hMemberID int
                        Set @hMemberID = {0}
                        SELECT TOP 1 a.KInterID, b.PLMxprdj as FDicount, b.PLMxPrje as FIntegral, a.FSProDateID
                        INTO #DATA_MeberLg FROM dbo.Pr_LargessK AS a INNER JOIN
                          dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID INNER JOIN
                          dbo.VIP_UserInfo AS c ON b.MFitemID = c.VIP_VGID
                        WHERE (a.BeginDate <= GETDATE()) AND (a.EndDate >= GETDATE()) 
                        AND (a.PLtype = 92) AND (b.mFDataType = 2) AND (c.VIP_InterID = @hMemberID) AND (a.PLstate = 1)
                        ORDER BY a.KInterID DESC
                        if exists(Select FSProDateID from #DATA_MeberLg where FSProDateID > 0)
                        begin
	                        Declare @mSProDateID int --按固定日期促销
	                        Select @mSProDateID = FSProDateID from #DATA_MeberLg
	                        if exists(Select FItemID from SalesProDateList where FItemID = @mSProDateID) 
	                        begin
								Declare @mBirthday int --会员生日
								Select @mBirthday = month(Birthday)*100+day(Birthday) from VIP_UserInfo where VIP_InterID = @hMemberID    
		                        Declare @mWeekday varchar(50) -- 按星期几
		                        Select @mWeekday = (case datepart(weekday, getdate()) 
		                        when 1 then 'FSunday' 
		                        when 2 then 'FMonday' 
		                        when 3 then 'FTuesday' 
		                        when 4 then 'FWednesday' 
		                        when 5 then 'FThursday' 
		                        when 6 then 'FFriday' 
		                        else 'FSaturday' end) 	
		                        declare @sql varchar(1000)
		                        set @sql = 'if not exists(Select FItemID From SalesProDateList where '
		                        +'(FDay'+right(convert(varchar(10),getdate(),120),2)+'=1) or ('+@mWeekday
		                        +' =1) or (month(FBirthday)*100+day(FBirthday)='+ltrim(str(@mBirthday))
		                        +')) begin Delete From #DATA_MeberLg end'
		                        exec(@sql)		
	                        end
                        end
                        Select * from #DATA_MeberLg
                        drop table #DATA_MeberLg", hVipItemID);
                // The whole batch, including the temporary table, runs in one call, so the
                // temporary table exists only for that batch.
                DataTable tmpOrder = DataHelperLocal.GetDataTable(vSql);

                // No matching rule, or a rule removed by the date test, leaves the source value
                // unchanged.
                if (tmpOrder.Rows.Count == 0)
                {
                    return dSourceVal;
                }

                if (hDataType == 0)
                {
                    // Keeps the lower, more favourable rate. A card rate of 0.95 with a rule rate
                    // of 0.9 gives 0.9, while a card rate of 0.85 keeps 0.85. Only the in-memory
                    // DataRow is changed, not the database.
                    if (dSourceVal < CommFunc.ConvertDBNullToDecimal(tmpOrder.Rows[0]["FDicount"]))
                    {
                        tmpOrder.Rows[0]["FDicount"] = dSourceVal;
                    }
                    return CommFunc.ConvertDBNullToDecimal(tmpOrder.Rows[0]["FDicount"]);
                }
                else
                {
                    // For example, a source value of 100 with an FIntegral of 2 returns 200.
                    return dSourceVal * CommFunc.ConvertDBNullToDecimal(tmpOrder.Rows[0]["FIntegral"]);
                }
            }
            catch
            {
                // Any failure, including SQL errors, falls back to the value passed in.
                return dSourceVal;
            }
        }
        #endregion

        #region"需要输入套票数量、餐次ID"
        /// <summary>
        /// Shows frmOther as a modal dialog and returns the number typed into txtKey when the user
        /// confirms. Cancelling returns 0.
        /// </summary>
        public int SetOtherID(frmMainWin frmMain)
        {
            int hOrderPcs = 0;
            //阻止套票的话不输入其他
            frmOther fmOrInpt = new frmOther();
            // Setting Owner keeps the dialog above the main window while it is open.
            fmOrInpt.Owner = frmMain;
            if (fmOrInpt.ShowDialog() == DialogResult.OK)
            {
                // Convert.ToInt32 throws FormatException for non-numeric text, and the exception
                // is not caught here.
                hOrderPcs = Convert.ToInt32(fmOrInpt.txtKey.Text);
            }
            return hOrderPcs;
        }
        #endregion

        #region"整单、整行金额小数处理"
        /// <summary>
        /// Applies the whole-bill rounding mode chosen by SysVar.iCustShowSpec. Modes 1 and 2 cut
        /// to one decimal place or to a whole number; modes 3 and 4 round half away from zero. For
        /// 12.35 the results are 12.3, 12, 12.4 and 12. Mode 0 and unknown modes return the amount
        /// unchanged.
        /// </summary>
        public decimal GetRealAmount(decimal hAmount)
        {
            decimal hRealAmt = 0;
            switch (SysVar.iCustShowSpec)
            {
                case 0:
                    {
                        return hAmount;
                    }
                case 1:
                    {
                        // Math.Floor goes toward negative infinity, so a negative amount such as
                        // -12.35 becomes -12.4, not -12.3.
                        hRealAmt = Math.Floor(hAmount * 10) / 10;
                        return hRealAmt;
                    }
                case 2:
                    {
                        hRealAmt = Math.Floor(hAmount);
                        return hRealAmt;
                    }
                case 3:
                    {
                        // Uses ChinaRound so that a midpoint such as 12.25 becomes 12.3 rather
                        // than the 12.2 that banker's rounding would give.
                        hRealAmt = ChinaRound(hAmount, 1);
                        return hRealAmt;
                    }
                case 4:
                    {
                        hRealAmt = ChinaRound(hAmount, 0);
                        return hRealAmt;
                    }
                default:
                    {
                        return hAmount;
                    }
            }
        }

        /// <summary>
        /// 小数点转换（菜单行金额）
        /// </summary>
        /// <param name="hAmount"></param>
        /// <returns></returns>
        public decimal GetRealAmountRow(decimal hAmount)
        {
            // Applies the row-amount rounding mode chosen by SysVar.iPrDecimal. Mode 0 rounds to 4
            // places. Modes 1 to 3 cut to 2, 1 or 0 places. Modes 4 to 6 round half away from zero
            // to 2, 1 or 0 places. For 8.456, mode 1 gives 8.45 and mode 4 gives 8.46.
            decimal hRealAmt = 0;
            switch (SysVar.iPrDecimal)
            {
                case 0:
                    {
                        hRealAmt = ChinaRound(hAmount, 4);
                        return hRealAmt;
                    }
                case 1:
                    {
                        // Multiplying by 100 before the floor keeps two decimal places. 8.459
                        // becomes 845.9, then 845, then 8.45.
                        hRealAmt = Math.Floor(hAmount * 100) / 100;
                        return hRealAmt;
                    }
                case 2:
                    {
                        hRealAmt = Math.Floor(hAmount * 10) / 10;
                        return hRealAmt;
                    }
                case 3:
                    {
                        hRealAmt = Math.Floor(hAmount);
                        return hRealAmt;
                    }
                case 4:
                    {
                        hRealAmt = ChinaRound(hAmount, 2);
                        return hRealAmt;
                    }
                case 5:
                    {
                        hRealAmt = ChinaRound(hAmount, 1);
                        return hRealAmt;
                    }
                case 6:
                    {
                        hRealAmt = ChinaRound(hAmount, 0);
                        return hRealAmt;
                    }
                default:
                    {
                        return hAmount;
                    }
            }
        }

        /// <summary>
        /// 实现中国式银行标准化计算，解决ROUND函数不支持五进一问题
        /// </summary>
        /// <param name="value"></param>
        /// <param name="decimals"></param>
        /// <returns></returns>
        public decimal ChinaRound(decimal value, int decimals)
        {
            // Math.Round defaults to banker's rounding, where 2.5 gives 2. AwayFromZero makes 2.5
            // give 3 and -2.5 give -3.
            return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
        }
        #endregion

        #region"二态控件切换显示辅助函数"
        /// <summary>
        /// Toggles a button's caption between two texts and returns the number for the state that
        /// was just left. If the caption was Text0, it becomes Text1 and Int0 is returned. Any
        /// other caption becomes Text0 and Int1 is returned.
        /// </summary>
        public static int ShowTextReInt(object control, string Text0, int Int0, string Text1, int Int1)
        {
            // Matches the exact runtime type name, so a class derived from Button or
            // ToolStripButton falls through to -1.
            switch (control.GetType().Name)
            {
                case "ToolStripButton":
                    if ((control as ToolStripButton).Text == Text0)
                    {
                        (control as ToolStripButton).Text = Text1;
                        return Int0;
                    }
                    else
                    {
                        (control as ToolStripButton).Text = Text0;
                        return Int1;
                    }
                case "Button":
                    if ((control as Button).Text == Text0)
                    {
                        (control as Button).Text = Text1;
                        return Int0;
                    }
                    else
                    {
                        (control as Button).Text = Text0;
                        return Int1;
                    }
            }
            // -1 tells the caller that the control type is not supported and its text was not
            // changed.
            return -1;
        }
        #endregion

        #region 更新FInterfaceNo值

        /// <summary>
        /// 更新FInterfaceNo值
        /// </summary>
        /// <param name="KInterID">收银台ID</param>
        /// <param name="setServiceName">要更新的服务器名</param>
        /// <param name="setStr">是否添加，即扣率不为0更新时需要先判断是否已存在此配置</param>
        /// <returns></returns>
        public static bool updateServiceName(string KInterID, string setServiceName, string setStr)
        {
            // setStr is placed straight after the FInterfaceNo assignment. It must be empty, or
            // begin with a comma followed by more assignments.
            string str = string.Format(@"update dbo.Pr_PosClass set FInterfaceNo=@FInterfaceNo {0} where KInterID=@KInterID ", setStr);
            SqlParameterList paraList = new SqlParameterList();
            // The class ID is passed as a string while the parameter is declared as Int, so the
            // text must be numeric for the update to run.
            paraList.Add("@KInterID", SqlDbType.Int, KInterID);
            paraList.Add("@FInterfaceNo", SqlDbType.VarChar, 50, setServiceName);
            List<CommandInfo> cmdList = new List<CommandInfo>();
            CommandInfo cmdInfo = new CommandInfo(str, paraList.Get_List());
            cmdList.Add(cmdInfo);
            // True is returned only when ExecuteSqlTran reports a positive result, so an ID with
            // no matching row gives false.
            if (DataHelperLocal.ExecuteSqlTran(cmdList) > 0)//成功
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region 校验码
        /// <summary>
        /// Checks an EAN-13 check digit. Digits at 0-based positions 1, 3, 5, 7, 9 and 11 are
        /// weighted by 3, digits at positions 0 to 10 with even index by 1, and the check digit is
        /// whatever brings the sum up to the next multiple of 10. Example 4006381333931:
        /// (0+6+8+3+3+3)*3 = 69, plus 4+0+3+1+3+9 = 20, gives 89; 10 - 9 = 1, which matches the
        /// last digit.
        /// </summary>
        public static bool GetCodeBarVerify(string sCodeBar)
        {
            // Any length other than 13, including EAN-8 or UPC-A codes, is rejected before any
            // digit is read.
            if (sCodeBar.Length != 13)
                return false;
            try
            {
                int hOddData = CommFunc.ConvertDBNullToInt32(sCodeBar.Substring(11, 1))
                                + CommFunc.ConvertDBNullToInt32(sCodeBar.Substring(9, 1))
                                + CommFunc.ConvertDBNullToInt32(sCodeBar.Substring(7, 1))
                                + CommFunc.ConvertDBNullToInt32(sCodeBar.Substring(5, 1))
                                + CommFunc.ConvertDBNullToInt32(sCodeBar.Substring(3, 1))
                                + CommFunc.ConvertDBNullToInt32(sCodeBar.Substring(1, 1));
                hOddData = hOddData * 3;
                int hDoubleData = CommFunc.ConvertDBNullToInt32(sCodeBar.Substring(10, 1))
                                + CommFunc.ConvertDBNullToInt32(sCodeBar.Substring(8, 1))
                                + CommFunc.ConvertDBNullToInt32(sCodeBar.Substring(6, 1))
                                + CommFunc.ConvertDBNullToInt32(sCodeBar.Substring(4, 1))
                                + CommFunc.ConvertDBNullToInt32(sCodeBar.Substring(2, 1))
                                + CommFunc.ConvertDBNullToInt32(sCodeBar.Substring(0, 1));
                int hSumData = hOddData + hDoubleData;
                int hNoTenData = hSumData % 10;
                int hCompData = 0;

                // When the sum is already a multiple of 10 the check digit stays 0, instead of 10
                // - 0 = 10.
                if (hNoTenData > 0)
                {
                    hCompData = 10 - hNoTenData;
                }
                //获取13位等于第13位
                int hMakData = CommFunc.ConvertDBNullToInt32(sCodeBar.Substring(12, 1));
                // The thirteenth character is compared as a number, so a check digit of 0 is
                // accepted when the computed value is 0.
                if (hMakData == hCompData)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                // Any exception while reading the digits counts as an invalid barcode.
                return false;
            }
        }
        #endregion

        #region 更新Key值

        /// <summary>
        /// 在本地寄存更新Key值
        /// </summary>
        /// <param name="key"></param>
        /// <param name="dtMaster"></param>
        /// <param name="dtSlaver"></param>
        /// <param name="sSendstr"></param>
        /// <returns></returns>
        public static bool A_SetUserLog(string key, DataTable dtMaster, DataTable dtSlaver, DataRow dr_pos, string sSendstr)
        {
            //[{条码：10001，名称：卵炒饭，数量：1，金额：15.45},{条码：20001，名称：套票1，数量：1，金额：10.00}]
            string json = "";
            // FBatchID is taken from the first master row. It stays 0 when there is no master
            // table or the table has no rows.
            int FBatchID = 0;
            if (dtMaster != null && dtMaster.Rows.Count > 0)
            {
                FBatchID = CommFunc.ConvertDBNullToInt32(dtMaster.Rows[0]["FBatchID"]);
            }
            if (dtSlaver != null)
            {
                // Each detail row becomes a brace-wrapped summary of code, name, quantity and
                // amount. The summaries are joined with semicolons, so the text is not parseable
                // JSON.
                foreach (DataRow dr in dtSlaver.Rows)
                {
                    if (json != "") json += ";";
                    json += "{条码：" + CommFunc.ConvertDBNullToString(dr["mFCode"]) + ",名称：" + CommFunc.ConvertDBNullToString(dr["mFName"])
                            + ",数量：" + CommFunc.ConvertDBNullToString(dr["mFQty"]) + ",金额：" + CommFunc.ConvertDBNullToString(dr["mFActualAmount"]) + "}";
                }
            }
            // dr_pos is added after all the detail rows in the same format, so the log can hold a
            // single line without a detail table.
            if (dr_pos != null)
            {
                if (json != "") json += ";";
                json += "{条码：" + CommFunc.ConvertDBNullToString(dr_pos["mFCode"]) + ",名称：" + CommFunc.ConvertDBNullToString(dr_pos["mFName"])
                        + ",数量：" + CommFunc.ConvertDBNullToString(dr_pos["mFQty"]) + ",金额：" + CommFunc.ConvertDBNullToString(dr_pos["mFActualAmount"]) + "}";
            }
            // False is returned only when there was nothing to log. In that case nothing is
            // written.
            if (json == "") return false;
            try
            {
                // FUploadFlag starts at 0, and the database fills in the date with Getdate().
                string sql = "Insert into t_UserLog(FUserID,FDate,FKey,FContent,FUploadFlag,FBatchID) values (@FUserID,Getdate(),@FKey,@FContent,0,@FBatchID)";
                SqlParameterList paraList = new SqlParameterList();
                paraList.Add("@FUserID", SqlDbType.Int, SysVar.iUserID);
                paraList.Add("@FKey", SqlDbType.VarChar, key);
                // The stored content is sSendstr followed directly by the item summaries, with no
                // separator in between.
                paraList.Add("@FContent", SqlDbType.VarChar, sSendstr + json);
                paraList.Add("@FBatchID", SqlDbType.Int, FBatchID);
                DataHelperLocal.ExecuteSQL(sql, paraList.Get_List());
            }
            catch
            {
            }

            // Insert errors are swallowed above, so true only means that content was built, not
            // that it was saved.
            return true;
        }

        #endregion

        #region 更新日志
        /// <summary>
        /// 更新日志
        /// </summary>
        /// <param name="FItemType">类型ID</param>
        /// <param name="FSendStr">发送内容</param>
        /// <param name="FResultStr">返回字符</param>
        /// <param name="FResultFlag">操作结果</param>
        /// <returns></returns>
        public static bool WriteServiceLog(string FItemType, string FSendStr, string FResultStr, int FResultFlag)
        {
            // The new log ID is the current maximum plus 1, read in a separate query before the
            // insert.
            string str = "select isnull(Max(MInterID),0) + 1 from t_WebServiceLog";
            int KInterID = CommFunc.ConvertDBNullToInt32(DataHelperLocal.GetValue(str));
            // Each log row stores the full request and response text, and FResultFlag is stored as
            // a bit.
            str = @"INSERT INTO dbo.t_WebServiceLog( MInterID ,FDateTime ,FItemType ,FSendStr ,FResultStr ,FResultFlag)
            VALUES  ( @KInterID ,getdate() ,@FItemType ,@FSendStr ,@FResultStr ,@FResultFlag)";
            SqlParameterList paraList = new SqlParameterList();
            paraList.Add("@KInterID", SqlDbType.Int, KInterID);
            // FItemType arrives as a string but is bound as Int, so it must hold a number.
            paraList.Add("@FItemType", SqlDbType.Int, FItemType);
            paraList.Add("@FSendStr", SqlDbType.Text, FSendStr);
            paraList.Add("@FResultStr", SqlDbType.Text, FResultStr);
            paraList.Add("@FResultFlag", SqlDbType.Bit, FResultFlag);
            List<CommandInfo> cmdList = new List<CommandInfo>();
            CommandInfo cmdInfo = new CommandInfo(str, paraList.Get_List());
            cmdList.Add(cmdInfo);
            // True is returned only when ExecuteSqlTran reports a positive result.
            if (DataHelperLocal.ExecuteSqlTran(cmdList) > 0)//成功
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 特殊的日志更新-内容太多
        /// </summary>
        /// <param name="KInterID"></param>
        /// <param name="FItemType"></param>
        /// <param name="FSendStr"></param>
        /// <param name="FResultStr"></param>
        /// <param name="FResultFlag"></param>
        /// <returns></returns>
        public static bool WriteTRServiceLog(string KInterID, string FItemType, string FSendStr, string FResultStr, int FResultFlag)
        {
            // Instead of storing a large request in the database, writes it to a text file and
            // stores the file path in FSendStr. The caller supplies the log ID. Example: ID 15 and
            // type 3 give the file "15_3.txt" inside a folder named after today's date under the
            // application folder.
            string str = @"
            INSERT INTO dbo.t_WebServiceLog
                    ( MInterID ,FDateTime ,FItemType ,FSendStr ,FResultStr ,FResultFlag )
            VALUES  ( @KInterID ,getdate() ,@FItemType ,@FSendStr ,@FResultStr ,@FResultFlag ) 
            ";

            //创建文件
            string LogFolderPath = Application.StartupPath + "\\" + System.DateTime.Now.ToString("yyyy-MM-dd");
            // The date folder is created on demand, so the first log of each day creates a new
            // directory.
            if (!Directory.Exists(LogFolderPath))
            {
                Directory.CreateDirectory(LogFolderPath);
            }

            // Deletes any file with the same ID and type for today, so the last call wins.
            if (File.Exists(LogFolderPath + @"\" + KInterID + "_" + FItemType + ".txt"))
            {
                File.Delete(LogFolderPath + @"\" + KInterID + "_" + FItemType + ".txt");

            }
            string _RecValue = LogFolderPath + @"\" + KInterID + "_" + FItemType + ".txt";
            // File.CreateText writes UTF-8, and WriteLine adds a line break after the content.
            StreamWriter RecFile = File.CreateText(_RecValue);
            RecFile.WriteLine(FSendStr);
            RecFile.Flush();
            RecFile.Close();
            // From here on, FSendStr holds the file path, not the request text, so the database
            // row points to the file.
            FSendStr = _RecValue;

            SqlParameterList paraList = new SqlParameterList();
            // KInterID is a string bound as Int, so it must be numeric. The same string was
            // already used in the file name.
            paraList.Add("@KInterID", SqlDbType.Int, KInterID);
            paraList.Add("@FItemType", SqlDbType.Int, FItemType);
            paraList.Add("@FSendStr", SqlDbType.Text, FSendStr);
            paraList.Add("@FResultStr", SqlDbType.Text, FResultStr);
            paraList.Add("@FResultFlag", SqlDbType.Bit, FResultFlag);
            List<CommandInfo> cmdList = new List<CommandInfo>();
            CommandInfo cmdInfo = new CommandInfo(str, paraList.Get_List());
            cmdList.Add(cmdInfo);
            if (DataHelperLocal.ExecuteSqlTran(cmdList) > 0)//成功
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region 字符串与Byte[]转换

        /// <summary>
        /// 把字符串转成byte[]
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] GetBytes(string str)
        {
            // Copies the string's UTF-16 code units without encoding, 2 bytes per character. "AB"
            // gives 4 bytes in the machine's byte order (41 00 42 00 on little-endian hardware).
            // GetString reverses this exactly.
            byte[] bytes = new byte[str.Length * sizeof(char)];
            // Buffer.BlockCopy copies raw memory, so no character set conversion happens and any
            // char value survives.
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }
        /// <summary>
        /// 把byte[]转换成字符串
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string GetString(byte[] bytes)
        {
            // The character count is half the byte length, rounded down.
            char[] chars = new char[bytes.Length / sizeof(char)];
            // The copy uses the full byte length. An odd-length array therefore needs more room
            // than the char buffer has, and BlockCopy throws ArgumentException.
            System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
            return new string(chars);

        }
        #endregion

        /// <summary>
        /// Awards points or amount to a member by building a one-row DataSet of bill values and
        /// passing it to SysMemberService.SetMemberIntAmt. Returns 1 on success and 0 on failure.
        /// Failures are shown to the user in a message box.
        /// </summary>
        public int SetMemberInt_Amt(int hMemberID, string sCardNo, decimal hContAmount, decimal hIntegral, decimal dBillAmount, string hBillNumber)
        {
            try
            {
                //获取单据号
                string hBillNumber_New = GetBillNo_Rmo("VIPDepositDH", "VIP_SpareJe", "FBillNo");
                // The SELECT uses only literal values, so running it produces a single row with
                // the session, member and bill fields, and FDataType is fixed at 2.
                string sSql = @"Select {0} as FUserID,{1} as FClassID,{2} as FStockID,{3} as FMemberID,{4} as FBillAmount,{5} as FContAmount,{6} as FIntegral,2 as FDataType,'{7}' as FBillNo,{8} as FLinkType,'{9}' as FIdentify,{10} as FPosClassID";
                SysMemberService imService = new SysMemberService();
                // The bill number comes from GetBillNo_Rmo, which falls back to a timestamp when
                // the remote numbering fails. The last placeholder is filled with this class's
                // linked class ID from GetHeaQClassID.
                sSql = string.Format(sSql, SysVar.iUserID, SysVar.iClassID, SysVar.iStockID, hMemberID, dBillAmount, hContAmount, hIntegral, hBillNumber_New, SysVar.mVIP_LinkType, SysVar.sFIdentify, GetHeaQClassID(SysVar.iClassID));
                // The row is built by the local database, so the numbers are formatted by
                // string.Format before the SQL sees them.
                DataSet ds = DataHelperLocal.GetDataSet(sSql);

                // A false result from the member service shows a message and returns 0, the same
                // value as an exception.
                if (!imService.SetMemberIntAmt(ds))
                {
                    MessageBox.Show("会员增加积分失败，可能是远程服务器无法连接!");
                    return 0;
                }
                return 1;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "错误");
                return 0;
            }
        }

        #region 授权信息（本机唯一性、授权维持时间）:保存在服务器数据库中

        /// <summary>
        /// 初始化授权信息
        /// </summary>
        /// <param name="iTimeTotal">授权天数</param>
        public static void SetVerification(int iTimeTotal)
        {
            // Loads the stored licence record. The image column holds the bytes written by
            // saveVerificationTimes, which GetString turns back into the encoded text.
            string strSql = "select mFVerification from Parameter_Pos";
            object objImage = DataHelperLocal.GetValue(strSql);
            string strBase64 = GetString((byte[])objImage);
            string strDecode = Encry.Decode(strBase64);
            // The stored text is the body of a JSON object without its outer braces, so the braces
            // are added here before parsing.
            JsonData jsonDt = JsonMapper.ToObject("{" + strDecode + "}");
            //取得服务器信息
            strSql = @"SELECT SERVERPROPERTY('MachineName')";
            // The SQL Server host name is compared with the mHostname saved in the record to
            // decide whether the record belongs to this server.
            objImage = DataHelperLocal.GetValue(strSql);
            string _MachineName = Convert.ToString(objImage);

            // The creation date of the named POS database is captured so that a new record can
            // store it as mCrdate.
            strSql = "SELECT crdate FROM master.dbo.sysdatabases WHERE (name = 'AlvizaC8POS')";
            objImage = DataHelperLocal.GetValue(strSql);
            string _Crdate = Convert.ToString(objImage);

            string strHostname = ((object)jsonDt["mHostname"]).ToString();
            // On the same host the stored record is kept unchanged, including its Times count.
            if (_MachineName == ((object)jsonDt["mHostname"]).ToString())
            {
                SysVar.sVerification = strBase64;
            }
            else
            {
                //授权信息
                string _NowDate = System.DateTime.Now.ToString("yyyy-MM-dd");
                // On a different host a new record starts: Times is 1, the start, first and last
                // dates are today, and the total comes from iTimeTotal.
                string strBase64New = string.Format("'mHostname':'{0}','mCrdate':'{1}','Start':'{2}','First':'{3}','Last':'{4}','Times':1,'TimeTotal':{5}",
                    _MachineName, _Crdate, _NowDate, _NowDate, _NowDate, iTimeTotal);
                strBase64New = Encry.Encode(strBase64New);
                // The new record is kept only in SysVar here. It reaches the database the next
                // time saveVerificationTimes runs.
                SysVar.sVerification = strBase64New;
            }
        }
        #region 取得Json值
        /// <summary>
        /// 取得Json值
        /// </summary>
        /// <param name="Key"></param>
        /// <returns></returns>
        public static string getVerification(string Key)
        {
            // Returns one value from the licence record as text. Any failure, such as an
            // undecodable record, bad JSON or a missing key, returns "30".
            try
            {
                string strDecode = Encry.Decode(SysVar.sVerification);
                JsonData jsonDt = JsonMapper.ToObject("{" + strDecode + "}");
                // The cast to object turns the LitJson value into its plain string form before
                // ToString is called.
                return ((object)jsonDt[Key]).ToString();
            }
            catch { return "30"; }
        }
        /// <summary>
        /// 取得Json中的Times值
        /// </summary>
        /// <returns></returns>
        public static int getVerificationTimes()
        {
            // Because getVerification falls back to "30", a missing or unreadable record gives a
            // Times value of 30.
            return CommFunc.ConvertDBNullToInt32(getVerification("Times"));
        }

        #endregion

        #region 检查授权次数
        /// <summary>
        /// 检查授权次数,次数越限返回false
        /// </summary>
        /// <returns></returns>
        public static bool checkVerificationTimes()
        {
            // Runs saveVerificationTimes first, so that today's start is counted before the limit
            // is checked.
            try
            {
                //本来不做还原次数处理的，但是因为加入QQ后，启动和关闭间隔时间变长了，出现未还原次数情况，因此这里加多一个修改处理，2015年08月10日
                saveVerificationTimes();
                int iTimes = getVerificationTimes();
                int iTimeTotal = CommFunc.ConvertDBNullToInt32(getVerification("TimeTotal"));
                // Passes while Times is at most TimeTotal. With a total of 30, the thirtieth
                // counted day still passes and the thirty-first fails. When both keys are
                // unreadable, both fall back to 30 and the check passes.
                if (iTimes > iTimeTotal)
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 检查授权次数
        /// </summary>
        /// <returns></returns>
        public static void saveVerificationTimes()
        {
            // Increments the licence use count at most once per calendar day, writes the
            // re-encoded record to Parameter_Pos and updates SysVar.sVerification. Example: Last
            // is yesterday and Times is 5, so Times becomes 6 and Last becomes today; a second
            // start on the same day leaves 6.
            try
            {
                string strDecode = Encry.Decode(SysVar.sVerification);
                JsonData jsonDt = JsonMapper.ToObject("{" + strDecode + "}");
                //不管是否第一次启动系统，都要累加次数
                if (((object)jsonDt["Last"]).ToString() != System.DateTime.Now.ToString("yyyy-MM-dd"))
               { 
                   // The count rises whenever Last differs from today, including when the system
                   // clock reads a date earlier than Last.
                   jsonDt["Times"] = Convert.ToInt32(((object)jsonDt["Times"]).ToString()) + 1;
                   //可能用户调整了时间,如果发生，则不累加
                   if (Convert.ToDateTime(((object)jsonDt["Last"]).ToString()) <= Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd")))
                   {
                       // Last only moves forward. When the clock reads earlier than Last, Last
                       // stays where it is, so every following call on such a day increments Times
                       // again.
                       jsonDt["Last"] = System.DateTime.Now.ToString("yyyy-MM-dd");
                   }
                  }
                // LitJson serialises the whole object again, and the next line removes the outer
                // braces so the stored format matches what SetVerification and getVerification
                // expect.
                string strJson = JsonMapper.ToJson(jsonDt);
                strDecode = Encry.Encode(strJson.Substring(1, strJson.Length - 2));
                // The update has no WHERE clause, so every row of Parameter_Pos receives the
                // record.
                string strSql = @"update Parameter_Pos set mFVerification=@image";
                SqlParameterList paraList = new SqlParameterList();
                // GetBytes stores the raw UTF-16 bytes, which SetVerification reads back with
                // GetString.
                paraList.Add("@image", SqlDbType.Image, GetBytes(strDecode));
                DataHelperLocal.ExecuteSQL(strSql, paraList.Get_List());

                // SysVar is updated only after the database write succeeds. Any exception leaves
                // both unchanged, because the catch is empty.
                SysVar.sVerification = strDecode;
            }
            catch { }
        }
        #endregion

        #endregion
        /// <summary>
        /// Marks a station as off work on the remote server once any of its operators is off work
        /// in the local database. Stations are remote Pr_PosClass rows for this stock whose
        /// FOffWorkFlag is 0, and operators are linked to them through FHeaQ_InterID. All errors
        /// are ignored.
        /// </summary>
        public static void AutoOffWorkFlag()
        {
            try
            {
                string strSql = "";
                //1、站点自动下班操作
                strSql = @"select * from Pr_PosClass where FOffWorkFlag=0 and FStockID="+SysVar.iStockID.ToString();
                // The station list comes from the remote server. A null result skips the loop.
                DataTable stationOffworkDt = RmoWebService.GetPosDataTableBySql(strSql);
                strSql = "";
                if (stationOffworkDt != null && stationOffworkDt.Rows.Count > 0)
                {
                    foreach (DataRow stationOffworkDr in stationOffworkDt.Rows)
                    {
                        // This check reads the local database, so only operators recorded on this
                        // machine count.
                        strSql = "select * from Pr_PosClass where FOffWorkFlag=1 and FHeaQ_InterID=" + ConvertToInt(stationOffworkDr["KInterID"]);//站点操作员
                        DataTable offworkPosMasterDt = DataHelperLocal.GetDataTable(strSql);
                        // One operator that is off work is enough for the station to be closed.
                        if (offworkPosMasterDt.Rows.Count > 0)
                        {
                            // The update goes back to the remote server, where the station row was
                            // read.
                            strSql = "update Pr_PosClass set FOffWorkFlag=1 where KInterID=" + ConvertToInt(stationOffworkDr["KInterID"]);
                            RmoWebService.SetPosExecuteSQL(strSql);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #region 写微信支付日志
        /// <summary>
        /// Logs the payment exchange in two steps. A call with iDataType 0 inserts a request row
        /// and returns its new ID. A later call with any other type and that ID fills in the
        /// response and the success flag. Example: the first call returns 42, and the response call
        /// passes 42 and gets 42 back.
        /// </summary>
        public static int WriteWxPayLog(string FSendStr, int iDataType, int hKInterID, bool bResult)
        {
            // With logging off, the passed ID is returned untouched, so callers can chain both
            // steps without checking the setting.
            if (!SysVar.iSaveLogFlag) return hKInterID;
            // A null text is stored as empty, which also keeps the Replace call further down from
            // throwing.
            if (FSendStr == null) FSendStr = "";
            string strSql = "";
            int KInterID = 0;
            try
            {
                SqlParameterList paraList = new SqlParameterList();
                if (iDataType == 0)
                {
                    // The new ID is the current maximum plus 1, read before the insert.
                    strSql = "select isnull(Max(MInterID),0) + 1 from t_WebServiceLog";
                    KInterID = CommFunc.ConvertDBNullToInt32(DataHelperLocal.GetValue(strSql));
                    // Both FDataType and FItemType are fixed at 1009, and the row starts with no
                    // result and a flag of 0.
                    strSql = string.Format(@"INSERT INTO dbo.t_WebServiceLog	
                    (MInterID, FUserID, FDateTime, FDataType, FItemType, FSendStr, FResultStr,FResultFlag)
                    VALUES  ({0} ,{1}, getdate() ,1009 ,1009 ,@FSendStr ,null,0)", KInterID, SysVar.iUserID);
                    paraList.Add("@FSendStr", SqlDbType.Text, FSendStr);
                }
                else
                {
                    KInterID = hKInterID;
                    int fFlag = 0;
                    if (bResult) fFlag = 1;
                    strSql = string.Format(@"Update dbo.t_WebServiceLog Set FResultStr =@FResultStr ,FResultFlag = {1} 
                        where MInterID ={0}", hKInterID, fFlag);
                    // NUL characters are removed from the response before it is stored as text.
                    paraList.Add("@FResultStr", SqlDbType.Text, FSendStr.Replace("\0",""));
                }
                DataHelperLocal.ExecuteSQL(strSql, paraList.Get_List());
            }
            catch { }
            // Errors are swallowed. The returned ID is whatever was set before the failure: the
            // new maximum plus 1, the passed ID, or 0 if the ID lookup itself failed.
            return KInterID;
        }
        #endregion
        /// <summary>
        /// Counts the remote mall orders for this store that are either in state -1 or in state 1
        /// without approval. It returns a caption such as "最新订单(3)" when there are any, and an
        /// empty string otherwise. It always runs SetNewBillHint afterwards.
        /// </summary>
        public string GetNewBillCount()
        {
            string hNewBillTxt = "";
            // AND binds tighter than OR in SQL, so the approval test applies only to state 1, and
            // every order in state -1 counts.
            string strSql = @"SELECT Count(KInterID) as FNewBill FROM t_Mall_BillMaster where (FStateID = -1 Or FStateID = 1 and isnull(FApproveFlag,0) = 0) and FStockID = {0}";
            strSql = string.Format(strSql, SysVar.iStockID);

            DataTable dts_newBill = RmoWebService.GetPosDataTableBySql(strSql);
            if (dts_newBill != null && CommFunc.ConvertDBNullToInt32(dts_newBill.Rows[0]["FNewBill"]) > 0)
            {
                hNewBillTxt = "最新订单(" + CommFunc.ConvertDBNullToInt32(dts_newBill.Rows[0]["FNewBill"]).ToString() + ")";
            }

            // The hint runs even when the count is 0, so new paid orders can still be printed and
            // announced.
            SetNewBillHint();
            return hNewBillTxt;
        }
        #region 按Enter销售完成后的音提示
        //API：：PlaySound函数：http://msdn.microsoft.com/en-us/library/windows/desktop/dd743680(v=vs.85).aspx
        /// <param name="pszSound">指定播放声音的字符串。如果该参数指定了 SND_FILENAME标志，则参数应该指定波形文件的名字。</param>
        /// <param name="hmod">播放声音文件的应用程序实例的句柄。此参数仅在PlaySound函数从资源文件里播放声音的时候使用。</param>
        /// <param name="fdwSound">指定播放声音的方式。这样播放方式，会将声音一直播下去，没有办法停止，除非再用其他声音替换或者使用不带参数的“PlaySound（null，0，0）”下面是常用播放方式。</param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("winmm.dll")]
        public static extern bool PlaySound(string pszSound, int hmod, int fdwSound);
        /// <summary>
        /// Plays Ding.wav when it exists and ignores every error. A missing file is silently
        /// skipped.
        /// </summary>
        public static void Sound()
        {
            try
            {
                // The relative name is resolved against the process's current directory, which is
                // not necessarily the application folder.
                string fileName = "Ding.wav";
                if (System.IO.File.Exists(fileName))
                {
                    //以异步一次方式播放指定的声音,案例：PlaySound("c:\\media\\tada.wav", NULL,SND_FILENAME | SND_ASYNC); 
                    //SND_ASYNC: 使用异步声音事件。 立即返回该函数，而无需等到声音文件结束后再返回。
                    //SND_LOOP ；重复播放指定的声音。这个值必须使用 SND_ASYNC 标志，以后停止，应为PlaySound（null，0，0）
                    //SND_NOSTOP 如果当前正在播放声音，则此值表示不播放指定的声音，该函数立即返回 FALSE。
                    //SND_FILENAME:将pszSound参数作为要播放声音的文件名。 如果通过此函数开播时没有找到该文件，则函数会继续搜索它。
                    PlaySound(fileName, 0, 0x00020001);
                    // Sleep(0) only gives up the rest of the current time slice. It does not wait
                    // for the sound to finish.
                    System.Threading.Thread.Sleep(0);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 新增订单数据的音
        /// </summary>
        public void SetNewBillHint()
        {
            // Reads the highest mall order ID already handled, stored locally in
            // Parameter.mFMallBillID.
            string strSql = "Select mFMallBillID From Parameter";
            DataTable dts_Parameter = DataHelperLocal.GetDataTable(strSql);
            // Without a Parameter row there is no starting point, so nothing is printed and no
            // sound plays.
            if (dts_Parameter.Rows.Count == 0) return;
            int mFMallBillID = CommFunc.ConvertDBNullToInt32(dts_Parameter.Rows[0]["mFMallBillID"]), hKInterID = 0;
            // The inner joins to payment rows restrict the result to orders in state 1 that have
            // at least one payment. Orders come in ascending ID order, so they are printed oldest
            // first.
            strSql = @"SELECT a.KInterID FROM dbo.t_Mall_BillMaster AS a INNER JOIN
                   dbo.t_Mall_BillPayment AS b ON a.KInterID = b.MInterID  INNER JOIN
                   dbo.t_Mall_Payment as p ON b.FPayID = p.FItemID 
                   WHERE (a.FStateID = 1) and a.KInterID > {0} and a.FStockID = {1} Group by a.KInterID Order by a.KInterID";
            strSql = string.Format(strSql, mFMallBillID, SysVar.iStockID);
            DataTable dts_newBill = RmoWebService.GetPosDataTableBySql(strSql);
            // When there are no new orders, or the remote call returns null, the method returns
            // without updating the stored ID or playing a sound.
            if (dts_newBill == null || dts_newBill.Rows.Count == 0) return;
            foreach (DataRow dr in dts_newBill.Rows)
            {
                hKInterID = CommFunc.ConvertDBNullToInt32(dr["KInterID"]);
                // Tracks the highest ID seen. For example, a stored 120 with new orders 121 and
                // 125 ends at 125.
                if (hKInterID > mFMallBillID) mFMallBillID = hKInterID;
                //新增自动打印功能
                if (SysVar.iFMallPrinFlag)
                {
                    // Printing happens once per new order, only when SysVar.iFMallPrinFlag is set.
                    SysPrint myPrint = new SysPrint();
                    myPrint.PrintMallBill(hKInterID, false);
                }
            }
            // The WHERE clause only raises the stored ID, so the stored value never moves
            // backwards.
            strSql = string.Format(@"Update Parameter Set mFMallBillID = {0} where mFMallBillID < {0}", mFMallBillID);
            DataHelperLocal.ExecuteSQL(strSql);
            // The sound plays once per batch of new orders, not once per order.
            Sound();
        }
        #endregion
    }
}
