/*
 * Builds the content of a printed order sheet from an order detail response. The data constructor
 * copies the response fields, applies fallbacks for a missing address and shop phone, and fills
 * orderItems with numbered product rows followed by one row per coupon. Dealer phone, main brands
 * and the declaration line come from static values on BaseManager, not from the response. theSumOf
 * is produced by converting otherTotal when it parses as a number.
 */
using System.Collections.Generic;
using System.Linq;
using WelneTia.Model.Contract;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.Manager;
using QuavoTor.Model;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 网络打印单据默认内容
    /// </summary>
    public class ShowPrintModel : BaseModel
    {
        /// <summary>
        /// 经销商地址
        /// </summary>
        public string dealerSalerAddress { get; set; }

        /// <summary>
        /// 送达日期显示
        /// </summary>
        public  object arrivalDate { get; set; }

        /// <summary>
        /// 送达备注
        /// </summary>
        public string arrivalRemark { get; set; }

        /// <summary>
        /// 优惠券
        /// </summary>
        public CouponItem[] couponList { get; set; }

        /// <summary>
        /// 优惠抵扣
        /// </summary>
        public double discount { get; set; }

        /// <summary>
        /// 司机电话
        /// </summary>
        public string driverTel { get; set; }

        /// <summary>
        /// 订单日期
        /// </summary>
        public string orderDate { get; set; }

        public string orderId { get; set; }

        /// <summary>
        /// 订单商品明细列表
        /// </summary>
        public List<ShowPrintOrderProductModel> orderItems { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string orderNo { get; set; }

        /// <summary>
        /// 订单备注
        /// </summary>
        public string orderRemark { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public string orderStatus { get; set; }

        /// <summary>
        ///其他费用
        /// </summary>
        public string otherTotal { get; set; }

        /// <summary>
        /// 订单支付方式
        /// </summary>
        public string payStatus { get; set; }

        /// <summary>
        /// 订单支付方式编码
        /// </summary>
        public string payType { get; set; }

        /// <summary>
        /// 打印状态
        /// </summary>
        public string printStatus { get; set; }

        /// <summary>
        /// 分管业务人员手机（业代）
        /// </summary>
        public string salerKeeperMobile { get; set; }

        /// <summary>
        /// 分管业务人员姓名（业代）
        /// </summary>
        public string salerKeeperName { get; set; }

        /// <summary>
        /// 零售店名
        /// </summary>
        public string salerPoiName { get; set; }

        /// <summary>
        /// 零售店电话
        /// </summary>
        public string salerPoiTel { get; set; }

        /// <summary>
        /// 暂不使用
        /// </summary>
        public string srName { get; set; }

        /// <summary>
        /// 订单总额
        /// </summary>
        public string totalMoney { get; set; }

        /// <summary>
        /// 累计商品数量
        /// </summary>
        public double totalQuantity { get; set; }

        /// <summary>
        /// 主营品牌
        /// </summary>
        public string mainBrands { get; set; }

        /// <summary>
        /// 合计金额大写包括零头
        /// </summary>
        public string theSumOf { get; set; }

        /// <summary>
        /// 营方手机
        /// </summary>
        public string dealerMobile { get; set; }

        /// <summary>
        /// 非移动支付金额
        /// </summary>
        public string noMobilePaymentTotal { get; set; }

        /// <summary>
        /// 送货日期
        /// </summary>
        public string deliverData { get; set; }

        /// <summary>
        /// 经销商声明
        /// </summary>
        public string dealerDeclaration { get; set; }

        /// <summary>
        /// 授权书
        /// </summary>
        public string authority { get; set; }

        /// <summary>
        /// Leaves every property at its default, so orderItems and couponList are null until a
        /// caller assigns them.
        /// </summary>
        public ShowPrintModel()
        {
        }

        public ShowPrintModel(R917 data)
        {
            // The ?? operator falls back to address only when dealerSalerAddress is null; an empty
            // string is kept as it is.
            dealerSalerAddress = data.dealerSalerAddress ?? data.address;
            deliverData = data.deliverDate;
            arrivalRemark = data.arrivalRemark;
            // Coupons appear twice in the result: here as couponList and, below, as extra rows in
            // orderItems.
            couponList = data.couponList;
            discount = data.discount;
            driverTel = data.driverTel;
            orderDate = data.orderDate;
            orderItems = new List<ShowPrintOrderProductModel>();
            // Length is read directly, so data.orderItems must not be null; an empty array just
            // produces no product rows.
            var total = data.orderItems.Length;
            for (int i = 0; i < total; i++)
            {
                // Serial numbers start at 1 and follow the response order, so the third product
                // gets "3".
                orderItems.Add(new ShowPrintOrderProductModel(data.orderItems[i], i + 1));
            }
            // Coupon rows are appended after every product row and carry no serial number; a null
            // or empty couponList adds nothing.
            if (data.couponList != null && data.couponList.Count() > 0)
            {
                for (int i = 0; i < data.couponList.Count(); i++)
                {
                    orderItems.Add(new ShowPrintOrderProductModel(data.couponList[i]));
                }
            }
            printStatus = data.printStatus;
            orderNo = data.orderNo;
            orderRemark = data.orderRemark;
            otherTotal = data.otherTotal;
            salerKeeperMobile = data.salerKeeperMobile;
            salerKeeperName = data.salerKeeperName;
            salerPoiName = data.salerPoiName;
            totalMoney = data.totalMoney;
            totalQuantity = data.totalQuantity;
            // When the shop telephone is null, the sales keeper's mobile is printed in its place.
            salerPoiTel = data.salerPoiTel ?? data.salerKeeperMobile;
            payStatus = data.payStatus;
            noMobilePaymentTotal = data.noMobilePaymentTotal;
            // Taken from BaseManager, not from the order response.
            dealerMobile = BaseManager.DealerTelephone;
            mainBrands = BaseManager.MainBrands;
            // theSumOf is derived from otherTotal, not totalMoney; if otherTotal is null or not
            // numeric under the current culture, TryParse fails and theSumOf stays null.
            double otherTotalValue = 0;
            if (double.TryParse(data.otherTotal, out otherTotalValue))
            {
                // The parsed value is turned back into text before conversion, so with a dot as
                // decimal separator "12.50" reaches Convert as "12.5".
                theSumOf = ConvertToUpper.Convert(otherTotalValue.ToString());
            }
            // Joins the qualification info and the authority value with a fixed run of spaces and
            // appends the 监制 suffix, giving one line for the sheet.
            dealerDeclaration = string.Format("{0}                  {1}监制", BaseManager.QualificationInfo, BaseManager.Authority);
        }
    }
}
