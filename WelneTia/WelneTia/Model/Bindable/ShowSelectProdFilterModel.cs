/*
 * Carries the settings a product selection page starts from. Its properties are plain
 * auto-properties that raise no change notification. Two have defaults: an unlimited selection
 * count and the default price channel.
 */
using System.Collections.Generic;
using QuavoTor.Model;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 选择商品页面的条件：标题、可选数量、商品来源与筛选
    /// </summary>
    public class ShowSelectProdFilterModel : BaseModel
    {
        public string Title { get; set; }

        /// <summary>
        /// 最多可选数量
        /// </summary>
        public int SelectMaxCount { get; set; } = int.MaxValue;

        /// <summary>
        /// 上次选择返回的商品列表，再次进入时从此列表选择
        /// </summary>
        public IList<ShowProdModel> RetrunShowList { get; set; }

        /// <summary>
        /// 从服务端获取商品（否则用客户端缓存）
        /// </summary>
        public bool IsOnLineData { get; set; }

        /// <summary>
        /// 渠道，"-1"为默认渠道
        /// </summary>
        public string PriceTypeId { get; set; } = "-1";

        /// <summary>
        /// BrandCode, OnSale and StoreType have no default and stay null until a caller sets them.
        /// </summary>
        public string BrandCode { get; set; }

        /// <summary>
        /// 上架状态，"1"为上架
        /// </summary>
        public string OnSale { get; set; }

        public string StoreType { get; set; }
    }
}
