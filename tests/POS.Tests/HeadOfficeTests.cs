using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using POS;
using Xunit;

namespace POS.Tests
{
    // 总部服务代替程序：在空闲端口和临时数据目录上启动一份，测试结束时结束它
    public class HeadOfficeFixture : IDisposable
    {
        public readonly string Url;
        readonly Process process;
        readonly string dataDir;

        public HeadOfficeFixture()
        {
            dataDir = Path.Combine(Path.GetTempPath(), "headoffice-" + Guid.NewGuid().ToString("N"));
            process = LocalDb.Start("POSWebService", LocalDb.FreePort() + " \"" + dataDir + "\"", false);
            Url = LocalDb.WaitListening(process);
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
            process.WaitForExit();
            Directory.Delete(dataDir, true);
        }
    }

    [CollectionDefinition("HeadOffice")]
    public class HeadOfficeCollection : ICollectionFixture<HeadOfficeFixture> { }

    // 经程序的 SOAP 代理与报文格式（RmoWebService 的做法）访问总部
    [Collection("HeadOffice")]
    public class HeadOfficeTests
    {
        readonly POSWebService.POSWebService ws = new POSWebService.POSWebService();

        public HeadOfficeTests(HeadOfficeFixture office)
        {
            ws.Url = office.Url + "/interfaces/POSWebService.asmx";
        }

        DataTable Query(string sql)
        {
            string json = KSSecurity.Des.Encode("[{\"FTimeStamp\":\"0\",\"FIdentify\":\"\",\"FCommand\":\"" + sql + "\"}]");
            return UnZipClass.ConvertZipBufferToDataTable(ws.GetPosDataSet(json));
        }

        string Execute(string sql)
        {
            string stamp = KSSecurity.Des.Encode(DateTime.Now.Ticks.ToString());
            string result = ws.SetPosExecuteSQL("", KSSecurity.Des.Encode(KSSecurity.Des.Encode(sql) + stamp.Substring(stamp.Length - 6)));
            return result == "" ? "" : KSSecurity.Des.Decode(result);
        }

        [Fact]
        public void SqlSentToTheHeadOfficeComesBack()
        {
            Assert.Equal("", Execute(
                "insert into t_RemoteDispose(FItemID, FStockID, FSqlStr1, FResultStr) values(7, 3, 'update Parameter set FFlag = ''1''', '0')"));
            DataTable dt = Query("select FItemID, FSqlStr1 from t_RemoteDispose where FStockID = 3");
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal(7, dt.Rows[0]["FItemID"]);
            Assert.Equal("update Parameter set FFlag = '1'", dt.Rows[0]["FSqlStr1"]);

            // 出错时 SetPosExecuteSQL 返回服务器的错误信息，查询得到 SOAP 错误
            Assert.Contains("t_NoSuchTable", Execute("delete t_NoSuchTable"));
            Assert.Contains("t_NoSuchTable", Assert.ThrowsAny<Exception>(() => Query("select * from t_NoSuchTable")).Message);
        }

        static DataSet Deposit(int memberId, decimal amount, string billNo)
        {
            // 列与 SysMemberService.SetMemberSpareJe 所发相同
            DataTable dt = new DataTable();
            foreach (string c in new[] { "FUserID", "FClassID", "FStockID", "FMemberID", "FPaymentID", "FGoodsID", "FDataType", "FLinkType", "FPosClassID" })
                dt.Columns.Add(c, typeof(int));
            foreach (string c in new[] { "FAmount", "FRealAmount", "FQty", "FRealQty", "FBillAmount", "FIntegral" })
                dt.Columns.Add(c, typeof(decimal));
            foreach (string c in new[] { "FAmountStr", "FBillNo", "FIdentify" })
                dt.Columns.Add(c, typeof(string));
            dt.Rows.Add(1, 5, 1, memberId, 1, 0, 1, 3, 5, amount, amount, 0m, 0m, 0m, 0m, "", billNo, "");
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }

        DataRow SetMemberDeposit(DataSet ds)
        {
            return UnZipClass.ConvertZipBufferToDataSet(ws.SetMemberDeposit(UnZipClass.ConvertDataSetToZipBuffer(ds))).Tables[0].Rows[0];
        }

        [Fact]
        public void MemberDepositAddsToTheBalanceOncePerBill()
        {
            Assert.Equal("", Execute("insert into VIP_UserInfo(VIP_InterID, CardNo, UserName, mSpareJe) values(801, 'C801', '张三', 50)"));

            DataRow row = SetMemberDeposit(Deposit(801, 100m, "VIPDepositDH0001"));
            Assert.True(CommFunc.ConvertDBNullToInt32(row["KInterID"]) > 0);
            Assert.Equal(50m, CommFunc.ConvertDBNullToDecimal(row["FBeginBalance"]));
            Assert.Equal(150m, CommFunc.ConvertDBNullToDecimal(row["mSpareJe"]));

            // 同一单号重发（应答丢失后重试）不重复充值
            row = SetMemberDeposit(Deposit(801, 100m, "VIPDepositDH0001"));
            Assert.Equal(150m, CommFunc.ConvertDBNullToDecimal(row["mSpareJe"]));

            row = SetMemberDeposit(Deposit(802, 100m, "VIPDepositDH0002"));
            Assert.Equal(-1, CommFunc.ConvertDBNullToInt32(row["KInterID"]));
            Assert.Equal("会员不存在", row["FMessage"]);
        }

        [Fact]
        public void TheLeaseQueryFindsNoLease()
        {
            // 即使有未过期的终端记录，口令不是总部所发，src/frmLogin.cs 的租约查询也无行
            Assert.Equal("", Execute(
                "insert into B_POSTerminal(FItemID, FClientID, FStockID, FEndTime, FUserPW) values(9, 9, 9, dateadd(day, 30, getdate()), 0x0200AABBCCDD)"));
            string sql = "Select FClientID,DATEDIFF(day,Getdate(),FEndTime) AS FDiffDate from B_POSTerminal " +
                        " where pwdcompare(CONVERT(varchar(10),DATEADD(DAY,FItemID,FEndTime),112), FUserPW)=1" +
                        " and (FClientID = {0} or FStockID = {1}) and FEndTime >= CONVERT(varchar(10),Getdate(),112) order by FEndTime desc";
            foreach (int id in new[] { 1, 9 })
                Assert.Equal(0, Query(string.Format(sql, id, id)).Rows.Count);
        }
    }
}
