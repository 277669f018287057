-- POS 本地数据库（SQL Server）：表、主键、存储过程、函数和新装所需的数据。
-- 在新建的空库 POS 上按批执行（批之间以单独一行 GO 分隔）。
-- 升级脚本（SysAutoUpdate.cs）在第一次登录时执行：凡升级脚本判断后才添加的列和表，大都留给升级脚本添加；
-- 这里只建新装就要用到其值的（Parameter_Pos.FWebServiceUrl、B_POSInfo.FPosNumber）和本脚本的存储过程用到的。

-- ========== 系统 ==========
CREATE TABLE [dbo].[AutoID] (
    [FItemID] [int] IDENTITY (1, 1) NOT NULL,
    [FName] [varchar] (50) NULL,
    [FLastID] [int] NULL,
    CONSTRAINT [PK_AutoID] PRIMARY KEY ([FItemID])
)
GO
CREATE TABLE [dbo].[Parameter_Pos] (
    [FItemID] [int] NOT NULL,
    [DefaultStBm] [int] NULL,
    [mFPosNumber] [varchar] (10) NULL,
    [ClassUser] [varchar] (20) NULL,
    [PosClassInterID] [int] NULL,
    [FfinanceID] [int] NULL,
    [mFPrDecimal] [int] NULL,
    [MoneyBoxOut] [int] NULL,
    [PrinterSpec] [int] NULL,
    [PrinterMode] [int] NULL,
    [FPrinterPortID] [int] NULL,
    [Printer_COM] [varchar] (300) NULL,
    [PrinPaperSpec] [int] NULL,
    [PrinMode] [int] NULL,
    [PrinCodeMode] [int] NULL,
    [PrinVIPInfo] [int] NULL,
    [PrinYwyInfo] [int] NULL,
    [PrinUserInfo] [int] NULL,
    [PrinNullRows] [int] NULL,
    [PrinTitle1] [varchar] (100) NULL,
    [PrinTitle2] [varchar] (100) NULL,
    [PrinFooter1] [varchar] (100) NULL,
    [PrinFooter2] [varchar] (100) NULL,
    [PayType] [int] NULL,
    [CustShowSpec] [int] NULL,
    [LED_Type] [int] NULL,
    [LED_ComNeber] [int] NULL,
    [LED_ComMode] [int] NULL,
    [mFScaleType] [int] NULL,
    [mFScalePort] [varchar] (50) NULL,
    [mFBaudRate] [int] NULL,
    [mFSysStyle] [int] NULL,
    [mFullScreeFlag] [bit] NOT NULL DEFAULT (0),
    [mFMergedRowFlag] [bit] NOT NULL DEFAULT (0),
    [mFCstShow_Flag] [bit] NOT NULL DEFAULT (0),
    [mFCstShow_Left] [int] NULL,
    [mFCstShow_Top] [int] NULL,
    [mFCstShow_Height] [int] NULL,
    [mFiled_03] [bit] NOT NULL DEFAULT (0),
    [mFiled_04] [bit] NOT NULL DEFAULT (0),
    [mFiled_05] [int] NULL,
    [Promo_AgioBZ] [bit] NOT NULL DEFAULT (0),
    [PAgio_AgioBZ] [bit] NOT NULL DEFAULT (0),
    [mVIP_Link] [int] NULL,
    [mVIP_LocaType] [int] NULL,
    [mVIP_minJe] [decimal](18, 4) NULL,
    [PosTemp_Max] [int] NULL,
    [FWebServiceUrl] [varchar] (200) NULL,
    CONSTRAINT [PK_Parameter_Pos] PRIMARY KEY ([FItemID])
)
GO
CREATE TABLE [dbo].[Parameter] (
    [FItemID] [int] NOT NULL,
    [BalanceInfo] [varchar] (200) NULL,
    [BalanceMode] [int] NULL,
    CONSTRAINT [PK_Parameter] PRIMARY KEY ([FItemID])
)
GO
CREATE TABLE [dbo].[B_UpdateTime] (
    [FIdentify] [varchar] (50) NULL,
    [FProductLb] [datetime] NULL, [FProductLb_I] [int] NULL, [FProductLb_C] [int] NULL,
    [FProductUnit] [datetime] NULL, [FProductUnit_I] [int] NULL, [FProductUnit_C] [int] NULL,
    [FProductK] [datetime] NULL, [FProductK_I] [int] NULL, [FProductK_C] [int] NULL,
    [FVIP_Group] [datetime] NULL, [FVIP_Group_I] [int] NULL, [FVIP_Group_C] [int] NULL,
    [FVIP_UserInfo] [datetime] NULL, [FVIP_UserInfo_I] [int] NULL, [FVIP_UserInfo_C] [int] NULL,
    [Fhandlers] [datetime] NULL, [Fhandlers_I] [int] NULL, [Fhandlers_C] [int] NULL,
    [FEmployee] [datetime] NULL, [FEmployee_I] [int] NULL, [FEmployee_C] [int] NULL,
    [Fha_Restrict] [datetime] NULL, [Fha_Restrict_I] [int] NULL, [Fha_Restrict_C] [int] NULL,
    [Fha_RestrictPos] [datetime] NULL, [Fha_RestrictPos_I] [int] NULL, [Fha_RestrictPos_C] [int] NULL,
    [FStorage] [datetime] NULL, [FStorage_I] [int] NULL, [FStorage_C] [int] NULL,
    [FPayTypeInfo] [datetime] NULL, [FPayTypeInfo_I] [int] NULL, [FPayTypeInfo_C] [int] NULL,
    [FB_ClassInfo] [datetime] NULL, [FB_ClassInfo_I] [int] NULL, [FB_ClassInfo_C] [int] NULL
)
GO
CREATE TABLE [dbo].[B_POSInfo] (
    [FItemID] [int] NOT NULL,
    [FPosNo] [varchar] (20) NULL,
    [FPosName] [varchar] (50) NULL,
    [FPCName] [varchar] (50) NULL,
    [FPC_IP] [varchar] (100) NULL,
    [FPosNumber] [varchar] (10) NULL,
    CONSTRAINT [PK_B_POSInfo] PRIMARY KEY ([FItemID])
)
GO
CREATE TABLE [dbo].[Storage] (
    [stid] [int] NOT NULL,
    [stzdm] [varchar] (20) NULL,
    [stmc] [varchar] (50) NULL,
    [Update_time] [datetime] NULL,
    CONSTRAINT [PK_Storage] PRIMARY KEY ([stid])
)
GO
CREATE TABLE [dbo].[B_ClassInfo] (
    [FItemID] [int] NOT NULL,
    [FClassName] [varchar] (50) NULL,
    [Update_time] [datetime] NULL,
    CONSTRAINT [PK_B_ClassInfo] PRIMARY KEY ([FItemID])
)
GO
CREATE TABLE [dbo].[PayTypeInfo] (
    [mpayid] [int] NOT NULL,
    [mpayzdm] [varchar] (20) NULL,
    [mpayname] [varchar] (50) NULL,
    [mpayindex] [int] NULL,
    [mpaylbmc] [varchar] (50) NULL,
    [mpay_Je] [decimal](18, 4) NOT NULL DEFAULT (0),
    [Update_time] [datetime] NULL,
    CONSTRAINT [PK_PayTypeInfo] PRIMARY KEY ([mpayid])
)
GO
CREATE TABLE [dbo].[TRService] (
    [FItemID] [int] NOT NULL,
    [FInterfaceNo] [varchar] (20) NULL,
    [FItemName] [varchar] (50) NULL,
    [FServiceName] [varchar] (50) NULL,
    CONSTRAINT [PK_TRService] PRIMARY KEY ([FItemID])
)
GO
CREATE TABLE [dbo].[t_WebServiceLog] (
    [MInterID] [int] NOT NULL,
    [FUserID] [int] NULL,
    [FDateTime] [datetime] NULL,
    [FDataType] [int] NULL,
    [FItemType] [int] NULL,
    [FSendStr] [text] NULL,
    [FResultStr] [text] NULL,
    [FResultFlag] [bit] NULL,
    CONSTRAINT [PK_t_WebServiceLog] PRIMARY KEY ([MInterID])
)
GO
CREATE TABLE [dbo].[t_UserLog] (
    [FItemID] [int] IDENTITY (1, 1) NOT NULL,
    [FUserID] [int] NULL,
    [FDate] [datetime] NULL,
    [FKey] [varchar] (50) NULL,
    CONSTRAINT [PK_t_UserLog] PRIMARY KEY ([FItemID])
)
GO
CREATE TABLE [dbo].[t_UserRights] (
    [FItemID] [int] IDENTITY (1, 1) NOT NULL,
    CONSTRAINT [PK_t_UserRights] PRIMARY KEY ([FItemID])
)
GO
CREATE TABLE [dbo].[t_RemoteDispose] (
    [FItemID] [int] NOT NULL,
    [FStockID] [int] NULL,
    [FDate] [datetime] NULL,
    [FSqlStr1] [varchar] (4000) NULL,
    [FSqlStr2] [varchar] (4000) NULL,
    [FSqlStr3] [varchar] (4000) NULL,
    [FSqlStr4] [varchar] (4000) NULL,
    [FResultStr] [varchar] (500) NULL,
    CONSTRAINT [PK_t_RemoteDispose] PRIMARY KEY ([FItemID])
)
GO
CREATE TABLE [dbo].[DBGridEh_Seek] (
    [FItemID] [int] NOT NULL,
    [KFont_Size] [int] NULL,
    [MFont_Size] [int] NULL,
    CONSTRAINT [PK_DBGridEh_Seek] PRIMARY KEY ([FItemID])
)
GO

