/*
 * View model for a page that shows one order's products in a data grid, lets the user edit the
 * delivery address and item quantities, and runs order actions such as confirm, cancel, close,
 * print and chat. OnInit reads DeliverContext.Info to pick how the current order is found: a list
 * of order numbers, a paged list of orders with a filter, or a single order number string.
 * OnLoaded then calls LoadProducts, which fetches the order through OrderManager, rebuilds
 * ShowList and sets CurrentStatus, whose setter decides which actions are enabled. Edits set
 * haveChange through OnSaveChanges. GoBack, NextPage and OrderSaveCmd then go through
 * ConfirmSaveOrder, which either saves through SaveOrder and SubmitChanges or reverts through
 * OnResetData. NextPage steps through the order-number list, or through Orders, and fetches the
 * next page with LoadOrders when it passes the last order on a page.
 */
using GalaSoft.MvvmLight.Command;
using NPOI.SS.UserModel;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using WelneTia.Service;
using WelneTia.View;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Global.Extension;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;
using WelneTia.Logic.ApiClient;
using QuavoTor.Module.IM;
using QuavoTor.Module.IM.Msg;
using QuavoTor.Module.IM.Contact;

namespace WelneTia.ViewModel
{
    public class OrderProductViewModel : BaseDataGridViewModel<ShowOrderProductModel>
    {
        /// <summary>
        /// Static, so every instance shares it; it wraps the setup steps of LoadProducts up to and
        /// including the call to GetOrderProductsNew.
        /// </summary>
        static readonly object SynObject = new object();

        List<KeyValuePair<string, string>> _orderStatusList;
        public List<KeyValuePair<string, string>> OrderStatusList
        {
            get
            {
                // Fetched from the "orderStatus" common dictionary on first read and cached; the
                // field is assigned directly, so the first load raises no change notification, and
                // a null result is fetched again on the next read.
                return _orderStatusList = _orderStatusList ?? BaseManager.GetCommonDict("orderStatus");
            }
            set { Set(() => OrderStatusList, ref _orderStatusList, value); }
        }
        private KeyValuePair<string, string> _currentStatus;
        public KeyValuePair<string, string> CurrentStatus
        {
            get { return _currentStatus; }
            set
            {
                Set(() => CurrentStatus, ref _currentStatus, value);
                // The setter does not check Set's result, so the flag logic runs even when the
                // same status is assigned again. Confirm starts disabled and editing visible, and
                // each branch then sets all four action flags. Printing is allowed only for keys
                // "6", "9" and "7".
                CanConfirmOrder = false;
                OperationVisble = true;
                CanPrintOrder  = value.Key == "6" || value.Key == "9" || value.Key == "7";
                if (value.Key == "1")//待接单
                {
                    CanConfirmOrder = true;
                    CanCancelcelOrder = true;
                    CanReconfirm = false;
                    CanCloseOrder = false;
                }
                else if (value.Key == "6")//待配送
                {
                    // This branch reads OrderDetail, so the outcome depends on which order is
                    // loaded at the moment the status is assigned. For example, key "6" with
                    // arrivalDate set enables only closing and hides editing; without arrivalDate,
                    // reconfirm and cancel are enabled.
                    if (String.IsNullOrEmpty(OrderDetail?.arrivalDate))
                    {
                        CanConfirmOrder = false;
                        CanReconfirm = true;
                        CanCancelcelOrder = true;
                        CanCloseOrder = false;
                    }
                    else
                    {
                        CanConfirmOrder = false;
                        CanReconfirm = false;
                        CanCancelcelOrder = false;
                        CanCloseOrder = true;
                        OperationVisble = false;
                    }

                }
                else if(value.Key == "9")//已完成
                {
                    CanConfirmOrder = false;
                    CanReconfirm = false;
                    CanCancelcelOrder = false;
                    CanCloseOrder = true;
                    OperationVisble = false;
                }
                else 
                {
                    CanConfirmOrder = false;
                    CanReconfirm = false;
                    CanCancelcelOrder = false;
                    CanCloseOrder = false;
                    OperationVisble = false;
                }
            }
        }

