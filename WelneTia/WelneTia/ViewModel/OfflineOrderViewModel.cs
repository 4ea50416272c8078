/*
 * Grid page of offline orders. It loads pages matching FilterData, turns each raw record into a
 * numbered display row with translated status and pay type, and lets the user open a detail popup,
 * confirm an order or confirm its payment. OnInit loads the two local dictionaries, and OnLoaded
 * then requests the first page, so row translation can use them. Both confirm commands ask
 * OK/Cancel, call WarehouseManager and route the result to OnChanged, which reloads the current
 * page on success. ExportFieldMapping defines the export columns once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Model.Contract;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 线下订单：查询、查看明细、确认订单、确认收款
    /// </summary>
    public class OfflineOrderViewModel : BaseDataGridViewModel<ShowOfflineOrderModel>
    {
        /// <summary>
        /// Created eagerly, so a filter object exists for the first page request without further
        /// setup.
        /// </summary>
        private ShowOfflineOrderFilterModel _filterData = new ShowOfflineOrderFilterModel();
        private List<KeyValuePair<string, string>> _orderStatusList;
        private List<KeyValuePair<string, string>> _payTypeList;
        private RelayCommand _queryCmd;
        private RelayCommand<ShowOfflineOrderModel> _detailCmd;
        private RelayCommand<ShowOfflineOrderModel> _confirmOrderCmd;
        private RelayCommand<ShowOfflineOrderModel> _confirmMoneyCmd;

        /// <summary>
        /// 筛选条件
        /// </summary>
        public ShowOfflineOrderFilterModel FilterData
        {
            get { return _filterData; }
            set { Set(() => FilterData, ref _filterData, value); }
        }

        public List<KeyValuePair<string, string>> OrderStatusList
        {
            get { return _orderStatusList; }
            set { Set(() => OrderStatusList, ref _orderStatusList, value); }
        }

        public List<KeyValuePair<string, string>> PayTypeList
        {
            get { return _payTypeList; }
            set { Set(() => PayTypeList, ref _payTypeList, value); }
        }

        public RelayCommand QueryCmd
        {
            // Created on first read and cached, like the other commands here.
            get { return _queryCmd ?? (_queryCmd = new RelayCommand(RefreshShowList)); }
        }

        /// <summary>
        /// 订单明细
        /// </summary>
        public RelayCommand<ShowOfflineOrderModel> DetailCmd
        {
            get
            {
                return _detailCmd ?? (_detailCmd = new RelayCommand<ShowOfflineOrderModel>(order =>
                {
                    // The detail popup gets the selected row and this page's dialog service,
                    // wrapped in a DeliverModel.
                    DialogService.ShowPopPage("OfflineOrderDetailPage", DialogType.OK, new DeliverModel { Info = order, DiaLogService = DialogService });
                }));
            }
        }

        /// <summary>
        /// 确认订单
        /// </summary>
        public RelayCommand<ShowOfflineOrderModel> ConfirmOrderCmd
        {
            get
            {
                return _confirmOrderCmd ?? (_confirmOrderCmd = new RelayCommand<ShowOfflineOrderModel>(order =>
                {
                    // The server call happens only when the user answers OK; Cancel leaves the
                    // list untouched.
                    DialogService.ShowMessageOkCancel("是否确认此订单？").ContinueWith(yes =>
                    {
                        if (yes.Result)
                        {
                            // OnChanged reports the outcome and reloads the page, so the row's new
                            // state comes from the server rather than being edited locally.
                            WarehouseManager.ConfirmOrder(order.Info.id, OnChanged);
                        }
                    });
                }));
            }
        }

        /// <summary>
        /// 确认收款
        /// </summary>
        public RelayCommand<ShowOfflineOrderModel> ConfirmMoneyCmd
        {
            get
            {
                return _confirmMoneyCmd ?? (_confirmMoneyCmd = new RelayCommand<ShowOfflineOrderModel>(order =>
                {
                    DialogService.ShowMessageOkCancel("是否确认已收到此订单的货款？").ContinueWith(yes =>
                    {
                        if (yes.Result)
                        {
                            // Uses the same OnChanged callback as order confirmation, so both
                            // actions report and refresh the same way.
                            WarehouseManager.ConfirmReceiveOrderMoney(order.Info.id, OnChanged);
                        }
                    });
                }));
            }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // These dictionaries map status and pay-type codes to display names. If a load ran
            // before they were set, the ?. in LoadDataForPagination would fall back to the raw
            // codes.
            OrderStatusList = BaseManager.GetLocalCommonDict("OfflineOrderStatus");
            PayTypeList = BaseManager.GetLocalCommonDict("OfflineOrderPayType");
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            LoadDataForPagination();
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // A response counts as data only when GotData() is true and data is non-null. Anything
            // else, including a null result, clears the grid, marks loading as failed and shows
            // subMessage or a generic text.
            WarehouseManager.FetchOfflineOrder(FilterData, CurrentPagination, result =>
            {
                if (result?.GotData() == true && result.data != null)
                {
                    CurrentPagination.TotalCount = result.data.totalRows;
                    CurrentPagination.TotalPage = result.data.totalPages;
                    // sortIndex is incremented inside Select, so the rows of a page are numbered
                    // 1, 2, 3 as they are enumerated, and numbering restarts at 1 on every page.
                    int sortIndex = 0;
                    // A code with no match makes FirstOrDefault return a default pair whose Value
                    // is null, and ?? then keeps the raw code, so an unknown code still shows.
                    ShowList = new ObservableCollection<ShowOfflineOrderModel>((result.data.data ?? new R1532getOfflineOrderList[0]).Select(info => new ShowOfflineOrderModel(++sortIndex, info)
                    {
                        // 字典里没有的编码照原样显示
                        OrderStatus = OrderStatusList?.FirstOrDefault(kv => kv.Key == info.orderStatus).Value ?? info.orderStatus,
                        PayType = PayTypeList?.FirstOrDefault(kv => kv.Key == info.payType).Value ?? info.payType
                    }));
                }
                else
                {
                    ShowList?.Clear();
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(result?.subMessage ?? "数据请求异常", "提示");
                }
            });
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // Columns are added only on the first call, so later exports reuse the same list. The
            // returned string names the export.
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOfflineOrderModel, object>>("序号", p => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOfflineOrderModel, object>>("订单编号", p => p.Info.orderNo));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOfflineOrderModel, object>>("下单时间", p => p.Info.created));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOfflineOrderModel, object>>("客户名称", p => p.Info.customerName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOfflineOrderModel, object>>("门店名称", p => p.Info.storeName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOfflineOrderModel, object>>("门店手机号", p => p.Info.storeMobile));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOfflineOrderModel, object>>("商品信息", p => p.Info.prodInfo));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOfflineOrderModel, object>>("订单金额", p => p.Info.totalAmount));
                // Pay type and status are exported in their translated form from the row, not as
                // the raw codes in Info.
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOfflineOrderModel, object>>("支付方式", p => p.PayType));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOfflineOrderModel, object>>("订单状态", p => p.OrderStatus));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOfflineOrderModel, object>>("提交人", p => p.Info.submitCustomerName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOfflineOrderModel, object>>("提交时间", p => p.Info.submitTime));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOfflineOrderModel, object>>("确认人", p => p.Info.checkCustomerName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOfflineOrderModel, object>>("确认时间", p => p.Info.checkTime));
            }
            return "线下订单";
        }

        /// <summary>
        /// 确认订单、确认收款的结果：成功后重新加载当前页
        /// </summary>
        private void OnChanged(R_Rest_InfoResult<object> result)
        {
            // A null result counts as failure and shows the generic message.
            if (result?.Ok == true)
            {
                DialogService.ShowMessage("操作成功", "提示");
                // Reloads with the same filter and page position, since neither is changed here.
                LoadDataForPagination();
            }
            else
            {
                DialogService.ShowMessage(result?.subMessage ?? "数据请求异常", "提示");
            }
        }
    }
}
