/*
 * Lists distributor return orders one page at a time, filtered by ShowFilter, with commands to
 * query, confirm a return and export the loaded rows. OnInit loads the outbound order-status
 * dictionary, and LoadDataForPagination uses it to give each row a display status by key. OnLoaded
 * triggers the first load. Confirming a return sends the row's order number straight to
 * DistributorManager without a confirmation popup. On success it reloads the list, updates the
 * shared order status and shows a message. Export columns are defined once on the first export.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using QuavoTor.ViewModel;
using WelneTia.Model.Bindable;
using WelneTia.Logic.Manager;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.ApiClient;
using QuavoTor.Service.Pagination;
using QuavoTor.Logic.Manager;

namespace WelneTia.ViewModel
{
    public class DistributorReturnViewModel : BaseDataGridViewModel<ShowDistributorOrderModel>
    {
        private RelayCommand _queryCmd;
        private RelayCommand _exportAllCmd;
        /// <summary>
        /// 退货命令
        /// </summary>
        public RelayCommand<ShowDistributorOrderModel> _confirmReturnCmd;
        ShowDistributorFilterModel _showFilter;
        private List<KeyValuePair<string, string>> _orderStatusList;

        public DistributorReturnViewModel()
        {
        }


        /// <summary>
        /// 查询参数
        /// </summary>
        public ShowDistributorFilterModel ShowFilter
        {
            get
            {
                if (_showFilter == null)
                {
                    // Lazy creation means bindings never get a null filter from this getter, even
                    // before anything is assigned.
                    _showFilter = new ShowDistributorFilterModel();
                }
                return _showFilter;
            }
            set
            {
                Set(() => ShowFilter, ref _showFilter, value);
            }
        }

        public List<KeyValuePair<string, string>> OrderStatusList
        {
            get
            {
                return _orderStatusList;
            }
            set
            {
                Set(() => OrderStatusList, ref _orderStatusList, value);
            }
        }
        #region 命令
        /// <summary>
        /// 查询命令
        /// </summary>
        /// <value>
        /// The query command.
        /// </value>
        public RelayCommand QueryCmd
        {
            get
            {
                return _queryCmd ?? (_queryCmd = new RelayCommand(() =>
                {
                    // Empties the visible rows straight away, then RefreshShowList loads them
                    // again with the current filter.
                    ShowList?.Clear();
                    RefreshShowList();
                }));
            }
        }
        /// <summary>
        /// 退货命令
        /// </summary>
        /// <value>
        /// 确认退货
        /// </value>
        public RelayCommand<ShowDistributorOrderModel> ConfirmReturnCmd
        {
            get
            {
                return _confirmReturnCmd ?? (_confirmReturnCmd = new RelayCommand<ShowDistributorOrderModel>((data) =>
                {
                    // Only ReturnData.OrderNo is sent, so the row must hold return data. The call
                    // is made as soon as the command runs, with no prompt first.
                    DistributorManager.ConfirmReturn(data.ReturnData.OrderNo, (isSuc, errorMsg, result) =>
                    {
                        // On success the list is reloaded, the order status is updated and a
                        // success message is shown. On failure only the server's message is shown
                        // and the grid stays as it was.
                        if (isSuc)
                        {
                            RefreshShowList();
                            ViewModelLocator.Common.UpdateOrderStatus(null);
                            DialogService.ShowMessage("退货成功", "提示");
                        }
                        else
                        {
                            DialogService.ShowMessage(errorMsg, "提示");
                        }
                    });
                }));
            }
        }
        /// <summary>
        /// 导出全部
        /// </summary>
        /// <value>
        /// The export all command.
        /// </value>
        public RelayCommand ExportAllCmd
        {
            get
            {
                return _exportAllCmd ?? (_exportAllCmd = new RelayCommand(() =>
                {
                    // 按ExportFieldMapping的列导出已加载的行
                    base.ExportAllCmd.Execute(null);
                }));
            }
        }
        #endregion

        #region 基类实现
        protected override void OnInit()
        {
            base.OnInit();
            // Only the status dictionary is loaded here, so rows built on this page have no SKU
            // type entry.
            OrderStatusList = BaseManager.GetLocalCommonDict("CDCOrderStatus_Out");
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            LoadDataForPagination();
        }
        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // Columns are added only while the mapping is empty, which keeps repeated exports from
            // adding duplicate columns.
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, Func<ShowDistributorOrderModel, object>>("下单日期", (p) => p.ReturnData.OrderDate));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowDistributorOrderModel, object>>("退货单编号", (p) => p.ReturnData.OrderNo));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowDistributorOrderModel, object>>("退货单状态", (p) => p.OrderStatus.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowDistributorOrderModel, object>>("发货配送商", (p) => p.ReturnData.DistributorName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowDistributorOrderModel, object>>("联系人", (p) => p.ReturnData.DistributorBossName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowDistributorOrderModel, object>>("联系方式", (p) => p.ReturnData.DistributorPhone));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowDistributorOrderModel, object>>("预计送货时间", (p) => p.ReturnData.EndDateAnticipated));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowDistributorOrderModel, object>>("SKU名称", (p) => p.ReturnData.ProdName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowDistributorOrderModel, object>>("SKU数量", (p) => p.ReturnData.OrderSkuNum));
            }
            return "惠配货退货单";
        }
        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // Requests the current page of return orders using the filter values and
            // CurrentPagination.
            DistributorManager.GetReturnOrders(ShowFilter, CurrentPagination, (isSuc, errorMsg, data) =>
            {
                ObservableCollection<ShowDistributorOrderModel> showList = new ObservableCollection<ShowDistributorOrderModel>();
                if (isSuc)
                {
                    // Page totals are set from the response before the rows are built.
                    CurrentPagination.TotalCount = data.totalRows;
                    CurrentPagination.TotalPage = data.totalPages;
                    foreach (var item in data?.data)
                    {
                        // When a status key is not in CDCOrderStatus_Out, FirstOrDefault returns a
                        // default KeyValuePair whose Value is null, so the row and the exported
                        // status column show no status text.
                        var orderStatus = OrderStatusList.FirstOrDefault(p => p.Key == item.Status);
                        // This two-argument constructor attaches only the status entry; no SKU
                        // type is passed.
                        ShowDistributorOrderModel showModel = new ShowDistributorOrderModel(item, orderStatus);
                        showList.Add(showModel);
                    }
                }
                else
                {
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(errorMsg, "提示");
                }
                // ShowList is replaced in both branches, so a failed load leaves an empty grid
                // rather than the previous rows.
                ShowList = showList;
            });
        }
        #endregion
    }
}
