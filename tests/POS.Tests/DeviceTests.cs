/*
 * Tests receipt printing, the cash drawer, the customer display, terminal lookup and the IC card
 * reader end to end, with every device port sent to a file. xUnit builds a new instance for each
 * fact. The constructor therefore gives each fact its own temp folder and a Set.Ini whose [Port]
 * section maps LPT1, LPT2 and COM2 to files in that folder. It also sets fixed receipt settings in
 * Parameter_Pos and a drawer on LPT2. Facts read the files back and compare exact text or bytes,
 * and they restore any other global they change in a finally block. Dispose puts back the INI path
 * and the drawer id and deletes the folder.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using POS;
using POS.CardInteface;
using Xunit;

namespace POS.Tests
{
    // 小票打印、钱箱、客显与读卡器：端口经临时 Set.Ini 的 [Port] 节指到临时文件
    [Collection("LocalDb")]
    public class DeviceTests : IDisposable
    {
        /// <summary>
        /// The folder name is unique per instance, so facts never see each other's port files.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "pos-device-" + Guid.NewGuid().ToString("N"));
        readonly string oldIni = API.sIniFile;
        static readonly Encoding Gbk = Encoding.GetEncoding(936);

        public DeviceTests(LocalDb db)
        {
            SysVar.sLocalCon = db.ConnectionString;
            Directory.CreateDirectory(dir);
            API.sIniFile = Path.Combine(dir, "Set.Ini");
            File.WriteAllText(API.sIniFile, "[Port]\r\nLPT1=" + Port("lpt1") + "\r\nLPT2=" + Port("drawer") + "\r\nCOM2=" + Port("led") + "\r\n");
            // PrinNullRows 2 shows up as two empty lines after the footer. The title and footer
            // set here are the ones the facts expect on every receipt.
            DataHelperLocal.ExecuteSQL(@"Update Parameter_Pos Set FPrinterPortID = 0, PrinPaperSpec = 0, PrinCodeMode = 0, PrinUserInfo = 0,
                PrinVIPInfo = 0, PrinYwyInfo = 0, PrinNullRows = 2, PrinTitle1 = '测试超市', PrinTitle2 = '', PrinFooter1 = '谢谢惠顾', PrinFooter2 = ''");
            SysVar.iCashBoxID = 2;
            SysVar.sCashBoxPort = "LPT2";
        }

        string Port(string name)
        {
            return Path.Combine(dir, name);
        }

        public void Dispose()
        {
            API.sIniFile = oldIni;
            SysVar.iCashBoxID = 0;
            Directory.Delete(dir, true);
        }

        [Fact]
        public void PrintingABillWritesItsLinesAndTotalsToThePrinterAndOpensTheDrawer()
        {
            Assert.Equal("", DataHelperLocal.ExecuteSQL(@"
                Insert into ProductUnit(FUnitID, UnitName) values(9101, '瓶')
                Insert into ProductK(FItemID, FNumber, prtm, prmc, ggxh, UnitID, FPriceMode) values(9101, 'P9101', '6909101000011', '可乐', '500ml', 9101, 0)
                Insert into ProductK(FItemID, FNumber, prtm, prmc, ggxh, UnitID, FPriceMode) values(9102, 'P9102', '6909101000028', '面包', '', 9101, 0)
                Insert into Pr_PosK(KInterID, PBillNo, PPOSDate, PPOSTime, PAmount, PRealAmount, PDisAmount, PReduceAmount, PPayAmount, PChangeAmount, VIP_Integral, mczyID, mposID, mClassID)
                values(9101, 'T9101', '2026-12-11', '2026-12-11 10:20:30', 12.5, 12, 0.5, 0, 20, 8, 0, 1, 1, 1)
                Insert into Pr_PosMx(MInterID, mEntryNO, mFItemID, mFUnitID, mFQty, mFPrice, mFActualPrice, mFAmount, mFActualAmount, mFDisAmount, mFReduceAmount)
                values(9101, 1, 9101, 9101, 2, 3.5, 3.5, 7, 7, 0, 0)
                Insert into Pr_PosMx(MInterID, mEntryNO, mFItemID, mFUnitID, mFQty, mFPrice, mFActualPrice, mFAmount, mFActualAmount, mFDisAmount, mFReduceAmount)
                values(9101, 2, 9102, 9101, 1, 5.5, 5, 5.5, 5, 0.5, 0)
                Insert into Pr_PosPay(MInterID, POS_PayID, FPayIndex, POS_PayJe, FGiveBackAMT) values(9101, 1, 0, 20, 0)"));

            new SysPrint().setPrinDataPos("T9101", true);

            string[] lines = File.ReadAllText(Port("lpt1"), Gbk).Split(new[] { "\r\n" }, StringSplitOptions.None);
            // The title is centred on a 32-byte GBK line: 测试超市 takes 8 bytes, so it gets (32-8)/2
            // = 12 leading spaces. The footer is laid out the same way.
            Assert.Equal("            测试超市", lines[0]);
            Assert.Equal("单号:T9101", lines[1]);
            Assert.Equal("时间:2026-12-11 10:20:30", lines[2]);
            Assert.Contains("可乐 500ml", lines);
            // An item line holds the item number, quantity, actual price and actual amount. Bread
            // sold at 5.00 instead of 5.50, so its 0.50 difference gets its own 优惠 line.
            Assert.Contains("P9101       2     3.50      7.00", lines);
            Assert.Contains("面包", lines);
            Assert.Contains("P9102       1     5.00      5.00", lines);
            Assert.Contains("  优惠:0.50", lines);
            // Totals are right-aligned to 32 bytes: 应收金额: takes 9, then 18 spaces and 12.50 make
            // 32. The quantity total is 2+1, and the change is 20 paid minus 12 received.
            Assert.Contains("数量合计:                      3", lines);
            Assert.Contains("应收金额:                  12.50", lines);
            Assert.Contains("实收金额:                  12.00", lines);
            Assert.Contains("付款:现金:20.00", lines);
            Assert.Contains("找零:                       8.00", lines);
            // The last four pieces are the footer, the two blank rows from PrinNullRows and the
            // empty string after the final CRLF.
            Assert.Equal(new[] { "            谢谢惠顾", "", "", "" }, new ArraySegment<string>(lines, lines.Length - 4, 4));
            // After printing, the drawer must get exactly these bytes on the LPT2 file named by
            // iCashBoxID and sCashBoxPort in the constructor.
            Assert.Equal(new byte[] { 0x1B, 0x70, 0x00, 0x19, 0xFA }, File.ReadAllBytes(Port("drawer")));
        }

        [Fact]
        public void NoCashDrawerIsSetUpSoNothingIsSent()
        {
            // With drawer id 0, OpenCashbox must not even create the port file.
            SysVar.iCashBoxID = 0;
            new SysPrint().OpenCashbox();
            Assert.False(File.Exists(Port("drawer")));
        }

        [Fact]
        public void ShiftReportPrintsItsLinesInOrderOnTheGivenPort()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("MEntryID", typeof(int));
            dt.Columns.Add("mFName", typeof(string));
            dt.Rows.Add(2, "单    号:01202612110001");
            dt.Rows.Add(1, "        收银员清单");
            // The rows were added out of order. The printout sorts them by MEntryID and adds the
            // footer and blank rows, but no title.
            new SysPrint().SetPrinClass(dt, 0, "");
            Assert.Equal("        收银员清单\r\n单    号:01202612110001\r\n            谢谢惠顾\r\n\r\n\r\n", File.ReadAllText(Port("lpt1"), Gbk));
        }

        [Fact]
        public void MemberDepositSlipShowsTheAmountsAndTheCardBalance()
        {
            Assert.Equal("", DataHelperLocal.ExecuteSQL(@"
                Insert into VIP_UserInfo(VIP_InterID, CardNo, UserName, mSpareJe) values(9201, 'C9201', '张三', 150)
                Insert into VIP_SpareJe(KInterID, mVIPID, mClassID, mHandlersID, mVIPSpareJe, mActualAmount, mTotalAmount, mDate, mDatatype, FBillNo, FPayTypeID)
                values(9201, 9201, 1, 1, 100, 90, 50, '2026-12-11 09:00:00', 1, 'D9201', 1)"));
            new SysPrint().SetPrinMemberDeposit("9201", 1);
            string text = File.ReadAllText(Port("lpt1"), Gbk);
            // 会员充值单 (10 bytes) gets 11 leading spaces on the 32-byte line. The cashier 管理员 and the
            // payment 现金 come from ids 1 in rows the test does not insert. The balance 150 is the
            // member's mSpareJe, not the 100 deposited.
            Assert.Contains("           会员充值单\r\n单号:D9201\r\n时间:2026-12-11 09:00:00\r\n收银员:管理员\r\n", text);
            Assert.Contains("会员卡号:C9201\r\n会员姓名:张三\r\n付款方式:现金\r\n", text);
            Assert.Contains("充值金额:                 100.00\r\n实收金额:                  90.00\r\n卡内余额:                 150.00\r\n", text);
        }

        [Fact]
        public void MallOrderFromTheHeadOfficeIsPrinted()
        {
            HeadOfficeFixture office = new HeadOfficeFixture();
            string oldUrl = SysVar.sWebServiceUrl;
            bool oldNet = SysVar.NetState;
            try
            {
                // The order rows are inserted through RmoWebService at the head office, not in the
                // local database, so the printed text shows that PrintMallBill reads them from the
                // service URL set here.
                SysVar.sWebServiceUrl = office.Url;
                SysVar.NetState = true;
                Assert.Equal("", RmoWebService.SetPosExecuteSQL(@"insert into ProductK(FItemID, FNumber, prmc, prtm, ggxh) values(9401, 'M9401', '牛奶', '6909401', '1L')
                    insert into t_Mall_BillMaster(KInterID, FBillNo, FDate, FStockID, FConsignee, FTelephone, FAddress, FMessage, FAmount, FStateID)
                    values(9401, 'W9401', '2026-12-11 08:30:00', 1, '李四', '13800000000', '人民路1号', '放门口', 24, 1)
                    insert into t_Mall_BillDetail(MEntryID, MInterID, mFItemID, mFQty, mFActualPrice, mFRealAmount) values(1, 9401, 9401, 2, 12, 24)
                    insert into t_Mall_Payment(FItemID, FName) values(1, '微信支付')
                    insert into t_Mall_BillPayment(MInterID, FPayID, FAmount) values(9401, 1, 24)"));
                new SysPrint().PrintMallBill(9401, false);
                string text = File.ReadAllText(Port("lpt1"), Gbk);
                Assert.Contains("单号:W9401\r\n时间:2026-12-11 08:30:00\r\n收货人:李四 13800000000\r\n地址:人民路1号\r\n", text);
                Assert.Contains("牛奶 1L\r\nM9401       2    12.00     24.00\r\n", text);
                // The order amount and each payment line use the same 32-byte layout: a 9-byte
                // label, 18 spaces and a 5-byte amount.
                Assert.Contains("\r\n订单金额:" + new string(' ', 18) + "24.00\r\n微信支付:" + new string(' ', 18) + "24.00\r\n留言:放门口\r\n", text);
            }
            finally
            {
                SysVar.sWebServiceUrl = oldUrl;
                SysVar.NetState = oldNet;
                office.Dispose();
            }
        }

        [Fact]
        public void CustomerDisplayShowsTheTotalWithItsLamp()
        {
            SysVar.sLedPortName = "COM2";
            SysVar.sLedBaudRate = "9600";
            // The expected stream holds the amount's ASCII characters between control bytes. It
            // lands in the led file because COM2 is mapped there in the [Port] section.
            new SysClass().SetLedShow("12.50", 3);
            byte[] expected = { 0x0C, 0x1B, 0x51, 0x41, (byte)'1', (byte)'2', (byte)'.', (byte)'5', (byte)'0', 0x0D, 0x1B, 0x73, (byte)'2' };
            Assert.Equal(expected, File.ReadAllBytes(Port("led")));
        }

        [Fact]
        public void TheTerminalIsFoundByTheEmptyHardwareIdOnThisMachine()
        {
            object oldNumber = DataHelperLocal.GetValue("select mFPosNumber from Parameter_Pos");
            try
            {
                // The row has an empty FPC_IP and the same number as Parameter_Pos.mFPosNumber,
                // and the fact expects GetClientPosInfo to select it.
                Assert.Equal("", DataHelperLocal.ExecuteSQL(@"Insert into B_POSInfo(FItemID, FPosNo, FPosName, FPC_IP, FPosNumber) values(9301, '93', '测试机', '', 'T93')
                    Update Parameter_Pos set mFPosNumber = 'T93'"));
                SysVar.iClientPosID = 0;
                new SysClass().GetClientPosInfo();
                Assert.Equal(9301, SysVar.iClientPosID);
            }
            finally
            {
                // Puts back the old terminal number and removes the row even when an assert fails.
                DataHelperLocal.ExecuteSQL("Update Parameter_Pos set mFPosNumber = '" + oldNumber + "' Delete from B_POSInfo where FItemID = 9301");
            }
        }

        [Fact]
        public void CardWrittenByTheReaderIsReadBack()
        {
            // MWRF32_CARD points the reader at a file in the temp folder, so the card's contents
            // stay within this fact.
            Environment.SetEnvironmentVariable("MWRF32_CARD", Port("card"));
            SysVar.iCardReaderID = 1;
            mwrf32.icdev = 0;
            try
            {
                Assert.Equal("", mwrf32.LoadReadCarder());
                // Issues card 12345678 with discount 0.95, integral 10 and balance 100.
                Assert.Equal("", mwrf32.SendMemberCard("12345678", 0.95m, 10, 100));
                decimal integral = 5, amount = 50;
                string err = "";
                // Mode 0 adds to the card: integral 10+5 and balance 100+50 read back as 15 and
                // 150.
                Assert.True(mwrf32.WriteMemberCard("12345678", ref integral, ref amount, ref err, 0));
                Assert.Equal("", err);

                string cardNo = "";
                decimal discount = 0;
                integral = amount = 0;
                Assert.True(mwrf32.ReadMemberCard(ref cardNo, ref discount, ref integral, ref amount, ref err));
                Assert.Equal(("12345678", 0.95m, 15m, 150m), (cardNo, discount, integral, amount));

                // 卡号不符、余额将成负数时不写
                amount = 10;
                // Writing with a different card number is refused with a read error.
                Assert.False(mwrf32.WriteMemberCard("87654321", ref integral, ref amount, ref err, 2));
                Assert.Equal("IC卡读写器读卡错误;", err);
                err = "";
                amount = -151;
                // Writing -151 against a balance of 150 would take it below zero, so the write is
                // refused.
                Assert.False(mwrf32.WriteMemberCard("12345678", ref integral, ref amount, ref err, 2));
                Assert.Equal("余额不能为负数;", err);
                err = "";
                Assert.True(mwrf32.ReadMemberCard(ref cardNo, ref discount, ref integral, ref amount, ref err));
                // Neither refused write changed the card, because the balance is still 150.
                Assert.Equal(150m, amount);

                // 读写器装入 Set.Ini [CardReader] Key 所设的扇区密码，与卡不符时不能读
                File.AppendAllText(API.sIniFile, "[CardReader]\r\nKey=A1B2C3D4E5F6\r\n");
                // The reader is closed and reopened so that it loads the new key. A key that does
                // not match the card then fails authentication on read.
                mwrf32.rf_exit(mwrf32.icdev);
                mwrf32.icdev = 0;
                Assert.Equal("", mwrf32.LoadReadCarder());
                Assert.False(mwrf32.ReadMemberCard(ref cardNo, ref discount, ref integral, ref amount, ref err));
                Assert.StartsWith("IC卡读写器验证密码失败;", err);
            }
            finally
            {
                // Closes the reader and clears the variable even after a failure, so other facts
                // start without a card file.
                mwrf32.rf_exit(mwrf32.icdev);
                mwrf32.icdev = 0;
                SysVar.iCardReaderID = 0;
                Environment.SetEnvironmentVariable("MWRF32_CARD", null);
            }
        }
    }
}
