/*
 * Holds the vehicle-type list request and the result rows it returns. Each WarehouseCarType groups
 * WarehouseCarTypeInfo entries under one vehicle type and name.
 */
using WelneTia.Logic;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using Newtonsoft.Json;

namespace WelneTia.Logic.ApiClient
{
    public class S1507findVehicleTypeList : QuavoTor.Model.Contract.S_Base
    {
        /// <summary>
        /// W1507findVehicleTypeListApiClient's constructor does not set paging, so pageNo and
        /// pageSize stay 0 unless the caller sets them.
        /// </summary>
        public int pageNo { get; set; }
        public int pageSize { get; set; }
        public string prodName { get; set; }
        public int warehouseId { get; set; }
    }

    public class WarehouseCarType
    {
        /// <summary>
        /// Each entry carries its own vehicleType and vehicleTypeName alongside those of its group,
        /// and adds car number, driver and capacity as strings.
        /// </summary>
        public WarehouseCarTypeInfo[] list { get; set; }
        public string vehicleType { get; set; }
        public string vehicleTypeName { get; set; }
    }

    public class WarehouseCarTypeInfo
    {
        public string carNumber { get; set; }
        public string driverId { get; set; }
        public string driverName { get; set; }
        public string vehicleCapacity { get; set; }
        public string vehicleType { get; set; }
        public string vehicleTypeName { get; set; }
    }
}
