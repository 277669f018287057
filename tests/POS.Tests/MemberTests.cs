/*
 * Exercises the member service layer behind the member window against a head office fixture and
 * the local database. It covers lookups that copy head office members into the local table,
 * registration, stored-value, points and times top-ups, checkout consumption and its refund,
 * reporting which consumptions a sale paid, password checks, and recovering a top-up whose answer
 * was lost. Each request is a one-row DataSet made by running a formatted SELECT of literal
 * columns locally. Results are checked at the head office through RmoWebService queries and in the
 * local tables, including that the mSpareJe balance and its FAmountStr ciphertext agree.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using POS;
using Xunit;

namespace POS.Tests
{
    // 会员窗口（frmSelVipUser，收银界面 F7）的各项工作：经会员服务层（SysMemberService、RmoWebService）到总部与本机库。
    // 窗口的按钮先经收银界面的权限检查（A_GetRsPos）和确认框，测试从其后的会员部分开始，请求数据集与窗口所发相同。
    [Collection("HeadOffice")]
    public class MemberTests
    {
        /// <summary>
        /// xUnit supplies the shared head office fixture and the upgraded database; the SysVar
        /// values are reset before every test, so link type 3, local lookups and the zeroed options
        /// are each test's starting point unless it sets its own.
        /// </summary>
        public MemberTests(HeadOfficeFixture office, UpgradedDb upgraded)
        {
            office.Use(upgraded);
            SysVar.iUserID = 1;
            SysVar.iStockID = 1;
            SysVar.iClassID = 1;
            SysVar.iCompID = 1;
            SysVar.sFIdentify = "";
            SysVar.mVIP_LinkType = 3;
            SysVar.mVIP_LocaType = 0;
            SysVar.iGetVipPhone = 0;
            SysVar.iCardReaderID = 0;
        }

        /// <summary>
        /// Any non-empty string returned by the head office fails the test.
        /// </summary>
        static void Office(string sql) { Assert.Equal("", RmoWebService.SetPosExecuteSQL(sql)); }
        static object OfficeValue(string sql) { return RmoWebService.GetPosDataTableBySql(sql).Rows[0][0]; }
        static object LocalValue(string sql) { return DataHelperLocal.GetValue(sql); }

        // 总部的一位已发卡的储值会员
        static void OfficeMember(int id, decimal balance)
        {
            // Recreates member id at the head office as issued (PutOutBz 1), normal (CardState 0)
            // and stored-value (CardType 1), with the plain balance in mSpareJe and its ciphertext
            // in FAmountStr. Card number and phone are built from the id: 7001 gives card M7001
            // and phone 13900007001, which the lookup tests search for.
            Office(string.Format(@"delete from VIP_UserInfo where VIP_InterID = {0}
                insert into VIP_UserInfo(VIP_InterID, VIP_VGID, CardNo, UserName, Telephone, BeginDate, EndDate, Birthday, CardType, PutOutBz,
                    CardState, mSpareJe, FAmountStr, FStockID)
                values({0}, 1, 'M{0}', '会员{0}', '1390000{0}', '2020-01-01', '2099-09-09', '1990-05-01', 1, 1, 0, {1}, '{2}', 1)",
                id, balance, KSSecurity.Security.Encrypt(balance.ToString())));
        }

        // 窗口 A_GetVipInfo 的查找：本机没有时从总部取来
        static DataRow Find(string sNumber)
        {
            // Passes the current mVIP_LocaType, so a test that changes it changes where the
            // balance is read; any result other than exactly one row fails.
            DataTable dt = new SysMemberService().GetMemberInfo(sNumber, 0, SysVar.mVIP_LocaType, true);
            Assert.Equal(1, dt.Rows.Count);
            return dt.Rows[0];
        }

        // 窗口 btnSpareJe_Click（金额充值）与 btnSpareFs_Click（积分，FDataType 0）所发的请求
        static DataSet DepositRequest(int iVipID, decimal sMoney, decimal dReal, decimal dNewBalance, int iDataType, decimal dIntegral)
        {
            // The placeholders fill the columns in order: FAmountStr gets the encrypted new
            // balance only for FDataType 1, quantities and bill amount are 0, payment is 1 and
            // goods 0. The bill number is generated once per request, so reusing the same DataSet
            // resends the same number.
            string sSql = @"Select {0} as FUserID,{1} as FClassID,{2} as FStockID,{3} as FMemberID,{4} as FAmount,{5} as FRealAmount,'{6}' as FAmountStr,{7} as FQty,{8} as FRealQty,{9} as FBillAmount,{10} as FPaymentID,{11} as FGoodsID,{12} as FDataType,'{13}' as FBillNo,{14} as FLinkType,'{15}' as FIdentify,{16} as FPosClassID,{17} as FIntegral";
            sSql = string.Format(sSql, SysVar.iUserID, SysVar.iClassID, SysVar.iStockID, iVipID, sMoney, dReal,
                iDataType == 1 ? KSSecurity.Security.Encrypt(dNewBalance.ToString()) : "", 0, 0, 0, 1, 0, iDataType,
                SysFunction.GetBillNo_Rmo("VIPDepositDH", "VIP_SpareJe", "FBillNo"), SysVar.mVIP_LinkType, SysVar.sFIdentify,
                SysFunction.GetHeaQClassID(SysVar.iClassID), dIntegral);
            // Running the SELECT locally turns the literals into a one-row table that the service
            // can send.
            return DataHelperLocal.GetDataSet(sSql);
        }

        [Fact]
        public void FindsAMemberByPhoneAtTheHeadOfficeAndKeepsItHere()
        {
            OfficeMember(7001, 20m);

            // The phone number exists only at the head office, so the lookup has to fetch the
            // member from there.
            DataRow row = Find("13900007001");
            Assert.Equal(7001, CommFunc.ConvertDBNullToInt32(row["VIP_InterID"]));
            // 窗口读的列都在
            foreach (string c in new[] { "FAmountStr", "mSpareJe", "CardType", "CardNo", "UserName", "VG_mc", "emmc", "FEmpID", "VIPagio",
                "Telephone", "BeginDate", "EndDate", "FRemark", "FStockQty", "FVIP_Type", "FSourceName", "mSpareFsFlag", "CardState",
                "PutOutBz", "Birthday", "mSpareFs", "FCheckFlag", "FBe_Integral", "FLowIntegral", "FIntegral", "FAmount", "Email",
                "Address", "FTimeID", "FMallMemberID" })
                Assert.True(row.Table.Columns.Contains(c), c);
            // The balance is read after DecryptRow over FAmountStr and mSpareJe and must come out
            // as the 20 stored.
            KSSecurity.Security.DecryptRow(row, "FAmountStr", "mSpareJe");
            Assert.Equal(20m, CommFunc.ConvertDBNullToDecimal(row["mSpareJe"]));
            // The member is now stored locally, so the lookup by card number below finds it.
            Assert.Equal("M7001", LocalValue("select CardNo from VIP_UserInfo where VIP_InterID = 7001"));
            // 之后按卡号在本机即可找到
            Assert.Equal(7001, CommFunc.ConvertDBNullToInt32(Find("M7001")["VIP_InterID"]));
        }

        // 窗口 A_SaveMemberInfo 所发的申请（iMemberID 0 为新会员）
        static DataSet RegisterRequest(string sCardNo, string sName, string sTelephone, int iMemberID)
        {
            // iMemberID 0 asks for a new member, and a member ID edits that member; the begin date
            // is today.
            string strSql = "Select {0} as FUserID,{1} as FStockID,'{2}' as FCardNumber,'{3}' as FUserName,'{4}' as FTelphone,'' as FPassword,'{5}' as FBeginDate,'{6}' as FEndDate,'{7}' as FBirthday,'{8}' as FEmail,'{9}' as FAddress,'{10}' as FRemark,{11} as FEmpID,'{12}' as FIdentify,'{13}' as FSourceName,{14} as FMemberID,{15} as FLinkType";
            strSql = string.Format(strSql, SysVar.iUserID, 0, sCardNo, sName, sTelephone, DateTime.Now.ToString("yyyy-MM-dd"), "2099-09-09", "1990-05-01",
                "", "", "", 0, SysVar.sFIdentify, "门店", iMemberID, SysVar.mVIP_LinkType);
            return DataHelperLocal.GetDataSet(strSql);
        }

        [Fact]
        public void RegistersANewMemberThatCanBeUsedAtOnce()
        {
            // Clearing both the card and the phone first keeps a rerun from hitting the duplicate
            // rule checked below.
            Office("delete from VIP_UserInfo where CardNo = 'R7101' or Telephone = '13900007101'");
            DataRow ret = RmoWebService.SetMemberRegiste(RegisterRequest("R7101", "新会员", "13900007101", 0)).Tables[0].Rows[0];
            int iVipID = CommFunc.ConvertDBNullToInt32(ret["VIP_InterID"]);
            Assert.True(iVipID > 0);
            Assert.Equal("R7101", ret["CardNo"]);
            // A_DownVipInfo copies the new member into the local database and returns its ID.
            Assert.Equal(iVipID, new SysMemberService().A_DownVipInfo("R7101", 0, true));

            // 窗口随即按卡号取出会员；发卡、正常、已启用、储值卡，才能使用和充值
            DataRow row = Find("R7101");
            Assert.Equal("新会员", row["UserName"]);
            Assert.Equal("13900007101", row["Telephone"]);
            Assert.Equal(1, CommFunc.ConvertDBNullToInt32(row["PutOutBz"]));
            Assert.Equal(0, CommFunc.ConvertDBNullToInt32(row["CardState"]));
            Assert.Equal(1, CommFunc.ConvertDBNullToInt32(row["CardType"]));
            Assert.True(Convert.ToDateTime(row["BeginDate"]) <= DateTime.Now);
            Assert.Equal(new DateTime(2099, 9, 9), Convert.ToDateTime(row["EndDate"]));
            Assert.Equal("门店", row["FSourceName"]);

            // 同一电话不能再登记；修改资料（FMemberID 为会员号）可以
            ret = RmoWebService.SetMemberRegiste(RegisterRequest("R7102", "另一位", "13900007101", 0)).Tables[0].Rows[0];
            // Reusing the phone with a new card is refused: the answer has ID 0 and the reason in
            // FRemark.
            Assert.Equal(0, CommFunc.ConvertDBNullToInt32(ret["VIP_InterID"]));
            Assert.Equal("会员卡号或电话已存在", ret["FRemark"]);
            ret = RmoWebService.SetMemberRegiste(RegisterRequest("R7101", "改名", "13900007101", iVipID)).Tables[0].Rows[0];
            Assert.Equal(iVipID, CommFunc.ConvertDBNullToInt32(ret["VIP_InterID"]));
            // The rename exists only at the head office until the member is downloaded again.
            new SysMemberService().A_DownVipInfo("R7101", 0, true);
            Assert.Equal("改名", LocalValue("select UserName from VIP_UserInfo where VIP_InterID = " + iVipID));
        }

        static decimal Dec(object o) { return CommFunc.ConvertDBNullToDecimal(o); }

        [Fact]
        public void TopsUpStoredValueWithTheGiftAndKeepsTheReceiptsRecord()
        {
            SysVar.mVIP_LinkType = 0;       // 连锁会员（3、4）窗口只许次数充值
            OfficeMember(7201, 20m);
            int iVipID = CommFunc.ConvertDBNullToInt32(Find("M7201")["VIP_InterID"]);
            // The shift's stored-value total is read first, so the assert below can check that it
            // rose by the amount paid.
            decimal dClassAmount = Dec(LocalValue("select FVIPSpareAmount from Pr_PosClass where KInterID = 1"));

            // 窗口先核对总部的余额与其密文
            DataRow row = RmoWebService.GetPosDataTableBySql("select FAmountStr,mSpareJe from VIP_UserInfo where VIP_InterID=" + iVipID).Rows[0];
            decimal serSpareJe = KSSecurity.Security.DecryptToDecimal(CommFunc.ConvertDBNullToString(row["FAmountStr"]));
            Assert.Equal(Dec(row["mSpareJe"]), serSpareJe);

            // 实收 100，赠送 10
            int iID = new SysMemberService().SetMemberDeposit(DepositRequest(iVipID, 110m, 100m, serSpareJe + 110m, 1, 0m));
            Assert.True(iID > 0);
            Assert.Equal(iID, SysVar.iMemberAddAmountID);

            // 充值小票（SysPrint.SetPrinMemberDeposit）所印的本机记录
            DataRow rec = DataHelperLocal.GetDataTable("select * from VIP_SpareJe where KInterID = " + iID).Rows[0];
            Assert.Equal(110m, Dec(rec["mVIPSpareJe"]));
            Assert.Equal(100m, Dec(rec["mActualAmount"]));
            // mTotalAmount equals 20, the balance before the top-up.
            Assert.Equal(20m, Dec(rec["mTotalAmount"]));
            Assert.Equal(1, CommFunc.ConvertDBNullToInt32(rec["mDatatype"]));
            Assert.Equal(1, CommFunc.ConvertDBNullToInt32(rec["FPayTypeID"]));
            Assert.Equal(130m, Dec(LocalValue("select mSpareJe from VIP_UserInfo where VIP_InterID = " + iVipID)));
            // Only the 100 actually paid is added to the shift total, not the 10 given.
            Assert.Equal(dClassAmount + 100m, Dec(LocalValue("select FVIPSpareAmount from Pr_PosClass where KInterID = 1")));

            // 总部的余额与密文一致，下次充值的核对通过
            row = RmoWebService.GetPosDataTableBySql("select FAmountStr,mSpareJe from VIP_UserInfo where VIP_InterID=" + iVipID).Rows[0];
            Assert.Equal(130m, Dec(row["mSpareJe"]));
            Assert.Equal(130m, KSSecurity.Security.DecryptToDecimal(CommFunc.ConvertDBNullToString(row["FAmountStr"])));

            // 次卡充值（FDataType 3）：买 10 次送 2 次，余额不变
            DataSet ds = DataHelperLocal.GetDataSet(string.Format("Select 1 as FUserID,1 as FClassID,1 as FStockID,{0} as FMemberID,50 as FAmount,50 as FRealAmount," +
                "'' as FAmountStr,12 as FQty,10 as FRealQty,0 as FBillAmount,1 as FPaymentID,7201 as FGoodsID,3 as FDataType,'{1}' as FBillNo,0 as FLinkType," +
                "'' as FIdentify,{2} as FPosClassID,0 as FIntegral", iVipID, SysFunction.GetBillNo_Rmo("VIPDepositDH", "VIP_SpareJe", "FBillNo"), SysFunction.GetHeaQClassID(1)));
            // Times top-up: 50 paid, FRealQty 10 bought, FQty 12 in total, goods 7201 and
            // FDataType 3.
            iID = new SysMemberService().SetMemberDeposit(ds);
            // The record and the member both hold 12 times, while the balance and its ciphertext
            // stay 130.
            Assert.Equal(12m, Dec(LocalValue("select FStockQty from VIP_SpareJe where KInterID = " + iID)));
            Assert.Equal(12m, Dec(LocalValue("select FStockQty from VIP_UserInfo where VIP_InterID = " + iVipID)));
            Assert.Equal(130m, Dec(LocalValue("select mSpareJe from VIP_UserInfo where VIP_InterID = " + iVipID)));
            Assert.Equal(130m, KSSecurity.Security.DecryptToDecimal((string)OfficeValue("select FAmountStr from VIP_UserInfo where VIP_InterID = " + iVipID)));
        }

        [Fact]
        public void ALookupTakesTheHeadOfficesBalanceWhenSetToReadItEachTime()
        {
            OfficeMember(7701, 40m);
            Find("M7701");
            // The head office is changed to 90 behind the local copy, which the first lookup
            // stored as 40.
            Office("update VIP_UserInfo set mSpareJe = 90, FAmountStr = '" + KSSecurity.Security.Encrypt("90") + "' where VIP_InterID = 7701");

            Assert.Equal(40m, Dec(Find("M7701")["mSpareJe"]));      // 按本机
            SysVar.mVIP_LocaType = 1;                                 // 每次向总部取
            // With the read-each-time setting the lookup returns 90 and also refreshes the local
            // row.
            Assert.Equal(90m, Dec(Find("M7701")["mSpareJe"]));
            Assert.Equal(90m, Dec(LocalValue("select mSpareJe from VIP_UserInfo where VIP_InterID = 7701")));
        }

        [Fact]
        public void AddsAndClearsPoints()
        {
            SysVar.mVIP_LinkType = 0;       // 连锁会员（3）窗口不许改积分
            OfficeMember(7401, 0m);
            int iVipID = CommFunc.ConvertDBNullToInt32(Find("M7401")["VIP_InterID"]);

            // 窗口 btnSpareFs_Click：增加 50 积分，再以 -50 清零
            Assert.True(new SysMemberService().SetMemberDeposit(DepositRequest(iVipID, 50m, 50m, 0m, 0, 50m)) > 0);
            Assert.Equal(50m, Dec(OfficeValue("select mSpareFs from VIP_UserInfo where VIP_InterID = " + iVipID)));
            Assert.Equal(50m, Dec(LocalValue("select mSpareFs from VIP_UserInfo where VIP_InterID = " + iVipID)));
            Assert.True(new SysMemberService().SetMemberDeposit(DepositRequest(iVipID, -50m, -50m, 0m, 0, -50m)) > 0);
            Assert.Equal(0m, Dec(OfficeValue("select mSpareFs from VIP_UserInfo where VIP_InterID = " + iVipID)));
            Assert.Equal(0m, Dec(LocalValue("select mSpareFs from VIP_UserInfo where VIP_InterID = " + iVipID)));
            Assert.Equal(0m, Dec(OfficeValue("select mSpareJe from VIP_UserInfo where VIP_InterID = " + iVipID)));

            // 消费积分（SysFunction.SetMemberInt_Amt）
            Assert.Equal(1, new SysFunction().SetMemberInt_Amt(iVipID, "M7401", 15m, 150m, 500m, ""));
            Assert.Equal(150m, Dec(LocalValue("select mSpareFs from VIP_UserInfo where VIP_InterID = " + iVipID)));
        }

        // 结算窗口会员卡付款（frmSetBalance.A_SetMemberPay）所发的扣款
        static DataSet ConsumeRequest(int iVipID, decimal dPay, string sBillNo)
        {
            // Placeholder 4 fills both FAmount and FRealAmount, and FBillAmount gets the same
            // amount; the payment ID is 2 and FDataType is 2.
            string strSql = @"Select {0} as FUserID,{1} as FClassID,{2} as FStockID,{3} as FMemberID,{4} as FAmount,{4} as FRealAmount,'' as FAmountStr,0 as FQty,0 as FRealQty,{5} as FBillAmount,{6} as FPaymentID,0 as FGoodsID,2 as FDataType,'{7}' as FBillNo,{8} as FLinkType,'{9}' as FIdentify,{10} as FPosClassID,0 as FIntegral";
            strSql = string.Format(strSql, SysVar.iUserID, SysVar.iClassID, SysVar.iStockID, iVipID, dPay, dPay, 2, sBillNo,
                SysVar.mVIP_LinkType, SysVar.sFIdentify, SysFunction.GetHeaQClassID(SysVar.iClassID));
            return DataHelperLocal.GetDataSet(strSql);
        }

        [Fact]
        public void ConsumesStoredValueAtCheckoutAndGivesItBackOnRefund()
        {
            OfficeMember(7301, 100m);
            int iVipID = CommFunc.ConvertDBNullToInt32(Find("M7301")["VIP_InterID"]);
            SysMemberService memSrv = new SysMemberService();

            // 30 from 100 leaves 70 locally, at the head office and in the ciphertext; the service
            // also puts the head office consumption ID and the bill number into SysVar.
            Assert.True(memSrv.SetMemberConsume(ConsumeRequest(iVipID, 30m, "POS7301")) > 0);
            Assert.True(SysVar.mVIP_SpareJeID > 0);     // 总部的消费记录，记入付款明细 FVIP_SpareJeID
            Assert.Equal("POS7301", SysVar.mPOS_Refno);
            Assert.Equal(70m, Dec(LocalValue("select mSpareJe from VIP_UserInfo where VIP_InterID = " + iVipID)));
            Assert.Equal(70m, Dec(OfficeValue("select mSpareJe from VIP_UserInfo where VIP_InterID = " + iVipID)));
            Assert.Equal(70m, KSSecurity.Security.DecryptToDecimal((string)OfficeValue("select FAmountStr from VIP_UserInfo where VIP_InterID = " + iVipID)));

            // 余额不够：总部拒绝，余额不变
            DataRow ret = RmoWebService.SetMemberConsume(ConsumeRequest(iVipID, 80m, "POS7302")).Tables[0].Rows[0];
            // The direct call returns the refusal row: 80 exceeds the 70 left, so KInterID is −1.
            Assert.Equal(-1, CommFunc.ConvertDBNullToInt32(ret["KInterID"]));
            Assert.Equal("会员余额不足", ret["FMessage"]);
            Assert.Equal(70m, Dec(OfficeValue("select mSpareJe from VIP_UserInfo where VIP_InterID = " + iVipID)));

            // 退货（frmMobilePay_Return.A_SetMemberRefund）按原单号退回，只退一次
            DataSet ds = ConsumeRequest(iVipID, 30m, "POS7301");
            // The refund reuses bill POS7301 and the amount 30; the answer carries the balance
            // before (70) and after (100), which SaveVIP_SpareJe then writes locally.
            ret = RmoWebService.SetMemberRefund(ds).Rows[0];
            Assert.True(CommFunc.ConvertDBNullToInt32(ret["KInterID"]) > 0);
            Assert.Equal(70m, Dec(ret["FBeginBalance"]));
            Assert.Equal(100m, Dec(ret["mSpareJe"]));
            Assert.True(memSrv.SaveVIP_SpareJe(ds.Tables[0], Dec(ret["FBeginBalance"]), Dec(ret["mSpareJe"]), Dec(ret["mSpareFs"]), Dec(ret["FQty"])) > 0);
            Assert.Equal(100m, Dec(LocalValue("select mSpareJe from VIP_UserInfo where VIP_InterID = " + iVipID)));
            Assert.Equal(100m, KSSecurity.Security.DecryptToDecimal((string)OfficeValue("select FAmountStr from VIP_UserInfo where VIP_InterID = " + iVipID)));
            // Sending the same refund again is refused, so a bill can be returned only once.
            ret = RmoWebService.SetMemberRefund(ds).Rows[0];
            Assert.Equal(-1, CommFunc.ConvertDBNullToInt32(ret["KInterID"]));
            Assert.Equal("该单已退回", ret["FMessage"]);
        }

        [Fact]
        public void ReportsToTheHeadOfficeWhichConsumptionsASalePaid()
        {
            OfficeMember(7501, 100m);
            int iVipID = CommFunc.ConvertDBNullToInt32(Find("M7501")["VIP_InterID"]);
            SysMemberService memSrv = new SysMemberService();
            // Each consumption's head office ID is read from SysVar right after its call, before
            // the next call overwrites it.
            Assert.True(memSrv.SetMemberConsume(ConsumeRequest(iVipID, 10m, "POS7501")) > 0);
            int iPaid = SysVar.mVIP_SpareJeID;
            Assert.True(memSrv.SetMemberConsume(ConsumeRequest(iVipID, 10m, "POS7502")) > 0);
            int iUnpaid = SysVar.mVIP_SpareJeID;

            // 第一笔记入了本机的零售付款，第二笔没有（销售未完成）
            Assert.Equal("", DataHelperLocal.ExecuteSQL("delete from Pr_PosK where KInterID = 7501 delete from Pr_PosPay where MInterID = 7501 " +
                "insert into Pr_PosK(KInterID, PBillNo) values(7501, 'POS7501') " +
                "insert into Pr_PosPay(MInterID, POS_PayID, FPayIndex, POS_PayJe, FVIP_SpareJeID) values(7501, 2, 1, 10, " + iPaid + ")"));
            // Only the first ID is linked from a local payment of bill POS7501 through
            // FVIP_SpareJeID; after A_SetMemberConsumeUn, FCheckFlag is true for that consumption
            // and false for the other.
            memSrv.A_SetMemberConsumeUn();

            Assert.Equal(true, OfficeValue("select FCheckFlag from VIP_SpareJe where KInterID = " + iPaid));
            Assert.Equal(false, OfficeValue("select FCheckFlag from VIP_SpareJe where KInterID = " + iUnpaid));
        }

        // 在弹出的密码框中输入 sPassword；其它弹出的窗口（出错提示）记下并关掉
        static bool CheckPassword(int iVipID, string sPassword, out string sOther)
        {
            // sShown collects the caption and message text of any other form, so a failing assert
            // can print them; msgbox_text is read through reflection, and ?. skips forms that have
            // no such field.
            string sShown = "";
            Timer t = new Timer { Interval = 300 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    frmInputKey k = f as frmInputKey;
                    if (k != null) { k.txtSendKey.Text = sPassword; k.DoOK(); }
                    else { sShown += f.Text + f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f); f.Close(); }
                }
            };
            // The timer starts before CheckMemberPassword because that call blocks in the modal
            // prompt until the tick confirms it.
            t.Start();
            bool bOK = new SysMemberService().CheckMemberPassword(iVipID);
            // Disposing the timer stops it, so no later form is answered.
            t.Dispose();
            sOther = sShown;
            return bOK;
        }

        [Fact]
        public void ChecksTheMembersPasswordBeforeStoredValuePays()
        {
            OfficeMember(7601, 50m);
            // The password is set only at the head office; Find then copies the member locally.
            Office("update VIP_UserInfo set Password = '" + KSSecurity.Security.Encrypt("123") + "' where VIP_InterID = 7601");
            Find("M7601");
            string sShown;

            // 联网会员：按总部的密码核对
            Assert.True(CheckPassword(7601, "123", out sShown), sShown);
            Assert.Equal("", sShown);

            // 储值卡（FLinkType 5）：由总部核对所输的密码，本机存的密码不一定是最新的
            SysVar.mVIP_LinkType = 5;
            // With the local password cleared, a pass shows that the check under link type 5 does
            // not rely on the local copy.
            Assert.Equal("", DataHelperLocal.ExecuteSQL("update VIP_UserInfo set Password = '' where VIP_InterID = 7601"));
            Assert.True(CheckPassword(7601, "123", out sShown), sShown);
            Assert.Equal("", sShown);
        }

        [Fact]
        public void ATopUpWhoseAnswerIsLostIsFoundByItsBillNumber()
        {
            OfficeMember(7801, 10m);
            int iVipID = CommFunc.ConvertDBNullToInt32(Find("M7801")["VIP_InterID"]);
            // The request holds the encrypted new balance 10 + 40 = 50, and the same DataSet, with
            // its single bill number, goes to both calls.
            DataSet ds = DepositRequest(iVipID, 40m, 40m, 50m, 1, 0m);
            RmoWebService.SetMemberDeposit(ds);     // 总部已记下，应答没有回到门店

            // SysMemberService.SetMemberDeposit 得不到应答时按单号向总部查
            Member memberBll = new Member();
            // CheckRechargeStatus finds the top-up by its bill number and puts the head office
            // answer in ResultDs: balance 10 before and 50 after.
            memberBll.CheckRechargeStatus(ds);
            DataRow row = memberBll.ResultDs.Tables[0].Rows[0];
            Assert.True(CommFunc.ConvertDBNullToInt32(row["KInterID"]) > 0);
            Assert.Equal(10m, Dec(row["FBeginBalance"]));
            Assert.Equal(50m, Dec(row["mSpareJe"]));
        }

        [Fact]
        public void AMemberWithNoBirthdayIsShown()
        {
            OfficeMember(7901, 20m);
            // Find copies the member with a null birthday into the local database.
            Office("update VIP_UserInfo set Birthday = null where VIP_InterID = 7901");
            Find("M7901");      // 从总部取来存在本机，窗口按内码在本机找
            frmSelVipUser frm = new frmSelVipUser(7901);
            // Show loads the member by ID; the private txtSpareJe, read through reflection, must
            // show 20.00 despite the null birthday.
            frm.Show();
            Assert.Equal("20.00", ((TextBox)typeof(frmSelVipUser).GetField("txtSpareJe", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm)).Text);
            frm.Dispose();
        }

        [Fact]
        public void F6GivesBackNoMemberSoTheSaleDropsIt()
        {
            // 收银界面 btnVIP_Click 带着当前会员打开窗口；F6 返回并取消：DialogResult OK、iVipID 0，收银界面据此去掉会员
            frmSelVipUser frm = new frmSelVipUser(7001);
            // iVipID is set to the current member, as the caller passes it.
            frm.iVipID = 7001;
            // The private key handler is called through reflection, so the form is never shown.
            typeof(frmSelVipUser).GetMethod("frmSelVipUser_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(frm, new object[] { frm, new KeyEventArgs(Keys.F6) });
            Assert.Equal(DialogResult.OK, frm.DialogResult);
            Assert.Equal(0, frm.iVipID);
            frm.Dispose();
        }
    }
}
