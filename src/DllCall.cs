/*
 * Declares the native entry points of SMScaleAPI.dll and the record layout that ReadScaleData
 * fills. Connect takes an IP address and port and returns an int. Every other method takes an int
 * sock, which Disconnect also accepts, so a session runs Connect, then the sends, reads or
 * deletes, then Disconnect. Send methods pass a record by reference; Read methods take a RecordNo
 * and fill a record by reference; Del methods take that RecordNo or only sock. All use stdcall.
 */
using System.Runtime.InteropServices;

namespace POS
{
    /// <summary>
    /// Managed mirror of a scale data record. With no StructLayout attribute, the C# default
    /// sequential layout keeps fields in declaration order, and each int is marshalled as a 4-byte
    /// I4 value.
    /// </summary>
    public struct ScaleDataFile
    {
        [MarshalAs(UnmanagedType.I4)]
        public int RecordNo;
        [MarshalAs(UnmanagedType.I4)]
        public int RecSize;
        [MarshalAs(UnmanagedType.I4)]
        public int Dept;
        [MarshalAs(UnmanagedType.I4)]
        public int Rct_Shop;
        [MarshalAs(UnmanagedType.I4)]
        public int Lbl_Shop;
        [MarshalAs(UnmanagedType.I4)]
        public int Preset_Key;
        [MarshalAs(UnmanagedType.I4)]
        public int Scale_Code;
        [MarshalAs(UnmanagedType.I4)]
        public int I_Lbl_Format;
        [MarshalAs(UnmanagedType.I4)]
        public int T_Lbl_Format;
        [MarshalAs(UnmanagedType.I4)]
        public int I_Bar_Barcode;
        [MarshalAs(UnmanagedType.I4)]
        public int I_Bar_R_Data;
        [MarshalAs(UnmanagedType.I4)]
        public int I_Bar_R_Price_Data;
        [MarshalAs(UnmanagedType.I4)]
        public int I_Bar_Flag;
        [MarshalAs(UnmanagedType.I4)]
        public int T_Barcode;
        [MarshalAs(UnmanagedType.I4)]
        public int T_Bar_L_Data;
        /// <summary>
        /// ByValArray with SizeConst embeds a fixed 10-byte buffer inline in the native record
        /// rather than a pointer; the other byte arrays work the same way with their own sizes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] T_Bar_Fix_L_Data;
        [MarshalAs(UnmanagedType.I4)]
        public int T_Bar_Flag;
        [MarshalAs(UnmanagedType.I4)]
        public int T_Bar_R_Data;
        [MarshalAs(UnmanagedType.I4)]
        public int T_Bar_Prt_Rct;
        [MarshalAs(UnmanagedType.I4)]
        public int Prt_Bar_F1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Last_Act_Date;
        [MarshalAs(UnmanagedType.I4)]
        public int Plu_Call_Low;
        [MarshalAs(UnmanagedType.I4)]
        public int Plu_Call_Upper;
        [MarshalAs(UnmanagedType.I4)]
        public int Apc_Date;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] Ethernet_Addr;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] Ip_Addr;
        [MarshalAs(UnmanagedType.I4)]
        public int Thermal_Hd_Usage_Ctr;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] Version_Num_Main;
        [MarshalAs(UnmanagedType.I4)]
        public int Number_Plu;
        [MarshalAs(UnmanagedType.I4)]
        public int Ram_Size;
        [MarshalAs(UnmanagedType.I4)]
        public int Preset_Group;
        [MarshalAs(UnmanagedType.I4)]
        public int Rct_Sp;
        [MarshalAs(UnmanagedType.I4)]
        public int Program_Update_Chk;
        [MarshalAs(UnmanagedType.I4)]
        public int Mainboard_Type;
        [MarshalAs(UnmanagedType.I4)]
        public int Plu_Remain;
        [MarshalAs(UnmanagedType.I4)]
        public int Data_Update_Date;
        [MarshalAs(UnmanagedType.I4)]
        public int Data_Update_Time;
        /// <summary>
        /// A new struct has null arrays. This allocates each one at exactly its SizeConst length
        /// (10, 16, 12, 12, 4), so the managed copy matches the inline buffers before it is passed
        /// to ReadScaleData.
        /// </summary>
        public void Initialize()
        {
            T_Bar_Fix_L_Data = new byte[10];
            Last_Act_Date = new byte[16];
            Ethernet_Addr = new byte[12];
            Ip_Addr = new byte[12];
            Version_Num_Main = new byte[4];
        }
    }

    /// <summary>
    /// Thin static wrapper that keeps no state, so the caller holds the sock value and must release
    /// it with Disconnect.
    /// </summary>
    public class DllCall
    {
        /// <summary>
        /// The string parameter has no MarshalAs or CharSet, so it is marshalled with the DllImport
        /// default ANSI conversion.
        /// </summary>
        [DllImport("SMScaleAPI.dll", EntryPoint = "ConnectScale", CallingConvention = CallingConvention.StdCall)]
        public static extern int Connect(string IPAddr, int Port);
        [DllImport("SMScaleAPI.dll", EntryPoint = "CloseConnect", CallingConvention = CallingConvention.StdCall)]
        public static extern int Disconnect(int sock);

        /// <summary>
        /// EntryPoint maps the C# name to a differently named export; declarations without
        /// EntryPoint, such as SendMainGroup, bind to the export with the same name as the method.
        /// </summary>
        [DllImport("SMScaleAPI.dll", EntryPoint = "DelPluFile", CallingConvention = CallingConvention.StdCall)]
        public static extern int DelAllPlus(int sock);

        [DllImport("SMScaleAPI.dll", EntryPoint = "SendLPlu", CallingConvention = CallingConvention.StdCall)]
        public static extern int SendLabelPLU(int sock, ref PluFIle PLUData);

        [DllImport("SMScaleAPI.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int SendMainGroup(int sock, ref MGFile MGData);

        [DllImport("SMScaleAPI.dll", EntryPoint = "DelMGFile", CallingConvention = CallingConvention.StdCall)]
        public static extern int DelAllMGs(int sock);

        [DllImport("SMScaleAPI.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int SendDepartment(int sock, ref DeptFile DeptData);

        [DllImport("SMScaleAPI.dll", EntryPoint = "DelDeptFile", CallingConvention = CallingConvention.StdCall)]
        public static extern int DelAllDepts(int sock);

        /// <summary>
        /// RecordNo selects which stored record the native side copies into the ref argument; the
        /// int result is returned unchanged to the caller.
        /// </summary>
        [DllImport("SMScaleAPI.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ReadPLUTTLTrans(int sock, int RecordNo, ref PLUTotalTranFile plutransitem);

        [DllImport("SMScaleAPI.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int DelPLUTTLTrans(int sock, int RecordNo);

        [DllImport("SMScaleAPI.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ReadReceiptTotal(int sock, int RecordNo, ref ReceiptTotal plutransitem);

        [DllImport("SMScaleAPI.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ReadReceiptDetail(int sock, int RecordNo, ref ReceiptDetail plutransitem);

        [DllImport("SMScaleAPI.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int DelReceiptDetailRD(int sock, int RecordNo);

        [DllImport("SMScaleAPI.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int DelReceiptTotalRD(int sock, int RecordNo);

        [DllImport("SMScaleAPI.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ReadStock(int sock, int RecordNo, ref StockOperation stockdata);

        [DllImport("SMScaleAPI.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int DelStockRD(int sock, int RecordNo);

        [DllImport("SMScaleAPI.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int SyncDateTime(int sock);

        [DllImport("SMScaleAPI.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int SendFlexiBarcode(int sock, ref FlexiBarcode barcodedata);

        [DllImport("SMScaleAPI.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int SendPresetKey(int sock, ref PresetKey pskdata);

        [DllImport("SMScaleAPI.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int DelPSKFile(int sock);

        /// <summary>
        /// Call Initialize on the ScaleDataFile first so its byte arrays have their declared
        /// lengths.
        /// </summary>
        [DllImport("SMScaleAPI.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ReadScaleData(int sock, int RecordNo, ref ScaleDataFile scaleDatafile);
    }
}
