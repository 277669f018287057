// 代替移动支付 SDK（TPaySDK，微信/支付宝收款）：收款与查询一律答"未支付"，没有设为已付的开关；
// 只有测试自己的代码能把一个订单号或付款码记为已付。退款只退在这里记为已付、还没退过的订单。
using System;
using System.Collections.Generic;

namespace TPaySDK
{
    public static class PayCenter
    {
        static readonly object locker = new object();
        static readonly HashSet<string> paidCodes = new HashSet<string>();
        static readonly Dictionary<string, string> paidOrders = new Dictionary<string, string>();
        static readonly HashSet<string> refunded = new HashSet<string>();
        static int tradeSeq = 0;

        public const string Unpaid = "未支付";

        /// <summary>收款：订单号或付款码已付时记下平台单号并返回 null，否则返回错误文字</summary>
        internal static string Pay(string orderCode, string payCode, decimal amount, out string tradeNo)
        {
            tradeNo = "";
            if (string.IsNullOrEmpty(orderCode)) return "订单号为空";
            if (string.IsNullOrEmpty(payCode)) return "付款码为空";
            if (amount <= 0) return "支付金额错误";
            lock (locker)
            {
                if (paidOrders.TryGetValue(orderCode, out tradeNo)) return null;
                if (!paidCodes.Contains(orderCode) && !paidCodes.Contains(payCode)) return Unpaid;
                tradeNo = DateTime.Now.ToString("yyyyMMddHHmmss") + (++tradeSeq).ToString("000000");
                paidOrders[orderCode] = tradeNo;
                return null;
            }
        }

        /// <summary>查询：订单已付返回 null，否则返回错误文字</summary>
        internal static string Query(string orderCode, out string tradeNo)
        {
            tradeNo = "";
            if (string.IsNullOrEmpty(orderCode)) return "订单号为空";
            lock (locker)
            {
                if (paidOrders.TryGetValue(orderCode, out tradeNo)) return null;
                if (!paidCodes.Contains(orderCode)) return Unpaid;
                tradeNo = DateTime.Now.ToString("yyyyMMddHHmmss") + (++tradeSeq).ToString("000000");
                paidOrders[orderCode] = tradeNo;
                return null;
            }
        }

        /// <summary>退款：只退已收款且未退过的订单（订单号或平台单号），成功返回 null</summary>
        internal static string Refund(string code)
        {
            lock (locker)
            {
                foreach (KeyValuePair<string, string> kv in paidOrders)
                {
                    if (string.IsNullOrEmpty(code) || (kv.Key != code && kv.Value != code)) continue;
                    return refunded.Add(kv.Key) ? null : "订单已退款";
                }
                return "订单未支付，不能退款";
            }
        }

        internal static decimal ToAmount(string s)
        {
            decimal d;
            return decimal.TryParse(s, out d) ? d : 0;
        }
    }

    public enum PayType { Auto, WeixinNative, Alipay, BaiduWallet, JDWallet, Bestpay }

    public class PayParam
    {
        public int Amount;
        public string Mark;
        public string Operator;
        public string OrderCode;
        public string PayCode;
        public string Shopid;
        public PayType type;
    }

    public class PayResult
    {
        public bool isSuccess = false;
        public string Error_Text = "";
        public string Result_Text = "";
        public string Pay_No = "";
        public string Wosai_No = "";
        public string Voucher = "";

        internal void Set(string error, string orderCode, string tradeNo)
        {
            isSuccess = error == null;
            Error_Text = error ?? "";
            Result_Text = isSuccess ? "支付成功" : error;
            Pay_No = isSuccess ? orderCode : "";
            Wosai_No = tradeNo ?? "";
            Voucher = Wosai_No;
        }
    }

    public class BizData
    {
        public string status = "";
        public string order_status = "";
        public string sn = "";
        public string client_sn = "";
        public string trade_no = "";
    }

    public class BizResponse
    {
        public string result_code = "";
        public BizData data = new BizData();
    }

    public class QueryResult : PayResult
    {
        public BizResponse biz_response = new BizResponse();
        public string error_message = "";
        public string result_text = "";

        internal static QueryResult Make(string orderCode)
        {
            QueryResult r = new QueryResult();
            string tradeNo;
            string error = PayCenter.Query(orderCode, out tradeNo);
            r.Set(error, orderCode, tradeNo);
            r.error_message = error ?? "";
            r.result_text = r.Result_Text;
            r.biz_response.result_code = error == null ? "SUCCESS" : "FAIL";
            r.biz_response.data.status = error == null ? "SUCCESS" : "FAIL";
            r.biz_response.data.order_status = error == null ? "PAID" : "CREATED";
            r.biz_response.data.client_sn = orderCode ?? "";
            r.biz_response.data.sn = tradeNo ?? "";
            r.biz_response.data.trade_no = tradeNo ?? "";
            return r;
        }
    }
}
