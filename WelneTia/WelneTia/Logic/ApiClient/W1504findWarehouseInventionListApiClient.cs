/*
 * Pages through product stock held in one warehouse. Callers set warehouseId, a prodName filter
 * and paging on the Sender made in the constructor, and ExecutePost posts it and returns an R_List
 * of R1504findWarehouseInventionList rows.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W1504findWarehouseInventionListApiClient : BaseDealerRestApiClient<S1504findWarehouseInventionList, R_List<R1504findWarehouseInventionList>>
    {
        public S1504findWarehouseInventionList Sender { get; set; }


        protected override string RestApiTag => "/api/warehouse/1504/v1/findWarehouseInventionList";

        public W1504findWarehouseInventionListApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<R_List<R1504findWarehouseInventionList>> ExecutePost()
        {
            return this.PostInfo(Sender);
        }
    }

    public class S1504findWarehouseInventionList : QuavoTor.Model.Contract.S_Base
    {
        public string coordinateType { get; set; }
        public string emulatordid { get; set; }
        public string prodName { get; set; }
        public string warehouseId { get; set; }
        public string warehouseType { get; set; }

        /// <summary>
        /// pageSize and pageNo are int and read 0 until assigned, so set both before ExecutePost.
        /// </summary>
        public int  pageSize { get; set; }

        public int pageNo { get; set; }
    }

    public class R1504findWarehouseInventionList 
    {
        public string id { get; set; }
        /// <summary>
        /// The available, occupancy and taking inventory figures come back as strings; parse them
        /// before adding or comparing quantities.
        /// </summary>
        public string prodAvailableInventory { get; set; }
        public string prodBarcode { get; set; }
        public string prodId { get; set; }
        public string prodName { get; set; }
        public string prodOccupancyInventory { get; set; }
        public string prodSku { get; set; }
        public string prodTakingInventory { get; set; }
        public string prodUrl { get; set; }
        public string warehouseId { get; set; }
    }
}