-- ========== 操作员、营业员 ==========
CREATE TABLE [dbo].[handlers] (
    [haID] [int] NOT NULL,
    [hazdm] [varchar] (20) NULL,
    [hamc] [varchar] (50) NULL,
    [password] [varchar] (500) NULL,
    [ha_grID] [int] NULL,
    [sysmode] [int] NULL,
    [usesystem] [varchar] (50) NULL,
    [uses_name] [varchar] (50) NULL,
    [Update_time] [datetime] NULL,
    CONSTRAINT [PK_handlers] PRIMARY KEY ([haID])
)
GO
CREATE TABLE [dbo].[ha_RestrictPos] (
    [MPos_haID] [int] NOT NULL,
    [FItemID] [int] NULL,
    [ModuleName] [varchar] (50) NULL,
    [mChanegelsj] [bit] NULL, [mClearMoney] [bit] NULL, [mReturnPrs] [bit] NULL, [mOpenMoneyBox] [bit] NULL,
    [mOnePr_Agio] [bit] NULL, [mCancelOrder] [bit] NULL, [mPrinBjMore] [bit] NULL, [mSystemSetup] [bit] NULL,
    [mDeleteARow] [bit] NULL, [mHanguppOrder] [bit] NULL, [mPreferential] [bit] NULL, [mOrderAgio] [bit] NULL,
    [mPr_Largess] [bit] NULL, [mChangeDjBz] [bit] NULL, [mPrinDataBz] [bit] NULL, [mUserKey_Bz] [bit] NULL,
    [mPosOrderBz] [bit] NULL,
    [mField_01] [bit] NULL, [mField_02] [bit] NULL, [mField_03] [bit] NULL, [mField_04] [bit] NULL,
    [mField_05] [bit] NULL, [mField_06] [bit] NULL, [mField_07] [bit] NULL, [mField_08] [bit] NULL,
    [mMaxPr_Agio] [decimal](18, 4) NULL,
    [mMaxOrderJe] [decimal](18, 4) NULL,
    [Update_time] [datetime] NULL,
    CONSTRAINT [PK_ha_RestrictPos] PRIMARY KEY ([MPos_haID])
)
GO
CREATE TABLE [dbo].[Employee] (
    [EmID] [int] NOT NULL,
    [emzdm] [varchar] (20) NULL,
    [emmc] [varchar] (50) NULL,
    [Update_time] [datetime] NULL,
    CONSTRAINT [PK_Employee] PRIMARY KEY ([EmID])
)
GO

-- ========== 商品 ==========
CREATE TABLE [dbo].[ProductK] (
    [FItemID] [int] NOT NULL,
    [FNumber] [varchar] (50) NULL,
    [Przdm] [int] NULL,
    [prtm] [varchar] (50) NULL,
    [prmc] [varchar] (100) NULL,
    [prpym] [varchar] (50) NULL,
    [ggxh] [varchar] (50) NULL,
    [prcd] [varchar] (50) NULL,
    [grading] [varchar] (50) NULL,
    [UnitID] [int] NULL,
    [UnitXS] [decimal](18, 4) NULL,
    [prlbID] [int] NULL,
    [mPrB_ID] [int] NULL,
    [mPrA_ID] [int] NULL,
    [lsj] [decimal](18, 4) NULL,
    [vipdj] [decimal](18, 4) NULL,
    [pfj] [decimal](18, 4) NULL,
    [Fcompagesflag] [int] NULL,
    [FPriceMode] [int] NULL,
    [isuse] [int] NULL,
    [Update_time] [datetime] NULL,
    CONSTRAINT [PK_ProductK] PRIMARY KEY ([FItemID])
)
GO
-- 商品分类：lb_fl 为上级分类的 LB_ID（顶级为 0），lb_jb 为级次
CREATE TABLE [dbo].[ProductLb] (
    [LB_ID] [int] NOT NULL,
    [lb_zdm] [varchar] (50) NULL,
    [lb_mc] [varchar] (50) NULL,
    [lb_fl] [int] NULL,
    [lb_jb] [int] NULL,
    [Update_time] [datetime] NULL,
    CONSTRAINT [PK_ProductLb] PRIMARY KEY ([LB_ID])
)
GO
CREATE TABLE [dbo].[ProductUnit] (
    [FUnitID] [int] NOT NULL,
    [UnitName] [varchar] (20) NULL,
    [Update_time] [datetime] NULL,
    CONSTRAINT [PK_ProductUnit] PRIMARY KEY ([FUnitID])
)
GO
CREATE TABLE [dbo].[ProductBrand] (
    [PrB_ID] [int] NOT NULL,
    [PrBZDM] [varchar] (20) NULL,
    [PrBName] [varchar] (50) NULL,
    CONSTRAINT [PK_ProductBrand] PRIMARY KEY ([PrB_ID])
)
GO

