/*
 * A point-of-sale dialog for selling a bundle. It loads the bundle definition for the current
 * store and the code in sCodeBar, keeping only headers whose date range covers the current time,
 * and shows its category, brand and product requirements in gridPack while the sold lines collect
 * in gridPos. On load, each product-level requirement is added as a sale line at its full
 * quantity, and the matching dtPack rows start fully counted. Each scanned code is then matched to
 * a requirement by product, then category, then brand, and that requirement's FGetQty/FNotQty
 * counters move as lines are added, re-quantified or deleted. Confirming succeeds only when no
 * requirement has an unscanned quantity left, and the sale lines stay in binDetail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using BaseLib;


namespace POS
{
    /// <summary>
    /// 销售优惠
    /// </summary>
    public class frmSelLargessPack : BaseForm
    {
        private System.Windows.Forms.Panel pnlTool;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// Public, so code outside the form can read or set the entry box.
        /// </summary>
        public System.Windows.Forms.TextBox txtKey;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox grbGet;
        private System.Windows.Forms.DataGridView gridPack;
        private System.Windows.Forms.BindingSource binPack;
        private System.Windows.Forms.Button btnYes;
        /// <summary>
        /// Public, so the sale lines built here can still be reached after the dialog closes;
        /// BindGets gives it its table.
        /// </summary>
        public System.Windows.Forms.BindingSource binDetail;
        private System.Windows.Forms.DataGridView gridPos;
        private System.Windows.Forms.DataGridViewTextBoxColumn mEntryNO;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn ggxh;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFActualPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFDiscount;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFActualAmount;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFDisAmount;
        private System.Windows.Forms.DataGridViewTextBoxColumn mFReduceAmount;
        private System.Windows.Forms.Button btnQty;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.DataGridViewTextBoxColumn FPackCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn FPackName;
        private System.Windows.Forms.DataGridViewTextBoxColumn FClassNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn FClassName;
        private System.Windows.Forms.DataGridViewTextBoxColumn PLMxprdj;
        private System.Windows.Forms.DataGridViewTextBoxColumn PLMxPrje;
        private System.Windows.Forms.DataGridViewTextBoxColumn PLMxprsl;
        private System.Windows.Forms.DataGridViewTextBoxColumn FGetQty;
        private System.Windows.Forms.DataGridViewTextBoxColumn FNotQty;
        /// <summary>
        /// Bundle code put into sqlStr as FPackCode. It must be set before the form loads, because
        /// BindPack reads it in the Load handler.
        /// </summary>
        public string sCodeBar = "";
        /// <summary>
        /// Chooses the price column. Empty means PLMxprdj and anything else means PLMxPrje, both
        /// for scanned lines and for lines added at load.
        /// </summary>
        public string sMemberNum = "";
        /// <summary>
        /// Requirement rows of the loaded bundle, one per detail entry, carrying the running
        /// FGetQty and FNotQty counters. BindPack fills it, each scan, quantity change and deletion
        /// updates it in place, and btnYes_Click sums it.
        /// </summary>
        private DataTable dtPack = null;


        /// <summary>
        /// Formatted with {0} = store ID and {1} = bundle code. It finds the header ID and fills a
        /// temp table with that header's details. Category rows (mFDataType 0) and brand rows (1)
        /// start with FGetQty 0 and FNotQty equal to PLMxprsl. Product rows (3) start with FGetQty
        /// already equal to PLMxprsl and FNotQty 0, matching the lines AddDataRow_Auto adds. The
        /// final join is limited to that one header, because the temp table holds only its entries.
        /// </summary>
        private string sqlStr = @"Declare @MInterID int 
                Select @MInterID = KInterID from pr_largessK 
                where (PLtype = 93) and FSaleType = 0 and (PLKshbz = 1) and (BeginDate <= GETDATE()) AND 
                (GETDATE() <= EndDate) and (PLstate = 1) and (PLstID = {0}) and FPackCode ='{1}'
  	            SELECT dbo.Pr_LargessMx.MEntryID, dbo.Pr_LargessMx.MFitemID, '商品分类' as FNumber, 
	            dbo.ProductLb.lb_zdm as FCode,dbo.ProductLb.lb_mc as FName,
                Convert(Decimal(18,4),0) as FGetQty,dbo.Pr_LargessMx.PLMxprsl as FNotQty
	            INTO #DataMx FROM  dbo.Pr_LargessMx INNER JOIN
                      dbo.ProductLb ON dbo.Pr_LargessMx.MFitemID = dbo.ProductLb.LB_ID
	            WHERE  (dbo.Pr_LargessMx.mFDataType = 0) AND (dbo.Pr_LargessMx.MInterID = @MInterID)
	            insert into #DataMx(MEntryID,MFitemID,FNumber,FCode,FName,FGetQty,FNotQty) 	
	            SELECT dbo.Pr_LargessMx.MEntryID, dbo.Pr_LargessMx.MFitemID, '商品品牌' as FNumber, 
	            dbo.ProductBrand.PrBZDM as FCode, dbo.ProductBrand.PrBName,
                0 as FGetQty,dbo.Pr_LargessMx.PLMxprsl as FNotQty
	            FROM dbo.Pr_LargessMx INNER JOIN
                  dbo.ProductBrand ON dbo.Pr_LargessMx.MFitemID = dbo.ProductBrand.PrB_ID
	            WHERE (dbo.Pr_LargessMx.mFDataType = 1) AND (dbo.Pr_LargessMx.MInterID = @MInterID)		
	            insert into #DataMx(MEntryID,MFitemID,FNumber,FCode,FName,FGetQty,FNotQty) 
				SELECT dbo.Pr_LargessMx.MEntryID, dbo.Pr_LargessMx.MFitemID, '商品' as FNumber, 
				dbo.ProductK.FNumber AS FCode, dbo.ProductK.prmc,
                dbo.Pr_LargessMx.PLMxprsl as FGetQty,0 as FNotQty
				FROM  dbo.Pr_LargessMx INNER JOIN
				  dbo.ProductK ON dbo.Pr_LargessMx.MFitemID = dbo.ProductK.FItemID INNER JOIN
				  dbo.ProductUnit ON dbo.ProductK.UnitID = dbo.ProductUnit.FUnitID
				WHERE (dbo.Pr_LargessMx.mFDataType = 3) AND (dbo.Pr_LargessMx.MInterID = @MInterID)	
	            Select a.KInterID,a.FPackCode,a.FPackName,b.mF_Przdm,b.MFitemID,b.PLMxprdj,b.PLMxprsl,
	            b.PLMxPrje,b.mFDataType,c.*  FROM dbo.Pr_LargessK AS a INNER JOIN
	              dbo.Pr_LargessMx AS b ON a.KInterID = b.MInterID INNER JOIN
	              #DataMx AS c ON b.MEntryID = c.MEntryID
	            drop table #DataMx";

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmSelLargessPack()
        {
            InitializeComponent();
            // Pr_PosMx carries many more columns than the grid lists, and this keeps the extra
            // ones out of view.
            this.gridPos.AutoGenerateColumns = false;
        }

        private void BindPack()
        {
            // Single quotes in the bundle code are doubled so the value stays inside its SQL
            // string literal. The store ID comes from SysVar.iStockID.
            string sSql = string.Format(sqlStr, SysVar.iStockID, sCodeBar == null ? null : sCodeBar.Replace("'", "''"));
            // dtPack is replaced on each call, so any earlier counters are lost.
            dtPack = DataHelperLocal.GetDataTable(sSql);
            gridPack.DataSource = null;   //换了数据表，表格重新绑定（Mono 下才显示内容）
            binPack.DataSource = dtPack;
            gridPack.DataSource = binPack;
        }

        private void BindGets()
        {
            // Used for its column layout. a.* plus the joined item, category and unit columns give
            // binDetail the fields that AddDataRow, AddDataRow_Auto and btnQty_Click write, such
            // as mFQty, mlb_ID and mPrB_ID.
            string sSql = @"select a.*,b.FNumber as mFNumber,b.prmc as mFName,b.prtm as mFCode,c.lb_mc,b.ggxh,d.UnitName as mUnitName,b.lsj,b.mPrB_ID 
                           from dbo.Pr_PosMx a 
                           inner join ProductK b
                           on a.mFItemID = b.FItemID
                           inner join ProductLb c
                           on b.prlbID = c.LB_ID
                           inner join ProductUnit d
                           on b.UnitID = d.FUnitID
                           where a.MInterID = 0";
            DataTable dtUnit = DataHelperLocal.GetDataTable(sSql);
            gridPos.DataSource = null;   //换了数据表，表格重新绑定（Mono 下才显示内容）
            binDetail.DataSource = dtUnit;
            gridPos.DataSource = binDetail;

        }

        protected override void FormShowed(object sender, EventArgs e)
        {
            base.FormShowed(sender, e);
        }
        
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The prompt appears whenever binDetail holds rows, and that includes lines added
            // automatically at load, not only scanned ones.
            DataTable dt = (DataTable)binDetail.DataSource;
            if (dt.Rows.Count > 0)
            {
                if (MessageBox.Show("有扫描的数据，确定要取消?", "请问：", 
                    MessageBoxButtons.OKCancel,MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    return;
                }
            }
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
       
        private void gridList_KeyDown(object sender, KeyEventArgs e)
        {
            // Marks Enter as handled so the grid does not act on it.
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
            }
        }

        private void frmSelLargess_Load(object sender, EventArgs e)
        {
            // The order matters: AddDataRow_Auto reads the dtPack that BindPack loads and adds
            // rows to the table that BindGets gives binDetail.
            BindPack();
            BindGets();
            AddDataRow_Auto();
        }

        private void getDataSel(string sCode)
        {
            // With no requirement rows the bundle code matched nothing, so no scan can be counted.
            if (dtPack.Rows.Count == 0)
            {
                MessageBox.Show("打包明细设置不存在!");
                txtKey.SelectAll();
                txtKey.Focus();
                return;
            }
            // Matches the entered text against either the item number or the barcode, only for
            // items with isuse above 0. When several items match, the first row is used.
            string sSql = @"SELECT a.FItemID, a.Przdm, a.FNumber, a.prtm, a.prmc, a.ggxh, a.UnitXS, a.mPrB_ID, a.prlbID
                    FROM dbo.ProductK AS a INNER JOIN dbo.ProductUnit AS b ON a.UnitID = b.FUnitID
                    WHERE ((a.FNumber = '{0}') OR (a.prtm = '{0}')) AND (a.isuse > 0)";
            sSql = string.Format(sSql, sCode.Replace("'", "''"));
            DataTable dt = DataHelperLocal.GetDataTable(sSql);
            if (dt.Rows.Count == 0)
            {
                MessageBox.Show("该条码的商品不存在!");
                txtKey.SelectAll();
                txtKey.Focus();
                return;
            }

            DataRow dr = dt.Rows[0];
            int iFItemID = CommFunc.ConvertDBNullToInt32(dr["FItemID"]);
            // Tries the requirement types from most to least specific: a product row for the item
            // ID, then a category row for its prlbID, then a brand row for its mPrB_ID. Example:
            // an item with no product row, whose category has a type 0 row, is counted against
            // that category row.
            DataRow[] drArr = dtPack.Select("mFDataType = 3 and MFitemID=" + iFItemID);
            if (drArr.Length == 0)
            {
                iFItemID = CommFunc.ConvertDBNullToInt32(dr["prlbID"]);
                drArr = dtPack.Select("mFDataType = 0 and MFitemID=" + iFItemID);
            }
            if (drArr.Length == 0)
            {
                iFItemID = CommFunc.ConvertDBNullToInt32(dr["mPrB_ID"]);
                drArr = dtPack.Select("mFDataType = 1 and MFitemID=" + iFItemID);
            }
             
            // Only the first matching requirement row is counted.
            if (drArr.Length > 0)
            {
                DataRow drp = drArr[0];
                // A type 3 match is normally refused by getDataSelQty, because those rows start
                // with FGetQty equal to PLMxprsl.
                bool b = getDataSelQty(drp, iFItemID,dr["FItemID"].ToString());
                if (!b) return;
            }
            else
            {
                MessageBox.Show("此商品不存在打包内!", "提示");
                txtKey.SelectAll();
                txtKey.Focus();
                return;

            }
            // After a successful add the box is cleared for the next scan; the failure paths keep
            // the text selected instead.
            txtKey.Text = "";
            txtKey.SelectAll();
            txtKey.Focus();
        }

        private bool getDataSelQty(DataRow drp, int iFItemID,string sGoodsID)
        {
            decimal fPrice = -1;
            // Refuses once the requirement is full. Example: with PLMxprsl 3 and FGetQty 3, the
            // test 3 <= 3 refuses the scan. With FGetQty 2 the scan is accepted, FGetQty becomes 3
            // and FNotQty 0.
            if (CommFunc.ConvertDBNullToDecimal(drp["PLMxprsl"]) <= CommFunc.ConvertDBNullToDecimal(drp["FGetQty"]))
            {
                MessageBox.Show("此商品数量已超过限定!", "提示");
                txtKey.SelectAll();
                txtKey.Focus();
                return false;
            }

            drp.BeginEdit();
            drp["FGetQty"] = CommFunc.ConvertDBNullToDecimal(drp["FGetQty"]) + 1;
            // FNotQty is recomputed from the new FGetQty, so the two always add up to PLMxprsl.
            drp["FNotQty"] = CommFunc.ConvertDBNullToDecimal(drp["PLMxprsl"]) - CommFunc.ConvertDBNullToDecimal(drp["FGetQty"]);
            drp.EndEdit();
            // Without a member number the retail price applies, otherwise the member price.
            if (sMemberNum == "")
            {
                fPrice = CommFunc.ConvertDBNullToDecimal(drp["PLMxprdj"]);
            }
            else
            {
                fPrice = CommFunc.ConvertDBNullToDecimal(drp["PLMxPrje"]);
            }
            // Each scan adds its own sale line of quantity 1, and repeated scans of the same item
            // are not merged. The line carries the bundle header ID from the requirement row.
            return AddDataRow(sGoodsID, 1, fPrice,
                    CommFunc.ConvertDBNullToInt32(drp["KInterID"]));
        }

        /// <summary>
        /// 商品行计数的打包明细类型：有该商品的明细为 3，否则有其分类的为 0，否则品牌 1（同 getDataSel）
        /// </summary>
        private string getPackDatatype(DataRow dr)
        {
            if (dtPack.Select("mFDataType = 3 and MFitemID=" + CommFunc.ConvertDBNullToInt32(dr["mFItemID"])).Length > 0) return "3";
            if (dtPack.Select("mFDataType = 0 and MFitemID=" + CommFunc.ConvertDBNullToInt32(dr["mlb_ID"])).Length > 0) return "0";
            // Brand is the fallback, chosen without a lookup. If no brand row exists either,
            // getChangeQty finds nothing and returns false.
            return "1";
        }

        private bool getChangeQty(string mClassID, string sDatatype, decimal dChangeQty)
        {
            if (dtPack.Rows.Count == 0)
            {
                return false;
            }
            // sDatatype and mClassID are placed into the filter text, so mClassID must be a plain
            // integer string, as both callers produce it with ConvertDBNullToInt32.
            DataRow[] drArr = dtPack.Select("mFDataType = " + sDatatype + " and MFitemID=" + mClassID);

            if (drArr.Length > 0)
            {
                DataRow drp = drArr[0];
                // Only the upper limit is checked. Example: with PLMxprsl 5 and FGetQty 3, a
                // change of +2 gives 5 and is accepted, while +3 gives 6 and is refused. A
                // decrease passes as long as the result stays within PLMxprsl.
                if (CommFunc.ConvertDBNullToDecimal(drp["PLMxprsl"]) <
                    CommFunc.ConvertDBNullToDecimal(drp["FGetQty"])+dChangeQty)
                {
                    return false;
                }
                drp.BeginEdit();
                drp["FGetQty"] = CommFunc.ConvertDBNullToDecimal(drp["FGetQty"]) + dChangeQty;
                drp["FNotQty"] = CommFunc.ConvertDBNullToDecimal(drp["PLMxprsl"]) - CommFunc.ConvertDBNullToDecimal(drp["FGetQty"]);
                drp.EndEdit();
                return true;
            }
            else
            {
                // When no requirement row has that type and ID, callers show the same message as
                // for an exceeded limit.
                return false;
            }
        }

        private bool AddDataRow(string sFItemID, decimal dQty, decimal dPrice, int iKInterID)
        {
            // An empty ID returns false before any query runs.
            if (sFItemID.Length == 0) return false;
            string strSql = "";
            // sFItemID goes into the query as a number literal; the caller passes the FItemID read
            // from ProductK.
            strSql = @"SELECT dbo.ProductK.*, dbo.ProductLb.lb_zdm AS lb_zdm, dbo.ProductLb.lb_mc AS lb_mc, 
                        dbo.ProductLb.lb_jb AS lb_jb, dbo.ProductLb.lb_fl AS lb_fl, 
                        dbo.ProductUnit.UnitName AS UnitName
                        FROM dbo.ProductK INNER JOIN
                        dbo.ProductLb ON dbo.ProductK.prlbID = dbo.ProductLb.LB_ID INNER JOIN
                        dbo.ProductUnit ON dbo.ProductK.UnitID = dbo.ProductUnit.FUnitID where 
                        (dbo.ProductK.isuse > 0) and (dbo.ProductK.FItemID = " + sFItemID + ")";
            DataTable dt = DataHelperLocal.GetDataTable(strSql);
            if (dt.Rows.Count == 0)
            {
                MessageBox.Show("没此商品编码或条码,请检查!", "提示");
                txtKey.SelectAll();
                txtKey.Focus();
                return false;
            }
            else
            {
                SysFunction cf = new SysFunction();
                DataRow drSel = dt.Rows[0];
                // AddNew appends a row to binDetail's table, and binDetail.Count already includes
                // it, so mEntryNO becomes the 1-based position of the new line.
                DataRow dr = ((System.Data.DataRowView)binDetail.AddNew()).Row;
                dr["mEntryNO"] = binDetail.Count;
                dr["mFItemID"] = drSel["FItemID"];
                dr["mFNumber"] = drSel["FNumber"];
                dr["mFCode"] = drSel["prtm"];
                dr["mFName"] = drSel["prmc"];
                dr["ggxh"] = drSel["ggxh"];
                dr["mFUnitID"] = drSel["UnitID"];
                dr["mUnitName"] = drSel["UnitName"];
                dr["mFUnitXS"] = drSel["UnitXS"];
                dr["mF_Przdm"] = drSel["Przdm"];

                dr["mFPOSType"] = 1; //1销售，-1退货
                dr["mFDataType"] = 0; //折扣或赠送
                dr["mFPromType"] = 0; //促销类型;
                dr["mFPrice"] = dPrice;
                dr["mFActualPrice"] = dPrice;
                dr["mFDiscount"] = 1;
                // Stored as text with at most one decimal digit, so 1 becomes "1".
                dr["mFQty"] = dQty.ToString("#.#");
                dr["Mx_UpBz"] = false;
                // mFDis_Count holds the bundle header KInterID, which ties the line to the bundle.
                dr["mFDis_Count"] = iKInterID;

                dr["mlb_ID"] = drSel["prlbID"];
                dr["mPrB_ID"] = drSel["mPrB_ID"];
                // mFAmount is quantity times price, and mFActualAmount passes the same product
                // through GetRealAmountRow. No discount or reduction is recorded. Example: 2 ×
                // 4.50 gives mFAmount 9.00.
                dr["mFActualAmount"] = cf.GetRealAmountRow(dQty * dPrice);
                dr["mFDisAmount"] = 0;
                dr["mFAmount"] = dQty * dPrice;
                dr["mFReduceAmount"] = 0;
                binDetail.Position = binDetail.Count - 1;   //新行为当前行（Mono 的 AddNew 不移到新行，EndEdit 就不提交它）
                binDetail.EndEdit();
                return true;
            }
        }

        private void AddDataRow_Auto()
        {
            SysFunction cf = new SysFunction();
            // Nothing is added when the bundle has no requirement rows.
            if (dtPack.Rows.Count == 0) return;
            // Every dtPack row comes from the same header, so the first row's KInterID identifies
            // it.
            int iKInterID = CommFunc.ConvertDBNullToInt32(dtPack.Rows[0]["KInterID"]);
            // Reloads the product-level (type 3) details of that header, under the same store and
            // date filters as sqlStr, joined to item and unit data.
            string strSql = @"SELECT b.FPackCode, a.MEntryID, a.MInterID, a.mEntryNO, a.MFitemID, a.mF_Przdm, a.MUnit_ID, a.PLMxprsl, 
                    a.PLMxprdj, a.PLMxPrje, a.PLMxspace, a.mFDataType, g.FNumber, g.prtm, g.prmc, g.ggxh, u.UnitName,g.prlbID,g.mPrB_ID,
                    g.Przdm,g.UnitID,g.UnitXS
                    FROM dbo.Pr_LargessMx AS a INNER JOIN
                    dbo.Pr_LargessK AS b ON a.MInterID = b.KInterID INNER JOIN
                    dbo.ProductK AS g ON a.MFitemID = g.FItemID INNER JOIN
                    dbo.ProductUnit AS u ON g.UnitID = u.FUnitID
                    WHERE (b.PLtype = 93) AND (b.PLKshbz = 1) AND (b.BeginDate <= GETDATE()) AND (GETDATE() <= b.EndDate) AND 
                    (b.PLstate = 1) AND (b.PLstID = {0}) AND (b.KInterID = {1}) AND (a.mFDataType = 3)";
            strSql = string.Format(strSql, SysVar.iStockID, iKInterID);
            DataTable dt = DataHelperLocal.GetDataTable(strSql);

            decimal fPrice = 0;
            decimal dQty = 0;
            // Each product detail becomes one sale line at its full PLMxprsl quantity, which is
            // why sqlStr marks those requirement rows as already counted.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow drSel = dt.Rows[i];
                if (sMemberNum == "")
                {
                    fPrice = CommFunc.ConvertDBNullToDecimal(drSel["PLMxprdj"]);
                }
                else
                {
                    fPrice = CommFunc.ConvertDBNullToDecimal(drSel["PLMxPrje"]);
                }
                dQty = CommFunc.ConvertDBNullToDecimal(drSel["PLMxprsl"]);

                DataRow dr = ((System.Data.DataRowView)binDetail.AddNew()).Row;
                // Same numbering as AddDataRow: the count already includes the row just added.
                dr["mEntryNO"] = binDetail.Count;
                dr["mFItemID"] = drSel["MFitemID"];
                dr["mFNumber"] = drSel["FNumber"];
                dr["mFCode"] = drSel["prtm"];
                dr["mFName"] = drSel["prmc"];
                dr["ggxh"] = drSel["ggxh"];
                dr["mFUnitID"] = drSel["UnitID"];
                dr["mUnitName"] = drSel["UnitName"];
                dr["mFUnitXS"] = drSel["UnitXS"];
                dr["mF_Przdm"] = drSel["Przdm"];

                dr["mFPOSType"] = 1; //1销售，-1退货
                dr["mFDataType"] = 0; //折扣或赠送
                dr["mFPromType"] = 0; //促销类型;
                dr["mFPrice"] = fPrice;
                dr["mFActualPrice"] = fPrice;
                dr["mFDiscount"] = 1;
                dr["mFQty"] = dQty.ToString("#.#");
                dr["Mx_UpBz"] = false;
                // Ties each automatic line to the bundle header, as AddDataRow does for scanned
                // lines.
                dr["mFDis_Count"] = iKInterID;
                dr["mlb_ID"] = drSel["prlbID"];
                dr["mPrB_ID"] = drSel["mPrB_ID"];
                dr["mFActualAmount"] = cf.GetRealAmountRow(dQty * fPrice);
                dr["mFDisAmount"] = 0;
                dr["mFAmount"] = dQty * fPrice;
                dr["mFReduceAmount"] = 0;
                binDetail.Position = binDetail.Count - 1;   //新行为当前行（Mono 的 AddNew 不移到新行，EndEdit 就不提交它）
                binDetail.EndEdit();
            }
        }
       
        private void txtKey_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyValue)
            {
                case (int)Keys.Enter:
                    // Enter on an empty box confirms the dialog; any other text is treated as a
                    // scan.
                    if (txtKey.Text.Trim() == "")
                    {
                        this.btnYes_Click(null, null);
                    }
                    else
                    {
                        this.getDataSel(txtKey.Text);
                    }
                    break;
                case (int)Keys.Escape:
                    // Escape is left to frmSelLargess_KeyDown, which sees keys first because the
                    // form has KeyPreview set. Right does nothing.
                    break;
                case (int)Keys.Up:
                    // Up and Down move binDetail's current row, which btnQty_Click and
                    // btnDel_Click act on, while focus stays in the box.
                    binDetail.MovePrevious();
                    break;
                case (int)Keys.Right:
                    break;
                case (int)Keys.Down:
                    binDetail.MoveNext();
                    break;
                case (int)Keys.Delete: //删行
                    btnDel_Click(null, null);
                    break;
                case (int)Keys.Multiply:
                    // The keypad * key is swallowed by txtKey_KeyPress, so the box keeps only the
                    // number typed before it.
                    btnQty_Click(null, null);
                    break;
                case (int)Keys.F6:
                    btnCancel_Click(null, null);
                    break;
            }


        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            DataTable dt = (DataTable)binPack.DataSource;
            if (dt.Rows.Count == 0)
            {
                MessageBox.Show("没有选择商品明细!");
                return;
            }
            decimal fQty = 0;
            // Any requirement with FNotQty above zero blocks confirmation. Example: a category
            // needing 2 with 1 scanned leaves FNotQty 1, so the sum stays positive.
            object o = dt.Compute("sum(FNotQty)", "");
            // Both null and DBNull become 0 before the conversion.
            o = (o == null) ? 0 : o;
            o = (o == DBNull.Value) ? 0 : o;
            fQty = CommFunc.ConvertDBNullToDecimal(o);
            if (fQty > 0)
            {
                MessageBox.Show("没有选择足够的商品明细!");
                return;
            }
           
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void frmSelLargess_KeyDown(object sender, KeyEventArgs e)
        {
            // With KeyPreview set, these keys work wherever focus is in the form, before the
            // focused control's own handler runs.
            switch (e.KeyValue)
            {
                case (int)Keys.Escape:
                    btnCancel_Click(null,null);
                    break;
                case (int)Keys.F5:
                    txtKey.Focus();
                    txtKey.SelectAll();
                    break;
                case (int)Keys.F8:
                    btnYes_Click(null,null);
                    break;
            }
        }

        private void btnQty_Click(object sender, EventArgs e)
        {
            decimal fQty;
            // The text must parse as a decimal, and then fall in the range 0 to 999999999.
            if (!decimal.TryParse(txtKey.Text, out fQty))
            {
                MessageBox.Show(this, "输入的数据超出可接受的范围!", "提示");
                return;
            }
            if (fQty > 999999999 || fQty < 0)
            {
                MessageBox.Show(this, "输入的数据超出可接受的范围!", "提示");
                return;
            }

            // When binDetail is empty there is no current row to change.
            if (binDetail.Count < 1) return;
            DataRow dr = null;
            dr = ((System.Data.DataRowView)binDetail.Current).Row;
            // The requirement counter moves by the difference. Example: a line of 1 set to 3 gives
            // a change of +2, and set to 0 gives -1.
            decimal dChangeQty = fQty - CommFunc.ConvertDBNullToDecimal(dr["mFQty"]);
            //改这一行计数的打包明细：同扫描时一样，先商品，再分类，再品牌
            string sDatatype = getPackDatatype(dr);
            // Uses the ID column that matches the chosen type: the item for 3, the category for 0,
            // the brand for 1.
            if (!getChangeQty(CommFunc.ConvertDBNullToInt32(dr[sDatatype == "3" ? "mFItemID" : sDatatype == "0" ? "mlb_ID" : "mPrB_ID"]).ToString(), sDatatype, dChangeQty))
            {
                MessageBox.Show("此商品数量已超过限定!", "提示");
                txtKey.SelectAll();
                txtKey.Focus();
                return;
            }
            
            // Written only after the counter accepted the change, so the line and the counter stay
            // in step. Here the value is stored as a decimal, whereas the add methods store text.
            dr["mFQty"] = fQty;

            SysFunction cf = new SysFunction();
            decimal fQty1 = CommFunc.ConvertDBNullToDecimal(dr["mFQty"]);
            decimal fPrice1 = CommFunc.ConvertDBNullToDecimal(dr["mFPrice"]);
            decimal fActPrice = CommFunc.ConvertDBNullToDecimal(dr["mFActualPrice"]);
            // Amounts are rebuilt from the stored row values. Example: quantity 3 at price 4.00
            // gives mFAmount 12.00. The actual price equals the price on every added line, so
            // mFDisAmount becomes 12.00 minus GetRealAmountRow(12.00).
            dr["mFActualAmount"] = cf.GetRealAmountRow(fQty1 * fActPrice);

            dr["mFAmount"] = fQty1 * fPrice1; //应收
            dr["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(dr["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(dr["mFActualAmount"]);
            dr["mFReduceAmount"] = 0;
            txtKey.Text = "";
            txtKey.Focus();
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            if (binDetail.Current != null)
            {
                DataRow dr = null;
                dr = ((System.Data.DataRowView)binDetail.Current).Row;
                // Deleting returns the whole line quantity to the counter as a negative change. If
                // no requirement row matches, the line is kept and the limit message is shown.
                decimal dChangeQty = -CommFunc.ConvertDBNullToDecimal(dr["mFQty"]);
                string sDatatype = getPackDatatype(dr);
                if (!getChangeQty(CommFunc.ConvertDBNullToInt32(dr[sDatatype == "3" ? "mFItemID" : sDatatype == "0" ? "mlb_ID" : "mPrB_ID"]).ToString(), sDatatype, dChangeQty))
                {
                    MessageBox.Show("此商品数量已超过限定!", "提示");
                    txtKey.SelectAll();
                    txtKey.Focus();
                    return;
                }
                // The selected grid row is remembered so a nearby row can be reselected after the
                // removal.
                int iCurRow = this.gridPos.SelectedCells[0].RowIndex;
                binDetail.RemoveCurrent();
                // The remaining lines are renumbered 1..n in table order, so mEntryNO has no gaps.
                int i = 1;

                foreach (DataRow NewRow in (binDetail.DataSource as DataTable).Rows)
                {
                    NewRow["mEntryNO"] = i;
                    i++;
                }

                // If the removed row was the last one, iCurRow equals the new row count and steps
                // back one. When the grid is now empty it becomes -1 and nothing is selected.
                if (iCurRow == this.gridPos.Rows.Count)
                {
                    iCurRow--;
                }
                if (iCurRow >= 0)
                {
                    this.gridPos.Rows[iCurRow].Selected = true;
                }

            }
            txtKey.Text = "";
            txtKey.Focus();
        }

        private void txtKey_KeyPress(object sender, KeyPressEventArgs e)
        {
            // These keys are consumed so they do not enter the box, and the keypad * still reaches
            // txtKey_KeyDown as the quantity shortcut.
            if (e.KeyChar == '*' || e.KeyChar == '/' || e.KeyChar == '=' || e.KeyChar == '+')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer-created components, such as the binding sources and the image
            // list, before the base form cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelLargessPack));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle34 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle35 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle36 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle37 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle38 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle39 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle40 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle41 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlTool = new System.Windows.Forms.Panel();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnQty = new System.Windows.Forms.Button();
            this.btnYes = new System.Windows.Forms.Button();
            this.txtKey = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gridPack = new System.Windows.Forms.DataGridView();
            this.FPackCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FPackName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FClassNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FClassName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PLMxprdj = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PLMxPrje = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PLMxprsl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FGetQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FNotQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.binPack = new System.Windows.Forms.BindingSource(this.components);
            this.grbGet = new System.Windows.Forms.GroupBox();
            this.gridPos = new System.Windows.Forms.DataGridView();
            this.mEntryNO = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ggxh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFActualPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFDiscount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFActualAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFDisAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mFReduceAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.binDetail = new System.Windows.Forms.BindingSource(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pnlTool.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.binPack)).BeginInit();
            this.grbGet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.binDetail)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTool
            // 
            this.pnlTool.Controls.Add(this.btnDel);
            this.pnlTool.Controls.Add(this.btnQty);
            this.pnlTool.Controls.Add(this.btnYes);
            this.pnlTool.Controls.Add(this.txtKey);
            this.pnlTool.Controls.Add(this.label1);
            this.pnlTool.Controls.Add(this.btnCancel);
            this.pnlTool.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTool.Location = new System.Drawing.Point(0, 0);
            this.pnlTool.Name = "pnlTool";
            this.pnlTool.Size = new System.Drawing.Size(918, 48);
            this.pnlTool.TabIndex = 0;
            // 
            // btnDel
            // 
            this.btnDel.Location = new System.Drawing.Point(545, 7);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(82, 32);
            this.btnDel.TabIndex = 18;
            this.btnDel.Text = "删行(D.)";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnQty
            // 
            this.btnQty.Location = new System.Drawing.Point(457, 7);
            this.btnQty.Name = "btnQty";
            this.btnQty.Size = new System.Drawing.Size(82, 32);
            this.btnQty.TabIndex = 17;
            this.btnQty.Text = "数量(*)";
            this.btnQty.UseVisualStyleBackColor = true;
            this.btnQty.Click += new System.EventHandler(this.btnQty_Click);
            // 
            // btnYes
            // 
            this.btnYes.Location = new System.Drawing.Point(369, 7);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(82, 32);
            this.btnYes.TabIndex = 16;
            this.btnYes.Text = "确定(F8)";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // txtKey
            // 
            this.txtKey.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtKey.Location = new System.Drawing.Point(98, 8);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new System.Drawing.Size(265, 31);
            this.txtKey.TabIndex = 0;
            this.txtKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtKey_KeyDown);
            this.txtKey.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtKey_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(9, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 21);
            this.label1.TabIndex = 15;
            this.label1.Text = "F5-输入";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(633, 7);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(82, 32);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "退出(Esc)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.groupBox1);
            this.pnlMain.Controls.Add(this.grbGet);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 48);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(918, 431);
            this.pnlMain.TabIndex = 7;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gridPack);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 271);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(918, 160);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "打包类型或品牌";
            // 
            // gridPack
            // 
            this.gridPack.AllowUserToAddRows = false;
            this.gridPack.AllowUserToResizeRows = false;
            this.gridPack.AutoGenerateColumns = false;
            this.gridPack.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(251)))), ((int)(((byte)(227)))));
            this.gridPack.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gridPack.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle34.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle34.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(240)))), ((int)(((byte)(175)))));
            dataGridViewCellStyle34.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle34.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle34.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle34.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle34.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridPack.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle34;
            this.gridPack.ColumnHeadersHeight = 30;
            this.gridPack.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FPackCode,
            this.FPackName,
            this.FClassNumber,
            this.FClassName,
            this.PLMxprdj,
            this.PLMxPrje,
            this.PLMxprsl,
            this.FGetQty,
            this.FNotQty});
            this.gridPack.DataSource = this.binPack;
            dataGridViewCellStyle35.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle35.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle35.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle35.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle35.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle35.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle35.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridPack.DefaultCellStyle = dataGridViewCellStyle35;
            this.gridPack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridPack.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.gridPack.Location = new System.Drawing.Point(3, 17);
            this.gridPack.MultiSelect = false;
            this.gridPack.Name = "gridPack";
            this.gridPack.ReadOnly = true;
            this.gridPack.RowHeadersVisible = false;
            dataGridViewCellStyle36.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gridPack.RowsDefaultCellStyle = dataGridViewCellStyle36;
            this.gridPack.RowTemplate.Height = 23;
            this.gridPack.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridPack.Size = new System.Drawing.Size(912, 140);
            this.gridPack.TabIndex = 19;
            // 
            // FPackCode
            // 
            this.FPackCode.DataPropertyName = "FPackCode";
            this.FPackCode.HeaderText = "打包条码";
            this.FPackCode.Name = "FPackCode";
            this.FPackCode.ReadOnly = true;
            this.FPackCode.Width = 150;
            // 
            // FPackName
            // 
            this.FPackName.DataPropertyName = "FPackName";
            dataGridViewCellStyle37.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.FPackName.DefaultCellStyle = dataGridViewCellStyle37;
            this.FPackName.HeaderText = "打包名称";
            this.FPackName.Name = "FPackName";
            this.FPackName.ReadOnly = true;
            // 
            // FClassNumber
            // 
            this.FClassNumber.DataPropertyName = "FNumber";
            dataGridViewCellStyle38.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.FClassNumber.DefaultCellStyle = dataGridViewCellStyle38;
            this.FClassNumber.HeaderText = "属性";
            this.FClassNumber.Name = "FClassNumber";
            this.FClassNumber.ReadOnly = true;
            // 
            // FClassName
            // 
            this.FClassName.DataPropertyName = "FName";
            dataGridViewCellStyle39.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.FClassName.DefaultCellStyle = dataGridViewCellStyle39;
            this.FClassName.HeaderText = "分类名称";
            this.FClassName.Name = "FClassName";
            this.FClassName.ReadOnly = true;
            this.FClassName.Width = 120;
            // 
            // PLMxprdj
            // 
            this.PLMxprdj.DataPropertyName = "PLMxprdj";
            dataGridViewCellStyle40.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle40.Format = "#0.00##";
            this.PLMxprdj.DefaultCellStyle = dataGridViewCellStyle40;
            this.PLMxprdj.HeaderText = "零售价";
            this.PLMxprdj.Name = "PLMxprdj";
            this.PLMxprdj.ReadOnly = true;
            this.PLMxprdj.Width = 80;
            // 
            // PLMxPrje
            // 
            this.PLMxPrje.DataPropertyName = "PLMxPrje";
            dataGridViewCellStyle41.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle41.Format = "#0.00##";
            dataGridViewCellStyle41.NullValue = null;
            this.PLMxPrje.DefaultCellStyle = dataGridViewCellStyle41;
            this.PLMxPrje.HeaderText = "会员价";
            this.PLMxPrje.Name = "PLMxPrje";
            this.PLMxPrje.ReadOnly = true;
            this.PLMxPrje.Width = 80;
            // 
            // PLMxprsl
            // 
            this.PLMxprsl.DataPropertyName = "PLMxprsl";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.Format = "#";
            dataGridViewCellStyle2.NullValue = null;
            this.PLMxprsl.DefaultCellStyle = dataGridViewCellStyle2;
            this.PLMxprsl.HeaderText = "数量";
            this.PLMxprsl.Name = "PLMxprsl";
            this.PLMxprsl.ReadOnly = true;
            this.PLMxprsl.Width = 60;
            // 
            // FGetQty
            // 
            this.FGetQty.DataPropertyName = "FGetQty";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.Format = "#";
            this.FGetQty.DefaultCellStyle = dataGridViewCellStyle3;
            this.FGetQty.HeaderText = "已扫描";
            this.FGetQty.Name = "FGetQty";
            this.FGetQty.ReadOnly = true;
            this.FGetQty.Width = 70;
            // 
            // FNotQty
            // 
            this.FNotQty.DataPropertyName = "FNotQty";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = "#";
            this.FNotQty.DefaultCellStyle = dataGridViewCellStyle4;
            this.FNotQty.HeaderText = "未扫描";
            this.FNotQty.Name = "FNotQty";
            this.FNotQty.ReadOnly = true;
            this.FNotQty.Width = 70;
            // 
            // grbGet
            // 
            this.grbGet.Controls.Add(this.gridPos);
            this.grbGet.Dock = System.Windows.Forms.DockStyle.Top;
            this.grbGet.Location = new System.Drawing.Point(0, 0);
            this.grbGet.Name = "grbGet";
            this.grbGet.Size = new System.Drawing.Size(918, 271);
            this.grbGet.TabIndex = 19;
            this.grbGet.TabStop = false;
            this.grbGet.Text = "购买商品明细";
            // 
            // gridPos
            // 
            this.gridPos.AllowUserToAddRows = false;
            this.gridPos.AllowUserToDeleteRows = false;
            this.gridPos.AllowUserToResizeRows = false;
            this.gridPos.AutoGenerateColumns = false;
            this.gridPos.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(251)))), ((int)(((byte)(227)))));
            this.gridPos.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gridPos.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.gridPos.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(240)))), ((int)(((byte)(175)))));
            dataGridViewCellStyle5.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridPos.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.gridPos.ColumnHeadersHeight = 30;
            this.gridPos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mEntryNO,
            this.mFNumber,
            this.dataGridViewTextBoxColumn2,
            this.ggxh,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4,
            this.mFActualPrice,
            this.mFDiscount,
            this.mFActualAmount,
            this.mFCode,
            this.dataGridViewTextBoxColumn6,
            this.mFDisAmount,
            this.mFReduceAmount});
            this.gridPos.DataSource = this.binDetail;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridPos.DefaultCellStyle = dataGridViewCellStyle6;
            this.gridPos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridPos.Location = new System.Drawing.Point(3, 17);
            this.gridPos.Name = "gridPos";
            this.gridPos.ReadOnly = true;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridPos.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.gridPos.RowHeadersVisible = false;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gridPos.RowsDefaultCellStyle = dataGridViewCellStyle8;
            this.gridPos.RowTemplate.Height = 36;
            this.gridPos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridPos.Size = new System.Drawing.Size(912, 251);
            this.gridPos.TabIndex = 19;
            // 
            // mEntryNO
            // 
            this.mEntryNO.DataPropertyName = "mEntryNO";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.mEntryNO.DefaultCellStyle = dataGridViewCellStyle9;
            this.mEntryNO.HeaderText = "序号";
            this.mEntryNO.Name = "mEntryNO";
            this.mEntryNO.ReadOnly = true;
            this.mEntryNO.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.mEntryNO.Width = 50;
            // 
            // mFNumber
            // 
            this.mFNumber.DataPropertyName = "mFNumber";
            dataGridViewCellStyle10.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.mFNumber.DefaultCellStyle = dataGridViewCellStyle10;
            this.mFNumber.HeaderText = "商品编码";
            this.mFNumber.Name = "mFNumber";
            this.mFNumber.ReadOnly = true;
            this.mFNumber.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "mFName";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle11;
            this.dataGridViewTextBoxColumn2.HeaderText = "品名";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 200;
            // 
            // ggxh
            // 
            this.ggxh.DataPropertyName = "ggxh";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ggxh.DefaultCellStyle = dataGridViewCellStyle12;
            this.ggxh.HeaderText = "规格型号";
            this.ggxh.Name = "ggxh";
            this.ggxh.ReadOnly = true;
            this.ggxh.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "mUnitName";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle13;
            this.dataGridViewTextBoxColumn3.HeaderText = "单位";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.Width = 50;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "mFQty";
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle14;
            this.dataGridViewTextBoxColumn4.HeaderText = "数量";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn4.Width = 60;
            // 
            // mFActualPrice
            // 
            this.mFActualPrice.DataPropertyName = "mFActualPrice";
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle15.Format = "#0.00##";
            this.mFActualPrice.DefaultCellStyle = dataGridViewCellStyle15;
            this.mFActualPrice.HeaderText = "售价";
            this.mFActualPrice.Name = "mFActualPrice";
            this.mFActualPrice.ReadOnly = true;
            this.mFActualPrice.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.mFActualPrice.Width = 70;
            // 
            // mFDiscount
            // 
            this.mFDiscount.DataPropertyName = "mFDiscount";
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle16.Format = "#0.00##";
            this.mFDiscount.DefaultCellStyle = dataGridViewCellStyle16;
            this.mFDiscount.HeaderText = "折扣";
            this.mFDiscount.Name = "mFDiscount";
            this.mFDiscount.ReadOnly = true;
            this.mFDiscount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.mFDiscount.Visible = false;
            this.mFDiscount.Width = 50;
            // 
            // mFActualAmount
            // 
            this.mFActualAmount.DataPropertyName = "mFActualAmount";
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle17.Format = "#0.00##";
            this.mFActualAmount.DefaultCellStyle = dataGridViewCellStyle17;
            this.mFActualAmount.HeaderText = "金额";
            this.mFActualAmount.Name = "mFActualAmount";
            this.mFActualAmount.ReadOnly = true;
            this.mFActualAmount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.mFActualAmount.Width = 80;
            // 
            // mFCode
            // 
            this.mFCode.DataPropertyName = "mFCode";
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.mFCode.DefaultCellStyle = dataGridViewCellStyle18;
            this.mFCode.HeaderText = "条码";
            this.mFCode.Name = "mFCode";
            this.mFCode.ReadOnly = true;
            this.mFCode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.mFCode.Width = 150;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.DataPropertyName = "mFAmount";
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle19.Format = "#0.00##";
            this.dataGridViewTextBoxColumn6.DefaultCellStyle = dataGridViewCellStyle19;
            this.dataGridViewTextBoxColumn6.HeaderText = "应收金额";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn6.Visible = false;
            // 
            // mFDisAmount
            // 
            this.mFDisAmount.DataPropertyName = "mFDisAmount";
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle20.Format = "#0.00##";
            this.mFDisAmount.DefaultCellStyle = dataGridViewCellStyle20;
            this.mFDisAmount.HeaderText = "折扣金额";
            this.mFDisAmount.Name = "mFDisAmount";
            this.mFDisAmount.ReadOnly = true;
            this.mFDisAmount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.mFDisAmount.Visible = false;
            // 
            // mFReduceAmount
            // 
            this.mFReduceAmount.DataPropertyName = "mFReduceAmount";
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle21.Format = "#0.00##";
            this.mFReduceAmount.DefaultCellStyle = dataGridViewCellStyle21;
            this.mFReduceAmount.HeaderText = "优惠金额";
            this.mFReduceAmount.Name = "mFReduceAmount";
            this.mFReduceAmount.ReadOnly = true;
            this.mFReduceAmount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.mFReduceAmount.Visible = false;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "tree01.png");
            this.imageList1.Images.SetKeyName(1, "tree02.png");
            // 
            // frmSelLargessPack
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(918, 479);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlTool);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelLargessPack";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "打包商品销售";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmSelLargess_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmSelLargess_KeyDown);
            this.pnlTool.ResumeLayout(false);
            this.pnlTool.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridPack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.binPack)).EndInit();
            this.grbGet.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridPos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.binDetail)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
