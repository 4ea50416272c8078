/*
 * Request body for adding a price type. flag starts at 1, and W1126addPriceTypeForPcApiClient sets
 * it to 1 again.
 */
using Newtonsoft.Json;
using QuavoTor.Logic.Manager;
using WelneTia.Logic.ApiClient;

namespace WelneTia.Logic.ApiClient
{
    public class S1126addPriceTypeForPc : QuavoTor.Model.Contract.S_Base
    {
        public int flag { get; set; } = 1;

        public string priceTypeId { get; set; }

        public string priceTypeName { get; set; }

        public string userRole { get; set; }
    }
}
