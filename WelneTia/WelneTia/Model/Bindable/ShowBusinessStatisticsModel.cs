/*
 * A single row type for three business statistics tables. Each constructor sets SortIndex and
 * exactly one of the three data properties. The other two stay null, so a view can tell which kind
 * of statistics row it holds by which property is set.
 */
using WelneTia.Logic.ApiClient;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 经营统计行：品牌卖出、单品渠道售价或单品销售，按统计类型只有其中一项有值
    /// </summary>
    public class ShowBusinessStatisticsModel : BaseDataGridModel
    {
        /// <summary>
        /// 品牌卖出统计
        /// </summary>
        public R7401findBrandSaleStatistic BrandList { get; set; }

        /// <summary>
        /// 单品渠道售价统计
        /// </summary>
        public R7402findSinglePriceType ChannelPriceList { get; set; }

        /// <summary>
        /// 单品销售统计
        /// </summary>
        public SingleSaleStatistic ProdSaleList { get; set; }

        public ShowBusinessStatisticsModel(int sortIndex, R7401findBrandSaleStatistic data)
        {
            SortIndex = sortIndex;
            BrandList = data;
        }

        public ShowBusinessStatisticsModel(int sortIndex, R7402findSinglePriceType data)
        {
            SortIndex = sortIndex;
            ChannelPriceList = data;
        }

        public ShowBusinessStatisticsModel(int sortIndex, SingleSaleStatistic data)
        {
            SortIndex = sortIndex;
            ProdSaleList = data;
        }
    }
}
