/*
 * Runs a borderless customer-facing screen for a sale. A left panel lists the owner frmMainWin's
 * sale lines with a running total, and the rest of the form shows either a web page or the current
 * item's picture. On load the form binds to the owner's binDetail, subscribes to its
 * setMemberCustDisp event, and places itself using Parameter_Pos. Member updates reach
 * UpdateTxtMethod on the UI thread through A_SetMemberInfo. Grid repaints, row removals and
 * selection changes refresh the total and the picture-or-page choice, and Dispose removes the
 * event subscription.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace POS
{
	/// <summary>
	/// Summary description for frmCustomerDisplay.
	/// </summary>
	public class frmCustomerDisplay : System.Windows.Forms.Form
	{
		public delegate void SetMemberInfo(string sMemberName, decimal dAmount, decimal dIntegral, int iBillState);
		/// <summary>
		/// Assigned only in Load, where it wraps UpdateTxtMethod; A_SetMemberInfo posts it to the
		/// UI thread.
		/// </summary>
		public frmCustomerDisplay.SetMemberInfo setMemberInfo;
		private Panel pnlData;
		private System.Windows.Forms.Panel pnlDataFooter;
		private System.Windows.Forms.Panel pnlGrid;
		private System.Windows.Forms.DataGridView gridPos;
		private System.Windows.Forms.Label lblAmount;
		private System.Windows.Forms.Label lbQty;
		private System.Windows.Forms.WebBrowser webBrowser1;
		private System.Windows.Forms.DataGridViewTextBoxColumn mFName;
		private System.Windows.Forms.DataGridViewTextBoxColumn mFQty;
		private System.Windows.Forms.DataGridViewTextBoxColumn mFActualAmount;
		private Panel pnlDataSum;
		private Label lblDataSum;
		private Label lblDataSumt;
		private PictureBox picFooter;
		private PictureBox pic_GoodImg;
		private int mBillState = 0;		//0：开单；1：收款
		private System.ComponentModel.IContainer components = null;

		public frmCustomerDisplay()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// Stores the bill state that setGoodsImgShow reads. An empty name or the literal 来宾
		/// switches back to the web page; any other name leaves the current visibility unchanged.
		/// </summary>
		public void UpdateTxtMethod(string sMemberName, decimal dAmount, decimal dIntegral, int iBillState)
		{
			mBillState = iBillState;
			if (sMemberName == "" || sMemberName == "来宾")
			{
				webBrowser1.Visible = true;
				pic_GoodImg.Visible = false;
			}
		}

		public void A_SetMemberInfo(string sMemberName, decimal dAmount, decimal dIntegral, int iBillState)
		{
			// BeginInvoke queues the call on the form's UI thread and returns without waiting, so
			// the owner may raise its event from any thread.
			this.BeginInvoke(this.setMemberInfo, new object[] { sMemberName, dAmount, dIntegral, iBillState });
		}

		/// <summary>
		/// Owner must be a frmMainWin; otherwise the `as` cast yields null and the event
		/// subscription throws.
		/// </summary>
		private void frmCustomerDisplay_Load(object sender, System.EventArgs e)
		{
			// Create the delegate.         
			setMemberInfo = new frmCustomerDisplay.SetMemberInfo(UpdateTxtMethod);
			(this.Owner as frmMainWin).setMemberCustDisp += new frmMainWin.SetMemberCustDisp(A_SetMemberInfo);

			webBrowser1.Visible = true;
			pic_GoodImg.Visible = false;
	
			// Turning off auto-generation keeps only the three designer columns, which bind to
			// table columns through DataPropertyName.
			gridPos.AutoGenerateColumns = false;
			// Sharing the owner's BindingSource means the grid follows the same lines and the same
			// current row as the main window.
			gridPos.DataSource = (this.Owner as frmMainWin).binDetail;
			string sFilePath = System.Windows.Forms.Application.StartupPath + @"\Images\CustDisplayB.jpg";
			if (System.IO.File.Exists(sFilePath))
			{
				picFooter.ImageLocation = sFilePath;
			}


            // Only the first row is read, so Parameter_Pos must hold at least one row or Rows[0]
            // throws.
            string sSql = "select mFCstShow_Left,mFCstShow_Top,mFCstShow_Height,mFCstShow_Width,mFCstShow_Show from Parameter_Pos";
            DataTable dt = DataHelperLocal.GetDataTable(sSql);
            DataRow dr = dt.Rows[0];

            this.Left = CommFunc.ConvertDBNullToInt32(dr["mFCstShow_Left"]);
            this.Top = CommFunc.ConvertDBNullToInt32(dr["mFCstShow_Top"]);
            this.Height = CommFunc.ConvertDBNullToInt32(dr["mFCstShow_Height"]);
            this.Width = CommFunc.ConvertDBNullToInt32(dr["mFCstShow_Width"]);
            string uri = CommFunc.ConvertDBNullToString(dr["mFCstShow_Show"]);
            // An empty value leaves the browser blank.
            if (uri != "")
			{
				webBrowser1.Navigate(uri);
			}

		}

		/// <summary>
		/// Picks between the item picture and the web page. It falls back to the page when the flag
		/// is off, the table is empty, the bill state is 1, no image URL is stored, the file is
		/// absent, or anything throws.
		/// </summary>
		private void setGoodsImgShow()
		{
			if(!SysVar.bGoodsImgFlag)
			{
				pic_GoodImg.Visible = false;
				webBrowser1.Visible = true;
				return;
			}			

			try
			{
				DataTable dtTem = (DataTable)(gridPos.DataSource as BindingSource).DataSource;
				if (dtTem.Rows.Count < 1	//收款时
					|| mBillState == 1)
				{
					pic_GoodImg.Visible = false;
					webBrowser1.Visible = true;
					return;
				}

				// The BindingSource's Current row is the line selected in the grid.
				DataRow drCurr = ((DataRowView)(gridPos.DataSource as BindingSource).Current).Row;
				int iFGoodsID = CommFunc.ConvertDBNullToInt32(drCurr["mFItemID"]);
				string sSql = string.Format("Select FImgUrl From ProductDetail where FGoodsID = {0}", iFGoodsID);
                string sImgUrl = CommFunc.ConvertDBNullToString(DataHelperLocal.GetValue(sSql));
				if (sImgUrl == "")
				{
					pic_GoodImg.Visible = false;
					webBrowser1.Visible = true;
					return;
				}

				// Only the file name is kept. A stored value such as goods/12.jpg becomes 12.jpg,
				// which is then looked up under the local Images folder.
				string sImgName = System.IO.Path.GetFileName(sImgUrl);
				string sFilePath = System.Windows.Forms.Application.StartupPath + @"\Images\" + sImgName;
				if (System.IO.File.Exists(sFilePath))
				{
					webBrowser1.Visible = false;
					// The previous image is disposed before it is replaced, so each refresh does
					// not hold on to another loaded image.
					if (pic_GoodImg.BackgroundImage != null) pic_GoodImg.BackgroundImage.Dispose();
					pic_GoodImg.BackgroundImage = System.Drawing.Image.FromFile(sFilePath);
					pic_GoodImg.Visible = true;
				}
				else
				{
					webBrowser1.Visible = true;
					pic_GoodImg.Visible = false;
				}
			}
			catch
			{
				webBrowser1.Visible = true;
				pic_GoodImg.Visible = false;
			}
		}
		/// <summary>
		/// RowPostPaint fires after each row is painted, so the total and the picture lookup
		/// (including its query) rerun on every row repaint.
		/// </summary>
		private void gridPos_RowPostPaint(object sender, System.Windows.Forms.DataGridViewRowPostPaintEventArgs e)
		{
			CallTotal();
			setGoodsImgShow();
		}
		/// <summary>
		/// Sums mFActualAmount over the whole table. An empty table gives DBNull and shows "0"; a
		/// sum of 12.5 shows "12.50".
		/// </summary>
		private void CallTotal()
		{
			DataTable dtTem = (DataTable)(gridPos.DataSource as BindingSource).DataSource;
			object deAmount = dtTem.Compute("sum(mFActualAmount)", "");
			lblDataSum.Text = deAmount == DBNull.Value ? "0" : CommFunc.ConvertDBNullToDecimal(deAmount).ToString("#0.00");
		}

		private void gridPos_RowsRemoved(object sender, System.Windows.Forms.DataGridViewRowsRemovedEventArgs e)
		{
			CallTotal();
			setGoodsImgShow();
		}


		/// <summary>
		/// The form has no border or title bar, so double-clicking the footer picture is how it is
		/// closed.
		/// </summary>
		private void picFooter_DoubleClick(object sender, EventArgs e)
		{
			this.Close();
		}

		private void gridPos_SelectionChanged(object sender, EventArgs e)
		{
			setGoodsImgShow();
		}
		protected override void Dispose( bool disposing )
		{
			//关闭后销售窗口不再向它发会员信息
			if (disposing && this.Owner is frmMainWin)
				(this.Owner as frmMainWin).setMemberCustDisp -= new frmMainWin.SetMemberCustDisp(A_SetMemberInfo);
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// These field initializers run before the constructor body, so the styles exist when
		/// InitializeComponent uses them.
		/// </summary>
		private System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
		private System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
		private System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
		private System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
		private System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
		private System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
		private System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlData = new System.Windows.Forms.Panel();
			this.pnlGrid = new System.Windows.Forms.Panel();
			this.gridPos = new System.Windows.Forms.DataGridView();
			this.mFName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.mFQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.mFActualAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.pnlDataFooter = new System.Windows.Forms.Panel();
			this.picFooter = new System.Windows.Forms.PictureBox();
			this.pnlDataSum = new System.Windows.Forms.Panel();
			this.lblDataSum = new System.Windows.Forms.Label();
			this.lblDataSumt = new System.Windows.Forms.Label();
			this.lblAmount = new System.Windows.Forms.Label();
			this.lbQty = new System.Windows.Forms.Label();
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.pic_GoodImg = new System.Windows.Forms.PictureBox();
			this.pnlData.SuspendLayout();
			this.pnlGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridPos)).BeginInit();
			this.pnlDataFooter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picFooter)).BeginInit();
			this.pnlDataSum.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pic_GoodImg)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlData
			// 
			this.pnlData.Controls.Add(this.pnlGrid);
			this.pnlData.Controls.Add(this.pnlDataFooter);
			this.pnlData.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlData.Location = new System.Drawing.Point(0, 0);
			this.pnlData.Name = "pnlData";
			this.pnlData.Size = new System.Drawing.Size(322, 449);
			this.pnlData.TabIndex = 0;
			// 
			// pnlGrid
			// 
			this.pnlGrid.Controls.Add(this.gridPos);
			this.pnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlGrid.Location = new System.Drawing.Point(0, 0);
			this.pnlGrid.Name = "pnlGrid";
			this.pnlGrid.Size = new System.Drawing.Size(322, 274);
			this.pnlGrid.TabIndex = 19;
			// 
			// gridPos
			// 
			this.gridPos.AllowUserToAddRows = false;
			this.gridPos.AllowUserToDeleteRows = false;
			this.gridPos.AllowUserToResizeRows = false;
			this.gridPos.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(251)))), ((int)(((byte)(227)))));
			this.gridPos.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridPos.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
			this.gridPos.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(92)))), ((int)(((byte)(46)))), ((int)(((byte)(75)))));
			dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			this.gridPos.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.gridPos.ColumnHeadersHeight = 30;
			this.gridPos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mFName,
            this.mFQty,
            this.mFActualAmount});
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.gridPos.DefaultCellStyle = dataGridViewCellStyle2;
			this.gridPos.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridPos.EnableHeadersVisualStyles = false;
			this.gridPos.GridColor = System.Drawing.Color.White;
			this.gridPos.Location = new System.Drawing.Point(0, 0);
			this.gridPos.Name = "gridPos";
			this.gridPos.ReadOnly = true;
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.gridPos.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.gridPos.RowHeadersVisible = false;
			dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.gridPos.RowsDefaultCellStyle = dataGridViewCellStyle4;
			this.gridPos.RowTemplate.Height = 36;
			this.gridPos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gridPos.Size = new System.Drawing.Size(322, 274);
			this.gridPos.TabIndex = 18;
			this.gridPos.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.gridPos_RowPostPaint);
			this.gridPos.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.gridPos_RowsRemoved);
			this.gridPos.SelectionChanged += new System.EventHandler(this.gridPos_SelectionChanged);
			// 
			// mFName
			// 
			this.mFName.DataPropertyName = "mFName";
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle5.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.mFName.DefaultCellStyle = dataGridViewCellStyle5;
			this.mFName.HeaderText = "品名";
			this.mFName.Name = "mFName";
			this.mFName.ReadOnly = true;
			this.mFName.Width = 160;
			// 
			// mFQty
			// 
			this.mFQty.DataPropertyName = "mFQty";
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.mFQty.DefaultCellStyle = dataGridViewCellStyle6;
			this.mFQty.HeaderText = "数量";
			this.mFQty.Name = "mFQty";
			this.mFQty.ReadOnly = true;
			this.mFQty.Width = 60;
			// 
			// mFActualAmount
			// 
			this.mFActualAmount.DataPropertyName = "mFActualAmount";
			dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle7.Format = "#0.00##";
			this.mFActualAmount.DefaultCellStyle = dataGridViewCellStyle7;
			this.mFActualAmount.HeaderText = "小计";
			this.mFActualAmount.Name = "mFActualAmount";
			this.mFActualAmount.ReadOnly = true;
			// 
			// pnlDataFooter
			// 
			this.pnlDataFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(61)))), ((int)(((byte)(100)))));
			this.pnlDataFooter.Controls.Add(this.picFooter);
			this.pnlDataFooter.Controls.Add(this.pnlDataSum);
			this.pnlDataFooter.Controls.Add(this.lblAmount);
			this.pnlDataFooter.Controls.Add(this.lbQty);
			this.pnlDataFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlDataFooter.Location = new System.Drawing.Point(0, 274);
			this.pnlDataFooter.Name = "pnlDataFooter";
			this.pnlDataFooter.Size = new System.Drawing.Size(322, 175);
			this.pnlDataFooter.TabIndex = 18;
			// 
			// picFooter
			// 
			this.picFooter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.picFooter.Location = new System.Drawing.Point(0, 54);
			this.picFooter.Name = "picFooter";
			this.picFooter.Size = new System.Drawing.Size(322, 121);
			this.picFooter.TabIndex = 21;
			this.picFooter.TabStop = false;
			this.picFooter.DoubleClick += new System.EventHandler(this.picFooter_DoubleClick);
			// 
			// pnlDataSum
			// 
			this.pnlDataSum.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(54)))), ((int)(((byte)(114)))));
			this.pnlDataSum.Controls.Add(this.lblDataSum);
			this.pnlDataSum.Controls.Add(this.lblDataSumt);
			this.pnlDataSum.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlDataSum.Location = new System.Drawing.Point(0, 0);
			this.pnlDataSum.Name = "pnlDataSum";
			this.pnlDataSum.Size = new System.Drawing.Size(322, 54);
			this.pnlDataSum.TabIndex = 20;
			// 
			// lblDataSum
			// 
			this.lblDataSum.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblDataSum.Font = new System.Drawing.Font("Britannic Bold", 35.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDataSum.ForeColor = System.Drawing.Color.Yellow;
			this.lblDataSum.Location = new System.Drawing.Point(86, 0);
			this.lblDataSum.Name = "lblDataSum";
			this.lblDataSum.Size = new System.Drawing.Size(236, 54);
			this.lblDataSum.TabIndex = 1;
			this.lblDataSum.Text = "0.0";
			this.lblDataSum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblDataSumt
			// 
			this.lblDataSumt.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblDataSumt.Font = new System.Drawing.Font("黑体", 21F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lblDataSumt.ForeColor = System.Drawing.Color.White;
			this.lblDataSumt.Location = new System.Drawing.Point(0, 0);
			this.lblDataSumt.Name = "lblDataSumt";
			this.lblDataSumt.Size = new System.Drawing.Size(86, 54);
			this.lblDataSumt.TabIndex = 0;
			this.lblDataSumt.Text = "总计:";
			this.lblDataSumt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblAmount
			// 
			this.lblAmount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.lblAmount.AutoSize = true;
			this.lblAmount.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lblAmount.Location = new System.Drawing.Point(-196, 134);
			this.lblAmount.Name = "lblAmount";
			this.lblAmount.Size = new System.Drawing.Size(85, 16);
			this.lblAmount.TabIndex = 19;
			this.lblAmount.Text = "应收金额:";
			// 
			// lbQty
			// 
			this.lbQty.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.lbQty.AutoSize = true;
			this.lbQty.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lbQty.Location = new System.Drawing.Point(-362, 134);
			this.lbQty.Name = "lbQty";
			this.lbQty.Size = new System.Drawing.Size(85, 16);
			this.lbQty.TabIndex = 17;
			this.lbQty.Text = "合计数量:";
			// 
			// webBrowser1
			// 
			this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser1.Location = new System.Drawing.Point(322, 0);
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.ScrollBarsEnabled = false;
			this.webBrowser1.Size = new System.Drawing.Size(723, 449);
			this.webBrowser1.TabIndex = 1;
			// 
			// pic_GoodImg
			// 
			this.pic_GoodImg.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pic_GoodImg.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pic_GoodImg.Location = new System.Drawing.Point(322, 0);
			this.pic_GoodImg.Name = "pic_GoodImg";
			this.pic_GoodImg.Size = new System.Drawing.Size(723, 449);
			this.pic_GoodImg.TabIndex = 2;
			this.pic_GoodImg.TabStop = false;
			// 
			// frmCustomerDisplay
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1045, 449);
			this.Controls.Add(this.pic_GoodImg);
			this.Controls.Add(this.webBrowser1);
			this.Controls.Add(this.pnlData);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCustomerDisplay";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "frmCustomerDisplay";
			this.Load += new System.EventHandler(this.frmCustomerDisplay_Load);
			this.pnlData.ResumeLayout(false);
			this.pnlGrid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridPos)).EndInit();
			this.pnlDataFooter.ResumeLayout(false);
			this.pnlDataFooter.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picFooter)).EndInit();
			this.pnlDataSum.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pic_GoodImg)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
