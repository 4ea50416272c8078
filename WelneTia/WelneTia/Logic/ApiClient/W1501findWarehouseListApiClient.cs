/*
 * Saves a warehouse record. The constructor fills Sender from GetSender, callers set its fields,
 * and ExecutePost posts it to the saveWarehouse path, typing the result as object so only the
 * R_Rest_InfoResult wrapper itself carries usable information.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1501saveWarehouseApiClient : BaseDealerRestApiClient<S1501saveWarehouse, object> 
    {
        public S1501saveWarehouse Sender { get; set; }


        protected override string RestApiTag => "/api/warehouse/1501/v1/saveWarehouse";

        public W1501saveWarehouseApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    public class S1501saveWarehouse : QuavoTor.Model.Contract.S_Base
    {
        public string carNumber { get; set; }
        public string coordinateType { get; set; }
        public string driverId { get; set; }
        public string driverName { get; set; }
        /// <summary>
        /// id and negativeInventory are int, so they read 0 until assigned; the modify request and
        /// the list rows type id as a string instead.
        /// </summary>
        public int id { get; set; } 
        public int negativeInventory { get; set; }
        public string warehouseCode { get; set; }
        public string warehouseName { get; set; }
        public string warehouseType { get; set; }

        public string status { get; set; }

        public string vehicleType { get; set; }

        public string vehicleCapacity { get; set; }

    }
}
