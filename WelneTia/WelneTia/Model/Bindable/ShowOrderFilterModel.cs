/*
 * Holds the filter criteria for an order list as bindable properties. Most settable properties
 * store their value through `Set`, passing the property expression, the backing field by ref and
 * the new value. Nullable `DateTime` values hold the chosen date bounds for order, completion and
 * modification dates. Matching read-only string properties turn each one into yyyy-MM-dd text, or
 * an empty string when unset. `KeyValuePair` properties hold dropdown-style selections, and the
 * static `OfStore` builds a preset filter for one store.
 */
using GalaSoft.MvvmLight;

using System;
using System.Collections.Generic;
using System.Linq;
using QuavoTor.Model;

namespace WelneTia.Model.Bindable
{
    public class ShowOrderFilterModel : BaseModel
    {
        /// <summary>
        /// String fields start as null, and `KeyValuePair` fields start as the default pair whose
        /// `Key` and `Value` are both null until a selection is assigned.
        /// </summary>
        private string _brandName;
        private string _orderNo;
        private KeyValuePair<string, string> _orderStatus;
        private KeyValuePair<string, string> _printStatus;
        private KeyValuePair<string, string> _pstAccept;
        private KeyValuePair<string, string> _payStatus;
        private KeyValuePair<string, string> _payType;
        /// <summary>
        /// Backing field for `OrderModityStatus`. Because it is public, code can write it directly
        /// without going through that property's `Set` call.
        /// </summary>
        public KeyValuePair<string, string> _orderModityStatus;
        private KeyValuePair<string, string> _orderSource;
        private string _productName;
        private string _salerPoiName;
        /// <summary>
        /// Each of these six nullable dates backs a Show* property and is read by a matching string
        /// property that formats it.
        /// </summary>
        private DateTime? _showBeginDate;
        private DateTime? _showEndDate;
        private DateTime? _showCompleteBeginDate;
        private DateTime? _showCompleteEndDate;
        private DateTime? _showModityBeginDate;
        private DateTime? _showModityEndDate;
        private string _srMobile;
        private string _srName;
        private KeyValuePair<string, string> _selectDeliverMan;
        private string _deliverMan;
        /// <summary>
        /// Backing field for `DeliverManId`. Writes through the property go via `Set`, while direct
        /// writes to this public field skip it.
        /// </summary>
        public string _deliverManId;
        private string _dealerName;
        private string _pstName;
        private KeyValuePair<string, string> _deliverManList;
        private KeyValuePair<string, string> _orderType;
        private KeyValuePair<string, string> _orderChannel;
        private KeyValuePair<string, string> _salerType;

        /// <summary>
        /// 登录者的id
        /// </summary>
        public string DstCustomerId { set; get; }

        /// <summary>
        /// Like `DstCustomerId`, this is a plain auto-property, so assigning it does not go through
        /// `Set`.
        /// </summary>
        public string Role { set; get; }

        /// <summary>
        /// 开始日期
        /// </summary>
        public string BeginDate
        {
            // The text is computed from `ShowBeginDate` on every read rather than stored, so it
            // always reflects the current date value.
            get
            {
                // An unset date yields an empty string rather than null, so callers can use the
                // result directly as text.
                if (!ShowBeginDate.HasValue)
                {
                    return string.Empty;
                }
                // Boxing a `DateTime?` that has a value yields the underlying `DateTime`, so the
                // custom format applies. The time of day is dropped: a value at 18:45 on some day
                // yields only its year-month-day part.
                return string.Format("{0:yyyy-MM-dd}", ShowBeginDate);
            }
        }

        public string EndDate
        {
            // Same pattern as `BeginDate`, applied to `ShowEndDate`. The end bound also loses its
            // time of day.
            get
            {
                if (!ShowEndDate.HasValue)
                {
                    return string.Empty;
                }
                return string.Format("{0:yyyy-MM-dd}", ShowEndDate);
            }
        }

