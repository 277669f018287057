/*
 * Runs the member and gift dialogs with no user present. Each test prepares rows locally and,
 * where the dialog talks to the head office, there as well. It then builds the form as its caller
 * does, fills its fields, calls the loading method and DoOK directly, and checks what the caller
 * reads back, such as DialogResult, txtResult or a result table. Local and Office run SQL on the
 * local database and through RmoWebService, and fail the test on any non-empty return. The
 * constructor points SysVar at the fixture's upgraded database and head office URL with the
 * network marked up; only the gift selection test shows its form.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using POS;
using Xunit;

namespace POS.Tests
{
    // 会员与赠品的对话框：按调用方的做法设好窗口，经窗口自己的处理走一遍，查调用方读回的结果
    [Collection("LocalDb")]
    public class MemberDialogTests : IClassFixture<UpgradedDbAndHeadOffice>
    {
        /// <summary>
        /// Because the constructor runs before every test, a test that raises the link type does
        /// not carry it into the next one.
        /// </summary>
        public MemberDialogTests(UpgradedDbAndHeadOffice fixture)
        {
            SysVar.sLocalCon = fixture.Upgraded.Db.ConnectionString;
            SysVar.bWebServiceFlag = true;
            SysVar.sWebServiceUrl = fixture.Office.Url;
            SysVar.NetState = true;
            SysVar.iUserID = 1;
            SysVar.iStockID = 1;
            SysVar.iClassID = 1;
            SysVar.iCompID = 1;
            SysVar.sFIdentify = "";
            SysVar.mVIP_LinkType = 0;
        }

        static void Local(string sql) { Assert.Equal("", DataHelperLocal.ExecuteSQL(sql)); }
        static void Office(string sql) { Assert.Equal("", RmoWebService.SetPosExecuteSQL(sql)); }
        /// <summary>
        /// Returns the first column of the first row, so a query with no rows throws instead of
        /// returning null.
        /// </summary>
        static object OfficeValue(string sql) { return RmoWebService.GetPosDataTableBySql(sql).Rows[0][0]; }

        [Fact]
        public void GetVipUserListsTheMembersWithTheNumberAndGivesTheChosenOnesId()
        {
            // Two members share the phone number, and their card numbers K9002 and K9101 sort in
            // the opposite order to their IDs, so picking position 1 tells the two orders apart;
            // the third member has another number and must be left out.
            Local(@"delete from VIP_UserInfo where VIP_InterID in (9101, 9102, 9103)
                insert into VIP_UserInfo(VIP_InterID, CardNo, UserName, Telephone, CardState) values (9101, 'K9101', '王一', '13900009101', 0)
                insert into VIP_UserInfo(VIP_InterID, CardNo, UserName, Telephone, CardState) values (9102, 'K9002', '王二', '13900009101', 0)
                insert into VIP_UserInfo(VIP_InterID, CardNo, UserName, Telephone, CardState) values (9103, 'K9103', '李三', '13800009103', 0)");

            // SysMemberService.GetMemberInfo 按电话查到多个会员时这样打开
            frmGetVipUser frm = new frmGetVipUser("13900009101");
            // A_GetVipList is called directly with the same number to fill binList.
            frm.A_GetVipList("13900009101");
            Assert.Equal(2, frm.binList.Count);
            frm.binList.Position = 1;     // 按卡号排列：K9002、K9101
            // DoOK puts the ID of the current row into txtResult and sets DialogResult; position 1
            // is member 9101, not 9102.
            frm.DoOK();

            Assert.Equal(DialogResult.OK, frm.DialogResult);
            Assert.Equal("9101", frm.txtResult.Text);
        }

        [Fact]
        public void GetVipUserBringsTheMatchingMembersFromTheHeadOfficeWhenItKeepsThem()
        {
            // Link type 3 makes the search include the head office; member 9111 is inserted there
            // only.
            SysVar.mVIP_LinkType = 3;
            Office("insert into VIP_UserInfo(VIP_InterID, CardNo, UserName, Telephone) values (9111, 'K9111', '赵四', '13700009111')");

            frmGetVipUser frm = new frmGetVipUser("");
            frm.A_GetVipList("赵四");
            Assert.Equal(1, frm.binList.Count);
            frm.DoOK();

            Assert.Equal("9111", frm.txtResult.Text);
            // By the time DoOK returns, the member is in the local database with the head office
            // telephone.
            Assert.Equal("13700009111", DataHelperLocal.GetValue("select Telephone from VIP_UserInfo where VIP_InterID = 9111"));
        }

        [Fact]
        public void SelVipUserPassChangesThePasswordAtTheHeadOfficeAndHere()
        {
            // Both ciphertexts are computed here and compared with what is stored, so the test
            // depends on Encrypt giving the same output for the same input.
            string sOld = KSSecurity.Security.Encrypt("111"), sNew = KSSecurity.Security.Encrypt("222");
            Office("insert into VIP_UserInfo(VIP_InterID, CardNo, Password) values (9201, 'K9201', '" + sOld + "')");
            // The local row is deleted and inserted again, so the member starts with the old
            // password on both sides.
            Local("delete from VIP_UserInfo where VIP_InterID = 9201 insert into VIP_UserInfo(VIP_InterID, CardNo, Password) values (9201, 'K9201', '" + sOld + "')");

            frmSelVipUserPass frm = new frmSelVipUserPass(9201);
            frm.txtOldPass.Text = "111";
            frm.txtNewPass.Text = "222";
            frm.txtNewPass2.Text = "222";
            // DoOK checks the typed old password and the two matching new entries; the asserts
            // then find the new ciphertext at the head office and locally.
            frm.DoOK();

            Assert.Equal(DialogResult.OK, frm.DialogResult);
            Assert.Equal(sNew, OfficeValue("select Password from VIP_UserInfo where VIP_InterID = 9201"));
            Assert.Equal(sNew, DataHelperLocal.GetValue("select Password from VIP_UserInfo where VIP_InterID = 9201"));
        }

        /// <summary>
        /// Resets member 9301 to 500 points with member type 93, whose rule here keeps at least 50
        /// points, needs more than 100 points to exchange and values 100 points at 10 yuan. The
        /// gift product costs 12.5 and has both a barcode and a number. The fields are filled as
        /// A_GetVIPPresent passes the member, and A_GetPresentRule reads the rule and the points.
        /// </summary>
        frmSelVIPPresent PresentFor9301()
        {
            Local(@"delete from VIP_UserInfo where VIP_InterID = 9301
                delete from t_FL_RebateConvert where FInterID = 9301
                delete from ProductK where FItemID = 9301
                insert into VIP_UserInfo(VIP_InterID, CardNo, UserName, mSpareFs, mSpareJe, FVIP_Type, CardState) values (9301, 'K9301', '钱五', 500, 0, 93, 0)
                insert into t_FL_RebateConvert(FInterID, FVGItemID, FLowIntegral, FBe_Integral, FIntegral, FAmount, FCheckFlag) values (9301, 93, 50, 100, 100, 10, 1)
                insert into ProductK(FItemID, FNumber, prtm, prmc, lsj, isuse) values (9301, 'G9301', '69009301', '保温杯', 12.5, 1)");
            // 收银界面 A_GetVIPPresent 传入当前会员
            frmSelVIPPresent frm = new frmSelVIPPresent();
            frm.txtCardNo.Text = "K9301";
            frm.iVipID.Text = "9301";
            frm.txtVipName.Text = "钱五";
            frm.txtSpareFs.Text = "500.00";
            frm.A_GetPresentRule();
            return frm;
        }

        [Fact]
        public void SelVIPPresentTakesTheGiftsPointsFromTheMember()
        {
            // The head office copy also holds 500 points, since DoOK deducts there.
            Office("insert into VIP_UserInfo(VIP_InterID, CardNo, mSpareFs, FVIP_Type) values (9301, 'K9301', 500, 93)");
            frmSelVIPPresent frm = PresentFor9301();
            // The same goods is added once by barcode and once by number.
            Assert.True(frm.A_AddPresent("69009301", 1));
            Assert.True(frm.A_AddPresent("G9301", 1));
            // A single row shows that both additions merged into one line of quantity 2.
            Assert.Equal(1, frm.dtPresent.Rows.Count);
            Assert.Equal(250m, frm.dtPresent.Rows[0]["FIntegral"]);   // 2 × 12.5 元，每 100 积分抵 10 元

            // DoOK deducts the points: 500 − 250 leaves 250 at the head office and in the points
            // box.
            frm.DoOK();

            Assert.Equal(DialogResult.OK, frm.DialogResult);
            Assert.Equal(250m, Convert.ToDecimal(OfficeValue("select mSpareFs from VIP_UserInfo where VIP_InterID = 9301")));
            Assert.Equal("250.00", frm.txtSpareFs.Text);
            // The local record of type 0 stores the deduction as −250 with the gift's goods ID.
            DataTable dt = DataHelperLocal.GetDataTable("select mVIPSpareJe, FGoodsID, FQty from VIP_SpareJe where mVIPID = 9301 and mDatatype = 0");
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal(-250m, Convert.ToDecimal(dt.Rows[0]["mVIPSpareJe"]));
            Assert.Equal(9301, Convert.ToInt32(dt.Rows[0]["FGoodsID"]));
        }

        [Fact]
        public void SelVIPPresentKeepsTheLowestPointsAndTheThreshold()
        {
            frmSelVIPPresent frm = PresentFor9301();
            // A_CheckIntegral returns an empty string when the exchange is allowed: spending 450
            // of 500 leaves exactly the 50 to keep, while 450.01 would leave less.
            Assert.Equal("", frm.A_CheckIntegral(450m));
            Assert.NotEqual("", frm.A_CheckIntegral(450.01m));   // 兑换后至少保留 50 积分

            // A_GetPresentRule must run again to pick up the lowered points; with 100 points, even
            // 10 is refused.
            Local("update VIP_UserInfo set mSpareFs = 100 where VIP_InterID = 9301");
            frm.A_GetPresentRule();
            Assert.NotEqual("", frm.A_CheckIntegral(10m));       // 积分须超过 100 才能兑换
        }

        [Fact]
        public void VIPProductSelectOffersServiceItemsTheMembersOwnFirst()
        {
            // All three numbers start with S940, but only 9401 and 9402 have Fcompagesflag 3;
            // member 9400 owns 10 of 9402 through a type 3 row in VIP_SpareJe.
            Local(@"delete from ProductK where FItemID in (9401, 9402, 9403)
                delete from VIP_SpareJe where mVIPID = 9400
                insert into ProductK(FItemID, FNumber, prmc, lsj, isuse, Fcompagesflag) values (9401, 'S9401', '洗车', 30, 1, 3)
                insert into ProductK(FItemID, FNumber, prmc, lsj, isuse, Fcompagesflag) values (9402, 'S9402', '打蜡', 80, 1, 3)
                insert into ProductK(FItemID, FNumber, prmc, lsj, isuse, Fcompagesflag) values (9403, 'S9403', '车蜡', 50, 1, 0)
                insert into VIP_SpareJe(KInterID, mVIPID, mDatatype, FGoodsID, FQty) values (9401, 9400, 3, 9402, 10)");

            // frmSelVipUser.btn_GetGoods_Click
            frmVIPProductSelect frm = new frmVIPProductSelect();
            frm.sMemberID = 9400;
            frm.txtKey.Text = "";
            frm.A_GetProductList("S940");
            // The list holds the two items with flag 3, and 9403 is left out.
            Assert.Equal(2, frm.binList.Count);
            // DoOK takes the current row, which is the first; 9402 being first shows that the
            // member's own item is put ahead of 9401.
            frm.DoOK();

            Assert.Equal(DialogResult.OK, frm.DialogResult);
            Assert.Equal("9402", frm.txtResult.Text);
        }

        [Fact]
        public void VIPProductTotalTakesTheTimesFromTheMember()
        {
            // Member 9501 has 10 times at the head office and locally, with a type 3 VIP_SpareJe
            // row for 10 of service item 9501.
            Office("insert into VIP_UserInfo(VIP_InterID, CardNo, FStockQty) values (9501, 'K9501', 10)");
            Local(@"delete from VIP_UserInfo where VIP_InterID = 9501
                delete from ProductK where FItemID = 9501
                delete from VIP_SpareJe where mVIPID = 9501
                insert into VIP_UserInfo(VIP_InterID, CardNo, UserName, FStockQty, CardState) values (9501, 'K9501', '孙六', 10, 0)
                insert into ProductK(FItemID, FNumber, prmc, lsj, isuse, Fcompagesflag) values (9501, 'S9501', '按摩', 100, 1, 3)
                insert into VIP_SpareJe(KInterID, mVIPID, mDatatype, FGoodsID, FQty) values (9501, 9501, 3, 9501, 10)");

            // frmSelVipUser.btn_GetProductTotal_Click
            frmVIPProductTotal frm = new frmVIPProductTotal();
            frm.sMemberID = 9501;
            frm.txtKey.Text = "";
            frm.A_GetMember();
            frm.A_GetProductList("S9501");
            // Using 3 of the 10 times must leave 7 at the head office and locally.
            frm.txtQty.Text = "3";
            frm.DoOK();

            Assert.Equal(DialogResult.OK, frm.DialogResult);
            Assert.Equal(7m, Convert.ToDecimal(OfficeValue("select FStockQty from VIP_UserInfo where VIP_InterID = 9501")));
            Assert.Equal(7m, Convert.ToDecimal(DataHelperLocal.GetValue("select FStockQty from VIP_UserInfo where VIP_InterID = 9501")));
            // Reloading the list shows bought 10 and used 3 on the single row.
            frm.A_GetProductList("S9501");
            DataRowView row = (DataRowView)frm.binList.Current;
            Assert.Equal(10m, Convert.ToDecimal(row["FBuyQty"]));
            Assert.Equal(3m, Convert.ToDecimal(row["FUseQty"]));
        }

        [Fact]
        public void SelLargessGivesTheChosenGiftsOnlyOneOfAChooseOnePromotion()
        {
            // The whole t_FL_LargessSets table is emptied, so only these four rows exist.
            // Promotion 9601 (group 9601, select type 0) gives 9601 ×1 and 9602 ×2. Promotion 9602
            // (group 9602, select type 1) offers 9603 or 9604 at 0.5 each under parent 9501.
            Local(@"delete from t_FL_LargessSets
                delete from Pr_LargessK where KInterID in (9601, 9602)
                delete from ProductK where FItemID between 9601 and 9604
                delete from ProductUnit where FUnitID = 9601
                insert into ProductUnit(FUnitID, UnitName) values (9601, '个')
                insert into Pr_LargessK(KInterID, PLKdh, PLtype, Selectbz) values (9601, 'ZS9601', 1, 0)
                insert into Pr_LargessK(KInterID, PLKdh, PLtype, Selectbz) values (9602, 'ZS9602', 0, 1)
                insert into ProductK(FItemID, FNumber, prmc, UnitID, isuse) values (9601, 'L9601', '纸巾', 9601, 1)
                insert into ProductK(FItemID, FNumber, prmc, UnitID, isuse) values (9602, 'L9602', '雨伞', 9601, 1)
                insert into ProductK(FItemID, FNumber, prmc, UnitID, isuse) values (9603, 'L9603', '水杯', 9601, 1)
                insert into ProductK(FItemID, FNumber, prmc, UnitID, isuse) values (9604, 'L9604', '毛巾', 9601, 1)
                insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)
                    values (1, 1, '定额赠送促销', 9601, 0, 1, 0, 0, 9601)
                insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)
                    values (2, 1, '定额赠送促销', 9602, 0, 2, 0, 0, 9601)
                insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)
                    values (3, 0, '买一送一促销', 9603, 9501, 1, 0.5, 1, 9602)
                insert into t_FL_LargessSets(mFEntryID, mFDataType, mFSetName, mFItemID, mFParentID, mFQty, mFPrice, mFSelectType, mFGroupID)
                    values (4, 0, '买一送一促销', 9604, 9501, 1, 0.5, 1, 9602)");

            // frmMainWin.A_SetLargess
            frmSelLargess frm = new frmSelLargess();
            // The constructor loads dtLarg; in entry order the fixed gifts and the first choice
            // start selected, and the second choice does not.
            DataRow[] rows = frm.dtLarg.Select("", "mFEntryID");
            Assert.Equal(new object[] { true, true, true, false }, Array.ConvertAll(rows, r => r["FSelect"]));
            frm.Show();     // 收银员在表格上按三次下移、一次空格：任选一种，换成毛巾
            // OnKeyDown is protected, so it is called through reflection on the grid that is a
            // direct child named gridList; the result below shows the choose-one group ending with
            // 9604 in place of 9603.
            foreach (Keys key in new[] { Keys.Down, Keys.Down, Keys.Down, Keys.Space })
                typeof(DataGridView).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm.Controls["gridList"], new object[] { new KeyEventArgs(key) });
            frm.DoOK();

            Assert.Equal(DialogResult.OK, frm.DialogResult);
            // dtGoodsGet holds only the selected gifts; the chosen one keeps its price, parent and
            // group, and 9602 keeps quantity 2.
            DataTable dt = frm.dtGoodsGet;
            Assert.Equal(new[] { 9601, 9602, 9604 }, Array.ConvertAll(dt.Select("", "mFEntryID"), r => Convert.ToInt32(r["FItemID"])));
            DataRow towel = dt.Select("FItemID = 9604")[0];
            Assert.Equal(0.5m, Convert.ToDecimal(towel["mFPrice"]));
            Assert.Equal(9501, Convert.ToInt32(towel["mFParentID"]));
            Assert.Equal(9602, Convert.ToInt32(towel["mFGroupID"]));
            Assert.Equal(2m, Convert.ToDecimal(dt.Select("FItemID = 9602")[0]["mFQty"]));
            frm.Dispose();
        }
    }
}
