/*
 * Queries the distributor return list over REST and defines its request and row contracts. The
 * constructor fills Sender from GetSender, callers set filters and paging on it, and ExecutePost
 * posts it to the RestApiTag path. Results come back as R_DistributorReturn rows inside R_List.
 * Both contracts map camelCase JSON keys onto PascalCase properties through JsonProperty, so the
 * C# names and the wire names are kept apart.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;
namespace WelneTia.Logic.ApiClient
{
    public class W5371DistributorReturnApiClient : BaseBratenexRestApiClient<S_DistributorReturn, R_List<R_DistributorReturn>>
    {

        public W5371DistributorReturnApiClient()
        {
            Sender = GetSender();
        }


        /// <summary>
        /// Assigned in the constructor above; declaration order does not matter for that. Because
        /// it has a setter, callers may also swap in a whole new request object.
        /// </summary>
        public S_DistributorReturn Sender { get; set; }
        protected override string RestApiTag
        {
            get { return "/bratenex/sku/order/dealer/security/api/5372/v1/output/list"; }
        }


        public override R_Rest_InfoResult<R_List<R_DistributorReturn>> ExecutePost()
        {
            // Posts the Sender property as read at call time, so whatever object it holds then
            // becomes the body.
            return base.PostInfo(Sender, "");
        }

    }


    /// <summary>
    /// Request filter for the return list. Unset string properties stay null and unset ints stay 0,
    /// because nothing here gives them defaults.
    /// </summary>
    public class S_DistributorReturn : S_Base
    {
        /// <summary>
        /// The attribute string, not the property name, decides the JSON key, so renaming the
        /// property leaves the request unchanged.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("brandCode")]
        public string BrandCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("brandName")]
        public string BrandName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("dealerCode")]
        public string DealerCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("dealerName")]
        public string DealerName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("distributorId")]
        public string DistributorId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("distributorName")]
        public string DistributorName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("distributorType")]
        public string DistributorType { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("id")]
        public string Id { get; set; }

        /// <summary>
        /// An array, so several ids can be sent together alongside the single Id above.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("ids")]
        public string[] Ids { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("operator")]
        public string Operator { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("operatorAuthorization")]
        public string OperatorAuthorization { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("operatorName")]
        public string OperatorName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("platform")]
        public string Platform { get; set; }

        /// <summary>
        /// Order dates are plain strings, so no date parsing or formatting happens here. The caller
        /// supplies the exact text the service expects.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("orderEndDate")]
        public string OrderEndDate { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("orderNo")]
        public string OrderNo { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("orderStartDate")]
        public string OrderStartDate { get; set; }

        /// <summary>
        /// OrderType, SkuType and Status are free strings, and the client enforces no set of
        /// allowed values.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("orderType")]
        public string OrderType { get; set; }

        /// <summary>
        /// PageNo and PageSize are ints, so an unset page number or size is 0 rather than absent.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("pageNo")]
        public int PageNo { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("pageSize")]
        public int PageSize { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("prodName")]
        public string ProdName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("prodSku")]
        public string ProdSku { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("skuNum")]
        public string SkuNum { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("skuType")]
        public string SkuType { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("status")]
        public string Status { get; set; }
    }

    /// <summary>
    /// One row of the return list. Every field is a string, including price and quantity fields, so
    /// callers parse numbers and dates themselves.
    /// </summary>
    public class R_DistributorReturn
    {
        /// <summary>
        /// Shared keys such as brandCode, dealerCode and distributorId use the same attribute
        /// strings as the request class, so a row value can be copied back into a filter.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("brandCode")]
        public string BrandCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("brandName")]
        public string BrandName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("dealerCode")]
        public string DealerCode { get; set; }

        /// <summary>
        /// 经销商
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("dealerName")]
        public string DealerName { get; set; }

        /// <summary>
        /// 经销商发车通知单号
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("dispatchingOrderNo")]
        public string DispatchingOrderNo { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("distributorAddress")]
        public string DistributorAddress { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("distributorBossName")]
        public string DistributorBossName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("distributorId")]
        public string DistributorId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("distributorName")]
        public string DistributorName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("distributorPhone")]
        public string DistributorPhone { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("distributorType")]
        public string DistributorType { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("endDateAnticipated")]
        public string EndDateAnticipated { get; set; }

        /// <summary>
        /// ItemId and ProdId are separate keys, distinct from the request's Id and Ids filters.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("itemId")]
        public string ItemId { get; set; }

        /// <summary>
        /// 订单日期
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("orderDate")]
        public string OrderDate { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("orderNo")]
        public string OrderNo { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("orderSkuNum")]
        public string OrderSkuNum { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("prodId")]
        public string ProdId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("prodName")]
        public string ProdName { get; set; }

        /// <summary>
        /// Held as a string, so any arithmetic needs an explicit parse first.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("prodPrice")]
        public string ProdPrice { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("prodSku")]
        public string ProdSku { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("skuNum")]
        public string SkuNum { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("skuType")]
        public string SkuType { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("status")]
        public string Status { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("timeBucket")]
        public string TimeBucket { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("updated")]
        public string Updated { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("updatedBy")]
        public string UpdatedBy { get; set; }
    }
}