        /// <summary>
        /// Id passed to GetOrderProductsNew; it comes from OrderNoList, from Orders[CurrentNumber]
        /// or from the caller.
        /// </summary>
        private string currentOrderId = string.Empty;
        /// <summary>
        /// Set only when the page is opened with a plain string, and passed alongside the id in
        /// every product fetch.
        /// </summary>
        private string currentOrderNo = string.Empty;
        ObservableCollection<ShowOrderModel> _orders;
        public ObservableCollection<ShowOrderModel> Orders
        {
            get { return _orders; }
            set { Set(() => Orders, ref _orders, value); }
        }

        /// <summary>
        /// Index into Orders used in paged mode; NextPage advances it and resets it to 0 when it
        /// moves to a new page.
        /// </summary>
        int CurrentNumber;
        /// <summary>
        /// A null filter puts the page in check-sheet mode in OnInit; otherwise LoadOrders passes
        /// it when fetching more pages.
        /// </summary>
        ShowOrderFilterModel OrderFilter;
        /// <summary>
        /// Filled from the caller's pagination in OnInit; NextPage increments PageNumber before
        /// calling LoadOrders.
        /// </summary>
        PaginationParam OrderPagination = new PaginationParam();

        /// <summary>
        /// Set by OnSaveChanges and cleared after the save prompt is answered or the edit is
        /// cancelled; while true, GoBack and NextPage show the save prompt instead of moving on.
        /// </summary>
        private bool haveChange;

        public bool IsOfflineOrder { get { return _isOfflineOrder; } set { Set(() => IsOfflineOrder, ref _isOfflineOrder, value); } }
        private bool _isDhhOrder;
        public bool IsDhhOrder { get { return _isDhhOrder; } set { Set(() => IsDhhOrder, ref _isDhhOrder, value); } }
        private bool _isShowContactStore;
        /// <summary>
        /// Starts true, so the store-contact, YCS, driver and delivery-date sections stay hidden
        /// until a loaded order says otherwise.
        /// </summary>
        private bool _isOfflineOrder = true;

        private bool _isShowYCS;
        private bool _isShowDriver;
        private bool _isShowDeliverDate;
        public bool IsShowContactStore { get { return _isShowContactStore; } set { Set(() => IsShowContactStore, ref _isShowContactStore, value); } }
        public bool IsShowYCS { get { return _isShowYCS; } set { Set(() => IsShowYCS, ref _isShowYCS, value); } }
        public bool IsShowDriver { get { return _isShowDriver; } set { Set(() => IsShowDriver, ref _isShowDriver, value); } }
        public bool IsShowDeliverDate { get { return _isShowDeliverDate; } set { Set(() => IsShowDeliverDate, ref _isShowDeliverDate, value); } }

        private bool _canCancelOrder;
        public bool CanCancelcelOrder { get { return _canCancelOrder; } set { Set(() => CanCancelcelOrder, ref _canCancelOrder, value); } }

        private bool _canCloseOrder;
        public bool CanCloseOrder { get { return _canCloseOrder; } set { Set(() => CanCloseOrder, ref _canCloseOrder, value); } }
        
        private bool _canConfirmOrder;
        public bool CanConfirmOrder { get { return _canConfirmOrder; } set { Set(() => CanConfirmOrder, ref _canConfirmOrder, value); } }

        private bool _canReconfirm;
        public bool CanReconfirm { get { return _canReconfirm; } set { Set(() => CanReconfirm, ref _canReconfirm, value); } }

        private bool _canLoadNextOrder;
        public bool CanLoadNextOrder { get { return _canLoadNextOrder; } set { Set(() => CanLoadNextOrder, ref _canLoadNextOrder, value); } }

        private bool _canPrintOrder;
        public bool CanPrintOrder { get { return _canPrintOrder; } set { Set(() => CanPrintOrder, ref _canPrintOrder, value); } }
        private string _address;
        /// <summary>
        /// Any assignment through this setter marks the page as changed, including the Trim in
        /// ConfirmSaveOrder; OnResetData writes the field directly to avoid this.
        /// </summary>
        public string Address { get { return _address; } set { Set(() => Address, ref _address, value); OnSaveChanges(); } }

        private bool _isCheckSheet;
        public bool IsCheckSheet { get { return _isCheckSheet; } set { Set(() => IsCheckSheet, ref _isCheckSheet, value); } }

        private bool _isHimChat;
        public bool IsHimChat { get { return _isHimChat; } set { Set(() => IsHimChat, ref _isHimChat, value); } }

