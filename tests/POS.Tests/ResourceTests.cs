/*
 * Loads four forms and checks that each one's designer resources are present at runtime. Two forms
 * must show a keypad background image. The other two must hold an image list whose two tree icons
 * come back by their keys in order.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using POS;
using Xunit;

namespace POS.Tests
{
    // 窗口的设计器资源（.resx 编进程序集）：小键盘的背景图、分类树的关闭/打开文件夹图标
    public class ResourceTests
    {
        [Fact]
        public void FormsLoadTheirDesignerImages()
        {
            // Each form is disposed right after its check. The search is recursive and Single()
            // fails unless exactly one control has that name.
            foreach (Form frm in new Form[] { new frmSelVipUser(0), new frmPrintClassBill() })
                using (frm)
                    Assert.NotNull(frm.Controls.Find("ksKeyBoard1", true).Single().BackgroundImage);

            foreach (Form frm in new Form[] { new frmSelLargessPack(), new frmStockTotalTime() })
                using (frm)
                {
                    // The image list is a private designer field, so it is read by reflection.
                    ImageList il = (ImageList)frm.GetType().GetField("imageList1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
                    Assert.Equal(new[] { "tree01.png", "tree02.png" }, il.Images.Keys.Cast<string>());
                    Assert.Equal(16, il.Images[1].Width);
                }
        }
    }
}
