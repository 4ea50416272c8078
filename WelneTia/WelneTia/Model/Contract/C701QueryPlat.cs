/*
 * Holds the response shapes for three calls as plain property bags with no logic. R701ProdList
 * carries an array of products, and each product nests price-type and owner arrays. R731QueryOrder
 * carries order results, per-status subtotals and one star-grade block. R764ProdDetail carries a
 * single record plus a list of stock-status code and name pairs. No property has an initializer,
 * so an array or object stays null until something sets it. Most amounts, counts and dates are
 * strings, so readers must parse them before doing arithmetic.
 */
using Newtonsoft.Json;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// One price entry of a product; the price and the stock status are both strings, so a numeric
    /// price must be parsed by the reader.
    /// </summary>
    public class Pricetype
    {
        /// <summary>
        /// 价格类型
        /// </summary>
        public string pricetype { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        public string prodprice { get; set; }

        /// <summary>
        /// 状态备注信息
        /// </summary>
        public string stockRemark { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string stockStatus { get; set; }

    }

    /// <summary>
    /// One product in R701ProdList.productList, carrying its own price fields, a pricetypeList and
    /// per-owner data in prodOwner.
    /// </summary>
    public class Prod
    {
        public string brand { get; set; }
        public string brandCode { get; set; }
        public string brandId { get; set; }
        public string brandName { get; set; }
        public string catCode { get; set; }
        public string id { get; set; }
        /// <summary>
        /// index is the only integer here; rownumber and sort look ordinal but are strings and
        /// compare as text, so "10" sorts before "9" unless parsed first.
        /// </summary>
        public int index { get; set; }
        public string isSaled { get; set; }
        /// <summary>
        /// marketPrice and memberPrice are strings; parse them before comparing or subtracting.
        /// </summary>
        public string marketPrice { get; set; }
        public string memberPrice { get; set; }
        public string name { get; set; }
        public string ownerType { get; set; }
        public string parentCatCode { get; set; }
        /// <summary>
        /// Entries use Pricetype, which includes stock fields; Record.pricetypeList uses the
        /// narrower Pricetype2.
        /// </summary>
        public Pricetype[] pricetypeList { get; set; }
        public string prodBarCode { get; set; }
        public string prodCode { get; set; }
        public string prodDetailDesc { get; set; }
        public string prodId { get; set; }
        public string prodLargeImgUrl { get; set; }
        public string prodName { get; set; }
        /// <summary>
        /// One entry per owner, each with its own unitList.
        /// </summary>
        public ProdOwner[] prodOwner { get; set; }
        public string prodPromotion { get; set; }
        public string prodSecondImgUrl { get; set; }
        public string prodSimpleDesc { get; set; }
        public string prodSmallImgUrl { get; set; }
        public string prodTrait { get; set; }
        public string prodType { get; set; }
        public string prodUnit { get; set; }
        public string rownumber { get; set; }
        public string sort { get; set; }
        public string sysNo { get; set; }
    }

    /// <summary>
    /// An owner entry of Prod.prodOwner; its unitList has the same element type as
    /// Product.unitList.
    /// </summary>
    public class ProdOwner
    {
        public string ownerId { get; set; }
        public string ownerName { get; set; }
        public UnitList[] unitList { get; set; }
    }

    /// <summary>
    /// 产品城市返回
    /// </summary>
    public class R701ProdList
    {
        public string dealerId { get; set; }
        /// <summary>
        /// pricePercent is a string; nothing here converts it to a number.
        /// </summary>
        public string pricePercent { get; set; }
        public Prod[] productList { get; set; }
        public string token { get; set; }
        public string type { get; set; }
    }

    /// <summary>
    /// A coupon attached to an order Result.
    /// </summary>
    public class Coupon
    {
        /// <summary>
        /// addPrice is a double while price is a string, so combining the two needs an explicit
        /// parse of price.
        /// </summary>
        public double addPrice { get; set; }
        public string couponApply { get; set; }
        public string couponCode { get; set; }
        public string couponId { get; set; }
        public string couponImgUrl { get; set; }
        public string couponUse { get; set; }
        public string createTime { get; set; }
        public string dealerId { get; set; }
        public string dealerName { get; set; }
        public string endTime { get; set; }
        public string name { get; set; }
        public string price { get; set; }
    }

    /// <summary>
    /// A line item in an order Result; number, price and points are all strings.
    /// </summary>
    public class Product
    {
        public string desc { get; set; }
        public string imageurl { get; set; }
        public string isGift { get; set; }
        public string name { get; set; }
        public string number { get; set; }
        public string points { get; set; }
        public string price { get; set; }
        public string promotion { get; set; }
        public string sysno { get; set; }
        public UnitList[] unitList { get; set; }
    }

    /// <summary>
    /// One order in R731QueryOrder.results.
    /// </summary>
    public class Result
    {
        /// <summary>
        /// arrivalDate, createtime, deliverytime, endDate and updated are typed object, so their
        /// runtime type depends on what was assigned; check it before casting.
        /// </summary>
        public object arrivalDate { get; set; }
        public Coupon[] coupons { get; set; }
        public object createtime { get; set; }
        public string defaultDeliverMan { get; set; }
        public string deliverDate { get; set; }
        public string deliverMan { get; set; }
        public string deliverMobile { get; set; }
        public object deliverytime { get; set; }
        public object endDate { get; set; }
        public string inviter { get; set; }
        public string invoicecontent { get; set; }
        public string invoicetitle { get; set; }
        public string isDeliverEditable { get; set; }
        public string onlinePayStatus { get; set; }
        public string orderNo { get; set; }
        public string orderVersion { get; set; }
        /// <summary>
        /// Totals such as othertotalprice and totalprice are strings and must be parsed before
        /// summing.
        /// </summary>
        public string othertotalprice { get; set; }
        public string payDiscount { get; set; }
        public string payDiscountType { get; set; }
        public string payinfo { get; set; }
        public string payOccurrenceDiscount { get; set; }
        public Product[] products { get; set; }
        public string receiveaddress { get; set; }
        public string receiveid { get; set; }
        public string receivephone { get; set; }
        public string remark { get; set; }
        public string reviewed { get; set; }
        /// <summary>
        /// A single salesperson object, not an array.
        /// </summary>
        public Saler saler { get; set; }
        public string shipinfo { get; set; }
        public string soid { get; set; }
        public string status { get; set; }
        public string totalprice { get; set; }
        public object updated { get; set; }
    }

    public class Saler
    {
        public string contact { get; set; }
        /// <summary>
        /// latitude and longitude are strings; parse them before any distance math.
        /// </summary>
        public string latitude { get; set; }
        public string longitude { get; set; }
        public string name { get; set; }
        public string number { get; set; }
        public string salerId { get; set; }
    }
    /// <summary>
    /// Per-status order counts; cnt, cntnew and status are all strings.
    /// </summary>
    public class Subtotal
    {
        public string cnt { get; set; }
        public string cntnew { get; set; }
        public string status { get; set; }
    }
  
    /// <summary>
    /// Star-grade figures for the dealer; differenceActive is a double, while activeStore and
    /// monthSales are strings.
    /// </summary>
    public class MyStarGrade
    {
        /// <summary>
        /// 有效店铺数
        /// </summary>
        public string activeStore { get; set; }

        /// <summary>
        /// 可升星差金额
        /// </summary>
        public double differenceActive { get; set; }

        /// <summary>
        /// A string kept beside the double differenceActive; the two need a parse before they can
        /// be compared.
        /// </summary>
        public string differenceAmount { get; set; }

        /// <summary>
        /// 本月销售额
        /// </summary>
        public string monthSales { get; set; }

        /// <summary>
        /// 经销商ID
        /// </summary>
        public int poiId { get; set; }

        /// <summary>
        /// 星级
        /// </summary>
        public int starGrade { get; set; }

        /// <summary>
        /// 经销商类型1、普通经销商2、明星经销商
        /// </summary>
        public int dealerType { get; set; }
    }

    /// <summary>
    /// 订单搜索返回
    /// </summary>
    public class R731QueryOrder
    {
        /// <summary>
        /// Array of Result orders; null when nothing was set.
        /// </summary>
        public Result[] results { get; set; }
        public Subtotal[] subtotal { get; set; }
        public MyStarGrade myStarGrade { get; set; }
        /// <summary>
        /// totalCount is a string here, while the paging counts in R990OrderMeeting are ints.
        /// </summary>
        public string totalCount { get; set; }
        /// <summary>
        /// 结果类型
        /// </summary>
        public string type { get; set; }
    }

    /// <summary>
    /// Two-field price entry used by Record; unlike Pricetype it has no stock fields.
    /// </summary>
    public class Pricetype2
    {
        /// <summary>
        /// 其他类型
        /// </summary>
        public string pricetype { get; set; }

        /// <summary>
        /// 其他类型价格
        /// </summary>
        public string prodprice { get; set; }
    }

    /// <summary>
    /// The record inside R764ProdDetail.
    /// </summary>
    public class Record
    {
        /// <summary>
        /// 平台产品ID
        /// </summary>
        public string dealerProdCode { get; set; }

        /// <summary>
        /// 0：未选用 1：已选用
        /// </summary>
        public string isSelected { get; set; }
        /// <summary>
        /// Entries carry no per-entry stock status; the detail response lists stock statuses
        /// separately in stockStatusItems.
        /// </summary>
        public Pricetype2[] pricetypeList { get; set; }
    }

    /// <summary>
    /// 商品状态
    /// </summary>
    public class StockStatusItem
    {
        /// <summary>
        /// 类型code
        /// </summary>
        public string itemCode { get; set; }

        /// <summary>
        /// 类型名称
        /// </summary>
        public string itemName { get; set; }
    }

    /// <summary>
    /// 详情页面
    /// </summary>
    public class R764ProdDetail
    {
        /// <summary>
        /// 详情
        /// </summary>
        public Record record { get; set; }

        /// <summary>
        /// 商品状态
        /// </summary>
        public StockStatusItem[] stockStatusItems { get; set; }

        /// <summary>
        /// 请求类型
        /// </summary>
        public string type { get; set; }
    }
}
