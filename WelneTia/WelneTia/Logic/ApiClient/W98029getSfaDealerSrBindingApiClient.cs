/*
 * Queries bindings over REST under the sfasr path. The constructor fills Sender from GetSender,
 * callers set filters and paging, and ExecutePost posts it, returning R98029getSfaDealerSrBinding
 * rows in an R_List.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W98029getSfaDealerSrBindingApiClient : BaseSFARestApiClient<S98029getSfaDealerSrBinding, R_List<R98029getSfaDealerSrBinding>>
    {
        public S98029getSfaDealerSrBinding Sender { get; set; }

        protected override string RestApiTag
        {
            get { return "/api/sfasr/98029/v1/getSfaDealerSrBinding"; }
        }

        public W98029getSfaDealerSrBindingApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<R_List<R98029getSfaDealerSrBinding>> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
    public class S98029getSfaDealerSrBinding : S_Base
    {
        public string channel { get; set; }

        /// <summary>
        /// isBindSr is a string, not a bool, so which values it accepts is left to the service.
        /// </summary>
        public string isBindSr { get; set; }

        public string mobile { get; set; }

        public int pageNo { get; set; }

        public int pageSize { get; set; }

        public string srCode { get; set; }

        public string srName { get; set; }

        /// <summary>
        /// The visit time range is two strings with no format enforced here.
        /// </summary>
        public string visitTimeEnd { get; set; }

        public string visitTimeStart { get; set; }
    }
    public class R98029getSfaDealerSrBinding
    {
        public string id { get; set; }

        public string lastVisit { get; set; }

        public string mobile { get; set; }

        /// <summary>
        /// salerCount is text, so parse it before counting or sorting by it.
        /// </summary>
        public string salerCount { get; set; }

        public string srName { get; set; }
    }
}