-- ========== 促销、调价、买赠 ==========
CREATE TABLE [dbo].[SalesPromotion] (
    [MEntryID] [int] NOT NULL,
    [MInterID] [int] NULL,
    [mStID] [int] NULL,
    [mTime_Begin] [datetime] NULL,
    [mTime_End] [datetime] NULL,
    [mFitemID] [int] NULL,
    [mUnitID] [int] NULL,
    [mState] [bit] NULL,
    [mSp_Price] [decimal](18, 4) NULL,
    [mSp_Qty] [decimal](18, 4) NULL,
    [mSPtype] [int] NULL,
    [SPshsj] [datetime] NULL,
    CONSTRAINT [PK_SalesPromotion] PRIMARY KEY ([MEntryID])
)
GO
CREATE TABLE [dbo].[SalesPriceAdjust] (
    [MEntryID] [int] NOT NULL,
    [MInterID] [int] NULL,
    [MFitemID] [int] NULL,
    [VSPMx_ndj] [decimal](18, 4) NULL,
    [VSP_StarDt] [datetime] NULL,
    [VSP_EndDt] [datetime] NULL,
    [VSPstate] [bit] NULL,
    [VSPshsj] [datetime] NULL,
    [VSP_stid] [int] NULL,
    CONSTRAINT [PK_SalesPriceAdjust] PRIMARY KEY ([MEntryID])
)
GO
-- 会员固定日期促销：FDay01..FDay31 为每月几号，FSunday..FSaturday 为星期几，FBirthday 为生日
CREATE TABLE [dbo].[SalesProDateList] (
    [FItemID] [int] NOT NULL,
    [FDay01] [bit] NULL, [FDay02] [bit] NULL, [FDay03] [bit] NULL, [FDay04] [bit] NULL, [FDay05] [bit] NULL,
    [FDay06] [bit] NULL, [FDay07] [bit] NULL, [FDay08] [bit] NULL, [FDay09] [bit] NULL, [FDay10] [bit] NULL,
    [FDay11] [bit] NULL, [FDay12] [bit] NULL, [FDay13] [bit] NULL, [FDay14] [bit] NULL, [FDay15] [bit] NULL,
    [FDay16] [bit] NULL, [FDay17] [bit] NULL, [FDay18] [bit] NULL, [FDay19] [bit] NULL, [FDay20] [bit] NULL,
    [FDay21] [bit] NULL, [FDay22] [bit] NULL, [FDay23] [bit] NULL, [FDay24] [bit] NULL, [FDay25] [bit] NULL,
    [FDay26] [bit] NULL, [FDay27] [bit] NULL, [FDay28] [bit] NULL, [FDay29] [bit] NULL, [FDay30] [bit] NULL,
    [FDay31] [bit] NULL,
    [FSunday] [bit] NULL, [FMonday] [bit] NULL, [FTuesday] [bit] NULL, [FWednesday] [bit] NULL,
    [FThursday] [bit] NULL, [FFriday] [bit] NULL, [FSaturday] [bit] NULL,
    [FBirthday] [datetime] NULL,
    [FModifyDate] [datetime] NULL,
    CONSTRAINT [PK_SalesProDateList] PRIMARY KEY ([FItemID])
)
GO
-- 买赠单：PLtype 0 买一送一，1 定额赠送/换购，2 买100加1，4 联票优惠，91 组合价，92 会员折扣，93 分类打包
CREATE TABLE [dbo].[Pr_LargessK] (
    [KInterID] [int] NOT NULL,
    [PLKdh] [varchar] (50) NULL,
    [PLKsj] [datetime] NULL,
    [PLstID] [int] NULL,
    [PLbrID] [int] NULL,
    [BeginDate] [datetime] NULL,
    [EndDate] [datetime] NULL,
    [BeginJe] [decimal](18, 4) NULL,
    [EndJe] [decimal](18, 4) NULL,
    [KFitemID] [int] NULL,
    [PLKprsl] [decimal](18, 4) NULL,
    [PLKprdj] [decimal](18, 4) NULL,
    [PLKprje] [decimal](18, 4) NULL,
    [PLKshbz] [bit] NULL,
    [PLKshsj] [datetime] NULL,
    [PLKczyID] [int] NULL,
    [PLKshyID] [int] NULL,
    [PLKcgyID] [int] NULL,
    [Selectbz] [int] NULL,
    [PLtype] [int] NULL,
    [PLKspace] [varchar] (200) NULL,
    [PLstate] [bit] NULL,
    [FSProDateID] [int] NULL,
    [FSaleType] [int] NULL,
    CONSTRAINT [PK_Pr_LargessK] PRIMARY KEY ([KInterID])
)
GO
CREATE TABLE [dbo].[Pr_LargessMx] (
    [MEntryID] [int] NOT NULL,
    [MInterID] [int] NULL,
    [mEntryNO] [int] NULL,
    [MFitemID] [int] NULL,
    [mF_Przdm] [int] NULL,
    [MUnit_ID] [int] NULL,
    [PLMxprsl] [decimal](18, 4) NULL,
    [PLMxprdj] [decimal](18, 4) NULL,
    [PLMxPrje] [decimal](18, 4) NULL,
    [PLMxspace] [varchar] (200) NULL,
    [mFDataType] [int] NULL,
    CONSTRAINT [PK_Pr_LargessMx] PRIMARY KEY ([MEntryID])
)
GO
-- 促销计算的工作表
CREATE TABLE [dbo].[t_FL_LargessMade] (
    [FEntryID] [int] IDENTITY (1, 1) NOT NULL,
    [mFItemID] [int] NULL,
    [mFQty] [decimal](18, 4) NULL,
    [mFPrice] [decimal](18, 4) NULL,
    [mFActualPrice] [decimal](18, 4) NULL,
    [mFAmount] [decimal](18, 4) NULL,
    [mFActualAmount] [decimal](18, 4) NULL,
    [mFDataType] [int] NULL,
    [mFClassID] [int] NULL,
    [mPrB_ID] [int] NULL,
    CONSTRAINT [PK_t_FL_LargessMade] PRIMARY KEY ([FEntryID])
)
GO
CREATE TABLE [dbo].[t_FL_LargessSome] (
    [mEntryNO] [int] NOT NULL,
    [mFItemID] [int] NULL,
    [mFQty] [decimal](18, 4) NULL,
    [mFPrice] [decimal](18, 4) NULL,
    [mFActualPrice] [decimal](18, 4) NULL,
    [mFAmount] [decimal](18, 4) NULL,
    [mFActualAmount] [decimal](18, 4) NULL,
    [mFRealAmt] [decimal](18, 4) NULL,
    [mFLgFlag] [int] NULL,
    [mFDataType] [int] NULL,
    [mFClassID] [int] NULL,
    [mFGroupID] [int] NULL,
    [mFLgQty] [decimal](18, 4) NULL DEFAULT (0),
    [mFLgPrice] [decimal](18, 4) NULL DEFAULT (0),
    CONSTRAINT [PK_t_FL_LargessSome] PRIMARY KEY ([mEntryNO])
)
GO
CREATE TABLE [dbo].[t_FL_LargessSets] (
    [mFEntryID] [int] NULL,
    [mFDataType] [int] NULL,
    [mFSetName] [varchar] (50) NULL,
    [mFItemID] [int] NULL,
    [mFParentID] [int] NULL,
    [mFQty] [decimal](18, 4) NULL,
    [mFPrice] [decimal](18, 4) NULL,
    [mFSelectType] [int] NULL,
    [mFGroupID] [int] NULL
)
GO

-- ========== 会员 ==========
CREATE TABLE [dbo].[VIP_Group] (
    [VGItemID] [int] NOT NULL,
    [VG_mc] [varchar] (50) NULL,
    [VG_salesmc] [varchar] (50) NULL,
    [VIPCardLx] [int] NULL,
    [VG_salesdj] [varchar] (50) NULL,
    [Update_time] [datetime] NULL,
    CONSTRAINT [PK_VIP_Group] PRIMARY KEY ([VGItemID])
)
GO
CREATE TABLE [dbo].[VIP_UserInfo] (
    [VIP_InterID] [int] NOT NULL,
    [VIP_VGID] [int] NULL,
    [CardNo] [varchar] (50) NULL,
    [VIPagio] [decimal](18, 4) NULL,
    [BeginDate] [datetime] NULL,
    [EndDate] [datetime] NULL,
    [CardType] [int] NULL,
    [CardMadeBz] [int] NULL,
    [PutOutBz] [int] NULL,
    [CardState] [int] NULL,
    [UserName] [varchar] (50) NULL,
    [Birthday] [datetime] NULL,
    [Telephone] [varchar] (50) NULL,
    [Email] [varchar] (100) NULL,
    [Address] [varchar] (200) NULL,
    [Password] [varchar] (100) NULL,
    [mSpareFs] [decimal](18, 4) NULL,
    [mSpareJe] [decimal](18, 4) NULL,
    [BeginMoney] [decimal](18, 4) NULL,
    [VIPspace] [varchar] (200) NULL,
    [Updata_Fs] [decimal](18, 4) NULL,
    [Updata_Je] [decimal](18, 4) NULL,
    [mSpareFsFlag] [int] NULL,
    [FPapers] [varchar] (50) NULL,
    [FOhterStr] [varchar] (100) NULL,
    [FJob] [varchar] (50) NULL,
    [FRemark] [varchar] (200) NULL,
    [FIntroduce] [varchar] (50) NULL,
    [FUser] [varchar] (50) NULL,
    [FVIP_Type] [int] NULL,
    [FAmountStr] [varchar] (200) NULL,
    [FSourceID] [int] NULL,
    [Update_time] [datetime] NULL,
    CONSTRAINT [PK_VIP_UserInfo] PRIMARY KEY ([VIP_InterID])
)
GO
CREATE TABLE [dbo].[VIP_SourceInfo] (
    [FItemID] [int] NOT NULL,
    [FName] [varchar] (100) NULL,
    CONSTRAINT [PK_VIP_SourceInfo] PRIMARY KEY ([FItemID])
)
GO
-- 会员储值/消费记录：mDatatype 1 充值，2 消费，3 其它充值
CREATE TABLE [dbo].[VIP_SpareJe] (
    [KInterID] [int] NOT NULL,
    [mVIPID] [int] NULL,
    [mClassID] [int] NULL,
    [mHandlersID] [int] NULL,
    [mVIPSpareJe] [decimal](18, 4) NULL,
    [mActualAmount] [decimal](18, 4) NULL,
    [mTotalAmount] [decimal](18, 4) NULL,
    [mDate] [datetime] NULL,
    [mDatatype] [int] NULL,
    [mspace] [varchar] (200) NULL,
    [FBillNo] [varchar] (50) NULL,
    [FBillAmount] [decimal](18, 4) NULL,
    [FPayTypeID] [int] NULL,
    [FStockID] [int] NULL,
    CONSTRAINT [PK_VIP_SpareJe] PRIMARY KEY ([KInterID])
)
GO
CREATE TABLE [dbo].[VIP_PileRule] (
    [FItemID] [int] NOT NULL,
    [P_FitemID] [int] NULL,
    [SalesJe] [decimal](18, 4) NULL,
    [Update_time] [datetime] NULL,
    CONSTRAINT [PK_VIP_PileRule] PRIMARY KEY ([FItemID])
)
GO
CREATE TABLE [dbo].[t_FL_RebateConvert] (
    [FInterID] [int] NOT NULL,
    [FVGItemID] [int] NULL,
    [FLowIntegral] [decimal](18, 4) NULL,
    [FBe_Integral] [decimal](18, 4) NULL,
    [FIntegral] [decimal](18, 4) NULL,
    [FAmount] [decimal](18, 4) NULL,
    [FCheckFlag] [int] NULL,
    [Update_time] [datetime] NULL,
    CONSTRAINT [PK_t_FL_RebateConvert] PRIMARY KEY ([FInterID])
)
GO

