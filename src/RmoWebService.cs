/*
 * Wraps every call this point-of-sale client makes to the remote POSWebService endpoint, built
 * from SysVar.sWebServiceUrl, behind static methods. Each call first checks two shared flags.
 * SysVar.bWebServiceFlag turns remote access off entirely, and SysVar.NetState caches whether the
 * service is reachable. GetRmoState or GetWebServiceState (or setRmo) must therefore set NetState
 * to true before any data call does work. Most calls send a DataSet as a byte buffer made by
 * UnZipClass and turn the reply buffer back into a DataSet or DataTable. Others send
 * KSSecurity.Des-encoded JSON strings. Failures come back as null, 0, false or an empty string
 * rather than as exceptions.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.Net;
using System.Diagnostics;

namespace POS
{
    //与远程数据服务器通讯接口
    internal class RmoWebService
    {
        //调试用

        public static object setRmo()
        {
            // Marks the service as reachable without any network check, so every later call skips
            // the probe in GetWebServiceState and goes straight to the remote service.
            SysVar.NetState = true;
            return 0;
        }

        //获取SOAP服务状态
        public static bool GetWebServiceState()
        {
            // Once NetState is true, later calls return at once without probing again. Within this
            // class, only GetRmoState (when bWebServiceFlag is off) sets it back to false.
            if (SysVar.NetState) return true;
            else
            {
                try
                {
                    // The probe asks for the service description by appending "?wsdl" to the same
                    // .asmx address that every data call uses.
                    string mUrl = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx" + "?wsdl";
                    HttpWebRequest WebReq = (HttpWebRequest)WebRequest.Create(mUrl);
                    WebReq.UseDefaultCredentials = true;
                    WebReq.Method = "GET";
                    // A 5000 ms timeout bounds how long the caller waits when the server cannot be
                    // reached; a timeout surfaces as a WebException and is handled below.
                    WebReq.Timeout = 5000;
                    HttpWebResponse WebResp = (HttpWebResponse)WebReq.GetResponse();
                    // Only an HTTP 200 reply whose content type begins with "text/xml" counts as a
                    // working service. Any other status or content type records the service as
                    // unreachable.
                    if (WebResp.StatusCode == HttpStatusCode.OK && 
                        WebResp.ContentType.Substring(0,8).Equals("text/xml"))
                    {
                        WebResp.Close();
                        SysVar.NetState = true;
                        return true;
                    }
                    else
                    {                        
                        WebResp.Close();
                        SysVar.NetState = false;
                        return false;
                    }
                }
                catch(WebException ex)
                {
                    // Only WebException is caught here; the failure is written to the trace output
                    // and cached as offline, so the next call will probe again.
                    Trace.Write(ex.Message);
                    SysVar.NetState = false;
                    return false;
                }
            }
        }

        /// <summary>
        /// 获取服务器状态
        /// </summary>
        public static bool GetRmoState(bool bState)
        {
            // When remote access is switched off, the cached state is forced to offline, so every
            // data call in this class returns its empty result until the flag is turned back on
            // and the state is probed again.
            if (!SysVar.bWebServiceFlag)
            {
                SysVar.NetState = false;
                return false;
            }

            // Does the actual reachability check; the bState argument takes no part in the result.
            return RmoWebService.GetWebServiceState();
        }

        /// <summary>
        /// Sends the request DataSet as a buffer and returns the reply buffer converted back to a
        /// DataSet. It returns null when remote access is disabled, the service is marked offline,
        /// or any exception occurs. Most DataSet methods below follow this same pattern and differ
        /// only in the remote method they call and in how they report errors.
        /// </summary>
        public static DataSet GetPosBaseData(DataSet ds)
        {
            if (!SysVar.bWebServiceFlag)
                return null;

            if (!SysVar.NetState) return null;

            try
            {
                // A new proxy is created for every call and pointed at the configured base URL, so
                // a change to SysVar.sWebServiceUrl takes effect on the next call.
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";

                byte[] data = xmlDoc.GetPosBaseData(UnZipClass.ConvertDataSetToZipBuffer(ds));

                DataSet retSet = UnZipClass.ConvertZipBufferToDataSet(data);
                return retSet;
            }
            catch (Exception ex)
            {
                // Errors go to SysClass.HandlerErr with a prefixed message. The caller sees only
                // the null return and cannot tell a failure from a disabled or offline service.
                SysClass.HandlerErr("错误信息:" + ex.Message);
                return null;
            }
        }
        /// <summary>
        /// 获取返回验证信息
        /// </summary>
        public static string GetPosIdentifyJson()
        {
            try
            {
                // Builds a one-element JSON array holding a fixed FTimeStamp of "0", the terminal
                // identify string, the user id and the client POS id. The values are inserted by
                // plain concatenation.
                string jsonStr = "[{\"FTimeStamp\":\"0\",\"FIdentify\":\""+SysVar.sFIdentify+"\",\"FUserID\":\""+SysVar.iUserID.ToString()+"\",\"FClientID\":\""+SysVar.iClientPosID.ToString()+"\"}]";
                // The whole JSON text is passed through KSSecurity.Des.Encode, and that encoded
                // form is what the server receives as the identity argument.
                jsonStr =  KSSecurity.Des.Encode(jsonStr);
                return jsonStr;
            }
            catch
            {
                // Any failure while building or encoding yields an empty string, which is then
                // sent to the server as the identity.
                return "";
            }
        }
        /// <summary>
        /// 获取编码过行
        /// </summary>
        public static string GetPosEncodeSQL(string hsql)
        {
            try
            {
                // The current timestamp from SysFunction.GetTimeStamp is encoded first so that
                // part of it can be used as a trailing suffix.
                string strDateTime = KSSecurity.Des.Encode(SysFunction.GetTimeStamp());
                // Keeps only the last six characters of the encoded timestamp. For a ten-character
                // encoded value "abcdefghij", Substring(4, 6) gives "efghij". An encoded value
                // shorter than six characters throws, which ends in the empty-string return below.
                strDateTime = strDateTime.Substring(strDateTime.Length - 6, 6);
                string backsql = KSSecurity.Des.Encode(hsql);
                // The statement is encoded on its own first, and the six-character suffix is then
                // appended to the encoded text, not to the plain statement.
                backsql = backsql + strDateTime;
                // A second encoding wraps the encoded statement together with its suffix. The
                // server therefore receives a doubly encoded string.
                backsql = KSSecurity.Des.Encode(backsql);
                return backsql;
            }
            catch
            {
                // An empty string is returned on any failure, and SetPosExecuteSQL will still send
                // it to the server.
                return "";
            }
        }
        /// <summary>
        /// 执行语句
        /// </summary>
        public static string SetPosExecuteSQL(string hsql)
        {
            // Returns null for both a disabled and an offline service, while an empty string means
            // the server replied with nothing.
            if (!SysVar.bWebServiceFlag) return null;

            if (!SysVar.NetState) return null;

            try
            {
                // The identity JSON and the encoded statement are each built by the helpers above.
                // If either helper fails, an empty string goes to the server in its place.
                string sPosIdentify=GetPosIdentifyJson();
                string sSQL = GetPosEncodeSQL(hsql);

                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();

                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";

                // The server takes the identity and the encoded statement as two separate string
                // arguments and returns an encoded string.
                string sResult  = xmlDoc.SetPosExecuteSQL(sPosIdentify, sSQL);

                // An empty reply is passed through unchanged, because only a non-empty reply is
                // decoded.
                if (sResult == "")
                {
                    return "";
                }
                else
                {
                    // A non-empty reply is decoded with KSSecurity.Des.Decode before it is
                    // returned to the caller.
                    return KSSecurity.Des.Decode(sResult);
                }
            }
            catch (Exception ex)
            {
                // On an exception, the exception's message text is returned in place of a decoded
                // result, so callers receive a string in every case except disabled or offline.
                return ex.Message;
            }
        }

        /// <summary>
        /// Sends a query as encoded JSON rather than as a DataSet buffer, and converts the byte
        /// reply into a DataSet. It returns null when disabled, offline or on error.
        /// </summary>
        public static DataSet GetPosDataSetBySql(string msql)
        {
            if (!SysVar.bWebServiceFlag) return null;

            if (!SysVar.NetState) return null;

            try
            {
                // The query text and the identify string are concatenated straight into the JSON
                // value, and FTimeStamp is fixed at "0" as in GetPosIdentifyJson.
                string jsonStr = "[{\"FTimeStamp\":\"0\",\"FIdentify\":\"" + SysVar.sFIdentify + "\",\"FCommand\":\"" + msql + "\"}]";
                jsonStr = KSSecurity.Des.Encode(jsonStr);

                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();

                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";

                // The encoded JSON is the only argument, and the server replies with a byte buffer
                // in the same format the DataSet calls use.
                byte[] sResult = xmlDoc.GetPosDataSet(jsonStr);

                DataSet ds = UnZipClass.ConvertZipBufferToDataSet(sResult);

                return ds;
            }
            catch (Exception ex)
            {
                SysClass.HandlerErr("错误信息:" + ex.Message);
                return null;
            }
        }

        public static DataTable GetPosDataTableBySql(string msql)
        {
            // Passes a null from GetPosDataSetBySql straight through, whether the cause was a
            // disabled service, an offline state or an error.
            DataSet ds = RmoWebService.GetPosDataSetBySql(msql);
            if (ds == null) return null;
            // Takes only the first table, and expects the DataSet to contain at least one. This
            // method has no try block, so an exception raised here reaches the caller.
            DataTable vendorList = ds.Tables[0];
            return vendorList;
        }

        /// <summary>
        /// Uses the same DataSet-in, DataSet-out pattern as GetPosBaseData, calling the remote
        /// GetPosBillData and reporting errors through SysClass.HandlerErr.
        /// </summary>
        public static DataSet GetPosBillData(DataSet ds)
        {
            if (!SysVar.bWebServiceFlag) return null;

            if (!SysVar.NetState) return null;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";
                byte[] data = xmlDoc.GetPosBillData(UnZipClass.ConvertDataSetToZipBuffer(ds));
                DataSet retSet = UnZipClass.ConvertZipBufferToDataSet(data);
                return retSet;
            }
            catch (Exception ex)
            {
                SysClass.HandlerErr("错误信息:" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Uses the same DataSet-in, DataSet-out pattern, calling the remote GetStockTotalTime.
        /// </summary>
        public static DataSet GetStockTotalTime(DataSet ds)
        {
            if (!SysVar.bWebServiceFlag) return null;

            if (!SysVar.NetState) return null;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";

                byte[] data = xmlDoc.GetStockTotalTime(UnZipClass.ConvertDataSetToZipBuffer(ds));
                DataSet retSet = UnZipClass.ConvertZipBufferToDataSet(data);

                return retSet;
            }
            catch (Exception ex)
            {
                SysClass.HandlerErr("错误信息:" + ex.Message);
                return null;
            }
        }

        //压缩POS数据
        public static int SetPOSBillData(DataSet ds)
        {
            // Upload calls return an int, and they use 0 for disabled, offline and error alike.
            // Callers can only tell success from those cases by a non-zero value from the server.
            if (!SysVar.bWebServiceFlag) return 0;

            if (!SysVar.NetState) return 0;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";
                // The integer is whatever the remote SetPOSBillData returns, passed on without any
                // checking.
                int iValue = xmlDoc.SetPOSBillData(UnZipClass.ConvertDataSetToZipBuffer(ds));

                return iValue;
            }
            catch (Exception ex)
            {
                SysClass.HandlerErr("错误信息:" + ex.Message);
                // On an exception the error is reported through SysClass.HandlerErr and 0 is
                // returned, the same value as a disabled or offline service.
                return 0;
            }
        }

        /// <summary>
        /// Uses the same int-returning upload pattern as SetPOSBillData, sending the DataSet to the
        /// remote SetPosUserLog.
        /// </summary>
        public static int SetPosUserLog(DataSet ds)
        {
            if (!SysVar.bWebServiceFlag) return 0;

            if (!SysVar.NetState) return 0;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";
                int iValue = xmlDoc.SetPosUserLog(UnZipClass.ConvertDataSetToZipBuffer(ds));

                return iValue;

            }
            catch (Exception ex)
            {
                SysClass.HandlerErr("错误信息:" + ex.Message);
                return 0;
            }
        }


        //压缩分类数据
        public static int SetPOSClassData(DataSet ds)
        {
            // Uses the same int-returning upload pattern, sending the DataSet to the remote
            // SetPOSClassData.
            if (!SysVar.bWebServiceFlag) return 0;

            if (!SysVar.NetState) return 0;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";
                int iValue = xmlDoc.SetPOSClassData(UnZipClass.ConvertDataSetToZipBuffer(ds));

                return iValue;
            }
            catch (Exception ex)
            {
                SysClass.HandlerErr("错误信息:" + ex.Message);
                return 0;
            }
        }
        //压缩会员销售数据
        public static DataSet SetPOSClassDataToAPI(DataSet ds)
        {
            // Unlike SetPOSClassData, this call returns the server's reply converted to a DataSet
            // rather than an integer.
            if (!SysVar.bWebServiceFlag) return null;

            if (!SysVar.NetState) return null;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";
                byte[] data = xmlDoc.SetPOSClassDataToAPI(UnZipClass.ConvertDataSetToZipBuffer(ds));
                DataSet retSet = UnZipClass.ConvertZipBufferToDataSet(data);

                return retSet;
            }
            catch (Exception ex)
            {
                SysClass.HandlerErr("错误信息:" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Uses the same DataSet-in, DataSet-out pattern, calling the remote SetReceiveData.
        /// </summary>
        public static DataSet SetReceiveData(DataSet ds)
        {
            if (!SysVar.bWebServiceFlag) return null;

            if (!SysVar.NetState) return null;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";

                byte[] data = xmlDoc.SetReceiveData(UnZipClass.ConvertDataSetToZipBuffer(ds));
                DataSet retSet = UnZipClass.ConvertZipBufferToDataSet(data);
                return retSet;
            }
            catch (Exception ex)
            {
                SysClass.HandlerErr("错误信息:" + ex.Message);
                return null;
            }
        }

        //下载POS数据
        public static DataTable GetUpPosDataOff(DataSet ds)
        {
            // The two guard checks sit on consecutive lines here but behave the same as in the
            // other methods.
            if (!SysVar.bWebServiceFlag) return null;
            if (!SysVar.NetState) return null;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";
                byte[] data = xmlDoc.GetUpPosDataOff(UnZipClass.ConvertDataSetToZipBuffer(ds));

                DataSet retSet = UnZipClass.ConvertZipBufferToDataSet(data);
                // A null conversion result is returned as null before Tables[0] is touched.
                if (retSet == null) return null;

                // Only the first table is returned. A reply DataSet with no tables throws here,
                // and the catch below turns that into null.
                return retSet.Tables[0];
            }
            catch (Exception ex)
            {
                SysClass.HandlerErr("错误信息:" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Uses the same DataSet-in, DataSet-out pattern, calling the remote GetProductTotal.
        /// </summary>
        public static DataSet GetProductTotal(DataSet ds)
        {
            if (!SysVar.bWebServiceFlag) return null;

            if (!SysVar.NetState) return null;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";
                byte[] data = xmlDoc.GetProductTotal(UnZipClass.ConvertDataSetToZipBuffer(ds));
                DataSet retSet = UnZipClass.ConvertZipBufferToDataSet(data);

                return retSet;
            }
            catch (Exception ex)
            {
                SysClass.HandlerErr("错误信息:" + ex.Message);
                return null;
            }
        }

        //获取会员余额
        public static DataSet GetMemberBalance(int sMemberID)
        {
            // From here on, the member and coupon calls report exceptions with MessageBox.Show
            // instead of SysClass.HandlerErr, so a failure interrupts the cashier with a dialog.
            if (!SysVar.bWebServiceFlag) return null;

            if (!SysVar.NetState) return null;

            try
            {
                // The request DataSet is produced by running a one-row SELECT of literal values
                // against the local database. For user 3, stock 7 and member 42, the text begins
                // "Select 3 as FUserID,7 as FStockID,42 as FMemberID".
                string sSql = "Select {0} as FUserID,{1} as FStockID,{2} as FMemberID,'{3}' as FIdentify,{4} as FLinkType";
                sSql = string.Format(sSql,
                                       SysVar.iUserID,
                                       SysVar.iStockID,
                                       sMemberID,
                                       SysVar.sFIdentify,
                                       SysVar.mVIP_LinkType);

                // This SELECT has no FROM clause; it only serves to turn the formatted values into
                // a DataSet whose columns carry the parameter names the server reads.
                DataSet ds = DataHelperLocal.GetDataSet(sSql);

                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";

                byte[] data = xmlDoc.GetMemberBalance(UnZipClass.ConvertDataSetToZipBuffer(ds));
                DataSet retSet = UnZipClass.ConvertZipBufferToDataSet(data);

                return retSet;
            }
            catch (Exception ex)
            {
                // Any exception, including one from the local query or the conversion, is shown to
                // the user and then null is returned.
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        //获取优惠券信息
        public static DataTable GetCouponWithdraw(int sMemberID, string mCouponNumber, decimal dCouAmount, decimal dBillAmount)
        {
            // Returns only the first table of the server's reply, and returns null when disabled,
            // offline or on error.
            if (!SysVar.bWebServiceFlag) return null;

            if (!SysVar.NetState) return null;

            try
            {
                // The two text parameters are quoted with single quotes. The coupon number goes
                // through EscapeSql so that an apostrophe in it cannot end the literal early.
                string sSql = "Select {0} as FUserID,{1} as FStockID,{2} as FMemberID,'{3}' as FIdentify,{4} as FCouponType,'{5}' as FCouponNo,{6} as FCouAmount,{7} as FBillAmount";
                // SysVar.bGetCouponID fills FCouponType, and the two decimals are inserted through
                // string.Format's default formatting of the decimal type.
                sSql = string.Format(sSql,
                                       SysVar.iUserID,
                                       SysVar.iStockID,
                                       sMemberID,
                                       SysVar.sFIdentify,
                                       SysVar.bGetCouponID,
                                       EscapeSql(mCouponNumber), 
                                       dCouAmount,
                                       dBillAmount);

                // Builds the one-row parameter DataSet in the same way as GetMemberBalance.
                DataSet ds = DataHelperLocal.GetDataSet(sSql);

                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";

                byte[] data = xmlDoc.GetCouponWithdraw(UnZipClass.ConvertDataSetToZipBuffer(ds));
                DataSet retSet = UnZipClass.ConvertZipBufferToDataSet(data);

                // A null reply is returned as null; otherwise Tables[0] is taken, and a missing
                // table ends in the message box below.
                if (retSet == null) return null;

                return retSet.Tables[0];
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }


        //获取会员信息
        public static DataSet GetMemberList(DataSet ds)
        {
            // Uses the same DataSet-in, DataSet-out pattern, calling the remote GetMemberList and
            // showing errors in a message box.
            if (!SysVar.bWebServiceFlag) return null;

            if (!SysVar.NetState) return null;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";

                byte[] data = xmlDoc.GetMemberList(UnZipClass.ConvertDataSetToZipBuffer(ds));
                DataSet retSet = UnZipClass.ConvertZipBufferToDataSet(data);

                return retSet;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        //存款功能接口
        public static DataSet SetMemberDeposit(DataSet ds)
        {
            // Uses the same pattern, calling the remote SetMemberDeposit; the reply DataSet is
            // returned to the caller unchanged.
            if (!SysVar.bWebServiceFlag) return null;

            if (!SysVar.NetState) return null;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";

                byte[] data = xmlDoc.SetMemberDeposit(UnZipClass.ConvertDataSetToZipBuffer(ds));
                DataSet retSet = UnZipClass.ConvertZipBufferToDataSet(data);

                return retSet;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }


        //积分清零
        public static DataSet SetMemberIntAmt(DataSet ds)
        {
            // Uses the same pattern, calling the remote SetMemberIntAmt.
            if (!SysVar.bWebServiceFlag) return null;

            if (!SysVar.NetState) return null;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";

                byte[] data = xmlDoc.SetMemberIntAmt(UnZipClass.ConvertDataSetToZipBuffer(ds));
                DataSet retSet = UnZipClass.ConvertZipBufferToDataSet(data);

                return retSet;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }


        //消费扣款
        public static DataSet SetMemberConsume(DataSet ds)
        {
            // Uses the same pattern, calling the remote SetMemberConsume.
            if (!SysVar.bWebServiceFlag) return null;

            if (!SysVar.NetState) return null;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url =SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";

                byte[] data = xmlDoc.SetMemberConsume(UnZipClass.ConvertDataSetToZipBuffer(ds));
                DataSet retSet = UnZipClass.ConvertZipBufferToDataSet(data);

                return retSet;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        //消费退回
        public static DataTable SetMemberRefund(DataSet ds)
        {
            // Returns only the first table of the reply from the remote SetMemberRefund.
            if (!SysVar.bWebServiceFlag) return null;

            if (!SysVar.NetState) return null;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";

                byte[] data = xmlDoc.SetMemberRefund(UnZipClass.ConvertDataSetToZipBuffer(ds));
                DataSet retSet = UnZipClass.ConvertZipBufferToDataSet(data);

                // A null conversion is returned before Tables[0] is read; a reply with no tables
                // ends in the message box and null.
                if (retSet == null) return null;

                return retSet.Tables[0];

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        //联网消费导入
        public static string SetMemberConsumeUn(DataSet ds)
        {
            // Returns the server's string reply as it is, with no decoding, and gives null when
            // disabled, offline or on any exception.
            if (!SysVar.bWebServiceFlag) return null;

            if (!SysVar.NetState) return null;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";

                string sResult = xmlDoc.SetMemberConsumeUn(UnZipClass.ConvertDataSetToZipBuffer(ds));
                return sResult;
            }
            catch (Exception)
            {
                // The exception is dropped with no message, so callers cannot tell an error from a
                // disabled or offline service.
                return null;
            }

        }

        /// <summary>
        /// 优惠券预算接口
        /// </summary>
        public static ArrayList GetCouponBudget(DataTable dt_sales, int sMemberID,string sBillNo,decimal sAmount,decimal sRealAmout)
        {
            // Sends the current sale to the coupon budget service as encoded JSON, and returns the
            // "data" list from a reply whose status is 1, or null in every other case.
            if (!SysVar.bWebServiceFlag) return null;

            if (!SysVar.NetState) return null;

            try
            {
                // The header is a one-row SELECT of literal values. The timestamp (argument 6)
                // fills both FTimestamp and ShopingTime, and FDatatype is fixed at 0. The bill
                // number is escaped because it sits inside quotes.
                string sSql = string.Format("SELECT {0} AS FCclient_ID, {6} AS FTimestamp, {1} AS FShopID, \r\n                        {2} AS FMemberID, '{3}' AS FBillNo,{6} AS ShopingTime, {4} AS FAmount,{5} AS FRealAmout, \r\n                        0 AS FDatatype",SysVar.iUserID,SysVar.iStockID,sMemberID,EscapeSql(sBillNo),sAmount,sRealAmout,SysFunction.GetTimeStamp());

                // Takes the first row of the local SELECT as a Hashtable, which becomes the
                // top-level JSON object that the goods list is added to.
                Hashtable ht0 = DataHelperLocal.Select(sSql)[0] as Hashtable;
                ArrayList al_list = new ArrayList();
                Hashtable ht;

                // Each sale line becomes one goods entry. The DataTable must have the columns
                // mEntryNO, mFNumber, mFItemID, mFQty and mFActualPrice, or reading a missing
                // column throws.
                foreach (DataRow dr in dt_sales.Rows)
                {
                    // Deleted rows are skipped because reading a field of a deleted DataRow throws
                    // DeletedRowInaccessibleException.
                    if (dr.RowState == DataRowState.Deleted) continue;
                    ht = new Hashtable();
                    // The CommFunc converters turn DBNull cells into plain values, so an empty
                    // cell does not reach the JSON encoder as DBNull.
                    ht["FRowID"] = CommFunc.ConvertDBNullToInt32(dr["mEntryNO"]);
                    ht["FNumber"] = CommFunc.ConvertDBNullToString(dr["mFNumber"]);
                    ht["FGoodsID"] = CommFunc.ConvertDBNullToInt32(dr["mFItemID"]);
                    ht["FQty"] = CommFunc.ConvertDBNullToDecimal(dr["mFQty"]);
                    ht["FPrice"] = CommFunc.ConvertDBNullToDecimal(dr["mFActualPrice"]);
                    al_list.Add(ht);                                       
                }

                // The server expects the line items under the key "goodlist" in the same object as
                // the header fields.
                ht0["goodlist"] = al_list;

                // The Hashtable is serialized with JSON.Encode and passed through
                // SysFunction.GetValidJson before being encoded for transport.
                string orderJson = SysFunction.GetValidJson(JSON.Encode(ht0));
                orderJson = KSSecurity.Des.Encode(orderJson);

                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";

                string data = xmlDoc.GetCouponBudget(orderJson);
                // Replies shorter than five characters are treated as no result and return null
                // without being decoded.
                if (data.Length < 5) return null;

                // The reply is decoded, then parsed as a JSON array. Its first element holds the
                // status and the payload.
                data = KSSecurity.Des.Decode(data);
                ArrayList ret = (ArrayList)JSON.Decode(data);
                Hashtable ht1 = ret[0] as Hashtable;

                // Any status other than 1, including a missing status that the converter turns
                // into a number, gives null.
                if (CommFunc.ConvertDBNullToInt32(ht1["status"])!=1) //成功一定为1，0失败
                    return null;

                // Returns null if "data" is missing or is not a JSON array.
                return ht1["data"] as ArrayList;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 优惠券确认接口
        /// </summary>
        public static bool SetCouponBudget(ArrayList rows_data,int sMemberID, string sBillNo, decimal sAmount, decimal sRealAmout)
        {
            // Confirms the coupons chosen from GetCouponBudget. It returns true only when the
            // server reports status 1, and shows the server's message otherwise.
            if (!SysVar.bWebServiceFlag) return false;

            if (!SysVar.NetState) return false;

            try
            {
                // Builds the same kind of header as GetCouponBudget, but the key is spelled
                // FClient_ID and there is no ShopingTime or FDatatype column.
                string sSql = string.Format("SELECT {0} AS FClient_ID, {6} AS FTimestamp, {1} AS FShopID, \r\n                        {2} AS FMemberID, '{3}' AS FBillNo,{4} AS FAmount,{5} AS FRealAmout", SysVar.iUserID, SysVar.iStockID, sMemberID, EscapeSql(sBillNo), sAmount, sRealAmout, SysFunction.GetTimeStamp());

                // The first row of the local SELECT becomes the top-level object; the confirmed
                // coupons are added under "data" below.
                Hashtable ht0 = DataHelperLocal.Select(sSql)[0] as Hashtable;
                ArrayList al_list = new ArrayList();
                Hashtable ht;

                // Each element of rows_data must be a Hashtable, such as the entries returned in
                // GetCouponBudget's "data" list; any other element type fails the foreach cast and
                // ends in the catch.
                foreach (Hashtable ot in rows_data)
                {
                    ht = new Hashtable();
                    ht["CouponID"] = CommFunc.ConvertDBNullToInt32(ot["CouponID"]);
                    ht["CouponNo"] = CommFunc.ConvertDBNullToString(ot["CouponNo"]);
                    ht["Amount"] = CommFunc.ConvertDBNullToDecimal(ot["Amount"]);
                    // Every coupon entry is stamped with this method's bill number rather than any
                    // bill number the input row carried.
                    ht["BillNo"] = sBillNo;
                    ht["FTimestamp"] = CommFunc.ConvertDBNullToString(ot["FTimestamp"]);                    
                    al_list.Add(ht);
                }

                // Coupon entries go under "data" here, where the budget request used "goodlist".
                ht0["data"] = al_list;

                string orderJson = SysFunction.GetValidJson(JSON.Encode(ht0));
                orderJson = KSSecurity.Des.Encode(orderJson);

                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";

                string data = xmlDoc.SetCouponBudget(orderJson);
                // Replies shorter than six characters count as failure and return false without
                // decoding and without any message.
                if (data.Length < 6) return false;

                data = KSSecurity.Des.Decode(data);
                ArrayList ret = (ArrayList)JSON.Decode(data);
                Hashtable ht1 = ret[0] as Hashtable;

                // Only status 1 counts as success; any other status falls through to show the
                // server's message.
                if (CommFunc.ConvertDBNullToInt32(ht1["status"]) == 1) //成功一定为1，0失败
                    return true;

                // The "msg" field of the reply is shown to the cashier before false is returned.
                MessageBox.Show(CommFunc.ConvertDBNullToString(ht1["msg"]));
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        //申请会员
        public static DataSet SetMemberRegiste(DataSet ds)
        {
            // Uses the same DataSet-in, DataSet-out pattern, calling the remote SetMemberRegiste.
            // The URL literal here is a regular string, which gives the same path as the verbatim
            // literals elsewhere.
            if (!SysVar.bWebServiceFlag) return null;

            if (!SysVar.NetState) return null;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + "/interfaces/POSWebService.asmx";

                byte[] data = xmlDoc.SetMemberRegiste(UnZipClass.ConvertDataSetToZipBuffer(ds));
                DataSet retSet = UnZipClass.ConvertZipBufferToDataSet(data);

                return retSet;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        //验证会员支付密码
        public static DataTable CheckMemberPassword(DataSet ds)
        {
            // Returns the first table of the password check reply; null means disabled, offline,
            // an empty conversion or an error that was shown to the user.
            if (!SysVar.bWebServiceFlag) return null;

            if (!SysVar.NetState) return null;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + "/interfaces/POSWebService.asmx";

                byte[] data = xmlDoc.CheckMemberPassword(UnZipClass.ConvertDataSetToZipBuffer(ds));
                DataSet retSet = UnZipClass.ConvertZipBufferToDataSet(data);
                // The null check comes before Tables[0] so that a null reply returns without going
                // through the catch.
                if (retSet == null) return null;

                return retSet.Tables[0];
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        //修改会员密码
        public static DataTable ChangeMemberPassword(DataSet ds)
        {
            // Uses the same first-table pattern as CheckMemberPassword, calling the remote
            // ChangeMemberPassword.
            if (!SysVar.bWebServiceFlag) return null;

            if (!SysVar.NetState) return null;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + "/interfaces/POSWebService.asmx";

                byte[] data = xmlDoc.ChangeMemberPassword(UnZipClass.ConvertDataSetToZipBuffer(ds));
                DataSet retSet = UnZipClass.ConvertZipBufferToDataSet(data);
                if (retSet == null) return null;

                return retSet.Tables[0];

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        //获取会员资料
        public static DataSet GetMemberInfo(DataSet ds)
        {
            // Uses the same DataSet-in, DataSet-out pattern, calling the remote GetMemberInfo.
            if (!SysVar.bWebServiceFlag) return null;

            if (!SysVar.NetState) return null;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";

                byte[] data = xmlDoc.GetMemberInfo(UnZipClass.ConvertDataSetToZipBuffer(ds));
                DataSet retSet = UnZipClass.ConvertZipBufferToDataSet(data);

                return retSet;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }


        //下载POS批量数据
        public static DataTable GetUpPosDataBatch(DataSet ds)
        {
            // Returns the first table of the batch download reply. Unlike GetUpPosDataOff it
            // reports nothing on failure.
            if (!SysVar.bWebServiceFlag) return null;
            if (!SysVar.NetState) return null;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";
                byte[] data = xmlDoc.GetUpPosDataBatch(UnZipClass.ConvertDataSetToZipBuffer(ds));

                DataSet retSet = UnZipClass.ConvertZipBufferToDataSet(data);
                if (retSet == null) return null;

                return retSet.Tables[0];
            }
            catch
            {
                // Every exception is dropped and becomes null, with no log entry and no message.
                return null;
            }
        }
        /// <summary>
        /// 会员上线
        /// </summary>
        public static DataSet SetMemberOnline(DataSet ds)
        {
            // Uses the same DataSet-in, DataSet-out pattern, calling the remote SetMemberOnline,
            // and drops any exception silently.
            if (!SysVar.bWebServiceFlag) return null;

            if (!SysVar.NetState) return null;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";

                byte[] data = xmlDoc.SetMemberOnline(UnZipClass.ConvertDataSetToZipBuffer(ds));
                DataSet retSet = UnZipClass.ConvertZipBufferToDataSet(data);

                return retSet;
            }
            catch (Exception)
            {
                return null;
            }
        }


        //自定义保存数据
        public static int SaveDataEx(DataSet ds, Hashtable htParm)
        {
            // Sends a DataSet together with a JSON-encoded parameter table and the encoded
            // identity JSON. It returns 0 when disabled, offline or when the server's reply is
            // empty.
            if (!SysVar.bWebServiceFlag) return 0;

            if (!SysVar.NetState) return 0;

            try
            {
                // The parameter Hashtable is serialized as plain JSON, with no KSSecurity
                // encoding, and is sent as the key string argument.
                string sKeyString = JSON.Encode(htParm);
                byte[] data = UnZipClass.ConvertDataSetToZipBuffer(ds);

                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();

                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";

                // The identity string is built fresh for each call through GetPosIdentifyJson, so
                // it reflects the current SysVar user and client ids.
                string sResult = xmlDoc.SetPosSaveData(data, sKeyString,RmoWebService.GetPosIdentifyJson());

                // An empty reply means nothing was saved and gives 0.
                if (sResult == "")
                {
                    return 0;
                }
                else
                {
                    string ds1 = KSSecurity.Des.Decode(sResult);

                    // Any non-empty reply is counted as success and gives 1, and the decoded text
                    // plays no part in the result.
                    return 1;
                }
            }
            catch (Exception)
            {
                return 1;
            }
        }

        //获取商品列表
        public static DataTable GetPosItemList(string sTableName, int sClassID, string sNumber, int sPageSize, int sPageIndex)
        {
            // Fetches one page of the item list, with the page size and index supplied by the
            // caller, and converts the reply straight into a DataTable.
            if (!SysVar.bWebServiceFlag) return null;
            if (!SysVar.NetState) return null;

            try
            {
                // The identify string, item number and table name are quoted; the number and table
                // name go through EscapeSql, while the identify string is inserted as it is.
                string sSql = "Select '{0}' as FIdentify,{1} as FPageSize,{2} as FPageIndex ,'{3}' as FNumber, '{4}' as FTableName,{5} as FClassID,{6} as FUserID";
                sSql = string.Format(sSql,
                                       SysVar.sFIdentify,
                                       sPageSize,
                                       sPageIndex,
                                       EscapeSql(sNumber),
                                       EscapeSql(sTableName),
                                       sClassID,
                                       SysVar.iUserID);

                // Builds the one-row parameter DataSet in the same way as GetMemberBalance.
                DataSet ds = DataHelperLocal.GetDataSet(sSql);

                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";

                byte[] data = xmlDoc.GetPosItemList(UnZipClass.ConvertDataSetToZipBuffer(ds));
                // The reply is converted directly to a DataTable with ConvertZipBufferToDataTable,
                // so no Tables[0] step is needed.
                DataTable retSet = UnZipClass.ConvertZipBufferToDataTable(data);
                return retSet;
            }
            catch
            {
                // Every exception gives null with no message, the same result as a disabled or
                // offline service.
                return null;
            }
        }

        /// <summary>
        /// Converts the reply to a DataTable directly, and treats errors as silently as
        /// GetPosItemList.
        /// </summary>
        public static DataTable GetMallBillList(DataSet ds)
        {
            if (!SysVar.bWebServiceFlag) return null;

            if (!SysVar.NetState) return null;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";

                byte[] data = xmlDoc.GetMallBillList(UnZipClass.ConvertDataSetToZipBuffer(ds));
                // The result is whatever ConvertZipBufferToDataTable returns for the reply, passed
                // on without any checking.
                DataTable retTable = UnZipClass.ConvertZipBufferToDataTable(data);
                return retTable;
            }
            catch
            {
                return null;
            }
        }

        //压缩POS预订数据
        public static DataSet SetPOSPrayOrder(DataSet ds)
        {
            // Uses the same DataSet-in, DataSet-out pattern, calling the remote SetPOSPrayOrder
            // and reporting errors through SysClass.HandlerErr.
            if (!SysVar.bWebServiceFlag) return null;
            if (!SysVar.NetState) return null;

            try
            {
                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";

                byte[] data = xmlDoc.SetPOSPrayOrder(UnZipClass.ConvertDataSetToZipBuffer(ds));
                DataSet retSet = UnZipClass.ConvertZipBufferToDataSet(data);

                return retSet;
            }
            catch (Exception ex)
            {
                SysClass.HandlerErr("错误信息:" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Builds a one-row request from the bill id, data type and status text, sends it to the
        /// remote SetMallBillStatus, and returns the reply as a DataSet.
        /// </summary>
        public static DataSet SetMallBillStatus(int KInterID, int FDataType, string sStatus)
        {
            if (!SysVar.bWebServiceFlag) return null;
            if (!SysVar.NetState) return null;

            try
            {
                // The identify string and the status are quoted. The status goes through
                // EscapeSql, and KInterID and FDataType are inserted as plain integers.
                string sSql = "Select {0} as FUserID,{1} as FStockID,{2} as KInterID,'{3}' as FIdentify,{4} as FDataType,'{5}' as FStatus";
                sSql = string.Format(sSql,
                                       SysVar.iUserID,
                                       SysVar.iStockID,
                                       KInterID,
                                       SysVar.sFIdentify,
                                       FDataType,
                                       EscapeSql(sStatus));
                // As in the other parameter builders, this local query only turns the formatted
                // values into a DataSet; it reads no table.
                DataSet ds = DataHelperLocal.GetDataSet(sSql);

                POSWebService.POSWebService xmlDoc = new POSWebService.POSWebService();
                xmlDoc.Url = SysVar.sWebServiceUrl + @"/interfaces/POSWebService.asmx";

                byte[] data = xmlDoc.SetMallBillStatus(UnZipClass.ConvertDataSetToZipBuffer(ds));

                DataSet retSet = UnZipClass.ConvertZipBufferToDataSet(data);
                return retSet;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        //转义SQL字符串中的单引号
        private static string EscapeSql(string value)
        {
            // A null input stays null. When that null is passed to string.Format it becomes an
            // empty string, so the literal turns into ''.
            if (value == null) return null;
            // Each single quote is doubled so that it stays inside a quoted SQL literal. For
            // example, O'Brien becomes O''Brien.
            return value.Replace("'", "''");
        }
    }
}
