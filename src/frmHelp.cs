/*
 * Shows the cashier shortcut keys: the constructor copies each row of aKeys into a two-column list
 * view, and the close button confirms through DoOK.
 */
using System;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 快捷键帮助：收银界面的按键及其功能
    /// </summary>
    public partial class frmHelp : BaseLib.BaseForm
    {
        /// <summary>
        /// Each row is {key, description}; adding a row here adds it to the list, since the loop
        /// counts rows with GetLength(0).
        /// </summary>
        static readonly string[,] aKeys =
        {
            { "Enter", "输入商品编码/条码后回车录入商品；空输入回车结算" },
            { "Esc", "退出" },
            { "F1", "快捷键帮助" },
            { "F2", "整单退货" },
            { "F3", "单品退货" },
            { "F4", "赠品" },
            { "F5", "商品查询" },
            { "F6", "取消整单" },
            { "F7", "会员" },
            { "F8", "打开钱箱" },
            { "F9", "现金结算" },
            { "F10", "会员卡结算" },
            { "F11", "挂单" },
            { "F12", "取单" },
            { "Insert", "其他功能" },
            { "Delete", "删除当前行" },
            { "PageUp", "交班" },
            { "PageDown", "选择营业员" },
            { "Home", "修改单价" },
            { "End", "修改金额" },
            { "*", "修改数量" },
            { "/", "单品折扣" },
            { "=", "整单折扣" },
            { "+", "重打小票" },
            { "↑ / ↓", "上一行 / 下一行" },
            { "Ctrl+F5", "总部库存查询" },
            { "Ctrl+F6", "联机/脱机切换" },
            { "Ctrl+F7", "会员领取赠品" }
        };

        public frmHelp()
        {
            InitializeComponent();
            for (int i = 0; i < aKeys.GetLength(0); i++)
            {
                // Items.Add returns the new item, whose text fills the key column; SubItems.Add
                // fills the function column.
                lvwHelp.Items.Add(aKeys[i, 0]).SubItems.Add(aKeys[i, 1]);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DoOK();
        }
    }
}
