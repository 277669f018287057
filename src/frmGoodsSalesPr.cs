/*
 * Goods search that adds price columns: the latest adjusted price and the currently active
 * promotion price for each item, joined onto the base query.
 */
namespace POS
{
    /// <summary>
    /// 商品售价查询：商品查询之外列出零售价、会员价、最近的调价和当前有效的促销价，选中后 txtResult 为商品的 FItemID
    /// </summary>
    public partial class frmGoodsSalesPr : frmGoods
    {
        public frmGoodsSalesPr()
        {
            InitializeComponent();
        }

        protected override string GetGoodsSql()
        {
            // j picks, per item, the highest MEntryID among adjustments with VSPstate 1, and d
            // rejoins that one row for its price; p merges all promotions active now into one row
            // per item, the lowest price with the latest end, so promotions of 8.00 ending T1 and
            // 9.00 ending later T2 show 8.00 and T2.
            return @"SELECT TOP 500 a.FItemID, a.FNumber, a.prtm, a.prmc, a.ggxh, b.UnitName, a.lsj, a.vipdj,
                    d.VSPMx_ndj, p.mSp_Price, p.mTime_End
                FROM dbo.ProductK AS a LEFT OUTER JOIN dbo.ProductUnit AS b ON a.UnitID = b.FUnitID
                LEFT OUTER JOIN (SELECT MFitemID, MAX(MEntryID) AS MEntryID FROM dbo.SalesPriceAdjust
                    WHERE VSPstate = 1 GROUP BY MFitemID) AS j ON a.FItemID = j.MFitemID
                LEFT OUTER JOIN dbo.SalesPriceAdjust AS d ON j.MEntryID = d.MEntryID
                LEFT OUTER JOIN (SELECT mFitemID, MIN(mSp_Price) AS mSp_Price, MAX(mTime_End) AS mTime_End FROM dbo.SalesPromotion
                    WHERE mState = 1 AND mTime_Begin <= GETDATE() AND mTime_End >= GETDATE() GROUP BY mFitemID) AS p ON a.FItemID = p.mFitemID
                WHERE " + GetGoodsWhere() + " ORDER BY a.FNumber";
        }
    }
}
