/*
 * Online check sheet query: S904QueryOnlineCheckSheet carries a Conditions904 of filters. These
 * cover dealer and customer ids, period values, payment status, order creation and completion date
 * ranges, order number, pay type, store and delivery fields, plus paging.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class Conditions904
    {
        public string dealerId { get; set; }

        public string customerId { get; set; }

        /// <summary>
        /// period, orderCloseDate and summaryPeriod are free strings, and nothing here checks their
        /// format.
        /// </summary>
        public string period { get; set; }

        public string orderCloseDate { get; set; }

        public string summaryPeriod { get; set; }

        /// <summary>
        /// 对账状态，2已对账/1未对账
        /// </summary>
        public string isPayment { get; set; }
        /// <summary>
        /// 下单开始日期
        /// </summary>
        public string orderCreateDateStart { get; set; }
        /// <summary>
        /// 下单结束日期
        /// </summary>
        public string orderCreateDateEnd { get; set; }
        /// <summary>
        /// 订单完成日期
        /// </summary>
        public string orderEndDateStart { get; set; }
        /// <summary>
        /// 订单完成日期
        /// </summary>
        public string orderEndDateEnd { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        public string orderNo { get; set; }

        public string payType { get; set; }

        public string salerPoiName { get; set; }

        public string salerMobile { get; set; }

        public string deliverMan { get; set; }

        /// <summary>
        /// Non-nullable ints, so paging that is left unset goes out as 0.
        /// </summary>
        public int pageNo { get; set; }

        public int pageSize { get; set; }
    }
    public class S904QueryOnlineCheckSheet : S_Base
    {
        /// <summary>
        /// Stays null until a Conditions904 is assigned.
        /// </summary>
        public Conditions904 conditions { get; set; }
    }
}
