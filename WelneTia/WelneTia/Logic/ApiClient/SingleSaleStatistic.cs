/*
 * One product row in R7403findSingleSaleStatistic's singleSale list. Every value, including money
 * and volume, is a string.
 */
namespace WelneTia.Logic.ApiClient
{
    public class SingleSaleStatistic
    {
        public string brandName { get; set; }

        public string singleSale { get; set; }

        public string productName { get; set; }

        public string tradTotalMoney { get; set; }

        public string tradVolume { get; set; }
    }
}
