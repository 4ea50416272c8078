/*
 * One row of the single price-type query: brand, product, price type and price, all as strings.
 */
namespace WelneTia.Logic.ApiClient
{
    public class R7402findSinglePriceType
    {
        public string brandName { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        public string price { get; set; }

        public string priceType { get; set; }

        public string productName { get; set; }
    }
}