        public string ModityBeginDate
        {
            // Formats `ShowModityBeginDate` the same way, returning empty text when it has no
            // value.
            get
            {
                if (!ShowModityBeginDate.HasValue)
                {
                    return string.Empty;
                }
                return string.Format("{0:yyyy-MM-dd}", ShowModityBeginDate);
            }
        }

        /// <summary>
        /// 结束時間
        /// </summary>
        public string ModityEndDate
        {
            get
            {
                if (!ShowModityEndDate.HasValue)
                {
                    return string.Empty;
                }
                return string.Format("{0:yyyy-MM-dd}", ShowModityEndDate);
            }
        }

        /// <summary>
        /// 门店名
        /// </summary>
        public string BrandName
        {
            get { return _brandName; }
            set
            {
                // In the MvvmLight pattern this file imports, `Set` stores the value into the
                // field passed by ref and raises change notification for the named property when
                // the value differs from the stored one.
                Set(() => BrandName, ref _brandName, value);
            }
        }

        /// <summary>
        /// 完成的开始日期
        /// </summary>
        public string CompleteBeginDate
        {
            get
            {
                // Formats the completion-date lower bound, returning empty text when
                // `ShowCompleteBeginDate` is null.
                if (!ShowCompleteBeginDate.HasValue)
                {
                    return string.Empty;
                }
                return string.Format("{0:yyyy-MM-dd}", ShowCompleteBeginDate);
            }
        }

        public string CompleteEndDate
        {
            get
            {
                if (!ShowCompleteEndDate.HasValue)
                {
                    return string.Empty;
                }
                return string.Format("{0:yyyy-MM-dd}", ShowCompleteEndDate);
            }
        }

        /// <summary>
        /// 订单Id
        /// </summary>
        public string OrderNo
        {
            get { return _orderNo; }
            set { Set(() => OrderNo, ref _orderNo, value); }
        }

        public string PstName
        {
            get { return _pstName; }
            set { Set(() => PstName, ref _pstName, value); }
        }

        /// <summary>
        /// 订单状态
        /// </summary>
        public KeyValuePair<string, string> OrderStatus
        {
            get { return _orderStatus; }
            // `KeyValuePair` is a struct, so the stored selection is a copy of the key and value
            // strings passed in, not a reference to an item in a source list.
            set { Set(() => OrderStatus, ref _orderStatus, value); }
        }

        public KeyValuePair<string, string> PayType
        {
            get { return _payType; }
            set { Set(() => PayType, ref _payType, value); }
        }

        /// <summary>
        /// 打印状态
        /// </summary>
        public KeyValuePair<string, string> PrintStatus
        {
            get { return _printStatus; }
            set { Set(() => PrintStatus, ref _printStatus, value); }
        }

        /// <summary>
        /// 飞机单状态
        /// </summary>
        public KeyValuePair<string, string> PstAccept
        {
            get { return _pstAccept; }
            set { Set(() => PstAccept, ref _pstAccept, value); }
        }

        /// <summary>
        /// 支付状态
        /// </summary>
        public KeyValuePair<string, string> PayStatus
        {
            get { return _payStatus; }
            set { Set(() => PayStatus, ref _payStatus, value); }
        }

        /// <summary>
        /// 改动状态
        /// </summary>
        public KeyValuePair<string, string> OrderModityStatus
        {
            get { return _orderModityStatus; }
            set { Set(() => OrderModityStatus, ref _orderModityStatus, value); }
        }

        /// <summary>
        /// 订单来源
        /// </summary>
        public KeyValuePair<string, string> OrderSource
        {
            get { return _orderSource; }
            set { Set(() => OrderSource, ref _orderSource, value); }
        }

        public KeyValuePair<string, string> SelectDeliverMan
        {
            get { return _selectDeliverMan; }
            set { Set(() => SelectDeliverMan, ref _selectDeliverMan, value); }
        }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName
        {
            get { return _productName; }
            set { Set(() => ProductName, ref _productName, value); }
        }

        public string SalerPoiName
        {
            get { return _salerPoiName; }
            set { Set(() => SalerPoiName, ref _salerPoiName, value); }
        }

        public string DeliverManId
        {
            get { return _deliverManId; }
            set { Set(() => DeliverManId, ref _deliverManId, value); }
        }

