/*
 * Swaps the order of two visit plan entries for one srCode. The A and B fields describe the two
 * entries, and ExecutePost posts the Sender built in the constructor to exchangeSrVisitPlanSort
 * with an untyped object result.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W98061exchangeSrVisitPlanSortApiClient : BaseSFARestApiClient<S98061exchangeSrVisitPlanSort, object>
    {
        public S98061exchangeSrVisitPlanSort Sender { get; set; }


        protected override string RestApiTag => "/api/sfadealer/98061/v1/exchangeSrVisitPlanSort";

        public W98061exchangeSrVisitPlanSortApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    public class S98061exchangeSrVisitPlanSort : QuavoTor.Model.Contract.S_Base
    {
        public string planTimeA { get; set; }
        public string planTimeB { get; set; }
        public string sortA { get; set; }
        public string sortB { get; set; }
        public string srCode { get; set; }
        public string idA { get; set; }
        public string idB { get; set; }
        /// <summary>
        /// whetherTop is a string, not a bool, and is null until assigned.
        /// </summary>
        public string whetherTop { get; set; }
    }
}
