-- Stands in for the head-office server's database: the tables and procedures that the POS program's SQL to the
-- head office names and that the stand-in's web methods use, with a store, its POS terminal and a user.
-- Run batch by batch (split on GO lines) by the stand-in on its first start.

CREATE TABLE Storage (
    stid int NOT NULL PRIMARY KEY,
    stmc nvarchar(100) NULL,
    FCompID int NOT NULL DEFAULT 0,
    FPosVersion bigint NULL,
    FPosLoginTime datetime NULL,
    FPosLoginUserID int NULL,
    FSrvVersion bigint NOT NULL DEFAULT 0
)
GO
CREATE TABLE B_POSInfo (
    FItemID int NOT NULL PRIMARY KEY,
    FPosNumber varchar(100) NULL,
    FPCName nvarchar(100) NULL,
    FPC_IP varchar(100) NULL,
    FStockID int NOT NULL DEFAULT 0
)
GO
-- 租约：FUserPW 为 pwdencrypt 的口令，总部从不写入，故租约查询无行通过
CREATE TABLE B_POSTerminal (
    FItemID int NOT NULL PRIMARY KEY,
    FClientID int NOT NULL,
    FStockID int NOT NULL,
    FEndTime datetime NULL,
    FUserPW varbinary(256) NULL
)
GO
CREATE TABLE AutoID (
    FName varchar(50) NOT NULL PRIMARY KEY,
    FLastID int NOT NULL DEFAULT 0
)
GO
CREATE TABLE handlers (
    haID int NOT NULL PRIMARY KEY,
    hazdm varchar(20) NULL,
    hamc nvarchar(50) NULL,
    password varchar(100) NULL,
    ha_grID int NOT NULL DEFAULT 0,
    sysmode int NULL,
    usesystem int NULL,
    uses_name nvarchar(100) NULL,
    FModifyTime bigint NOT NULL DEFAULT 0,
    FRightCodeBar varchar(100) NULL
)
GO
CREATE TABLE ha_RestrictPos (
    MPos_haID int NOT NULL PRIMARY KEY,
    FItemID int NULL,
    ModuleName nvarchar(100) NULL,
    mChanegelsj bit NOT NULL DEFAULT 0, mClearMoney bit NOT NULL DEFAULT 0, mReturnPrs bit NOT NULL DEFAULT 0,
    mOpenMoneyBox bit NOT NULL DEFAULT 0, mOnePr_Agio bit NOT NULL DEFAULT 0, mCancelOrder bit NOT NULL DEFAULT 0,
    mPrinBjMore bit NOT NULL DEFAULT 0, mSystemSetup bit NOT NULL DEFAULT 0, mDeleteARow bit NOT NULL DEFAULT 0,
    mHanguppOrder bit NOT NULL DEFAULT 0, mPreferential bit NOT NULL DEFAULT 0, mOrderAgio bit NOT NULL DEFAULT 0,
    mPr_Largess bit NOT NULL DEFAULT 0, mChangeDjBz bit NOT NULL DEFAULT 0, mPrinDataBz bit NOT NULL DEFAULT 0,
    mUserKey_Bz bit NOT NULL DEFAULT 0, mPosOrderBz bit NOT NULL DEFAULT 0,
    mField_01 bit NOT NULL DEFAULT 0, mField_02 bit NOT NULL DEFAULT 0, mField_03 bit NOT NULL DEFAULT 0,
    mField_04 bit NOT NULL DEFAULT 0, mField_05 bit NOT NULL DEFAULT 0, mField_06 bit NOT NULL DEFAULT 0,
    mField_07 bit NOT NULL DEFAULT 0, mField_08 bit NOT NULL DEFAULT 0,
    mMaxPr_Agio decimal(18, 4) NOT NULL DEFAULT 0, mMaxOrderJe decimal(18, 4) NOT NULL DEFAULT 0,
    FModifyTime bigint NOT NULL DEFAULT 0, FMcPayRtFlag bit NOT NULL DEFAULT 0, FMcPayCcFlag bit NOT NULL DEFAULT 0,
    mField_09 bit NOT NULL DEFAULT 0, mField_10 bit NOT NULL DEFAULT 0, mField_11 bit NOT NULL DEFAULT 0,
    mField_12 bit NOT NULL DEFAULT 0, mField_13 bit NOT NULL DEFAULT 0, mField_14 bit NOT NULL DEFAULT 0,
    mField_15 bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE VIP_SourceInfo (
    FItemID int NOT NULL PRIMARY KEY,
    FName nvarchar(50) NOT NULL
)
GO
CREATE TABLE VIP_UserInfo (
    VIP_InterID int NOT NULL PRIMARY KEY,
    VIP_VGID int NOT NULL DEFAULT 0,
    CardNo varchar(50) NOT NULL,
    VIPagio decimal(18, 4) NOT NULL DEFAULT 1,
    BeginDate datetime NULL,
    EndDate datetime NULL,
    CardType int NOT NULL DEFAULT 0,
    CardMadeBz bit NOT NULL DEFAULT 0,
    PutOutBz bit NOT NULL DEFAULT 0,
    CardState int NOT NULL DEFAULT 0,
    UserName nvarchar(50) NULL,
    Birthday datetime NULL,
    Telephone varchar(50) NULL,
    Email varchar(100) NULL,
    Address nvarchar(200) NULL,
    Password varchar(100) NULL,
    mSpareFs decimal(18, 2) NOT NULL DEFAULT 0,
    mSpareJe decimal(18, 2) NOT NULL DEFAULT 0,
    BeginMoney decimal(18, 2) NOT NULL DEFAULT 0,
    VIPspace nvarchar(200) NULL,
    Updata_Fs decimal(18, 2) NOT NULL DEFAULT 0,
    Updata_Je decimal(18, 2) NOT NULL DEFAULT 0,
    mSpareFsFlag bit NOT NULL DEFAULT 0,
    FPapers varchar(50) NULL,
    FOhterStr nvarchar(200) NULL,
    FJob nvarchar(50) NULL,
    FRemark nvarchar(200) NULL,
    FIntroduce nvarchar(50) NULL,
    FUser int NULL,
    FVIP_Type int NOT NULL DEFAULT 0,
    FModifyTime bigint NOT NULL DEFAULT 0,
    FAmountStr varchar(100) NULL,
    FStockID int NOT NULL DEFAULT 0,
    FEmpID int NOT NULL DEFAULT 0,
    FStockQty decimal(18, 2) NOT NULL DEFAULT 0,
    FMallMemberID bigint NOT NULL DEFAULT 0,
    FSourceID int NOT NULL DEFAULT 0
)
GO
-- 会员往来：充值、积分、消费
CREATE TABLE VIP_SpareJe (
    KInterID int IDENTITY(1, 1) NOT NULL PRIMARY KEY,
    mVIPID int NOT NULL,
    mHandlersID int NULL,
    mClassID int NULL,
    FStockID int NULL,
    mVIPSpareJe decimal(18, 2) NOT NULL DEFAULT 0,
    mActualAmount decimal(18, 2) NOT NULL DEFAULT 0,
    mTotalAmount decimal(18, 2) NOT NULL DEFAULT 0,
    mDate datetime NULL,
    mDatatype int NOT NULL DEFAULT 0,
    FBillNo varchar(50) NULL,
    FBillAmount decimal(18, 2) NOT NULL DEFAULT 0,
    FPayTypeID int NULL,
    FQty decimal(18, 2) NOT NULL DEFAULT 0,
    FRealQty decimal(18, 2) NOT NULL DEFAULT 0,
    FGoodsID int NULL,
    FIntegral decimal(18, 2) NOT NULL DEFAULT 0,
    FCheckFlag bit NOT NULL DEFAULT 0,
    FPosItemID int NULL
)
GO
CREATE TABLE VIP_CouponInfo (
    FCouponID int NOT NULL PRIMARY KEY,
    FDataType int NOT NULL DEFAULT 0,
    FCouponAmount decimal(18, 2) NOT NULL DEFAULT 0,
    FCouponLowAmount decimal(18, 2) NOT NULL DEFAULT 0,
    FBillTLAmount decimal(18, 2) NOT NULL DEFAULT 0
)
GO
CREATE TABLE ProductUnit (
    FUnitID int NOT NULL PRIMARY KEY,
    UnitName nvarchar(20) NULL
)
GO
-- 发给会员的优惠券
CREATE TABLE VIP_Coupon (
    FItemID int IDENTITY(1, 1) NOT NULL PRIMARY KEY,
    FCouponID int NOT NULL DEFAULT 0,
    FCouponNo varchar(50) NOT NULL,
    FMemberID int NOT NULL DEFAULT 0,
    FAmount decimal(18, 2) NOT NULL DEFAULT 0,
    FLowAmount decimal(18, 2) NOT NULL DEFAULT 0,
    FType int NOT NULL DEFAULT 0,
    FGoodsNumber varchar(50) NULL,
    FBeginDate datetime NULL,
    FEndDate datetime NULL,
    FUsedFlag bit NOT NULL DEFAULT 0,
    FBillNo varchar(50) NULL,
    FStockID int NULL,
    FUsedDate datetime NULL
)
GO
CREATE TABLE ProductLb (
    lb_ID int NOT NULL PRIMARY KEY,
    lb_zdm varchar(50) NULL,
    lb_mc nvarchar(50) NULL,
    lb_fl int NOT NULL DEFAULT 0
)
GO
CREATE TABLE ProductK (
    FItemID int NOT NULL PRIMARY KEY,
    FNumber varchar(50) NULL,
    prmc nvarchar(100) NULL,
    prtm varchar(50) NULL,
    ggxh nvarchar(50) NULL,
    UnitID int NULL,
    lb_ID int NOT NULL DEFAULT 0,
    FSalePrice decimal(18, 4) NOT NULL DEFAULT 0
)
GO
-- 门店库存（商品寄存也记在此：FOwnerID 会员，每次寄存一行，FBillNo 寄存流水号，FDate 存入日期）
CREATE TABLE t_Stock (
    FItemID int IDENTITY(1, 1) NOT NULL PRIMARY KEY,
    FStockID int NOT NULL,
    FGoodsID int NOT NULL,
    FOwnerID int NOT NULL DEFAULT 0,
    FQty decimal(18, 4) NOT NULL DEFAULT 0,
    FAmount decimal(18, 2) NOT NULL DEFAULT 0,
    FUserID int NULL,
    FModifyDate datetime NULL,
    FBillNo varchar(50) NULL,
    FDate datetime NULL
)
GO
CREATE TABLE t_Mall_BillMaster (
    KInterID int NOT NULL PRIMARY KEY,
    FBillNo varchar(50) NULL,
    FDate datetime NULL,
    FStockID int NOT NULL DEFAULT 0,
    FMemberID int NOT NULL DEFAULT 0,
    FConsignee nvarchar(50) NULL,
    FTelephone varchar(50) NULL,
    FAddress nvarchar(200) NULL,
    FMessage nvarchar(500) NULL,
    FAmount decimal(18, 2) NOT NULL DEFAULT 0,
    FStateID int NOT NULL DEFAULT 0,
    FApproveFlag bit NOT NULL DEFAULT 0,
    FApproveCode varchar(50) NULL,
    FApproveUserID int NULL,
    FApproveDate datetime NULL,
    FDeliveryFlag bit NOT NULL DEFAULT 0,
    FCancelFlag bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE t_Mall_BillDetail (
    MEntryID int NOT NULL,
    MInterID int NOT NULL,
    mFItemID int NOT NULL,
    mFQty decimal(18, 4) NOT NULL DEFAULT 0,
    mFActualPrice decimal(18, 4) NOT NULL DEFAULT 0,
    mFRealAmount decimal(18, 2) NOT NULL DEFAULT 0,
    PRIMARY KEY (MInterID, MEntryID)
)
GO
CREATE TABLE t_Mall_BillMailing (
    MInterID int NOT NULL PRIMARY KEY,
    FReason nvarchar(500) NULL
)
GO
CREATE TABLE t_Mall_Payment (
    FItemID int NOT NULL PRIMARY KEY,
    FName nvarchar(50) NULL
)
GO
CREATE TABLE t_Mall_BillPayment (
    MInterID int NOT NULL,
    FPayID int NOT NULL,
    FAmount decimal(18, 2) NOT NULL DEFAULT 0,
    PRIMARY KEY (MInterID, FPayID)
)
GO
-- 总部下发给门店执行的语句及其结果
CREATE TABLE t_RemoteDispose (
    FItemID int NOT NULL,
    FStockID int NOT NULL DEFAULT 0,
    FDate datetime NULL,
    FSqlStr1 nvarchar(4000) NULL,
    FSqlStr2 nvarchar(4000) NULL,
    FSqlStr3 nvarchar(4000) NULL,
    FSqlStr4 nvarchar(4000) NULL,
    FResultStr nvarchar(4000) NULL
)
GO
CREATE TABLE t_WebServiceLog (
    MInterID int IDENTITY(1, 1) NOT NULL PRIMARY KEY,
    FUserID int NULL,
    FDateTime datetime NULL,
    FDataType int NULL,
    FItemType int NULL,
    FSendStr text NULL,
    FResultStr text NULL,
    FResultFlag int NULL
)
GO
-- 门店上传的班次、零售单（单头、明细、付款）和操作日志，按收银机上的内码保存
CREATE TABLE Pr_PosClass (
    KInterID int NOT NULL PRIMARY KEY,
    ClassBillNo varchar(50) NULL,
    mClassName nvarchar(50) NULL,
    mClassItemID int NULL,
    BeginTime datetime NULL,
    EndTime datetime NULL,
    CLczyID int NULL,
    FStockID int NULL,
    FBoxBeginAmount decimal(18, 2) NULL,
    FVIPSpareAmount decimal(18, 2) NULL,
    FOffWorkFlag int NULL,
    FBillCount int NULL,
    FBillcode varchar(50) NULL,
    FCheckAmount decimal(18, 2) NULL,
    FCheckNumber varchar(50) NULL
)
GO
CREATE TABLE Pr_PosK (
    KInterID int NOT NULL PRIMARY KEY,
    PBillNo varchar(50) NULL,
    PPOSDate datetime NULL,
    PPOSTime datetime NULL,
    PAmount decimal(18, 4) NULL,
    PRealAmount decimal(18, 4) NULL,
    PDisAmount decimal(18, 4) NULL,
    PReduceAmount decimal(18, 4) NULL,
    PPayAmount decimal(18, 4) NULL,
    PChangeAmount decimal(18, 4) NULL,
    VIP_Integral decimal(18, 4) NULL,
    mVIP_ID int NULL,
    mczyID int NULL,
    mywyID int NULL,
    mposID int NULL,
    mClassID int NULL,
    FSourceInterID int NULL
)
GO
CREATE TABLE Pr_PosMx (
    MEntryID int NOT NULL PRIMARY KEY,
    MInterID int NULL, mEntryNO int NULL, mFItemID int NULL, mF_Przdm int NULL, mFUnitID int NULL,
    mFUnitXS decimal(18, 4) NULL, mFQty decimal(18, 4) NULL, mFPrice decimal(18, 4) NULL,
    mFDiscount decimal(18, 4) NULL, mFDiscount2 decimal(18, 4) NULL, mFActualPrice decimal(18, 4) NULL,
    mFAmount decimal(18, 4) NULL, mFActualAmount decimal(18, 4) NULL, mFDisAmount decimal(18, 4) NULL,
    mFReduceAmount decimal(18, 4) NULL, mFCostPrice decimal(18, 4) NULL, minpfj decimal(18, 4) NULL,
    mFDis_Count int NULL, mFPOSType int NULL, mFDataType int NULL, mlb_ID int NULL, mFEmItemID int NULL, mFPromType int NULL
)
GO
CREATE TABLE Pr_PosPay (
    MEntryID int NOT NULL PRIMARY KEY,
    MInterID int NULL,
    POS_PayID int NULL,
    FPayIndex int NULL,
    POS_PayJe decimal(18, 4) NULL,
    POS_CardNo varchar(50) NULL,
    FGiveBackAMT decimal(18, 4) NULL,
    FGiveBackFlag bit NULL,
    FVIP_SpareJeID int NULL
)
GO
CREATE TABLE t_UserLog (
    FItemID int NOT NULL PRIMARY KEY,
    FUserID int NULL,
    FDate datetime NULL,
    FKey varchar(50) NULL,
    FContent varchar(5000) NULL,
    FBatchID int NULL
)
GO
CREATE TABLE t_PosAccount (
    FStockID int NOT NULL,
    FPayID int NOT NULL,
    FPay nvarchar(50) NULL,
    Fpj_jsfs nvarchar(50) NULL,
    Fbfyhzh nvarchar(50) NULL,
    FAmount decimal(18, 2) NOT NULL DEFAULT 0,
    Fzy nvarchar(200) NULL,
    PRIMARY KEY (FStockID, FPayID)
)
GO
CREATE TABLE t_PosDeposit (
    KInterID int IDENTITY(1, 1) NOT NULL PRIMARY KEY,
    FInterID int NOT NULL,
    FBillNo varchar(50) NULL,
    FStockID int NOT NULL,
    FUserID int NULL,
    FDate datetime NULL,
    FAmount decimal(18, 2) NOT NULL DEFAULT 0,
    FCheckNumber varchar(50) NULL,
    FReceiveID int NOT NULL DEFAULT 0
)
GO
CREATE TABLE t_PosDepositMaster (
    FInterID int NOT NULL,
    MEntryID int NOT NULL,
    MInterID int NOT NULL,
    FEntryNo int NULL,
    FPayID int NULL,
    FAmount decimal(18, 2) NOT NULL DEFAULT 0,
    FRemark nvarchar(200) NULL,
    FExplanation nvarchar(200) NULL
)
GO
CREATE TABLE t_NC_Interface (
    FStockID int NOT NULL,
    FPayID int NOT NULL,
    FDataType int NOT NULL DEFAULT 2,
    FCode varchar(50) NULL,
    FName nvarchar(50) NULL,
    FVales nvarchar(200) NULL,
    FExplanation nvarchar(200) NULL,
    FAmount decimal(18, 2) NOT NULL DEFAULT 0,
    FRemark nvarchar(200) NULL,
    FChecked bit NULL DEFAULT 0,
    FIsDetail bit NULL DEFAULT 0,
    PRIMARY KEY (FStockID, FPayID)
)
GO
CREATE TABLE t_NC_Parameter (
    FStockID int NOT NULL PRIMARY KEY,
    FOrgCode varchar(50) NULL,
    FDeptCode varchar(50) NULL,
    FCustomerCode varchar(50) NULL
)
GO
-- 促销单、售价调整单、买赠单（门店按单接收；mStID / VSP_stid / PLstID 为 0 时发给所有门店）
CREATE TABLE SalesPromotion (
    MEntryID int NOT NULL PRIMARY KEY,
    MInterID int NOT NULL,
    mStID int NOT NULL DEFAULT 0,
    mTime_Begin datetime NULL,
    mTime_End datetime NULL,
    MFitemID int NOT NULL,
    mUnitID int NULL,
    mState bit NOT NULL DEFAULT 0,
    mSp_Price decimal(18, 4) NOT NULL DEFAULT 0,
    mSp_Qty decimal(18, 4) NOT NULL DEFAULT 0,
    mSPtype int NOT NULL DEFAULT 0,
    SPshsj datetime NULL
)
GO
CREATE TABLE SalesPriceAdjust (
    MEntryID int NOT NULL PRIMARY KEY,
    MInterID int NOT NULL,
    MFitemID int NOT NULL,
    VSPMx_ndj decimal(18, 4) NOT NULL DEFAULT 0,
    VSP_StarDt datetime NULL,
    VSP_EndDt datetime NULL,
    VSPstate bit NOT NULL DEFAULT 0,
    VSPshsj datetime NULL,
    VSP_stid int NOT NULL DEFAULT 0,
    VSPAdjustMode int NOT NULL DEFAULT 0
)
GO
CREATE TABLE Pr_LargessK (
    KInterID int NOT NULL PRIMARY KEY,
    PLKdh varchar(50) NULL, PLKsj datetime NULL, PLstID int NOT NULL DEFAULT 0, PLbrID int NULL,
    BeginDate datetime NULL, EndDate datetime NULL, BeginJe decimal(18, 4) NOT NULL DEFAULT 0, EndJe decimal(18, 4) NOT NULL DEFAULT 0,
    KFitemID int NULL, PLKprsl decimal(18, 4) NOT NULL DEFAULT 0, PLKprdj decimal(18, 4) NOT NULL DEFAULT 0,
    PLKprje decimal(18, 4) NOT NULL DEFAULT 0, PLKshbz bit NOT NULL DEFAULT 0, PLKshsj datetime NULL, PLKczyID int NULL,
    PLKshyID int NULL, PLKcgyID int NULL, Selectbz int NOT NULL DEFAULT 0, PLtype int NOT NULL DEFAULT 0,
    PLKspace nvarchar(200) NULL, PLstate bit NOT NULL DEFAULT 0, FSProDateID int NOT NULL DEFAULT 0,
    FPackCode varchar(50) NULL, FPackName nvarchar(100) NULL, FSaleType int NOT NULL DEFAULT 0
)
GO
CREATE TABLE Pr_LargessMx (
    MEntryID int NOT NULL PRIMARY KEY,
    MInterID int NOT NULL, mEntryNO int NOT NULL DEFAULT 0, MFitemID int NOT NULL, mF_Przdm int NULL, MUnit_ID int NULL,
    PLMxprsl decimal(18, 4) NOT NULL DEFAULT 0, PLMxprdj decimal(18, 4) NOT NULL DEFAULT 0, PLMxPrje decimal(18, 4) NOT NULL DEFAULT 0,
    PLMxspace nvarchar(200) NULL, mFDataType int NOT NULL DEFAULT 0, mFItemType int NOT NULL DEFAULT 0
)
GO
-- 各收银机已接收的单据及其明细行数
CREATE TABLE t_BillSwap (
    FClientPosID int NOT NULL,
    FDataType int NOT NULL,
    MInterID int NOT NULL,
    FDetailCount int NOT NULL DEFAULT 0,
    PRIMARY KEY (FClientPosID, FDataType, MInterID)
)
GO
-- 单据号：前缀 + 日期 + 四位流水，按表中已有的最大号续编
CREATE PROCEDURE pr_GetBillNumber
    @sBillName varchar(50),
    @sTableName varchar(50),
    @sFieldName varchar(50),
    @mResult varchar(30) OUTPUT
AS
BEGIN
    DECLARE @mPrefix varchar(30), @mLastID int
    SET @mPrefix = @sBillName + CONVERT(varchar(8), GETDATE(), 112)
    IF NOT EXISTS(SELECT * FROM AutoID WHERE FName = @mPrefix)
        INSERT INTO AutoID(FName, FLastID) VALUES(@mPrefix, 0)
    UPDATE AutoID SET FLastID = FLastID + 1 WHERE FName = @mPrefix
    SELECT @mLastID = FLastID FROM AutoID WHERE FName = @mPrefix
    SET @mResult = @mPrefix + RIGHT('0000' + CONVERT(varchar(10), @mLastID), 4)
    RETURN 0
END
GO
-- 充值单的结果（充值无应答时，收银程序按单号轮询）
CREATE PROCEDURE pr_POS_GetMemberDepositState
    @FBillNo varchar(50),
    @FMemberID int,
    @FUserID int,
    @FDataType int
AS
BEGIN
    SELECT a.KInterID, a.mTotalAmount AS FBeginBalance, b.mSpareJe, b.mSpareFs, b.FStockQty AS FQty, '' AS FMessage
    FROM VIP_SpareJe a INNER JOIN VIP_UserInfo b ON a.mVIPID = b.VIP_InterID
    WHERE a.FBillNo = @FBillNo AND a.mVIPID = @FMemberID AND a.mHandlersID = @FUserID AND a.mDatatype = @FDataType
END
GO
-- 门店未核销的会员消费
CREATE PROCEDURE pr_POS_GetMemberConsumeUn
    @FUserID int,
    @FStockID int,
    @FLinkType int,
    @FClientID int
AS
BEGIN
    SELECT KInterID, FBillNo AS FPay_No, FCheckFlag, FPosItemID, FStockID, mHandlersID AS FUserID
    FROM VIP_SpareJe
    WHERE FStockID = @FStockID AND mHandlersID = @FUserID AND mDatatype = 2 AND FCheckFlag = 0
END
GO
-- 商城订单生成退货单：原单作废，新单以负数量、负金额记入，待发货
CREATE PROCEDURE pr_Mall_CancelBillData
    @KInterID int,
    @FUserID int,
    @FDataType int
AS
BEGIN
    DECLARE @mNewID int
    IF NOT EXISTS(SELECT * FROM t_Mall_BillMaster WHERE KInterID = @KInterID AND FStateID <= 0 AND FCancelFlag = 0)
        SELECT 0 AS KInterID, '' AS FBillNo, '订单不存在或已退货' AS FMessage
    ELSE
    BEGIN
        SELECT @mNewID = MAX(KInterID) + 1 FROM t_Mall_BillMaster
        INSERT INTO t_Mall_BillMaster(KInterID, FBillNo, FDate, FStockID, FMemberID, FConsignee, FTelephone, FAddress,
            FMessage, FAmount, FStateID, FApproveUserID)
        SELECT @mNewID, FBillNo + '-T', GETDATE(), FStockID, FMemberID, FConsignee, FTelephone, FAddress,
            FMessage, -FAmount, 1, @FUserID FROM t_Mall_BillMaster WHERE KInterID = @KInterID
        INSERT INTO t_Mall_BillDetail(MEntryID, MInterID, mFItemID, mFQty, mFActualPrice, mFRealAmount)
        SELECT MEntryID, @mNewID, mFItemID, -mFQty, mFActualPrice, -mFRealAmount FROM t_Mall_BillDetail WHERE MInterID = @KInterID
        UPDATE t_Mall_BillMaster SET FCancelFlag = 1, FStateID = 9 WHERE KInterID = @KInterID
        SELECT KInterID, FBillNo, '' AS FMessage FROM t_Mall_BillMaster WHERE KInterID = @mNewID
    END
END
GO
-- 商品分类及其全部下级分类（门店库存查询按所选分类查）
CREATE FUNCTION f_GetGoodsClass (@FItemID int)
RETURNS @tClass TABLE (FItemID int, FLevel int)
AS
BEGIN
    DECLARE @mLevel int
    SET @mLevel = 0
    INSERT INTO @tClass(FItemID, FLevel) VALUES(@FItemID, 0)
    WHILE EXISTS(SELECT * FROM @tClass WHERE FLevel = @mLevel)
    BEGIN
        INSERT INTO @tClass(FItemID, FLevel)
        SELECT a.lb_ID, @mLevel + 1 FROM ProductLb AS a INNER JOIN @tClass AS b ON a.lb_fl = b.FItemID
        WHERE b.FLevel = @mLevel AND a.lb_ID NOT IN (SELECT FItemID FROM @tClass)
        SET @mLevel = @mLevel + 1
    END
    RETURN
END
GO
-- 会员寄存的商品：每次寄存一行（寄存流水号 FBillNo），按卡号、电话、姓名或流水号查
CREATE PROCEDURE pr_Pos_GetSundriesStore
    @FStockID int,
    @FKey nvarchar(50)
AS
BEGIN
    SELECT s.FItemID, s.FBillNo, s.FGoodsID, p.FNumber, p.prmc AS FName, u.UnitName AS FUnitName, s.FOwnerID, v.CardNo,
        v.UserName AS FOwner, v.Telephone AS FTelephone, s.FQty, s.FAmount, s.FDate
    FROM t_Stock s INNER JOIN ProductK p ON s.FGoodsID = p.FItemID LEFT JOIN ProductUnit u ON p.UnitID = u.FUnitID
        INNER JOIN VIP_UserInfo v ON s.FOwnerID = v.VIP_InterID
    WHERE s.FStockID = @FStockID AND s.FOwnerID > 0 AND s.FQty > 0
        AND (@FKey = '' OR v.CardNo = @FKey OR v.Telephone = @FKey OR v.UserName LIKE '%' + @FKey + '%' OR s.FBillNo = @FKey)
END
GO
-- 取出寄存的商品：返回该寄存行与本次领取数量 FSendQty；数量不足时无行
CREATE PROCEDURE pr_Pos_SendSundriesStore
    @FStockID int,
    @FItemID int,
    @FQty decimal(18, 4),
    @FUserID int
AS
BEGIN
    IF @FQty > 0 AND EXISTS(SELECT * FROM t_Stock WHERE FItemID = @FItemID AND FStockID = @FStockID AND FOwnerID > 0 AND FQty >= @FQty)
        UPDATE t_Stock SET FQty = FQty - @FQty, FUserID = @FUserID, FModifyDate = GETDATE() WHERE FItemID = @FItemID
    ELSE
        SET @FQty = NULL
    SELECT s.FItemID, s.FBillNo, s.FGoodsID, p.FNumber, p.prmc AS FName, u.UnitName AS FUnitName, s.FOwnerID, v.CardNo,
        v.UserName AS FOwner, v.Telephone AS FTelephone, s.FQty, s.FAmount, s.FDate, @FQty AS FSendQty
    FROM t_Stock s INNER JOIN ProductK p ON s.FGoodsID = p.FItemID LEFT JOIN ProductUnit u ON p.UnitID = u.FUnitID
        INNER JOIN VIP_UserInfo v ON s.FOwnerID = v.VIP_InterID
    WHERE s.FItemID = @FItemID AND @FQty IS NOT NULL
END
GO
-- 寄存商品：新记一行寄存并编流水号，返回该行；商品或会员不存在时无行
CREATE PROCEDURE pr_Pos_SetSundriesStore
    @FGoodsID int,
    @FStockID int,
    @FUserID int,
    @FOwnerID int,
    @FQty decimal(18, 4),
    @FAmount decimal(18, 2)
AS
BEGIN
    DECLARE @mBillNo varchar(30), @mID int
    SET @mID = 0
    IF @FQty > 0 AND EXISTS(SELECT * FROM ProductK WHERE FItemID = @FGoodsID) AND EXISTS(SELECT * FROM VIP_UserInfo WHERE VIP_InterID = @FOwnerID)
    BEGIN
        EXEC pr_GetBillNumber 'JC', 't_Stock', 'FBillNo', @mBillNo OUTPUT
        INSERT INTO t_Stock(FStockID, FGoodsID, FOwnerID, FQty, FAmount, FUserID, FModifyDate, FBillNo, FDate)
        VALUES(@FStockID, @FGoodsID, @FOwnerID, @FQty, @FAmount, @FUserID, GETDATE(), @mBillNo, GETDATE())
        SET @mID = SCOPE_IDENTITY()
    END
    SELECT s.FItemID, s.FBillNo, s.FGoodsID, p.FNumber, p.prmc AS FName, u.UnitName AS FUnitName, s.FOwnerID, v.CardNo,
        v.UserName AS FOwner, v.Telephone AS FTelephone, s.FQty, s.FAmount, s.FDate
    FROM t_Stock s INNER JOIN ProductK p ON s.FGoodsID = p.FItemID LEFT JOIN ProductUnit u ON p.UnitID = u.FUnitID
        INNER JOIN VIP_UserInfo v ON s.FOwnerID = v.VIP_InterID
    WHERE s.FItemID = @mID
END
GO
-- 班次结算提交到财务接口：核对班次单数
CREATE PROCEDURE sp_API_Ncc_SetPosClassAccount
    @KInterID int
AS
BEGIN
    IF NOT EXISTS(SELECT * FROM Pr_PosClass WHERE KInterID = @KInterID)
        SELECT 0 AS FResulID, '班次单据未上传' AS FMassge, 0 AS FBillCount
    ELSE
        SELECT KInterID AS FResulID, '' AS FMassge, FBillCount FROM Pr_PosClass WHERE KInterID = @KInterID
END
GO
-- 班次的会员充值提交到财务接口
CREATE PROCEDURE sp_API_Ncc_SetPosDeposit_VIP
    @KInterID int,
    @FRemark nvarchar(200)
AS
BEGIN
    IF NOT EXISTS(SELECT * FROM Pr_PosClass WHERE KInterID = @KInterID)
        SELECT 0 AS FResulID, '班次单据未上传' AS FMassge
    ELSE
        SELECT @KInterID AS FResulID, '' AS FMassge
END
GO
INSERT INTO Storage(stid, stmc, FCompID, FSrvVersion) VALUES(1, '总店', 1, 0)
INSERT INTO B_POSInfo(FItemID, FPosNumber, FPCName, FPC_IP, FStockID) VALUES(1, '01', 'POS01', '', 1)
INSERT INTO B_POSTerminal(FItemID, FClientID, FStockID, FEndTime, FUserPW) VALUES(1, 1, 1, NULL, NULL)
INSERT INTO handlers(haID, hazdm, hamc, password, ha_grID, sysmode, usesystem, uses_name, FModifyTime)
    VALUES(1, '001', '管理员', 'vLtKN00ttasOCsnAPx71tA==', 1, 0, 1, '前台收银', 1)
INSERT INTO ha_RestrictPos(MPos_haID, FItemID, ModuleName, mChanegelsj, mClearMoney, mReturnPrs, mOpenMoneyBox, mOnePr_Agio,
    mCancelOrder, mPrinBjMore, mSystemSetup, mDeleteARow, mHanguppOrder, mPreferential, mOrderAgio, mPr_Largess, mChangeDjBz,
    mPrinDataBz, mUserKey_Bz, mPosOrderBz, mField_01, mField_02, mField_03, mField_04, mField_05, mField_06, mField_07, mField_08,
    mMaxPr_Agio, mMaxOrderJe, FModifyTime)
    VALUES(1, 1, '前台收银', 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 1)
INSERT INTO VIP_SourceInfo(FItemID, FName) VALUES(1, '门店')
INSERT INTO ProductUnit(FUnitID, UnitName) VALUES(1, '个')
INSERT INTO ProductLb(lb_ID, lb_zdm, lb_mc) VALUES(1, '01', '食品')
GO
-- 会员级别：新登记的会员属编号最小的级别
CREATE TABLE VIP_Group (
    VGItemID int NOT NULL PRIMARY KEY,
    VG_mc nvarchar(50) NULL,
    VIPCardLx int NOT NULL DEFAULT 0
)
GO
INSERT INTO VIP_Group(VGItemID, VG_mc, VIPCardLx) VALUES(1, '普通会员', 1)
GO