        public string DealerName
        {
            get { return _dealerName; }
            set { Set(() => DealerName, ref _dealerName, value); }
        }

        /// <summary>
        /// 开始下单日期
        /// </summary>
        public DateTime? ShowBeginDate
        {
            get { return _showBeginDate; }
            // Setting this goes through `Set` for `ShowBeginDate` only. `BeginDate` has no setter
            // and is simply recomputed the next time it is read.
            set { Set(() => ShowBeginDate, ref _showBeginDate, value); }
        }

        /// <summary>
        /// 结束下单日期
        /// </summary>
        public DateTime? ShowEndDate
        {
            get { return _showEndDate; }
            set { Set(() => ShowEndDate, ref _showEndDate, value); }
        }

        /// <summary>
        /// 修改开始日期
        /// </summary>
        public DateTime? ShowModityBeginDate
        {
            get { return _showModityBeginDate; }
            set { Set(() => ShowModityBeginDate, ref _showModityBeginDate, value); }
        }

        /// <summary>
        /// 修改结束日期
        /// </summary>
        public DateTime? ShowModityEndDate
        {
            get { return _showModityEndDate; }
            set { Set(() => ShowModityEndDate, ref _showModityEndDate, value); }
        }

        /// <summary>
        /// 顾客手机号码
        /// </summary>
        public string SrMobile
        {
            get { return _srMobile; }
            set { Set(() => SrMobile, ref _srMobile, value); }
        }

        /// <summary>
        /// 顾客姓名
        /// </summary>
        public string SrName
        {
            get { return _srName; }
            set { Set(() => SrName, ref _srName, value); }
        }

        /// <summary>
        /// This is the only string filter field initialised to an empty string; the others start as
        /// null.
        /// </summary>
        private string _updatedBy = string.Empty;

        public string UpdatedBy
        {
            get { return _updatedBy; }
            set { Set(() => UpdatedBy, ref _updatedBy, value); }
        }

        public string DeliverMan
        {
            get { return _deliverMan; }
            set { Set(() => DeliverMan, ref _deliverMan, value); }
        }

        /// <summary>
        /// 订单类型
        /// </summary>
        public KeyValuePair<string, string> OrderType
        {
            get { return _orderType; }
            set { Set(() => OrderType, ref _orderType, value); }
        }

        /// <summary>
        /// 餐厅类型
        /// </summary>
        public KeyValuePair<string, string> OrderChannel
        {
            get { return _orderChannel; }
            set { Set(() => OrderChannel, ref _orderChannel, value); }
        }

        public KeyValuePair<string, string> SalerType
        {
            get { return _salerType; }
            set { Set(() => SalerType, ref _salerType, value); }
        }


        public DateTime? ShowCompleteBeginDate
        {
            get
            {
                return _showCompleteBeginDate;
            }

            set
            {
                Set(() => ShowCompleteBeginDate, ref _showCompleteBeginDate, value);
            }
        }

        public DateTime? ShowCompleteEndDate
        {
            get
            {
                return _showCompleteEndDate;
            }

            set
            {
                Set(() => ShowCompleteEndDate, ref _showCompleteEndDate, value);
            }
        }

        /// <summary>
        /// 门店列表的“订单”：该门店（买家名称）的全部状态订单
        /// </summary>
        public static ShowOrderFilterModel OfStore(ShowStoreModel store)
        {
            // The object initializer runs the property setters, so both values pass through `Set`.
            // `store` must not be null, or reading `StoreName` throws. The `OrderStatus` entry is
            // looked up by `Key` "0" in the "orderStatus" common dictionary. If no entry matches,
            // `FirstOrDefault` returns the default pair with a null `Key` and `Value`. Every other
            // criterion keeps its default, leaving all dates and other selections unset.
            return new ShowOrderFilterModel
            {
                SalerPoiName = store.StoreName,
                OrderStatus = QuavoTor.Logic.Manager.BaseManager.GetCommonDict("orderStatus").FirstOrDefault(p => p.Key == "0"),
            };
        }
    }
}
