/*
 * Saves a visit plan for several stores in one call. ExecutePost posts the Sender that the
 * constructor took from GetSender to the RestApiTag path, and the reply holds only a content
 * string.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W98004saveSrVisitPlanApiClient : BaseSFARestApiClient<S98004saveSrVisitPlan, R98004saveSrVisitPlan>
    {
        public S98004saveSrVisitPlan Sender { get; set; }

        protected override string RestApiTag
        {
            get { return "/api/sfadealer/98004/v1/saveSrVisitPlan"; }
        }

        public W98004saveSrVisitPlanApiClient()
        {
            Sender = GetSender();
        }
        public override R_Rest_InfoResult<R98004saveSrVisitPlan> ExecutePost()
        {
            return PostInfo(Sender);
        }

    }
    public class S98004saveSrVisitPlan : S_Base
    {
        public string coordinateType { get; set; }

        public string emulatordid { get; set; }

        public string lat { get; set; }

        public string lon { get; set; }

        public string planTime { get; set; }

        public string smDid { get; set; }

        public string srCode { get; set; }

        /// <summary>
        /// Many store codes share the single planTime and srCode above within one request.
        /// </summary>
        public string[] storeCodes { get; set; }
    }
    public class R98004saveSrVisitPlan
    {
        /// <summary>
        /// The reply is just this text and carries no plan ids, so ids for removal have to come
        /// from the find-plan reply rows.
        /// </summary>
        public string content { get; set; }
    }
}
