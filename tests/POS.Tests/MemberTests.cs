using System;
using System.Data;
using POS;
using Xunit;

namespace POS.Tests
{
    // 会员窗口（frmSelVipUser，收银界面 F7）的各项工作：经会员服务层（SysMemberService、RmoWebService）到总部与本机库。
    // 窗口的按钮先经收银界面的权限检查（A_GetRsPos）和确认框，测试从其后的会员部分开始，请求数据集与窗口所发相同。
    [Collection("HeadOffice")]
    public class MemberTests
    {
        static bool upgraded;

        public MemberTests(HeadOfficeFixture office, LocalDb db)
        {
            SysVar.sLocalCon = db.ConnectionString;
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set FWebServiceUrl = '" + office.Url + "'");
            if (!upgraded) upgraded = new SysAutoUpdate().DataBaseUpgrade();
            SysVar.bWebServiceFlag = true;
            SysVar.sWebServiceUrl = office.Url;
            SysVar.NetState = office.Probed;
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

        static void Office(string sql) { Assert.Equal("", RmoWebService.SetPosExecuteSQL(sql)); }
        static object OfficeValue(string sql) { return RmoWebService.GetPosDataTableBySql(sql).Rows[0][0]; }
        static object LocalValue(string sql) { return DataHelperLocal.GetValue(sql); }

        // 总部的一位已发卡的储值会员
        static void OfficeMember(int id, decimal balance)
        {
            Office(string.Format(@"delete from VIP_UserInfo where VIP_InterID = {0}
                insert into VIP_UserInfo(VIP_InterID, VIP_VGID, CardNo, UserName, Telephone, BeginDate, EndDate, Birthday, CardType, PutOutBz,
                    CardState, mSpareJe, FAmountStr, FStockID)
                values({0}, 1, 'M{0}', '会员{0}', '1390000{0}', '2020-01-01', '2099-09-09', '1990-05-01', 1, 1, 0, {1}, '{2}', 1)",
                id, balance, KSSecurity.Security.Encrypt(balance.ToString())));
        }

        // 窗口 A_GetVipInfo 的查找：本机没有时从总部取来
        static DataRow Find(string sNumber)
        {
            DataTable dt = new SysMemberService().GetMemberInfo(sNumber, 0, SysVar.mVIP_LocaType, true);
            Assert.Equal(1, dt.Rows.Count);
            return dt.Rows[0];
        }

        // 窗口 btnSpareJe_Click（金额充值）与 btnSpareFs_Click（积分，FDataType 0）所发的请求
        static DataSet DepositRequest(int iVipID, decimal sMoney, decimal dReal, decimal dNewBalance, int iDataType, decimal dIntegral)
        {
            string sSql = @"Select {0} as FUserID,{1} as FClassID,{2} as FStockID,{3} as FMemberID,{4} as FAmount,{5} as FRealAmount,'{6}' as FAmountStr,{7} as FQty,{8} as FRealQty,{9} as FBillAmount,{10} as FPaymentID,{11} as FGoodsID,{12} as FDataType,'{13}' as FBillNo,{14} as FLinkType,'{15}' as FIdentify,{16} as FPosClassID,{17} as FIntegral";
            sSql = string.Format(sSql, SysVar.iUserID, SysVar.iClassID, SysVar.iStockID, iVipID, sMoney, dReal,
                iDataType == 1 ? KSSecurity.Security.Encrypt(dNewBalance.ToString()) : "", 0, 0, 0, 1, 0, iDataType,
                SysFunction.GetBillNo_Rmo("VIPDepositDH", "VIP_SpareJe", "FBillNo"), SysVar.mVIP_LinkType, SysVar.sFIdentify,
                SysFunction.GetHeaQClassID(SysVar.iClassID), dIntegral);
            return DataHelperLocal.GetDataSet(sSql);
        }

        [Fact]
        public void FindsAMemberByPhoneAtTheHeadOfficeAndKeepsItHere()
        {
            OfficeMember(7001, 20m);

            DataRow row = Find("13900007001");
            Assert.Equal(7001, CommFunc.ConvertDBNullToInt32(row["VIP_InterID"]));
            // 窗口读的列都在
            foreach (string c in new[] { "FAmountStr", "mSpareJe", "CardType", "CardNo", "UserName", "VG_mc", "emmc", "FEmpID", "VIPagio",
                "Telephone", "BeginDate", "EndDate", "FRemark", "FStockQty", "FVIP_Type", "FSourceName", "mSpareFsFlag", "CardState",
                "PutOutBz", "Birthday", "mSpareFs", "FCheckFlag", "FBe_Integral", "FLowIntegral", "FIntegral", "FAmount", "Email",
                "Address", "FTimeID", "FMallMemberID" })
                Assert.True(row.Table.Columns.Contains(c), c);
            KSSecurity.Security.DecryptRow(row, "FAmountStr", "mSpareJe");
            Assert.Equal(20m, CommFunc.ConvertDBNullToDecimal(row["mSpareJe"]));
            Assert.Equal("M7001", LocalValue("select CardNo from VIP_UserInfo where VIP_InterID = 7001"));
            // 之后按卡号在本机即可找到
            Assert.Equal(7001, CommFunc.ConvertDBNullToInt32(Find("M7001")["VIP_InterID"]));
        }

        // 窗口 A_SaveMemberInfo 所发的申请（iMemberID 0 为新会员）
        static DataSet RegisterRequest(string sCardNo, string sName, string sTelephone, int iMemberID)
        {
            string strSql = "Select {0} as FUserID,{1} as FStockID,'{2}' as FCardNumber,'{3}' as FUserName,'{4}' as FTelphone,'' as FPassword,'{5}' as FBeginDate,'{6}' as FEndDate,'{7}' as FBirthday,'{8}' as FEmail,'{9}' as FAddress,'{10}' as FRemark,{11} as FEmpID,'{12}' as FIdentify,'{13}' as FSourceName,{14} as FMemberID,{15} as FLinkType";
            strSql = string.Format(strSql, SysVar.iUserID, 0, sCardNo, sName, sTelephone, DateTime.Now.ToString("yyyy-MM-dd"), "2099-09-09", "1990-05-01",
                "", "", "", 0, SysVar.sFIdentify, "门店", iMemberID, SysVar.mVIP_LinkType);
            return DataHelperLocal.GetDataSet(strSql);
        }

        [Fact]
        public void RegistersANewMemberThatCanBeUsedAtOnce()
        {
            Office("delete from VIP_UserInfo where CardNo = 'R7101' or Telephone = '13900007101'");
            DataRow ret = RmoWebService.SetMemberRegiste(RegisterRequest("R7101", "新会员", "13900007101", 0)).Tables[0].Rows[0];
            int iVipID = CommFunc.ConvertDBNullToInt32(ret["VIP_InterID"]);
            Assert.True(iVipID > 0);
            Assert.Equal("R7101", ret["CardNo"]);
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
            Assert.Equal(0, CommFunc.ConvertDBNullToInt32(ret["VIP_InterID"]));
            Assert.Equal("会员卡号或电话已存在", ret["FRemark"]);
            ret = RmoWebService.SetMemberRegiste(RegisterRequest("R7101", "改名", "13900007101", iVipID)).Tables[0].Rows[0];
            Assert.Equal(iVipID, CommFunc.ConvertDBNullToInt32(ret["VIP_InterID"]));
            new SysMemberService().A_DownVipInfo("R7101", 0, true);
            Assert.Equal("改名", LocalValue("select UserName from VIP_UserInfo where VIP_InterID = " + iVipID));
        }
    }
}
