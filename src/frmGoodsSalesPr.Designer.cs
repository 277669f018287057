namespace POS
{
    partial class frmGoodsSalesPr
    {
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dateStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.colAdjPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSpPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSpEnd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).BeginInit();
            this.SuspendLayout();
            // 
            // colAdjPrice
            // 
            this.colAdjPrice.DataPropertyName = "VSPMx_ndj";
            this.colAdjPrice.DefaultCellStyle = this.priceStyle;
            this.colAdjPrice.HeaderText = "调价";
            this.colAdjPrice.Name = "colAdjPrice";
            this.colAdjPrice.ReadOnly = true;
            this.colAdjPrice.Width = 80;
            // 
            // colSpPrice
            // 
            this.colSpPrice.DataPropertyName = "mSp_Price";
            this.colSpPrice.DefaultCellStyle = this.priceStyle;
            this.colSpPrice.HeaderText = "促销价";
            this.colSpPrice.Name = "colSpPrice";
            this.colSpPrice.ReadOnly = true;
            this.colSpPrice.Width = 80;
            // 
            // colSpEnd
            // 
            dateStyle.Format = "yyyy-MM-dd HH:mm";
            this.colSpEnd.DataPropertyName = "mTime_End";
            this.colSpEnd.DefaultCellStyle = dateStyle;
            this.colSpEnd.HeaderText = "促销截止";
            this.colSpEnd.Name = "colSpEnd";
            this.colSpEnd.ReadOnly = true;
            this.colSpEnd.Width = 140;
            // 
            // gridList
            // 
            this.gridList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colAdjPrice,
            this.colSpPrice,
            this.colSpEnd});
            // 
            // frmGoodsSalesPr
            // 
            this.ClientSize = new System.Drawing.Size(1100, 550);
            this.Name = "frmGoodsSalesPr";
            this.Text = "商品售价查询";
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridViewTextBoxColumn colAdjPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSpPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSpEnd;
    }
}
