/*
 * Updates a task over REST by posting Sender, filled from GetSender in the constructor, to the
 * RestApiTag path. The reply is an untyped object.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W98011updateSrTaskApiClient : BaseSFARestApiClient<S98011updateSrTask, object>
    {
        public S98011updateSrTask Sender { get; set; }

        protected override string RestApiTag
        {
            get { return "/api/sfadealer/98011/v1/updateSrTask"; }
        }

        public W98011updateSrTaskApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    /// <summary>
    /// Only the id, name and assigned codes can be sent. There are no fields here for task type,
    /// status or typeParam.
    /// </summary>
    public class S98011updateSrTask : S_Base
    {
        public string id { get; set; }

        public string taskName { get; set; }

        public string[] srCodeList { get; set; }
    }
}
