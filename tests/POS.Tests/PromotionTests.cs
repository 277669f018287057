using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using POS;
using Xunit;

namespace POS.Tests
{
    // 促销用到的本地库（登录时已升级）与总部
    public class PromotionFixture : IDisposable
    {
        public readonly UpgradedDb Upgraded = new UpgradedDb();
        public readonly HeadOfficeFixture Office = new HeadOfficeFixture();

        public void Dispose()
        {
            Office.Dispose();
            Upgraded.Dispose();
        }
    }

    // 结帐时收银窗口对单据明细所做的促销计算（SysLargessMade），分类打包窗口，促销单的下载
    [Collection("LocalDb")]
    public class PromotionTests : IClassFixture<PromotionFixture>
    {
        public PromotionTests(PromotionFixture fixture)
        {
            SysVar.sLocalCon = fixture.Upgraded.Db.ConnectionString;
            SysVar.bWebServiceFlag = true;
            SysVar.sWebServiceUrl = fixture.Office.Url;
            SysVar.NetState = true;
            SysVar.iStockID = 1;
            SysVar.iClientPosID = 1;
            SysVar.sFIdentify = "";
            SysVar.iPrDecimal = 4;
            Local("delete from Pr_LargessMx delete from Pr_LargessK delete from SalesPromotion");
            SysClass.SetSalesPromFlag();
        }

        static void Local(string sql) { Assert.Equal("", DataHelperLocal.ExecuteSQL(sql)); }

        static DataTable Rows(string sql)
        {
            DataTable dt = DataHelperLocal.TryGetDataTable(sql);
            Assert.NotNull(dt);
            return dt;
        }

        static void Goods(int id, decimal price, int lb = 0, int brand = 0)
        {
            Local(string.Format(@"delete from ProductK where FItemID = {0}
                insert into ProductK(FItemID, FNumber, prtm, prmc, UnitID, UnitXS, prlbID, mPrB_ID, lsj, isuse, Fcompagesflag)
                values ({0}, 'G{0}', '69{0}', '商品{0}', 1, 1, {2}, {3}, {1}, 1, 0)", id, price, lb, brand));
        }

        // 促销单（本店、今天有效、已审核）：head 为 BeginJe, EndJe, PLKprdj, KFitemID, PLKprsl, Selectbz；每个明细为 MFitemID, PLMxprsl, PLMxprdj
        static void Largess(int kInterID, int plType, string head, params string[] details)
        {
            Local("insert into Pr_LargessK(KInterID, PLKdh, PLstID, BeginDate, EndDate, PLKshbz, PLstate, PLtype, FSaleType, "
                + "BeginJe, EndJe, PLKprdj, KFitemID, PLKprsl, Selectbz) values (" + kInterID + ", 'CX" + kInterID
                + "', 1, GETDATE() - 1, GETDATE() + 1, 1, 1, " + plType + ", 0, " + head + ")");
            for (int i = 0; i < details.Length; i++)
                Local("insert into Pr_LargessMx(MEntryID, MInterID, mEntryNO, mFDataType, mFItemType, MFitemID, PLMxprsl, PLMxprdj) values ("
                    + (kInterID * 10 + i) + ", " + kInterID + ", " + (i + 1) + ", 3, 0, " + details[i] + ")");
            SysClass.SetSalesPromFlag();
        }

        // 收银窗口的单据明细（与挂单明细同列）
        static DataTable Detail()
        {
            return Rows("select * from Temp_Pr_PosMx where 1 = 0");
        }

        static DataRow Line(DataTable dt, int item, decimal qty, decimal price)
        {
            DataRow dr = dt.NewRow();
            dr["mEntryNO"] = dt.Rows.Count + 1;
            dr["mFItemID"] = item;
            dr["mFQty"] = qty;
            dr["mFPrice"] = price;
            dr["mFActualPrice"] = price;
            dr["mFAmount"] = qty * price;
            dr["mFActualAmount"] = qty * price;
            dr["mFDisAmount"] = 0m;
            dr["mFDiscount"] = 1m;
            dr["mFReduceAmount"] = 0m;
            dr["mFPOSType"] = 1;
            dr["mFDataType"] = 1;
            dr["mFPromType"] = 0;
            dr["mFDis_Count"] = 0;
            dr["mlb_ID"] = 0;
            dr["mFSendForFlag"] = 0;
            dt.Rows.Add(dr);
            return dr;
        }

        static decimal D(object o) { return Convert.ToDecimal(o); }

        [Fact]
        public void CombinationPriceChargesTheSetsInTheBillAtTheSetPrice()
        {
            Goods(9501, 10); Goods(9502, 5);
            Largess(9501, 91, "0, 0, 0, 0, 0, 0", "9501, 1, 8", "9502, 1, 2");
            DataTable dt = Detail();
            DataRow a = Line(dt, 9501, 2, 10), b = Line(dt, 9502, 1, 5);

            SysLargessMade lrg = new SysLargessMade();
            lrg.SetLargessSomeFor(dt);
            lrg.SetLargessSome(dt, 0, 25);

            Assert.Equal(18m, D(a["mFActualAmount"]));     // 一套按 8，另一个按原价 10
            Assert.Equal(2m, D(a["mFDisAmount"]));
            Assert.Equal(190, a["mFPromType"]);
            Assert.Equal(2m, D(b["mFActualAmount"]));
            Assert.Equal(2m, D(b["mFActualPrice"]));
        }
    }
}
