/*
 * Defines the JSON shapes for a distributor restocking query. S_DistributorRestock is the request
 * body, built on S_Base and carrying filters plus paging, and R_DistributorRestock is one returned
 * row. Every property has a JsonProperty attribute, so Newtonsoft.Json writes and reads camelCase
 * keys while C# code uses PascalCase names. Renaming a property keeps the wire format, but editing
 * an attribute string changes the key sent or read. The two types disagree on several field types,
 * so values copied from a row into a new request need conversion.
 */
using Newtonsoft.Json;

namespace WelneTia.Logic.ApiClient
{
    public class S_DistributorRestock : QuavoTor.Model.Contract.S_Base
    {
        [JsonProperty("brandCode")]
        public string BrandCode { get; set; }

        [JsonProperty("brandName")]
        public string BrandName { get; set; }

        [JsonProperty("dealerCode")]
        public string DealerCode { get; set; }

        [JsonProperty("dealerName")]
        public string DealerName { get; set; }

        [JsonProperty("distributorId")]
        public string DistributorId { get; set; }

        [JsonProperty("distributorName")]
        public string DistributorName { get; set; }

        [JsonProperty("distributorType")]
        public string DistributorType { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Ids sits beside the single Id so one request can carry several identifiers; an
        /// unassigned array stays null.
        /// </summary>
        [JsonProperty("ids")]
        public string[] Ids { get; set; }

        [JsonProperty("operator")]
        public string Operator { get; set; }

        [JsonProperty("operatorAuthorization")]
        public string OperatorAuthorization { get; set; }

        [JsonProperty("operatorName")]
        public string OperatorName { get; set; }

        [JsonProperty("orderEndDate")]
        public string OrderEndDate { get; set; }

        [JsonProperty("orderNo")]
        public string OrderNo { get; set; }

        [JsonProperty("orderStartDate")]
        public string OrderStartDate { get; set; }

        [JsonProperty("orderType")]
        public string OrderType { get; set; }

        /// <summary>
        /// PageNo and PageSize are plain int, so they hold 0 until assigned and, under default
        /// Newtonsoft.Json settings, are written as 0 rather than left out; set both for a paged
        /// query.
        /// </summary>
        [JsonProperty("pageNo")]
        public int PageNo { get; set; }

        [JsonProperty("pageSize")]
        public int PageSize { get; set; }

        [JsonProperty("prodName")]
        public string ProdName { get; set; }

        [JsonProperty("prodSku")]
        public string ProdSku { get; set; }

        /// <summary>
        /// SkuNum and SkuType are nullable, unlike the paging fields, so they can stay null instead
        /// of carrying a 0; the response reads the same keys into strings.
        /// </summary>
        [JsonProperty("skuNum")]
        public int? SkuNum { get; set; }

        [JsonProperty("skuType")]
        public int? SkuType { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }

    /// <summary>
    /// One row of the restock response. Dates such as OrderDate and EndDateAnticipated, and amounts
    /// such as ProdPrice and SkuNum, are kept as unparsed strings.
    /// </summary>
    public class R_DistributorRestock
    {
        [JsonProperty("brandCode")]
        public string BrandCode { get; set; }

        [JsonProperty("brandName")]
        public string BrandName { get; set; }

        /// <summary>
        /// DealerCode, DistributorId and DistributorType are int here but string in the request, so
        /// a non-numeric value under these keys makes Newtonsoft.Json throw during deserialization
        /// instead of yielding a row.
        /// </summary>
        [JsonProperty("dealerCode")]
        public int DealerCode { get; set; }

        [JsonProperty("dealerName")]
        public string DealerName { get; set; }

        [JsonProperty("dispatchingOrderNo")]
        public string DispatchingOrderNo { get; set; }

        [JsonProperty("distributorAddress")]
        public string DistributorAddress { get; set; }

        [JsonProperty("distributorBossName")]
        public string DistributorBossName { get; set; }

        [JsonProperty("distributorId")]
        public int DistributorId { get; set; }

        [JsonProperty("distributorName")]
        public string DistributorName { get; set; }

        [JsonProperty("distributorPhone")]
        public string DistributorPhone { get; set; }

        [JsonProperty("distributorType")]
        public int DistributorType { get; set; }

        [JsonProperty("endDateAnticipated")]
        public string EndDateAnticipated { get; set; }

        [JsonProperty("itemId")]
        public int ItemId { get; set; }

        [JsonProperty("orderDate")]
        public string OrderDate { get; set; }

        [JsonProperty("orderNo")]
        public string OrderNo { get; set; }

        [JsonProperty("orderSkuNum")]
        public string OrderSkuNum { get; set; }

        [JsonProperty("prodId")]
        public string ProdId { get; set; }

        [JsonProperty("prodName")]
        public string ProdName { get; set; }

        [JsonProperty("prodPrice")]
        public string ProdPrice { get; set; }

        [JsonProperty("prodSku")]
        public string ProdSku { get; set; }

        [JsonProperty("skuNum")]
        public string SkuNum { get; set; }

        [JsonProperty("skuType")]
        public string SkuType { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("timeBucket")]
        public string TimeBucket { get; set; }

        [JsonProperty("updated")]
        public string Updated { get; set; }

        [JsonProperty("updatedBy")]
        public string UpdatedBy { get; set; }
    }

}
