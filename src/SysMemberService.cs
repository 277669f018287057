/*
 * Looks up member (VIP) records and keeps the local database in step with a remote service for
 * member data and balance changes. A lookup starts in GetMemberInfo, which queries local tables by
 * member ID, card number or phone. When no match is found locally, or a refresh is needed, it
 * calls A_DownVipInfo or A_GetMemberInfo to fetch rows remotely and store them through
 * SysDownRmoData.A_SetPosBase_MemberPage, then queries locally again. Consumption and deposit
 * changes go to the remote service first, and the balances it returns are then written locally by
 * SaveVIP_SpareJe, which stores the new ledger ID in SysVar.iMemberAddAmountID. SysVar globals
 * drive the behaviour, mainly mVIP_LinkType, which sets whether members are scoped to this store,
 * to the company's stores, or handled through remote calls. Most failures are shown in a message
 * box and then returned as 0, false or null.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Web.Services;
using System.Threading.Tasks;

namespace POS
{
    /// <summary>
    /// Has no fields, because every method reads its context from SysVar, so any instance behaves
    /// the same as any other (SetMemberIntRef creates its own).
    /// </summary>
    class SysMemberService
    {
        /// <summary>
        /// 获取远程服务器上的会员信息到本地服务器
        /// </summary>
        /// <param name="iMemberID">远程会员ID</param>
        /// <returns>成功获取记录数（>0 ：表示成功）</returns>
        public int A_DownVipInfo(string sNumber, int iMemberID, Boolean GetFromServerFlag)
        {
            //根据会员级别，获取会员数据
            //单仓会员,直接获取当前门店会员信息
            //按门店共享会员，则获取所有门店会员
            //按连锁共享会员，则获取当前连锁所有会员信息
            if (SysVar.mVIP_LinkType == 3 || SysVar.mVIP_LinkType == 4 || SysVar.mVIP_LinkType == 5 || GetFromServerFlag)
            {
                // Link types 3, 4 and 5, or a caller that forces a server fetch, use the remote
                // member-info call with the user and store context instead of a raw query, and
                // return whatever A_GetMemberInfo returns.
                return A_GetMemberInfo(sNumber, iMemberID);
            }
            else
            {
                // The same value is matched against both card number and telephone, so one
                // member's card and another member's phone can both match. Only the first row's ID
                // is returned, but every row is passed on to the local save.
                string strSql = string.Format(@"Select a.*,b.FName AS FSourceName FROM dbo.VIP_UserInfo AS a LEFT OUTER JOIN
                dbo.VIP_SourceInfo AS b ON a.FSourceID = b.FItemID where (a.CardNo ='{0}' or  a.Telephone ='{0}')", SqlText(sNumber));

                // Type 1 limits the search to the current store (iStockID), and type 2 to every
                // store whose FCompID equals iCompID. Any other type adds no store filter.
                if (SysVar.mVIP_LinkType == 1)
                {
                    strSql = strSql + " and (a.FStockID = " + SysVar.iStockID.ToString() + ")";
                }
                else if (SysVar.mVIP_LinkType == 2)
                {
                    strSql = strSql + " and (a.FStockID in (Select stid from Storage where FCompID = " + SysVar.iCompID.ToString() + "))";
                }

                try
                {
                    // The query runs on the remote server, and its result is then written into the
                    // local database.
                    DataSet ds = RmoWebService.GetPosDataSetBySql(strSql);
                    
                    if (ds != null)
                    {
                        DataTable dt = ds.Tables[0];
                        // The whole DataSet is saved locally even when it holds no rows.
                        SysDownRmoData.A_SetPosBase_MemberPage(ds, 10, false);
                        // Returns the remote VIP_InterID of the first match, e.g. a card that
                        // matches member 1052 returns 1052. A return of 0 means nothing was found
                        // or the call failed.
                        if (dt.Rows.Count > 0) return CommFunc.ConvertDBNullToInt32(dt.Rows[0]["VIP_InterID"]);
                    }
                }
                catch (Exception ex)
                {
                    // Errors from the remote call or the local save are shown and then fall
                    // through to return 0.
                    MessageBox.Show("\r\n 错误信息:" + ex.Message);
                }

                return 0;
            }
        }


        /// <summary>
        /// Asks the remote service to find a member by number, using the current user, store,
        /// identity, link type and company. It saves the reply locally and returns a member ID, or
        /// 0.
        /// </summary>
        public int A_GetMemberInfo(string sNumber, int iMemberID)
        {

            // This SELECT reads no table. It runs locally only to produce a one-row DataSet that
            // carries the request values to the remote call, and only sNumber goes through
            // SqlText.
            string strSql = @"Select {0} as FUserID,{1} as FStockID,'{2}' as FNumber,'{3}' as FIdentify,{4} as FLinkType,{5} as FCompID";
            strSql = string.Format(strSql, SysVar.iUserID, SysVar.iStockID, SqlText(sNumber), SysVar.sFIdentify, SysVar.mVIP_LinkType, SysVar.iCompID);
            DataSet ds = DataHelperLocal.GetDataSet(strSql);
            try
            {
                DataSet ds_set = RmoWebService.GetMemberInfo(ds);
                if (ds_set != null)
                {
                    DataTable dt = ds_set.Tables[0];
                    SysDownRmoData.A_SetPosBase_MemberPage(ds_set, 10, false);
                    // When the caller already knows the ID, that ID is returned after the local
                    // save even if the reply had no rows, so the caller can go on to query locally
                    // by it.
                    if (iMemberID > 0) return iMemberID; //加快会员查询速度（先获取服务器数据,再直接从本地服务器获取）
                    if (dt.Rows.Count > 0) return CommFunc.ConvertDBNullToInt32(dt.Rows[0]["VIP_InterID"]);

                }
            }
            catch (Exception exs)
            {
                MessageBox.Show("\r\n 错误信息:" + exs.Message);
            }
            return 0;
        }

        /// <summary>
        /// Sends a member ID to the remote SetMemberOnline call and returns the first table of the
        /// reply when it has rows. The ref argument receives a positive FStateID from the second
        /// table and is left unchanged otherwise.
        /// </summary>
        public DataTable A_SetMemberOnline(int mMemberID ,ref long mMallMemberID)
        {
            string strSql = @"Select {0} as FUserID,{1} as FStockID,{2} as FMemberID,'{3}' as FIdentify,{4} as FLinkType,{5} as FCompID";
            strSql = string.Format(strSql, SysVar.iUserID, SysVar.iStockID, mMemberID, SysVar.sFIdentify, SysVar.mVIP_LinkType, SysVar.iCompID);
            DataSet ds = DataHelperLocal.GetDataSet(strSql);
            try
            {
                DataSet ds_set = RmoWebService.SetMemberOnline(ds);
                if (ds_set != null)
                {
                    DataTable dt = ds_set.Tables[0];
                    // Expects a second table with at least one row. If either is missing, the
                    // indexer throws, and the catch shows the error and returns null.
                    DataTable dt1 = ds_set.Tables[1];
                    String mMessage = CommFunc.ConvertDBNullToString(dt1.Rows[0]["FMessage"]);
                    if (CommFunc.ConvertDBNullToInt32(dt1.Rows[0]["FStateID"]) > 0)
                    {
                        mMallMemberID = CommFunc.ConvertDBNullToInt32(dt1.Rows[0]["FStateID"]);
                    }
                    // The server message is shown whatever the state ID is, and before the local
                    // save.
                    MessageBox.Show(mMessage);
                    SysDownRmoData.A_SetPosBase_MemberPage(ds_set, 10, false);
                    // Returns null when the first table is empty, even though the reply was still
                    // saved locally.
                    if (dt.Rows.Count > 0) return dt;

                }
            }
            catch (Exception exs)
            {
                MessageBox.Show("\r\n 错误信息:" + exs.Message);
            }
            return null;
        }

        /// <summary>
        /// Returns true when the password is accepted or none is required. It returns false when
        /// the card is missing, the prompt is cancelled or the check fails, and it shows a message
        /// for most of these cases.
        /// </summary>
        public bool CheckMemberPassword(long sMemberID)
        {
            // {0} is the member ID. The stock, identity and link-type constants are selected as
            // columns so that the same DataSet can be sent on to the remote check.
            string strSql = "select VIP_InterID as FMemberID,Password as FPassword,FMallMemberID,{1} as FStockID,'{2}' as FIdentify,{3} as FLinkType from dbo.VIP_UserInfo where VIP_InterID={0}";

            strSql = string.Format(strSql, sMemberID, SysVar.iStockID, SysVar.sFIdentify, SysVar.mVIP_LinkType);

            frmInputKey frm = null;

            // For link type 5, the member row is read locally, its FPassword is replaced with the
            // encrypted typed entry, and the remote server decides.
            if (SysVar.mVIP_LinkType == 5) //储值卡
            {
                DataSet ds = DataHelperLocal.GetDataSet(strSql);
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    MessageBox.Show("储值会员卡不存在!");
                    return false;
                }
                frm = new frmInputKey();
                frm.lbFlag.Text = "请输入密码：";
                frm.txtSendKey.PasswordChar = '*';
               
                    if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    {
                        return false;
                    }
                    // Overwrites the password only in the in-memory row that is sent to the
                    // server. Nothing is written to the local database.
                    ds.Tables[0].Rows[0]["FPassword"] = KSSecurity.Security.Encrypt(frm.txtSendKey.Text);

                 // Reads the reply: null means the server could not be reached, no rows means
                 // failure, and a VIP_InterID of 0 is a rejection whose reason is in FRemark.
                 DataTable dt1 = RmoWebService.CheckMemberPassword(ds);
                    if (dt1 == null)
                    {
                        MessageBox.Show("访问远程服务器出错！");
                        return false;
                    }

                    if (dt1.Rows.Count == 0)
                    {
                        MessageBox.Show("会员卡改密码失败!");
                        return false;
                    }

                    DataRow dr = dt1.Rows[0];
                    if (CommFunc.ConvertDBNullToInt32(dr["VIP_InterID"]) == 0)
                    {
                        MessageBox.Show(CommFunc.ConvertDBNullToString(dr["FRemark"]));
                        return false;
                    }
                    return true;
            }
            else
            {

                // Other link types read the member row from the remote server and compare the
                // password on this side.
                DataTable dt = RmoWebService.GetPosDataTableBySql(strSql);

                if (dt == null || dt.Rows.Count == 0)
                {
                    MessageBox.Show("储值会员卡不存在!");
                    return false;
                }

                DataRow dr = dt.Rows[0];

                string Password = CommFunc.ConvertDBNullToString(dr["FPassword"]);

                // A stored password that is empty, or equal to this fixed encrypted value, skips
                // the prompt and passes.
                if (Password != "" && Password != "33T2WpK7pcFZPE+RTWRpJm==")
                {
                    frm = new frmInputKey();
                    frm.lbFlag.Text = "请输入密码：";
                    frm.txtSendKey.PasswordChar = '*';
                    if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    {
                        return false;
                    }
                    // Compares encrypted strings, so the check only succeeds if Encrypt gives the
                    // same output for the same input each time.
                    string strPassword = KSSecurity.Security.Encrypt(frm.txtSendKey.Text);
                    if (Password != strPassword)
                    {
                        MessageBox.Show("密码错误!");
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Finds one active member locally by ID, or else by card and then phone. It asks the user
        /// to choose when several match, and it refreshes from the remote server when needed. The
        /// result is a table, or null when the user cancels or a remote refresh finds nothing for a
        /// mall-linked member.
        /// </summary>
        public DataTable GetMemberInfo(string sNumber, long sMemberID, int mLocaType, bool bRmoFlag)
        {
            try
            {
                // Returns only cards with CardState 0. The LEFT joins give 0 for rebate values and
                // null for the employee name when there is no match.
                string sSQL = @"SELECT VIP_Group.VG_salesmc,VIP_Group.VIPCardLx,VIP_Group.VG_mc,VIP_Group.FTimeID,
                  VIP_UserInfo.*,VIP_Group.VG_salesdj, ISNULL(t_FL_RebateConvert.FLowIntegral, 0) AS FLowIntegral,
                  ISNULL(t_FL_RebateConvert.FBe_Integral, 0) AS FBe_Integral,
                  ISNULL(t_FL_RebateConvert.FIntegral, 0) AS FIntegral,
                  ISNULL(t_FL_RebateConvert.FAmount, 0) AS FAmount,
                  ISNULL(t_FL_RebateConvert.FCheckFlag, 0) AS FCheckFlag,Employee.emmc,VIP_UserInfo.FMallMemberID
                  FROM VIP_UserInfo INNER JOIN 
                  VIP_Group ON VIP_UserInfo.VIP_VGID = VIP_Group.VGItemID LEFT OUTER JOIN 
                  t_FL_RebateConvert ON VIP_UserInfo.FVIP_Type = t_FL_RebateConvert.FVGItemID LEFT OUTER JOIN 
                  Employee ON VIP_UserInfo.FEmpID = Employee.EmID
                 where (VIP_UserInfo.CardState = 0)";

                string strWhere = "";
                // A lookup by ID ignores sNumber and the store scope, and strWhere is set to that
                // ID query.
                if (sMemberID > 0)
                {
                    sSQL = sSQL + " and (VIP_UserInfo.VIP_InterID = " + sMemberID.ToString() + ")";
                    strWhere = sSQL;
                }
                else {
                    // sSQL keeps the scoped base without any card filter, so the phone query and
                    // the query for a picked ID below reuse the same scope.
                    if (SysVar.mVIP_LinkType == 1)
                    {
                        sSQL = sSQL + " and (VIP_UserInfo.FStockID = " + SysVar.iStockID.ToString() + ")";
                    }
                    else if (SysVar.mVIP_LinkType == 2)
                    {
                        sSQL = sSQL + " and (VIP_UserInfo.FStockID in (Select stid from Storage where FCompID = " + SysVar.iCompID.ToString() + "))";
                    }


                    strWhere = sSQL + " and (VIP_UserInfo.CardNo = '" + SqlText(sNumber) + "')";
                }

               

                string strSql = strWhere;

                DataTable dt = DataHelperLocal.GetDataTable(strSql);
                //使用卡号查询不到资料就直接用手机号码去查询
                if (dt.Rows.Count == 0)
                {
                    // With iGetVipPhone equal to 1, any phone containing the number matches, e.g.
                    // "1234" matches "13912345678". Otherwise the phone must match exactly.
                    if (SysVar.iGetVipPhone == 1)
                    {
                        strSql = sSQL + " and (VIP_UserInfo.telephone like '%" + SqlText(sNumber) + "%')";
                    }
                    else
                    {
                        strSql = sSQL + " and (VIP_UserInfo.telephone = '" + SqlText(sNumber) + "')";
                    }
                    dt = DataHelperLocal.GetDataTable(strSql);
                }

                // When several rows match, frmGetVipUser lets the user pick one, and its txtResult
                // text is read as the member ID. Cancelling returns null.
                if (dt.Rows.Count > 1)
                {
                    int iResult = 0;
                    frmGetVipUser frm_result = new frmGetVipUser(sNumber);
                    if (frm_result.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        iResult = CommFunc.ConvertDBNullToInt32(frm_result.txtResult.Text);
                        // Reuses sSQL, so the CardState filter and store scope still apply to the
                        // picked member.
                        strSql = sSQL + " and (VIP_UserInfo.VIP_InterID = " + iResult.ToString() + ")";
                        dt = DataHelperLocal.GetDataTable(strSql);
                        frm_result.Dispose();
                    }
                    else
                    {
                        frm_result.Dispose();
                        return null;
                    }
                }

                long mMallMemberID = 0;
                // Only a single match sets mMallMemberID. It also replaces sNumber with the stored
                // card number, so a match found by phone is refreshed remotely by card.
                if (dt.Rows.Count == 1)
                {
                    mMallMemberID = CommFunc.ConvertDBNullToInt64(dt.Rows[0]["FMallMemberID"]);
                    sNumber = CommFunc.ConvertDBNullToString(dt.Rows[0]["CardNo"]); //以远程服务器卡号为准
                }
                //远程服务器会员下载
                if ((dt.Rows.Count <= 0 || mLocaType == 1 || mMallMemberID > 0) && SysVar.NetState)
                {
                    
                    // The remote refresh runs only when SysVar.NetState is set and one of these
                    // holds: nothing was found locally, mLocaType is 1, or the member has a
                    // positive FMallMemberID.
                    int iVipMID = 0;
                    // For link types 3 and 5, when mLocaType is 1 and a row was found, the local
                    // ID is passed on and GetMemberBalance is called with it first. Otherwise
                    // iVipMID stays 0, so the ID comes from the remote reply.
                    if ((SysVar.mVIP_LinkType == 3 || SysVar.mVIP_LinkType == 5) && mLocaType == 1 && dt.Rows.Count > 0)
                    {
                        //充值的时候远程服务上更新会员资料
                        iVipMID = CommFunc.ConvertDBNullToInt32(dt.Rows[0]["VIP_InterID"]);
                        RmoWebService.GetMemberBalance(iVipMID);
                    }
                   
                    // Passing true forces the remote-call path whatever the link type is.
                    int iReadResult = A_DownVipInfo(sNumber, iVipMID, true);
                    // If the download returns 0 for a member with a mall ID, the method returns
                    // null. If it returns 0 and there is no mall ID, the local queries are simply
                    // run again.
                    if (iReadResult > 0 || mMallMemberID == 0)
                    {
                        // A positive downloaded ID narrows the query to that ID. Otherwise the
                        // earlier ID or card query runs again, and if it finds nothing, the last
                        // phone or picked-ID query is the fallback.
                        if (iReadResult > 0)//获取远程服务器上的会员信息
                            strWhere = sSQL + " and (VIP_UserInfo.VIP_InterID = " + iReadResult.ToString() + ")";
                        dt = DataHelperLocal.GetDataTable(strWhere);
                        if (!(dt.Rows.Count > 0)) dt = DataHelperLocal.GetDataTable(strSql);    //获取本地服务器上的会员信息
                    }
                    else
                    {
                        return null;   //返回空
                    }
                }
                // The table may be empty when no member was found and no refresh ran.
                return dt;
            }
            catch (Exception ex)
            {
                // Any exception is shown, and a table from the VIP_InterID = 0 query is returned
                // instead of null. It has only VIP_UserInfo columns, not the joined ones.
                MessageBox.Show(ex.Message);
                string strSql = "SELECT * FROM VIP_UserInfo where VIP_InterID = 0";
                DataTable dt = DataHelperLocal.GetDataTable(strSql);
                return dt;
            }
           
        }

        /// <summary>
        /// Sends a consumption to the remote service, then records it in the local ledger. The
        /// return value is the new local ledger ID, or 0 on failure.
        /// </summary>
        public int SetMemberConsume(DataSet ds)
        {
            int iResult = 0;
            // Reset first so that a failed call leaves mVIP_SpareJeID at 0 and does not keep a
            // previous value.
            SysVar.mVIP_SpareJeID = 0;
            try
            {
                DataSet ListDataSet = RmoWebService.SetMemberConsume(ds);
                // A null reply returns 0 without a message.
                if (ListDataSet == null) return iResult;
                DataTable dtSet = ListDataSet.Tables[0];
                if (dtSet.Rows.Count == 0)
                {
                    MessageBox.Show("操作失败，无法获取远程返回值!");
                    return 0;
                }
                DataRow RowSet = dtSet.Rows[0];

                decimal dBeginBalance = CommFunc.ConvertDBNullToDecimal(RowSet["FBeginBalance"]);
                decimal dSpareJe = CommFunc.ConvertDBNullToDecimal(RowSet["mSpareJe"]);
                decimal dSpareFs = CommFunc.ConvertDBNullToDecimal(RowSet["mSpareFs"]);
                decimal dFQty = CommFunc.ConvertDBNullToDecimal(RowSet["FQty"]);
                int mKInterID = CommFunc.ConvertDBNullToInt32(RowSet["KInterID"]);
                // A KInterID of -1 is the remote error signal, and its FMessage is shown to the
                // user.
                if (mKInterID == -1)
                {
                    string mMessage = CommFunc.ConvertDBNullToString(RowSet["FMessage"]);
                    MessageBox.Show(mMessage);

                    return 0;  //错误提示
                }
                // mPOS_Refno is cleared on every call and filled from FPay_No only when the reply
                // has that column.
                SysVar.mPOS_Refno = "";
                if (dtSet.Columns.Contains("FPay_No"))
                {
                    SysVar.mPOS_Refno = CommFunc.ConvertDBNullToString(RowSet["FPay_No"]);
                }
                if (dtSet.Columns.Contains("KInterID"))
                {
                    SysVar.mVIP_SpareJeID = CommFunc.ConvertDBNullToInt32(RowSet["KInterID"]);
                }
                //添加往来明细记录  dSpareFs 余额数量
                SysVar.iMemberAddAmountID = SaveVIP_SpareJe(ds.Tables[0], dBeginBalance, dSpareJe, dSpareFs, dFQty);
                // The result is the KInterID that SaveVIP_SpareJe wrote locally, and it is 0 if
                // the local write failed.
                iResult = SysVar.iMemberAddAmountID;

                return iResult;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// 获取会员消费记录编号()
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="dmBeginBalance"></param>
        /// <param name="dSpareJe"></param>
        /// <param name="dSpareFs"></param>
        /// <param name="dFQty"></param>
        /// <returns></returns>
        public int SaveVIP_SpareJe(DataTable dt, decimal dmBeginBalance, decimal dSpareJe, decimal dSpareFs, decimal dFQty)
        {
            int iResult = 0;

            // Runs as one batch. It takes the next KInterID as max + 1 (1 when the table is empty)
            // and inserts a ledger row from the first row of dt only, with mTotalAmount set to the
            // begin balance. It then sets the member's balances and encrypted amount, adds
            // FRealAmount to the shift's FVIPSpareAmount for data types 1 and 3, and selects the
            // new ID.
            try
            {
                //更新会员本地数据库
                string strSql = @"Declare @KInterID int Select @KInterID = isnull(max(KInterID),0) + 1 From VIP_SpareJe INSERT INTO VIP_SpareJe(mVIPID,mClassID,mHandlersID, mVIPSpareJe,mActualAmount,mTotalAmount, mDate,mDatatype,mspace,KInterID,FBillNo,FBillAmount,FPayTypeID,FStockID,FPosClassID,FQty,FRealQty,FGoodsID,FStockQty)Values(@mMemberID,@mClassID,@mUserID, @mFAmount,@mFRealAmount,@mBeginBalance,Getdate(),@mFDataType,'',@KInterID,@mFBillNo,0,@mFPaymentID,@mStockID,@mClassID,@mFQty,@mFRealQty,@mFGoodsID,@mFStockQty) Update VIP_UserInfo Set mSpareJe = @mSpareJe,mSpareFs = @mSpareFs,FStockQty = @mFStockQty,FAmountStr = @mFAmountStr where VIP_InterID = @mMemberID UPDATE Pr_PosClass SET FVIPSpareAmount = FVIPSpareAmount + @mFRealAmount where KInterID = @mClassID and (@mFDataType = 1 or @mFDataType = 3) Select KInterID From VIP_SpareJe where KInterID = @KInterID";
                SqlParameterList p = new SqlParameterList();
                p.Add("@mUserID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dt.Rows[0]["FUserID"]));
                p.Add("@mClassID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dt.Rows[0]["FClassID"]));
                p.Add("@mStockID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dt.Rows[0]["FStockID"]));
                p.Add("@mMemberID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dt.Rows[0]["FMemberID"]));
                p.Add("@mFAmount", SqlDbType.Decimal, CommFunc.ConvertDBNullToDecimal(dt.Rows[0]["FAmount"]));
                p.Add("@mFRealAmount", SqlDbType.Decimal, CommFunc.ConvertDBNullToDecimal(dt.Rows[0]["FRealAmount"]));
                // FAmountStr stores the encrypted text of the new remote balance, e.g. a dSpareJe
                // of 150.00 is passed as Encrypt("150.00").
                p.Add("@mFAmountStr", SqlDbType.VarChar, KSSecurity.Security.Encrypt(dSpareJe.ToString()));
                p.Add("@mFQty", SqlDbType.Decimal, CommFunc.ConvertDBNullToDecimal(dt.Rows[0]["FQty"]));
               p.Add("@mFRealQty", SqlDbType.Decimal, CommFunc.ConvertDBNullToDecimal(dt.Rows[0]["FRealQty"]));
               p.Add("@mFBillAmount", SqlDbType.Decimal, CommFunc.ConvertDBNullToDecimal(dt.Rows[0]["FBillAmount"]));
                p.Add("@mFPaymentID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dt.Rows[0]["FPaymentID"]));
                p.Add("@mFGoodsID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dt.Rows[0]["FGoodsID"]));
                p.Add("@mFDataType", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dt.Rows[0]["FDataType"]));
                p.Add("@mFBillNo", SqlDbType.VarChar, CommFunc.ConvertDBNullToString(dt.Rows[0]["FBillNo"]));
                p.Add("@mBeginBalance", SqlDbType.Decimal, dmBeginBalance);
                p.Add("@mSpareJe", SqlDbType.Decimal, dSpareJe);
                p.Add("@mSpareFs", SqlDbType.Decimal, dSpareFs);
                p.Add("@mFStockQty", SqlDbType.Decimal, dFQty);
                DataTable dtx = DataHelperLocal.GetDataTable(strSql,p.Get_List());
                // Returns the inserted KInterID. The return is 0 after an error, which is shown in
                // the catch.
                if (dtx.Rows.Count > 0) iResult = CommFunc.ConvertDBNullToInt32(dtx.Rows[0]["KInterID"]);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            return iResult;
        }



        /// <summary>
        /// 获取会员消费记录编号(带记录编号的消费记录)
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public int SaveVIP_SpareJe(DataTable dt)
        {
            int iResult = 0,mKInterID=0;
            SysFunction sf = new SysFunction();
            // For each row, a ledger entry is inserted only if none exists yet with the same bill
            // number, user, shift and store, so repeated calls do not add duplicates. The balance
            // columns are 0, and the date comes from the row's mDate.
            try
            {
                //更新会员本地数据库
                string strSql = @"if not exists(Select * from VIP_SpareJe where FBillNo = @mFBillNo and mHandlersID = @mUserID and mClassID = @mClassID and FStockID = @mStockID)
                            begin INSERT INTO VIP_SpareJe(mVIPID,mClassID,mHandlersID, mVIPSpareJe,mActualAmount,mTotalAmount, mDate,mDatatype,mspace,KInterID,FBillNo,FBillAmount,FPayTypeID,FStockID,FPosClassID,FQty,FRealQty,FGoodsID,FStockQty)Values(@mMemberID,@mClassID,@mUserID, @mFAmount,@mFRealAmount,0,@mFDate,@mFDataType,'',@KInterID,@mFBillNo,0,@mFPaymentID,@mStockID,@mClassID,@mFQty,@mFRealQty,@mFGoodsID,0) End Select KInterID from VIP_SpareJe where FBillNo = @mFBillNo and mHandlersID = @mUserID and mClassID = @mClassID and FStockID = @mStockID";
                foreach (DataRow dr in dt.Rows)
                {
                    // A new candidate ID is fetched for every row but is used only when the insert
                    // actually runs.
                    mKInterID = sf.GetMaxID("VIP_SpareJe", "KInterID");
                    SqlParameterList p = new SqlParameterList();
                    p.Add("@KInterID", SqlDbType.Int, mKInterID);
                    p.Add("@mUserID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["FUserID"]));
                    p.Add("@mClassID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["FClassID"]));
                    p.Add("@mStockID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["FStockID"]));
                    p.Add("@mMemberID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["FMemberID"]));
                    p.Add("@mFAmount", SqlDbType.Decimal, CommFunc.ConvertDBNullToDecimal(dr["FAmount"]));
                    p.Add("@mFRealAmount", SqlDbType.Decimal, CommFunc.ConvertDBNullToDecimal(dr["FRealAmount"]));
                    p.Add("@mFQty", SqlDbType.Decimal, CommFunc.ConvertDBNullToDecimal(dr["FQty"]));
                    p.Add("@mFRealQty", SqlDbType.Decimal, CommFunc.ConvertDBNullToDecimal(dr["FRealQty"]));
                    p.Add("@mFBillAmount", SqlDbType.Decimal, CommFunc.ConvertDBNullToDecimal(dr["FBillAmount"]));
                    p.Add("@mFPaymentID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["FPaymentID"]));
                    p.Add("@mFGoodsID", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["FGoodsID"]));
                    p.Add("@mFDataType", SqlDbType.Int, CommFunc.ConvertDBNullToInt32(dr["FDataType"]));
                    p.Add("@mFBillNo", SqlDbType.VarChar, CommFunc.ConvertDBNullToString(dr["FBillNo"]));
                    p.Add("@mFDate", SqlDbType.VarChar, CommFunc.ConvertDBNullToString(dr["mDate"]));
                    DataTable dtx = DataHelperLocal.GetDataTable(strSql, p.Get_List());
                    // iResult ends as the ID matched for the last row, or 0 for an empty table. An
                    // exception stops the loop, and rows written before it are kept.
                    if (dtx.Rows.Count > 0) iResult = CommFunc.ConvertDBNullToInt32(dtx.Rows[0]["KInterID"]);
                }               
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            return iResult;
        }
        /// <summary>
        /// Sends a deposit to the remote service and records the result in the local ledger. The
        /// return value is the new local ledger ID, or 0 on failure.
        /// </summary>
        public int SetMemberDeposit(DataSet ds)
        {
            int iResult = 0;
            try
            {
                #region 连接服务器
                DataSet ListDataSet = RmoWebService.SetMemberDeposit(ds);
                // When the reply is null or empty, Member.CheckRechargeStatus is asked for the
                // result, and its ResultDs replaces the reply.
                if (ListDataSet == null || ListDataSet.Tables[0].Rows.Count == 0)
                {
                        Member memberBll = new Member();
                        // Task.WaitAll blocks the calling thread until the check completes, so the
                        // method still returns its result in a single call.
                        Task task = Task.Factory.StartNew(() =>
                        {
                            memberBll.CheckRechargeStatus(ds);
                        });
                        Task.WaitAll(task);
                        ListDataSet = memberBll.ResultDs;
                }
                #endregion

                if (ListDataSet == null) return iResult;
                DataTable dtSet = ListDataSet.Tables[0];
                if (dtSet.Rows.Count == 0)
                {
                    MessageBox.Show("操作失败，无法获取远程返回值!");
                    return 0;
                }
                DataRow RowSet = dtSet.Rows[0];

                decimal dBeginBalance = CommFunc.ConvertDBNullToDecimal(RowSet["FBeginBalance"]);
                decimal dSpareJe = CommFunc.ConvertDBNullToDecimal(RowSet["mSpareJe"]);
                decimal dSpareFs = CommFunc.ConvertDBNullToDecimal(RowSet["mSpareFs"]);
                decimal dFQty = CommFunc.ConvertDBNullToDecimal(RowSet["FQty"]);
                int mKInterID = CommFunc.ConvertDBNullToInt32(RowSet["KInterID"]);
                // A KInterID of -1 returns 0 without a message here, unlike SetMemberConsume.
                if (mKInterID == -1)  return 0;  //错误提示
                //添加往来明细记录  dSpareFs 余额数量
                SysVar.iMemberAddAmountID = SaveVIP_SpareJe(ds.Tables[0], dBeginBalance, dSpareJe, dSpareFs, dFQty);
                iResult = SysVar.iMemberAddAmountID;

                return iResult;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }
        /// <summary>
        /// Sends an integral change remotely and then updates only the local mSpareFs. No ledger
        /// row is written.
        /// </summary>
        public bool SetMemberIntAmt(DataSet ds)
        {
            try
            {
                DataSet ListDataSet = RmoWebService.SetMemberIntAmt(ds);
                if (ListDataSet == null) return false;
                DataTable dtSet = ListDataSet.Tables[0];
                if (dtSet.Rows.Count == 0)
                {
                    MessageBox.Show("操作失败，无法获取远程返回值!");
                    return false;
                }
                DataRow RowSet = dtSet.Rows[0];

                decimal dSpareJe = CommFunc.ConvertDBNullToDecimal(RowSet["mSpareJe"]);
                decimal dSpareFs = CommFunc.ConvertDBNullToDecimal(RowSet["mSpareFs"]);
                decimal dFQty = CommFunc.ConvertDBNullToDecimal(RowSet["FQty"]);
                int mResultID = CommFunc.ConvertDBNullToInt32(RowSet["FResultID"]);
                // A negative FResultID is the remote error signal, and its FMessage is shown.
                if (mResultID < 0)
                {
                    string mMessage = CommFunc.ConvertDBNullToString(RowSet["FMessage"]);
                    MessageBox.Show(mMessage);
                    return false;  //错误提示
                }

                // FResultID is used as the member's VIP_InterID for the local update.
                string strSql = string.Format("Update VIP_UserInfo set mSpareFs = {0} where VIP_InterID = {1}", dSpareFs,mResultID);
                DataHelperLocal.ExecuteSQL(strSql);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// 远程储值卡充值(会员充值)
        /// </summary>
        /// <param name="iVipID">会员编号</param>
        /// <param name="sPayID">付款编号</param>
        /// <param name="dTotalAmount">交易金额</param>
        /// <param name="dActualAmount">实收金额</param>
        /// <param name="dOldAmount">原余额</param>
        /// <param name="sBillNumber">单据号码</param>
        /// <returns>押金唯一编号记录</returns>
        public int SetMemberSpareJe(int iVipID, int sPayID, decimal dTotalAmount, decimal dActualAmount, decimal dOldAmount, string sBillNumber)
        {

            int Result = 0;

            try
            {
                // The new balance is the old balance plus the top-up, e.g. 100 + 50 = 150, and it
                // is sent encrypted as FAmountStr.
                decimal dSpareJe = dOldAmount + dTotalAmount;

                // Builds the request row with FDataType 1 and with zero quantity, bill amount,
                // goods and integral. Type 1 also makes the local batch add FRealAmount to the
                // shift total.
                string strSql = @"Select {0} as FUserID,{1} as FClassID,{2} as FStockID,{3} as FMemberID,{4} as FAmount,{5} as FRealAmount,'{6}' as FAmountStr,{7} as FQty,{8} as FRealQty,{9} as FBillAmount,{10} as FPaymentID,{11} as FGoodsID,{12} as FDataType,'{13}' as FBillNo,{14} as FLinkType,'{15}' as FIdentify,{16} as FPosClassID,0 as FIntegral";

                strSql = string.Format(strSql, SysVar.iUserID, SysVar.iClassID, SysVar.iStockID, iVipID, dTotalAmount, dActualAmount, KSSecurity.Security.Encrypt(dSpareJe.ToString()), 0, 0, 0, sPayID, 0, 1,sBillNumber, SysVar.mVIP_LinkType, SysVar.sFIdentify, SysFunction.GetHeaQClassID(SysVar.iClassID));

                DataSet ds = DataHelperLocal.GetDataSet(strSql);

                // SetMemberDeposit stores the new local ID in SysVar.iMemberAddAmountID, and that
                // ID is returned. A return of 0 means the remote or the local step failed.
                if (SetMemberDeposit(ds) == 0)
                {
                    MessageBox.Show("会员充值失败，可能是远程服务器无法连接!");
                    return 0;
                }
                Result = SysVar.iMemberAddAmountID;
                return Result;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return 0;
            }
        }

        /// <summary>
        /// 退货时调用
        /// </summary>
        /// <param name="sKInterID"></param>
        public int SetMemberIntRef(int sKInterID)
        {
           int Result = 0;
            // Runs only with the network up, the integral flag equal to 1 and link type 3, 4 or 5.
            // Otherwise it returns 0.
            if (SysVar.NetState && SysVar.iFIntegralFlag == 1 && (SysVar.mVIP_LinkType == 3 || SysVar.mVIP_LinkType == 4 || SysVar.mVIP_LinkType == 5))
            {

                // Reverses the integral of sale sKInterID by sending it negated through the
                // deposit path, e.g. a VIP_Integral of 20 becomes an FAmount of -20. FDataType 0
                // leaves the shift total unchanged.
                string strSql = @"Select {0} as FUserID,{1} as FClassID,{2} as FStockID,mVIP_ID as FMemberID,-VIP_Integral as FAmount,-VIP_Integral as FRealAmount,'' as FAmountStr,0 as FQty,0 as FRealQty,PRealAmount as FBillAmount,0 as FPaymentID,0 as FGoodsID,0 as FDataType,PBillNo as FBillNo,{4} as FLinkType,'{5}' as FIdentify,{6} as FPosClassID,-VIP_Integral as FIntegral From Pr_PosK where KInterID = {3}";
              
                strSql = string.Format(strSql, SysVar.iUserID, SysVar.iClassID, SysVar.iStockID, sKInterID, SysVar.mVIP_LinkType, SysVar.sFIdentify, SysFunction.GetHeaQClassID(SysVar.iClassID));
                DataSet ds = DataHelperLocal.GetDataSet(strSql);
                // An unknown sale ID returns 0 without calling the server.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    SysMemberService member = new SysMemberService();
                    if (member.SetMemberDeposit(ds) > 0) Result = 1;
                }
            }
            return Result;
        }

        /// <summary>
        /// 上传会员消费核销记录
        /// </summary>
        public void A_SetMemberConsumeUn()
        {
            // Runs a remote procedure for this user, store, link type and client POS. The
            // unchecked records it returns are copied locally and marked, and the resulting set is
            // sent back.
            string strSql = "Exec pr_POS_GetMemberConsumeUn {0},{1},{2},{3}";

            strSql = string.Format(strSql,SysVar.iUserID,SysVar.iStockID,SysVar.mVIP_LinkType,SysVar.iClientPosID);

            try
            {
                DataTable Dt = RmoWebService.GetPosDataTableBySql(strSql);

                // Returns quietly on an empty reply. Any exception below is swallowed without a
                // message.
                if (Dt == null || Dt.Rows.Count == 0) return;
                //更新本地服务器记录
                DataSet dsLocal = A_GetMemberConsumeUn(Dt);

                if (dsLocal == null) return;

                DataTable mLocalDataTable = dsLocal.Tables[0];

                if (mLocalDataTable.Rows.Count == 0) return;

                RmoWebService.SetMemberConsumeUn(dsLocal);
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// 获取会员未核销的消费记录，保存到本地服务器
        /// </summary>
        /// <param name="dt_unchek"></param>
        /// <returns></returns>
        public DataSet A_GetMemberConsumeUn(DataTable dt_unchek)
        {
            // The local table is emptied before every sync, so it holds only the latest batch.
            string strSql = "DELETE FROM VIP_SpareJeUn";
            DataHelperLocal.ExecuteSQL(strSql);

            #region 更新本地服务器
            SqlConnection conn1 = null;

            strSql= "Select * From VIP_SpareJeUn";
        
            DataTable dt_unUpload=DataHelperLocal.GetDataTable(strSql);

            conn1 = new SqlConnection(SysVar.sLocalCon);
            SqlDataAdapter dap1 = new SqlDataAdapter();
            dap1.SelectCommand = new SqlCommand(strSql, conn1);
            // The builder generates the INSERT command that lets Update write the rows added
            // below.
            SqlCommandBuilder builder1 = new SqlCommandBuilder(dap1);//可以实现对DataTable的更新的自动操作
            conn1.Open();
            dap1.Fill(dt_unUpload);

            try
            {
                foreach (DataRow rw in dt_unchek.Rows)
                {
                    // Only records for the current store and user are copied.
                    if (CommFunc.ConvertDBNullToInt32(rw["FStockID"]) == SysVar.iStockID && 
                        CommFunc.ConvertDBNullToInt32(rw["FUserID"]) ==SysVar.iUserID)
                    {
                        DataRow dr = dt_unUpload.NewRow();

                        dr["KInterID"] = rw["KInterID"];
                        dr["FPay_No"] = rw["FPay_No"];
                        dr["FCheckFlag"] = rw["FCheckFlag"];
                        dr["FPosItemID"] = rw["FPosItemID"];
                        dr["FStockID"] = rw["FStockID"];
                        dr["FUserID"] = rw["FUserID"];

                        dt_unUpload.Rows.Add(dr);
                    }
                }

                dap1.Update(dt_unUpload);//将dt中的数据传回数据库。
                dt_unUpload.AcceptChanges();//dt表中的内容与最近一次更新数据库后保持一致。
            }
            catch (System.Data.SqlClient.SqlException)
            {
                // SQL errors return null, so the caller uploads nothing. Other exception types
                // reach the caller, which swallows them.
                return null;
            }
            finally
            {
                conn1.Close();
            }
            #endregion

            // The inner joins set FCheckFlag to 1 only for records whose ID appears as
            // FVIP_SpareJeID in a payment that belongs to a sale header. The whole table is then
            // returned with the identity and link type added.
            strSql = @"Update VIP_SpareJeUn Set FCheckFlag = 1
                        FROM dbo.VIP_SpareJeUn INNER JOIN
                        dbo.Pr_PosPay ON dbo.VIP_SpareJeUn.KInterID = dbo.Pr_PosPay.FVIP_SpareJeID INNER JOIN
                        dbo.Pr_PosK ON dbo.Pr_PosPay.MInterID = dbo.Pr_PosK.KInterID
                        Select *,'{0}' as FIdentify,{1} as FLinkType From VIP_SpareJeUn";
            strSql=string.Format(strSql,SysVar.sFIdentify,SysVar.mVIP_LinkType);
            DataSet dsServer = DataHelperLocal.GetDataSet(strSql);
            return dsServer;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. A null value becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
    }
}
