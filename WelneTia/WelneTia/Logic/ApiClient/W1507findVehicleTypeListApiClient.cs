/*
 * Posts the vehicle-type query through the dealer base client and returns a plain List of
 * WarehouseCarType rather than R_List. The dealer base's POST URL uses the serviceName it
 * receives, not api-dealer. The caller sets filters and paging on Sender.
 */
using System.Collections.Generic;
using WelneTia.Logic;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.ApiClient.RestApi;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using Newtonsoft.Json;


namespace WelneTia.Logic.ApiClient
{
    public class W1507findVehicleTypeListApiClient : BaseDealerRestApiClient<S1507findVehicleTypeList, List<WarehouseCarType>>
    {

        public S1507findVehicleTypeList Sender { get; set; }

        protected override string RestApiTag => "/api/warehouse/1507/v1/findVehicleTypeList";

        public W1507findVehicleTypeListApiClient()
        {
            Sender = GetSender();

        }

        public override R_Rest_InfoResult<List<WarehouseCarType>> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
}
