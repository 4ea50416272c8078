/*
 * Lists distributor restock orders one page at a time, filtered by ShowFilter, with commands to
 * query, confirm receipt, print the selected orders and export. OnInit loads two local
 * dictionaries, order status and SKU type. LoadDataForPagination later uses them to attach a
 * display entry to each row by key, and OnLoaded triggers the first load. Confirming receipt opens
 * a popup; only when it closes with a true result is the list reloaded and the shared order status
 * updated. Export columns are defined once and reused on later exports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using QuavoTor.ViewModel;
using WelneTia.Model.Bindable;
using WelneTia.Logic.Manager;
using GalaSoft.MvvmLight.Command;
using QuavoTor.Service.Diaglog;
using WelneTia.Logic.ApiClient;
using QuavoTor.Service.Pagination;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Printer;
using QuavoTor.Logic.Manager;

namespace WelneTia.ViewModel
{
    public class DistributorRestockViewModel : BaseDataGridViewModel<ShowDistributorOrderModel>
    {
        private RelayCommand _queryCmd;
        private RelayCommand _exportAllCmd;
        /// <summary>
        /// 收货命令
        /// </summary>
        public RelayCommand<ShowDistributorOrderModel> _confirmRestockCmd;
        ShowDistributorFilterModel _showFilter;
        private List<KeyValuePair<string, string>> _orderStatusList;
        private List<KeyValuePair<string, string>> _skuTypeList;
        private RelayCommand _printCmd;

        public DistributorRestockViewModel()
        {
        }


        /// <summary>
        /// 查询参数
        /// </summary>
        public ShowDistributorFilterModel ShowFilter
        {
            get
            {
                // Because the filter is created lazily, bindings never get null from this getter.
                // If null is assigned through the setter, a new empty filter replaces it on the
                // next get.
                if (_showFilter == null)
                {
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
        public List<KeyValuePair<string, string>> SkuTypeList
        {
            get
            {
                return _skuTypeList;
            }
            set
            {
                Set(() => SkuTypeList, ref _skuTypeList, value);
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
        /// 收货命令
        /// </summary>
        /// <value>
        /// The confirm restock command.
        /// </value>
        public RelayCommand<ShowDistributorOrderModel> ConfirmRestockCmd
        {
            get
            {
                return _confirmRestockCmd ?? (_confirmRestockCmd = new RelayCommand<ShowDistributorOrderModel>((data) =>
                {
                    // Opens the "CDCConfirmRestockPage" popup with OK and Cancel buttons. The
                    // popup receives the clicked row and this view model's DialogService wrapped
                    // in a DeliverModel, and the continuation gets the popup's bool result.
                    DialogService.ShowPopPage("CDCConfirmRestockPage", DialogType.OkCancle, new DeliverModel() {Info= data,DiaLogService= DialogService }, true, "确定", "取消", true).ContinueWith((result) =>
                       {
                           // Only a true result reloads the list and asks the locator to update
                           // order status. Any other result leaves the grid and the status
                           // unchanged.
                           if (result.Result)
                           {
                               RefreshShowList();
                               ViewModelLocator.Common.UpdateOrderStatus(null);
                           }
                       });
                }));
            }
        }
        /// <summary>
        /// 打印补货单
        /// </summary>
        public RelayCommand PrintCmd
        {
            get
            {
                return _printCmd ?? (_printCmd = new RelayCommand(() =>
                {
                    // Nothing is printed when no row is selected. The selected rows are copied
                    // into a list for the print call, and the print callback ignores its result.
                    if (ShowList.Any(p => p.IsSelected))
                    {
                        PrintManager.PrintRestockOrder(ShowList.Where(p => p.IsSelected).ToList(),(result)=> { });
                    }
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
            // The keys of these dictionaries are matched against each item's Status and SkuType
            // during loading, so they need to be filled before the first load.
            OrderStatusList = BaseManager.GetLocalCommonDict("CDCOrderStatus_In");
            SkuTypeList = BaseManager.GetLocalCommonDict("CDCSkuType");
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            LoadDataForPagination();
        }
        protected override string ExportFieldMapping()
        {
            // The Count == 0 check adds the column definitions only on the first call. Repeated
            // exports therefore reuse the same nine columns instead of adding duplicates.
            base.ExportFieldMapping();
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, Func<ShowDistributorOrderModel, object>>("下单日期", (p) => p.RestockData.OrderDate));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowDistributorOrderModel, object>>("补货单编号", (p) => p.RestockData.OrderNo));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowDistributorOrderModel, object>>("补货单状态", (p) => p.OrderStatus.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowDistributorOrderModel, object>>("配送商名称", (p) => p.RestockData.DistributorName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowDistributorOrderModel, object>>("联系人", (p) => p.RestockData.DistributorBossName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowDistributorOrderModel, object>>("联系方式", (p) => p.RestockData.DistributorPhone));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowDistributorOrderModel, object>>("预计送货时间", (p) => p.RestockData.EndDateAnticipated));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowDistributorOrderModel, object>>("SKU名称", (p) => p.RestockData.ProdName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowDistributorOrderModel, object>>("SKU数量", (p) => p.RestockData.OrderSkuNum));
            }
            return "惠配货补货单";
        }
        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // Requests the current page of restock orders using the filter values and
            // CurrentPagination.
            DistributorManager.GetRestockOrders(ShowFilter, CurrentPagination, (isSuc, errorMsg, result) =>
              {
                  ObservableCollection<ShowDistributorOrderModel> showList = new ObservableCollection<ShowDistributorOrderModel>();
                  if (isSuc)
                  {
                      // Page totals are updated from the response before the rows are built, so
                      // the pager shows the server's totals even when the page holds no rows.
                      CurrentPagination.TotalCount = result.totalRows;
                      CurrentPagination.TotalPage = result.totalPages;
                      // A failed call skips this block, so result is only read on success. A null
                      // data leaves the list empty.
                      if (result?.data != null)
                      foreach (var item in result.data)
                      {
                          // FirstOrDefault returns a default KeyValuePair, with a null key and
                          // value, when nothing matches. A status missing from CDCOrderStatus_In
                          // therefore gives an entry whose Value is null, which also leaves the
                          // exported status column empty, rather than throwing.
                          var orderStatus = OrderStatusList.FirstOrDefault(p => p.Key == item.Status);
                          var skuType = SkuTypeList.FirstOrDefault(p => p.Key == item.SkuType);
                          // The row receives both looked-up entries, so the status and SKU type
                          // shown come from the local dictionaries and not from the raw codes.
                          ShowDistributorOrderModel showModel = new ShowDistributorOrderModel(item, orderStatus, skuType);
                          showList.Add(showModel);
                      }
                  }
                  else
                  {
                      LoadingStatus = LoadingStatusType.Error;
                      DialogService.ShowMessage(errorMsg, "提示");
                  }

                  // ShowList is replaced in both branches, so after a failed load the grid shows
                  // an empty list instead of the old rows.
                  ShowList = showList;
              });

        }
        #endregion
    }
}
