/*
 * Adds a task over REST. It posts the Sender that the constructor took from GetSender to the
 * RestApiTag path and returns an untyped object reply.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W98010addSrTaskApiClient : BaseSFARestApiClient<S98010addSrTask, object>
    {
        public S98010addSrTask Sender { get; set; }

        protected override string RestApiTag
        {
            get { return "/api/sfadealer/98010/v1/addSrTask"; }
        }

        public W98010addSrTaskApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
    /// <summary>
    /// Uses the same task field names as R98007findSrTask, but has no id field and no delflag.
    /// </summary>
    public class S98010addSrTask : S_Base
    {
        public string taskName { get; set; }

        public string taskStatus { get; set; }

        public string taskType { get; set; }

        public string typeParam { get; set; }

        public string[] srCodeList { get; set; }
    }
}
