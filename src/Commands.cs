/*
 * Gives each cashier function a named number, so code can compare the number typed in against
 * these members instead of bare integers.
 */
namespace POS
{
    /// <summary>
    /// 收银"其他"功能编号(frmOther 中输入的编号)
    /// </summary>
    public enum Commands
    {
        /// <summary>
        /// Numbering starts at 1 and each later member is one more, so PosBillReturn is 21;
        /// inserting a member mid-list renumbers every member after it.
        /// </summary>
        SalesPrice = 1,
        EmployeeSel,
        ClassTo,
        HelpFrm,
        BackAll,
        BackOne,
        CalcLargess,
        GetGoods,
        GetVipData,
        OpenCashBox,
        BalCash,
        GetPresentVIP,
        SetHandBill,
        GetHandBill,
        StatusFrm,
        GridPosFrm,
        StockSale,
        PosDataView,
        SundriesStore,
        PrintClassBill,
        PosBillReturn
    }
}
