/*
 * Drives a paged order grid whose rows are loaded for one order status chosen on navigation.
 * OnInit builds OrderFilter from the navigation context and sets CurrentStatus. Setting
 * CurrentStatus turns on the operation and status-edit flags and wires ConfirmCmd for some status
 * keys. OnLoaded either reloads the current page after a return from the detail page or refreshes
 * the list. LoadDataForPagination then fetches a page through OrderManager, puts a totals row in
 * front and replaces ShowList. The commands confirm, print, export or open orders, and all of them
 * read that shared filter, pagination and list state.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Service.Export;
using QuavoTor;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Navigation;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// Grid view model over ShowOrderModel rows. When a page has results, index 0 of ShowList holds
    /// a summary row (IsSummary), and the commands skip it when they collect selected orders.
    /// </summary>
    public class CodOrderSpecialViewModel : BaseDataGridViewModel<ShowOrderModel>
    {
        #region [Properties/Feilds]

        /// <summary>
        /// 标示界面是往回进入【如果是往回进入，不重新加载数据】
        /// </summary>
        private bool isGoBack = false;

        /// <summary>
        /// 当前订单状态筛选
        /// </summary>
        private KeyValuePair<string, string> _currentStatus;

        /// <summary>
        /// 操作栏是否可见
        /// </summary>
        private bool _operationVisble = false;

        /// <summary>
        /// 订单状态是否可见编辑
        /// </summary>
        private bool _orderStatusVisble = false;

        /// <summary>
        /// 当前订单筛选条件
        /// </summary>
        private ShowOrderFilterModel _orderFilter;

        /// <summary>
        /// 支付方式列表
        /// </summary>
        private List<KeyValuePair<string, string>> _payTypeList;

        /// <summary>
        /// 订单状态列表
        /// </summary>
        private List<KeyValuePair<string, string>> _orderStatusList;

        /// <summary>
        /// 支付状态列表
        /// </summary>
        private List<KeyValuePair<string, string>> _payStatusList;

        /// <summary>
        /// 是否已修改列表
        /// </summary>
        private List<KeyValuePair<string, string>> _orderModityStatusList;

        /// <summary>
        /// 订单来源列表
        /// </summary>
        private List<KeyValuePair<string, string>> _orderSourceList;

        /// <summary>
        /// 接单状态
        /// </summary>
        private List<KeyValuePair<string, string>> _pstAcceptList;

        /// <summary>
        /// 订单操作确认
        /// </summary>
        private RelayCommand<ShowOrderModel> _confirmCmd;

        /// <summary>
        /// 订单配送
        /// </summary>
        private RelayCommand<ShowOrderModel> _deliverCmd;

        /// <summary>
        /// 订单确认
        /// </summary>
        private RelayCommand<ShowOrderModel> orderConfirmCmd;

        /// <summary>
        /// 搜索
        /// </summary>
        private RelayCommand queryCmd;

        /// <summary>
        /// 所有导出
        /// </summary>
        private RelayCommand exportAllCmd;

        /// <summary>
        /// 跳转到订单详情页面
        /// </summary>
        private RelayCommand<ShowOrderModel> toProductPage;

        /// <summary>
        /// Filled from the local dictionary when the object is built. The PrintStatusList getter
        /// falls back to BaseManager.GetCommonDict only if this field is still null.
        /// </summary>
        List<KeyValuePair<string, string>> printStatusList = BaseManager.GetLocalCommonDict("printStatus");

        #endregion

        public CodOrderSpecialViewModel()
        {
            // Starts empty, so QueryCmd can clear it and the grid can bind before the first load
            // finishes.
            ShowList = new ObservableCollection<ShowOrderModel>();
        }

        #region [Public Properties]

        /// <summary>
        /// 当前订单筛选
        /// </summary>
        public KeyValuePair<string, string> CurrentStatus
        {
            get
            {
                return _currentStatus;
            }
            set
            {
                // Set must run before SetOperationAndStatusVisble, because that method reads the
                // new key through WaittingConfirm, WaittingSend and IsAllOrder.
                Set(() => CurrentStatus, ref _currentStatus, value);
                SetOperationAndStatusVisble();
            }
        }

        /// <summary>
        /// 是否显示代金券
        /// </summary>
        public bool IsHasVoucher
        {
            get
            {
                // Reads through to BaseManager each time. This class raises no change notification
                // for this property.
                return BaseManager.IsHasVoucher;
            }
        }

        /// <summary>
        /// 订单状态是否可见编辑
        /// </summary>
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
        /// 是否为待配送页面
        /// </summary>
        public bool WaittingSend
        {
            get
            {
                // This flag and the three below compare CurrentStatus.Key with a fixed code. They
                // raise no PropertyChanged of their own, so bindings only see new values when
                // something else triggers a refresh.
                return CurrentStatus.Key == "6";
            }
        }

        /// <summary>
        /// 是否为待确认页面
        /// </summary>
        public bool WaittingConfirm
        {
            get
            {
                return CurrentStatus.Key == "1";
            }
        }

        /// <summary>
        /// 是否为已完成页面
        /// </summary>
        public bool IsAlreadyCompleted
        {
            get
            {
                return CurrentStatus.Key == "7";
            }
        }

        /// <summary>
        /// 是否为全部订单页面
        /// </summary>
        public bool IsAllOrder
        {
            get
            {
                return CurrentStatus.Key == "0";
            }
        }

        /// <summary>
        /// 打印状态是否可见
        /// </summary>
        public bool IsVisblePrint
        {
            get
            {
                // True for any key other than "1" and "0". For example, key "6" shows the print
                // column and key "0" hides it.
                return !WaittingConfirm && !IsAllOrder;
            }
        }

        /// <summary>
        /// 操作栏是否可见
        /// </summary>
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
        /// 当前订单筛选
        /// </summary>
        public ShowOrderFilterModel OrderFilter
        {
            get
            {
                // Created on first read, so OnInit can set Role and the default filter values
                // before any filter has been assigned.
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
        /// 打印状态列表
        /// </summary>
        public List<KeyValuePair<string, string>> PrintStatusList
        {
            get
            {
                if (printStatusList == null)
                {
                    printStatusList = BaseManager.GetCommonDict("printStatus");
                }
                return printStatusList;
            }
            set
            {
                Set(() => PrintStatusList, ref printStatusList, value);
            }
        }

        /// <summary>
        /// 接单状态
        /// </summary>
        public List<KeyValuePair<string, string>> PstAcceptList
        {
            get
            {
                if (_pstAcceptList == null)
                {
                    // Loaded once. The null-key "all" entry is put at index 0, so OnInit's
                    // FirstOrDefault picks it as the default PstAccept.
                    _pstAcceptList = BaseManager.GetLocalCommonDict("pstAccept");
                    _pstAcceptList.Insert(0, new KeyValuePair<string, string>(null, "所有接单状态"));
                }
                return _pstAcceptList;
            }
            set
            {
                Set(() => PstAcceptList, ref _pstAcceptList, value);
            }
        }

        /// <summary>
        /// 支付方式列表
        /// </summary>
        public List<KeyValuePair<string, string>> PayTypeList
        {
            get
            {
                if (_payTypeList == null)
                {
                    // Fetched once and cached. The OrderStatusList, PayStatusList,
                    // OrderModityStatusList and OrderSourceList getters follow the same pattern.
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
        /// 订单状态列表
        /// </summary>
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
        /// 支付状态列表
        /// </summary>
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
        /// 是否已修改列表
        /// </summary>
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
        /// 订单来源列表
        /// </summary>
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

        /// <summary>
        /// 当前经销商的缓存业代数据
        /// </summary>
        public List<KeyValuePair<int, string>> SrList
        {
            get
            {
                // Returns the cached BaseManager list itself when it exists. Otherwise it returns
                // a new empty list that is not stored, so a later UpdateDealerSrCache creates the
                // shared one.
                if (BaseManager.DealerSrList != null)
                {
                    return BaseManager.DealerSrList;
                }
                return new List<KeyValuePair<int, string>>();
            }
        }

        #region [Delegate]

        /// <summary>
        /// 订单操作确认
        /// 【暂时保留】适用于其他操作都需要同步创建确认操作，代表着订单状态的一次推移
        /// </summary>
        public RelayCommand<ShowOrderModel> ConfirmCmd
        {
            get
            {
                // Stays null unless SetOperationAndStatusVisble assigns OrderConfirmCmd, which
                // only happens for status keys "1" and "6".
                return _confirmCmd;
            }
            set
            {
                Set(() => ConfirmCmd, ref _confirmCmd, value);
            }
        }

        /// <summary>
        /// 订单确认
        /// </summary>
        public RelayCommand<ShowOrderModel> OrderConfirmCmd
        {
            get
            {
                // Built on first access and reused afterwards. A null parameter means batch mode
                // over the selected rows; a non-null parameter means that single order.
                return orderConfirmCmd ?? (orderConfirmCmd = new RelayCommand<ShowOrderModel>((order) =>
                {
                    List<ShowOrderModel> orderList = new List<ShowOrderModel>();

                    //  操作多个订单检测
                    if (order == null)
                    {
                        // Summary rows are excluded even if selected, because they carry no order
                        // to confirm.
                        var selected = ShowList.Where(p => p.IsSelected && !p.IsSummary);

                        // Where never returns null, so the check that matters is the count. An
                        // empty selection shows a prompt and stops.
                        if (selected == null || selected.Count() == 0)
                        {
                            DialogService.ShowMessage("请选择订单！", "提示");
                            return;
                        }

                        // Orders whose status key is "9" are dropped. If every selected order has
                        // that key, the user is told to pick orders that still need confirming.
                        var nonConfirmOrders = selected.Where(p => p.OrderStatus.Key != "9");
                        if (nonConfirmOrders == null || nonConfirmOrders.Count() == 0)
                        {
                            DialogService.ShowMessage("请选择待确认的订单！", "提示");
                            return;
                        }
                        orderList = nonConfirmOrders.ToList();
                    }
                    else//操作单个订单
                    {
                        orderList.Add(order);
                    }

                    // The popup gets the raw OrderItem objects, not the row wrappers.
                    var dataList = orderList.Select(p => p.OrderItem).ToList();
                    Task<bool> task = DialogService.ShowPopPage("DeliverOptionsPage", DialogType.OkCancle, new DeliverModel()
                    {
                        DiaLogService = this.DialogService,
                        Info = dataList,
                    }, true, "确定", "取消", true);
                    // The continuation may run off the UI thread, which is why all grid and dialog
                    // work below is sent through CommonHelper.InvokeOnUI. Only a true result from
                    // the popup goes further.
                    task.ContinueWith((arg) =>
                    {
                        if (arg.Result == true)
                        {
                            CommonHelper.InvokeOnUI(() =>
                            {
                                //  如果订单状态等于待确认订单
                                if (CurrentStatus.Key == "1")
                                {
                                    // Only when the list is showing status "1" is the user offered
                                    // to print the orders just confirmed. The message includes how
                                    // many orders were confirmed.
                                    task = DialogService.ShowMessageOkCancel($"订单已确认{orderList.Count}条，是否立即打印？", "提示", "确认", "取消");
                                    task.ContinueWith(re =>
                                    {
                                        CommonHelper.InvokeOnUI(() =>
                                        {
                                            // Printing leaves deselection to Print's own
                                            // continuation; declining clears the selection here.
                                            // Both paths then reload the current page and call
                                            // UpdateOrderStatus with null.
                                            if (re.Result)
                                            {
                                                //  跳转到打印预览单
                                                Print(orderList);
                                            }
                                            else
                                            {
                                                foreach (var item in orderList)
                                                {
                                                    item.IsSelected = false;
                                                }
                                            }
                                            LoadDataForPagination();
                                            ViewModelLocator.Common.UpdateOrderStatus(null);
                                        }, 200);
                                    });
                                }
                                else
                                {
                                    // For other statuses, such as "6", there is no print prompt.
                                    // The selection is cleared and the page is reloaded right
                                    // away.
                                    foreach (var item in orderList)
                                    {
                                        item.IsSelected = false;
                                    }
                                    LoadDataForPagination();
                                    ViewModelLocator.Common.UpdateOrderStatus(null);
                                }
                            });
                        }
                    });
                }));
            }
        }

        /// <summary>
        /// Joins the order ids with commas into a StringBuilder. For example, ids 12, 15 and 20
        /// give "12,15,20", with no comma after the last id. An empty list gives an empty builder
        /// and never calls Last.
        /// </summary>
        void Print( IList < ShowOrderModel > list )
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            var orderIds = list.Select( p => p.OrderItem.orderId ).ToList();
            foreach( var item in orderIds )
            {
                sb.Append( item );
                if( item == orderIds.Last() )
                {
                    break;
                }
                sb.Append( "," );
            }

            DeliverPrintActionModel model = new DeliverPrintActionModel();
            // Registers a print-finished callback under the "PrintOnlineOrder" key. It reloads the
            // current page only when the print reports success.
            model.PrinComplatedAction.Add( "PrintOnlineOrder" , ( result ) =>
            {
                if( result )
                {
                    LoadDataForPagination();
                }
            } );
            // The StringBuilder itself is handed over as Info, not a string built from it.
            model.Info = sb;
            // Once the print popup closes, the rows are deselected whatever the result was. This
            // continuation is not sent to the UI thread.
            DialogService.ShowPopPage( "SelectPrintDataTypePage" , DialogType.OkCancle , model , true , "确定" , "取消" , true ).ContinueWith( ( t ) =>
            {
                foreach( var item in list )
                {
                    item.IsSelected = false;
                }
            } );
        }

        /// <summary>
        /// 跳转到打印页面
        /// </summary>
        protected override void PrintShowList(IList<ShowOrderModel> printList)
        {
            // Summary rows are removed first. A null list stays null, and the next check treats it
            // the same as an empty one.
            printList = printList?.Where(p => !p.IsSummary).ToList();
            if (printList == null || printList.Count() == 0)
            {
                DialogService.ShowMessage("请选择要打印的订单！", "提示");
            }
            else
            {
                //  判断是否存在未确认的订单
                bool hadNoComfirm = printList.Any(d => d.OrderStatus.Key == "1");
                // Any order still at key "1" triggers a confirm-or-cancel prompt. Printing goes
                // ahead only if the user confirms; otherwise it happens straight away.
                if (hadNoComfirm)
                {
                    DialogService.ShowMessageOkCancel("选择了未确认的订单，是否继续打印？", "提示", "确认", "取消").ContinueWith(t =>
                    {
                        if (t.Result)
                        {
                            CommonHelper.InvokeOnUI(() =>
                            {
                                //   跳转到打印预览单
                                Print(printList);
                            }, 200);
                        }
                    });
                }
                else
                {
                    //  跳转到打印预览单
                    Print(printList);
                }
            }
            // The base handler is called with the filtered list in every branch, including the
            // empty case. It also runs before any pending prompt has been answered.
            base.PrintShowList(printList);
        }

        /// <summary> 搜索 </summary>
        public RelayCommand QueryCmd
        {
            get
            {
                return queryCmd ?? (queryCmd = new RelayCommand(() =>
                {
                    // The list is cleared before the refresh, so stale rows are gone while the new
                    // query with the current OrderFilter loads.
                    ShowList?.Clear();
                    RefreshShowList();
                }));
            }
        }

        /// <summary>
        /// 跳转到订单详情页面
        /// </summary>
        public RelayCommand<ShowOrderModel> ToProductPage
        {
            get
            {
                return toProductPage ?? (toProductPage = new RelayCommand<ShowOrderModel>((item) =>
                {
                    // Marks the last loaded row when the loaded pages cover the total. For
                    // example, PageCount 20 × PageNumber 3 = 60 ≥ TotalCount 45, so the final row
                    // gets IsLast.
                    if ((CurrentPagination.PageCount * CurrentPagination.PageNumber) >= CurrentPagination.TotalCount)
                    {
                        ShowList.LastOrDefault().IsLast = true;
                    }

                    // IndexOf counts the summary row at position 0 when there is one, and returns
                    // -1 if the item is not in ShowList.
                    int index = ShowList.IndexOf(item);
                    // The detail page receives the live filter, pagination and list objects, not
                    // copies, so it pages through the same state. It can then come back with
                    // Consts.Deliver_Back.
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("CodOrderProductPage", new DeliverModel
                    {
                        Info = new DeliverOrderModel
                        {
                            Index = index,
                            Filter = OrderFilter,
                            CurrentPagination = CurrentPagination,
                            Orders = ShowList
                        },
                        DiaLogService = this.DialogService
                    });
                }));
            }
        }

        /// <summary>  所有导出 </summary>
        public RelayCommand ExportAllCmd
        {
            get
            {
                return exportAllCmd ?? (exportAllCmd = new RelayCommand(() =>
                {
                    // ExportFieldMapping() fills ExportMapping, which is the same list passed just
                    // before it, and returns the file name. Export is sized by the total row
                    // count, and IsSelectedAll is cleared when it finishes.
                    var dataDownloadService = new DataDownloadOrderListService<ShowOrderModel>(this.DialogService, this.ExportMapping, this.OrderFilter, this.ExportFieldMapping(), QueryType.Q911);
                    dataDownloadService.Start(this.CurrentPagination.TotalCount, () => { IsSelectedAll = false; });
                }));
            }
        }

        #endregion

        #endregion

        #region [Override Functions]

        protected override void OnInit()
        {
            base.OnInit();

            // Set on the filter created here. If the navigation context supplies its own filter
            // below, that filter's Role is used as it comes.
            OrderFilter.Role = "cod";

            // Reloaded on every init and replaces any cached list, so a status passed by key is
            // matched against fresh data.
            OrderStatusList = BaseManager.GetCommonDict("orderStatus");

            // Info is either a complete filter, which is reused as is, or a status key whose
            // ToString is matched against the status list.
            if (DeliverContext.Info is ShowOrderFilterModel)
            {
                OrderFilter = DeliverContext.Info as ShowOrderFilterModel;
            }
            else
            {
                if (OrderStatusList.Count == 0)
                {
                    // With an empty status list, a pair is built from the raw key, so
                    // CurrentStatus.Key still drives the flags.
                    OrderFilter.OrderStatus = new KeyValuePair<string, string>(DeliverContext.Info.ToString(), "未获取订单状态编码表");
                }
                else
                {
                    // If no entry matches, FirstOrDefault gives a default pair with null key and
                    // value. None of the page flags then match.
                    OrderFilter.OrderStatus = OrderStatusList.Where(p => p.Key == DeliverContext.Info.ToString()).FirstOrDefault();
                }
            }

            // Assigning through the property runs SetOperationAndStatusVisble for this status.
            CurrentStatus = OrderFilter.OrderStatus;

            // Each filter left without a key gets the first entry of its list. For PstAccept that
            // first entry is the null-key "all" entry, so its key stays null.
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

            if (OrderFilter.PstAccept.Key == null)
            {
                OrderFilter.PstAccept = PstAcceptList.FirstOrDefault();
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // After a return from the detail page, the current page is reloaded with the existing
            // pagination and the flag is reset. Otherwise the list is refreshed and the status key
            // goes to ResetOrderSatus.
            if (isGoBack)
            {
                isGoBack = false;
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
            // The parameter is cast straight to DeliverModel, so any other non-null parameter type
            // would throw here. OnLoaded clears isGoBack once the return is handled.
            if (param != null && ((DeliverModel)param).Info as string == Consts.Deliver_Back)
            {
                // Cleared again in OnLoaded, so only the next load after this navigation counts as
                // a return.
                isGoBack = true;
            }
        }

        /// <summary>  设置导出订单的关系映射到 泛型属性的方法, 返回文件名 </summary>
        protected override string ExportFieldMapping()
        {
            // The base return value is ignored.
            base.ExportFieldMapping();
            // The mapping is built only on the first call, so its columns reflect the status at
            // that moment. Key "1" leaves out the three delivery columns, key "7" adds completion
            // time, and the voucher column needs IsHasVoucher.
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("订单编码", (p) => { return p.OrderItem.orderNo; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("买家名称", (p) => { return p.OrderItem.salerPoiName; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("打印状态", (p) => { return p.PrintStatus.Value; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("订单状态", (p) => { return p.OrderStatus.Value; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("买家姓名", (p) => { return p.OrderItem.salerKeeperName; }));
                if (!WaittingConfirm)
                {
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("预计送货时间", (p) => { return p.OrderItem.deliverDate; }));
                    // Keeps the first 10 characters of a longer arrival value. A value that is
                    // null, empty or 10 characters or shorter is exported unchanged.
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("实际送货时间", (p) => { return (string.IsNullOrEmpty(p.OrderItem.arrivalDate) || p.OrderItem.arrivalDate.Length <= 10) ? p.OrderItem.arrivalDate : p.OrderItem.arrivalDate.Substring(0, 10); }));
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("送货司机", (p) => { return p.OrderItem.deliverMan; }));
                }
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("订单来源", (p) => { return p.OrderSource.Value; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("订单金额", (p) => { return p.OrderItem.totalMoney; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("优惠金额", (p) => { return p.OrderItem.discount; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("立减金额", (p) => { return p.OrderItem.payDiscount; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("订货会惠下单出资费用", (p) => { return p.OrderItem.winSalerPrice; }));
                if (BaseManager.IsHasVoucher)
                {
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("代金券金额", (p) => { return p.OrderItem.voucher; }));
                }
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("优惠券名称", (p) => { return p.OrderItem.couponTitle; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("实付款", (p) => { return p.OrderItem.otherTotal; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("支付方式", (p) => { return p.PayType.Value; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("支付状态", (p) => { return p.PayStatus.Value; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("订单日期", (p) => { return p.OrderItem.orderDate; }));
                if (IsAlreadyCompleted)
                {
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("完成时间", (p) => { return p.OrderItem.endDate; }));
                }
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("买家手机", (p) => { return p.OrderItem.salerKeeperMobile; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("收货地址", (p) => { return p.OrderItem.address; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("业代姓名", (p) => { return p.OrderItem.srName; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("是否已修改", (p) => { return p.OrderModityStatus.Value; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("修改原因", (p) => { return p.OrderItem.valueText; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("修改日期", (p) => { return p.OrderItem.updated; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderModel, object>>("修改人", (p) => { return p.OrderItem.updatedBy; }));

            }
            // The export file name is the current status's display text followed by the fixed list
            // suffix.
            return $"{CurrentStatus.Value}订单列表";
        }

        /// <summary>
        /// 加载订单数据
        /// </summary>
        protected override void LoadDataForPagination()
        {
            // The base runs first. The request below completes asynchronously through the success
            // and failure callbacks.
            base.LoadDataForPagination();

            OrderManager.GetOrdersForTypeNew(OrderFilter, CurrentPagination, (result) =>
                {
                    // A null data field marks the list as loaded-but-empty and leaves ShowList as
                    // it was.
                    if (result.data != null)
                    {
                        CurrentPagination.TotalCount = result.totalRows;
                        CurrentPagination.TotalPage = result.totalPages;

                        ObservableCollection<ShowOrderModel> orders = new ObservableCollection<ShowOrderModel>();

                        if (result.totalRows > 0)
                        {
                            // The summary row sums only the rows returned for this page, in the
                            // order otherTotal, payDiscount, discount, totalMoney, voucher. It is
                            // added whenever totalRows > 0.
                            orders.Add(new ShowOrderModel(new double[] { result.data.Sum(p => p.otherTotal), result.data.Sum(p => p.payDiscount), result.data.Sum(p => p.discount), result.data.Sum(p => p.totalMoney), result.data.Sum(p => p.voucher) }));
                        }

                        foreach (var item in result.data)
                        {
                            // Pairs each order's updateStatus with its display entry. An unmatched
                            // code gives a default pair.
                            var p = OrderModityStatusList.FirstOrDefault(o => o.Key == item.updateStatus);
                            orders.Add(new ShowOrderModel(item, p));
                        }

                        // When results came back for a filter with a non-blank sales-rep name,
                        // that trimmed name is added to the shared cache.
                        string replenishDealeSrName = OrderFilter?.SrName?.Trim();
                        if (orders.Count > 0 && !string.IsNullOrEmpty(replenishDealeSrName))
                        {
                            this.UpdateDealerSrCache(replenishDealeSrName);
                        }

                        // The whole collection is replaced rather than edited in place, so
                        // bindings pick up the new set through the ShowList property.
                        ShowList = orders;
                    }
                    else
                    {
                        LoadingStatus = QuavoTor.Service.Pagination.LoadingStatusType.LoadedAndNoOne;
                    }
                }, (onFailed) =>
                {
                    // On failure the grid shows an error state, and the failure value is shown in
                    // a message box.
                    LoadingStatus = QuavoTor.Service.Pagination.LoadingStatusType.Error;
                    DialogService.ShowMessage(onFailed, "提示");
                });
        }

        #endregion

        #region [Private Methods]

        /// <summary>
        /// 按业代姓名查到订单后，把该姓名加入当前经销商的缓存业代数据
        /// </summary>
        private void UpdateDealerSrCache(string srName)
        {
            // Creates the shared BaseManager list on first use, so later SrList reads return this
            // same list.
            var srList = BaseManager.DealerSrList ?? (BaseManager.DealerSrList = new List<KeyValuePair<int, string>>());
            // Names are de-duplicated by exact match. A new name gets the current count as its
            // key; for example, with 3 entries the new key is 3.
            if (!srList.Any(p => p.Value == srName))
            {
                srList.Add(new KeyValuePair<int, string>(srList.Count, srName));
                RaisePropertyChanged(() => SrList);
            }
        }

        /// <summary>
        /// 根据不同状态设置筛选数据，控制按钮显示隐藏等功能
        /// </summary>
        private void SetOperationAndStatusVisble()
        {
            // Flags are only ever set to true, never reset. Key "1" shows the operation column,
            // "6" shows both operation and status editing, "0" shows status editing only, and any
            // other key changes nothing.
            if (WaittingConfirm)
            {
                OperationVisble = true;
                ConfirmCmd = OrderConfirmCmd;
            }
            else if (WaittingSend)
            {
                OrderStatusVisble = true;
                OperationVisble = true;
                ConfirmCmd = OrderConfirmCmd;
            }
            else if (IsAllOrder)
            {
                OrderStatusVisble = true;
            }
        }

        #endregion
    }
}
