/*
 * Shows the products of one order at a time and lets the user step through a list of orders passed
 * in from a previous page, cancelling or signing for the current order when its status allows.
 * OnInit takes the order list, its position, filter and paging from DeliverContext.Info, and
 * OnLoaded then calls LoadProducts. LoadProducts reads the current order's id and status from
 * Orders[CurrentNumber], requests the order detail, and fills ShowList plus the header properties
 * through OnResetData. NextPage moves CurrentNumber forward, and past the end of the list it
 * fetches the next page via LoadOrders, which resets the list and calls LoadProducts again.
 * CurrentStatus drives which action buttons are enabled.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Global.Extension;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class ImportOrderProductViewModel : BaseDataGridViewModel<ShowOrderProductModel>
    {
        private List<KeyValuePair<string, string>> _orderStatusList;
        private KeyValuePair<string, string> _currentStatus;
        private ObservableCollection<ShowOrderModel> _orders;

        /// <summary>
        /// Index into Orders of the order being shown; LoadProducts only reads from Orders when
        /// this index is in range.
        /// </summary>
        private int CurrentNumber;//当前显示订单的位置
        /// <summary>
        /// Query filter passed back to GetOrdersForTypeNew when NextPage needs a further page of
        /// orders.
        /// </summary>
        private ShowOrderFilterModel OrderFilter;

        /// <summary>
        /// Id of the order whose products are requested; LoadProducts overwrites it from
        /// Orders[CurrentNumber] whenever that entry exists.
        /// </summary>
        private string currentOrderId = string.Empty;
        /// <summary>
        /// Paging state copied from the previous page in OnInit; NextPage increments PageNumber
        /// before calling LoadOrders.
        /// </summary>
        private PaginationParam OrderPagination = new PaginationParam();
        /// <summary>
        /// When this holds ids, NextPage walks through them by position instead of through Orders
        /// and CurrentNumber.
        /// </summary>
        private List<string> OrderNoList = new List<string>();
        /// <summary>
        /// Static, so a single lock is shared by every instance of this view model and LoadProducts
        /// calls never overlap.
        /// </summary>
        private static readonly object SynObject = new object();
        public ImportOrderProductViewModel()
        {
        }



        public KeyValuePair<string, string> CurrentStatus
        {
            get { return _currentStatus; }
            // Every assignment re-evaluates the button flags, even when the value is unchanged.
            // LoadProducts therefore assigns it a second time after OrderDetail is replaced, so
            // the payment check sees the new order.
            set
            {
                Set(() => CurrentStatus, ref _currentStatus, value);
                SetButtonVisible();
            }
        }
        public ObservableCollection<ShowOrderModel> Orders { get { return _orders; } set { Set(() => Orders, ref _orders, value); } }
        public List<KeyValuePair<string, string>> OrderStatusList
        {
            get
            {
                // Loaded lazily from the common "orderStatus" dictionary the first time it is read
                // and cached after that; LoadProducts matches OrderDetail.orderStatus against its
                // keys.
                if (_orderStatusList == null)
                {
                    _orderStatusList = BaseManager.GetCommonDict("orderStatus");
                }
                return _orderStatusList;
            }
            set { Set(() => OrderStatusList, ref _orderStatusList, value); }
        }

        #region 按钮的显示

        private bool _isWaittingConfirm;
        private string _srInfo;
        private string _storeInfo;
        private string _deliverMan;
        private bool _isWaittingReceive;
        /// <summary>
        /// 能否做确认订单或者取消订单
        /// </summary>
        public bool IsWaittingConfirm
        {
            get { return _isWaittingConfirm; }
            set { Set(() => IsWaittingConfirm, ref _isWaittingConfirm, value); }
        }
        /// <summary>
        /// 能否做订单签收
        /// </summary>
        public bool IsWaittingReceive
        {
            get { return _isWaittingReceive; }
            set { Set(() => IsWaittingReceive, ref _isWaittingReceive, value); }
        }
        #endregion

        #region 是否能够加载下一个订单
        private bool _canLoadNextOrder;
        public bool CanLoadNextOrder
        {
            get { return _canLoadNextOrder; }
            set { Set(() => CanLoadNextOrder, ref _canLoadNextOrder, value); }
        }
        #endregion

        #region 订单操作
        private string _address;
        private R917 _orderDetail;

        /// <summary>
        /// 地址
        /// </summary>
        public string Address
        {
            get { return _address; }
            set
            {
                // Each assignment through this setter also calls OnSaveChanges. OnResetData writes
                // the backing field directly through Set instead, so refreshing the order does not
                // trigger it.
                Set(() => Address, ref _address, value);
                OnSaveChanges();
            }
        }

        /// <summary>
        /// 当前订单详情
        /// </summary>
        public R917 OrderDetail
        {
            get { return _orderDetail; }
            set { Set(() => OrderDetail, ref _orderDetail, value); }
        }
        private string _payType;

        /// <summary>
        /// 支付方式
        /// </summary>
        public string PayType
        {
            get { return _payType; }
            set { Set(() => PayType, ref _payType, value); }
        }
        private string _printStatus;

        /// <summary>
        /// 打印状态
        /// </summary>
        public string PrintStatus
        {
            get { return _printStatus; }
            set { Set(() => PrintStatus, ref _printStatus, value); }
        }

        public string SrInfo
        {
            get { return _srInfo; }
            set { Set(() => SrInfo, ref _srInfo, value); }
        }
        public string StoreInfo
        {
            get { return _storeInfo; }
            set { Set(() => StoreInfo, ref _storeInfo, value); }
        }
        public string DeliverMan
        {
            get { return _deliverMan; }
            set { Set(() => DeliverMan, ref _deliverMan, value); }
        }
        /// <summary>
        /// 返回
        /// </summary>
        private RelayCommand _goBack;
        public RelayCommand GoBack
        {
            get
            {
                return _goBack ?? (_goBack = new RelayCommand(() =>
                {
                    // Page navigation is marshalled onto the UI thread because the cancel and
                    // receive callbacks call GoBack from the OrderManager callback.
                    CommonHelper.InvokeOnUI(() =>
                    {
                        ViewModelLocator.Common.HomeInnerPageService.GoBack();
                    });
                }));
            }
        }

        /// <summary>
        /// 下一个
        /// </summary>
        private RelayCommand _nextPage;
        public RelayCommand NextPage
        {
            get
            {
                return _nextPage ?? (_nextPage = new RelayCommand(() =>
                {
                    try
                    {
                        // Id-list mode: IndexOf returns -1 for an unknown id, which selects the
                        // first entry. With ids [A,B,C] and current B the index is 1, and 3 > 2
                        // moves to C; with current C, 3 > 3 fails and the next button is disabled.
                        if (OrderNoList?.Count > 0)
                        {
                            int currentIndex = OrderNoList.IndexOf(currentOrderId);
                            if (OrderNoList.Count > currentIndex + 1)
                            {
                                currentOrderId = OrderNoList[currentIndex + 1];
                                LoadProducts();
                            }
                            else
                            {
                                CanLoadNextOrder = false;
                            }
                        }
                        else
                        {
                            // With 20 orders and CurrentNumber 19, 19+1 == 20, so the next page is
                            // requested and CurrentNumber restarts at 0. LoadOrders turns the
                            // button back on through LoadProducts only if the new page has orders
                            // that are not last. If Orders is null this throws and the catch below
                            // logs it.
                            if (CurrentNumber + 1 == Orders.Count)
                            {
                                CurrentNumber = 0;
                                CanLoadNextOrder = false;//将不能加载下一条
                                OrderPagination.PageNumber++;
                                LoadOrders();
                            }
                            else
                            {
                                CurrentNumber++;
                                LoadProducts();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(LogType.Exception, "加载下一条订单商品失败", ex);
                    }
                }));
            }
        }

        /// <summary>
        /// 取消订单
        /// </summary>
        private RelayCommand _CancelOrderCmd;
        public RelayCommand CancelOrderCmd
        {
            get
            {
                return _CancelOrderCmd ?? (_CancelOrderCmd = new RelayCommand(() =>
                {
                    // The command does nothing until an order detail with an orderId has been
                    // loaded; the confirmation dialog shows its orderNo.
                    if (!string.IsNullOrEmpty(OrderDetail?.orderId))
                    {
                        DialogService
                        .ShowMessageOkCancel(string.Format("取消该订单：{0}？", OrderDetail.orderNo), "提示", "确认", "取消")
                        .ContinueOnUI(ok =>
                        {
                            if (ok)
                            {
                                // The cancel button is disabled while the request runs and
                                // re-enabled only on failure. On success the page navigates back
                                // instead, so the flag stays off.
                                IsWaittingConfirm = false;
                                OrderManager.CancelOrder(OrderDetail.orderNo, (re, msg) =>
                                {
                                    if (re)
                                    {
                                        DialogService.ShowMessage("订单已取消！", "提示");
                                        GoBack.Execute(null);
                                    }
                                    else
                                    {
                                        DialogService.ShowMessage(string.Format("订单取消失败，{0}！", msg), "提示");
                                        IsWaittingConfirm = true;
                                    }
                                });
                            }
                        });
                    }
                }));
            }
        }

        /// <summary>
        /// 签收订单
        /// </summary>
        private RelayCommand _receiveOrderCmd;
        public RelayCommand ReceiveOrderCmd
        {
            get
            {
                return _receiveOrderCmd ?? (_receiveOrderCmd = new RelayCommand(() =>
                {
                    if (!string.IsNullOrEmpty(OrderDetail?.orderId))
                    {
                        DialogService.ShowMessageOkCancel(string.Format("是否确认签收订单：{0}？", OrderDetail.orderNo), "提示", "确认", "取消").ContinueOnUI(ok =>
                        {
                            if (ok)
                            {
                                // Receipt locks IsWaittingReceive while the request runs and
                                // restores it on failure.
                                IsWaittingReceive = false;
                                OrderManager.ReceiveOrder(OrderDetail.orderNo, (re, msg) =>
                                {
                                    if (re)
                                    {
                                        DialogService.ShowMessage("订单签收成功！", "提示");
                                        GoBack.Execute(null);
                                    }
                                    else
                                    {
                                        DialogService.ShowMessage(string.Format("订单签收失败，{0}！", msg), "提示");
                                        IsWaittingReceive = true;
                                    }
                                });
                            }
                        });
                    }
                }));
            }
        }
        #endregion

        protected override void OnInit()
        {
            // Only a DeliverOrderModel context is read. Any other context leaves Orders null,
            // CurrentNumber 0 and currentOrderId empty.
            base.OnInit();
            if (DeliverContext.Info is DeliverOrderModel)
            {
                var deliverOrderModel = DeliverContext.Info as DeliverOrderModel;
                CurrentNumber = deliverOrderModel.Index;
                OrderFilter = deliverOrderModel.Filter;
                currentOrderId = deliverOrderModel.OrderId;

                // The three paging values are copied one by one into this view model's own
                // PaginationParam, so incrementing PageNumber later does not write back into the
                // caller's object.
                if (deliverOrderModel.CurrentPagination != null)
                {
                    OrderPagination.PageCount = deliverOrderModel.CurrentPagination.PageCount;
                    OrderPagination.PageNumber = deliverOrderModel.CurrentPagination.PageNumber;
                    OrderPagination.TotalCount = deliverOrderModel.CurrentPagination.TotalCount;
                }
                // Orders takes the caller's collection as it is, so CurrentNumber indexes the same
                // list the previous page displayed.
                Orders = deliverOrderModel.Orders;
            }
        }
        protected override void OnLoaded()
        {
            base.OnLoaded();
            LoadProducts();
        }
        #region 导出
        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();

            // Column mappings are added once, when the list is still empty, so repeated exports do
            // not duplicate columns. The title below is recomputed on every call.
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderProductModel, object>>("序号", p => p.SortIndex));

                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderProductModel, object>>("商品品牌", p => p.OrderProduct.brandName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderProductModel, object>>("商品名称", p => p.OrderProduct.productName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderProductModel, object>>("自定义商品名称", p => p.OrderProduct.productAlias));

                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderProductModel, object>>("经销商商品编码", p => p.OrderProduct.productCode));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderProductModel, object>>("商品条码", p => p.OrderProduct.productBarcode));

                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderProductModel, object>>("价格", p => p.OrderProduct.price));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderProductModel, object>>("数量", p => p.OrderProduct.quantity));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderProductModel, object>>("商品金额", p => p.OrderProduct.subTotal));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderProductModel, object>>("促销信息", p => p.OrderProduct.promotionDesc));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowOrderProductModel, object>>("是否赠品", p => p.IsGift));
            }


            if (!string.IsNullOrEmpty(OrderDetail?.orderNo))
            {
                // The title combines the status display text with the order number. For example, a
                // status value "X" and order "123" give "X订单【123】商品列表".
                return string.Format("{0}订单【{1}】商品列表", CurrentStatus.Value, OrderDetail?.orderNo);
            }
            else
            {
                return "订单商品列表";
            }
        }

        //重置状态
        protected override void OnResetData()
        {
            // Dereferences OrderDetail without a null check, so it relies on LoadProducts having
            // assigned a result first.
            Set(() => PayType, ref _payType, OrderDetail.payType);
            Set(() => PrintStatus, ref _printStatus, OrderDetail.printStatus);
            // The dealer's sales address is preferred, and the order's own address is used only
            // when that one is null or empty.
            Set(() => Address, ref _address, !string.IsNullOrEmpty(OrderDetail.dealerSalerAddress) ? OrderDetail.dealerSalerAddress : OrderDetail.address);
            Set(() => DeliverMan, ref _deliverMan, CreateInfo(OrderDetail.deliverMan, OrderDetail.deliverManMobile));

            Set(() => SrInfo, ref _srInfo, CreateInfo(OrderDetail.srName, OrderDetail.srMobile));
            Set(() => StoreInfo, ref _storeInfo, CreateInfo(OrderDetail.salerPoiName, OrderDetail.salerPoiTel));

            // Only rows flagged DataChanged are asked to reset, so rows the user did not edit are
            // left untouched.
            foreach (var item in ShowList.Where(p => p.DataChanged))
            {
                item.ResetData();
            }
        }

        //是否可以对订单进行修改
        private void SetButtonVisible()
        {
            // Status key "1" allows confirm or cancel only. Key "9" allows receipt only, and only
            // when OrderDetail's payStatus equals "已支付". Every other status, including a default
            // pair with a null key, disables both.
            if (CurrentStatus.Key == "1")
            {
                IsWaittingConfirm = true;
                IsWaittingReceive = false;
            }
            else if (CurrentStatus.Key == "9" && OrderDetail?.payStatus == "已支付")
            {
                IsWaittingConfirm = false;
                IsWaittingReceive = true;
            }
            else
            {
                IsWaittingConfirm = false;
                IsWaittingReceive = false;
            }
        }

        //组装姓名和电话信息
        private string CreateInfo(string name, string mobile)
        {
            // Combines a name and a phone number into one label. "Li" and "138" give "Li(138)", a
            // lone name or a lone phone number is returned as it is, and two empty values give an
            // empty string.
            string info = string.Empty;
            bool bName = !string.IsNullOrEmpty(name);
            bool bMobile = !string.IsNullOrEmpty(mobile);
            if (bName && bMobile)
            {
                info = string.Format("{0}({1})", name, mobile);
            }
            else if (bName)
            {
                info = name;
            }
            else if (bMobile)
            {
                info = mobile;
            }
            return info;
        }
        #endregion
        private void LoadProducts()
        {
            lock (SynObject)
            {
                try
                {
                    string orgId = null;
                    // Reads the id, orgId, status and last-order flag from the selected entry.
                    // Assigning CurrentStatus here runs SetButtonVisible against the previous
                    // OrderDetail until the response arrives.
                    if (Orders != null && Orders.Count > CurrentNumber)
                    {
                        this.currentOrderId = Orders[CurrentNumber].OrderItem?.orderId;
                        orgId = Orders[CurrentNumber].OrderItem?.orgId;

                        CurrentStatus = Orders[CurrentNumber].OrderStatus;
                        CanLoadNextOrder = !Orders[CurrentNumber].IsLast;
                    }

                    // The grid is emptied on the UI thread before the request, so stale products
                    // are not shown while loading.
                    CommonHelper.InvokeOnUI(() =>
                    {
                        ShowList.Clear();
                    });
                    LoadingStatus = LoadingStatusType.Loading;
                    // The second argument is passed as null, and orgId stays null when Orders does
                    // not cover CurrentNumber.
                    OrderManager.GetOrderProductsNew(currentOrderId, null, orgId, (bSucc, msg, result) =>
                    {
                        if (bSucc)
                        {
                            // An empty or null result still marks loading as Loaded, but it leaves
                            // ShowList empty and keeps the previous OrderDetail and header values.
                            if (result != null && result?.Count > 0)
                            {
                                bool bDataChanged = false;
                                bool bRealChange = false;

                                // Only the first returned detail is used. Its status then replaces
                                // the list status, and FirstOrDefault yields a pair with a null
                                // key when no dictionary entry matches, which disables both action
                                // buttons.
                                OrderDetail = result.First();
                                if (!string.IsNullOrEmpty(OrderDetail?.orderStatus))
                                {
                                    CurrentStatus = OrderStatusList.Where(p => p.Key == OrderDetail.orderStatus).FirstOrDefault();
                                }

                                ObservableCollection<ShowOrderProductModel> collection = new ObservableCollection<ShowOrderProductModel>();

                                if (OrderDetail.orderItems != null)
                                {
                                    int count = OrderDetail.orderItems.Length;
                                    for (int i = 0; i < count; i++)
                                    {
                                        // Rows are numbered from 1 in response order; that number
                                        // is what the export writes in the 序号 column.
                                        collection.Add(new ShowOrderProductModel(OrderDetail.orderItems[i], i + 1, false, bDataChanged, bRealChange));
                                    }
                                    // All items of the order arrive in one response, so the grid's
                                    // paging is fixed at a single page holding every row.
                                    CurrentPagination.VisibleCount = CurrentPagination.TotalCount = count;
                                }
                                CurrentPagination.TotalPage = 1;
                                ShowList = collection;
                                // Header fields are refreshed only after ShowList is replaced, so
                                // OnResetData resets the new rows, not the old ones.
                                OnResetData();
                            }
                            LoadingStatus = LoadingStatusType.Loaded;
                        }
                        else
                        {
                            LoadingStatus = LoadingStatusType.Error;
                            DialogService.ShowMessage(msg, "提示");
                        }
                    });
                }
                catch (Exception ex)
                {
                    // Only exceptions raised while starting the request are caught here; the
                    // result callback handles a failed response by showing its message.
                    Logger.LogException("LoadProducts Error:", ex);
                }
            }
        }

        private void LoadOrders()
        {
            // Uses the saved filter with PageNumber already advanced by NextPage.
            OrderManager.GetOrdersForTypeNew(OrderFilter, OrderPagination, onSuccess =>
             {
                 ObservableCollection<ShowOrderModel> tempOrders = new ObservableCollection<ShowOrderModel>();
                 // The response rows replace Orders entirely, so CurrentNumber (reset to 0 by
                 // NextPage) now points to the first order of the new page.
                 foreach (var item in onSuccess.data)
                 {
                     tempOrders.Add(new ShowOrderModel(item));
                 }
                 Orders = tempOrders;

                 if (onSuccess.data.Length > 0)//说明加载了新的订单列表
                 {
                     // Marks the end of all results. For example, page 3 with size 20 and 55 rows
                     // total gives 60 >= 55, so the last order on the page gets IsLast, and
                     // LoadProducts disables the next button once it is reached.
                     if (onSuccess.pageNo * onSuccess.pageSize >= onSuccess.totalRows)
                     {
                         Orders.LastOrDefault().IsLast = true;
                     }
                     // An empty page skips this call, which leaves Orders empty, the old products
                     // gone from view only if already cleared, and the next button disabled.
                     LoadProducts();
                 }

             }, onFailed =>
              {
                  // On failure Orders is left as it was, but PageNumber has already been
                  // incremented by NextPage.
                  LoadingStatus = LoadingStatusType.Error;
                  DialogService.ShowMessage(onFailed, "提示");
              });
        }
    }
}
