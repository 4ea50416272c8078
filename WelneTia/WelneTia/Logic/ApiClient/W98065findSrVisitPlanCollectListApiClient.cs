/*
 * Pages through visit plan summaries for one srCode. Callers set srCode, the geGreated and
 * leGreated values and paging on the Sender made in the constructor, and ExecutePost returns an
 * R_List of R98065findSrVisitPlanCollect rows.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W98065findSrVisitPlanCollectListApiClient : BaseSFARestApiClient<S98065findSrVisitPlanCollectList, R_List<R98065findSrVisitPlanCollect>>
    {
        public S98065findSrVisitPlanCollectList Sender { get; set; }


        protected override string RestApiTag => "/api/sfadealer/98065/v1/findSrVisitPlanCollectList";

        public W98065findSrVisitPlanCollectListApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<R_List<R98065findSrVisitPlanCollect>> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    public class S98065findSrVisitPlanCollectList : QuavoTor.Model.Contract.S_Base
    {
        public string geGreated { get; set; }
        public string leGreated { get; set; }
        /// <summary>
        /// pageNo and pageSize are int and read 0 until assigned.
        /// </summary>
        public int pageNo { get; set; }
        public int pageSize { get; set; }
        public string srCode { get; set; }

    }

    public class R98065findSrVisitPlanCollect
    {
        public string dealerCode { get; set; }
        public string planTime { get; set; }
        public string sortNumber { get; set; }
        public string srCode { get; set; }
        /// <summary>
        /// storeNumber and sortNumber are strings; parse them before counting or ordering, since
        /// string order puts "10" before "9".
        /// </summary>
        public string storeNumber { get; set; }

    }
}
