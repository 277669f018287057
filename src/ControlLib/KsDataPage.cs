using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLib
{
    /// <summary>
    /// 分页条：首页、上一页、下一页、末页、转到第几页；换页后调用 RefreshData 重新取这一页的数据
    /// </summary>
    public class KsDataPage : UserControl
    {
        private readonly Button btnFirst = new Button();
        private readonly Button btnPre = new Button();
        private readonly Button btnNext = new Button();
        private readonly Button btnEnd = new Button();
        private readonly Label lblInfo = new Label();
        private readonly TextBox txtGo = new TextBox();
        private readonly Button btnGo = new Button();

        /// <summary>当前页(从 1 开始)</summary>
        [DefaultValue(1)]
        public int PageIndex { get; set; } = 1;
        /// <summary>每页行数</summary>
        [DefaultValue(20)]
        public int PageSize { get; set; } = 20;
        /// <summary>总页数</summary>
        [DefaultValue(0)]
        public int PageCount { get; set; }
        /// <summary>总行数</summary>
        [DefaultValue(0)]
        public int Count { get; set; }
        /// <summary>换页后取数据</summary>
        [Browsable(false)]
        public Action RefreshData { get; set; }

        /// <summary>转到框里的页号(空或不是数字时为 0)</summary>
        [DefaultValue(0)]
        public int GoIndex
        {
            get
            {
                int i;
                return int.TryParse(txtGo.Text.Trim(), out i) ? i : 0;
            }
            set { txtGo.Text = value > 0 ? value.ToString() : ""; }
        }

        public KsDataPage()
        {
            FlowLayoutPanel pnl = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
            int iTab = 0;
            foreach (Control c in new Control[] { btnFirst, btnPre, btnNext, btnEnd, lblInfo, txtGo, btnGo })
            {
                c.Margin = new Padding(2, 2, 2, 0);
                c.TabIndex = iTab++;
                pnl.Controls.Add(c);
            }
            SetButton(btnFirst, "首页", (s, e) => GoPage(1));
            SetButton(btnPre, "上一页", (s, e) => GoPage(PageIndex - 1));
            SetButton(btnNext, "下一页", (s, e) => GoPage(PageIndex + 1));
            SetButton(btnEnd, "末页", (s, e) => GoPage(PageCount));
            SetButton(btnGo, "转到", (s, e) => GoPage(GoIndex));
            lblInfo.AutoSize = false;
            lblInfo.Size = new Size(170, 25);
            lblInfo.TextAlign = ContentAlignment.MiddleCenter;
            txtGo.Width = 40;
            txtGo.Margin = new Padding(2, 4, 2, 0);
            txtGo.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) GoPage(GoIndex); };
            Controls.Add(pnl);
            Size = new Size(553, 31);
            isEnable();
        }

        /// <summary>
        /// 按当前页和总页数设置各按钮能否使用，显示页数和行数
        /// </summary>
        public void isEnable()
        {
            btnFirst.Enabled = PageIndex > 1;
            btnPre.Enabled = PageIndex > 1;
            btnNext.Enabled = PageIndex < PageCount;
            btnEnd.Enabled = PageIndex < PageCount;
            btnGo.Enabled = PageCount > 1;
            txtGo.Enabled = PageCount > 1;
            lblInfo.Text = string.Format("第 {0}/{1} 页  共 {2} 条", PageCount == 0 ? 0 : PageIndex, PageCount, Count);
        }

        private void GoPage(int iPage)
        {
            if (iPage < 1 || iPage > PageCount || iPage == PageIndex) return;
            PageIndex = iPage;
            if (RefreshData != null) RefreshData();
            isEnable();
        }

        private static void SetButton(Button btn, string sText, EventHandler click)
        {
            btn.Text = sText;
            btn.Size = new Size(62, 25);
            btn.Click += click;
        }
    }
}
