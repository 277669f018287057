// 临时脚手架: 仅为编译, 逐步由正式代码取代后删除
using System; using System.Data; using System.Data.SqlClient; using System.Collections.Generic;
using WinForms = System.Windows.Forms; using Collections = System.Collections; using Drawing = System.Drawing; using ComponentModel = System.ComponentModel;

namespace POS {
public enum CustomerDispiayType {
    Change,
    Price,
    Recive,
    Total,
}
public partial class CustomerDisplay {
    public CustomerDisplay(string portName, int baudRate, string stopBits, int dataBits) { }
    public POS.CustomerDispiayType DispiayType;
    public void DisplayData(string p0) { }
}
public partial class GetHardwareInfo {
    public string GetCpuID() { throw new System.NotImplementedException(); }
    public string GetDiskSerialNumber() { throw new System.NotImplementedException(); }
}
public partial class SysPrint {
    public void OpenCashbox() { }
    public void PrintMallBill(int p0, bool p1) { }
    public void SetPrinClass(DataTable p0, int p1, string p2) { }
    public void setPrinDataPos(string billNo, bool openCashBox) { }
    public void SetPrinMemberDeposit(string p0, int p1) { }
}
}
namespace ControlLib {
public partial class KsButton : System.Windows.Forms.UserControl {
    public string ButtonText;
}
public partial class KsDataPage : System.Windows.Forms.UserControl {
    public int Count;
    public int GoIndex;
    public void isEnable() { }
    public int PageCount;
    public int PageIndex;
    public int PageSize;
    public Action RefreshData;
}
public partial class KsKeyBoard : System.Windows.Forms.UserControl {
    public WinForms.TextBox InputControl;
}
public partial class KsPagePanel : System.Windows.Forms.UserControl {
    public void EndPage() { }
    public void FirstPage() { }
    public void NextPage() { }
    public void PrePage() { }
    public void SetItems(System.Collections.Generic.List<System.Windows.Forms.Control> items) { }
}
}
namespace Loading {
public partial class OpaqueCommand {
    public void HideOpaqueLayer() { }
    public void ShowOpaqueLayer(WinForms.Panel p0, int p1, bool p2) { }
}
}
namespace POS.Properties {
public partial class Resources {
    public static Drawing.Image Btn1;
    public static Drawing.Image Login;
    public static Drawing.Image LoginB;
}
}
