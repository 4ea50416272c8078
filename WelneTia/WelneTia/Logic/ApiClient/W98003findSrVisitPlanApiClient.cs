/*
 * Queries the visit plan over REST. The constructor fills Sender from GetSender, callers set
 * filters, paging and coordinates on it, and ExecutePost posts it to the RestApiTag path. The
 * reply is a list of SrVisitStore rows plus two visit totals carried by R98003findSrVisitPlan.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W98003findSrVisitPlanApiClient : BaseSFARestApiClient<S98003findSrVisitPlan, R98003findSrVisitPlan>
    {
        public S98003findSrVisitPlan Sender { get; set; }

        protected override string RestApiTag
        {
            get { return "/api/sfadealer/98003/v1/findSrVisitPlan"; }
        }

        public W98003findSrVisitPlanApiClient()
        {
            Sender = GetSender();
        }
        public override R_Rest_InfoResult<R98003findSrVisitPlan> ExecutePost()
        {
            return PostInfo(Sender);
        }


    }
    public class S98003findSrVisitPlan : S_Base
    {
        /// <summary>
        /// Coordinates and their type travel as strings, so the client does no numeric conversion
        /// or range check on them.
        /// </summary>
        public string coordinateType { get; set; }
        public string emulatordid { get; set; }
        public string geGreated { get; set; }
        public string lat { get; set; }
        public string leGreated { get; set; }
        public string lon { get; set; }
        /// <summary>
        /// pageNo and pageSize are ints, so they are 0 when not set.
        /// </summary>
        public int pageNo { get; set; }

        public int pageSize { get; set; }
        public string smDid { get; set; }
        public string srCode { get; set; }
        public string status { get; set; }
        public string storeName { get; set; }

      
    }
    /// <summary>
    /// Extends R_List, so the finished and unfinished visit totals arrive next to the row list in
    /// one reply. Both totals are strings.
    /// </summary>
    public class R98003findSrVisitPlan : R_List<SrVisitStore>
    {
        public string finishedVisit { get; set; }
        public string unfinishedVisit { get; set; }
    }
    public class SrVisitStore
    {
        public string address { get; set; }

        public string city { get; set; }

        public string county { get; set; }

        /// <summary>
        /// id is an int, the same element type as the ids array in the remove-plan request.
        /// </summary>
        public int id { get; set; }

        public string planTime { get; set; }

        public string priceTypeName { get; set; }

        public string province { get; set; }

        public string salerName { get; set; }

        public string status { get; set; }

        public string storeCode { get; set; }

        public string storeMobile { get; set; }

        public string storeName { get; set; }
        public string sort { get; set; }
    }
}