-- ========== 零售单、挂单、班次 ==========
CREATE TABLE [dbo].[Pr_PosClass] (
    [KInterID] [int] NOT NULL,
    [ClassBillNo] [varchar] (50) NULL,
    [mClassName] [varchar] (50) NULL,
    [mClassItemID] [int] NULL,
    [BeginTime] [datetime] NULL,
    [EndTime] [datetime] NULL,
    [CLczyID] [int] NULL,
    [FStockID] [int] NULL,
    [FBoxBeginAmount] [decimal](18, 4) NULL,
    [FVIPSpareAmount] [decimal](18, 4) NOT NULL DEFAULT (0),
    [K_UpBz] [int] NULL,
    [FOffWorkFlag] [int] NULL,
    [FHeaQ_InterID] [int] NULL,
    [FInterfaceNo] [varchar] (50) NULL,
    [FBillcode] [varchar] (50) NULL,
    [FCheckAmount] [decimal](18, 4) NULL,
    [FCheckNumber] [varchar] (50) NULL,
    [FStepsFlag01] [int] NULL,
    [FStepsFlag08] [int] NULL,
    CONSTRAINT [PK_Pr_PosClass] PRIMARY KEY ([KInterID])
)
GO
CREATE TABLE [dbo].[Pr_PosK] (
    [KInterID] [int] NOT NULL,
    [PBillNo] [varchar] (50) NULL,
    [PPOSDate] [datetime] NULL,
    [PPOSTime] [datetime] NULL,
    [PAmount] [decimal](18, 4) NULL,
    [PRealAmount] [decimal](18, 4) NULL,
    [PDisAmount] [decimal](18, 4) NULL,
    [PReduceAmount] [decimal](18, 4) NULL,
    [PPayAmount] [decimal](18, 4) NULL,
    [PChangeAmount] [decimal](18, 4) NULL,
    [VIP_Integral] [decimal](18, 4) NULL,
    [mVIP_ID] [int] NULL,
    [mczyID] [int] NULL,
    [mywyID] [int] NULL,
    [mposID] [int] NULL,
    [mClassID] [int] NULL,
    [FSourceInterID] [int] NULL,
    [DayReckon_bz] [int] NOT NULL DEFAULT (0),
    [K_UpBz] [int] NOT NULL DEFAULT (0),
    CONSTRAINT [PK_Pr_PosK] PRIMARY KEY ([KInterID])
)
GO
CREATE TABLE [dbo].[Pr_PosMx] (
    [MEntryID] [int] IDENTITY (1, 1) NOT NULL,
    [MInterID] [int] NULL,
    [mEntryNO] [int] NULL,
    [mFItemID] [int] NULL,
    [mF_Przdm] [int] NULL,
    [mFUnitID] [int] NULL,
    [mFUnitXS] [decimal](18, 4) NULL,
    [mFQty] [decimal](18, 4) NULL,
    [mFPrice] [decimal](18, 4) NULL,
    [mFDiscount] [decimal](18, 4) NULL,
    [mFDiscount2] [decimal](18, 4) NULL,
    [mFActualPrice] [decimal](18, 4) NULL,
    [mFAmount] [decimal](18, 4) NULL,
    [mFActualAmount] [decimal](18, 4) NULL,
    [mFDisAmount] [decimal](18, 4) NULL,
    [mFReduceAmount] [decimal](18, 4) NULL,
    [mFCostPrice] [decimal](18, 4) NULL,
    [minpfj] [decimal](18, 4) NULL,
    [mFDis_Count] [int] NULL,
    [mFPOSType] [int] NULL,
    [mFDataType] [int] NULL,
    [mlb_ID] [int] NULL,
    [mFEmItemID] [int] NULL,
    [mFUpload] [int] NULL,
    [Mx_UpBz] [int] NULL,
    CONSTRAINT [PK_Pr_PosMx] PRIMARY KEY ([MEntryID])
)
GO
CREATE TABLE [dbo].[Pr_PosPay] (
    [MEntryID] [int] IDENTITY (1, 1) NOT NULL,
    [MInterID] [int] NULL,
    [POS_PayID] [int] NULL,
    [FPayIndex] [int] NULL,
    [POS_PayJe] [decimal](18, 4) NULL,
    [POS_CardNo] [varchar] (50) NULL,
    [FGiveBackAMT] [decimal](18, 4) NULL DEFAULT (0),
    [FGiveBackFlag] [bit] NULL,
    [FVIP_SpareJeID] [int] NULL,
    CONSTRAINT [PK_Pr_PosPay] PRIMARY KEY ([MEntryID])
)
GO
CREATE TABLE [dbo].[Pr_PosTakeOut] (
    [MInterID] [int] NOT NULL,
    [FBillNo] [varchar] (50) NULL,
    [FDate] [datetime] NULL,
    [FName] [varchar] (50) NULL,
    [FTelepho] [varchar] (50) NULL,
    [FAddress] [varchar] (200) NULL,
    [FRemark] [varchar] (200) NULL,
    CONSTRAINT [PK_Pr_PosTakeOut] PRIMARY KEY ([MInterID])
)
GO
-- 挂单：与收银界面的单头、明细同列
CREATE TABLE [dbo].[Temp_Pr_PosK] (
    [KInterID] [int] NOT NULL,
    [PBillNo] [varchar] (50) NULL,
    [PPOSDate] [datetime] NULL,
    [PPOSTime] [datetime] NULL,
    [PAmount] [decimal](18, 4) NULL,
    [PRealAmount] [decimal](18, 4) NULL,
    [PDisAmount] [decimal](18, 4) NULL,
    [PReduceAmount] [decimal](18, 4) NULL,
    [PPayAmount] [decimal](18, 4) NULL,
    [PChangeAmount] [decimal](18, 4) NULL,
    [VIP_Integral] [decimal](18, 4) NULL,
    [mVIP_ID] [int] NULL,
    [mczyID] [int] NULL,
    [mywyID] [int] NULL,
    [mposID] [int] NULL,
    [mClassID] [int] NULL,
    [FSourceInterID] [int] NULL,
    CONSTRAINT [PK_Temp_Pr_PosK] PRIMARY KEY ([KInterID])
)
GO
CREATE TABLE [dbo].[Temp_Pr_PosMx] (
    [MEntryID] [int] IDENTITY (1, 1) NOT NULL,
    [MInterID] [int] NULL,
    [mEntryNO] [int] NULL,
    [mFItemID] [int] NULL,
    [mFNumber] [varchar] (50) NULL,
    [mFCode] [varchar] (50) NULL,
    [mFName] [varchar] (100) NULL,
    [ggxh] [varchar] (50) NULL,
    [mUnitName] [varchar] (20) NULL,
    [mF_Przdm] [int] NULL,
    [mFUnitID] [int] NULL,
    [mFUnitXS] [decimal](18, 4) NULL,
    [mFQty] [decimal](18, 4) NULL,
    [mFPrice] [decimal](18, 4) NULL,
    [mFDiscount] [decimal](18, 4) NULL,
    [mFDiscount2] [decimal](18, 4) NULL,
    [mFActualPrice] [decimal](18, 4) NULL,
    [mFAmount] [decimal](18, 4) NULL,
    [mFActualAmount] [decimal](18, 4) NULL,
    [mFDisAmount] [decimal](18, 4) NULL,
    [mFReduceAmount] [decimal](18, 4) NULL,
    [mFCostPrice] [decimal](18, 4) NULL,
    [minpfj] [decimal](18, 4) NULL,
    [mFDis_Count] [int] NULL,
    [mFPOSType] [int] NULL,
    [mFDataType] [int] NULL,
    [mFPromType] [int] NULL,
    [mlb_ID] [int] NULL,
    [mPrB_ID] [int] NULL,
    [mFEmItemID] [int] NULL,
    [mFScEntryID] [int] NULL,
    [mFUpload] [int] NULL,
    [Mx_UpBz] [int] NULL,
    [mFSendForFlag] [int] NULL,
    [mFPriceFor] [decimal](18, 4) NULL,
    [mFAmountFor] [decimal](18, 4) NULL,
    [mFDiscountFor] [decimal](18, 4) NULL,
    CONSTRAINT [PK_Temp_Pr_PosMx] PRIMARY KEY ([MEntryID])
)
GO