        /// <summary>
        /// A non-empty list means the page steps through these order ids; NextPage checks this mode
        /// before the paged Orders mode.
        /// </summary>
        List<string> OrderNoList = new List<string>();

        bool _operationVisble = true;
        public bool OperationVisble { get { return _operationVisble; } set { Set(() => OperationVisble, ref _operationVisble, value); } }

        bool _isEditing;
        public bool IsEditing
        {
            get { return _isEditing; }
            set
            {
                // Passes the edit state to every row that is not read-only, so read-only rows keep
                // their own state.
                Set(() => IsEditing, ref _isEditing, value);
                ShowList?.ForEach(s =>
                {
                    if (!s.RowReadyOnly) s.IsEditing = value;
                });
            }
        }
        private R917 _orderDetail;
        public R917 OrderDetail
        {
            get { return _orderDetail; }
            set { Set(() => OrderDetail, ref _orderDetail, value); }
        }

        private string _payType;
        public string PayType { get { return _payType; } set { Set(() => PayType, ref _payType, value); } }

        private string _printStatus;
        public string PrintStatus { get { return _printStatus; } set { Set(() => PrintStatus, ref _printStatus, value); } }

        private string _srInfo;
        public string SrInfo { get { return _srInfo; } set { Set(() => SrInfo, ref _srInfo, value); } }

        private string _storeInfo;
        public string StoreInfo { get { return _storeInfo; } set { Set(() => StoreInfo, ref _storeInfo, value); } }


        private string _postman;
        public string Postman
        {
            set { Set(ref _postman, value); }
            get { return _postman; }
        }

        private string _deliverMan;
        public string DeliverMan { get { return _deliverMan; } set { Set(() => DeliverMan, ref _deliverMan, value); } }
        RelayCommand _openHIMCmd;
        public RelayCommand OpenHIMCmd
        {
            get
            {
                return _openHIMCmd ?? (_openHIMCmd = new RelayCommand(
                    () =>
                    {
                        try
                        {
                            // Chat needs the store's huiChatId; without it a message is shown and
                            // nothing is sent.
                            if (string.IsNullOrEmpty(OrderDetail?.huiChatId))
                            {
                                DialogService.ShowMessage("门店尚未加入惠聊！", "提示");
                                return;
                            }
                            // GoodsTypes is the row count and GoodsCount the sum of quantities;
                            // for example, three rows with quantities 2, 5 and 1 give "3" and "8".
                            var data = new OrderData
                            {
                                OrderId = OrderDetail.orderNo,
                                GoodsTypes = ShowList.Count.ToString(),
                                GoodsCount = ShowList.Sum(p => p.Quantity).ToString(),
                                TotalPrice = OrderDetail.otherTotal
                            };
                            ViewModelLocator.Common.ToHIM(new P2pContact(OrderDetail.huiChatId), data);
                        }
                        catch (Exception ex)
                        {
                            Logger.LogException($"OpenHIMCmd Error:", ex);
                        }
                    }));
            }
        }

        /// <summary>
        /// Settable so the constructor can point it at OrderConfirmCmd, which lets Enter trigger
        /// the same action.
        /// </summary>
        private RelayCommand _confirmCmd;
        public RelayCommand ConfirmCmd
        {
            get { return _confirmCmd; }
            set
            {
                Set(() => ConfirmCmd, ref _confirmCmd, value);
            }
        }

