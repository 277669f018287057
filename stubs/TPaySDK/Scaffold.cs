// 临时脚手架: 仅为编译, 逐步由正式代码取代后删除
using System; using System.Data; using System.Data.SqlClient; using System.Collections.Generic;

namespace TPaySDK {
public partial class BizData {
    public string client_sn;
    public string order_status;
    public string sn;
    public string status;
    public string trade_no;
}
public partial class BizResponse {
    public TPaySDK.BizData data;
    public string result_code;
}
public partial class LFT {
}
public partial class Order {
    public string orderNo;
}
public partial class OrderInfo {
    public TPaySDK.Order order;
}
public partial class PayParam {
    public int Amount;
    public string Mark;
    public string Operator;
    public string OrderCode;
    public string PayCode;
    public string Shopid;
    public TPaySDK.PayType type;
}
public partial class PayReq {
    public string orderNo;
    public string payerAccount;
    public string realAmt;
}
public partial class PayResult {
    public string Error_Text;
    public bool isSuccess;
    public string Pay_No;
    public string Result_Text;
    public string Voucher;
    public string Wosai_No;
}
public enum PayType {
    Alipay,
    Auto,
    BaiduWallet,
    Bestpay,
    JDWallet,
    WeixinNative,
}
public partial class QueryResult : TPaySDK.PayResult {
    public TPaySDK.BizResponse biz_response;
    public string error_message;
    public string result_text;
}
public partial class Result {
    public string err_code;
    public string err_msg;
    public TPaySDK.OrderInfo orderInfo;
    public bool Success;
}
public partial class TPay {
    public TPay(string storeId, string appId, string appKey) { }
    public bool isUI;
    public void PayCreate(TPaySDK.PayParam p0, ref TPaySDK.PayResult p1) { }
    public void QueryAgin(string p0, ref TPaySDK.PayResult p1) { }
    public void Start() { }
}
public partial class TPay2 {
    public TPay2(string vendorSn, string vendorKey, string activateCode) { }
    public void PayCreate(TPaySDK.PayParam p0, ref TPaySDK.PayResult p1) { }
    public TPaySDK.QueryResult QueryCreate(string p0, string p1) { throw new System.NotImplementedException(); }
    public void Start() { }
}
public partial class WoSai_WebPay {
    public WoSai_WebPay(string vendorSn, string vendorKey, string activateCode, string apiUrl) { }
    public void PayCreate(TPaySDK.PayParam p0, ref TPaySDK.PayResult p1) { }
    public TPaySDK.QueryResult QueryCreate(string p0, string p1) { throw new System.NotImplementedException(); }
    public void Start() { }
    public string StartupPath;
}
public partial class XPaySDK {
    public XPaySDK(string code, string key) { }
    public bool PayCreate(TPaySDK.PayReq p0, ref TPaySDK.Result p1) { throw new System.NotImplementedException(); }
    public TPaySDK.Result payResults;
    public void QueryCreate(string p0, ref TPaySDK.Result p1) { }
    public TPaySDK.Result QueryResults;
    public void Start() { }
}
public partial class XPaySDK2 {
    public XPaySDK2(string code, string key) { }
    public TPaySDK.LFT.LoginRet loginRet;
    public bool PayCreate(TPaySDK.LFT.PayReq p0, ref TPaySDK.LFT.PayRet p1) { throw new System.NotImplementedException(); }
    public TPaySDK.LFT.PayRet payResults;
    public bool QueryCreate(string p0, ref TPaySDK.LFT.PayCheckRet p1) { throw new System.NotImplementedException(); }
    public void Start() { }
}
}
namespace TPaySDK { public partial class LFT {
public partial class goodsDetail {
    public string goods_id;
    public string goods_name;
    public string price;
    public string quantity;
}
public partial class LoginRet {
    public string err_msg;
    public bool Success;
}
public partial class Order {
    public string discountAmount;
    public string outTransactionId;
}
public partial class OrderInfo {
    public TPaySDK.LFT.Order order;
}
public partial class PayCheckRet {
    public string err_msg;
    public TPaySDK.LFT.OrderInfo orderInfo;
    public bool Success;
}
public partial class PayReq {
    public string authCode;
    public List<TPaySDK.LFT.goodsDetail> goodsDetailList;
    public string outTradeNo;
    public string totalAmount;
}
public partial class PayRet {
    public string err_code;
    public TPaySDK.LFT.OrderInfo orderInfo;
    public bool Success;
}
}}
