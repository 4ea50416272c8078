/*
 * Paged filter for brand sales statistics. The amount bounds are nullable, so either end of the
 * range can stay null. pageNo and pageSize default to 0.
 */
using Newtonsoft.Json;
using QuavoTor.Logic.Manager;

namespace WelneTia.Logic.ApiClient
{
    public class S7401findBrandSaleStatistic : QuavoTor.Model.Contract.S_Base
    {
        public int pageNo { get; set; }

        public int pageSize { get; set; }

        public string brandName { get; set; }

        public string endTime { get; set; }

        public string startTime { get; set; }

        public string storeId { get; set; }

        public double? totalAmountEnd { get; set; }

        public double? totalAmountStart { get; set; }
    }
}
