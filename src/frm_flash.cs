/*
 * A borderless topmost splash form that shows the program version when SysVar.sVersion is not
 * empty.
 */
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 启动画面：程序启动、检测本地数据库连接时显示
    /// </summary>
    public partial class frm_flash : Form
    {
        public frm_flash()
        {
            InitializeComponent();
            if (SysVar.sVersion != "") lblVersion.Text = SysVar.sVersion;
        }
    }
}
