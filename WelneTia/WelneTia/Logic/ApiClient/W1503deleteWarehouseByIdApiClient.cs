/*
 * Deletes one warehouse. ExecutePost posts the Sender built in the constructor to the
 * deleteWarehouseById path and returns an untyped object result.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1503deleteWarehouseByIdApiClient : BaseDealerRestApiClient<S1503deleteWarehouseById, object>
    {
        public S1503deleteWarehouseById Sender { get; set; }


        protected override string RestApiTag => "/api/warehouse/1503/v1/deleteWarehouseById";

        public W1503deleteWarehouseByIdApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<object> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    public class S1503deleteWarehouseById : QuavoTor.Model.Contract.S_Base
    {
        public string coordinateType { get; set; }
        public string  emulatordid { get; set; }
        /// <summary>
        /// The target is named by warehouseId, not by the id key the modify request uses.
        /// </summary>
        public string warehouseId { get; set; }
    }
}
