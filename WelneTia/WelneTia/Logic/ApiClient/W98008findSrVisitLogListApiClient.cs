/*
 * Lists visit logs over REST in three levels. ExecutePost posts the Sender from GetSender to the
 * RestApiTag path, and the reply is an R_List of summaries carrying srCode and visitDate. Each
 * summary holds an array of visit entries, and each entry holds two arrays of SrVisitLog id and
 * name pairs. The summary class maps keys through JsonProperty, while the nested classes carry no
 * attributes.
 */
using Newtonsoft.Json;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W98008findSrVisitLogListApiClient : BaseSFARestApiClient<S98008findSrVisitLogList, R_List<R98008findSrVisitLogSummaryList>>
    {

        public S98008findSrVisitLogList Sender { get; set; }

        protected override string RestApiTag
        {
            get { return "/api/sfadealer/98008/v1/findSrVisitLogList"; }
        }

        public W98008findSrVisitLogListApiClient()
        {
            Sender = GetSender();
        }
        public override QuavoTor.Model.Contract.R_Rest_InfoResult<R_List<R98008findSrVisitLogSummaryList>> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
    public class S98008findSrVisitLogList : S_Base
    {
        /// <summary>
        /// Dates are strings, so their format is whatever the caller writes. pageSize and pageNo
        /// default to 0.
        /// </summary>
        public string dateEnd { get; set; }
        public string dateStart { get; set; }
        public string srMobile { get; set; }
        public string srName { get; set; }
        public string status { get; set; }
        public string isComplete { get; set; }
        public int pageSize { get; set; }
        public int pageNo { get; set; }
    }

    public class R98008findSrVisitLogSummaryList
    {
        [JsonProperty("isComplete")]
        public string IsComplete { get; set; }

        /// <summary>
        /// planCount and realCount are strings, so compare them only after parsing.
        /// </summary>
        [JsonProperty("planCount")]
        public string PlanCount { get; set; }

        [JsonProperty("realCount")]
        public string RealCount { get; set; }

        /// <summary>
        /// The visits for this summary. It stays null when the reply omits the key.
        /// </summary>
        [JsonProperty("sfaSrVisitLogInfoList")]
        public R98008findSrVisitLogList[] SfaSrVisitLogInfoList { get; set; }

        [JsonProperty("srCode")]
        public string SrCode { get; set; }

        [JsonProperty("srMobile")]
        public string SrMobile { get; set; }

        [JsonProperty("srName")]
        public string SrName { get; set; }

        [JsonProperty("visitDate")]
        public string VisitDate { get; set; }
    }

    public class R98008findSrVisitLogList
    {
        public string endLat { get; set; }

        public string endLon { get; set; }

        public string endTime { get; set; }

        public string id { get; set; }

        /// <summary>
        /// Both arrays share the SrVisitLog element type, holding template entries and feedback
        /// entries respectively.
        /// </summary>
        public SrVisitLog[] sfaTaskTemplateInfoList { get; set; }

        public SrVisitLog[] sfaTaskFeedbackList { get; set; }

        public string srMobile { get; set; }

        public string srCode { get; set; }

        public string srName { get; set; }

        /// <summary>
        /// Start, end and store positions are separate string pairs, so any distance between them
        /// has to be computed after parsing.
        /// </summary>
        public string startLat { get; set; }

        public string startLon { get; set; }

        public string startTime { get; set; }

        public string status { get; set; }

        public string storeCode { get; set; }

        public string storeImg { get; set; }

        public string storeName { get; set; }

        public string unusual { get; set; }

        public string storeLat { get; set; }

        public string storeLon { get; set; }
    }
    public class SrVisitLog
    {
        public string id { get; set; }

        public string taskName { get; set; }
    }
}
