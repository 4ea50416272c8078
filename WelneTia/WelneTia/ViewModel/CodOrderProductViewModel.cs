/*
 * Shows one delivery order's product lines in a grid, lets the user edit quantities and the
 * address, and runs the confirm, close, cancel, print and chat actions on that order. OnInit reads
 * DeliverContext.Info to choose how the order is found: a list of order ids, a page of orders with
 * a filter, or a bare order number string. OnLoaded then calls LoadProducts, which fetches the
 * detail, rebuilds ShowList and assigns CurrentStatus, whose setter recomputes the Can* flags.
 * Edits set haveChange through OnSaveChanges, and GoBack, NextPage and OrderSaveCmd then route
 * through ConfirmSaveOrder, which asks the user before SaveOrder submits anything. NextPage walks
 * OrderNoList or the Orders page and calls LoadOrders for the next page once the current one is
 * used up.
 */
#region namespace
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Common;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Global.Extension;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Module.IM.Contact;
using QuavoTor.Module.IM;
using QuavoTor.Module.IM.Msg;
using QuavoTor.Service;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;
#endregion

namespace WelneTia.ViewModel
{
    #region 仓储员配送订单商品
    /// <summary>
    /// 仓储员配送订单商品
    /// </summary>
    public class CodOrderProductViewModel : BaseDataGridViewModel<ShowOrderProductModel>
    {
        #region 构造
        /// <summary>
        /// 构造
        /// </summary>
        public CodOrderProductViewModel()
        {
            // The constructor points ConfirmCmd at the same instance as OrderConfirmCmd, so a
            // binding to either one opens the delivery options popup.
            if(IsInDesignModeStatic){}
            // 回车与点击确认按钮相同
            ConfirmCmd = OrderConfirmCmd;
        }
        #endregion

        #region Property

        /// <summary>
        /// Key and display-text pairs filled lazily by the OrderStatusList getter; LoadProducts
        /// uses them to map OrderDetail.orderStatus to CurrentStatus.
        /// </summary>
        private List<KeyValuePair<string, string>> _orderStatusList;

        private KeyValuePair<string,string> _currentStatus;

        /// <summary>
        /// 当前订单状态
        /// </summary>
        public KeyValuePair<string,string> CurrentStatus
        {
            get { return _currentStatus;}
            // The flag logic runs after Set whether or not the value changed, so assigning the
            // same status again still recomputes every action flag.
            set
            {
                Set(()=>CurrentStatus,ref _currentStatus,value);

                #region 修复订单状态提示错误展示 Bug 5466 加载完数据再显示操作按钮
                // Each assignment first resets CanConfirmOrder and OperationVisble, then the key
                // picks the branch. Key "1" allows confirm and cancel. Key "6" with no arrivalDate
                // allows reconfirm and cancel. Key "6" with an arrivalDate allows only close and
                // hides operations. Any other key clears everything and hides operations. Printing
                // is allowed for keys "6", "9" and "7" whatever the branch.
                CanConfirmOrder = false;
                OperationVisble = true;
                CanPrintOrder = value.Key == "6" || value.Key == "9" || value.Key == "7";
                if (value.Key=="1")
                {
                    CanConfirmOrder = true;
                    CanReconfirm = false;
                    CanCloseOrder = false;
                    //可取消订单
                    CanCancelcelOrder = true;
                }
                else if (value.Key == "6")
                {
                    // LoadProducts may set the status from Orders before the fetch, while
                    // OrderDetail still holds the previous order. The second assignment after the
                    // fetch recomputes this check against the new detail.
                    if (string.IsNullOrEmpty(OrderDetail?.arrivalDate))
                    {
                        CanConfirmOrder = false;

                        //可重新确认
                        CanReconfirm = true;

                        //可取消订单
                        CanCancelcelOrder = true;

                        CanCloseOrder = false;
                    }
                    else
                    {
                        CanConfirmOrder = false;

                        //可重新确认
                        CanReconfirm = false;

                        //可取消订单
                        CanCancelcelOrder = false;

                        CanCloseOrder = true;
                        // Hiding operations also blocks editing, because OrderEditCmd only turns
                        // IsEditing on while OperationVisble is true.
                        OperationVisble = false;
                    }
                }
                else
                {
                    // This also covers a default pair with a null Key, which LoadProducts gets
                    // when the detail's status is not in OrderStatusList.
                    CanConfirmOrder = false;

                    //可重新确认
                    CanReconfirm = false;

                    //可取消订单
                    CanCancelcelOrder = false;

                    CanCloseOrder = false;

                    OperationVisble = false;

                }
                #endregion
            }
        }

