using System.Collections.Generic;
using WelneTia.Logic.Manager;
using QuavoTor.Logic.Manager;
using QuavoTor.Model;
using QuavoTor.Model.Contract;
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;

// ReSharper disable PartialTypeWithSinglePart
// ReSharper disable FieldCanBeMadeReadOnly.Local
// ReSharper disable NotAccessedField.Local
// ReSharper disable UnusedField.Local
// ReSharper disable InconsistentNaming

namespace WelneTia.Logic.ApiClient
{
    public class W7917getPrintOrderListApiClient : BaseOrderRestApiClient<S7917getPrintOrder, List<R917>>
    {
        /// <summary>
        /// 发送端
        /// </summary>
        public S7917getPrintOrder Sender { get; set; }

        protected override string RestApiTag
        {
            get { return "/api/order/7917/v1/getPrintOrderList"; }
        }

        public W7917getPrintOrderListApiClient()
        {
            Sender = GetSender();

        }
        public override R_Rest_InfoResult<List<R917>> ExecutePost()
        {
            return PostInfo(Sender, "");
        }
    }
    
    /// <summary>
    /// Both orderIds and orderNos are single strings, so several orders must be encoded into one
    /// value by the caller.
    /// </summary>
    public class S7917getPrintOrder : S_Base
    {
        public string coordinateType { get; set; }

        public string dealerCode { get; set; }

        public string dealerId { get; set; }

        public string emulatordid { get; set; }

        public string lat { get; set; }

        public string lon { get; set; }

        public string orderIds { get; set; }

        public string orderNos { get; set; }

        public string smDid { get; set; }
    }

    /// <summary>
    /// Amounts, counts and flags here are strings; parse them before doing math, e.g. totalMoney
    /// "10.5" to 10.5.
    /// </summary>
    public class R7917getPrintOrderList
    {
        public string address { get; set; }

        /// <summary>
        /// 分销商地址
        /// </summary>
        public string dealerSalerAddress { get; set; }


        public string arrivalDate { get; set; }

        public string arrivalRemark { get; set; }

        /// <summary>
        /// Null when the JSON has no couponList key; check before looping.
        /// </summary>
        public OrderPrintCouponVO[] couponList { get; set; }

        public string couponTitle { get; set; }

        public string deliverDate { get; set; }

        public string delvierMan { get; set; }

        /// <summary>
        /// A string here, though the PC order list row reads discount as a double.
        /// </summary>
        public string discount { get; set; }

        public string driverTel { get; set; }

        public string isCombinationSku { get; set; }

        public string noMobilePaymentTotal { get; set; }

        public string orderDate { get; set; }

        public string orderId { get; set; }

        /// <summary>
        /// Null when absent, like couponList.
        /// </summary>
        public OrderPrintItemsVO[] orderItems { get; set; }

        public string orderNo { get; set; }

        public string orderRemark { get; set; }

        public string orderStatus { get; set; }

        public string otherTotal { get; set; }

        public string payDiscount { get; set; }

        public string payStatus { get; set; }

        public string payType { get; set; }

        public string printStatus { get; set; }

        public string prodSize { get; set; }

        public string prodSku { get; set; }

        public string salerKeeperMobile { get; set; }

        public string salerKeeperName { get; set; }

        public string salerPoiName { get; set; }

        public string salerPoiTel { get; set; }

        public string srName { get; set; }

        public string srMobile { get; set; }

        public string totalMoney { get; set; }

        /// <summary>
        /// Count kept as a string, unlike the long quantity on each item.
        /// </summary>
        public string totalQuantity { get; set; }
    }

    /// <summary>
    /// Coupon line: the added and reduced prices are doubles, the discount a string.
    /// </summary>
    public class OrderPrintCouponVO
    {
        public double addPrice { get; set; }

        public string discount { get; set; }

        public double reducePrice { get; set; }

        public string title { get; set; }
    }

    /// <summary>
    /// One printed item; quantity is a long while price and subtotal are strings.
    /// </summary>
    public class OrderPrintItemsVO
    {
        public string brandName { get; set; }

        public string isGift { get; set; }

        public string orderItemId { get; set; }

        public string price { get; set; }

        public string prodSize { get; set; }

        public string productAlias { get; set; }

        public string productBarcode { get; set; }

        public string productCode { get; set; }

        public string productId { get; set; }

        public string productName { get; set; }

        public string productUnit { get; set; }

        public string promotionDesc { get; set; }

        public long quantity { get; set; }

        /// <summary>
        /// Component products of the item, each with its own skuNum count; null when the key is
        /// absent.
        /// </summary>
        public CombinSku[] combinSkus { get; set; }

        public string subTotal { get; set; }
    }

    public class CombinSku
    {
        public string prodNameZh { get; set; }

        public string skuBrand { get; set; }

        public string presentPrice { get; set; }

        /// <summary>
        /// Int count of this component; the prices beside it stay strings.
        /// </summary>
        public int skuNum { get; set; }

        public string compositePrice { get; set; }

        public string prodSize { get; set; }

        public string prodBarCode { get; set; }

        public string productAlias { get; set; }

        public string prodUnit { get; set; }
    }
}
