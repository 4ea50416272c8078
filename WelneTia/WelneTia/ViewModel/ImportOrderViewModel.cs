/*
 * Shows a paged grid of one customer's purchase orders for a chosen order status, and lets the
 * user cancel, receive, print, export or open an order. OnInit builds the search filter from the
 * navigation context and sets CurrentStatus, which also decides which grid columns are shown.
 * OnNavigatedTo must run before OnLoaded, because it sets the flag that makes OnLoaded reload only
 * the current page after a return from the detail page. LoadDataForPagination is the shared
 * refresh path: the order commands and the print callback all call it to rebuild ShowList from the
 * manager's result.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Text;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Service.Export;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Navigation;
using QuavoTor.ViewModel;
using System.Linq;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// ShowList, CurrentPagination, DialogService and LoadingStatus are not declared here and come
    /// from the base grid view model, as do the RefreshShowList and PrintShowList entry points that
    /// are overridden or called below.
    /// </summary>
    public class ImportOrderViewModel : BaseDataGridViewModel<ShowOrderModel>
    {

        /// <summary>
        /// Set only by OnNavigatedTo. OnLoaded clears it once the return from details is handled.
        /// </summary>
        private bool isGoBack = false;
        #region 属性

        /// <summary>
        /// 当前订单状态
        /// </summary>
        private KeyValuePair<string, string> _currentStatus;
        /// <summary>
        /// The setter calls SetOperationAndStatusVisble after Set on every assignment, so the two
        /// column flags always follow the new key, even when the value did not change.
        /// </summary>
        public KeyValuePair<string, string> CurrentStatus
        {
            get
            {
                return _currentStatus;
            }
            set
            {
                Set(() => CurrentStatus, ref _currentStatus, value);

                //订单状态切换时，设置相关显示值
                SetOperationAndStatusVisble();
            }
        }

        /// <summary>
        /// 订单状态列显示
        /// </summary>

        private bool _orderStatusVisble;
        public bool OrderStatusVisble
        {
            get
            {
                return _orderStatusVisble;
            }
            set
            {
                Set(() => OrderStatusVisble, ref _orderStatusVisble, value);
            }
        }

        /// <summary>
        /// 待收货
        /// </summary>
        public bool WaittingReceive
        {
            get
            {
                // These flags are exact string compares on CurrentStatus.Key. When the status is a
                // default pair, its key is null, so all four flags are false and
                // SetOperationAndStatusVisble hides both columns.
                return CurrentStatus.Key == "6";
            }
        }

        /// <summary>
        /// 待确认
        /// </summary>
        public bool WaittingConfirm
        {
            get
            {
                return CurrentStatus.Key == "1";
            }
        }

        /// <summary>
        /// 已完成
        /// </summary>
        public bool IsAlreadyCompleted
        {
            get
            {
                return CurrentStatus.Key == "7";
            }
        }

        /// <summary>
        /// 是否启用代金券
        /// </summary>
        public bool IsHasVoucher
        {
            get
            {
                return BaseManager.IsHasVoucher;
            }
        }

        /// <summary>
        /// 全部订单
        /// </summary>
        public bool IsAllOrder
        {
            get
            {
                return CurrentStatus.Key == "0";
            }
        }


        /// <summary>
        /// 操作列显示
        /// </summary>
        private bool _operationVisble;
        public bool OperationVisble
        {
            get
            {
                return _operationVisble;
            }
            set
            {
                Set(() => OperationVisble, ref _operationVisble, value);
            }
        }

        /// <summary>
        /// 搜索条件对象
        /// </summary>
        private ShowOrderFilterModel _orderFilter;
        /// <summary>
        /// The filter is created on first read, so OnInit can write OrderStatus and the other
        /// fields even when the navigation context carried no filter.
        /// </summary>
        public ShowOrderFilterModel OrderFilter
        {
            get
            {
                if (_orderFilter == null)
                {
                    _orderFilter = new ShowOrderFilterModel();
                }
                return _orderFilter;
            }
            set
            {
                Set(() => OrderFilter, ref _orderFilter, value);
            }
        }


        /// <summary>
        /// 支付方式
        /// </summary>
        private List<KeyValuePair<string, string>> _payTypeList;

        /// <summary>
        /// This lookup list and the others below are loaded on first read and cached. Assigning one
        /// replaces the cached list and raises a change notice. OnInit fills the filter's defaults
        /// from their first entries.
        /// </summary>
        public List<KeyValuePair<string, string>> PayTypeList
        {
            get
            {
                if (_payTypeList == null)
                {
                    _payTypeList = BaseManager.GetCommonDict("payType");
                }
                return _payTypeList;
            }
            set
            {
                Set(() => PayTypeList, ref _payTypeList, value);
            }
        }

        /// <summary>
        /// 订单状态
        /// </summary>
        private List<KeyValuePair<string, string>> _orderStatusList;
        public List<KeyValuePair<string, string>> OrderStatusList
        {
            get
            {
                if (_orderStatusList == null)
                {
                    _orderStatusList = BaseManager.GetCommonDict("orderStatus");
                }
                return _orderStatusList;
            }
            set
            {
                Set(() => OrderStatusList, ref _orderStatusList, value);
            }
        }

        /// <summary>
        /// 支付状态
        /// </summary>
        private List<KeyValuePair<string, string>> _payStatusList;
        public List<KeyValuePair<string, string>> PayStatusList
        {
            get
            {
                if (_payStatusList == null)
                {
                    _payStatusList = BaseManager.GetLocalCommonDict("payStatus");
                }
                return _payStatusList;
            }
            set
            {
                Set(() => PayStatusList, ref _payStatusList, value);
            }
        }

        /// <summary>
        /// 打印状态
        /// </summary>
        private List<KeyValuePair<string, string>> _printStatusList = BaseManager.GetLocalCommonDict("printStatus");
        public List<KeyValuePair<string, string>> PrintStatusList
        {
            get
            {
                if (_printStatusList == null)
                {
                    _printStatusList = BaseManager.GetCommonDict("printStatus");
                }
                return _printStatusList;
            }
            set
            {
                Set(() => PrintStatusList, ref _printStatusList, value);
            }
        }

        /// <summary>
        /// 修改状态
        /// </summary>
        private List<KeyValuePair<string, string>> _orderModityStatusList;
        public List<KeyValuePair<string, string>> OrderModityStatusList
        {
            get
            {
                if (_orderModityStatusList == null)
                {
                    _orderModityStatusList = BaseManager.GetLocalCommonDict("OrderModityStatus");
                }
                return _orderModityStatusList;
            }
            set
            {
                Set(() => OrderModityStatusList, ref _orderModityStatusList, value);
            }
        }

        /// <summary>
        /// 订单来源
        /// </summary>
        private List<KeyValuePair<string, string>> _orderSourceList;
        public List<KeyValuePair<string, string>> OrderSourceList
        {
            get
            {
                if (_orderSourceList == null)
                {
                    _orderSourceList = BaseManager.GetCommonDict("orderSource");
                }
                return _orderSourceList;
            }
            set
            {
                Set(() => OrderSourceList, ref _orderSourceList, value);
            }
        }

        #endregion

        /// <summary>
        /// Gives the grid an empty collection before the first load. LoadDataForPagination later
        /// replaces the whole collection instead of filling this one.
        /// </summary>
        public ImportOrderViewModel()
        {
            ShowList = new System.Collections.ObjectModel.ObservableCollection<ShowOrderModel>();
        }

        private RelayCommand<ShowOrderModel> _cancelOrderCmd;
        /// <summary>
        /// 取消订单
        /// </summary>
        public RelayCommand<ShowOrderModel> CancelOrderCmd
        {
            get
            {
                // A null order is ignored. The manager's callback is moved to the UI thread before
                // showing a dialog. On success, the current page is reloaded and
                // UpdateOrderStatus(null) refreshes the order counts. On failure, the manager's
                // message is shown as is.
                return _cancelOrderCmd ?? (_cancelOrderCmd = new RelayCommand<ShowOrderModel>(order =>
                {
                    if (order != null)
                    {
                        OrderManager.CancelOrder(order.OrderItem.orderNo, (isSucc, msg) =>
                        {
                            CommonHelper.InvokeOnUI(() =>
                            {
                                if (isSucc)
                                {
                                    DialogService.ShowMessage("取消成功", "提示");

                                    //刷新列表
                                    LoadDataForPagination();

                                    //刷新订单数量
                                    ViewModelLocator.Common.UpdateOrderStatus(null);
                                }
                                else
                                {
                                    DialogService.ShowMessage(msg, "提示");
                                }
                            });
                        });
                    }
                }));
            }
        }


        private RelayCommand<ShowOrderModel> _receiveOrderCmd;
        /// <summary>
        /// 收货
        /// </summary>
        public RelayCommand<ShowOrderModel> ReceiveOrderCmd
        {
            get
            {
                // Same flow as CancelOrderCmd, but it calls ReceiveOrder. A success also reloads
                // the current page and the counts.
                return _receiveOrderCmd ?? (_receiveOrderCmd = new RelayCommand<ShowOrderModel>(order =>
                {
                    if (order != null)
                    {
                        OrderManager.ReceiveOrder(order.OrderItem.orderNo, (isSucc, msg) =>
                        {
                            CommonHelper.InvokeOnUI(() =>
                            {
                                if (isSucc)
                                {
                                    DialogService.ShowMessage("收货成功", "提示");

                                    //刷新列表
                                    LoadDataForPagination();

                                    //刷新订单数量
                                    ViewModelLocator.Common.UpdateOrderStatus(null);
                                }
                                else
                                {
                                    DialogService.ShowMessage(msg, "提示");
                                }
                            });
                        });
                    }
                }));
            }
        }

        /// <summary>
        /// Joins the selected orders' orderId values with commas and no trailing comma. For
        /// example, ids 11, 12 and 13 give "11,12,13". The loop stops when it reaches the value
        /// equal to the last id.
        /// </summary>
        private void Print(IList<ShowOrderModel> list)
        {
            var sb = new StringBuilder();
            var ids = list.Select(p => p.OrderItem.orderId).ToList();
            foreach (var item in ids)
            {
                sb.Append(item);
                if (item == ids.Last())
                {
                    //最后一个订单编码后面不加标点符号
                    break;
                }
                sb.Append(",");
            }


            // The popup receives this model. Its "PrintOnlineOrder" callback reloads the current
            // page only when the result is true, and Info holds the StringBuilder itself, not a
            // string.
            var delvier = new DeliverPrintActionModel();
            delvier.PrinComplatedAction.Add("PrintOnlineOrder", result =>
            {
                if (result == true)
                {
                    LoadDataForPagination();
                }
            });
            delvier.Info = sb;

            // Once the popup's task finishes, whatever the user chose, every printed row is
            // unselected.
            DialogService.ShowPopPage("SelectPrintDataTypePage", DialogType.OkCancle, delvier, true, "确定", "取消", true).ContinueWith(t =>
            {
                foreach (var item in list)
                {
                    item.IsSelected = false;
                }
            });
        }

        protected override void PrintShowList(IList<ShowOrderModel> printList)
        {
            // A null or empty selection only shows a message. It returns before base.PrintShowList
            // runs.
            if (printList == null || printList.Count() == 0)
            {
                DialogService.ShowMessage("请选择要打印的订单！", "提示");
                return;
            }
            // Key "1" is the same code that WaittingConfirm treats as awaiting confirmation. If
            // any selected order has it, printing waits for the user to agree. Print then runs on
            // the UI thread after a 200 ms delay; if the user declines, nothing is printed.
            if (printList.Any(d => d.OrderStatus.Key == "1"))
            {
                DialogService.ShowMessageOkCancel("选择了未确认的订单，是否继续打印？", "提示","确认","取消")
                    .ContinueWith(t =>
                    {
                        if (t.Result)
                        {
                            CommonHelper.InvokeOnUI(() =>
                            {
                                Print(printList);
                            }, delayMs: 200);

                        }
                    });
                    
            }
            else
            {
                Print(printList);
            }
            // This runs right after the question is shown, without waiting for the answer, or
            // after Print returns on the direct path.
            base.PrintShowList(printList);
            
        }

        private RelayCommand _queryCmd;
        /// <summary>
        /// 查询
        /// </summary>
        public RelayCommand QueryCmd
        {
            get
            {
                return _queryCmd ?? (_queryCmd = new RelayCommand(() =>
                {
                    // Clears the rows at once, so stale results are gone before RefreshShowList
                    // runs with the current OrderFilter.
                    ShowList?.Clear();

                    RefreshShowList();
                }));
            }
        }


        private RelayCommand _exportAllCmd;
        /// <summary>
        /// 导出
        /// </summary>
        public RelayCommand ExportAllCmd
        {
            get
            {
                return _exportAllCmd ?? (_exportAllCmd = new RelayCommand(() =>
                {
                    // The export uses the live OrderFilter and query type Q911.
                    // ExportFieldMapping() fills ExportMapping before the service uses it, and its
                    // return value names the export. The total to fetch is the current
                    // pagination's TotalCount, and the completion callback clears select-all.
                    var exportService = new DataDownloadOrderListService<ShowOrderModel>(DialogService, ExportMapping, OrderFilter, ExportFieldMapping(), QueryType.Q911);
                    exportService.Start(CurrentPagination.TotalCount, () =>
                    {
                        IsSelectedAll = false;
                    });
                }));
            }

        }



        private RelayCommand<ShowOrderModel> _toProductPage;
        /// <summary>
        /// 进入进货单详情
        /// </summary>
        public RelayCommand<ShowOrderModel> ToProductPage
        {
            get
            {
                return _toProductPage ?? (_toProductPage = new RelayCommand<ShowOrderModel>(item =>
                {
                    // Marks the last loaded row when the loaded pages already reach the total. For
                    // example, PageCount 20 and PageNumber 3 against TotalCount 55 gives 60 ≥ 55,
                    // so the last row gets IsLast = true; with TotalCount 80 it would not.
                    if ((CurrentPagination.PageCount * CurrentPagination.PageNumber) >= CurrentPagination.TotalCount)
                    {
                        ShowList.LastOrDefault().IsLast = true;
                    }

                    // The detail page receives the clicked row's index together with the same
                    // filter, pagination and ShowList objects. The inline comment says the shared
                    // pagination drives previous and next order queries.
                    var index = ShowList.IndexOf(item);
                    DeliverOrderModel deliverOrderModel = new DeliverOrderModel();
                    deliverOrderModel.Index = index;
                    deliverOrderModel.Filter = OrderFilter;
                    deliverOrderModel.CurrentPagination = CurrentPagination;//上下条绑定分页查询
                    deliverOrderModel.Orders = ShowList;

                    ViewModelLocator.Common.HomeInnerPageService.Navigate("ImportOrderProductPage", new DeliverModel()
                    {
                        Info = deliverOrderModel,
                        DiaLogService = DialogService
                    });

                }));
            }
        }


        protected override void OnInit()
        {
            base.OnInit();

            
            // Reassigning the list reloads the status dictionary even if the getter had already
            // cached it.
            OrderStatusList = BaseManager.GetCommonDict("orderStatus");

            //如果定制订单状态
            if (DeliverContext.Info is ShowOrderFilterModel)
            {
                OrderFilter = DeliverContext.Info as ShowOrderFilterModel;
            }
            else if (OrderStatusList.Count == 0)
            {
                //订单状态编码表为空时, 直接使用传入的状态编码
                OrderFilter.OrderStatus = new KeyValuePair<string, string>(DeliverContext.Info.ToString(), "未获取订单状态编码表");
            }
            else
            {
                OrderFilter.OrderStatus = OrderStatusList.Where(p => p.Key == DeliverContext.Info.ToString()).FirstOrDefault();
            }

            // Setting CurrentStatus here also sets the column flags through the property setter,
            // before the first load.
            CurrentStatus = OrderFilter.OrderStatus;

            // The customer id always overrides any value in a passed-in filter.
            OrderFilter.DstCustomerId = BaseManager.CustomerId;

            // Each remaining criterion defaults to the first entry of its list only when its key
            // is still null, so values carried in a passed-in filter are kept.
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

            // On return from the detail page, only the current page is reloaded with the existing
            // pagination, and the main window status is not reset. The flag is cleared first, so
            // the next load does a full refresh.
            if (isGoBack)
            {
                //从详情页面返回
                isGoBack = false;
                LoadDataForPagination();
                return;
            }

            // On a normal load, the list refreshes and the main window's status selection is
            // synced to this page's status key.
            RefreshShowList();

            ViewModelLocator.Common.ResetOrderSatus(CurrentStatus.Key); //修改主窗口状态
        }

        protected override void OnNavigatedTo(object param)
        {
            base.OnNavigatedTo(param);
            // A non-null param must be a DeliverModel, since the direct cast throws for any other
            // type. Only an Info string equal to Deliver_Back sets the flag that OnLoaded reads.
            if (param != null && ((DeliverModel)param).Info as string == QuavoTor.Consts.Deliver_Back)
            {
                //从详情页面返回
                isGoBack = true;
            }
        }

        protected override string ExportFieldMapping()
        {
            // The base result is discarded. The columns are added only while ExportMapping is
            // empty, so they reflect the status, voucher setting and completion state at the first
            // export and are reused after that.
            base.ExportFieldMapping();


            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderModel, object>>("订单编码", p => p.OrderItem.orderNo));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderModel, object>>("经销商名称", p => p.OrderItem.dealerName));
                // Columns depend on state: delivery date and delivery person are left out for
                // orders awaiting confirmation; the voucher column appears only when vouchers are
                // enabled; completion time appears only for completed orders.
                if (!this.WaittingConfirm)
                {
                    ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderModel, object>>("预计送货时间", p => p.OrderItem.deliverDate));
                    ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderModel, object>>("送货员", p => p.OrderItem.deliverMan));
                }
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderModel, object>>("订单金额", p => p.OrderItem.totalMoney));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderModel, object>>("优惠金额", p => p.OrderItem.discount));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderModel, object>>("立减金额", p => p.OrderItem.payDiscount));
                if (BaseManager.IsHasVoucher)
                {
                    ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderModel, object>>("代金券金额", p => p.OrderItem.voucher));
                }
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderModel, object>>("优惠券名称", p => p.OrderItem.couponTitle));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderModel, object>>("实付款", p => p.OrderItem.otherTotal));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderModel, object>>("支付方式", p => p.PayType.Value));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderModel, object>>("支付状态", p => p.PayStatus.Value));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderModel, object>>("订单日期", p => p.OrderItem.orderDate));
                if (this.IsAlreadyCompleted)
                {
                    ExportMapping.Add(new KeyValuePair<string, System.Func<ShowOrderModel, object>>("完成时间", p => p.OrderItem.endDate));
                }
            }
            // The export title embeds the status label. For example, the label 待收货 yields
            // 进货单待收货订单列表.
            return string.Format("进货单{0}订单列表", CurrentStatus.Value);
        }


        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // Queries the page described by CurrentPagination with the current filter. On success,
            // the totals are copied back into the pagination before the rows are built.
            OrderManager.GetOrdersForTypeNew(OrderFilter, CurrentPagination, result => {
                //获取订单列表结果
                CurrentPagination.TotalCount = result.totalRows;
                CurrentPagination.TotalPage = result.totalPages;
                var newData = new System.Collections.ObjectModel.ObservableCollection<ShowOrderModel>();
                // When there are rows, a summary row is added first. Its five money fields are
                // sums over this page's data only. For example, totalMoney values of 100 and 50
                // give 150 in the summary.
                if (result.totalRows > 0)
                {
                    newData.Add(new ShowOrderModel(result.data.Sum(p => p.otherTotal), result.data.Sum(p => p.payDiscount), result.data.Sum(p => p.discount), result.data.Sum(p => p.totalMoney), result.data.Sum(p => p.voucher)));
                }
                foreach (var item in result.data)
                {
                    // Each row's updateStatus code is matched against OrderModityStatusList. An
                    // unknown code gives a default pair with a null key.
                    var updateStatus = OrderModityStatusList.FirstOrDefault(p => p.Key == item.updateStatus);
                    newData.Add(new ShowOrderModel(item, updateStatus));
                }
                // Replacing the whole collection swaps every row at once, including the summary
                // row.
                ShowList = newData;
                return;
            }, onFailed: (string msg) => {
                // On failure, the grid is put in the error state and the manager's message is
                // shown. ShowList and the pagination totals keep their previous values.
                LoadingStatus = QuavoTor.Service.Pagination.LoadingStatusType.Error;
                DialogService.ShowMessage(msg, "提示");
            });
        }

        /// <summary>
        /// 根据状态显示列
        /// </summary>
        private void SetOperationAndStatusVisble()
        {
            // Both flags are reset first, so a status not matched below ends with both columns
            // hidden. Awaiting confirmation shows only the operation column, awaiting receipt
            // shows both, and all orders shows only the status column.
            this.OrderStatusVisble = false;
            this.OperationVisble = false;

            //待确认
            if (WaittingConfirm)
            {
                this.OperationVisble = true;
                return;
            }

            //待收货
            if (WaittingReceive)
            {
                this.OrderStatusVisble = true;
                this.OperationVisble = true;
                return;
            }

            //全部订单
            if (IsAllOrder)
            {
                this.OrderStatusVisble = true;
                return;
            }
        }
    }
}
