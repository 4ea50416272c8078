/*
 * Result of the single sale statistic: the rows in singleSale plus string totals for money and
 * volume.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class R7403findSingleSaleStatistic
    {
        public R_List<SingleSaleStatistic> singleSale;

        public string totalMoney { get; set; }

        public string totalVolume { get; set; }
    }
}