-- ========== 财务接口、交款 ==========
CREATE TABLE [dbo].[t_Fc_Interface] (
    [FItemID] [int] NOT NULL,
    [FPayID] [int] NULL,
    [FDataType] [int] NULL,
    [FCode] [varchar] (50) NULL,
    [FName] [varchar] (50) NULL,
    [FVales] [varchar] (100) NULL,
    [FExplanation] [varchar] (100) NULL,
    [FRemark] [varchar] (200) NULL,
    [FChecked] [bit] NULL,
    CONSTRAINT [PK_t_Fc_Interface] PRIMARY KEY ([FItemID])
)
GO
CREATE TABLE [dbo].[t_PosClassAccount] (
    [KInterID] [int] NOT NULL,
    [FPayID] [int] NULL,
    [FAmount] [decimal](18, 4) NULL,
    [FCheckAmount] [decimal](18, 4) NULL,
    CONSTRAINT [PK_t_PosClassAccount] PRIMARY KEY ([KInterID])
)
GO
CREATE TABLE [dbo].[t_PosDeposit] (
    [KInterID] [int] NOT NULL,
    [FBillNo] [varchar] (50) NULL,
    [FStockID] [int] NULL,
    [FUserID] [int] NULL,
    [FDate] [datetime] NULL,
    [FAmount] [decimal](18, 4) NULL,
    [FCheckNumber] [varchar] (50) NULL,
    [K_UpBz] [int] NULL,
    CONSTRAINT [PK_t_PosDeposit] PRIMARY KEY ([KInterID])
)
GO
CREATE TABLE [dbo].[t_PosDepositMaster] (
    [MEntryID] [int] NOT NULL,
    [MInterID] [int] NULL,
    [FInterID] [int] NULL,
    [FEntryNo] [int] NULL,
    [FPayID] [int] NULL,
    [FAmount] [decimal](18, 4) NULL,
    [FRemark] [varchar] (200) NULL,
    CONSTRAINT [PK_t_PosDepositMaster] PRIMARY KEY ([MEntryID])
)
GO
CREATE TABLE [dbo].[t_SC_CheckOrder] (
    [KInterID] [int] NOT NULL,
    CONSTRAINT [PK_t_SC_CheckOrder] PRIMARY KEY ([KInterID])
)
GO

-- ========== 函数 ==========
-- 商品分类及其全部下级分类
CREATE FUNCTION [dbo].[f_GetGoodsClass] (@FItemID int)
RETURNS @tClass TABLE (FItemID int, FLevel int)
AS
BEGIN
    Declare @mLevel int
    Set @mLevel = 0
    Insert into @tClass(FItemID, FLevel) values(@FItemID, 0)
    While exists(Select * From @tClass Where FLevel = @mLevel)
    begin
        Insert into @tClass(FItemID, FLevel)
        Select a.LB_ID, @mLevel + 1 From ProductLb AS a INNER JOIN @tClass AS b ON a.lb_fl = b.FItemID
        Where b.FLevel = @mLevel and a.LB_ID not in (Select FItemID From @tClass)
        Set @mLevel = @mLevel + 1
    end
    RETURN
END
GO
-- 分类树：@FItemID 本身 ParentID 为空，其直接下级 ParentID = -1，再往下为上级的 FItemID
CREATE FUNCTION [dbo].[f_GetProductLbTree] (@FItemID int)
RETURNS @tTree TABLE (FItemID int, FNumber varchar(50), FName varchar(50), ParentID int, FLevel int)
AS
BEGIN
    Declare @mLevel int
    Insert into @tTree(FItemID, FNumber, FName, ParentID, FLevel)
    Select LB_ID, lb_zdm, lb_mc, NULL, 0 From ProductLb Where LB_ID = @FItemID
    Insert into @tTree(FItemID, FNumber, FName, ParentID, FLevel)
    Select LB_ID, lb_zdm, lb_mc, -1, 1 From ProductLb Where lb_fl = @FItemID and LB_ID <> @FItemID
    Set @mLevel = 1
    While exists(Select * From @tTree Where FLevel = @mLevel)
    begin
        Insert into @tTree(FItemID, FNumber, FName, ParentID, FLevel)
        Select a.LB_ID, a.lb_zdm, a.lb_mc, a.lb_fl, @mLevel + 1 From ProductLb AS a INNER JOIN @tTree AS b ON a.lb_fl = b.FItemID
        Where b.FLevel = @mLevel and a.LB_ID not in (Select FItemID From @tTree)
        Set @mLevel = @mLevel + 1
    end
    RETURN
END
GO

