/*
 * Deletes tasks by id over REST. It posts the Sender from GetSender to the RestApiTag path, and
 * the reply is typed only as object.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W98009deleteSrTaskByIdsApiClient : BaseSFARestApiClient<S98009deleteSrTaskByIds, object>
    {
        public S98009deleteSrTaskByIds Sender { get; set; }

        protected override string RestApiTag
        {
            get { return "/api/sfadealer/98009/v1/deleteSrTaskByIds"; }
        }

        public W98009deleteSrTaskByIdsApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    public class S98009deleteSrTaskByIds : S_Base
    {
        /// <summary>
        /// Ids are strings here, matching the string id on R98007findSrTask rather than the int ids
        /// used for visit plans.
        /// </summary>
        public string[] ids { get; set; }
    }
}
