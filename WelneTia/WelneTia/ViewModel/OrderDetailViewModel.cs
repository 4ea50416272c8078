/*
 * Grid page that lists order line items for the current OrderFilter one page at a time. From it
 * the user can export every matching row, open a read-only order page for a row, or jump to the
 * all-orders page. The six option lists load lazily from BaseManager on first read, and OnInit
 * reads each one to set the filter's initial choices before OnLoaded requests the first page.
 * LoadDataForPagination passes the filter and pagination to OrderManager.GetOrderChilds and wraps
 * each returned item in a ShowOrderModel. ExportFieldMapping builds the column list once.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Service.Export;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Navigation;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 订单明细：按筛选条件分页列出订单商品行（7913），可导出、进入订单商品页、转到全部订单
    /// </summary>
    public class OrderDetailViewModel : BaseDataGridViewModel<ShowOrderModel>
    {
        /// <summary>
        /// Created on the first read of OrderFilter, so OnInit can assign its fields without a null
        /// check.
        /// </summary>
        private ShowOrderFilterModel _orderFilter;
        private List<KeyValuePair<string, string>> _orderStatusList;
        private List<KeyValuePair<string, string>> _orderSourceList;
        private List<KeyValuePair<string, string>> _orderChannelList;
        private List<KeyValuePair<string, string>> _salerTypeList;
        private List<KeyValuePair<string, string>> _orderTypeList;
        private List<KeyValuePair<string, string>> _deliverManList;
        private RelayCommand _queryCmd;
        private RelayCommand _exportAllCmd;
        private RelayCommand<ShowOrderModel> _toProductPage;
        private RelayCommand _toAllOrderCmd;

        public OrderDetailViewModel()
        {
            // The grid has a collection to bind to before the first page arrives.
            ShowList = new ObservableCollection<ShowOrderModel>();
        }

        /// <summary>
        /// 筛选条件
        /// </summary>
        public ShowOrderFilterModel OrderFilter
        {
            get { return _orderFilter ?? (_orderFilter = new ShowOrderFilterModel()); }
            set { Set(() => OrderFilter, ref _orderFilter, value); }
        }

        public List<KeyValuePair<string, string>> OrderStatusList
        {
            // Each dictionary list is fetched on first read and cached. Assigning through the
            // setter replaces the cache and notifies the view.
            get { return _orderStatusList ?? (_orderStatusList = BaseManager.GetCommonDict("orderStatus")); }
            set { Set(() => OrderStatusList, ref _orderStatusList, value); }
        }

        public List<KeyValuePair<string, string>> OrderSourceList
        {
            get { return _orderSourceList ?? (_orderSourceList = BaseManager.GetCommonDict("orderSource")); }
            set { Set(() => OrderSourceList, ref _orderSourceList, value); }
        }

        /// <summary>
        /// 门店类型：线上、线下
        /// </summary>
        public List<KeyValuePair<string, string>> OrderChannelList
        {
            get { return _orderChannelList ?? (_orderChannelList = BaseManager.GetCommonDict("offline")); }
            set { Set(() => OrderChannelList, ref _orderChannelList, value); }
        }

        public List<KeyValuePair<string, string>> SalerTypeList
        {
            get { return _salerTypeList ?? (_salerTypeList = BaseManager.GetCommonDict("offlineSalerType")); }
            set { Set(() => SalerTypeList, ref _salerTypeList, value); }
        }

        public List<KeyValuePair<string, string>> OrderTypeList
        {
            get { return _orderTypeList ?? (_orderTypeList = BaseManager.GetCommonDict("offlineOrderType")); }
            set { Set(() => OrderTypeList, ref _orderTypeList, value); }
        }

        /// <summary>
        /// 送货司机（编号、名字），首项为全部
        /// </summary>
        public List<KeyValuePair<string, string>> DeliverManList
        {
            get
            {
                if (_deliverManList == null)
                {
                    // Each driver id becomes a string key. A driver with a null id gets a null
                    // key, the same key as the leading all-drivers entry.
                    _deliverManList = BaseManager.DeliverManlist.Select(p => new KeyValuePair<string, string>(p.custEmpId?.ToString(), p.nickName)).ToList();
                    // The leading entry has a null key and comes first, so OnInit's FirstOrDefault
                    // picks it as the default driver choice.
                    _deliverManList.Insert(0, new KeyValuePair<string, string>(null, "所有送货司机"));
                }
                return _deliverManList;
            }
            set { Set(() => DeliverManList, ref _deliverManList, value); }
        }

        /// <summary> 搜索 </summary>
        public RelayCommand QueryCmd
        {
            get
            {
                return _queryCmd ?? (_queryCmd = new RelayCommand(() =>
                {
                    // Clearing first empties the grid at once, so rows from the previous filter
                    // are not left on screen while the new page is requested.
                    ShowList?.Clear();
                    RefreshShowList();
                }));
            }
        }

        /// <summary> 按筛选条件导出全部明细 </summary>
        public new RelayCommand ExportAllCmd
        {
            get
            {
                return _exportAllCmd ?? (_exportAllCmd = new RelayCommand(() =>
                {
                    // The title argument comes from ExportFieldMapping(), which also fills
                    // ExportMapping on first use. The filter passed is OrderFilter, so the export
                    // follows the current query.
                    var dataDownloadService = new DataDownloadOrderListService<ShowOrderModel>(DialogService, ExportMapping, OrderFilter, ExportFieldMapping(), QueryType.Q913);
                    // The row count to download is the TotalCount of the last loaded page, so the
                    // export covers the filter of the last completed query. The completion
                    // callback clears the select-all flag.
                    dataDownloadService.Start(CurrentPagination.TotalCount, () => { IsSelectedAll = false; });
                }));
            }
        }

        /// <summary>
        /// 查看该行的订单（只读）
        /// </summary>
        public RelayCommand<ShowOrderModel> ToProductPage
        {
            get
            {
                return _toProductPage ?? (_toProductPage = new RelayCommand<ShowOrderModel>((item) =>
                {
                    // The target page receives only the row's order id. If the row or its
                    // OrderChild is null, OrderId is passed as null.
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("OrderProductPage", new DeliverModel
                    {
                        Info = new DeliverOrderModel { OrderId = item?.OrderChild?.orderId },
                        DiaLogService = DialogService
                    });
                }));
            }
        }

        /// <summary>
        /// 转到全部订单
        /// </summary>
        public RelayCommand ToAllOrderCmd
        {
            // Navigation is handed to the shared Common view model.
            get { return _toAllOrderCmd ?? (_toAllOrderCmd = new RelayCommand(() => ViewModelLocator.Common.ToAllOrderPage())); }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // Status defaults to the entry with key "0" and every other filter to its first entry.
            // A missing key yields a default pair.
            OrderFilter.OrderStatus = OrderStatusList.FirstOrDefault(p => p.Key == "0");
            OrderFilter.OrderSource = OrderSourceList.FirstOrDefault();
            OrderFilter.OrderChannel = OrderChannelList.FirstOrDefault();
            OrderFilter.SalerType = SalerTypeList.FirstOrDefault();
            OrderFilter.OrderType = OrderTypeList.FirstOrDefault();
            OrderFilter.SelectDeliverMan = DeliverManList.FirstOrDefault();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            RefreshShowList();
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // Columns are added only while the list is empty, so the mapping is built once however
            // often exports run. Columns backed by dictionaries export the display Value.
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("订单编码", p => p.OrderChild.orderNo));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("订单状态", p => p.OrderStatus.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("订单来源", p => p.OrderSource.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("门店类型", p => p.SalerType.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("订单类型", p => p.OfflineOrderType.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("下单时间", p => p.OrderChild.orderDate));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("完成时间", p => p.OrderChild.endDate));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("门店编码", p => p.OrderChild.salerPoiCode));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("门店名称", p => p.OrderChild.salerPoiName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("门店地址", p => p.OrderChild.salerPoiAddress));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("商品品牌", p => p.OrderChild.brandName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("商品编码", p => p.OrderChild.productCode));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("商品条码", p => p.OrderChild.productBarcode));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("商品名称", p => p.OrderChild.productName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("单位", p => p.OrderChild.productUnit));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("单价", p => p.OrderChild.unitPrice));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("数量", p => p.OrderChild.quantity));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("小计", p => p.OrderChild.subTotal));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("是否赠品", p => p.OrderChild.isGift));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("优惠券名称", p => p.OrderChild.couponTitle));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("业代姓名", p => p.OrderChild.srName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("业代手机", p => p.OrderChild.srMobile));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("送货司机", p => p.OrderChild.deliverMan));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("实际送货时间", p => p.OrderChild.arrivalDate));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("送货备注", p => p.OrderChild.arrivalRemark));
            }
            return "订单明细";
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            OrderManager.GetOrderChilds(OrderFilter, CurrentPagination, (result) =>
            {
                // On success the pagination totals come straight from the response, and a null
                // data array gives an empty grid.
                CurrentPagination.TotalCount = result.totalRows;
                CurrentPagination.TotalPage = result.totalPages;
                ShowList = new ObservableCollection<ShowOrderModel>((result.data ?? new R7913findOrderItemByPage[0]).Select(p => new ShowOrderModel(p)));
            }, (onFailed) =>
            {
                // On failure the existing rows are kept; only the loading status and the message
                // change.
                LoadingStatus = LoadingStatusType.Error;
                DialogService.ShowMessage(onFailed, "提示");
            });
        }
    }
}
