/*
 * Request body for deleting a price type. flag starts at 1, and W1127delPriceTypeForPcApiClient's
 * constructor leaves it unchanged.
 */
using Newtonsoft.Json;
using QuavoTor.Logic.Manager;
using WelneTia.Logic.ApiClient;

namespace WelneTia.Logic.ApiClient
{
    public class S1127delPriceTypeForPc : QuavoTor.Model.Contract.S_Base
    {
        public int flag { get; set; } = 1;

        public string priceTypeId { get; set; }

        public string priceTypeName { get; set; }

        public string userRole { get; set; }
    }
}
