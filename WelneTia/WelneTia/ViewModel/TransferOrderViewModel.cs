/*
 * Lists transfer orders page by page, opens one in a popup to view it or edit its quantities, and
 * approves or rejects the selected orders. OnInit preselects the first check-status and
 * transfer-type dictionary entries in Filter. OnLoaded then fetches the warehouse choices and does
 * the first RefreshShowList. LoadDataForPagination sends Filter and CurrentPagination and rebuilds
 * ShowList from the reply. Reviewing goes from CheckSelected to CheckTransferOrder, which may
 * resend the same orders once with isConfirm set after the user agrees. An edit confirmed with OK,
 * and a review reply that carries data and is not waiting on the stock prompt, both end in
 * RefreshShowList.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 调拨单：查询、查看、编辑数量、审核
    /// </summary>
    public class TransferOrderViewModel : BaseDataGridViewModel<ShowTransferOrderModel>
    {
        private ShowTransferOrderFilterModel _filter = new ShowTransferOrderFilterModel();
        public ShowTransferOrderFilterModel Filter
        {
            get { return _filter; }
            set { Set(() => Filter, ref _filter, value); }
        }

        private List<R1500findWarehouseList> _warehouseList;
        /// <summary>
        /// 调入、调出仓库
        /// </summary>
        public List<R1500findWarehouseList> WarehouseList
        {
            get { return _warehouseList; }
            set { Set(() => WarehouseList, ref _warehouseList, value); }
        }

        private List<KeyValuePair<string, string>> _checkStatusList;
        /// <summary>
        /// 审核状态
        /// </summary>
        public List<KeyValuePair<string, string>> CheckStatusList
        {
            // Loaded from the common dictionary on first read and cached. OnInit reads it, so the
            // lookup happens at init, and LoadDataForPagination reuses the same list to map each
            // order's checkStatus key.
            get { return _checkStatusList ?? (_checkStatusList = BaseManager.GetCommonDict("checkStatus")); }
        }

        private List<KeyValuePair<string, string>> _transTypeList;
        /// <summary>
        /// 调拨类型
        /// </summary>
        public List<KeyValuePair<string, string>> TransTypeList
        {
            // Cached like CheckStatusList; its keys are matched against each order's transType
            // when rows are built.
            get { return _transTypeList ?? (_transTypeList = BaseManager.GetCommonDict("transType")); }
        }

        private RelayCommand _queryCmd;
        public RelayCommand QueryCmd
        {
            get { return _queryCmd ?? (_queryCmd = new RelayCommand(() => RefreshShowList())); }
        }

        private RelayCommand<ShowTransferOrderModel> _showDetailCmd;
        /// <summary>
        /// 查看详情
        /// </summary>
        public RelayCommand<ShowTransferOrderModel> ShowDetailCmd
        {
            get { return _showDetailCmd ?? (_showDetailCmd = new RelayCommand<ShowTransferOrderModel>(item => ShowDetail(item, false))); }
        }

        private RelayCommand<ShowTransferOrderModel> _editCmd;
        /// <summary>
        /// 修改商品数量（待审核的单据）
        /// </summary>
        public RelayCommand<ShowTransferOrderModel> EditCmd
        {
            // Editability comes from the row's CanOperate, so running this on an order that cannot
            // be operated opens the same read-only popup as ShowDetailCmd.
            get { return _editCmd ?? (_editCmd = new RelayCommand<ShowTransferOrderModel>(item => ShowDetail(item, item.CanOperate))); }
        }

        private RelayCommand _passCmd;
        /// <summary>
        /// 审核通过选中的单据
        /// </summary>
        public RelayCommand PassCmd
        {
            get { return _passCmd ?? (_passCmd = new RelayCommand(() => CheckSelected(true))); }
        }

        private RelayCommand _rejectCmd;
        /// <summary>
        /// 审核不通过选中的单据
        /// </summary>
        public RelayCommand RejectCmd
        {
            get { return _rejectCmd ?? (_rejectCmd = new RelayCommand(() => CheckSelected(false))); }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // If a dictionary is empty, FirstOrDefault yields a default pair whose Key and Value
            // are both null.
            Filter.CheckStatus = CheckStatusList.FirstOrDefault();
            Filter.TransType = TransTypeList.FirstOrDefault();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Null filter and null pagination fetch the warehouses for the choice list; a failed
            // fetch leaves WarehouseList as it was, without any message.
            WarehouseManager.FetchWarehouseList(null, null, result =>
            {
                if (result.GotData())
                {
                    WarehouseList = result.data;
                }
            });
            RefreshShowList();
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            WarehouseManager.FetchTransferOrder(Filter, CurrentPagination, result =>
            {
                if (result.GotData() && result.data != null)
                {
                    // Page counts come from the server reply rather than from the number of rows
                    // received.
                    CurrentPagination.TotalCount = result.data.totalRows;
                    CurrentPagination.TotalPage = result.data.totalPages;
                    var list = new ObservableCollection<ShowTransferOrderModel>();
                    // A null data array counts as zero rows, so ShowList becomes an empty
                    // collection instead of keeping the previous page.
                    for (int i = 0; i < (result.data.data?.Length ?? 0); i++)
                    {
                        var info = result.data.data[i];
                        // The index i + 1 restarts on each page, so the first row of page 2 is
                        // also 1, and that is the number the export writes as 序号. A status or type
                        // key with no dictionary entry leaves a default pair with a null Value.
                        // IsShowCheckMsg is true only for checkStatus "3" or "4".
                        list.Add(new ShowTransferOrderModel(i + 1, info)
                        {
                            CheckStatus = CheckStatusList.FirstOrDefault(p => p.Key == info.checkStatus),
                            TransType = TransTypeList.FirstOrDefault(p => p.Key == info.transType),
                            IsShowCheckMsg = "3".Equals(info.checkStatus) || "4".Equals(info.checkStatus)
                        });
                    }
                    ShowList = list;
                }
                else
                {
                    // Reached both when the call fails and when it succeeds with null data;
                    // ShowList keeps its previous rows here.
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(result.subMessage, "提示");
                }
            });
        }

        /// <summary>
        /// 打开调拨单详情；可编辑时确定即保存数量，保存后刷新
        /// </summary>
        private void ShowDetail(ShowTransferOrderModel item, bool canEdit)
        {
            // CanEdit is set on the row model itself, which is passed as Info, so the popup reads
            // the mode from it. The flag stays on the row afterwards.
            item.CanEdit = canEdit;
            // Editable mode offers OK and Cancel; read-only mode offers only OK.
            DialogService.ShowPopPage("TransferOrderDetailPage", canEdit ? DialogType.OkCancle : DialogType.OK, new DeliverModel
            {
                Header = item.Info.transferOrderNo,
                Info = item,
                DiaLogService = DialogService
            }).ContinueWith(t =>
            {
                // Only a confirmed edit reloads; closing a read-only popup never does. The reload
                // goes through CommonHelper.InvokeOnUI.
                if (t.Result && canEdit)
                {
                    CommonHelper.InvokeOnUI(() => RefreshShowList());
                }
            });
        }

        /// <summary>
        /// 审核选中的待审核单据；库存不足时（inventoryStatus 非0）询问后以 isConfirm 再提交
        /// </summary>
        private void CheckSelected(bool isPass)
        {
            // Selected rows that are not CanOperate are dropped without notice. For example, three
            // selected rows with one operable row send a single order number.
            var orderNos = GetSelectedList(true, true).Where(p => p.CanOperate).Select(p => p.Info.transferOrderNo).ToList();
            if (orderNos.Count == 0)
            {
                DialogService.ShowMessage("请选择待审核的调拨单", "提示");
                return;
            }
            // The first submission never carries the stock confirmation.
            CheckTransferOrder(orderNos, isPass, false);
        }

        private void CheckTransferOrder(List<string> orderNos, bool isPass, bool isConfirm)
        {
            WarehouseManager.CheckTranferOrder(orderNos, isPass, isConfirm, result =>
            {
                // A failed call or a reply without data shows subMessage and returns without
                // refreshing, so the selection is kept.
                if (!result.GotData() || result.data == null)
                {
                    DialogService.ShowMessage(result.subMessage, "提示");
                    return;
                }
                // A null fail list counts as empty, so the checks below can use Length.
                var fails = result.data.transferCheckFailList ?? new DLinkInfo[0];
                // The stock prompt needs all four conditions: overall result false, no per-order
                // failures, nonzero inventoryStatus, and not yet confirmed. Because the retry
                // passes isConfirm true, a second shortage reply falls through to the refresh
                // instead of asking again.
                if (!result.data.result && fails.Length == 0 && result.data.inventoryStatus != 0 && !isConfirm)
                {
                    DialogService.ShowMessageOkCancel("调出仓库库存不足，是否继续审核？", "提示").ContinueWith(t =>
                    {
                        if (t.Result)
                        {
                            // Agreeing resubmits the same order numbers and isPass with isConfirm
                            // true. Cancelling ends here with no refresh and the selection kept.
                            CommonHelper.InvokeOnUI(() => CheckTransferOrder(orderNos, isPass, true));
                        }
                    });
                    return;
                }
                if (fails.Length > 0)
                {
                    // Each failure becomes one line of the form "orderNo：msg". The list still
                    // refreshes afterwards, so orders that did pass show their new state.
                    DialogService.ShowMessage(string.Join("\n", fails.Select(f => f.transferOrderNo + "：" + f.msg)), "提示");
                }
                IsSelectedAll = false;
                RefreshShowList();
            });
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // ExportMapping persists between exports, so the columns are added only on the first
            // call; without this check, every export would append a duplicate set.
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, Func<ShowTransferOrderModel, object>>("序号", p => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowTransferOrderModel, object>>("调拨单号", p => p.Info.transferOrderNo));
                // TransType and CheckStatus are KeyValuePair structs, so an unmatched key exports
                // the null Value of a default pair rather than throwing.
                ExportMapping.Add(new KeyValuePair<string, Func<ShowTransferOrderModel, object>>("调拨类型", p => p.TransType.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowTransferOrderModel, object>>("调出仓库", p => p.Info.outWarehouseName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowTransferOrderModel, object>>("调入仓库", p => p.Info.inWarehouseName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowTransferOrderModel, object>>("审核状态", p => p.CheckStatus.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowTransferOrderModel, object>>("创建人", p => p.Info.createdBy));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowTransferOrderModel, object>>("创建时间", p => p.Info.created));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowTransferOrderModel, object>>("审核人", p => p.Info.checkName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowTransferOrderModel, object>>("审核时间", p => p.Info.checkTime));
            }
            return "调拨单列表";
        }
    }
}
