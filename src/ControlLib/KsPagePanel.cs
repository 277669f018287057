using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLib
{
    /// <summary>
    /// 分页容器：把一组控件(各自保持大小)在客户区里从左到右、从上到下排开，放不下的排到下一页，一次只显示一页
    /// </summary>
    public class KsPagePanel : UserControl
    {
        private List<Control> items = new List<Control>();
        private readonly List<int> pageStarts = new List<int>();   // 每页第一个控件的序号
        private int iPageIndex;

        /// <summary>
        /// 放入要分页显示的控件，显示第一页
        /// </summary>
        public void SetItems(List<Control> items)
        {
            SuspendLayout();
            foreach (Control c in this.items)
            {
                if (!items.Contains(c)) Controls.Remove(c);
            }
            this.items = new List<Control>(items);
            foreach (Control c in this.items)
            {
                if (c.Parent != this) Controls.Add(c);
            }
            ResumeLayout(false);
            ArrangeItems();
            ShowPage(0);
        }

        public void FirstPage()
        {
            ShowPage(0);
        }

        public void PrePage()
        {
            if (iPageIndex > 0) ShowPage(iPageIndex - 1);
        }

        public void NextPage()
        {
            if (iPageIndex < pageStarts.Count - 1) ShowPage(iPageIndex + 1);
        }

        public void EndPage()
        {
            ShowPage(pageStarts.Count - 1);
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            if (items.Count == 0) return;
            int iFirst = pageStarts.Count > 0 ? pageStarts[iPageIndex] : 0;   // 改变大小后仍显示原来本页第一个控件所在的页
            ArrangeItems();
            int iPage = 0;
            while (iPage + 1 < pageStarts.Count && pageStarts[iPage + 1] <= iFirst) iPage++;
            ShowPage(iPage);
        }

        // 按客户区大小排出每个控件的位置和所在页
        private void ArrangeItems()
        {
            pageStarts.Clear();
            Rectangle rc = DisplayRectangle;
            int x = rc.Left, y = rc.Top, iRowHeight = 0;
            for (int i = 0; i < items.Count; i++)
            {
                Control c = items[i];
                int w = c.Width + c.Margin.Horizontal, h = c.Height + c.Margin.Vertical;
                if (x > rc.Left && x + w > rc.Right)
                {
                    x = rc.Left;
                    y += iRowHeight;
                    iRowHeight = 0;
                }
                if (i == 0 || (y > rc.Top && y + h > rc.Bottom))
                {
                    pageStarts.Add(i);
                    x = rc.Left;
                    y = rc.Top;
                    iRowHeight = 0;
                }
                c.Location = new Point(x + c.Margin.Left, y + c.Margin.Top);
                x += w;
                if (h > iRowHeight) iRowHeight = h;
            }
        }

        private void ShowPage(int iPage)
        {
            if (pageStarts.Count == 0) return;
            if (iPage < 0) iPage = 0;
            if (iPage >= pageStarts.Count) iPage = pageStarts.Count - 1;
            iPageIndex = iPage;
            int iStart = pageStarts[iPage];
            int iEnd = iPage + 1 < pageStarts.Count ? pageStarts[iPage + 1] : items.Count;
            for (int i = 0; i < items.Count; i++)
            {
                items[i].Visible = i >= iStart && i < iEnd;
            }
        }
    }
}
