/*
 * Deletes visit plan summaries for an srCode. ExecutePost posts the Sender made in the constructor
 * to deleteSrVisitPlanCollect with an untyped object result.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W98066deleteSrVisitPlanCollectApiClient : BaseSFARestApiClient<S98066deleteSrVisitPlanCollect, object>
    {
        public S98066deleteSrVisitPlanCollect Sender { get; set; }


        protected override string RestApiTag => "/api/sfadealer/98066/v1/deleteSrVisitPlanCollect";

        public W98066deleteSrVisitPlanCollectApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    public class S98066deleteSrVisitPlanCollect: QuavoTor.Model.Contract.S_Base
    {
        /// <summary>
        /// Entries can be given as numeric ids, a single planTime or several planTimeList values;
        /// unassigned arrays stay null.
        /// </summary>
        public int[] ids { get; set; }
        public string planTime { get; set; }
        public string[] planTimeList { get; set; }
        public string srCode { get; set; }
    }

}