        RelayCommand _goBack;
        public RelayCommand GoBack => _goBack ?? (_goBack = new RelayCommand(() =>
        {
            // Marshalled to the UI thread because GoBack is also executed from task continuations
            // in OrderConfirmCmd, CloseOrderCmd, CancelOrderCmd and SubmitChanges.
            CommonHelper.InvokeOnUI(() =>
            {
                // With unsaved changes this only shows the save prompt and stays on the page; a
                // later GoBack, once haveChange is cleared, navigates back.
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

        RelayCommand _nextPage;
        public RelayCommand NextPage => _nextPage ?? (_nextPage = new RelayCommand(() =>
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
                    if (OrderNoList?.Count > 0)
                    {
                        // IndexOf gives -1 when the current id is not in the list, so index + 1 is
                        // 0 and the first order loads. For example, with [A, B, C] and current B,
                        // C loads next; at C, 3 > 3 fails and next is disabled.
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
                    }
                    else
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

        RelayCommand _orderEditCmd;
        public RelayCommand OrderEditCmd => _orderEditCmd ?? (_orderEditCmd = new RelayCommand(() =>
        {
            // Editing can only start when the status setter left operations visible.
            if (OperationVisble)
            {
                IsEditing = true;
            }
        }));

        RelayCommand _cancelSaveCmd;
        public RelayCommand CancelSaveCmd => _cancelSaveCmd ?? (_cancelSaveCmd = new RelayCommand(() =>
        {
            // OnResetData reads OrderDetail, so it is skipped when no order is loaded; the change
            // flag and edit mode are cleared either way.
            if (OrderDetail != null)
            {
                OnResetData();
            }
            haveChange = false;
            IsEditing = false;
        }));

        RelayCommand _orderSaveCmd;
        public RelayCommand OrderSaveCmd => _orderSaveCmd ?? (_orderSaveCmd = new RelayCommand(() =>
        {
            // Shows the save prompt for any loaded order, even when haveChange is false.
            if (!String.IsNullOrEmpty(OrderDetail?.orderId))
            {
                ConfirmSaveOrder();
            }
        }));

        RelayCommand _orderConfirmCmd;
        public RelayCommand OrderConfirmCmd => _orderConfirmCmd ?? (_orderConfirmCmd = new RelayCommand(() =>
        {
            if (!String.IsNullOrEmpty(OrderDetail?.orderId))
            {
                // The DeliverOptionsPage popup receives the whole order. The null-conditional call
                // skips the continuation when no task is returned.
                DialogService.ShowPopPage("DeliverOptionsPage", DialogType.OkCancle, new DeliverModel() { DiaLogService = DialogService, Info = OrderDetail })
                ?.ContinueWith(arg =>
                {
                    if (arg.Result == true)
                    {
                        // CanConfirmOrder is true only for status key "1", so the common order
                        // status refresh runs only for that status; the page goes back either way
                        // after OK.
                        if (CanConfirmOrder)
                        {
                            ViewModelLocator.Common.UpdateOrderStatus(null);
                        }
                        GoBack.Execute(null);
                    }
                });
            }
        }));

        RelayCommand _closeOrderCmd;
        public RelayCommand CloseOrderCmd => _closeOrderCmd ?? (_closeOrderCmd = new RelayCommand(() =>
        {
            if (!String.IsNullOrEmpty(OrderDetail?.orderId))
            {
                DialogService.ShowMessageOkCancel($"关闭该订单：{OrderDetail.orderNo}？", "提示", "确认", "取消")
                .ContinueOnUI(ok =>
                {
                    if (ok)
                    {
                        // Disabled before the request so the action cannot be repeated while it
                        // runs, and enabled again only when closing fails.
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
                                DialogService.ShowMessage($"订单关闭失败，{msg}！", "提示");
                                CanCloseOrder = true;
                            }
                        });
                    }
                });
            }
        }));

        RelayCommand _CancelOrderCmd;
        public RelayCommand CancelOrderCmd => _CancelOrderCmd ?? (_CancelOrderCmd = new RelayCommand(() =>
        {
            if (!String.IsNullOrEmpty(OrderDetail?.orderId))
            {
                DialogService.ShowMessageOkCancel($"取消该订单：{OrderDetail.orderNo}？", "提示", "确认", "取消")
                .ContinueOnUI(ok =>
                {
                    if (ok)
                    {
                        // Same pattern as closing: disabled during the request and enabled again
                        // only on failure.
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
                                DialogService.ShowMessage($"订单取消失败，{msg}！", "提示");
                                CanCancelcelOrder = true;
                            }
                        });
                    }
                });
            }
        }));

        RelayCommand _printCmd;
        public RelayCommand PrintCmd
        {
            get
            {
                // The print-type popup receives the orderId, not the orderNo.
                return _printCmd = _printCmd ?? new RelayCommand(() =>
                {
                    if (!String.IsNullOrEmpty(OrderDetail?.orderId))
                    {
                        var info = new DeliverPrintActionModel()
                        {
                            Info = OrderDetail.orderId
                        };
                        DialogService.ShowPopPage("SelectPrintDataTypePage", DialogType.OkCancle, info);
                    }
                });
            }
        }

        public OrderProductViewModel()
        {
            // 回车与点击确认按钮相同
            ConfirmCmd = OrderConfirmCmd;
        }

        protected override void OnInit()
        {
            base.OnInit();
            // Three entry modes: a DeliverOrderModel with an order-number list, a
            // DeliverOrderModel with paged Orders, or a plain string holding an order number.
            if (DeliverContext.Info is DeliverOrderModel)
            {
                var info = DeliverContext.Info as DeliverOrderModel;
                if (info.OrderNoList?.Count > 0)//从企业订单跳过来
                {
                    currentOrderId = info.OrderNoList[info.Index];
                    OrderNoList = info.OrderNoList;
                    // Next is disabled when the start index is at or past the last entry; for
                    // example, 5 numbers with Index 4 gives false.
                    if (info.Index >= OrderNoList.Count - 1)
                    {
                        CanLoadNextOrder = false;
                    }
                    else
                    {
                        CanLoadNextOrder = true;
                    }
                }
                else
                {
                    CurrentNumber = info.Index;
                    OrderFilter = info.Filter;
                    currentOrderId = info.OrderId;
                    // Without a filter the page is a read-only check sheet: LoadProducts no longer
                    // reads Orders, and the action area is hidden.
                    if (OrderFilter == null)
                    {
                        IsCheckSheet = true;
                        OperationVisble = false;
                    }
                    else
                    {
                        // Copies the caller's paging position so NextPage continues from the page
                        // the caller was showing.
                        OrderPagination.PageCount = info.CurrentPagination.PageCount;
                        OrderPagination.PageNumber = info.CurrentPagination.PageNumber;
                        OrderPagination.TotalCount = info.CurrentPagination.TotalCount;
                    }
                    Orders = info.Orders;
                }
            }
            else if (DeliverContext.Info is string)
            {
                // The string is kept as the order number and sent to the product fetch; no next
                // order can be loaded in this mode.
                currentOrderNo = DeliverContext.Info.ToString();
                CanLoadNextOrder = false;
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            LoadProducts();
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // Columns are added only while the mapping is empty, so repeated exports do not
            // duplicate them.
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
            // The export title combines the status display text and the order number, and falls
            // back to a generic title when no order is loaded.
            return !string.IsNullOrEmpty(OrderDetail?.orderNo) ? $"{CurrentStatus.Value}订单【{OrderDetail?.orderNo}】商品列表" : "订单商品列表";
        }

        protected override void OnResetData()
        {
            // Fields are written through Set with the backing fields instead of the property
            // setters, so Address does not trigger OnSaveChanges; OrderDetail must not be null
            // here.
            Set(() => PayType, ref _payType, OrderDetail.payType);

            Set(() => PrintStatus, ref _printStatus, OrderDetail.printStatus);

            // The dealer-side address wins when present; otherwise the order's own address is
            // used.
            Set(() => Address, ref _address, !string.IsNullOrEmpty(OrderDetail.dealerSalerAddress) ? OrderDetail.dealerSalerAddress : OrderDetail.address);

            Set(() => DeliverMan,ref _deliverMan, CreateInfo(OrderDetail.deliverMan, OrderDetail.deliverManMobile));
            Set(() => SrInfo, ref _srInfo, CreateInfo(OrderDetail.srName, OrderDetail.srMobile));
            Set(() => StoreInfo, ref _storeInfo, CreateInfo(OrderDetail.salerPoiName, OrderDetail.salerPoiTel));
            Set(() => Postman, ref _postman, CreateInfo(OrderDetail.pstName, OrderDetail.pstMobile));
            // Only rows whose DataChanged is true are reverted to their loaded values.
            foreach (var item in ShowList.Where(p => p.DataChanged))
            {
                item.ResetData();
            }
        }

        /// <summary>
        /// Joins a name and a phone for display; for example, name "A" with mobile "123" gives
        /// "A(123)", either one alone is returned as is, and both empty give an empty string.
        /// </summary>
        private string CreateInfo(string name, string mobile)
        {
            string re = string.Empty;
            var hasName = !string.IsNullOrEmpty(name);
            var hasMobile = !string.IsNullOrEmpty(mobile);
            if (hasName && hasMobile)
            {
                re = $"{name}({mobile})";
            }
            else if (hasName)
            {
                re = name;
            }
            else if (hasMobile)
            {
                re = mobile;
            }
            return re;
        }

        protected override void OnSaveChanges()
        {
            // Only records that something changed; the actual save happens through
            // ConfirmSaveOrder.
            haveChange = true;
        }

        private void ConfirmSaveOrder()
        {
            // The answer arrives on a task continuation, so the handling is marshalled to the UI
            // thread.
            DialogService.ShowMessageOkCancel("是否保存当前编辑的订单？", "提醒", "保存", "取消")
                .ContinueWith(arg =>
                {
                    CommonHelper.InvokeOnUI(() =>
                    {
                        if (arg.Result)
                        {
                            // Trimming through the property sets haveChange again; it is cleared
                            // below unless the address is empty.
                            Address = Address?.Trim();
                            if (string.IsNullOrEmpty(Address))
                            {
                                DialogService.ShowMessage("地址不能为空。", "提示");
                                // Returning here skips clearing haveChange and IsEditing, so the
                                // page stays in edit mode with the change still pending.
                                return;
                            }
                            SaveOrder();

                        }
                        else
                        {
                            OnResetData();
                        }
                        haveChange = false;
                        IsEditing = false;
                    });
                });
        }

        private void SaveOrder()
        {
            var deliver = new DeliverProductsModel()
            {
                OrderId = OrderDetail.orderId,
                Address = Address,
                ShowList = ShowList
            };
            // Changed rows go through the quantity-change flow; with no changed rows, only the
            // address is submitted.
            if (ShowList.Any(p => p.DataChanged))
            {
                if (ShowList.All(p => p.Quantity == 0))//修改后的商品数量为0
                {
                    // Any is true here, so ShowList is not empty and All means every row has
                    // quantity 0. Confirming submits and then leaves the page.
                    DialogService.ShowMessageOkCancel("数量修改后订单将被取消，是否确认！", "提示", "确认", "取消")
                       .ContinueWith(arg =>
                       {
                           if (arg.Result)
                           {
                               CommonHelper.InvokeOnUI(() =>
                               {
                                   SubmitChanges(deliver, true);
                               });
                           }
                           else
                           {
                               OnResetData();
                           }
                       });
                }
                else
                {
                    SubmitChanges(deliver);
                }
            }
            else
            {
                // An empty item list sends only the address. Success reloads the order, and
                // failure reverts the fields and shows the server message.
                OrderManager.SubmitOrderChanges(deliver.OrderId, deliver.Address, new List<List915>(),
                    (result) =>
                    {
                        LoadProducts();
                    }, (onFailed) =>
                    {
                        OnResetData();
                        DialogService.ShowMessage(onFailed, "提示");
                    }
                    );
            }
        }

        private void SubmitChanges(DeliverProductsModel deliver, bool isGoBack = false)
        {
            // The ChangedCausePage popup receives the order id, address and rows. OK either
            // returns to the previous page, in the all-zero case, or reloads the order; otherwise
            // the edits are reverted on the UI thread.
            DialogService.ShowPopPage("ChangedCausePage", DialogType.OkCancle, new DeliverModel() { DiaLogService = DialogService, Info = deliver })
                    .ContinueWith(arg =>
                    {
                        if (arg.Result == true)
                        {
                            if (isGoBack)
                            {
                                GoBack.Execute(null);
                            }
                            else
                            {
                                LoadProducts();
                            }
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

        private void LoadProducts()
        {
            lock (SynObject)
            {
                try
                {
                    // In paged mode the id, status and next flag come from Orders[CurrentNumber].
                    // The status is set before OrderDetail is refreshed, so its "6" branch reads
                    // the previously loaded order; it is set again after the fetch.
                    if (!IsCheckSheet)
                    {
                        if (Orders != null && Orders.Count > CurrentNumber)
                        {
                            currentOrderId = Orders[CurrentNumber].OrderItem?.orderId;
                            CurrentStatus = Orders[CurrentNumber].OrderStatus;
                            CanLoadNextOrder = !Orders[CurrentNumber].IsLast;
                        }
                    }
                    // The grid is cleared first, so a failed or empty fetch leaves it empty.
                    CommonHelper.InvokeOnUI(() => { ShowList.Clear(); });
                    LoadingStatus = LoadingStatusType.Loading;
                    OrderManager.GetOrderProductsNew(currentOrderId, currentOrderNo, null, (bSucc, msg, result) =>
                    {
                        if (bSucc)
                        {
                            // An empty result still ends as Loaded, with an empty grid and the
                            // previous OrderDetail unchanged.
                            if (result != null && result?.Count > 0)
                            {
                                var IsGift = false;
                                var haveChanged = false;
                                // Only the first returned element is used as the order.
                                OrderDetail = result.First();
                                if (!string.IsNullOrEmpty(OrderDetail?.orderStatus))
                                {
                                    // A status missing from the dictionary yields the default pair
                                    // with a null key, which disables all actions in the setter.
                                    CurrentStatus = OrderStatusList.Where(p => p.Key == OrderDetail.orderStatus).FirstOrDefault();//订单状态
                                }
                                var showList = new ObservableCollection<ShowOrderProductModel>();
                                if (OrderDetail.orderItems != null)
                                {
                                    var length = OrderDetail.orderItems.Length;
                                    for (var i = 0; i < length; i++)
                                    {
                                        // Rows are numbered from 1 and take the OperationVisble
                                        // value set by the status just assigned; the gift and
                                        // changed flags always start false here.
                                        showList.Add(new ShowOrderProductModel(OrderDetail.orderItems[i], (i + 1), OperationVisble, IsGift, haveChanged)); // add row number;
                                    }
                                    // All items are shown as a single page, so visible and total
                                    // counts both equal the item count.
                                    CurrentPagination.VisibleCount = CurrentPagination.TotalCount = length;
                                }
                                CurrentPagination.TotalPage=1;
                                ShowList = showList;
                                // Fills the header fields from the new order and clears the change
                                // state of any changed rows.
                                OnResetData();

                                // The source comparison ignores case.
                                if (OrderDetail.orderSource !=null && OrderDetail.orderSource.ToLower().Equals("HDHTHD".ToLower())) //是订货会订单
                                {
                                    IsDhhOrder = true;
                                }
                                else
                                {
                                    IsDhhOrder = false;
                                }
                                if (OrderDetail.offline == "1")
                                {
                                    IsOfflineOrder = true;
                                }
                                else
                                {
                                    IsOfflineOrder = false;
                                }
                                // The store-contact section appears only when neither
                                // BaseManager.IsDst nor IsVtc is set, the source is neither "dst"
                                // nor "vtc" (ignoring case), and the order is not offline.
                                IsShowContactStore = (!BaseManager.IsDst && ((OrderDetail?.orderSource?.ToLower() != "dst") && (!BaseManager.IsVtc) && (OrderDetail?.orderSource?.ToLower() != "vtc")) && !IsOfflineOrder);
                                // These three sections depend on CanConfirmOrder, which the status
                                // setter above has already updated.
                                IsShowYCS = IsShowDriver=IsShowDeliverDate = !CanConfirmOrder && !IsOfflineOrder;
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
                    Logger.LogException($"LoadProducts Error:", ex);
                }
            }
        }

        private void LoadOrders()
        {
            // On success, Orders is replaced with the new page, and the first order is loaded
            // because NextPage has already reset CurrentNumber to 0.
            OrderManager.GetOrdersForTypeNew(OrderFilter, OrderPagination, onSuccess =>
            {
                var showList = new ObservableCollection<ShowOrderModel>();
                foreach (var item in onSuccess.data)
                {
                    showList.Add(new ShowOrderModel(item));
                }
                Orders = showList;

                // An empty page loads no products, and next stays disabled as NextPage left it.
                if (onSuccess.data.Length > 0)
                {
                    
                    // Marks the page's last order as the final one when this page reaches the
                    // total; for example, page 3 with size 10 and 25 rows gives 30 >= 25.
                    if ((onSuccess.pageNo * onSuccess.pageSize) >= onSuccess.totalRows)
                    {
                        Orders.LastOrDefault().IsLast = true;
                    }
                    LoadProducts();
                }
            }, onFailed =>
            {
                // On failure the grid shows the error state and the server message is displayed.
                LoadingStatus = LoadingStatusType.Error;
                DialogService.ShowMessage(onFailed, "提示");
            });
        }
    }
}
