/*
 * Lists the dealer's warehouses. Callers set filters on the Sender made in the constructor, and
 * ExecutePost posts it to the findWarehouseList path through the dealer base client and returns a
 * plain list of R1500findWarehouseList rows. The save, modify and delete clients that follow take
 * the same warehouse fields, keyed by id or warehouseId.
 */
using System.Collections.Generic;
using WelneTia.Logic.Manager;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1500findWarehouseListApiClient : BaseDealerRestApiClient<S1500findWarehouseList, List<R1500findWarehouseList>>
    {
        public S1500findWarehouseList Sender { get; set; }


        protected override string RestApiTag => "/api/warehouse/1500/v1/findWarehouseList";

        public W1500findWarehouseListApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<List<R1500findWarehouseList>> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    public class S1500findWarehouseList : QuavoTor.Model.Contract.S_Base
    {
        public string carNumber { get; set; }
        public string coordinateType { get; set; }
        public string driverName { get; set; }
        public string emulatordid { get; set; }
        /// <summary>
        /// negativeInventory is a string in this filter but an int in the save and modify requests,
        /// so a value copied between them needs conversion.
        /// </summary>
        public string negativeInventory { get; set; }
        public string warehouseName { get; set; }
        public string warehouseType { get; set; }
    }

    public class R1500findWarehouseList 
    {
        public string carNumber { get; set; }
        public string created { get; set; }
        public string createdBy { get; set; }
        public string driverId { get; set; }
        public string driverName { get; set; }
        public string id { get; set; }
        public string negativeInventory { get; set; }
        public string status { get; set; }
        public string updated { get; set; }
        public string updatedBy { get; set; }
        public string warehouseCode { get; set; }
        public string warehouseName { get; set; }
        public string warehouseType { get; set; }

        /// <summary>
        /// vehicleType and vehicleCapacity are strings, with no unit or range checked here.
        /// </summary>
        public string vehicleType { get; set; }

        public string vehicleCapacity { get; set; }  
    }
}
