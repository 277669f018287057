// 总部服务器的代替程序：POSWebService.asmx 中程序调用的各个 Web 方法，在总部自己的数据库(HeadOffice.sql)上
// 经 SQL Server 代替程序的引擎完成。它也是租约服务器，不授予任何租约：这里没有一处写 B_POSTerminal。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using POS;
using SqlServerStandIn;

namespace POSWebServiceStandIn
{
    public class HeadOffice
    {
        readonly Session db;

        HeadOffice(Session session) { db = session; }

        // 打开总部数据库；第一次启动时按脚本逐批建立
        public static HeadOffice Open(Engine engine, string dataDir, string script)
        {
            string file = Path.Combine(dataDir, "HeadOffice.db");
            bool fresh = !File.Exists(file);
            Session session = engine.OpenSession("HeadOffice");
            if (fresh)
            {
                try
                {
                    foreach (string batch in Regex.Split(File.ReadAllText(script), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                        if (batch.Trim() != "") session.Execute(batch);
                }
                catch
                {
                    session.Dispose();
                    File.Delete(file);
                    throw;
                }
            }
            return new HeadOffice(session);
        }

        #region 通用接口：语句与数据

        // 执行总部查询，返回压缩的数据集
        public byte[] GetPosDataSet(string sJson)
        {
            string sSql = Field(KSSecurity.Des.Decode(sJson), "FCommand");
            return UnZipClass.ConvertDataSetToZipBuffer(Query(sSql));
        }

        // 执行总部语句：成功返回空串，失败返回加密的错误信息
        public string SetPosExecuteSQL(string sIdentify, string sSQL)
        {
            try
            {
                string sInner = KSSecurity.Des.Decode(sSQL);
                Query(KSSecurity.Des.Decode(sInner.Substring(0, sInner.Length - 6)));
                return "";
            }
            catch (Exception ex)
            {
                return KSSecurity.Des.Encode(ex.Message);
            }
        }

        // 保存数据：每张表按 sKeyString 中同名键的查询语句找到总部表，按主键更新或新增
        public string SetPosSaveData(byte[] data, string sKeyString, string sIdentify)
        {
            try
            {
                Hashtable htSql = (Hashtable)JSON.Decode(sKeyString);
                DataSet ds = UnZipClass.ConvertZipBufferToDataSet(data);
                Transaction(() =>
                {
                    foreach (DataTable dt in ds.Tables)
                        SaveTable(dt, (string)htSql[dt.TableName]);
                });
                return "";
            }
            catch (Exception ex)
            {
                return KSSecurity.Des.Encode(ex.Message);
            }
        }

        void SaveTable(DataTable dt, string sSelect)
        {
            Match m = Regex.Match(sSelect ?? "", @"\bfrom\s+((?:\[?dbo\]?\.)?\[?(\w+)\]?)", RegexOptions.IgnoreCase);
            if (!m.Success) throw new InvalidOperationException("无法识别保存语句: " + sSelect);
            string table = m.Groups[2].Value;
            ResultSet schema = db.Execute("select * from " + table + " where 1 = 0").First(r => r.Results != null).Results;
            List<ColumnInfo> cols = schema.Columns.Where(c => dt.Columns.Contains(c.Name)).ToList();
            List<ColumnInfo> keys = cols.Where(c => c.IsKey).ToList();
            foreach (DataRow dr in dt.Rows)
            {
                List<SqlParam> ps = cols.Select(c => Param("@" + c.Name, dr[c.Name])).ToList();
                bool exists = keys.Count > 0 && keys.All(k => dr[k.Name] != DBNull.Value) &&
                    Query("select 1 from " + table + " where " + string.Join(" and ", keys.Select(k => "[" + k.Name + "] = @" + k.Name)),
                        ps.ToArray()).Tables[0].Rows.Count > 0;
                if (exists)
                {
                    List<ColumnInfo> set = cols.Where(c => !c.IsKey && !c.Identity).ToList();
                    if (set.Count > 0)
                        db.Execute("update " + table + " set " + string.Join(", ", set.Select(c => "[" + c.Name + "] = @" + c.Name)) +
                            " where " + string.Join(" and ", keys.Select(k => "[" + k.Name + "] = @" + k.Name)), ps);
                }
                else
                {
                    List<ColumnInfo> ins = cols.Where(c => !(c.Identity && dr[c.Name] == DBNull.Value)).ToList();
                    string sql = "insert into " + table + " (" + string.Join(", ", ins.Select(c => "[" + c.Name + "]")) +
                        ") values (" + string.Join(", ", ins.Select(c => "@" + c.Name)) + ")";
                    if (ins.Any(c => c.Identity)) sql = "set identity_insert " + table + " on " + sql + " set identity_insert " + table + " off";
                    db.Execute(sql, ps);
                }
            }
        }

        #endregion

        #region 会员

        // 会员余额
        public byte[] GetMemberBalance(byte[] data)
        {
            return Reply(@"select VIP_InterID, CardNo, UserName, mSpareJe, mSpareFs, FStockQty, FAmountStr
                from VIP_UserInfo where VIP_InterID = @FMemberID", data);
        }

        // 按卡号或电话取会员资料，按会员共享方式限定门店
        public byte[] GetMemberInfo(byte[] data)
        {
            return Reply(@"select a.*, isnull(b.FName, '不定') as FSourceName
                from VIP_UserInfo a left join VIP_SourceInfo b on a.FSourceID = b.FItemID
                where (a.CardNo = @FNumber or a.Telephone = @FNumber)
                and (@FLinkType <> 1 or a.FStockID = @FStockID)
                and (@FLinkType <> 2 or a.FStockID in (select stid from Storage where FCompID = @FCompID))", data);
        }

        // 会员上线：给会员一个商城会员号
        public byte[] SetMemberOnline(byte[] data)
        {
            return Reply(@"declare @mMallID bigint
                select @mMallID = isnull(FMallMemberID, 0) from VIP_UserInfo where VIP_InterID = @FMemberID
                if @mMallID is null
                begin
                    select * from VIP_UserInfo where 1 = 0
                    select 0 as FStateID, '会员不存在' as FMessage
                end
                else
                begin
                    if @mMallID = 0
                    begin
                        select @mMallID = isnull(max(FMallMemberID), 0) + 1 from VIP_UserInfo
                        update VIP_UserInfo set FMallMemberID = @mMallID where VIP_InterID = @FMemberID
                    end
                    select a.*, isnull(b.FName, '不定') as FSourceName
                    from VIP_UserInfo a left join VIP_SourceInfo b on a.FSourceID = b.FItemID where a.VIP_InterID = @FMemberID
                    select @mMallID as FStateID, '会员上线成功' as FMessage
                end", data);
        }

        // 校验会员支付密码
        public byte[] CheckMemberPassword(byte[] data)
        {
            // 没有设密码的会员（空或空串的密文）不必核对，与门店对联网会员的做法相同
            return Reply(@"if exists(select * from VIP_UserInfo where VIP_InterID = @FMemberID
                    and (isnull(Password, '') = isnull(@FPassword, '') or isnull(Password, '') in ('', '33O6MxA9bgDSQR+IGEEsEb==')))
                    select VIP_InterID, '' as FRemark from VIP_UserInfo where VIP_InterID = @FMemberID
                else if exists(select * from VIP_UserInfo where VIP_InterID = @FMemberID)
                    select 0 as VIP_InterID, '会员密码错误' as FRemark
                else
                    select 0 as VIP_InterID, '会员不存在' as FRemark", data);
        }

        // 充值（FDataType 1 金额，3 次数）与积分增减（0）；同一单号只记一次
        public byte[] SetMemberDeposit(byte[] data)
        {
            return AmountStr(data, Reply(@"declare @mBegin decimal(18, 2)
                select @mBegin = mSpareJe from VIP_UserInfo where VIP_InterID = @FMemberID
                if @mBegin is null
                    select -1 as KInterID, 0 as FBeginBalance, 0 as mSpareJe, 0 as mSpareFs, 0 as FQty, '会员不存在' as FMessage
                else
                begin
                    if not exists(select * from VIP_SpareJe where FBillNo = @FBillNo and mVIPID = @FMemberID and mDatatype = @FDataType)
                    begin
                        insert into VIP_SpareJe(mVIPID, mHandlersID, mClassID, FStockID, mVIPSpareJe, mActualAmount, mTotalAmount,
                            mDate, mDatatype, FBillNo, FPayTypeID, FQty, FRealQty, FGoodsID, FIntegral)
                        values(@FMemberID, @FUserID, @FPosClassID, @FStockID, @FAmount, @FRealAmount, @mBegin,
                            getdate(), @FDataType, @FBillNo, @FPaymentID, @FQty, @FRealQty, @FGoodsID, @FIntegral)
                        update VIP_UserInfo set
                            mSpareJe = mSpareJe + case when @FDataType = 1 then @FAmount else 0 end,
                            FStockQty = FStockQty + case when @FDataType = 3 then @FQty else 0 end,
                            mSpareFs = mSpareFs + @FIntegral
                        where VIP_InterID = @FMemberID
                    end
                    exec pr_POS_GetMemberDepositState @FBillNo, @FMemberID, @FUserID, @FDataType
                end", data));
        }

        // 储值消费扣款
        public byte[] SetMemberConsume(byte[] data)
        {
            return AmountStr(data, Reply(@"declare @mBegin decimal(18, 2), @mQty decimal(18, 2)
                select @mBegin = mSpareJe, @mQty = FStockQty from VIP_UserInfo where VIP_InterID = @FMemberID
                if @mBegin is null
                    select -1 as KInterID, 0 as FBeginBalance, 0 as mSpareJe, 0 as mSpareFs, 0 as FQty, '会员不存在' as FMessage, '' as FPay_No
                else if @mBegin < @FAmount or @mQty < @FQty
                    select -1 as KInterID, @mBegin as FBeginBalance, @mBegin as mSpareJe, 0 as mSpareFs, @mQty as FQty, '会员余额不足' as FMessage, '' as FPay_No
                else
                begin
                    insert into VIP_SpareJe(mVIPID, mHandlersID, mClassID, FStockID, mVIPSpareJe, mActualAmount, mTotalAmount,
                        mDate, mDatatype, FBillNo, FPayTypeID, FQty, FRealQty, FGoodsID, FIntegral)
                    values(@FMemberID, @FUserID, @FClassID, @FStockID, -@FAmount, -@FRealAmount, @mBegin,
                        getdate(), @FDataType, @FBillNo, @FPaymentID, -@FQty, -@FRealQty, @FGoodsID, 0)
                    declare @mID int
                    set @mID = scope_identity()
                    update VIP_UserInfo set mSpareJe = mSpareJe - @FAmount, FStockQty = FStockQty - @FQty where VIP_InterID = @FMemberID
                    select a.KInterID, a.mTotalAmount as FBeginBalance, b.mSpareJe, b.mSpareFs, b.FStockQty as FQty, '' as FMessage, a.FBillNo as FPay_No
                    from VIP_SpareJe a inner join VIP_UserInfo b on a.mVIPID = b.VIP_InterID where a.KInterID = @mID
                end", data));
        }

        // 储值余额变动后写下新余额的密文 FAmountStr（门店充值前以它核对余额）
        byte[] AmountStr(byte[] data, byte[] reply)
        {
            SqlParam id = Param("@FMemberID", Value(Params(UnZipClass.ConvertZipBufferToDataSet(data)), "FMemberID"));
            foreach (DataRow dr in Query("select mSpareJe from VIP_UserInfo where VIP_InterID = @FMemberID", id).Tables[0].Rows)
                db.Execute("update VIP_UserInfo set FAmountStr = @FAmountStr where VIP_InterID = @FMemberID",
                    new[] { Param("@FAmountStr", KSSecurity.Security.Encrypt(Convert.ToDecimal(dr["mSpareJe"]).ToString())), id });
            return reply;
        }

        // 会员列表：卡号、电话或姓名含关键字
        public byte[] GetMemberList(byte[] data)
        {
            return Reply(@"select a.*, isnull(b.FName, '不定') as FSourceName
                from VIP_UserInfo a left join VIP_SourceInfo b on a.FSourceID = b.FItemID
                where (a.CardNo like '%' + @FNumber + '%' or a.Telephone like '%' + @FNumber + '%' or a.UserName like '%' + @FNumber + '%')
                and (@FLinkType <> 1 or a.FStockID = @FStockID)
                and (@FLinkType <> 2 or a.FStockID in (select stid from Storage where FCompID = @FCompID))
                order by a.VIP_InterID", data);
        }

        // 修改会员密码：原密码相符才改
        public byte[] ChangeMemberPassword(byte[] data)
        {
            return Reply(@"if exists(select * from VIP_UserInfo where VIP_InterID = @FMemberID and isnull(Password, '') = isnull(@FPassword, ''))
                begin
                    update VIP_UserInfo set Password = @FNewPassword where VIP_InterID = @FMemberID
                    select VIP_InterID, '' as FRemark from VIP_UserInfo where VIP_InterID = @FMemberID
                end
                else
                    select 0 as VIP_InterID, '会员原密码错误' as FRemark", data);
        }

        // 消费退回：按原消费单号退回金额与次数
        public byte[] SetMemberRefund(byte[] data)
        {
            return AmountStr(data, Reply(@"declare @mAmount decimal(18, 2), @mQty decimal(18, 2), @mBegin decimal(18, 2), @mID int
                select @mAmount = -sum(mVIPSpareJe), @mQty = -sum(FQty) from VIP_SpareJe
                where FBillNo = @FBillNo and mVIPID = @FMemberID and mVIPSpareJe <= 0
                select @mBegin = mSpareJe from VIP_UserInfo where VIP_InterID = @FMemberID
                if @mBegin is null or @mAmount is null
                    select -1 as KInterID, 0 as FBeginBalance, 0 as mSpareJe, 0 as mSpareFs, 0 as FQty, '没有该会员的消费记录' as FMessage
                else if exists(select * from VIP_SpareJe where FBillNo = @FBillNo and mVIPID = @FMemberID and mVIPSpareJe > 0)
                    select -1 as KInterID, @mBegin as FBeginBalance, @mBegin as mSpareJe, 0 as mSpareFs, 0 as FQty, '该单已退回' as FMessage
                else
                begin
                    insert into VIP_SpareJe(mVIPID, mHandlersID, mClassID, FStockID, mVIPSpareJe, mActualAmount, mTotalAmount,
                        mDate, mDatatype, FBillNo, FQty)
                    values(@FMemberID, @FUserID, @FClassID, @FStockID, @mAmount, @mAmount, @mBegin, getdate(), @FDataType, @FBillNo, @mQty)
                    set @mID = scope_identity()
                    update VIP_UserInfo set mSpareJe = mSpareJe + @mAmount, FStockQty = FStockQty + @mQty where VIP_InterID = @FMemberID
                    select a.KInterID, a.mTotalAmount as FBeginBalance, b.mSpareJe, b.mSpareFs, b.FStockQty as FQty, '' as FMessage
                    from VIP_SpareJe a inner join VIP_UserInfo b on a.mVIPID = b.VIP_InterID where a.KInterID = @mID
                end", data));
        }

        // 消费积分
        public byte[] SetMemberIntAmt(byte[] data)
        {
            return Reply(@"if not exists(select * from VIP_UserInfo where VIP_InterID = @FMemberID)
                    select -1 as FResultID, 0 as mSpareJe, 0 as mSpareFs, 0 as FQty, '会员不存在' as FMessage
                else
                begin
                    if not exists(select * from VIP_SpareJe where FBillNo = @FBillNo and mVIPID = @FMemberID and mDatatype = @FDataType)
                    begin
                        insert into VIP_SpareJe(mVIPID, mHandlersID, mClassID, FStockID, mTotalAmount, mDate, mDatatype, FBillNo, FIntegral, FBillAmount)
                        select VIP_InterID, @FUserID, @FPosClassID, @FStockID, mSpareJe, getdate(), @FDataType, @FBillNo, @FIntegral, @FBillAmount
                        from VIP_UserInfo where VIP_InterID = @FMemberID
                        update VIP_UserInfo set mSpareFs = mSpareFs + @FIntegral where VIP_InterID = @FMemberID
                    end
                    select VIP_InterID as FResultID, mSpareJe, mSpareFs, FStockQty as FQty, '' as FMessage from VIP_UserInfo where VIP_InterID = @FMemberID
                end", data);
        }

        // 申请会员（FMemberID > 0 时修改资料）
        public byte[] SetMemberRegiste(byte[] data)
        {
            return Reply(@"declare @mID int, @mSourceID int
                select @mSourceID = FItemID from VIP_SourceInfo where FName = @FSourceName
                if exists(select * from VIP_UserInfo where (CardNo = @FCardNumber or Telephone = @FTelphone) and VIP_InterID <> @FMemberID)
                    select 0 as VIP_InterID, '' as CardNo, '会员卡号或电话已存在' as FRemark
                else
                begin
                    if @FMemberID > 0
                    begin
                        update VIP_UserInfo set CardNo = @FCardNumber, UserName = @FUserName, Telephone = @FTelphone,
                            BeginDate = @FBeginDate, EndDate = @FEndDate, Birthday = @FBirthday, Email = @FEmail, Address = @FAddress,
                            FRemark = @FRemark, FEmpID = @FEmpID, FSourceID = isnull(@mSourceID, 0)
                        where VIP_InterID = @FMemberID
                        set @mID = @FMemberID
                    end
                    else
                    begin
                        select @mID = isnull(max(VIP_InterID), 0) + 1 from VIP_UserInfo
                        -- 新会员：默认级别的储值卡，登记即发卡
                        insert into VIP_UserInfo(VIP_InterID, VIP_VGID, CardNo, UserName, Telephone, Password, BeginDate, EndDate, Birthday,
                            Email, Address, FRemark, FEmpID, FStockID, FUser, FSourceID, CardType, CardMadeBz, PutOutBz, CardState)
                        values(@mID, isnull((select min(VGItemID) from VIP_Group), 0), @FCardNumber, @FUserName, @FTelphone, @FPassword,
                            @FBeginDate, @FEndDate, @FBirthday, @FEmail, @FAddress, @FRemark, @FEmpID, @FStockID, @FUserID, isnull(@mSourceID, 0),
                            1, 1, 1, 0)
                    end
                    select VIP_InterID, CardNo, '' as FRemark from VIP_UserInfo where VIP_InterID = @mID
                end", data);
        }

        #endregion

        #region 资料与单据下发

        // 万能取数：按项目编号取修改时间晚于门店所记的资料，每页 500 行
        public byte[] GetPosBaseData(byte[] data)
        {
            SqlParam[] ps = Params(UnZipClass.ConvertZipBufferToDataSet(data));
            string sql;
            switch (Convert.ToInt32(Value(ps, "FItemID")))
            {
                case 5: sql = "select * from handlers where FModifyTime > @FLastTime order by haID"; break;
                case 6: sql = "select * from ha_RestrictPos where FModifyTime > @FLastTime order by MPos_haID"; break;
                case 10:
                    sql = @"select a.*, isnull(b.FName, '不定') as FSourceName from VIP_UserInfo a
                        left join VIP_SourceInfo b on a.FSourceID = b.FItemID where a.FModifyTime > @FLastTime order by a.VIP_InterID";
                    break;
                default: throw new InvalidOperationException("未知的资料项目: " + Value(ps, "FItemID"));
            }
            DataSet ds = Query(sql, ps);
            Page(ds.Tables[0], 500, Convert.ToInt32(Value(ps, "FPageIndex")));
            return UnZipClass.ConvertDataSetToZipBuffer(ds);
        }

        // 促销单(102/103)、售价调整单(104/105)、买赠单(106/107)：单号列表记下门店已收的单，只发未收或已改的单；明细按单号发
        public byte[] GetPosBillData(byte[] data)
        {
            DataSet request = UnZipClass.ConvertZipBufferToDataSet(data);
            SqlParam[] ps = Params(request);
            int iDataType = Convert.ToInt32(Value(ps, "FDataType"));
            string sql;
            switch (iDataType)
            {
                case 102: case 104: case 106:
                    string table = iDataType == 102 ? "SalesPromotion" : iDataType == 104 ? "SalesPriceAdjust" : "Pr_LargessMx";
                    string stock = iDataType == 102 ? "where mStID = 0 or mStID = @FStockID"
                        : iDataType == 104 ? "where VSP_stid = 0 or VSP_stid = @FStockID"
                        : "where MInterID in (select KInterID from Pr_LargessK where PLstID = 0 or PLstID = @FStockID)";
                    Transaction(() =>
                    {
                        if (request.Tables.Count > 1)
                            foreach (DataRow dr in request.Tables[1].Rows)
                                db.Execute(@"delete from t_BillSwap where FClientPosID = @FClientPosID and FDataType = @FDataType and MInterID = @MInterID
                                    insert into t_BillSwap(FClientPosID, FDataType, MInterID, FDetailCount) values(@FClientPosID, @FDataType, @MInterID, @FDetailCount)",
                                    new List<SqlParam>(ps) { Param("@MInterID", dr["MInterID"]), Param("@FDetailCount", dr["FDetailCount"]) });
                    });
                    sql = @"select a.MInterID as KInterID from (select MInterID, count(*) as FDetailCount from " + table + " " + stock + @" group by MInterID) a
                        left join t_BillSwap b on b.FClientPosID = @FClientPosID and b.FDataType = @FDataType and b.MInterID = a.MInterID
                        where b.MInterID is null or b.FDetailCount <> a.FDetailCount order by a.MInterID";
                    break;
                // 明细只发本店的（与单号列表所数的行相同），发给所有门店的行作本店的行
                case 103:
                    sql = @"select MEntryID, MInterID, @FStockID as mStID, mTime_Begin, mTime_End, MFitemID, mUnitID, mState, mSp_Price,
                        mSp_Qty, mSPtype, SPshsj from SalesPromotion where MInterID = @KInterID and (mStID = 0 or mStID = @FStockID)";
                    break;
                case 105: sql = "select * from SalesPriceAdjust where MInterID = @KInterID and (VSP_stid = 0 or VSP_stid = @FStockID)"; break;
                case 107: sql = "select * from Pr_LargessK where KInterID = @KInterID select * from Pr_LargessMx where MInterID = @KInterID"; break;
                default: throw new InvalidOperationException("未知的单据类型: " + iDataType);
            }
            return UnZipClass.ConvertDataSetToZipBuffer(Query(sql, ps));
        }

        // 门店库存查询，按分类（含下级分类）与关键字，分页，首行带总行数 FRowCount
        public byte[] GetStockTotalTime(byte[] data)
        {
            SqlParam[] ps = Params(UnZipClass.ConvertZipBufferToDataSet(data));
            DataSet ds = Query(@"select p.FItemID, p.FNumber, p.prmc, p.prtm, p.ggxh, u.UnitName, l.lb_zdm, l.lb_mc,
                    isnull((select sum(FQty) from t_Stock s where s.FGoodsID = p.FItemID and s.FStockID = @FStockID and s.FOwnerID = 0), 0) as FQty
                from ProductK p left join ProductUnit u on p.UnitID = u.FUnitID left join ProductLb l on p.lb_ID = l.lb_ID
                where (@FClassID = 0 or p.lb_ID in (select FItemID from f_GetGoodsClass(@FClassID)))
                and (@FName = '' or p.FNumber like '%' + @FName + '%' or p.prmc like '%' + @FName + '%' or p.prtm like '%' + @FName + '%')
                order by p.FNumber", ps);
            Page(ds.Tables[0], Convert.ToInt32(Value(ps, "FPageSize")), Convert.ToInt32(Value(ps, "FPageIndex")));
            return UnZipClass.ConvertDataSetToZipBuffer(ds);
        }

        // 保留第 index 页（从 0 起）的行，并在每行记下总行数 FRowCount
        static void Page(DataTable dt, int size, int index)
        {
            int count = dt.Rows.Count;
            dt.Columns.Add("FRowCount", typeof(int));
            for (int i = count - 1; i >= 0; i--)
            {
                if (size > 0 && (i < index * size || i >= (index + 1) * size)) dt.Rows.RemoveAt(i);
                else dt.Rows[i]["FRowCount"] = count;
            }
        }

        #endregion

        #region 商城订单

        // 订单状态：1 待发货，2 配送中，3 已完成，-1 退货申请，-4 取消申请，9 已作废
        // 窗口按两个标志选操作：未审核（FCheckFlag）时审核发货，已审核未审批（FApproveFlag）时确认收货
        const string MallBillList = @"select m.KInterID, m.FBillNo, m.FDate, m.FConsignee, m.FTelephone, m.FAddress, m.FMessage,
                m.FAmount as FRealAmount, '' as FShipping, 0 as FShippingAmt, m.FStateID,
                m.FApproveFlag as FCheckFlag, cast(case when m.FStateID = 3 then 1 else 0 end as bit) as FApproveFlag, @FDataType as FDataType,
                case m.FStateID when 1 then '待发货' when 2 then '配送中' when 3 then '已完成' when -1 then '退货申请'
                    when -4 then '取消申请' else '已作废' end as FState,
                case when m.FStateID = 1 then '审核发货' when m.FStateID = 2 then '确认收货' when m.FStateID = -4 then '同意取消'
                    when m.FStateID = -1 then '同意退货' else '' end as FApplyName,
                case when m.FStateID = 1 then 'approve' when m.FStateID = 2 then 'finish' when m.FStateID = -4 then 'cancel'
                    when m.FStateID = -1 then 'return' else '' end as FApplyCode,
                case when m.FStateID = -4 then '驳回取消' when m.FStateID = -1 then '驳回退货' else '' end as FRejectName,
                case when m.FStateID = -4 or m.FStateID = -1 then 'reject' else '' end as FRejectCode,
                case when m.FStateID = 1 then '审核发货' else '' end as FOpName
            from t_Mall_BillMaster m ";

        // 状态类型 FStateType 同窗口的状态框
        public byte[] GetMallBillList(byte[] data)
        {
            return Reply(MallBillList + @"where m.FStockID = @FStockID
                and m.FDate >= @FDate1 and m.FDate < dateadd(day, 1, convert(datetime, @FDate2))
                and (@FConsignee = '' or m.FConsignee like '%' + @FConsignee + '%' or m.FTelephone = @FConsignee)
                and (@FBillNo = '' or m.FBillNo = @FBillNo)
                and (@FStateType = 6 or (@FStateType = 0 and m.FStateID in (1, -1, -4)) or (@FStateType = 1 and m.FStateID = 1)
                    or (@FStateType = 2 and m.FStateID = 2) or (@FStateType = 3 and m.FStateID = 3)
                    or (@FStateType = 4 and m.FStateID = -1) or (@FStateType = 5 and m.FStateID = -4))
                order by m.KInterID desc", data);
        }

        // 审核发货、确认收货、同意取消、驳回；返回结果与该单新的列表行
        public byte[] SetMallBillStatus(byte[] data)
        {
            return Reply(@"declare @mState int, @mNew int
                select @mState = FStateID from t_Mall_BillMaster where KInterID = @KInterID and FStockID = @FStockID
                set @mNew = case when @FStatus = 'approve' and @mState = 1 then 2 when @FStatus = 'finish' and @mState = 2 then 3
                    when @FStatus = 'cancel' and @mState = -4 then 9 when @FStatus = 'reject' and @mState = -4 then 1
                    when @FStatus = 'reject' and @mState = -1 then 3 when @FStatus = 'return' and @mState = -1 then 9 end
                if @mNew is null
                begin
                    select 0 as KInterID, '订单状态不允许此操作' as FMessage
                    select * from t_Mall_BillMaster where 1 = 0
                end
                else
                begin
                    update t_Mall_BillMaster set FStateID = @mNew, FCancelFlag = case when @mNew = 9 then 1 else FCancelFlag end,
                        FApproveFlag = case when @mNew = 2 then 1 else FApproveFlag end, FApproveCode = @FStatus,
                        FApproveUserID = @FUserID, FApproveDate = getdate()
                    where KInterID = @KInterID
                    select @KInterID as KInterID, '' as FMessage
                    " + MallBillList + @"where m.KInterID = @KInterID and m.FStateID <> 9
                end", data);
        }

        #endregion

        #region 财务接口

        // 交款单提交：该门店该收银员已上传、未提交的交款单合为一张收款单提交，单号取其中第一张的内码
        public byte[] SetReceiveData(byte[] data)
        {
            return Reply(@"declare @FBillID int
                select @FBillID = min(KInterID) from t_PosDeposit where FStockID = @FStockID and FUserID = @FUserID and FReceiveID = 0
                if @FBillID is null
                    select 0 as FBillID, '没有待提交的交款单' as FMassge
                else
                begin
                    update t_PosDeposit set FReceiveID = @FBillID where FStockID = @FStockID and FUserID = @FUserID and FReceiveID = 0
                    select @FBillID as FBillID, '' as FMassge
                end", data);
        }

        // 班次销售订单提交：给班次编财务订单号 FBillcode（已编过的沿用）
        public byte[] SetPOSClassDataToAPI(byte[] data)
        {
            return Reply(@"if exists(select * from Pr_PosClass where KInterID = @FClassID and FStockID = @FStockID)
                begin
                    update Pr_PosClass set FBillcode = 'NCC' + right('00000000' + convert(varchar(10), @FClassID), 8)
                    where KInterID = @FClassID and isnull(FBillcode, '') = ''
                    select @FClassID as FBillID, 1 as FResulID, '' as FMassge, FBillcode from Pr_PosClass where KInterID = @FClassID
                end
                else
                    select 0 as FBillID, 0 as FResulID, '班次单据未上传' as FMassge, '' as FBillcode", data);
        }

        #endregion

        #region 优惠券

        // 优惠券预算：会员未用、满足金额的优惠券，带券类型（6 商品券）、商品编码、起用金额与有效期
        public string GetCouponBudget(string sJson)
        {
            Hashtable ht = CouponRequest(sJson);
            DataTable dt = Query(@"select FCouponID as CouponID, FCouponNo as CouponNo, FAmount as Amount, FType, FGoodsNumber, FLowAmount,
                isnull(FBeginDate, '2000-01-01') as FBeginDate, isnull(FEndDate, '2099-12-31') as FEndDate from VIP_Coupon
                where FMemberID = @FMemberID and FUsedFlag = 0 and (FEndDate is null or FEndDate >= getdate()) and FLowAmount <= @FAmount
                order by FAmount desc", Param("@FMemberID", Convert.ToInt32(ht["FMemberID"])), Param("@FAmount", Convert.ToDecimal(ht["FAmount"]))).Tables[0];
            ArrayList al = new ArrayList();
            foreach (DataRow dr in dt.Rows)
                al.Add(new Hashtable { { "CouponID", dr["CouponID"] }, { "CouponNo", dr["CouponNo"] }, { "Amount", dr["Amount"] }, { "FTimestamp", ht["FTimestamp"] },
                    { "FType", dr["FType"] }, { "FGoodsNumber", dr["FGoodsNumber"] }, { "start_amount", dr["FLowAmount"] },
                    { "effect_date", Convert.ToDateTime(dr["FBeginDate"]).ToString("yyyy-MM-dd HH:mm:ss") }, { "exp_date", Convert.ToDateTime(dr["FEndDate"]).ToString("yyyy-MM-dd HH:mm:ss") } });
            return CouponReply(1, "", al);
        }

        // 优惠券确认：核销所用的券
        public string SetCouponBudget(string sJson)
        {
            Hashtable ht = CouponRequest(sJson);
            try
            {
                Transaction(() =>
                {
                    foreach (Hashtable c in (ArrayList)ht["data"])
                    {
                        List<StatementResult> r = db.Execute(@"update VIP_Coupon set FUsedFlag = 1, FBillNo = @FBillNo, FStockID = @FShopID, FUsedDate = getdate()
                            where FCouponNo = @CouponNo and FMemberID = @FMemberID and FUsedFlag = 0",
                            new[] { Param("@FBillNo", (string)ht["FBillNo"]), Param("@FShopID", Convert.ToInt32(ht["FShopID"])),
                                Param("@CouponNo", (string)c["CouponNo"]), Param("@FMemberID", Convert.ToInt32(ht["FMemberID"])) });
                        if (r.Last().RowCount != 1) throw new InvalidOperationException("优惠券[" + c["CouponNo"] + "]不可用");
                    }
                });
                return CouponReply(1, "", null);
            }
            catch (InvalidOperationException ex)
            {
                return CouponReply(0, ex.Message, null);
            }
        }

        static Hashtable CouponRequest(string sJson)
        {
            return (Hashtable)((ArrayList)JSON.Decode(KSSecurity.Des.Decode(sJson)))[0];
        }

        static string CouponReply(int status, string msg, ArrayList data)
        {
            Hashtable ht = new Hashtable { { "status", status }, { "msg", msg } };
            if (data != null) ht["data"] = data;
            return KSSecurity.Des.Encode("[" + JSON.Encode(ht) + "]");
        }

        #endregion

        #region 上传

        // 上传零售单、操作日志：每张表按表名存入总部同名表，返回存入的行数
        public int SetPOSBillData(byte[] data) { return SaveTables(UnZipClass.ConvertZipBufferToDataSet(data)); }

        public int SetPosUserLog(byte[] data) { return SaveTables(UnZipClass.ConvertZipBufferToDataSet(data)); }

        // 上传交班的班次：存入总部，答以总部的班次内码（按收银机上的内码保存）
        public int SetPOSClassData(byte[] data)
        {
            DataSet ds = UnZipClass.ConvertZipBufferToDataSet(data);
            SaveTables(ds);
            return Convert.ToInt32(ds.Tables["Pr_PosClass"].Rows[0]["KInterID"]);
        }

        int SaveTables(DataSet ds)
        {
            Transaction(() =>
            {
                foreach (DataTable dt in ds.Tables)
                    SaveTable(dt, "select * from " + dt.TableName);
            });
            return ds.Tables.Cast<DataTable>().Sum(t => t.Rows.Count);
        }

        // 会员消费核销：记下门店已核销的消费
        public string SetMemberConsumeUn(byte[] data)
        {
            DataSet ds = UnZipClass.ConvertZipBufferToDataSet(data);
            Transaction(() =>
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                    db.Execute("update VIP_SpareJe set FCheckFlag = @FCheckFlag, FPosItemID = @FPosItemID where KInterID = @KInterID",
                        new[] { Param("@FCheckFlag", dr["FCheckFlag"]), Param("@FPosItemID", dr["FPosItemID"]), Param("@KInterID", dr["KInterID"]) });
            });
            return "";
        }

        #endregion

        #region 数据库助手

        // 取 JSON 文本中最后一个字段的值（程序拼接的 JSON 不转义其中的 SQL 文本，按其格式取值）
        static string Field(string json, string name)
        {
            string key = "\"" + name + "\":\"";
            int i = json.IndexOf(key, StringComparison.Ordinal);
            if (i < 0) throw new InvalidOperationException("缺少字段 " + name);
            i += key.Length;
            return json.Substring(i, json.LastIndexOf("\"}]", StringComparison.Ordinal) - i);
        }

        static SqlParam Param(string name, object value)
        {
            if (value == DBNull.Value) value = null;
            SqlType type = value is int ? SqlType.Int : value is long ? SqlType.BigInt : value is short ? SqlType.SmallInt
                : value is byte ? SqlType.TinyInt : value is bool ? SqlType.Bit : value is decimal ? SqlType.Decimal
                : value is double ? SqlType.Float : value is float ? SqlType.Real : value is DateTime ? SqlType.DateTime
                : value is byte[] ? SqlType.VarBinary : value is Guid ? SqlType.UniqueIdentifier : SqlType.NVarChar;
            return new SqlParam { Name = name, Type = type, Value = value, Length = -1, Precision = 18, Scale = 4 };
        }

        // 请求数据集第一行的各列作为参数
        static SqlParam[] Params(DataSet ds)
        {
            DataTable dt = ds.Tables[0];
            if (dt.Rows.Count == 0) throw new InvalidOperationException("请求没有数据");
            return dt.Columns.Cast<DataColumn>().Select(c => Param("@" + c.ColumnName, dt.Rows[0][c])).ToArray();
        }

        static object Value(SqlParam[] ps, string name)
        {
            SqlParam p = ps.FirstOrDefault(x => x.Name.Equals("@" + name, StringComparison.OrdinalIgnoreCase));
            return p == null ? null : p.Value;
        }

        static Type ClrType(SqlType t)
        {
            switch (t)
            {
                case SqlType.Int: return typeof(int);
                case SqlType.BigInt: return typeof(long);
                case SqlType.SmallInt: return typeof(short);
                case SqlType.TinyInt: return typeof(byte);
                case SqlType.Bit: return typeof(bool);
                case SqlType.Decimal: case SqlType.Money: return typeof(decimal);
                case SqlType.Float: return typeof(double);
                case SqlType.Real: return typeof(float);
                case SqlType.DateTime: case SqlType.SmallDateTime: return typeof(DateTime);
                case SqlType.VarBinary: case SqlType.Image: return typeof(byte[]);
                case SqlType.UniqueIdentifier: return typeof(Guid);
                default: return typeof(string);
            }
        }

        // 执行语句，每个结果集成为一张表（Table、Table1 ...），列名如 SqlDataAdapter 所给
        DataSet Query(string sql, params SqlParam[] ps)
        {
            DataSet ds = new DataSet();
            foreach (StatementResult r in db.Execute(sql, ps))
            {
                if (r.Results == null) continue;
                DataTable dt = ds.Tables.Add(ds.Tables.Count == 0 ? "Table" : "Table" + ds.Tables.Count);
                foreach (ColumnInfo c in r.Results.Columns)
                {
                    string name = c.Name == "" ? "Column" : c.Name;
                    for (int n = 1; dt.Columns.Contains(name); n++) name = (c.Name == "" ? "Column" : c.Name) + n;
                    dt.Columns.Add(name, ClrType(c.Type));
                }
                foreach (object[] row in r.Results.Rows)
                    dt.Rows.Add(row.Select(v => v ?? DBNull.Value).ToArray());
            }
            return ds;
        }

        DataSet Query(string sql, DataSet request)
        {
            return Query(sql, Params(request));
        }

        byte[] Reply(string sql, byte[] data)
        {
            return UnZipClass.ConvertDataSetToZipBuffer(Query(sql, UnZipClass.ConvertZipBufferToDataSet(data)));
        }

        void Transaction(Action work)
        {
            db.BeginTransaction();
            try
            {
                work();
                db.CommitTransaction();
            }
            catch
            {
                if (db.InTransaction) db.RollbackTransaction();
                throw;
            }
        }

        #endregion
    }
}
