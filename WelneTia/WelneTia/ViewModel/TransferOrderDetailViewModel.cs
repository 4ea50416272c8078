/*
 * Shows one transfer order's details in a popup and, when the order is editable, saves edited
 * product counts on confirm. OnInit takes a ShowTransferOrderModel from DeliverContext.Info and
 * fetches its details through WarehouseManager.GetTranferOrderInfo. The callback fills InfoDetail
 * and the editable Items rows, and turns IsLoading off. OnConfirm reads the same stored order and
 * Items, so it only sends an edit once that load has filled them. Otherwise it completes true
 * without sending anything.
 */
using System.Collections.Generic;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Model;
using QuavoTor.Model.Bindable;
using QuavoTor.Model.Contract;
using QuavoTor.ViewModel;
using System.Threading.Tasks;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 调拨单详情
    /// </summary>
    public class TransferOrderDetailViewModel : BasePopViewModel
    {
        /// <summary>
        /// Starts as true so the view shows loading before the fetch begins. The OnInit callback
        /// clears it on both success and failure.
        /// </summary>
        private bool _isLoading = true;
        /// <summary>
        /// Set only when DeliverContext.Info has the expected type. While it is null, OnConfirm
        /// sends nothing and completes true.
        /// </summary>
        private ShowTransferOrderModel currentTransferOrder;
        /// <summary>
        /// 是否正在加载
        /// </summary>
        public bool IsLoading
        {
            get { return _isLoading; }
            set { Set(() => IsLoading, ref _isLoading, value); }
        }
        private bool _canOperate;
        /// <summary>
        /// 是否可操作
        /// </summary>
        public bool CanOperate
        {
            get { return _canOperate; }
            set { Set(() => CanOperate, ref _canOperate, value); }
        }
        private bool _isShowCheckMsg;
        /// <summary>
        /// 是否显示审核信息
        /// </summary>
        public bool IsShowCheckMsg
        {
            get { return _isShowCheckMsg; }
            set { Set(() => IsShowCheckMsg, ref _isShowCheckMsg, value); }
        }


        private R1546getPcTransfersOrderDetail _infoDetail;
        /// <summary>
        /// 订单详情
        /// </summary>
        public R1546getPcTransfersOrderDetail InfoDetail
        {
            get { return _infoDetail; }
            set { Set(() => InfoDetail, ref _infoDetail, value); }
        }

        /// <summary>
        /// 订单审核状态
        /// </summary>
        public KeyValuePair<string, string> CheckStatus { get; set; }

        /// <summary>
        /// 订单类型
        /// </summary>
        public KeyValuePair<string, string> TransType { get; set; }

        private List<ShowTransferOrderDetailModel> _items;
        /// <summary>
        /// 商品
        /// </summary>
        public List<ShowTransferOrderDetailModel> Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        
        /// <summary>
        /// 调拨单详情页面
        /// </summary>
        public TransferOrderDetailViewModel()
        {

        }

        /// <summary>
        /// 页面初始化
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            // With any other Info, nothing is fetched and IsLoading stays true.
            if (DeliverContext.Info is ShowTransferOrderModel)
            {
                currentTransferOrder = DeliverContext.Info as ShowTransferOrderModel;
                IsLoading = true;
                WarehouseManager.GetTranferOrderInfo(DeliverContext.Info as ShowTransferOrderModel, result =>
                {
                    if (result.GotData())
                    {
                        if (result.data != null)
                        {
                            // The check message is shown only for the status values "3" and "4".
                            IsShowCheckMsg = "3".Equals(result.data.checkStatus) || "4".Equals(result.data.checkStatus);
                            InfoDetail = result.data;
                            List<ShowTransferOrderDetailModel> prods = new List<ShowTransferOrderDetailModel>();
                            foreach (TransferOrderProdInfo item in InfoDetail.prodDetailList)
                            {
                                prods.Add(new ShowTransferOrderDetailModel(item)
                                {
                                    ProdName = item.prodName,
                                    ProdCount = item.prodCount.ToString(),
                                    ProdUnit = item.prodUnit,
                                    CanEdit = currentTransferOrder.CanEdit
                                });
                            }
                            Items = prods;
                        }
                        else
                        {
                            DialogService.ShowMessage("单据数据异常。", "提示");
                        }
                    }
                    else
                    {
                        DialogService?.ShowMessage(result.subMessage, "提示");
                    }
                    // Placed after both branches, so loading ends whether the request succeeded,
                    // failed or returned no data.
                    IsLoading = false;
                });
            }
        }
        /// <summary>
        /// 页面载入之后
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
        }

        /// <summary>
        /// Completes true when there is nothing to save or the save succeeds. It completes false
        /// when a count is not an integer or the server rejects the edit.
        /// </summary>
        public override Task<bool> OnConfirm()
        {
            // Wraps the callback-based save in a Task that completes when the callback runs. Each
            // path sets the result exactly once.
            TaskCompletionSource<bool> completeResult = new TaskCompletionSource<bool>();
            if (currentTransferOrder != null && currentTransferOrder.CanEdit && Items != null)
            {
                List<SimpleProductInfo> prods = new List<SimpleProductInfo>();
                // The loop stops at the first bad row, so later rows are not checked and no
                // partial edit is sent.
                foreach (ShowTransferOrderDetailModel item in Items) 
                {
                    int count = 0;
                    // A row whose count is not an integer gets a message and nothing is sent.
                    // The typed text is sent rather than the parsed number.
                    if (int.TryParse(item.ProdCount, out count))
                    {
                        prods.Add(new SimpleProductInfo()
                        {
                            detailId = item.Info.id,
                            prodCount = item.ProdCount
                        });
                    }
                    else
                    {
                        DialogService.ShowMessage("请输入正确的商品数量。", "提示");
                        completeResult.SetResult(false);
                        return completeResult.Task;
                    }
                }

                // The request is sent even when the list has no rows.
                WarehouseManager.EditTranferOrder(currentTransferOrder.Info.transferOrderNo, prods.ToArray(), result =>
                {
                    if (result.GotData())
                    {
                        completeResult.SetResult(true);
                    }
                    else
                    {
                        DialogService.ShowMessage(result.subMessage, "提示");
                        completeResult.SetResult(false);
                    }
                });
            }
            else
            {
                // Reached when no order was loaded, the order is not editable or Items is empty,
                // so confirming simply closes with success.
                completeResult.SetResult(true);
            }
            return completeResult.Task;
        }
    }
}