        /// <summary>
        /// The page of orders in paging mode, indexed by CurrentNumber; it comes from the context
        /// in OnInit or is replaced by LoadOrders.
        /// </summary>
        private ObservableCollection<ShowOrderModel> _orders;
        public ObservableCollection<ShowOrderModel> Orders
        {
            get{ return _orders;}
            set
            {
                Set(()=>Orders,ref _orders,value);
            }
        }

        /// <summary>
        /// Loaded on first read from the common dictionary "orderStatus". If that returns null, the
        /// next read asks again.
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
                Set(()=>OrderStatusList,ref _orderStatusList,value);
            }
        }

        /// <summary>
        /// Set by LoadProducts when orderSource equals "HDHTHD", compared without regard to case.
        /// </summary>
        private bool _isDhhOrder;
        public bool IsDhhOrder
        {
            get { return _isDhhOrder; }
            set { Set(() => IsDhhOrder, ref _isDhhOrder, value); }
        }

        private bool _isShowContactStore;

        /// <summary>
        /// 是否展示联系门店
        /// </summary>
        public bool IsShowContactStore
        {
            get { return _isShowContactStore; }
            set
            { Set(() => IsShowContactStore, ref _isShowContactStore, value); }
        }

        /// <summary>
        /// Cleared while a cancel request is in flight so it cannot be sent twice, and restored if
        /// the request fails.
        /// </summary>
        private bool _canCancelOrder;

        /// <summary>
        /// 取消订单
        /// </summary>
        public bool CanCancelcelOrder
        {
            get { return _canCancelOrder; }
            set { Set(() => CanCancelcelOrder, ref _canCancelOrder, value); }
        }

        /// <summary>
        /// Cleared while the close request runs and set again only on failure.
        /// </summary>
        private bool _canCloseOrder;

        /// <summary>
        /// 关闭订单
        /// </summary>
        public bool CanCloseOrder
        {
            get { return _canCloseOrder; }
            set { Set(() => CanCloseOrder, ref _canCloseOrder, value); }
        }

        /// <summary>
        /// True only for status key "1". OrderConfirmCmd uses it to decide whether to call
        /// UpdateOrderStatus after the popup.
        /// </summary>
        private bool _canConfirmOrder;

        /// <summary>
        /// 确认订单
        /// </summary>
        public bool CanConfirmOrder
        {
            get { return _canConfirmOrder; }
            set { Set(() => CanConfirmOrder, ref _canConfirmOrder, value); }
        }

        private bool _canReconfirm;

        /// <summary>
        /// 重新确认
        /// </summary>
        public bool CanReconfirm
        {
            get { return _canReconfirm; }
            set { Set(() => CanReconfirm, ref _canReconfirm, value); }
        }

        /// <summary>
        /// Set by OnInit in id-list mode, from IsLast of the current row in paging mode, and to
        /// false when the order was opened by number.
        /// </summary>
        private bool _canLoadNextOrder;

        /// <summary>
        /// 加载下一单
        /// </summary>
        public bool CanLoadNextOrder
        {
            get { return _canLoadNextOrder; }
            set { Set(() => CanLoadNextOrder, ref _canLoadNextOrder, value); }
        }

        private bool _canPrintOrder;
        /// <summary>
        /// 打印
        /// </summary>
        public bool CanPrintOrder
        {
            get { return _canPrintOrder; }
            set { Set(() => CanPrintOrder, ref _canPrintOrder, value); }
        }

        private string _address;

        public string Address
        {
            get { return _address; }
            // Any write through this property, such as a user edit bound to it, marks the order as
            // changed. OnResetData writes _address through Set directly so that reloading does not
            // raise haveChange.
            set
            {
                Set(() => Address, ref _address, value);
                OnSaveChanges();
            }
        }

        /// <summary>
        /// Set in OnInit when the context has no filter. LoadProducts then skips reading from
        /// Orders and keeps currentOrderId as given.
        /// </summary>
        private bool _isCheckSheet;
        /// <summary>
        /// true 表单模式 false 分页模式
        /// </summary>
        public bool IsCheckSheet
        {
            get { return _isCheckSheet; }
            set { Set(() => IsCheckSheet, ref _isCheckSheet, value); }
        }

        private bool _isHimChat;

        public bool IsHimChat
        {
            get { return _isHimChat; }
            set { Set(()=>IsHimChat,ref _isHimChat,value); }
        }


        /// <summary>
        /// Starts true. Each ShowOrderProductModel also receives this value when LoadProducts
        /// creates it.
        /// </summary>
        private bool _operationVisble=true;
        /// <summary>
        /// 确认订单，订单取消，订单关闭的可见性
        /// </summary>
        public bool OperationVisble
        {
            get { return _operationVisble; }
            set { Set(()=>OperationVisble,ref _operationVisble,value); }
        }

        private bool _isEditing;
        public bool IsEditing
        {
            get { return _isEditing; }
            // The mode is pushed to every row except those marked RowReadyOnly; a null ShowList is
            // skipped.
            set
            {
                Set(() => IsEditing, ref _isEditing, value);
                ShowList?.ForEach(
                    s =>
                    {
                        if (!s.RowReadyOnly)
                        {
                            s.IsEditing = value;
                        }
                    });
            }
        }

        /// <summary>
        /// The first element returned by GetOrderProductsNew. It supplies the header fields and the
        /// status, and every command reads the order id and number from it.
        /// </summary>
        private R917 _orderDetail;

        public R917 OrderDetail
        {
            get { return _orderDetail; }
            set { Set(() => OrderDetail, ref _orderDetail, value); }
        }

        private string _payType;

        public string PayType
        {
            get { return _payType; }
            set { Set(() => PayType, ref _payType, value); }
        }

        private string _printStatus;

        public string PrintStatus
        {
            get { return _printStatus; }
            set { Set(() => PrintStatus, ref _printStatus, value); }
        }


        private string _srInfo;

        public string SrInfo
        {
            get { return _srInfo; }
            set { Set(() => SrInfo, ref _srInfo, value); }
        }

        private string _storeInfo;

        public string StoreInfo
        {
            get { return _storeInfo; }
            set { Set(() => StoreInfo, ref _storeInfo, value); }
        }



        private string _postman;

        public string Postman
        {
            get { return _postman; }
            set { Set(() => Postman, ref _postman, value); }
        }

        private string _deliverMan;

        public string DeliverMan
        {
            get { return _deliverMan; }
            set { Set(() => DeliverMan, ref _deliverMan, value); }
        }

        /// <summary>
        /// Set by OnSaveChanges and cleared by CancelSaveCmd and ConfirmSaveOrder. While it is
        /// true, GoBack and NextPage show the save prompt instead of navigating.
        /// </summary>
        private bool haveChange;

        #endregion 

        #region 命令及方法
        private RelayCommand _openHIMCmd;

        /// <summary>
        /// 打开HIM
        /// </summary>
        public RelayCommand OpenHIMCmd
        {
            get
            {
                // Stops with a message when the order has no huiChatId. Otherwise it sends a
                // summary: GoodsTypes is the row count and GoodsCount is the sum of Quantity, so
                // rows with quantities 2, 1 and 5 give "3" and "8". Any exception is logged and
                // not shown to the user.
                return _openHIMCmd ?? (_openHIMCmd = new RelayCommand(() =>
                {
                    try
                    {
                        if (string.IsNullOrEmpty(OrderDetail?.huiChatId))
                        {
                            DialogService.ShowMessage("门店尚未加入惠聊！", "提示");
                            return;
                        }
                        var orderData = new OrderData()
                        {
                            OrderId = OrderDetail.orderNo,
                            GoodsTypes = ShowList.Count.ToString(),
                            GoodsCount = ShowList.Sum(p => p.Quantity).ToString(),
                            TotalPrice = OrderDetail.otherTotal,
                        };
                        ViewModelLocator.Common.ToHIM(new P2pContact(OrderDetail.huiChatId), orderData);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogException("OpenHIMCmd Error:", ex);
                    }
                }));
            }
        }

        /// <summary>
        /// Assigned once in the constructor; the setter raises change notification so bindings pick
        /// up the instance.
        /// </summary>
        private RelayCommand _confirmCmd;
        public RelayCommand ConfirmCmd
        {
            get { return _confirmCmd; }
            set { Set(()=>ConfirmCmd,ref _confirmCmd,value); }
        }

        private RelayCommand _goBack;

        /// <summary>
        /// 返回
        /// </summary>
        public RelayCommand GoBack
        {
            get
            {
                return _goBack ?? (_goBack = new RelayCommand(
                                        () =>
                                        {
                                            // Runs on the UI thread. With pending changes it only
                                            // shows the save prompt; ConfirmSaveOrder does not
                                            // navigate, so the user must press back again
                                            // afterwards.
                                            CommonHelper.InvokeOnUI(() =>
                                            {
                                                if (haveChange)
                                                {
                                                    ConfirmSaveOrder();
                                                }
                                                else
                                                {
                                                    IsEditing = false;
                                                    ViewModelLocator.Common.HomeInnerPageService.GoBack();
                                                }
                                            });
                                        }));
            }
        }

        private RelayCommand _nextPage;

        public RelayCommand NextPage
        {
            get
            {
                // Pending changes first go through the save prompt, and the move happens on a
                // later press. Otherwise it leaves edit mode and advances by one of two modes.
                return _nextPage ?? (_nextPage = new RelayCommand(() =>
                    {
                        try
                        {
                            if (haveChange)
                            {
                                ConfirmSaveOrder();
                            }
                            else
                            {
                                IsEditing = false;
                                // Id-list mode: for the list [a, b, c] with current b, the index
                                // is 1 and 3 > 2, so c loads. At c the index is 2 and 3 > 2 + 1 is
                                // false, so CanLoadNextOrder turns off. An id that is not in the
                                // list gives index -1, which moves to the first element.
                                if (OrderNoList?.Count > 0)
                                {
                                    var index = OrderNoList.IndexOf(currentOrderId);
                                    if (OrderNoList.Count > index + 1)
                                    {
                                        currentOrderId = OrderNoList[index + 1];
                                        LoadProducts();
                                    }
                                    else
                                    {
                                        CanLoadNextOrder = false;
                                    }
                                    return;
                                }
                                // Paging mode: with 20 orders and CurrentNumber 19, 19 + 1 == 20,
                                // so the next page is requested from index 0. LoadOrders replaces
                                // Orders and calls LoadProducts, which sets CanLoadNextOrder again
                                // from IsLast.
                                if (CurrentNumber + 1 == Orders.Count)
                                {
                                    CurrentNumber = 0;
                                    CanLoadNextOrder = false;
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
        /// Static, so one lock is shared by every instance of this view model and LoadProducts
        /// bodies run one at a time.
        /// </summary>
        private readonly static object SynObject = new object();
        /// <summary>
        /// 加载订单商品
        /// </summary>
        private void LoadProducts()
        {
            lock (SynObject)
            {
                try
                {
                    // In paging mode the order id, status and next-order flag come from
                    // Orders[CurrentNumber]. The Count check keeps an out-of-range index from
                    // being read; otherwise currentOrderId set by OnInit or NextPage is used as
                    // is.
                    if (!IsCheckSheet && Orders != null && Orders.Count > CurrentNumber)
                    {
                        currentOrderId = Orders[CurrentNumber].OrderItem?.orderId;
                        CurrentStatus = Orders[CurrentNumber].OrderStatus;
                        CanLoadNextOrder = !Orders[CurrentNumber].IsLast;
                    }
                    // Rows are cleared on the UI thread before the request, so the grid is empty
                    // while loading or after a failure.
                    CommonHelper.InvokeOnUI(() => { ShowList.Clear(); });
                    LoadingStatus = LoadingStatusType.Loading;
                    // Both the id and the number are passed; when the page was opened by order
                    // number, the id is still empty, and in the other modes the number is.
                    OrderManager.GetOrderProductsNew(currentOrderId, currentOrderNo, null,
                        (bSucc, msg, result) =>
                        {
                            if (bSucc)
                            {
                                // An empty result leaves ShowList cleared and still ends in the
                                // Loaded state.
                                if (result != null && result?.Count > 0)
                                {
                                    var allflag = false;
                                    var centerflag = false;
                                    OrderDetail = result.First();
                                    if (!string.IsNullOrEmpty(OrderDetail?.orderStatus))
                                    {
                                        // FirstOrDefault returns a default pair with a null Key
                                        // when no entry matches, and the setter then hides all
                                        // operations.
                                        CurrentStatus = OrderStatusList
                                            .Where(p => p.Key == OrderDetail.orderStatus)
                                            .FirstOrDefault();
                                    }
                                    var ret = new ObservableCollection<ShowOrderProductModel>();
                                    if (OrderDetail.orderItems != null)
                                    {
                                        var length = OrderDetail.orderItems.Length;
                                        for (var i = 0; i < length; i++)
                                        {
                                            // Rows are numbered from 1. Both flags are always
                                            // false here, and OperationVisble has just been
                                            // recomputed from the fresh status.
                                            ret.Add(new ShowOrderProductModel(OrderDetail.orderItems[i], i + 1, OperationVisble, allflag, centerflag));
                                        }
                                        // All rows live on a single page, so visible count, total
                                        // count and page count describe the whole order.
                                        CurrentPagination.VisibleCount = CurrentPagination.TotalCount = length;
                                    }
                                    CurrentPagination.TotalPage = 1;
                                    ShowList = ret;
                                    // Copies header fields from the new OrderDetail and reverts
                                    // any rows still marked as changed.
                                    OnResetData();
                                    if (OrderDetail.orderSource != null && OrderDetail.orderSource.ToLower().Equals("HDHTHD".ToLower()))
                                    {
                                        IsDhhOrder = true;
                                    }
                                    else
                                    {
                                        IsDhhOrder = false;
                                    }
                                    // False whenever BaseManager.IsDst is set. Otherwise it is
                                    // true only when the source is neither "dst" nor "vtc" and
                                    // IsVtc is false. A null orderSource compares unequal to both
                                    // strings, so it depends only on IsVtc.
                                    IsShowContactStore = !BaseManager.IsDst
                                        ? (OrderDetail?.orderSource?.ToLower() != "dst" && !BaseManager.IsVtc &&
                                           OrderDetail?.orderSource?.ToLower() != "vtc")
                                        : false;
                                }
                                LoadingStatus = LoadingStatusType.Loaded;
                            }
                            else
                            {
                                // The error state and the server message are shown; ShowList stays
                                // empty from the earlier clear.
                                LoadingStatus = LoadingStatusType.Error;
                                DialogService.ShowMessage(msg, "提示");
                            }
                        });
                }
                catch (Exception ex)
                {
                    Logger.LogException("LoadProducts Error:", ex);
                }
            }
        }

        /// <summary>
        /// Copied from the list page's pagination in OnInit; NextPage increments PageNumber before
        /// LoadOrders.
        /// </summary>
        private QuavoTor.Service.Pagination.PaginationParam OrderPagination = new QuavoTor.Service.Pagination.PaginationParam();

        /// <summary>
        /// Holds the order id to fetch in LoadProducts. It is set from the context, from
        /// OrderNoList, or from the current Orders row.
        /// </summary>
        private string currentOrderId = string.Empty;
        /// <summary>
        /// Set only when the context is a plain string; otherwise it stays empty.
        /// </summary>
        private string currentOrderNo = string.Empty;
        /// <summary>
        /// Zero-based index into Orders for paging mode.
        /// </summary>
        private int CurrentNumber;
        /// <summary>
        /// Non-empty only in id-list mode; NextPage checks it first to choose that mode.
        /// </summary>
        private List<string> OrderNoList = new List<string>();
        /// <summary>
        /// Null means sheet mode; otherwise it is passed to GetOrdersForTypeNew for the next page.
        /// </summary>
        private ShowOrderFilterModel OrderFilter;
        /// <summary>
        /// 加载订单数据
        /// </summary>
        private void LoadOrders()
        {
            // Replaces Orders with the new page and then loads its first order. Failure sets the
            // error state and shows the message.
            OrderManager.GetOrdersForTypeNew(OrderFilter,OrderPagination, onSuccess =>
            {
                var ret = new ObservableCollection<ShowOrderModel>();
                foreach(var item in onSuccess.data)
                {
                    ret.Add(new ShowOrderModel(item));
                }
                Orders = ret;
                
                if (onSuccess.data.Length != 0)
                {
                    // For example, pageNo 3, pageSize 20 and totalRows 55 give 60 >= 55, so the
                    // last row is flagged and NextPage cannot go past it.
                    if (onSuccess.pageNo * onSuccess.pageSize >= onSuccess.totalRows)     //返回是最后一页
                    {
                        Orders.LastOrDefault().IsLast = true;
                    }
                    // Products load only when the page has rows; an empty page loads nothing.
                    LoadProducts();
                }
            },
            onFailed =>
            {
                LoadingStatus = LoadingStatusType.Error;
                DialogService.ShowMessage(onFailed, "提示");
            });

        }

        /// <summary>
        /// 允许编辑状态
        /// </summary>
        private RelayCommand _orderEditCmd;
        public RelayCommand OrderEditCmd
        {
            get
            {
                // Edit mode can only be entered while operations are visible, which the
                // CurrentStatus setter limits to keys "1" and "6" with no arrivalDate.
                return _orderEditCmd ?? (_orderEditCmd = new RelayCommand(() =>
                 {
                     if (OperationVisble)
                     {
                         IsEditing = true;
                     }
                 }));
            }
        }

        private RelayCommand _cancelSaveCmd;
        public RelayCommand CancelSaveCmd
        {
            get
            {
                // OrderDetail still holds the loaded values, so OnResetData restores the header
                // fields and changed rows from it.
                return _cancelSaveCmd ?? (_cancelSaveCmd = new RelayCommand(() =>
                {
                    //重绑修改过的数据
                    if (OrderDetail != null)
                    {
                        OnResetData();
                    }
                    haveChange = false;
                    IsEditing = false;
                }));
            }
        }

        private RelayCommand _orderSaveCmd;
        public RelayCommand OrderSaveCmd
        {
            get { return _orderSaveCmd ?? (_orderSaveCmd = new RelayCommand(() =>{
                // Does nothing until an order with an id is loaded; otherwise it goes through the
                // same save prompt as navigation.
                if (!string.IsNullOrEmpty(OrderDetail?.orderId))
                {
                    ConfirmSaveOrder();
                }
            })
                ); }
        }

        private RelayCommand _orderConfirmCmd;

        public RelayCommand OrderConfirmCmd
        {
            get
            {
                return _orderConfirmCmd ?? (_orderConfirmCmd = new RelayCommand(
                                              () =>
                                              {
                                                  // On OK in the DeliverOptionsPage popup, it updates
                                                  // the status only when CanConfirmOrder is true (key
                                                  // "1") and then goes back through GoBack. GoBack
                                                  // marshals to the UI thread and may show the save
                                                  // prompt instead if changes are pending.
                                                  if (!string.IsNullOrEmpty(OrderDetail?.orderId))
                                                  {
                                                      DialogService.ShowPopPage("DeliverOptionsPage", DialogType.OkCancle, new DeliverModel()
                                                      {
                                                          DiaLogService = DialogService,
                                                          Info = OrderDetail
                                                      })?.ContinueWith(arg =>
                                                     {
                                                         if (arg.Result)
                                                         {
                                                             if (CanConfirmOrder)
                                                             {
                                                                 ViewModelLocator.Common.UpdateOrderStatus(null);
                                                             }
                                                             GoBack.Execute(null);
                                                         }
                                                     });
                                                  }
                                              }));
            }
        }

        private RelayCommand _closeOrderCmd;

        public RelayCommand CloseOrderCmd
        {
            get
            {
                return _closeOrderCmd ?? (_closeOrderCmd = new RelayCommand(() =>
                {
                    // After the OK/cancel prompt, the button is disabled while CloseOrder runs. On
                    // success it shows a message and goes back; on failure it shows the reason and
                    // enables the button again.
                    if (!string.IsNullOrEmpty(OrderDetail?.orderId))
                    {
                        DialogService.ShowMessageOkCancel(string.Format("关闭该订单：{0}？", OrderDetail.orderNo), "提示",
                            "确认", "取消").ContinueOnUI(ok =>
                            {
                                if (ok)
                                {
                                    CanCloseOrder = false;
                                    OrderManager.CloseOrder(OrderDetail.orderNo, (re, msg) =>
                                    {
                                        if (re)
                                        {
                                            DialogService.ShowMessage("订单已关闭！", "提示");
                                            GoBack.Execute(null);

                                        }
                                        else
                                        {
                                            DialogService.ShowMessage(string.Format("订单关闭失败，{0}！", msg), "提示");
                                            CanCloseOrder = true;
                                        }
                                    });
                                }
                            });
                    }
                }));
            }
        }

        private RelayCommand _CancelOrderCmd;

        public RelayCommand CancelOrderCmd
        {
            get
            {
                return _CancelOrderCmd ?? (_CancelOrderCmd = new RelayCommand(() =>
                {
                    // Same flow as CloseOrderCmd, but it calls CancelOrder and toggles
                    // CanCancelcelOrder.
                    if (!string.IsNullOrEmpty(OrderDetail?.orderId))
                    {
                        DialogService.ShowMessageOkCancel(string.Format("取消该订单：{0}？", OrderDetail.orderNo), "提示",
                            "确认", "取消").ContinueOnUI(ok =>
                            {
                                if (ok)
                                {
                                    CanCancelcelOrder = false;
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
                                            CanCancelcelOrder = true;
                                        }
                                    });
                                }
                            });
                    }
                }));
            }
        }


        private RelayCommand _printCmd;

        /// <summary>
        /// 打印
        /// </summary>
        public RelayCommand PrintCmd
        {
            get
            {
                return _printCmd ?? (_printCmd = new RelayCommand(() =>
                {
                    // Registers a "PrintOnlineOrder" completion callback that reloads the data
                    // once printing finishes, then opens the print-type popup with the order id.
                    if (!string.IsNullOrEmpty(OrderDetail?.orderId))
                    {
                        var action = new DeliverPrintActionModel();
                        action.PrinComplatedAction.Add("PrintOnlineOrder", (result) =>
                        {
                            LoadDataForPagination();
                        });
                        action.Info = OrderDetail.orderId;
                        DialogService.ShowPopPage("SelectPrintDataTypePage", DialogType.OkCancle, action);
                    }
                }));
            }
        }

        #endregion

        #region OnInit OnLoaded

        protected override void OnInit()
        {
            base.OnInit();
            // A DeliverOrderModel selects id-list or paging/sheet mode; a plain string is taken as
            // an order number.
            if (DeliverContext.Info is DeliverOrderModel)
            {
                var orders = DeliverContext.Info as DeliverOrderModel;
                // Id-list mode returns early, so Orders, the filter and pagination stay unset and
                // NextPage walks the id list only.
                if (orders.OrderNoList?.Count > 0)
                {
                    currentOrderId = orders.OrderNoList[orders.Index];
                    OrderNoList = orders.OrderNoList;
                    // With 5 ids, Index 4 is the last one, so there is no next order; Index 3
                    // leaves it enabled.
                    if (orders.Index >= OrderNoList.Count - 1)
                    {
                        CanLoadNextOrder = false;
                    }
                    else
                    {
                        CanLoadNextOrder = true;
                    }
                    return;
                }
                CurrentNumber = orders.Index;
                OrderFilter = orders.Filter;
                currentOrderId = orders.OrderId;
                // Without a filter there is no page to fetch, so the view becomes a single-sheet
                // view with operations hidden.
                if (OrderFilter == null)
                {
                    IsCheckSheet = true;
                    OperationVisble = false;
                }
                else
                {
                    OrderPagination.PageCount = orders.CurrentPagination.PageCount;
                    OrderPagination.PageNumber = orders.CurrentPagination.PageNumber;
                    OrderPagination.TotalCount = orders.CurrentPagination.TotalCount;
                }
                Orders = orders.Orders;
            }
            else if (DeliverContext.Info is string)
            {
                // Only the order number is known, so LoadProducts fetches by number and there is
                // no next order.
                currentOrderNo = DeliverContext.Info.ToString();
                CanLoadNextOrder = false;
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // The first fetch happens on load and not in OnInit, after the context has been read.
            LoadProducts();
        }

        #endregion

        #region 导出模版

        /// <summary>
        /// 导出
        /// </summary>
        /// <returns></returns>
        protected override string ExportFieldMapping()
        {
            // The Count check builds the column map only once, so repeated exports do not add
            // duplicate columns. The return value is the export title.
            base.ExportFieldMapping();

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
                // The title joins the status display text and the order number, for example status
                // text S and order 123 give "S订单【123】商品列表".
                return $"{CurrentStatus.Value}订单【{OrderDetail?.orderNo}】商品列表";
            }
            else
            {
                return "订单商品列表";
            }
        }

        #endregion

        #region OnResetData

        /// <summary>
        /// 编辑列表提示OnResetData
        /// </summary>
        protected override void OnResetData()
        {
            #region 列表赋值

            // Writes backing fields through Set and not through the properties, so the Address
            // setter's OnSaveChanges is skipped and haveChange stays as it is. A non-empty
            // dealerSalerAddress takes priority over address. OrderDetail must not be null here.
            Set(() => PayType, ref _payType, OrderDetail.payType);
            Set(() => PrintStatus, ref _printStatus, OrderDetail.printStatus);
            Set(() => Address, ref _address, !string.IsNullOrEmpty(OrderDetail.dealerSalerAddress) ? OrderDetail.dealerSalerAddress : OrderDetail.address);

            Set(() => DeliverMan, ref _deliverMan, CreateInfo(OrderDetail.deliverMan, OrderDetail.deliverManMobile));
            Set(() => SrInfo, ref _srInfo, CreateInfo(OrderDetail.srName, OrderDetail.srMobile));
            Set(() => StoreInfo, ref _storeInfo, CreateInfo(OrderDetail.salerPoiName, OrderDetail.salerPoiTel));
            Set(() => Postman, ref _postman, CreateInfo(OrderDetail.pstName, OrderDetail.pstMobile));


            #endregion

            #region 仓储员直接数据刷新

            // Only rows the user changed are reverted, using each row's own ResetData.
            foreach (var item in ShowList.Where(p=>p.DataChanged))
            {
                item.ResetData();
            }

            #endregion
        }
        #region CreateInfo
        /// <summary>
        /// 创建信息  姓名(手机号)
        /// </summary>
        /// <param name="name"></param>
        /// <param name="mobile"></param>
        /// <returns></returns>
        private string CreateInfo(string name, string mobile)
        {
            // "A" and "B" give "A(B)"; a name alone or a mobile alone is returned as is, and two
            // empty values give an empty string.
            var ret = string.Empty;
            var n = !string.IsNullOrEmpty(name);
            var m = !string.IsNullOrEmpty(mobile);
            if (n && m)
            {
                ret = $"{name}({mobile})";
            }
            else if (n)
            {
                ret = name;
            }
            else if (m)
            {
                ret = mobile;
            }
            return ret;

        }
        #endregion

        #endregion

        #region OnSaveChanges

        /// <summary>
        /// 编辑列表OnSaveChanges
        /// </summary>
        protected override void OnSaveChanges()
        {
            // Any grid edit reported by the base class, or any Address write, marks the order so
            // navigation asks to save.
            haveChange = true;
        }

        #region ConfirmSaveOrder
        /// <summary>
        /// 确认保存订单
        /// </summary>
        private void ConfirmSaveOrder()
        {
            // The answer is handled on the UI thread. Saving or declining both clear haveChange
            // and leave edit mode, except on the empty-address path.
            DialogService.ShowMessageOkCancel("是否保存当前编辑的订单？", "提醒", "保存", "取消").ContinueWith(arg =>
            {
                CommonHelper.InvokeOnUI(() =>
                {

                    if (arg.Result)
                    {
                        // The address is trimmed before the check, so one made only of spaces is
                        // rejected. The early return keeps haveChange and edit mode so the user
                        // can fix it.
                        Address = Address?.Trim();
                        if (string.IsNullOrEmpty(Address))
                        {
                            DialogService.ShowMessage("地址不能为空。", "提示");
                            return;
                        }
                        SaveOrder();
                    }
                    else
                    {
                        // Declining reloads header fields and rows from OrderDetail, dropping the
                        // edits.
                        OnResetData();
                    }
                    haveChange = false;
                    IsEditing = false;
                });
            });

        }

        /// <summary>
        /// Builds the submission from the current address and rows and picks one of two paths:
        /// product changes go through the change-cause popup, and an address-only change goes
        /// straight to SubmitOrderChanges.
        /// </summary>
        private void SaveOrder()
        {
            var deliver = new DeliverProductsModel();
            deliver.OrderId = OrderDetail.orderId;
            //修改地址
            deliver.Address = Address;
            deliver.ShowList = ShowList;

            // The product path runs only if at least one row changed, so the All check below never
            // sees an empty list.
            var flag = ShowList.Any(p => p.DataChanged);
            //修改商品
            if (flag)
            {
                // When every row's quantity is 0, the user is warned that the order will be
                // cancelled. On confirm, SubmitChanges runs with isGoBack so the page closes
                // instead of reloading; on refusal the edits are reverted.
                var result = ShowList.All(p => p.Quantity == 0);
                if (result)
                {
                    DialogService.ShowMessageOkCancel("数量修改后订单将被取消，是否确认！", "提示", "确认", "取消").ContinueWith(arg =>
                    {
                        if (arg.Result)
                        {
                            CommonHelper.InvokeOnUI(() =>
                            {
                                SubmitChanges(deliver, true);
                            });
                            return;
                        }
                        OnResetData();
                    });
                }
                else
                {
                    SubmitChanges(deliver);
                }
            }
            else
            {
                // An empty item list sends only the address. Success reloads the order; failure
                // reverts the fields and shows the server message.
                OrderManager.SubmitOrderChanges(deliver.OrderId, deliver.Address, new List<List915>(),
                    onSuccess =>
                    {
                        LoadProducts();
                    },
                    onFailed =>
                    {
                        OnResetData();
                        DialogService.ShowMessage(onFailed, "提示");
                    });

            }
        }
        private void SubmitChanges(DeliverProductsModel deliver, bool isGoBack = false)
        {

            // The ChangedCausePage popup receives the built submission. On OK the page either goes
            // back (for an order cancelled by zero quantities) or reloads the products; on cancel
            // the edits are reverted on the UI thread.
            DialogService.ShowPopPage("ChangedCausePage", DialogType.OkCancle, new DeliverModel()
            {
                DiaLogService = DialogService,
                Info = deliver
            }).ContinueWith(arg =>
            {
                if (arg.Result)
                {
                    if (isGoBack)
                    {
                        GoBack.Execute(null);
                        return;
                    }
                    LoadProducts();
                }
                else
                {
                    CommonHelper.InvokeOnUI(() =>
                    {
                        OnResetData();
                    });
                }
            });
        }


        #endregion

        #endregion
    }
    #endregion
}
