/*
 * Wraps API tag 1022, which asks for one page of dealer billing rows for a date range. The
 * constructor gets an S1022BratenexPayBills from the inherited GetSender. The caller fills the
 * dates and paging fields. Execute stamps the dealer identity and hands the request to GetInfo.
 * The reply is an R1022BratenexPayBills: a page header plus an array of List1022 rows whose
 * amounts all stay strings.
 */
using Newtonsoft.Json;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1022BratenexPayBillsApiClient : BaseApiClient<S1022BratenexPayBills, R1022BratenexPayBills>
    {
        /// <summary>
        /// This client is keyed by the numeric tag 1022 rather than by the REST path that the other
        /// clients here override.
        /// </summary>
        protected override short ApiTag
        {
            get
            {
                return 1022;
            }
        }
        public S1022BratenexPayBills Sender { get; set; }
        public W1022BratenexPayBillsApiClient()
        {            
            Sender = GetSender();
        }

        public override R_InfoResult<R1022BratenexPayBills> Execute()
        {
            // The chained assignment writes BaseManager.DealerId into both dealerId and poiCode on
            // every call, so any values the caller set there are overwritten. The rest of Sender
            // is sent as the caller left it.
            Sender.dealerId = Sender.poiCode = BaseManager.DealerId;
           return  GetInfo(Sender);
        }

    }

    #region 发送类
    public class S1022BratenexPayBills : S_Base
    {
        public string dealerId { get; set; }
        public string poiCode { get; set; }
        public string startDate { get; set; }
        public string endDate { get; set; }
        public string pageNum { get; set; }
        public string pageSize { get; set; }
    }
    #endregion

    #region 获取类

    public class R1022BratenexPayBills
    {
        public int type { get; set; }
        public int pageNum { get; set; }
        public int totalCount { get; set; }
        public int totalPages { get; set; }
        /// <summary>
        /// These are the rows of the returned page. Compare pageNum with totalPages to see whether
        /// further pages can be requested.
        /// </summary>
        public List1022[] list { get; set; }
    }

    public class List1022
    {
        /// <summary>
        /// JsonProperty ties each PascalCase property to its camelCase JSON key for reading and
        /// writing alike. Every amount and the status are strings, so the caller must parse them.
        /// </summary>
        [JsonProperty("addAmount")]
        public string AddAmount { get; set; }

        [JsonProperty("orderPayment")]
        public string OrderPayment { get; set; }

        [JsonProperty("periodPayment")]
        public string PeriodPayment { get; set; }

        [JsonProperty("reduceAmount")]
        public string ReduceAmount { get; set; }

        [JsonProperty("rejectPayment")]
        public string RejectPayment { get; set; }

        [JsonProperty("selectedDate")]
        public string SelectedDate { get; set; }

        [JsonProperty("shouldDeduct")]
        public string ShouldDeduct { get; set; }

        [JsonProperty("shouldReceive")]
        public string ShouldReceive { get; set; }

        [JsonProperty("sumAmount")]
        public string SumAmount { get; set; }

        [JsonProperty("verifyStatus")]
        public string VerifyStatus { get; set; }
    }
    #endregion
}
