/*
 * Request body that assigns the price type in priceTypeId to the store in storeId. It is sent by
 * W1129updateDealerDstPricetypeForPcApiClient.
 */
using Newtonsoft.Json;
using QuavoTor.Logic.Manager;
using WelneTia.Logic.ApiClient;

namespace WelneTia.Logic.ApiClient
{
    public class S1129updateDealerDstPricetypeForPc : QuavoTor.Model.Contract.S_Base
    {
        public string storeId { get; set; }

        /// <summary>
        /// 订货通价格体系Id
        /// </summary>
        public string priceTypeId { get; set; }
    }
}
