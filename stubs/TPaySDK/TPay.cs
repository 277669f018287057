// 代替移动支付 SDK（TPaySDK）的收款接口 TPay、TPay2、WoSai_WebPay：收款与查询答"未支付"，
// 只有测试自己记为已付的订单号或付款码才答已付。
using System;

namespace TPaySDK
{
    public abstract class PayBase
    {
        protected bool started = false;

        public void Start()
        {
            started = true;
        }

        public void PayCreate(PayParam input, ref PayResult result)
        {
            if (result == null) result = new PayResult();
            if (!started) { result.Set("支付接口未启动", input.OrderCode, ""); return; }
            string tradeNo;
            string error = PayCenter.Pay(input.OrderCode, input.PayCode, input.Amount / 100m, out tradeNo);
            result.Set(error, input.OrderCode, tradeNo);
        }

        public void RefundCreate(string orderCode, int amount, ref PayResult result)
        {
            if (result == null) result = new PayResult();
            result.Set(PayCenter.Refund(orderCode), orderCode, "");
        }

        public QueryResult QueryCreate(string sn, string clientSn)
        {
            return QueryResult.Make(string.IsNullOrEmpty(clientSn) ? sn : clientSn);
        }
    }

    // 简装版
    public class TPay : PayBase
    {
        public bool isUI = true;

        public TPay(string storeId, string appId, string appKey) { }

        public void QueryAgin(string orderCode, ref PayResult result)
        {
            if (result == null) result = new PayResult();
            string tradeNo;
            string error = PayCenter.Query(orderCode, out tradeNo);
            result.Set(error, orderCode, tradeNo);
        }
    }

    // 标准收银
    public class TPay2 : PayBase
    {
        public TPay2(string vendorSn, string vendorKey, string activateCode) { }
    }

    // 开店宝
    public class WoSai_WebPay : PayBase
    {
        public string StartupPath = "";

        public WoSai_WebPay(string vendorSn, string vendorKey, string activateCode, string apiUrl) { }
    }
}
