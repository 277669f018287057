using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace POS.POSWebService
{
    /// <summary>
    /// 总部 Web 服务 POSWebService.asmx 的 SOAP 客户端代理
    /// </summary>
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "POSWebServiceSoap", Namespace = "http://tempuri.org/")]
    public partial class POSWebService : SoapHttpClientProtocol
    {
        public POSWebService()
        {
        }

        [SoapDocumentMethod("http://tempuri.org/GetPosBaseData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] GetPosBaseData([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("GetPosBaseData", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/SetPosExecuteSQL", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string SetPosExecuteSQL(string sIdentify, string sSQL)
        {
            object[] results = this.Invoke("SetPosExecuteSQL", new object[] { sIdentify, sSQL });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/GetPosDataSet", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] GetPosDataSet(string sJson)
        {
            object[] results = this.Invoke("GetPosDataSet", new object[] { sJson });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/GetPosBillData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] GetPosBillData([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("GetPosBillData", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/GetStockTotalTime", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] GetStockTotalTime([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("GetStockTotalTime", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/SetPOSBillData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int SetPOSBillData([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("SetPOSBillData", new object[] { data });
            return ((int)(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/SetPosUserLog", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int SetPosUserLog([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("SetPosUserLog", new object[] { data });
            return ((int)(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/SetPOSClassData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int SetPOSClassData([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("SetPOSClassData", new object[] { data });
            return ((int)(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/SetPOSClassDataToAPI", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] SetPOSClassDataToAPI([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("SetPOSClassDataToAPI", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/SetReceiveData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] SetReceiveData([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("SetReceiveData", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/GetUpPosDataOff", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] GetUpPosDataOff([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("GetUpPosDataOff", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/GetProductTotal", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] GetProductTotal([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("GetProductTotal", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/GetMemberBalance", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] GetMemberBalance([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("GetMemberBalance", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/GetCouponWithdraw", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] GetCouponWithdraw([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("GetCouponWithdraw", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/GetMemberList", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] GetMemberList([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("GetMemberList", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/SetMemberDeposit", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] SetMemberDeposit([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("SetMemberDeposit", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/SetMemberIntAmt", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] SetMemberIntAmt([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("SetMemberIntAmt", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/SetMemberConsume", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] SetMemberConsume([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("SetMemberConsume", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/SetMemberRefund", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] SetMemberRefund([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("SetMemberRefund", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/SetMemberConsumeUn", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string SetMemberConsumeUn([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("SetMemberConsumeUn", new object[] { data });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/GetCouponBudget", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetCouponBudget(string sJson)
        {
            object[] results = this.Invoke("GetCouponBudget", new object[] { sJson });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/SetCouponBudget", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string SetCouponBudget(string sJson)
        {
            object[] results = this.Invoke("SetCouponBudget", new object[] { sJson });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/SetMemberRegiste", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] SetMemberRegiste([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("SetMemberRegiste", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/CheckMemberPassword", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] CheckMemberPassword([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("CheckMemberPassword", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/ChangeMemberPassword", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] ChangeMemberPassword([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("ChangeMemberPassword", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/GetMemberInfo", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] GetMemberInfo([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("GetMemberInfo", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/GetUpPosDataBatch", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] GetUpPosDataBatch([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("GetUpPosDataBatch", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/SetMemberOnline", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] SetMemberOnline([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("SetMemberOnline", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/SetPosSaveData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string SetPosSaveData([XmlElement(DataType = "base64Binary")] byte[] data, string sKeyString, string sIdentify)
        {
            object[] results = this.Invoke("SetPosSaveData", new object[] { data, sKeyString, sIdentify });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/GetPosItemList", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] GetPosItemList([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("GetPosItemList", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/GetMallBillList", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] GetMallBillList([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("GetMallBillList", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/SetPOSPrayOrder", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] SetPOSPrayOrder([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("SetPOSPrayOrder", new object[] { data });
            return ((byte[])(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/SetMallBillStatus", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] SetMallBillStatus([XmlElement(DataType = "base64Binary")] byte[] data)
        {
            object[] results = this.Invoke("SetMallBillStatus", new object[] { data });
            return ((byte[])(results[0]));
        }
    }
}
