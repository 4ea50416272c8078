/*
 * Reuses a visit plan for a given srCode. Callers set srCode, the location fields and the
 * geGreated, leGreated, geReuseGreated and leReuseGreated values on the Sender made in the
 * constructor, and ExecutePost posts it to reuseSrVisitPlan through the SFA base client.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W98060reuseSrVisitPlanApiClient : BaseSFARestApiClient<S98060reuseSrVisitPlan, R98003findSrVisitPlan>
    {
        public S98060reuseSrVisitPlan Sender { get; set; }


        protected override string RestApiTag => "/api/sfadealer/98060/v1/reuseSrVisitPlan";

        public W98060reuseSrVisitPlanApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<R98003findSrVisitPlan> ExecutePost()
        {
            return this.PostInfo(Sender);
        }
    }

    public class S98060reuseSrVisitPlan: QuavoTor.Model.Contract.S_Base
    {
        public string coordinateType { get; set; }
        public string emulatordid { get; set; }
        public string geGreated { get; set; }
        public string geReuseGreated { get; set; }
        /// <summary>
        /// lat and lon are strings sent together with coordinateType; nothing here validates them.
        /// </summary>
        public string lat { get; set; }
        public string leGreated { get; set; }
        public string leReuseGreated { get; set; }
        public string lon { get; set; }
        public string smDid { get; set; }
        public string srCode { get; set; }
    }
}
