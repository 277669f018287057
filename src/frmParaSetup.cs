/*
 * Settings form for the POS front end. On load it fills a storage picker, the installed printers
 * and two finance grids. It then copies the first Parameter_Pos row and the first Parameter row
 * into its controls, reads the corporate name from the INI file, and lists member-price priorities
 * with one row per price kind. Saving reverses this: btnSave_Click checks the back-office URL,
 * writes Parameter_Pos through a command-builder adapter, writes Parameter with one UPDATE and
 * writes the priority rows with one UPDATE each. It then refreshes SysVar globals, clears cached
 * payment objects and, for the NC5 finance interface, pushes finance settings to the server. The
 * controls are the state shared between loading and saving.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.IO.Ports;


namespace POS
{
    public partial class frmParaSetup : Form
    {
        /// <summary>
        /// Only wires two handlers. All loading happens in the Load handler, so controls are filled
        /// when the form loads, not when it is constructed.
        /// </summary>
        public frmParaSetup()
        {
            InitializeComponent();
            //选择默认仓库
            cboStock.SelectionChangeCommitted += delegate
            {
                // SelectionChangeCommitted fires only on a user pick, not when code sets
                // SelectedIndex. So txtStock keeps the stored default from A_getParaPos until the
                // user picks another storage. Tag holds the stid that A_SaveParaPos writes back.
                txtStock.Tag = cboStock.SelectedValue;
                txtStock.Text = cboStock.Text;
            };
            this.Load += delegate
            {
                cboStock.DisplayMember = "stmc";
                cboStock.ValueMember = "stid";
                cboStock.DataSource = DataHelperLocal.GetDataTable("select stid, stmc from Storage order by stid");
                // Clearing the selection after binding means no storage looks chosen in the combo;
                // the current default is shown in txtStock instead.
                cboStock.SelectedIndex = -1;
                // Runs before A_getParaPos, so the name stored in Printer_COM overwrites the
                // system default printer put into cboPrinter here.
                getPrinter();
                // Must run before the DGV2 column cast below, because the d2PayTypeInfo column
                // exists only after setDataGrid builds it from its 'cbox' spec.
                setDataGrid();
                //财务设置(只读)：财务参数与结算方式对照
                DGV1.AutoGenerateColumns = DGV2.AutoGenerateColumns = false;
                // With AutoGenerateColumns off, only the columns built by setDataGrid appear; they
                // bind to these table fields by the data property names in DGVs_SetText.
                DGV1.DataSource = DataHelperLocal.GetDataTable("select * from t_Fc_Interface where FDataType = 1 order by FItemID");
                // Combo items are added before DGV2 gets its data source, so each bound
                // PayTypeInfo name is already a valid item. Distinct keeps the item list free of
                // repeated names.
                foreach (DataRow dr in DataHelperLocal.GetDataTable("select distinct mpayname from PayTypeInfo").Rows)
                    ((DataGridViewComboBoxColumn)DGV2.Columns["d2PayTypeInfo"]).Items.Add(dr["mpayname"]);
                // The left join keeps rows whose FPayID matches no pay type; their PayTypeInfo is
                // null, which shows as an empty combo cell.
                DGV2.DataSource = DataHelperLocal.GetDataTable("select a.*, b.mpayname as PayTypeInfo from t_Fc_Interface a left join PayTypeInfo b on b.mpayid = a.FPayID where a.FDataType = 2 order by a.FItemID");
                // Parameter_Pos is read before Parameter. Either call can close the form when its
                // table is empty, but the rest of this handler still runs.
                A_getParaPos();
                A_getParaMain();
                txt_CorpName.Text = API.IniReadValue("Local", "UserCorp", API.sIniFile);
                // Depends on cmomFPay_type having been set by A_getParaPos. Indexes 0 to 2 show
                // the group; 3 and above, or no selection, hide it. A_SaveParaPos applies the same
                // rule after saving.
                gbx_wocai.Visible = cmomFPay_type.SelectedIndex < 3;
                //会员价优先级：数值大者优先，相同时取低价
                gridList.DataSource = DataHelperLocal.GetDataTable(@"select 1 as FDataType, '会员价' as FName, mFVipPrice_Base as FOrderBy from Parameter_Pos
                    union all select 2, '促销价', mFVipPrice_Prom from Parameter_Pos
                    union all select 3, '时段折扣价', mFVipPrice_TDis from Parameter_Pos");
            };
        }

        /// <summary>
        /// 保存系统参数(结算方式、电子秤重量小数、会员连锁)
        /// </summary>
        public bool A_SaveParaMain()
        {
            // Math.Max turns an unselected combo (-1) into 0, so a blank choice is stored as the
            // first item. Single quotes in BalanceInfo are doubled to keep the SQL literal intact,
            // e.g. a'b becomes a''b. The UPDATE has no WHERE, so every Parameter row gets these
            // values.
            string sSql = string.Format("Update Parameter Set BalanceMode = {0}, FScaleConvert = {1}, BalanceInfo = '{2}', mVIP_Link = {3}",
                Math.Max(cboBalanceMode.SelectedIndex, 0), Math.Max(cboScaleConvert.SelectedIndex, 0),
                txtBalanceInfo.Text.Replace("'", "''"), chb_mVIP_Link.Checked ? 1 : 0);
            // Failure is read from a non-empty returned string. The message is shown here, and the
            // bool goes back so btnSave_Click can hold back its success message.
            string sErr = DataHelperLocal.ExecuteSQL(sSql);
            if (sErr != "") MessageBox.Show("错误1102：" + sErr);
            return sErr == "";
        }

        /// <summary>
        /// 微信支付参数(已随前台参数保存)：丢弃按旧参数建立的移动支付连接，下次收款时按新参数重新建立
        /// </summary>
        public void A_setWeiXinPara()
        {
            // Only clears the five cached payment objects. btnSave_Click calls this after
            // A_SaveParaPos has written the mFPay_* fields.
            SysVar.pay = null;
            SysVar.pay2 = null;
            SysVar.pay_web = null;
            SysVar.XPay = null;
            SysVar.XPay2 = null;
        }

        /// <summary>
        /// Copies the first Parameter_Pos row into the controls. Combo values are stored as item
        /// positions, so a stored 2 selects the third item. Any exception stops the copy at that
        /// control and only shows its message; later controls keep their designer defaults.
        /// </summary>
        private void A_getParaPos()
        {
            try
            {
                string sql = "select * from Parameter_Pos";                
                DataTable dt = DataHelperLocal.GetDataTable(sql);

                if (dt.Rows.Count == 0)
                {
                    // Close here does not end the Load handler. The return leaves only this
                    // method, and A_getParaMain and the remaining Load steps still run.
                    MessageBox.Show("前台参数表数据不存在!", "提示");
                    this.Close();
                    return;
                }

                // Only the first row is read; A_SaveParaPos also edits row 0.
                DataRow row = dt.Rows[0];
                cboLedPort.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["LED_ComNeber"].ToString());
                cboPrinterSpec.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["PrinterSpec"].ToString());
                cboLedType.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["LED_Type"].ToString());
                cboOpenCashbox.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["MoneyBoxOut"].ToString());
                cboBaudRate.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["LED_ComMode"].ToString());
                cboPrinterPort.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["FPrinterPortID"].ToString());
                cboPrinCodeMode.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["PrinCodeMode"].ToString());
                cboPrinVIPInfo.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["PrinVIPInfo"].ToString());
                cboPaperSpec.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["PrinPaperSpec"].ToString());
                cboYwyInfo.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["PrinYwyInfo"].ToString());
                cboPrinMode.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["PrinMode"].ToString());
                cboUserInfo.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["PrinUserInfo"].ToString());
                cboPayType.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["PayType"].ToString());
                cboPrinterMode.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["PrinterMode"].ToString());
                cboSysStyle.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mFSysStyle"].ToString());
                cboCustShowSpec.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["CustShowSpec"].ToString());
                // Some calls pass the raw column value and others pass its ToString().
                // DBNull.ToString() yields an empty string, so those calls convert "" rather than
                // DBNull.
                cbomFScaleSpPrice.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mFScaleSpPrice"]);
                cboGetCoupon.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mFiled_05"]);
                cboGetRightType.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mFGetRightType"]);
                cboCodeBarVerify.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mFCodeBarVerify"]);
                cbomFTradeType.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mFTradeType"]);
                cbomFMemberRmoFlag.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mFMemberRmoFlag"]);
                cbomFScaleVipPrice.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mFScaleVipPrice"]);
                cbomFCardReaderID.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mFCardReaderID"]);
                chb_mFGetLargessKey.Checked = CommFunc.ConvertDBNullToBool(row["mFGetLargessKey"]);
                cbm_mFUpdataType.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mFUpdataType"]);
                nud_mVIP_minJe.Value = CommFunc.ConvertDBNullToDecimal(row["mVIP_minJe"].ToString());
                nudNullRows.Value = CommFunc.ConvertDBNullToInt32(row["PrinNullRows"].ToString());
                nudNullRowsH.Value = CommFunc.ConvertDBNullToInt32(row["PrinNullRowsH"].ToString());
                txtPosNumber.Text = CommFunc.ConvertDBNullToString(row["mFPosNumber"]);
                cboFfinanceID.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["FfinanceID"].ToString());
                // Convert.ToBoolean throws on DBNull. A null value in this or any later
                // Convert.ToBoolean column ends loading there through the catch below.
                chkMergedRowFlag.Checked = Convert.ToBoolean(row["mFMergedRowFlag"]);
                chkFchkFinanceAccount.Checked = Convert.ToBoolean(row["mFchkFinanceAccount"]);
                // A stored scale type of 3 or more is not applied, and cmbmFScaleType keeps its
                // designer selection.
                if (CommFunc.ConvertDBNullToInt32(row["mFScaleType"].ToString()) < 3)
                    cmbmFScaleType.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mFScaleType"].ToString());
                // Index 0 is the fallback when the stored baud rate matches no item text in the
                // loop below.
                cmbmFBaudRate.SelectedIndex = 0;
                cmbmFUPOS_Type.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mFUPOS_Type"].ToString());
                txtUPOSNumber.Text = CommFunc.ConvertDBNullToString(row["mFUPOSNumber"].ToString());
                cboUPOSComPort.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mFUPOSComPort"].ToString());
                nudComBaudRate.Value = CommFunc.ConvertDBNullToInt32(row["mFUPOSComBaudRate"].ToString());
                nudComTimeOut.Value = CommFunc.ConvertDBNullToInt32(row["mFUPOSComTimeOut"].ToString());
                nud_mFUpdataQty.Value = CommFunc.ConvertDBNullToInt32(row["mFUpdataQty"]);
                nudFCustdispLeft.Value = CommFunc.ConvertDBNullToInt32(row["mFCstShow_Left"]);
                nudFCustdispTop.Value = CommFunc.ConvertDBNullToInt32(row["mFCstShow_Top"]);
                nudFCustdispHeight.Value = CommFunc.ConvertDBNullToInt32(row["mFCstShow_Height"]);
                nudFCustdispWidth.Value = CommFunc.ConvertDBNullToInt32(row["mFCstShow_Width"]);
                txtmFCstShow_Show.Text = CommFunc.ConvertDBNullToString(row["mFCstShow_Show"]);
                chbmFCstShow_Flag.Checked = Convert.ToBoolean(row["mFCstShow_Flag"]);
                chbRebateCvtFlag.Checked = Convert.ToBoolean(row["mFRebateCvtFlag"]);
                cbo_mFLgDisFlag.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mFLgDisFlag"]);
                chb_mFiled_03.Checked = Convert.ToBoolean(row["mFiled_03"]);
                chb_mFiled_04.Checked = Convert.ToBoolean(row["mFiled_04"]);
                chb_mFLookName.Checked = Convert.ToBoolean(row["mFLookName"]);
                chb_mFGetVipPhone.Checked = Convert.ToBoolean(row["mFGetVipPhone"]);
                chb_mFBrokenNetCls.Checked = Convert.ToBoolean(row["mFBrokenNetCls"]);
                chb_mFReduceType.Checked = Convert.ToBoolean(row["mFReduceType"]);
                chb_mFMallBillFlag.Checked = Convert.ToBoolean(row["mFMallBillFlag"]);
                chb_Promo_AgioBZ.Checked = Convert.ToBoolean(row["Promo_AgioBZ"]);
                chb_PAgio_AgioBZ.Checked = Convert.ToBoolean(row["PAgio_AgioBZ"]);
                cmb_mFSelLgType.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mFSelLgType"]);
                cmb_mFSelPayType.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mFSelPayType"]);
                cmb_mFSendPayAmt.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mFSendPayAmt"]);
                chb_mFMallPrinFlag.Checked = Convert.ToBoolean(row["mFMallPrinFlag"]);
                chb_mFRefundPosFlag.Checked = Convert.ToBoolean(row["mFRefundPosFlag"]);
                nud_mFBillPrintPcs.Value = CommFunc.ConvertDBNullToInt32(row["mFBillPrintPcs"]);
                nud_mFAutoDeletePosDays.Value = CommFunc.ConvertDBNullToInt32(row["mFAutoDeletePosDays"]);
                cmomFPay_type.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mFPay_type"]);
                txtMCHID.Text = CommFunc.ConvertDBNullToString(row["mFPay_storeid"]);
                txtAPPID.Text = CommFunc.ConvertDBNullToString(row["mFPay_appid"]);
                txtKEY.Text = CommFunc.ConvertDBNullToString(row["mFPay_appkey"]);
                txtShopID.Text = CommFunc.ConvertDBNullToString(row["mFPay_shopid"]);
                txtFPay_endor_sn.Text = CommFunc.ConvertDBNullToString(row["mFPay_endor_sn"]);
                txtFPay_vendor_key.Text = CommFunc.ConvertDBNullToString(row["mFPay_vendor_key"]);
                txtFPay_activate_code.Text = CommFunc.ConvertDBNullToString(row["mFPay_activate_code"]);
                txtmFPay_XJL_Code.Text = CommFunc.ConvertDBNullToString(row["mFPay_XJL_Code"]);
                txtmFPay_XJL_Key.Text = CommFunc.ConvertDBNullToString(row["mFPay_XJL_Key"]);
                nu_mFDcPointQty.Value = CommFunc.ConvertDBNullToInt32(row["mFDcPointQty"]);
                nud_mFMPayRtTime.Value = CommFunc.ConvertDBNullToInt32(row["mFMPayRtTime"]);
                cbomFShowGoodsList.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mFShowGoodsList"]);
                cmb_mFClassBillType.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mFClassBillType"]);
                nud_PosTemp_Max.Value = CommFunc.ConvertDBNullToInt32(row["PosTemp_Max"]);
                txtWebServiceUrl.Text = CommFunc.ConvertDBNullToString(row["FWebServiceUrl"]);
                cmb_mVIP_LocaType.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mVIP_LocaType"]);
                cmb_FSetClassType.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["FSetClassType"]);
                cbo_FSelEmpType.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["FSelEmpType"]);
                cmb_mFIntegralFlag.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mFIntegralFlag"]);
                nu_mFDcPointQtyUn.Value = CommFunc.ConvertDBNullToInt32(row["mFDcPointQtyUn"]);
                cbo_mFGetherType.SelectedIndex = CommFunc.ConvertDBNullToInt32(row["mFGetherType"]);

                // Compares item text with the stored mFBaudRate text; e.g. stored "9600" selects
                // the item whose text is "9600" and stops the search.
                for (int i = 0; i < cmbmFBaudRate.Items.Count; i++)
                {
                    if (cmbmFBaudRate.Items[i].ToString() == CommFunc.ConvertDBNullToString(row["mFBaudRate"].ToString()))
                    { cmbmFBaudRate.SelectedIndex = i; break; }
                }
                // For a stored value below 2, the stored text is put into the combo directly
                // instead of choosing an item. A_SaveParaPos saves cmbmFBaudRate.Text, so the text
                // shown is what gets written back.
                if (CommFunc.ConvertDBNullToInt32(row["mFBaudRate"].ToString()) < 2) cmbmFBaudRate.Text = CommFunc.ConvertDBNullToString(row["mFBaudRate"].ToString());
                txtmFScalePort.Text = row["mFScalePort"].ToString();
                txtPrinTitle1.Text = row["PrinTitle1"].ToString();
                txtPrinTitle2.Text = row["PrinTitle2"].ToString();
                txtFooter1.Text = row["PrinFooter1"].ToString();
                txtFooter2.Text = row["PrinFooter2"].ToString();
                cboPrinter.Text = row["Printer_COM"].ToString();
                chkmFullScreeFlag.Checked = Convert.ToBoolean(row["mFullScreeFlag"]);
                // A null mFPrDecimal defaults to index 0; otherwise the stored number is used as
                // the index.
                if (row["mFPrDecimal"] == null || row["mFPrDecimal"] == DBNull.Value)
                {
                    cbomFPrDecimal.SelectedIndex = 0;
                }
                else
                {
                    cbomFPrDecimal.SelectedIndex = Convert.ToInt32(row["mFPrDecimal"].ToString());
                }

                txtStock.Tag = CommFunc.ConvertDBNullToInt32(row["DefaultStBm"]);
                if (txtStock.Tag.ToString() != "")
                {
                    // Looks up the name of the stored default storage id. If no Storage row has
                    // that id, txtStock.Text keeps its text and SysVar.iStockID is left as it was.
                    sql = "select * from Storage where stid =" + txtStock.Tag;
                    DataTable dtStock = DataHelperLocal.GetDataTable(sql);
                    if (dtStock.Rows.Count>0)
                    {
                        DataRow rowstock = dtStock.Rows[0];
                        txtStock.Text = rowstock["stmc"].ToString();
                        // Publishes the stored default storage to the SysVar global as soon as the
                        // form loads, before any save.
                        SysVar.iStockID = CommFunc.ConvertDBNullToInt32(txtStock.Tag);
                    }
                }
                // With trade type 1, tctScale is detached from its parent and is not shown for the
                // life of this form.
                if (cbomFTradeType.SelectedIndex == 1)
                {
                    tctScale.Parent = null;
                }
            }
            catch (Exception ex)
            {
                // Errors are only shown. The form stays open with whatever controls were filled
                // before the failure.
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Copies the first Parameter row into the balance and member-link controls.
        /// Convert.ToInt32 throws on an empty string, so a null BalanceMode or FScaleConvert stops
        /// the copy and the catch shows the message.
        /// </summary>
        private void A_getParaMain()
        {
            try
            {
                string sql = "select * from Parameter";
                DataTable dt = DataHelperLocal.GetDataTable(sql);

                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("参数表数据不存在!", "提示");
                    this.Close();
                    return;
                }

                DataRow row = dt.Rows[0];
                cboBalanceMode.SelectedIndex = Convert.ToInt32(row["BalanceMode"].ToString());
                cboScaleConvert.SelectedIndex = Convert.ToInt32(row["FScaleConvert"].ToString());
                txtBalanceInfo.Text = row["BalanceInfo"].ToString();
                chb_mVIP_Link.Checked = CommFunc.ConvertDBNullToBool(row["mVIP_Link"]);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 获取计算机中所有可用的打印机
        /// </summary>
        private void getPrinter()
        {


            ///获取本地打印机列表 
            System.Drawing.Printing.PrintDocument fPrintDocument = new System.Drawing.Printing.PrintDocument();
            // Printer names are appended without clearing the list first. The new PrintDocument
            // starts on the system default printer, and its name becomes the combo text below.
            foreach (string fPrinterName in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                cboPrinter.Items.Add(fPrinterName);
            }

            //获取默认打印机名称
            cboPrinter.Text = fPrintDocument.PrinterSettings.PrinterName;
        }

        /// <summary>
        /// Builds grid columns from the spec text of DGVs_SetText. Each entry has the form
        /// "GridName:col;col;...", where col is "name,header,width,type,dataProperty" with an
        /// optional sixth field. An entry whose grid name finds no control is skipped.
        /// </summary>
        private void setDataGrid()
        {
            //加载表控件数据  
            string[] DGVs = DGVs_SetText();
            for (int i = 0; i < DGVs.Length; i++)
            {
                string DGV = DGVs[i];
                // Blank entries come from splitting on \r and \n separately; they are skipped
                // here.
                if (DGV.Trim() == "") { continue; }                
                string[] str1 = DGV.Split(':');

                System.Windows.Forms.Control[] ctrs = this.Controls.Find(str1[0], true);
                if (ctrs.Length == 0) { continue; }
                // The 'as' cast gives null if the control found under that name is not a
                // DataGridView.
                DataGridView dgv1 = ctrs.First() as System.Windows.Forms.DataGridView;

                string[] cols = str1[1].Split(';');
                foreach (string col in cols)
                {
                    if (col.Trim() == "") { continue; }
                    string[] c1 = col.Split(',');

                   
                    // Five fields: the column is added and shown. Six fields with "false": it is
                    // added and then hidden by name. Six fields with another value: the sixth
                    // value is passed to the helper. Other field counts add nothing. E.g.
                    // "d1FItemID,序号,60,text,FItemID,false" gives a hidden text column 60 wide
                    // bound to FItemID.
                    if (c1.Length == 5)
                    {
                        // The helper takes the fields in another order: type, name, header, width,
                        // then true and the data property.
                        dgv1.Columns.Add(CommDataGridViewColumn.setDataGridViewColumn(c1[3],
                              c1[0], c1[1], CommFunc.ConvertDBNullToInt32(c1[2]), true, c1[4]));
                    }
                    else if (c1.Length == 6)
                    {
                        if (c1[5] == "false")
                        {
                            dgv1.Columns.Add(CommDataGridViewColumn.setDataGridViewColumn(c1[3],
                              c1[0], c1[1], CommFunc.ConvertDBNullToInt32(c1[2]), true, c1[4]));
                            // Hidden columns still bind to their data property; they are just not
                            // displayed.
                            dgv1.Columns[c1[0]].Visible = false;
                        }
                        else
                        {
                            dgv1.Columns.Add(CommDataGridViewColumn.setDataGridViewColumn(c1[3],
                              c1[0], c1[1], CommFunc.ConvertDBNullToInt32(c1[2]), true, c1[4], c1[5]));
                        }
                    } 
                }                
            }            
        }
        
        /// <summary>
        /// DGV
        /// </summary>
        private string[] DGVs_SetText()
        {
            // Each grid section starts with \r\n. Split on "\r\n".ToCharArray() splits at every \r
            // and every \n, so "\r\nDGV1:...\r\nDGV2:..." gives "", "", "DGV1:...", "",
            // "DGV2:...". setDataGrid skips the empty entries.
            string[] strArray = null;
            string str = "";
            str += "\r\nDGV1";
            str += ":d1FItemID,序号,60,text,FItemID,false";
            str += ";d1FPayID,结算类型ID,90,text,FPayID,false";
            str += ";d1FCode,参数编码,140,text,FCode,false";
            str += ";d1FChecked,是否可修改,80,chk,FChecked,false";
            // In DGV1 only FName, FVales and FRemark have no sixth field, so only those three
            // columns show; the rest are hidden.
            str += ";d1FName,参数名称,140,text,FName";
            str += ";d1FVales,参数值,160,text,FVales";
            str += ";d1FRemark,参数说明,140,text,FRemark";
            str += ";d1FDatatype,参数类型,120,text,FDatatype,false";
            str += ";d1FExplanation,摘要,120,text,FExplanation,false";
          
            str += "\r\nDGV2";
            str += ":d2FItemID,序号,60,text,FItemID,false";
            str += ";d2FPayID,结算类型ID,100,text,FPayID,false";
            // The Load handler casts this column to DataGridViewComboBoxColumn, so its 'cbox' type
            // code must produce that column type.
            str += ";d2PayTypeInfo,结算类型,100,cbox,PayTypeInfo";
            str += ";d2FCode,结算方式,100,text,FCode";
            str += ";d2FName,票据类型,120,text,FName";
            str += ";d2FVales,本方银行帐号,150,text,FVales";
            str += ";d2FChecked,是否可修改,80,chk,FChecked";
            str += ";d2FIsDetail,是否交款明细,90,chk,FIsDetail";
            str += ";d2FExplanation,摘要,100,text,FExplanation";
            str += ";d2FRemark,备注,80,text,FRemark,false";
            str += ";d2FDatatype,参数类型,120,text,FDatatype,false";

            strArray = str.Split("\r\n".ToCharArray()); //这里通过\r\n进行分割
            return strArray;
        }
        

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// Writes each priority row back to its Parameter_Pos column, one UPDATE per row with no
        /// WHERE. E.g. a row with FDataType 2 and FOrderBy 5 runs "Update Parameter_Pos Set
        /// mFVipPrice_Prom = 5".
        /// </summary>
        private bool SaveVipPriceSet()
        {
            string sqlText = "";
            int iType = 0;
            int iPrice = 0;

            try
            {
                for (int i = 0; i < gridList.Rows.Count; i++)
                {
                    iType = CommFunc.ConvertDBNullToInt32(gridList.Rows[i].Cells["FDataType"].Value);
                    iPrice = CommFunc.ConvertDBNullToInt32(gridList.Rows[i].Cells["FOrderBy"].Value);
                    if (iType == 1)
                    {
                        sqlText = string.Format("Update Parameter_Pos Set mFVipPrice_Base = {0}", iPrice);
                    }
                    else if (iType == 2)
                    {
                        sqlText = string.Format("Update Parameter_Pos Set mFVipPrice_Prom = {0}", iPrice);
                    }
                    else if (iType == 3)
                    {
                        sqlText = string.Format("Update Parameter_Pos Set mFVipPrice_TDis = {0}", iPrice);
                    }
                    string sErr = DataHelperLocal.ExecuteSQL(sqlText);
                    // The first failing update ends the loop. Updates that already ran stay
                    // applied, since no transaction wraps them.
                    if (sErr != "") throw new Exception(sErr);
                }
                return true;
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
                return false;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {   
                // An empty URL is rejected before anything is saved.
                if (txtWebServiceUrl.Text == "")
                {
                    MessageBox.Show("后台登录地址不能为空!");
                    return;
                }
                // Update type 1 cannot be combined with member mode 3 or 4. In that case the
                // handler returns and nothing is saved.
                if (cbm_mFUpdataType.SelectedIndex == 1 && (cbomFMemberRmoFlag.SelectedIndex == 3 || cbomFMemberRmoFlag.SelectedIndex == 4))
                {
                    MessageBox.Show("会员连锁方式为平台会员时，不能选择批量上传数据!");
                    return;
                }

                string strWebServiceUrl = CommFunc.ConvertDBNullToString(txtWebServiceUrl.Text);
                string tmpText = strWebServiceUrl.Substring(strWebServiceUrl.Length-1,1);
                if (tmpText == "/") strWebServiceUrl = strWebServiceUrl.Substring(0, strWebServiceUrl.Length - 1);
                tmpText = strWebServiceUrl.Length > 0 ? strWebServiceUrl.Substring(strWebServiceUrl.Length - 1, 1) : "/";
                if (tmpText == "/")
                {
                    MessageBox.Show("请填写正确的后台登录地址!");
                    return;
                }
                // The trimmed URL is written back to the textbox because A_SaveParaPos stores the
                // textbox text.
                txtWebServiceUrl.Text = strWebServiceUrl;
                // Each save is called first and then combined with &&, so all three run even if an
                // earlier one failed. bSaved stays true only if all three succeed.
                bool bSaved = A_SaveParaPos();
                bSaved = A_SaveParaMain() && bSaved;
                bSaved = SaveVipPriceSet() && bSaved;

                // SetLedPara and GetSysPara are called only after the three table saves have run.
                SysClass sysLib = new SysClass();
                sysLib.SetLedPara();
                sysLib.GetSysPara();
                //财务接口为 NC 时，财务设置按所选的门店存到总部
                if (SysVar.financeID == Convert.ToInt32(sysEnum.enumFinance.NC5))
                {
                    RmoWebService.GetRmoState(true);
                    NccController.SaveInterfaceToSvr();
                }
                // Runs after the new mFPay_* values are in Parameter_Pos.
                A_setWeiXinPara();
                // The corporate name goes to the INI file rather than the database.
                API.IniWriteValue("Local", "UserCorp", txt_CorpName.Text, API.sIniFile);
                
                // The steps above run whether or not the saves succeeded; only this message
                // depends on all three.
                if (bSaved) MessageBox.Show("保存成功！");                
            }
            catch (SqlException err)
            {
                // Only SqlException is caught here; other exception types leave this handler.
                MessageBox.Show("错误：" + err.Message);

            }
            finally
            { }
        }

        /// <summary>
        /// Edits row 0 of Parameter_Pos through a SqlDataAdapter. Its SqlCommandBuilder derives the
        /// UPDATE from "select *", which needs a primary key or unique column in the table. Each
        /// control value is written as the same kind it was loaded as: combo index, numeric value,
        /// text or check flag.
        /// </summary>
        private bool A_SaveParaPos()
        {
            SqlConnection conn = null;
            string sqlText = "select * from Parameter_Pos";
            DataTable dt = DataHelperLocal.GetDataTable(sqlText);
            try
            {
                conn = new SqlConnection(SysVar.sLocalCon);
                
                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = new SqlCommand(sqlText, conn);
                SqlCommandBuilder cmdB = new SqlCommandBuilder(da);

                conn.Open();
                da.Fill(dt);

                DataRow row = dt.Rows[0];
                row.BeginEdit();
                row["LED_ComNeber"] = cboLedPort.SelectedIndex;
                row["LED_ComMode"] = cboBaudRate.SelectedIndex;
                row["LED_Type"] = cboLedType.SelectedIndex;
                row["PrinterSpec"] = cboPrinterSpec.SelectedIndex;
                row["MoneyBoxOut"] = cboOpenCashbox.SelectedIndex;
                row["mFPrDecimal"] = cbomFPrDecimal.SelectedIndex;
                row["FPrinterPortID"] = cboPrinterPort.SelectedIndex;
                row["PrinCodeMode"] = cboPrinCodeMode.SelectedIndex;
                row["PrinVIPInfo"] = cboPrinVIPInfo.SelectedIndex;
                row["PrinPaperSpec"] = cboPaperSpec.SelectedIndex;
                row["PrinYwyInfo"] = cboYwyInfo.SelectedIndex;
                row["PrinMode"] = cboPrinMode.SelectedIndex;
                row["PrinUserInfo"] = cboUserInfo.SelectedIndex;
                row["PayType"] = cboPayType.SelectedIndex;
                row["PrinterMode"] = cboPrinterMode.SelectedIndex;
                row["mFSysStyle"] = cboSysStyle.SelectedIndex;
                row["mFGetRightType"] = cboGetRightType.SelectedIndex;

                row["PrinNullRows"] = nudNullRows.Value;
                row["PrinNullRowsH"] = nudNullRowsH.Value;

                row["PrinTitle1"] = txtPrinTitle1.Text;
                row["PrinTitle2"] = txtPrinTitle2.Text;
                row["PrinFooter1"] = txtFooter1.Text;
                row["PrinFooter2"] = txtFooter2.Text;

                row["Printer_COM"] = cboPrinter.Text;
                row["mFullScreeFlag"] = chkmFullScreeFlag.Checked;
                row["mFMergedRowFlag"] = chkMergedRowFlag.Checked;
                row["mFchkFinanceAccount"] = chkFchkFinanceAccount.Checked;

                row["CustShowSpec"] = cboCustShowSpec.SelectedIndex;

                row["mFPosNumber"] = txtPosNumber.Text;
                row["FfinanceID"] = cboFfinanceID.SelectedIndex;
                
                row["mFScaleType"] = cmbmFScaleType.SelectedIndex;
                row["mFBaudRate"] = cmbmFBaudRate.Text;
                row["mFScalePort"] = txtmFScalePort.Text;
                row["mVIP_minJe"] = nud_mVIP_minJe.Value;
                row["mFiled_05"] = cboGetCoupon.SelectedIndex;
                row["mFCodeBarVerify"] = cboCodeBarVerify.SelectedIndex;
                row["mFShowGoodsList"] = cbomFShowGoodsList.SelectedIndex;
                row["mFUPOS_Type"] = cmbmFUPOS_Type.SelectedIndex;
                row["mFUPOSNumber"] = txtUPOSNumber.Text;
                row["mFUPOSComPort"] = cboUPOSComPort.SelectedIndex;

                row["mFUPOSComBaudRate"] = nudComBaudRate.Value;
                row["mFUPOSComTimeOut"] = nudComTimeOut.Value;
                row["mFScaleSpPrice"] = cbomFScaleSpPrice.SelectedIndex;
                row["mFTradeType"] = cbomFTradeType.SelectedIndex;
                row["mFMemberRmoFlag"] = cbomFMemberRmoFlag.SelectedIndex;
                row["mFMPayRtTime"] = nud_mFMPayRtTime.Value;
                row["mFScaleVipPrice"] = cbomFScaleVipPrice.SelectedIndex;               
                row["mFCardReaderID"] = cbomFCardReaderID.SelectedIndex;
                row["mFGetVipPhone"] = chb_mFGetVipPhone.Checked;
                row["mFBrokenNetCls"] = chb_mFBrokenNetCls.Checked;
                row["mFReduceType"] = chb_mFReduceType.Checked;
                row["mFUpdataType"] = cbm_mFUpdataType.SelectedIndex;
                row["mFUpdataQty"] = nud_mFUpdataQty.Value;
                row["mFRefundPosFlag"] = chb_mFRefundPosFlag.Checked;

                row["mFCstShow_Left"] = nudFCustdispLeft.Value;
                row["mFCstShow_Height"] = nudFCustdispHeight.Value;
                row["mFCstShow_Width"] = nudFCustdispWidth.Value;
                row["mFCstShow_Top"] = nudFCustdispTop.Value;
                row["mFCstShow_Show"] = txtmFCstShow_Show.Text;
                row["mFCstShow_Flag"] = chbmFCstShow_Flag.Checked;
                row["mFRebateCvtFlag"] = chbRebateCvtFlag.Checked;
                row["mFLgDisFlag"] = cbo_mFLgDisFlag.SelectedIndex;
                row["mFiled_03"] = chb_mFiled_03.Checked;
                row["mFiled_04"] = chb_mFiled_04.Checked;
                row["mFLookName"] = chb_mFLookName.Checked;
                row["mFIntegralFlag"] = cmb_mFIntegralFlag.SelectedIndex;
                row["mFMallBillFlag"] = chb_mFMallBillFlag.Checked;
                row["mFSelLgType"] = cmb_mFSelLgType.SelectedIndex;
                row["mFSelPayType"] = cmb_mFSelPayType.SelectedIndex;
                row["mFMallPrinFlag"] = chb_mFMallPrinFlag.Checked;
                row["mFBillPrintPcs"] = nud_mFBillPrintPcs.Value;
                row["Promo_AgioBZ"] = chb_Promo_AgioBZ.Checked;
                row["PAgio_AgioBZ"] = chb_PAgio_AgioBZ.Checked;
                row["mFSendPayAmt"] = cmb_mFSendPayAmt.SelectedIndex;
                row["mFGetLargessKey"] = chb_mFGetLargessKey.Checked;
                row["mFAutoDeletePosDays"] = nud_mFAutoDeletePosDays.Value;
                row["mFPay_type"] = cmomFPay_type.SelectedIndex;
                row["mFPay_storeid"] = txtMCHID.Text;
                row["mFPay_appid"] = txtAPPID.Text;
                row["mFPay_appkey"] = txtKEY.Text;
                row["mFPay_shopid"] = txtShopID.Text;
                row["mFPay_endor_sn"] = txtFPay_endor_sn.Text;
                row["mFPay_vendor_key"] = txtFPay_vendor_key.Text;
                row["mFPay_activate_code"] = txtFPay_activate_code.Text;
                row["mFPay_XJL_Code"] = txtmFPay_XJL_Code.Text;
                row["mFPay_XJL_Key"] = txtmFPay_XJL_Key.Text;
                row["FWebServiceUrl"] = txtWebServiceUrl.Text;
                row["mFDcPointQty"] = nu_mFDcPointQty.Value;
                row["mFClassBillType"] = cmb_mFClassBillType.SelectedIndex;
                row["PosTemp_Max"] = nud_PosTemp_Max.Value;
                row["mVIP_LocaType"] = cmb_mVIP_LocaType.SelectedIndex;
                row["FSetClassType"] = cmb_FSetClassType.SelectedIndex;
                row["FSelEmpType"] = cbo_FSelEmpType.SelectedIndex;
                row["mFDcPointQtyUn"] = nu_mFDcPointQtyUn.Value;
                row["mFGetherType"] = cbo_mFGetherType.SelectedIndex;
                // These globals change in memory before da.Update runs, so they keep the new
                // values even if the write fails.
                SysVar.financeID = cboFfinanceID.SelectedIndex;
                SysVar.iPrDecimal = cbomFPrDecimal.SelectedIndex;
                SysVar.iDcPointQtyUn = CommFunc.ConvertDBNullToInt32(nu_mFDcPointQtyUn.Value);
                // A zero tag leaves the stored DefaultStBm unchanged, so the default storage can
                // be changed but not cleared here.
                if (SysFunction.ConvertToInt(txtStock.Tag) != 0)
                {
                    row["DefaultStBm"] = SysFunction.ConvertToInt(txtStock.Tag);
                }

                row.EndEdit();
                // Sends the edited row through the builder's UPDATE, and AcceptChanges then marks
                // the table unchanged.
                da.Update(dt);
                dt.AcceptChanges();
                // Same visibility rule as in the Load handler: pay type indexes 0 to 2 show the
                // group.
                gbx_wocai.Visible = false;
                if (cmomFPay_type.SelectedIndex < 3) gbx_wocai.Visible = true;

                // For UPOS type 3, the selected COM port text goes into the [serial] section, key
                // "port", of the INI file in the application's startup folder.
                if (cmbmFUPOS_Type.SelectedIndex == 3)
                {
                    string sFile = System.Windows.Forms.Application.StartupPath + "\\HyPos+Cashier.Ini";
                    API.IniWriteString("serial", "port", cboUPOSComPort.Text, sFile);
                }

                // When checked, FUploadFlag is set to 1 only for the three listed log keys. When
                // unchecked, it is reset to 0 on every t_UserLog row.
                if (chb_Promo_AgioBZ.Checked == true)
                {
                    sqlText = "Update t_UserLog Set FUploadFlag = 1 WHERE (FKey = 'mDeleteARow') OR (FKey = 'mCancelOrder') OR (FKey = 'mHanguppOrder')";
                }
                else
                {
                    sqlText = "Update t_UserLog Set FUploadFlag = 0";
                }
                DataHelperLocal.ExecuteSQL(sqlText);
                return true;
            }
            catch (SqlException err)
            {
                MessageBox.Show("错误1101：" + err.Message);
                return false;

            }
            finally
            {
                // Runs after a normal return and after a caught SqlException, closing the
                // adapter's connection.
                conn.Close();
            }

        }
    }
}