-- ========== 存储过程 ==========
-- 单据编号：当天日期 + 4 位流水（AutoID 中按单据名记流水和日期），跳过表中已用的编号
CREATE PROCEDURE [dbo].[pr_GetBillNumber]
@hBillName varchar(50),
@hTableName varchar(50),
@hFieldName varchar(50),
@hBillNo varchar(50) OUTPUT
AS
BEGIN
    Set NoCount On
    Declare @mDay int
    Declare @mLastID int
    Declare @mDayName varchar(60)
    Declare @sql varchar(1000)
    Set @mDay = CONVERT(int, CONVERT(varchar(8), GETDATE(), 112))
    Set @mDayName = @hBillName + '_Date'
    if not exists(Select * From AutoID Where FName = @hBillName)
        Insert into AutoID(FName, FLastID) values(@hBillName, 0)
    if not exists(Select * From AutoID Where FName = @mDayName)
        Insert into AutoID(FName, FLastID) values(@mDayName, @mDay)
    if exists(Select * From AutoID Where FName = @mDayName and FLastID <> @mDay)
    begin
        Update AutoID Set FLastID = 0 Where FName = @hBillName
        Update AutoID Set FLastID = @mDay Where FName = @mDayName
    end
    Create Table #BillNoUsed (FCount int)
    Set @hBillNo = ''
    While @hBillNo = ''
    begin
        Update AutoID Set FLastID = isnull(FLastID, 0) + 1 Where FName = @hBillName
        Select @mLastID = FLastID From AutoID Where FName = @hBillName
        Set @hBillNo = CONVERT(varchar(8), GETDATE(), 112) + RIGHT('0000' + CONVERT(varchar(10), @mLastID), 4)
        Delete From #BillNoUsed
        Set @sql = 'Insert into #BillNoUsed(FCount) Select COUNT(*) From ' + @hTableName
            + ' Where ' + @hFieldName + ' like ''%' + @hBillNo + ''''
        Exec(@sql)
        if exists(Select * From #BillNoUsed Where FCount > 0)
            Set @hBillNo = ''
    end
    Drop Table #BillNoUsed
END
GO
-- 组合价促销(PLtype = 91)：明细商品凑齐一套或几套时，套内数量按组合单价计，其余按原成交价；结果写 mFRealAmt
CREATE PROCEDURE [dbo].[pr_GetLargessSome]
@FStockID int,
@FMemberID int
as
begin
    Set NoCount On
    Declare @KInterID int
    Declare @mConvert int
    Update t_FL_LargessSome Set mFLgFlag = 0, mFRealAmt = mFActualAmount

    Declare Data_cursor CURSOR FOR
    SELECT KInterID FROM Pr_LargessK
    WHERE (BeginDate <= GETDATE()) AND (EndDate >= GETDATE()) AND (PLtype = 91) AND (PLKshbz = 1)
    AND (PLstate = 1) AND (PLstID = @FStockID) Order by KInterID desc
    Open Data_cursor
    Fetch From Data_cursor Into @KInterID
    WHILE @@FETCH_STATUS = 0
    begin
        --套数：每个明细商品未参与促销的数量÷组合数量，取最小；缺一个商品则为 0
        Set @mConvert = 0
        if not exists(Select * From Pr_LargessMx Where MInterID = @KInterID and PLMxprsl > 0 and MFitemID not in
            (Select mFItemID From t_FL_LargessSome Where mFLgFlag = 0))
        begin
            Select @mConvert = isnull(MIN(FLOOR(c.FQty / b.PLMxprsl)), 0) From Pr_LargessMx AS b INNER JOIN
                (Select mFItemID, SUM(mFQty) AS FQty From t_FL_LargessSome Where mFLgFlag = 0 Group by mFItemID) AS c
                ON b.MFitemID = c.mFItemID
            Where b.MInterID = @KInterID and b.PLMxprsl > 0
        end
        if (@mConvert > 0)
        begin
            --同一商品分在几行时，按行号先后分配本促销的数量：FLeft 为分到本行之前还剩的数量
            Select a.mEntryNO, b.PLMxprsl * @mConvert - isnull(SUM(p.mFQty), 0) AS FLeft INTO #SetLeft
            From t_FL_LargessSome AS a INNER JOIN Pr_LargessMx AS b ON a.mFItemID = b.MFitemID
            LEFT JOIN t_FL_LargessSome AS p ON p.mFItemID = a.mFItemID and p.mFLgFlag = 0 and p.mEntryNO < a.mEntryNO
            Where b.MInterID = @KInterID and a.mFLgFlag = 0 and b.PLMxprsl > 0
            Group by a.mEntryNO, b.PLMxprsl
            Update t_FL_LargessSome Set mFLgFlag = 1, mFGroupID = @KInterID,
                mFRealAmt = (case when t_FL_LargessSome.mFQty > c.FLeft
                    then Pr_LargessMx.PLMxprdj * c.FLeft + (t_FL_LargessSome.mFQty - c.FLeft) * t_FL_LargessSome.mFActualPrice
                    else Pr_LargessMx.PLMxprdj * t_FL_LargessSome.mFQty end)
            From t_FL_LargessSome INNER JOIN Pr_LargessMx ON t_FL_LargessSome.mFItemID = Pr_LargessMx.MFitemID
            INNER JOIN #SetLeft AS c ON t_FL_LargessSome.mEntryNO = c.mEntryNO
            Where Pr_LargessMx.MInterID = @KInterID and c.FLeft > 0
            Drop Table #SetLeft
        end
        Fetch From Data_cursor Into @KInterID
    end
    Close Data_cursor
    DEALLOCATE Data_cursor
end
GO
-- 满额换购(PLtype = 1)：其它商品的成交金额在 BeginJe～EndJe 之间时，明细商品按 PLMxprdj 换购 PLMxprsl 个
-- （PLKprdj = 1 时按 BeginJe 的倍数翻倍）；结果写 mFLgFlag、mFLgQty、mFLgPrice
CREATE PROCEDURE [dbo].[pr_GetLargessSome1]
@FStockID int,
@FMemberID int
as
begin
    Set NoCount On
    Declare @KInterID int
    Declare @BeginAmt Decimal(18,4)
    Declare @EndAmt Decimal(18,4)
    Declare @PLKprdj Decimal(18,4)
    Declare @PosAmt Decimal(18,4)
    Declare @mConvert int
    Update t_FL_LargessSome Set mFLgFlag = 0, mFLgQty = 0, mFLgPrice = 0

    Declare Data_cursor CURSOR FOR
    SELECT KInterID, BeginJe, EndJe, PLKprdj FROM Pr_LargessK
    WHERE (BeginDate <= GETDATE()) AND (EndDate >= GETDATE()) AND (PLtype = 1) AND (PLKshbz = 1)
    AND (PLstate = 1) AND (PLstID = @FStockID) Order by KInterID desc
    Open Data_cursor
    Fetch From Data_cursor Into @KInterID, @BeginAmt, @EndAmt, @PLKprdj
    WHILE @@FETCH_STATUS = 0
    begin
        Select @PosAmt = isnull(SUM(mFActualAmount), 0) From t_FL_LargessSome
        Where mFLgFlag = 0 and mFItemID not in (Select MFitemID From Pr_LargessMx Where MInterID = @KInterID)
        if (@BeginAmt > 0) and (@PosAmt >= @BeginAmt) and (@PosAmt <= @EndAmt)
        begin
            Set @mConvert = (case @PLKprdj when 0 then 1 else FLOOR(@PosAmt / @BeginAmt) end)
            --同一商品分在几行时，按行号先后分配本促销的数量：FLeft 为分到本行之前还剩的数量
            Select a.mEntryNO, b.PLMxprsl * @mConvert - isnull(SUM(p.mFQty), 0) AS FLeft INTO #SetLeft
            From t_FL_LargessSome AS a INNER JOIN Pr_LargessMx AS b ON a.mFItemID = b.MFitemID
            LEFT JOIN t_FL_LargessSome AS p ON p.mFItemID = a.mFItemID and p.mFLgFlag = 0 and p.mEntryNO < a.mEntryNO
            Where b.MInterID = @KInterID and a.mFLgFlag = 0
            Group by a.mEntryNO, b.PLMxprsl
            Update t_FL_LargessSome Set mFLgFlag = 1, mFGroupID = @KInterID, mFLgPrice = Pr_LargessMx.PLMxprdj,
                mFLgQty = (case when t_FL_LargessSome.mFQty < c.FLeft then t_FL_LargessSome.mFQty else c.FLeft end)
            From t_FL_LargessSome INNER JOIN Pr_LargessMx ON t_FL_LargessSome.mFItemID = Pr_LargessMx.MFitemID
            INNER JOIN #SetLeft AS c ON t_FL_LargessSome.mEntryNO = c.mEntryNO
            Where Pr_LargessMx.MInterID = @KInterID and c.FLeft > 0
            Drop Table #SetLeft
        end
        Fetch From Data_cursor Into @KInterID, @BeginAmt, @EndAmt, @PLKprdj
    end
    Close Data_cursor
    DEALLOCATE Data_cursor
end
GO
-- 联票优惠(PLtype = 4)：每买 PLKprsl 个 KFitemID，明细商品各送 PLMxprsl 个；返回各行赠送的数量
CREATE PROCEDURE [dbo].[pr_GetLargessSome4]
@FStockID int,
@FMemberID int
as
begin
    Set NoCount On
    Declare @KInterID int
    Declare @KFitemID int
    Declare @PLKprsl Decimal(18,4)
    Declare @PosQty Decimal(18,4)
    Declare @mConvert int
    Update t_FL_LargessSome Set mFLgFlag = 0, mFLgQty = 0

    Declare Data_cursor CURSOR FOR
    SELECT KInterID, KFitemID, PLKprsl FROM Pr_LargessK
    WHERE (BeginDate <= GETDATE()) AND (EndDate >= GETDATE()) AND (PLtype = 4) AND (PLKshbz = 1)
    AND (PLstate = 1) AND (PLstID = @FStockID) AND (PLKprsl > 0) Order by KInterID desc
    Open Data_cursor
    Fetch From Data_cursor Into @KInterID, @KFitemID, @PLKprsl
    WHILE @@FETCH_STATUS = 0
    begin
        Select @PosQty = isnull(SUM(mFQty), 0) From t_FL_LargessSome Where mFItemID = @KFitemID and mFLgFlag = 0
        Set @mConvert = FLOOR(@PosQty / @PLKprsl)
        if (@mConvert > 0)
        begin
            --同一商品分在几行时，按行号先后分配本促销的数量：FLeft 为分到本行之前还剩的数量
            Select a.mEntryNO, b.PLMxprsl * @mConvert - isnull(SUM(p.mFQty), 0) AS FLeft INTO #SetLeft
            From t_FL_LargessSome AS a INNER JOIN Pr_LargessMx AS b ON a.mFItemID = b.MFitemID
            LEFT JOIN t_FL_LargessSome AS p ON p.mFItemID = a.mFItemID and p.mFLgFlag = 0 and p.mEntryNO < a.mEntryNO
            Where b.MInterID = @KInterID and a.mFLgFlag = 0 and a.mFItemID <> @KFitemID
            Group by a.mEntryNO, b.PLMxprsl
            Update t_FL_LargessSome Set mFLgFlag = 1, mFGroupID = @KInterID,
                mFLgQty = (case when t_FL_LargessSome.mFQty < c.FLeft then t_FL_LargessSome.mFQty else c.FLeft end)
            From t_FL_LargessSome INNER JOIN Pr_LargessMx ON t_FL_LargessSome.mFItemID = Pr_LargessMx.MFitemID
            INNER JOIN #SetLeft AS c ON t_FL_LargessSome.mEntryNO = c.mEntryNO
            Where Pr_LargessMx.MInterID = @KInterID and c.FLeft > 0
            Drop Table #SetLeft
        end
        Fetch From Data_cursor Into @KInterID, @KFitemID, @PLKprsl
    end
    Close Data_cursor
    DEALLOCATE Data_cursor

    Select mEntryNO, mFItemID, mFLgQty AS mFQty, mFGroupID From t_FL_LargessSome
    Where mFLgFlag = 1 and mFLgQty > 0 Order by mEntryNO
end
GO
-- 买一送一、全场定额赠送（第一版；升级脚本 Exe20201121 起改写为完整版）
CREATE PROCEDURE [dbo].[pr_GetLargessSome2]
@FStockID int,
@FMemberID int
as
begin
    Declare @iStockID int
    Declare @PosAmt Decimal(18,4)
    Declare @PosQty Decimal(18,4)
    Select @iStockID = DefaultStBm From Parameter_Pos
    Delete From t_FL_LargessSets

    select @PosAmt = isnull(SUM(mFActualAmount),0), @PosQty = isnull(SUM(mFQty),0) FROM dbo.t_FL_LargessMade

    --定额赠送、买100加1：全场
    insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)
    SELECT b.MEntryID, a.PLtype, (CASE a.PLtype WHEN 2 THEN '买100加1赠送' ELSE '定额赠送促销' END) AS mFSetName,
    b.MFitemID, a.KFitemID AS mFParentID, b.PLMxprsl * (case a.PLKprdj when 0 then 1 else
    (case a.FSaleType when 0 then FLOOR(@PosAmt/a.BeginJe) else FLOOR(@PosQty/a.BeginJe) end) end) AS mFQty,
    b.PLMxprdj AS mFPrice, a.Selectbz, a.KInterID AS mFGroupID
    FROM dbo.Pr_LargessK AS a INNER JOIN dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID
    WHERE (a.BeginDate <= GETDATE()) AND (a.EndDate >= GETDATE()) AND (a.PLKshbz = 1)
    AND (a.PLtype = 1 OR a.PLtype = 2) and (a.PLKPrsl = 0) and (a.PLstID = @iStockID) and (a.PLstate = 1)
    and ((a.BeginJe <= @PosAmt) and (a.EndJe >= @PosAmt) and (a.FSaleType = 0)
    or (a.BeginJe <= @PosQty) and (a.EndJe >= @PosQty) and (a.FSaleType = 1))

    if exists(Select * from t_FL_LargessSets) return

    --买一送一
    insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)
    SELECT b.MEntryID, a.PLtype, '买一送一促销' AS mFSetName, b.MFitemID, c.mFItemID AS mFParentID,
    b.PLMxprsl AS mFQty, b.PLMxprdj AS mFPrice, a.Selectbz, a.KInterID AS mFGroupID
    FROM dbo.t_FL_LargessMade AS c INNER JOIN dbo.Pr_LargessK AS a ON c.mFItemID = a.KFitemID
    INNER JOIN dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID
    WHERE (a.BeginDate <= GETDATE()) AND (a.EndDate >= GETDATE()) AND (a.PLKshbz = 1) AND (a.PLtype = 0)
    and (a.PLstate = 1) and (a.PLstID = @iStockID)

    Delete From t_FL_LargessMade where mFItemID in (select mFParentID from t_FL_LargessSets)
end
GO
-- 交班数据（第一版；升级脚本 Exe20190326、Exe20211209 改写）：班次合计，每种付款方式一行
CREATE PROCEDURE [dbo].[pr_GetClassData]
@mClassID Integer
as
begin
    Set NoCount On
    SELECT a.ClassBillNo AS FClassBillNo, c.FClassName, a.BeginTime AS FDate_Begin,
    ISNULL(k.FDate_End, GETDATE()) AS FDate_End, ISNULL(k.FBillCount, 0) AS FBillCount,
    ISNULL(k.FBillCountRt, 0) AS FBillCountRt, h.hazdm AS FHanderNumber, h.hamc AS FHanderName,
    ISNULL(a.FBoxBeginAmount, 0) AS BeginBoxMoney, ISNULL(k.FAmountTotal, 0) AS FAmountTotal,
    ISNULL(k.FRealAmountTotal, 0) AS FRealAmountTotal, ISNULL(k.FDisAmountTotal, 0) AS FDisAmountTotal,
    ISNULL(k.FReduceAmount, 0) AS FReduceAmount,
    ISNULL(k.FDisAmountTotal, 0) + ISNULL(k.FReduceAmount, 0) AS FReduceAmountTotal,
    ISNULL(k.FReturnDataTotal, 0) AS FReturnDataTotal, ISNULL(a.FVIPSpareAmount, 0) AS FVIPSpareAmount,
    a.KInterID AS FClassID, p.mpayid, p.mpayname, p.mPayAmount, a.KInterID AS mClassID,
    ISNULL(a.FBoxBeginAmount, 0) + ISNULL(k.FRealAmountTotal, 0) AS FAllAmount
    FROM Pr_PosClass AS a LEFT OUTER JOIN B_ClassInfo AS c ON a.mClassItemID = c.FItemID
    LEFT OUTER JOIN handlers AS h ON a.CLczyID = h.haID
    LEFT OUTER JOIN (SELECT mClassID, MAX(PPOSTime) AS FDate_End, COUNT(KInterID) AS FBillCount,
        SUM(case when PRealAmount < 0 then 1 else 0 end) AS FBillCountRt, SUM(PAmount) AS FAmountTotal,
        SUM(PRealAmount) AS FRealAmountTotal, SUM(PDisAmount) AS FDisAmountTotal, SUM(PReduceAmount) AS FReduceAmount,
        SUM(case when PRealAmount < 0 then PRealAmount else 0 end) AS FReturnDataTotal
        FROM Pr_PosK WHERE mClassID = @mClassID GROUP BY mClassID) AS k ON a.KInterID = k.mClassID
    LEFT OUTER JOIN (SELECT e.mClassID, b.mpayid, b.mpayname, SUM(d.POS_PayJe) AS mPayAmount
        FROM Pr_PosPay AS d INNER JOIN Pr_PosK AS e ON d.MInterID = e.KInterID
        INNER JOIN PayTypeInfo AS b ON d.POS_PayID = b.mpayid
        WHERE e.mClassID = @mClassID GROUP BY e.mClassID, b.mpayid, b.mpayname) AS p ON a.KInterID = p.mClassID
    WHERE a.KInterID = @mClassID
    ORDER BY p.mpayid
end
GO
-- 小票打印数据（第一版；升级脚本 Exe20210908 改写）：单据明细，付款方式汇成一串
CREATE PROCEDURE [dbo].[pr_GetPOSPrinData]
@hBillNo Varchar(50)
AS
begin
    SET NOCOUNT ON
    Declare @mKInterID int
    Declare @mPayName varchar(500)
    Declare @RcPayName varchar(100)
    Declare @mPacks int
    Declare @mGiveAmt decimal(18,4)

    Select @mKInterID = Max(KInterID) From Pr_PosK Where PBillNo = @hBillNo

    set @mPayName = ''
    Declare Data_cursor CURSOR FOR
    SELECT ltrim(rtrim(b.mpayname)) + ':' + ltrim(rtrim(STR(a.POS_PayJe, 18, 2)))
    FROM dbo.Pr_PosPay AS a INNER JOIN dbo.PayTypeInfo AS b ON a.POS_PayID = b.mpayid
    Where a.MInterID = @mKInterID Order by a.MEntryID
    Open Data_cursor
    Fetch From Data_cursor Into @RcPayName
    WHILE @@FETCH_STATUS = 0
    BEGIN
        if (@mPayName <> '') Set @mPayName = @mPayName + ' '
        Set @mPayName = @mPayName + @RcPayName
        Fetch From Data_cursor Into @RcPayName
    end
    Close Data_cursor
    DEALLOCATE Data_cursor

    Select @mPacks = Sum(case g.FPriceMode when 1 then 1 else FLOOR(a.mFQty) end)
    From dbo.Pr_PosMx AS a INNER JOIN dbo.ProductK AS g ON a.mFItemID = g.FItemID Where a.MInterID = @mKInterID
    Select @mGiveAmt = Sum(isNull(FGiveBackAMT, 0)) From Pr_PosPay Where MInterID = @mKInterID

    SELECT dbo.Pr_PosMx.mEntryNO, dbo.ProductK.FNumber AS mFNumber, dbo.ProductK.prmc AS mFName,
    dbo.ProductK.ggxh AS mggxh, dbo.Pr_PosMx.mFQty, dbo.Pr_PosMx.mFPrice, dbo.Pr_PosMx.mFDiscount,
    dbo.Pr_PosMx.mFActualPrice, dbo.Pr_PosMx.mFActualAmount, dbo.ProductK.prtm AS mFCode,
    dbo.ProductK.prcd AS mprcd, dbo.ProductK.grading, dbo.Pr_PosK.PBillNo, dbo.Pr_PosK.PPOSDate,
    dbo.Pr_PosK.PPOSTime, dbo.Pr_PosK.PAmount, dbo.Pr_PosK.PRealAmount,
    dbo.Pr_PosK.PDisAmount + dbo.Pr_PosK.PReduceAmount AS PDisAmount, dbo.Pr_PosK.PPayAmount,
    dbo.Pr_PosK.PPayAmount - dbo.Pr_PosK.PRealAmount AS mReturnAmount, dbo.Pr_PosK.VIP_Integral,
    dbo.Employee.emzdm, dbo.Employee.emmc, dbo.handlers.hazdm, dbo.handlers.hamc, dbo.B_POSInfo.FPosNo,
    dbo.B_POSInfo.FPCName, dbo.VIP_UserInfo.*, @mPayName AS mPayList, dbo.Pr_PosTakeOut.FBillNo,
    dbo.Pr_PosTakeOut.FDate, dbo.Pr_PosTakeOut.FName, dbo.Pr_PosTakeOut.FTelepho, dbo.Pr_PosTakeOut.FAddress,
    dbo.Pr_PosTakeOut.FRemark, dbo.ProductUnit.UnitName,
    dbo.Pr_PosMx.mFDisAmount + dbo.Pr_PosMx.mFReduceAmount AS mFAllDisAmt, @mPacks AS mFPacks,
    dbo.Pr_PosK.PChangeAmount, @mGiveAmt AS FGiveAmount
    FROM dbo.Pr_PosMx INNER JOIN dbo.Pr_PosK ON dbo.Pr_PosMx.MInterID = dbo.Pr_PosK.KInterID
    LEFT OUTER JOIN dbo.Employee ON dbo.Pr_PosMx.mFEmItemID = dbo.Employee.EmID
    LEFT OUTER JOIN dbo.VIP_UserInfo ON dbo.Pr_PosK.mVIP_ID = dbo.VIP_UserInfo.VIP_InterID
    LEFT OUTER JOIN dbo.Pr_PosTakeOut ON dbo.Pr_PosK.KInterID = dbo.Pr_PosTakeOut.MInterID
    LEFT OUTER JOIN dbo.B_POSInfo ON dbo.Pr_PosK.mposID = dbo.B_POSInfo.FItemID
    LEFT OUTER JOIN dbo.ProductUnit ON dbo.Pr_PosMx.mFUnitID = dbo.ProductUnit.FUnitID
    INNER JOIN dbo.ProductK ON dbo.Pr_PosMx.mFItemID = dbo.ProductK.FItemID
    INNER JOIN dbo.handlers ON dbo.Pr_PosK.mczyID = dbo.handlers.haID
    Where dbo.Pr_PosK.KInterID = @mKInterID
    ORDER BY dbo.Pr_PosMx.mEntryNO
end
GO

-- ========== 新装数据 ==========
INSERT INTO Storage(stid, stzdm, stmc, Update_time) VALUES (1, '001', '本店', GETDATE())
INSERT INTO B_ClassInfo(FItemID, FClassName, Update_time) VALUES (1, '全天班', GETDATE())
-- 本机台：FPC_IP 为本机硬盘序列号或 CPU ID，两者都取不到时为空串
INSERT INTO B_POSInfo(FItemID, FPosNo, FPosName, FPCName, FPC_IP, FPosNumber) VALUES (1, '01', '收银机01', '', '', '01')
-- 付款方式 mpayindex：0 现金，1 会员卡储值，2 银行卡，8 支付宝，9 微信
INSERT INTO PayTypeInfo(mpayid, mpayzdm, mpayname, mpayindex, mpaylbmc, Update_time) VALUES (1, '01', '现金', 0, '现金', GETDATE())
INSERT INTO PayTypeInfo(mpayid, mpayzdm, mpayname, mpayindex, mpaylbmc, Update_time) VALUES (2, '02', '会员卡', 1, '会员卡', GETDATE())
INSERT INTO PayTypeInfo(mpayid, mpayzdm, mpayname, mpayindex, mpaylbmc, Update_time) VALUES (3, '03', '银行卡', 2, '银行卡', GETDATE())
INSERT INTO PayTypeInfo(mpayid, mpayzdm, mpayname, mpayindex, mpaylbmc, Update_time) VALUES (4, '04', '支付宝', 8, '移动支付', GETDATE())
INSERT INTO PayTypeInfo(mpayid, mpayzdm, mpayname, mpayindex, mpaylbmc, Update_time) VALUES (5, '05', '微信', 9, '移动支付', GETDATE())
-- 管理员 001，密码 123（KSSecurity.Security.Encrypt("123")）
INSERT INTO handlers(haID, hazdm, hamc, password, ha_grID, sysmode, usesystem, uses_name, Update_time)
VALUES (1, '001', '管理员', 'vLtKN00ttasOCsnAPx71tA==', 1, 0, '', '', GETDATE())
INSERT INTO ha_RestrictPos(MPos_haID, FItemID, ModuleName, mChanegelsj, mClearMoney, mReturnPrs, mOpenMoneyBox,
    mOnePr_Agio, mCancelOrder, mPrinBjMore, mSystemSetup, mDeleteARow, mHanguppOrder, mPreferential, mOrderAgio,
    mPr_Largess, mChangeDjBz, mPrinDataBz, mUserKey_Bz, mPosOrderBz, mField_01, mField_02, mField_03, mField_04,
    mField_05, mField_06, mField_07, mField_08, mMaxPr_Agio, mMaxOrderJe, Update_time)
VALUES (1, 1, '前台收银', 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, GETDATE())
-- 管理员在本机当班（全天班），登录时不用再开班
INSERT INTO Pr_PosClass(KInterID, ClassBillNo, mClassName, mClassItemID, BeginTime, CLczyID, FStockID, FBoxBeginAmount,
    FVIPSpareAmount, K_UpBz, FOffWorkFlag)
VALUES (1, '01' + CONVERT(varchar(8), GETDATE(), 112) + '0001', '全天班', 1, GETDATE(), 1, 1, 0, 0, 0, 0)
-- 参数：没有钱箱、客显、LED、电子秤、读卡器；打印机未设置；总部地址为本机的总部服务
INSERT INTO Parameter_Pos(FItemID, DefaultStBm, mFPosNumber, ClassUser, PosClassInterID, FfinanceID, mFPrDecimal,
    MoneyBoxOut, PrinterSpec, PrinterMode, FPrinterPortID, Printer_COM, PrinPaperSpec, PrinMode, PrinCodeMode,
    PrinVIPInfo, PrinYwyInfo, PrinUserInfo, PrinNullRows, PrinTitle1, PrinTitle2, PrinFooter1, PrinFooter2, PayType,
    CustShowSpec, LED_Type, LED_ComNeber, LED_ComMode, mFScaleType, mFScalePort, mFBaudRate, mFSysStyle,
    mFullScreeFlag, mFMergedRowFlag, mFCstShow_Flag, mFCstShow_Left, mFCstShow_Top, mFCstShow_Height,
    mFiled_03, mFiled_04, mFiled_05, Promo_AgioBZ, PAgio_AgioBZ, mVIP_Link, mVIP_LocaType, mVIP_minJe, PosTemp_Max,
    FWebServiceUrl)
VALUES (1, 1, '01', '001', 1, 0, 2,
    0, 0, 0, 0, '', 0, 0, 0,
    0, 0, 0, 0, '欢迎光临', '', '谢谢惠顾', '', 0,
    0, 3, 0, 0, 0, '', 9600, 0,
    0, 0, 0, 0, 0, 0,
    0, 0, 0, 0, 0, 0, 0, 0, 0,
    'http://127.0.0.1:18080')
INSERT INTO Parameter(FItemID, BalanceInfo, BalanceMode) VALUES (1, '', 0)
INSERT INTO B_UpdateTime(FIdentify, FProductLb, FProductLb_I, FProductLb_C, FProductUnit, FProductUnit_I, FProductUnit_C,
    FProductK, FProductK_I, FProductK_C, FVIP_Group, FVIP_Group_I, FVIP_Group_C, FVIP_UserInfo, FVIP_UserInfo_I,
    FVIP_UserInfo_C, Fhandlers, Fhandlers_I, Fhandlers_C, FEmployee, FEmployee_I, FEmployee_C, Fha_Restrict,
    Fha_Restrict_I, Fha_Restrict_C, Fha_RestrictPos, Fha_RestrictPos_I, Fha_RestrictPos_C, FStorage, FStorage_I,
    FStorage_C, FPayTypeInfo, FPayTypeInfo_I, FPayTypeInfo_C, FB_ClassInfo, FB_ClassInfo_I, FB_ClassInfo_C)
VALUES ('001', '1900-01-01', 0, 0, '1900-01-01', 0, 0,
    '1900-01-01', 0, 0, '1900-01-01', 0, 0, '1900-01-01', 0,
    0, '1900-01-01', 0, 0, '1900-01-01', 0, 0, '1900-01-01',
    0, 0, '1900-01-01', 0, 0, '1900-01-01', 0,
    0, '1900-01-01', 0, 0, '1900-01-01', 0, 0)
GO

-- 结算窗口
-- 退货明细记原单明细号（按单退货、整单退款时写入）
if not exists(select * from syscolumns where id = object_id('Pr_PosMx') and name = 'mFScEntryID')
    alter table Pr_PosMx add mFScEntryID int NULL
-- 参数设置窗口：A_getParaMain/A_SaveParaMain 读写系统参数表的会员连锁开关
ALTER TABLE [dbo].[Parameter] ADD [mVIP_Link] [int] NULL
GO
UPDATE [dbo].[Parameter] SET [mVIP_Link] = 0
-- 会员
-- 默认会员级别（储值卡）：总部登记的新会员属此级别
INSERT INTO VIP_Group(VGItemID, VG_mc, VG_salesmc, VIPCardLx, VG_salesdj, Update_time) VALUES (1, '普通会员', '零售价', 1, 'lsj', GETDATE())
GO
