/*
 * Shows orders filtered by a status code, a filter, or a store row passed in at navigation. It
 * supports searching, confirming, printing and exporting, and opening an order's product page.
 * OnInit builds OrderFilter from that payload and assigns CurrentStatus, whose setter decides
 * which operations are visible and whether ConfirmCmd is wired. OnLoaded reads isGoBack, which
 * OnNavigatedTo sets: when it is true the current page is reloaded, otherwise the list is
 * refreshed. LoadDataForPagination fills ShowList with a totals row followed by one row per order,
 * and both the confirm and print flows reload it after success.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Service.Export;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Navigation;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 按状态的订单列表（菜单参数为订单状态）：查询、确认、打印、导出、进入订单商品
    /// </summary>
    public class OrderSpecialViewModel : BaseDataGridViewModel<ShowOrderModel>
    {
        #region [Properties/Feilds]

        /// <summary>
        /// 标示界面是往回进入【如果是往回进入，不重新加载数据】
        /// </summary>
        private bool isGoBack = false;

        /// <summary>
        /// Must be changed through CurrentStatus, not this field, because only the setter updates
        /// the visibility flags and ConfirmCmd.
        /// </summary>
        private KeyValuePair<string, string> _currentStatus;
        private bool _operationVisble = false;
        private bool _orderStatusVisble = false;
        private ShowOrderFilterModel _orderFilter;
        /// <summary>
        /// Each lookup list stays null until its property is first read. It is then filled from
        /// BaseManager and kept; assigning through the setter replaces it.
        /// </summary>
        private List<KeyValuePair<string, string>> _payTypeList;
        private List<KeyValuePair<string, string>> _orderStatusList;
        private List<KeyValuePair<string, string>> _payStatusList;
        private List<KeyValuePair<string, string>> _printStatusList;
        private List<KeyValuePair<string, string>> _orderModityStatusList;
        private List<KeyValuePair<string, string>> _orderSourceList;
        /// <summary>
        /// Created lazily by OrderConfirmCmd, while ConfirmCmd below exposes it only on pages where
        /// operations are visible.
        /// </summary>
        private RelayCommand<ShowOrderModel> _confirmCmd;
        private RelayCommand<ShowOrderModel> _orderConfirmCmd;
        private RelayCommand _queryCmd;
        private RelayCommand _exportAllCmd;
        private RelayCommand<ShowOrderModel> _toProductPage;

        #endregion

        /// <summary>
        /// ShowList starts as an empty collection rather than null, so code that queries it, such
        /// as the LINQ in OrderConfirmCmd, finds no rows before the first load.
        /// </summary>
        public OrderSpecialViewModel()
        {
            ShowList = new ObservableCollection<ShowOrderModel>();
        }

        #region [Public Properties]

        /// <summary>
        /// 当前订单状态
        /// </summary>
        public KeyValuePair<string, string> CurrentStatus
        {
            get { return _currentStatus; }
            set
            {
                // The visibility recalculation must follow the store, because WaittingConfirm,
                // WaittingSend and IsAllOrder all read CurrentStatus.
                Set(() => CurrentStatus, ref _currentStatus, value);
                SetOperationAndStatusVisble();
            }
        }

        /// <summary>
        /// 是否为待确认页面
        /// </summary>
        public bool WaittingConfirm
        {
            // Only the key is compared, so a status built in OnInit from a bare code with a
            // placeholder label still matches.
            get { return CurrentStatus.Key == "1"; }
        }

        /// <summary>
        /// 是否为待配送页面
        /// </summary>
        public bool WaittingSend
        {
            get { return CurrentStatus.Key == "6"; }
        }

        /// <summary>
        /// 是否为已完成页面
        /// </summary>
        public bool IsAlreadyCompleted
        {
            get { return CurrentStatus.Key == "7"; }
        }

        /// <summary>
        /// 是否为全部订单页面
        /// </summary>
        public bool IsAllOrder
        {
            get { return CurrentStatus.Key == "0"; }
        }

        /// <summary>
        /// 操作栏是否可见
        /// </summary>
        public bool OperationVisble
        {
            get { return _operationVisble; }
            set { Set(() => OperationVisble, ref _operationVisble, value); }
        }

        /// <summary>
        /// 订单状态是否可见编辑
        /// </summary>
        public bool OrderStatusVisble
        {
            get { return _orderStatusVisble; }
            set { Set(() => OrderStatusVisble, ref _orderStatusVisble, value); }
        }

        /// <summary>
        /// 当前订单筛选条件
        /// </summary>
        public ShowOrderFilterModel OrderFilter
        {
            // Created on demand so readers never get null. OnInit may replace it with a filter
            // passed in at navigation.
            get { return _orderFilter ?? (_orderFilter = new ShowOrderFilterModel()); }
            set { Set(() => OrderFilter, ref _orderFilter, value); }
        }

        public List<KeyValuePair<string, string>> PayTypeList
        {
            // If the dictionary call returns null, the field stays null and the call is repeated
            // on the next read.
            get { return _payTypeList ?? (_payTypeList = BaseManager.GetCommonDict("payType")); }
            set { Set(() => PayTypeList, ref _payTypeList, value); }
        }

        public List<KeyValuePair<string, string>> OrderStatusList
        {
            get { return _orderStatusList ?? (_orderStatusList = BaseManager.GetCommonDict("orderStatus")); }
            set { Set(() => OrderStatusList, ref _orderStatusList, value); }
        }

        public List<KeyValuePair<string, string>> PayStatusList
        {
            // payStatus, printStatus and OrderModityStatus come from GetLocalCommonDict, while
            // payType, orderStatus and orderSource use GetCommonDict.
            get { return _payStatusList ?? (_payStatusList = BaseManager.GetLocalCommonDict("payStatus")); }
            set { Set(() => PayStatusList, ref _payStatusList, value); }
        }

        public List<KeyValuePair<string, string>> PrintStatusList
        {
            get { return _printStatusList ?? (_printStatusList = BaseManager.GetLocalCommonDict("printStatus")); }
            set { Set(() => PrintStatusList, ref _printStatusList, value); }
        }

        public List<KeyValuePair<string, string>> OrderModityStatusList
        {
            get { return _orderModityStatusList ?? (_orderModityStatusList = BaseManager.GetLocalCommonDict("OrderModityStatus")); }
            set { Set(() => OrderModityStatusList, ref _orderModityStatusList, value); }
        }

        public List<KeyValuePair<string, string>> OrderSourceList
        {
            get { return _orderSourceList ?? (_orderSourceList = BaseManager.GetCommonDict("orderSource")); }
            set { Set(() => OrderSourceList, ref _orderSourceList, value); }
        }

        #region [Delegate]

        /// <summary>
        /// 订单操作确认：待确认、待配送页面为订单确认
        /// </summary>
        public RelayCommand<ShowOrderModel> ConfirmCmd
        {
            // Null until CurrentStatus is first set. After that, SetOperationAndStatusVisble
            // points it at OrderConfirmCmd or back to null on every status change.
            get { return _confirmCmd; }
            set { Set(() => ConfirmCmd, ref _confirmCmd, value); }
        }

        /// <summary>
        /// 订单确认：选中的订单（或该行订单）交给配送选项页面；待确认页面确认后问是否立即打印
        /// </summary>
        public RelayCommand<ShowOrderModel> OrderConfirmCmd
        {
            get
            {
                return _orderConfirmCmd ?? (_orderConfirmCmd = new RelayCommand<ShowOrderModel>((order) =>
                {
                    // A null argument means confirming the checked rows; a non-null argument
                    // confirms only that row, without the checks below.
                    List<ShowOrderModel> orderList = new List<ShowOrderModel>();
                    if (order == null)
                    {
                        // The totals row is left out even if it is checked.
                        var selected = ShowList.Where(p => p.IsSelected && !p.IsSummary).ToList();
                        if (selected.Count == 0)
                        {
                            DialogService.ShowMessage("请选择订单！", "提示");
                            return;
                        }
                        // Rows whose status key is "9" are dropped. For example, checked rows with
                        // keys "1", "9" and "6" leave two to confirm; if every checked row is "9",
                        // the user is asked to pick pending orders.
                        orderList = selected.Where(p => p.OrderStatus.Key != "9").ToList();
                        if (orderList.Count == 0)
                        {
                            DialogService.ShowMessage("请选择待确认的订单！", "提示");
                            return;
                        }
                    }
                    else
                    {
                        orderList.Add(order);
                    }

                    // The pop-up receives the underlying OrderItem objects, not the display rows,
                    // and the follow-up below runs only on a true result.
                    DialogService.ShowPopPage("DeliverOptionsPage", DialogType.OkCancle, new DeliverModel()
                    {
                        DiaLogService = this.DialogService,
                        Info = orderList.Select(p => p.OrderItem).ToList(),
                    }, true, "确定", "取消", true).ContinueWith((arg) =>
                    {
                        if (arg.Result == true)
                        {
                            // The continuation is not tied to the UI thread, so the list updates
                            // and dialogs are marshalled back through InvokeOnUI.
                            CommonHelper.InvokeOnUI(() =>
                            {
                                foreach (var item in orderList)
                                {
                                    // Clears the check marks on the confirmed row objects.
                                    // orderList keeps these same objects for the optional print
                                    // step.
                                    item.IsSelected = false;
                                }
                                LoadDataForPagination();
                                // After confirming, the shared Common view model is asked to
                                // update order status, with a null argument.
                                ViewModelLocator.Common.UpdateOrderStatus(null);
                                // The print prompt appears only on the pending-confirmation page;
                                // on pending-delivery the flow ends after the reload.
                                if (WaittingConfirm)
                                {
                                    DialogService.ShowMessageOkCancel($"订单已确认{orderList.Count}条，是否立即打印？", "提示", "确认", "取消").ContinueWith(re =>
                                    {
                                        if (re.Result)
                                        {
                                            // Prints the orderList captured before the reload, not
                                            // the refreshed rows. Its confirmed count is the
                                            // figure shown in the prompt.
                                            CommonHelper.InvokeOnUI(() => PrintShowList(orderList), 200);
                                        }
                                    });
                                }
                            });
                        }
                    });
                }));
            }
        }

        /// <summary> 搜索 </summary>
        public RelayCommand QueryCmd
        {
            get
            {
                return _queryCmd ?? (_queryCmd = new RelayCommand(() =>
                {
                    // Empties the grid immediately, so the old results disappear before
                    // RefreshShowList runs with the current OrderFilter.
                    ShowList?.Clear();
                    RefreshShowList();
                }));
            }
        }

        /// <summary> 所有导出 </summary>
        public new RelayCommand ExportAllCmd
        {
            get
            {
                return _exportAllCmd ?? (_exportAllCmd = new RelayCommand(() =>
                {
                    // Calling ExportFieldMapping here both supplies the file name and fills
                    // ExportMapping if it is still empty. The service also receives the current
                    // filter and the Q911 query type.
                    var dataDownloadService = new DataDownloadOrderListService<ShowOrderModel>(this.DialogService, this.ExportMapping, this.OrderFilter, this.ExportFieldMapping(), QueryType.Q911);
                    // The count handed over is the server's total across all pages, not the
                    // ShowList row count. The callback passed in clears IsSelectedAll.
                    dataDownloadService.Start(this.CurrentPagination.TotalCount, () => { IsSelectedAll = false; });
                }));
            }
        }

        /// <summary>
        /// 跳转到订单商品页面，可在本页订单间上下条切换
        /// </summary>
        public RelayCommand<ShowOrderModel> ToProductPage
        {
            get
            {
                return _toProductPage ?? (_toProductPage = new RelayCommand<ShowOrderModel>((item) =>
                {
                    // When the current page reaches the end of the data, the last row is flagged
                    // IsLast. For example, PageCount 20, PageNumber 3 and TotalCount 55 give 60 ≥
                    // 55, so the last row is marked; PageNumber 2 would give 40 and mark nothing.
                    if ((CurrentPagination.PageCount * CurrentPagination.PageNumber) >= CurrentPagination.TotalCount && ShowList.Count > 0)
                    {
                        ShowList.Last().IsLast = true;
                    }
                    // The product page receives ShowList, OrderFilter, CurrentPagination and the
                    // clicked row's index within ShowList, which lets it move between this page's
                    // orders.
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("OrderProductPage", new DeliverModel
                    {
                        Info = new DeliverOrderModel
                        {
                            Index = ShowList.IndexOf(item),
                            Filter = OrderFilter,
                            CurrentPagination = CurrentPagination,
                            Orders = ShowList
                        },
                        DiaLogService = this.DialogService
                    });
                }));
            }
        }

        #endregion

        #endregion

        #region [Override Functions]

        protected override void OnInit()
        {
            base.OnInit();

            // 菜单传来订单状态编码，订单详情页“全部订单”传来筛选条件，门店列表“订单”传来门店行
            if (DeliverContext.Info is ShowOrderFilterModel)
            {
                // A filter handed in replaces the default one entirely, along with its status and
                // any other criteria already set.
                OrderFilter = DeliverContext.Info as ShowOrderFilterModel;
            }
            else if (DeliverContext.Info is ShowStoreModel)
            {
                // A store row is turned into a filter by ShowOrderFilterModel.OfStore.
                OrderFilter = ShowOrderFilterModel.OfStore(DeliverContext.Info as ShowStoreModel);
            }
            else if (OrderStatusList.Count == 0)
            {
                // When the status dictionary is empty, the raw code is kept with a placeholder
                // label, so filtering by key still works.
                OrderFilter.OrderStatus = new KeyValuePair<string, string>(DeliverContext.Info?.ToString(), "未获取订单状态编码表");
            }
            else
            {
                // A code that is not in the dictionary yields a default pair whose key is null.
                OrderFilter.OrderStatus = OrderStatusList.FirstOrDefault(p => p.Key == DeliverContext.Info?.ToString());
            }
            // This assignment is what sets OperationVisble, OrderStatusVisble and ConfirmCmd for
            // this page.
            CurrentStatus = OrderFilter.OrderStatus;

            // Each criterion still at a null key defaults to the first entry of its lookup list,
            // while values that came in with a passed filter are kept. The same rule applies to
            // the three checks below.
            if (OrderFilter.PrintStatus.Key == null)
            {
                OrderFilter.PrintStatus = PrintStatusList.FirstOrDefault();
            }
            if (OrderFilter.PayStatus.Key == null)
            {
                OrderFilter.PayStatus = PayStatusList.FirstOrDefault();
            }
            if (OrderFilter.OrderSource.Key == null)
            {
                OrderFilter.OrderSource = OrderSourceList.FirstOrDefault();
            }
            if (OrderFilter.OrderModityStatus.Key == null)
            {
                OrderFilter.OrderModityStatus = OrderModityStatusList.FirstOrDefault();
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // When going back, the current page is reloaded and the shared status is left alone.
            // Otherwise the list refreshes and the shared status is reset to this page's status
            // key.
            if (isGoBack)
            {
                LoadDataForPagination();
            }
            else
            {
                RefreshShowList();
                ViewModelLocator.Common.ResetOrderSatus(CurrentStatus.Key);
            }
        }

        protected override void OnNavigatedTo(object param)
        {
            base.OnNavigatedTo(param);
            // Only a DeliverModel whose Info is the string Consts.Deliver_Back counts as going
            // back. Any other param, including null, clears the flag.
            isGoBack = (param as DeliverModel)?.Info as string == Consts.Deliver_Back;
        }

        /// <summary>  导出列，返回文件名 </summary>
        protected override string ExportFieldMapping()
        {
            // Columns are added only while the mapping is empty, so the page checks below use the
            // status and voucher setting in force at the first export.
            base.ExportFieldMapping();
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("订单编码", p => p.OrderItem.orderNo));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("买家名称", p => p.OrderItem.salerPoiName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("打印状态", p => p.PrintStatus.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("订单状态", p => p.OrderStatus.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("买家姓名", p => p.OrderItem.salerKeeperName));
                // The three delivery columns are left out on the pending-confirmation page.
                if (!WaittingConfirm)
                {
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("预计送货时间", p => p.OrderItem.deliverDate));
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("实际送货时间", p => p.OrderItem.arrivalDate));
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("送货司机", p => p.OrderItem.deliverMan));
                }
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("订单来源", p => p.OrderSource.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("订单金额", p => p.OrderItem.totalMoney));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("优惠金额", p => p.OrderItem.discount));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("立减金额", p => p.OrderItem.payDiscount));
                // The voucher column is added only when BaseManager.IsHasVoucher is true.
                if (BaseManager.IsHasVoucher)
                {
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("代金券金额", p => p.OrderItem.voucher));
                }
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("优惠券名称", p => p.OrderItem.couponTitle));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("实付款", p => p.OrderItem.otherTotal));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("支付方式", p => p.PayType.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("支付状态", p => p.PayStatus.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("订单日期", p => p.OrderItem.orderDate));
                // The completion time column exists only on the completed page.
                if (IsAlreadyCompleted)
                {
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("完成时间", p => p.OrderItem.endDate));
                }
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("买家手机", p => p.OrderItem.salerKeeperMobile));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("收货地址", p => p.OrderItem.address));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("业代姓名", p => p.OrderItem.srName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("是否已修改", p => p.OrderModityStatus.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("修改原因", p => p.OrderItem.valueText));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("修改日期", p => p.OrderItem.updated));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("修改人", p => p.OrderItem.updatedBy));
            }
            // The file name is the current status's display value with the list suffix, so the
            // same mapping exports under a different name per status.
            return $"{CurrentStatus.Value}订单列表";
        }

        /// <summary>
        /// 加载订单数据：首行为本页合计
        /// </summary>
        protected override void LoadDataForPagination()
        {
            // The base call runs before the request is sent.
            base.LoadDataForPagination();
            OrderManager.GetOrdersForTypeNew(OrderFilter, CurrentPagination, (result) =>
            {
                // A null data set marks the list loaded-but-empty and leaves ShowList and the
                // pagination totals untouched.
                if (result.data == null)
                {
                    LoadingStatus = LoadingStatusType.LoadedAndNoOne;
                    return;
                }
                // The pagination totals come from the server, not from the number of rows
                // received.
                CurrentPagination.TotalCount = result.totalRows;
                CurrentPagination.TotalPage = result.totalPages;
                var orders = new ObservableCollection<ShowOrderModel>();
                // A totals row summing this page's otherTotal, payDiscount, discount, totalMoney
                // and voucher is put first. For example, two orders with totalMoney 100 and 50
                // give 150; no totals row is added when totalRows is 0.
                if (result.totalRows > 0)
                {
                    orders.Add(new ShowOrderModel(result.data.Sum(p => p.otherTotal), result.data.Sum(p => p.payDiscount), result.data.Sum(p => p.discount), result.data.Sum(p => p.totalMoney), result.data.Sum(p => p.voucher)));
                }
                foreach (var item in result.data)
                {
                    // Each row's modification status is looked up by updateStatus. When there is
                    // no match, the row gets a default pair.
                    orders.Add(new ShowOrderModel(item, OrderModityStatusList.FirstOrDefault(o => o.Key == item.updateStatus)));
                }
                // ShowList is replaced with a new collection instead of being refilled.
                ShowList = orders;
            }, (onFailed) =>
            {
                // On failure, the error status is set and the server message is shown; the
                // previous rows stay.
                LoadingStatus = LoadingStatusType.Error;
                DialogService.ShowMessage(onFailed, "提示");
            });
        }

        /// <summary>
        /// 选中的订单交给打印类型页面
        /// </summary>
        protected override void PrintShowList(IList<ShowOrderModel> printList)
        {
            base.PrintShowList(printList);
            // Totals rows are removed before the empty check, so selecting only the totals row
            // gives the "select orders" message.
            printList = printList?.Where(p => !p.IsSummary).ToList();
            if (printList == null || printList.Count == 0)
            {
                DialogService.ShowMessage("请选择要打印的订单！", "提示");
                return;
            }
            var model = new DeliverPrintActionModel();
            // When printing reports true, the current page is reloaded.
            model.PrinComplatedAction.Add("PrintOnlineOrder", (result) =>
            {
                if (result)
                {
                    LoadDataForPagination();
                }
            });
            // Order ids are joined with commas, for example ids 12 and 15 become "12,15".
            model.Info = new System.Text.StringBuilder(string.Join(",", printList.Select(p => p.OrderItem.orderId)));
            DialogService.ShowPopPage("SelectPrintDataTypePage", DialogType.OkCancle, model, true, "确定", "取消", true).ContinueWith((t) =>
            {
                // Selection is cleared whatever button closes the pop-up.
                foreach (var item in printList)
                {
                    item.IsSelected = false;
                }
            });
        }

        #endregion

        /// <summary>
        /// 待确认、待配送页面可确认订单；全部订单页面可选订单状态
        /// </summary>
        private void SetOperationAndStatusVisble()
        {
            // Pending-confirmation turns on operations only; pending-delivery turns on both;
            // all-orders turns on the status editor only; any other status turns both off.
            OperationVisble = WaittingConfirm || WaittingSend;
            OrderStatusVisble = WaittingSend || IsAllOrder;
            ConfirmCmd = OperationVisble ? OrderConfirmCmd : null;
        }
    }
}
