using System;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLib
{
    /// <summary>
    /// 屏幕小键盘：数字、小数点、退格、清除、确定。按键输入到 InputControl，没有指定时输入到窗口当前的文本框；
    /// 确定执行窗口的 DoOK
    /// </summary>
    public class KsKeyBoard : UserControl
    {
        /// <summary>输入的文本框</summary>
        public TextBox InputControl { get; set; }

        public KsKeyBoard()
        {
            TableLayoutPanel tbl = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4, RowCount = 4, BackColor = Color.Transparent };
            for (int i = 0; i < 4; i++)
            {
                tbl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25));
                tbl.RowStyles.Add(new RowStyle(SizeType.Percent, 25));
            }
            string[] keys = { "7", "8", "9", "退格", "4", "5", "6", "清除", "1", "2", "3", "确定", "0", "00", "." };
            for (int i = 0; i < keys.Length; i++)
            {
                KeyButton btn = new KeyButton { Text = keys[i], Dock = DockStyle.Fill, Margin = new Padding(3), Font = new Font(Font.FontFamily, 16, FontStyle.Bold) };
                btn.Click += Key_Click;
                tbl.Controls.Add(btn, i % 4, i / 4);
                if (keys[i] == "确定") tbl.SetRowSpan(btn, 2);
            }
            Controls.Add(tbl);
            Size = new Size(405, 294);
        }

        private void Key_Click(object sender, EventArgs e)
        {
            string sKey = ((Button)sender).Text;
            if (sKey == "确定")
            {
                BaseLib.BaseForm frm = FindForm() as BaseLib.BaseForm;
                if (frm != null) frm.DoOK();
                return;
            }
            TextBoxBase txt = GetInput();
            if (txt == null) return;
            if (sKey == "清除")
            {
                txt.Clear();
            }
            else if (sKey == "退格")
            {
                if (txt.SelectionLength == 0 && txt.SelectionStart > 0) txt.Select(txt.SelectionStart - 1, 1);
                txt.SelectedText = "";
            }
            else
            {
                txt.SelectedText = sKey;
            }
            txt.Focus();
        }

        // InputControl，没有时为窗口当前获得焦点的文本框
        private TextBoxBase GetInput()
        {
            if (InputControl != null) return InputControl;
            Control c = FindForm();
            while (c is ContainerControl && ((ContainerControl)c).ActiveControl != null)
                c = ((ContainerControl)c).ActiveControl;
            return c as TextBoxBase;
        }

        // 不取得焦点的按键，按下时焦点留在文本框
        private class KeyButton : Button
        {
            public KeyButton()
            {
                SetStyle(ControlStyles.Selectable, false);
            }
        }
    }
}
