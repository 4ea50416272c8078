/*
 * Requests the brands available to the current dealer. The constructor fills Sender from
 * GetSender, callers may adjust it, and ExecutePost passes that same instance to PostInfo for the
 * findBrandForDealer path, typing the reply as a list of R11235findBrandForDealer.
 */
using System.Collections.Generic;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W11235findBrandForDealerApiClient : BaseCustomerRestApiClient<S11235findBrandForDealer, List<R11235findBrandForDealer>>
    {
        public S11235findBrandForDealer Sender { get; set; }


        protected override string RestApiTag => "/api/dealer/11235/v1/findBrandForDealer";

        public W11235findBrandForDealerApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<List<R11235findBrandForDealer>> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    /// <summary>
    /// Adds no fields, so the body carries only what S_Base defines.
    /// </summary>
    public class S11235findBrandForDealer : QuavoTor.Model.Contract.S_Base
    {

    }



    public class R11235findBrandForDealer
    {
        public string brandCode { get; set; }
        public string brandId { get; set; }
        public string brandImgUrl { get; set; }
        public string brandName { get; set; }
        public string sort { get; set; }
    }
}
