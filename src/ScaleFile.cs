/*
 * Declares the structures passed to the barcode-scale interface named in the comment below.
 * Sequential layout keeps each field in declaration order in memory, which is what unmanaged code
 * reading them by offset expects.
 */
using System.Runtime.InteropServices;

namespace POS
{
    // 条码秤接口(SMScaleAPI.dll, 见 DllCall)传递的数据结构

    [StructLayout(LayoutKind.Sequential)]
    public struct PluFIle { }

    [StructLayout(LayoutKind.Sequential)]
    public struct MGFile { }

    [StructLayout(LayoutKind.Sequential)]
    public struct DeptFile { }

    [StructLayout(LayoutKind.Sequential)]
    public struct PLUTotalTranFile { }

    [StructLayout(LayoutKind.Sequential)]
    public struct ReceiptTotal { }

    [StructLayout(LayoutKind.Sequential)]
    public struct ReceiptDetail { }

    [StructLayout(LayoutKind.Sequential)]
    public struct StockOperation { }

    [StructLayout(LayoutKind.Sequential)]
    public struct FlexiBarcode { }

    [StructLayout(LayoutKind.Sequential)]
    public struct PresetKey { }
}
