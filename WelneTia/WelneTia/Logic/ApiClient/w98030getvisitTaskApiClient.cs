/*
 * Fetches one visit's task detail over REST. The constructor fills Sender from GetSender, callers
 * set the task, code, store and visit ids, and ExecutePost posts it to the RestApiTag path.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W98030getvisitTaskApiClient : BaseSFARestApiClient<S98030getvisitTask, R98030getvisitTask>
    {
        public S98030getvisitTask Sender { get; set; }
        protected override string RestApiTag
        {
            get { return "/api/sfasr/98030/v1/getvisitTask"; }
        }

        public W98030getvisitTaskApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<R98030getvisitTask> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
    public class S98030getvisitTask : S_Base
    {
        public string taskId { get; set; }

        public string srCode { get; set; }

        public string storeCode { get; set; }

        public string visitId { get; set; }

    }
    public class R98030getvisitTask
    {
         /// <summary>
         /// type is an int, the only numeric field here, and this code gives its values no meaning.
         /// </summary>
         public int type { get; set; }

        public string feedback { get; set; }

        public string taskName { get; set; }

        /// <summary>
        /// Images tied to the task, each with id, name and URL strings. It stays null if the reply
        /// omits it.
        /// </summary>
        public ImageSrTask[] data { get; set; }
    }
    public class ImageSrTask
    {
        public string imgId { get; set; }

        public string imgName { get; set; }

        public string imgUrl { get; set; }
    }
}
