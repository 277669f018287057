// 代替移动支付 SDK（TPaySDK）的收款接口 XPaySDK（家付）、XPaySDK2（连连）：收款与查询答"未支付"，
// 只有测试自己记为已付的订单号或付款码才答已付。
using System;
using System.Collections.Generic;

namespace TPaySDK
{
    public class Order
    {
        public string orderNo = "";
    }

    public class OrderInfo
    {
        public Order order = new Order();
    }

    public class PayReq
    {
        public string orderNo;
        public string realAmt;
        public string payerAccount;
    }

    public class Result
    {
        public bool Success = false;
        public string err_code = "";
        public string err_msg = "";
        public OrderInfo orderInfo = new OrderInfo();

        internal static Result Make(string error, string tradeNo)
        {
            Result r = new Result();
            r.Success = error == null;
            r.err_code = error == null ? "" : "NOTPAY";
            r.err_msg = error ?? "";
            r.orderInfo.order.orderNo = tradeNo ?? "";
            return r;
        }
    }

    // 家付
    public class XPaySDK
    {
        public Result payResults = new Result();
        public Result QueryResults = new Result();
        bool started = false;

        public XPaySDK(string code, string key) { }

        public void Start()
        {
            started = true;
        }

        public bool PayCreate(PayReq input, ref Result result)
        {
            string tradeNo = "";
            string error = started ? PayCenter.Pay(input.orderNo, input.payerAccount, PayCenter.ToAmount(input.realAmt), out tradeNo) : "支付接口未启动";
            result = payResults = Result.Make(error, tradeNo);
            return result.Success;
        }

        public bool RefundCreate(string orderNo, string refundAmt, ref Result result)
        {
            result = Result.Make(PayCenter.Refund(orderNo), "");
            return result.Success;
        }

        public void QueryCreate(string orderNo, ref Result result)
        {
            string tradeNo;
            string error = PayCenter.Query(orderNo, out tradeNo);
            result = QueryResults = Result.Make(error, tradeNo);
        }
    }

    // 连连
    public class XPaySDK2
    {
        public LFT.LoginRet loginRet = new LFT.LoginRet();
        public LFT.PayRet payResults = new LFT.PayRet();
        readonly string code, key;

        public XPaySDK2(string code, string key)
        {
            this.code = code;
            this.key = key;
        }

        // 登录只核对商户号与密钥是否齐全
        public void Start()
        {
            loginRet.Success = !string.IsNullOrEmpty(code) && !string.IsNullOrEmpty(key);
            loginRet.err_msg = loginRet.Success ? "" : "商户号或密钥为空";
        }

        public bool PayCreate(LFT.PayReq input, ref LFT.PayRet result)
        {
            string tradeNo = "";
            string error = loginRet.Success ? PayCenter.Pay(input.outTradeNo, input.authCode, PayCenter.ToAmount(input.totalAmount), out tradeNo) : "未登录";
            result = payResults = new LFT.PayRet();
            result.Success = error == null;
            result.err_code = error == null ? "" : "NOTPAY";
            result.err_msg = error ?? "";
            result.orderInfo.order.outTransactionId = tradeNo;
            return result.Success;
        }

        public bool RefundCreate(string outTradeNo, string refundAmt, ref LFT.PayRet result)
        {
            string error = PayCenter.Refund(outTradeNo);
            result = new LFT.PayRet();
            result.Success = error == null;
            result.err_msg = error ?? "";
            return result.Success;
        }

        public bool QueryCreate(string outTradeNo, ref LFT.PayCheckRet result)
        {
            string tradeNo;
            string error = PayCenter.Query(outTradeNo, out tradeNo);
            result = new LFT.PayCheckRet();
            result.Success = error == null;
            result.err_msg = error ?? "";
            result.orderInfo.order.outTransactionId = tradeNo;
            return result.Success;
        }
    }

    public class LFT
    {
        public class LoginRet
        {
            public bool Success = false;
            public string err_msg = "";
        }

        public class goodsDetail
        {
            public string goods_id;
            public string goods_name;
            public string price;
            public string quantity;
        }

        public class PayReq
        {
            public string outTradeNo;
            public string totalAmount;
            public string authCode;
            public List<goodsDetail> goodsDetailList = new List<goodsDetail>();
        }

        public class Order
        {
            public string outTransactionId = "";
            public string discountAmount = "0";
        }

        public class OrderInfo
        {
            public Order order = new Order();
        }

        public class PayRet
        {
            public bool Success = false;
            public string err_code = "";
            public string err_msg = "";
            public OrderInfo orderInfo = new OrderInfo();
        }

        public class PayCheckRet
        {
            public bool Success = false;
            public string err_msg = "";
            public OrderInfo orderInfo = new OrderInfo();
        }
    }
}
