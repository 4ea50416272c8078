/*
 * One row of the brand sales statistic, returned in R_List by
 * W7401findBrandSaleStatisticApiClient. Counts and money all arrive as strings.
 */
namespace WelneTia.Logic.ApiClient
{
    public class R7401findBrandSaleStatistic
    {
        /// <summary>
        /// 绑定分销商
        /// </summary>
        public string boundStoreNum { get; set; }

        public string brandName { get; set; }

        public string totalOrderNum { get; set; }

        public string tradTotalMoney { get; set; }
    }
}
