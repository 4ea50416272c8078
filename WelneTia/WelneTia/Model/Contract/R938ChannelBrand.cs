/*
 * Models channel and brand data. R938ChannelBrand wraps an array of Channel entries, each holding
 * its Brand items. Prod931 describes one product with order limits, a price range, images and
 * stock status. Brand and Channel supply display text through ToString; the other types are value
 * holders.
 */
namespace WelneTia.Model.Contract
{
    public class Prod931
    {
        public int cnt { get; set; }
        public string brandCode { get; set; }
        public string brandName { get; set; }
        public string dealerProdCode { get; set; }
        public string issale { get; set; }
        public string isSelected { get; set; }
        public string linkId { get; set; }
        public int minOrderNum { get; set; }
        public int minOrderRatio { get; set; }
        public string ownerType { get; set; }
        /// <summary>
        /// pricetype is a double here, while Brand.PRICETYPE is a string.
        /// </summary>
        public double pricetype { get; set; }
        public string prodBarCode { get; set; }
        public string prodImgSmallUrl { get; set; }
        public string prodNameZh { get; set; }
        public string productAlias { get; set; }
        public string prodSku { get; set; }
        public double refPrice { get; set; }
        public int rownumber { get; set; }
        public int sort { get; set; }
        /// <summary>
        /// Nullable, so an unset value stays null instead of reading as zero.
        /// </summary>
        public int? stockStatus { get; set; }
        public string prodId { get; set; }
        //促销
        public string promotions { get; set; }
        //最大下单量
        public int maxOrderQuantity { get; set; }
        //价格区间
        public string minPrice { get; set; }
        /// <summary>
        /// Like minPrice, this is a string, while refPrice is a double.
        /// </summary>
        public string maxPrice { get; set; }
        //大图
        public string dealerProdImgLargeUrl { get; set; }
        //详情
        public string dealerProdDetailDesc { get; set; }
        //组合品
        public string isCombinationSku { get; set; }

        public string expirationDate { get; set; }
    }

    public class Brand
    {
        public string brandCode { get; set; }
        public string brandName { get; set; }
        public string DEALER_ID { get; set; }
        public int ORG_ID { get; set; }
        public string ownerType { get; set; }
        public string PRICETYPE { get; set; }
        public int productCount { get; set; }
        public string brandPicPath { get; set; }
        public string brandImgUrl { get; set; }
        /// <summary>
        /// Returns brandName for display, so a control that renders items through ToString shows
        /// the brand name; a null brandName yields null.
        /// </summary>
        public override string ToString()
        {
            return this.brandName;
        }
    }

    /// <summary>
    /// 渠道
    /// </summary>
    public class Channel
    {
        /// <summary>
        /// 品牌列表
        /// </summary>
        public Brand[] brandList { get; set; }
        /// <summary>
        /// 创建日期 yyyy-MM-dd HH:mm:ss
        /// </summary>
        public string created { get; set; }
        /// <summary>
        /// 最近更新日期 yyyy-MM-dd HH:mm:ss
        /// </summary>
        public string updated { get; set; }
        /// <summary>
        /// 实际渠道ID
        /// </summary>
        public string pricetypeId { get; set; }
        /// <summary>
        /// 定价渠道ID
        /// </summary>
        public string pricetypeName { get; set; } //对应的ComboBox.Text
        /// <summary>
        /// 渠道下的门店数量
        /// </summary>
        public int storeCount { get; set; }
        /// <summary>
        /// Initialized to -1 instead of the int default of 0, so a new Channel reads -1 until it is
        /// assigned.
        /// </summary>
        public int flag { get; set; } = -1;
        /// <summary>
        /// Returns pricetypeName, which matches the ComboBox note on that property; a null name
        /// yields null.
        /// </summary>
        public override string ToString()
        {
            return this.pricetypeName;
        }
    }

    public class R938ChannelBrand
    {
        /// <summary>
        /// Null until assigned, since no initializer creates the array.
        /// </summary>
        public Channel[] list { get; set; }
        public string type { get; set; }
    }
}
