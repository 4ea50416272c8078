/*
 * A single row type for several check-sheet lists, with one constructor per reply row type. Rows
 * of types 902 and 903 are copied into flat properties; only 903 sets Period. Rows of types 904,
 * 906 and 907 are kept whole. Rows of types 904 and 907 also turn their status codes into
 * code–label pairs using the common dictionaries loaded at startup.
 */
using System.Collections.Generic;
using System.Linq;
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 对账单行：现金支付对账单（902/903）、线上支付明细（904）、线上支付汇总（906）、服务费账单（907）
    /// </summary>
    public class ShowCheckSheetModel : BaseDataGridModel
    {
        #region 现金支付对账单

        /// <summary>
        /// 账单周期
        /// </summary>
        public string Period { get; set; }
        public string OrderId { get; set; }
        public string OrderNo { get; set; }
        public string SalerPoiName { get; set; }
        public string DeliverContact { get; set; }
        public string DeliverTel { get; set; }
        public string DeliverMan { get; set; }
        public string SrName { get; set; }
        public string OrderDate { get; set; }
        public string EndDate { get; set; }
        public string CouponTitle { get; set; }
        public double ShouldAmount { get; set; }

        #endregion

        /// <summary>
        /// 线上支付明细
        /// </summary>
        public List904 PaymentModel { get; set; }

        /// <summary>
        /// 线上支付汇总
        /// </summary>
        public List906 ShowData906 { get; set; }

        /// <summary>
        /// 服务费账单
        /// </summary>
        public List907 ShowData907 { get; set; }

        /// <summary>
        /// 订单（账单）状态
        /// </summary>
        public KeyValuePair<string, string> OrderStatus { get; set; }

        /// <summary>
        /// 结算状态
        /// </summary>
        public KeyValuePair<string, string> PayStatus { get; set; }

        /// <summary>
        /// 订单完成日期
        /// </summary>
        public string OrderEndTime { get { return PaymentModel?.endDate; } }

        /// <summary>
        /// 异常订单
        /// </summary>
        public bool IsOutlier { get { return PaymentModel?.isOutlier == "1"; } }

        /// <summary>
        /// 902 rows carry no period, so Period stays null for them.
        /// </summary>
        public ShowCheckSheetModel(List902 data, int sortIndex)
        {
            SortIndex = sortIndex;
            OrderId = data.orderId;
            OrderNo = data.orderNo;
            SalerPoiName = data.salerPoiName;
            DeliverContact = data.deliverContact;
            DeliverTel = data.deliverTel;
            DeliverMan = data.deliverMan;
            SrName = data.srName;
            OrderDate = data.orderDate;
            EndDate = data.endDate;
            CouponTitle = data.couponTitle;
            ShouldAmount = data.shouldAmount;
        }

        public ShowCheckSheetModel(List903 data, int sortIndex)
        {
            SortIndex = sortIndex;
            Period = data.period;
            OrderId = data.orderId;
            OrderNo = data.orderNo;
            SalerPoiName = data.salerPoiName;
            DeliverContact = data.deliverContact;
            DeliverTel = data.deliverTel;
            DeliverMan = data.deliverMan;
            SrName = data.srName;
            OrderDate = data.orderDate;
            EndDate = data.endDate;
            CouponTitle = data.couponTitle;
            ShouldAmount = data.shouldAmount;
        }

        public ShowCheckSheetModel(List904 data, int sortIndex)
        {
            SortIndex = sortIndex;
            PaymentModel = data;
            // When no dictionary entry matches, FirstOrDefault returns the default pair, whose key
            // and value are both null.
            OrderStatus = BaseManager.GetCommonDict("orderStatus").FirstOrDefault(p => p.Key == data.orderStatus);
            // The payMent code is looked up in the "verifyStatus" dictionary, not a payment
            // dictionary.
            PayStatus = BaseManager.GetCommonDict("verifyStatus").FirstOrDefault(p => p.Key == data.payMent);
        }

        public ShowCheckSheetModel(List906 data, int sortIndex)
        {
            SortIndex = sortIndex;
            // Type 906 rows get no status lookup; OrderStatus and PayStatus keep their default
            // pairs.
            ShowData906 = data;
        }

        public ShowCheckSheetModel(List907 data, int sortIndex)
        {
            SortIndex = sortIndex;
            ShowData907 = data;
            // Type 907 rows take their status label from "weekOrderStatus"; PayStatus keeps its
            // default pair.
            OrderStatus = BaseManager.GetCommonDict("weekOrderStatus").FirstOrDefault(p => p.Key == data.status);
        }
    }
}
