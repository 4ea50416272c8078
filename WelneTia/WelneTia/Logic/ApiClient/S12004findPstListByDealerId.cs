/*
 * Request for the postman list. W12004findPstListByDealerIdApiClient fills userId with the current
 * customer id.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class S12004findPstListByDealerId : S_Base
    {
        public string userId{ get; set; }
    }
}
