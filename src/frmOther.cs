using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace POS
{
    /// <summary>
    /// 其他功能：列出各功能及其编号（Commands），输入或选中编号后确定，txtKey 为所选编号
    /// </summary>
    public partial class frmOther : BaseLib.BaseForm
    {
        static readonly Dictionary<Commands, string> dicName = new Dictionary<Commands, string>
        {
            { Commands.SalesPrice, "商品售价查询" }, { Commands.EmployeeSel, "选择营业员" },
            { Commands.ClassTo, "交班" }, { Commands.HelpFrm, "快捷键帮助" },
            { Commands.BackAll, "整单退货" }, { Commands.BackOne, "单品退货" },
            { Commands.CalcLargess, "计算赠品" }, { Commands.GetGoods, "商品查询" },
            { Commands.GetVipData, "会员查询" }, { Commands.OpenCashBox, "打开钱箱" },
            { Commands.BalCash, "现金结算" }, { Commands.GetPresentVIP, "会员领取赠品" },
            { Commands.SetHandBill, "挂单" }, { Commands.GetHandBill, "取单" },
            { Commands.StatusFrm, "刷新状态栏" }, { Commands.GridPosFrm, "数据网格设置" },
            { Commands.StockSale, "总部库存查询" }, { Commands.PosDataView, "当日销售统计" },
            { Commands.SundriesStore, "物品寄存管理" }, { Commands.PrintClassBill, "补打交班单" },
            { Commands.PosBillReturn, "补打小票" }
        };

        public frmOther()
        {
            InitializeComponent();
            foreach (Commands cmd in Enum.GetValues(typeof(Commands)))
            {
                ListViewItem item = lvwFunc.Items.Add(((int)cmd).ToString());
                item.SubItems.Add(dicName.ContainsKey(cmd) ? dicName[cmd] : cmd.ToString());
            }
        }

        protected override void FormShowed(object sender, EventArgs e)
        {
            base.FormShowed(sender, e);
            txtKey.Focus();
        }

        public override void DoOK()
        {
            int iID;
            if (!int.TryParse(txtKey.Text.Trim(), out iID) || !Enum.IsDefined(typeof(Commands), iID))
            {
                lbMsg.Text = "没有该功能编号！";
                txtKey.SelectAll();
                txtKey.Focus();
                return;
            }
            txtKey.Text = iID.ToString();
            base.DoOK();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DoOK();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void lvwFunc_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwFunc.SelectedItems.Count > 0)
                txtKey.Text = lvwFunc.SelectedItems[0].Text;
        }

        private void lvwFunc_DoubleClick(object sender, EventArgs e)
        {
            if (lvwFunc.SelectedItems.Count > 0) DoOK();
        }

        private void txtKey_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;
                DoOK();
            }
        }
    }
}
