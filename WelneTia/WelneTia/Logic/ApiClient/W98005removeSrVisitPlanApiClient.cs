/*
 * Removes visit plans by id over REST. It posts the Sender from GetSender to the RestApiTag path
 * and returns a content string.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W98005removeSrVisitPlanApiClient : BaseSFARestApiClient<S98005removeSrVisitPlan, R98005removeSrVisitPlan>
    {
        public S98005removeSrVisitPlan Sender { get; set; }

        protected override string RestApiTag
        {
            get { return "/api/sfadealer/98005/v1/removeSrVisitPlan"; }
        }

        public W98005removeSrVisitPlanApiClient()
        {
            Sender = GetSender();
        }
        public override R_Rest_InfoResult<R98005removeSrVisitPlan> ExecutePost()
        {
            return PostInfo(Sender);
        }

    }
    public class S98005removeSrVisitPlan : S_Base
    {
        public string coordinateType { get; set; }
        public string emulatordid { get; set; }
        /// <summary>
        /// An int array, matching SrVisitStore.id from the find-plan reply, so those ids can be
        /// passed straight in.
        /// </summary>
        public int[] ids { get; set; }
        public string lat { get; set; }
        public string lon { get; set; }
        /// <summary>
        /// planTime and the coordinate strings go along with the ids in the same body.
        /// </summary>
        public string planTime { get; set; }
        public string smDid { get; set; }
    }
    public class R98005removeSrVisitPlan
    {
        public string content { get; set; }
    }
}
