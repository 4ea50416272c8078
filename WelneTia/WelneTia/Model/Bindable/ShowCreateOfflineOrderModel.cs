/*
 * Carries the input for creating an offline order: store customer, address, remark, source, an
 * order type pair and product conditions. Its properties are plain auto-properties and do not go
 * through the base Set call.
 */
using System.Collections.Generic;
using WelneTia.Logic.ApiClient;
using QuavoTor.Model;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 创建线下订货单：门店、收货地址、订单类型与商品
    /// </summary>
    public class ShowCreateOfflineOrderModel : BaseModel
    {
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string StoreCustomerId { get; set; }

        public string AddressId { get; set; }

        public string Remark { get; set; }

        public string OrderSource { get; set; }

        public KeyValuePair<string, string> OrderType { get; set; }

        public List<ProdInfo704Condition> ProdInfos { get; set; }
    }
}
