/*
 * Paged filter for single price-type rows by brand, product, price type and store.
 * W7402findSinglePriceTypeApiClient sets none of these fields, so pageNo and pageSize stay 0
 * unless the caller sets them.
 */
using Newtonsoft.Json;
using QuavoTor.Logic.Manager;

namespace WelneTia.Logic.ApiClient
{
    public class S7402findSinglePriceType : QuavoTor.Model.Contract.S_Base
    {
        public string brandName { get; set; }

        /// <summary>
        /// 页码
        /// </summary>
        public int pageNo { get; set; }

        /// <summary>
        /// 每页数据条数
        /// </summary>
        public int pageSize { get; set; }

        public string priceType { get; set; }

        public string productName { get; set; }

        /// <summary>
        /// 门店ID
        /// </summary>
        public string storeId { get; set; }
    }
}
