/*
 * Updates an existing warehouse by id. Callers fill the Sender created in the constructor with the
 * full set of warehouse fields, and ExecutePost posts it to the modifyWarehouseById path with an
 * untyped object result.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1502modifyWarehouseByIdApiClient : BaseDealerRestApiClient<S1502modifyWarehouseById, object>
    {
        public S1502modifyWarehouseById Sender { get; set; }


        protected override string RestApiTag => "/api/warehouse/1502/v1/modifyWarehouseById";

        public W1502modifyWarehouseByIdApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    public class S1502modifyWarehouseById : QuavoTor.Model.Contract.S_Base
    {
        public string carNumber { get; set; }
        public string coordinateType { get; set; }
        public string driverId { get; set; }
        public string driverName { get; set; }
        public string emulatordid { get; set; }
        /// <summary>
        /// id is a string here, as in the list rows, so a listed row's id can be copied over
        /// unchanged; the save request types it as int.
        /// </summary>
        public string id { get; set; }
        public int negativeInventory { get; set; }
        public string warehouseCode { get; set; }
        public string warehouseName { get; set; }
        public string warehouseType { get; set; }

        public string status { get; set; }

        public string vehicleType { get; set; }

        public string vehicleCapacity { get; set; }


    }
}
