/*
 * Shows all warehouses matching Filter on a single page. It opens NewWarehousePage to add a
 * warehouse (two commands with different headers and Info values) or to edit one, and deletes a
 * warehouse after a confirmation. OnInit selects the 全部 negative-stock entry and OnLoaded loads
 * the list. QueryCmd, a dialog closed with OK and a successful delete all reload it. Before
 * opening the page, ShowWarehousePage makes sure BaseManager.Employeelist is loaded; if it is not,
 * it fetches the list first and then calls itself again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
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
    /// 仓库管理：仓库列表，新增、编辑、删除仓库
    /// </summary>
    public class WarehouseListViewModel : BaseDataGridViewModel<ShowWarehouseModel>
    {
        private ShowWarehouseFilterModel _filter = new ShowWarehouseFilterModel();
        /// <summary>
        /// 筛选条件
        /// </summary>
        public ShowWarehouseFilterModel Filter
        {
            get { return _filter; }
            set { Set(() => Filter, ref _filter, value); }
        }

        /// <summary>
        /// 负库存（1允许、0不允许，与保存时的取值一致）
        /// </summary>
        public List<KeyValuePair<string, string>> NegativeStatusList { get; } = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>(null, "全部"),
            new KeyValuePair<string, string>("1", "允许"),
            new KeyValuePair<string, string>("0", "不允许")
        };

        private RelayCommand _queryCmd;
        public RelayCommand QueryCmd
        {
            get { return _queryCmd ?? (_queryCmd = new RelayCommand(() => RefreshShowList())); }
        }

        private RelayCommand _addMainWarehouseCmd;
        /// <summary>
        /// 新增主仓库
        /// </summary>
        public RelayCommand AddMainWarehouseCmd
        {
            // Info is the string "3" here and "2" in the car command, whereas EditCmd passes the
            // row model. ShowWarehousePage forwards Info unchanged, so the page receives either
            // form.
            get { return _addMainWarehouseCmd ?? (_addMainWarehouseCmd = new RelayCommand(() => ShowWarehousePage("新增仓库", "3"))); }
        }

        private RelayCommand _addCarWarehouseCmd;
        /// <summary>
        /// 新增车辆仓库
        /// </summary>
        public RelayCommand AddCarWarehouseCmd
        {
            get { return _addCarWarehouseCmd ?? (_addCarWarehouseCmd = new RelayCommand(() => ShowWarehousePage("新增车辆仓库", "2"))); }
        }

        private RelayCommand<ShowWarehouseModel> _editCmd;
        public RelayCommand<ShowWarehouseModel> EditCmd
        {
            get { return _editCmd ?? (_editCmd = new RelayCommand<ShowWarehouseModel>(item => ShowWarehousePage("编辑仓库", item))); }
        }

        private RelayCommand<ShowWarehouseModel> _deleteCmd;
        public RelayCommand<ShowWarehouseModel> DeleteCmd
        {
            get
            {
                return _deleteCmd ?? (_deleteCmd = new RelayCommand<ShowWarehouseModel>(item =>
                {
                    // The prompt names the warehouse; declining stops before any server call.
                    DialogService.ShowMessageOkCancel(string.Format("确认删除仓库“{0}”？", item.Info.warehouseName), "提示").ContinueWith(t =>
                    {
                        if (!t.Result) return;
                        // On success the list reloads; on failure the server's subMessage is shown
                        // and the row stays.
                        WarehouseManager.DeleteWarehouse(item, result =>
                        {
                            if (result.GotData())
                            {
                                RefreshShowList();
                            }
                            else
                            {
                                DialogService.ShowMessage(result.subMessage, "提示");
                            }
                        });
                    });
                }));
            }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // Starts on the entry with a null key, labelled 全部; the other two entries use the keys
            // "1" and "0".
            Filter.SelectedStatus = NegativeStatusList[0];
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            RefreshShowList();
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // Filter is sent with a null pagination, and the reply is taken as the complete list.
            WarehouseManager.FetchWarehouseList(Filter, null, result =>
            {
                if (result.GotData())
                {
                    var list = new ObservableCollection<ShowWarehouseModel>();
                    // A successful call with null data shows an empty grid.
                    var data = result.data ?? new List<Logic.ApiClient.R1500findWarehouseList>();
                    for (int i = 0; i < data.Count; i++)
                    {
                        list.Add(new ShowWarehouseModel(i + 1, data[i]));
                    }
                    // Paging is derived from the full list. For example, 7 warehouses give
                    // TotalCount 7 and a single page, with rows numbered 1 to 7.
                    CurrentPagination.TotalCount = list.Count;
                    CurrentPagination.TotalPage = 1;
                    ShowList = list;
                }
                else
                {
                    // Unlike the success path, this branch leaves ShowList holding its previous
                    // rows.
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(result.subMessage, "提示");
                }
            });
        }

        /// <summary>
        /// 打开仓库编辑页（NewWarehousePage 从员工列表选司机：未加载时先取），确定后刷新
        /// </summary>
        private void ShowWarehousePage(string header, object info)
        {
            // A null Employeelist means it has not been loaded yet. An empty list counts as
            // loaded, so the fetch is not repeated.
            if (BaseManager.Employeelist == null)
            {
                EmployeeManager.QueryEmployeeList(null, null, null, null, result =>
                {
                    // A null result.list becomes an empty list, so the second call below goes
                    // straight to the popup instead of fetching again.
                    BaseManager.Employeelist = (result.list ?? new Model.Contract.Employee[0]).ToList();
                    // Re-enters with the same header and info through InvokeOnUI. If the query
                    // fails, only the message is shown and the page never opens.
                    CommonHelper.InvokeOnUI(() => ShowWarehousePage(header, info));
                }, message => DialogService.ShowMessage(message, "提示"));
                return;
            }
            DialogService.ShowPopPage("NewWarehousePage", DialogType.OkCancle, new DeliverModel
            {
                Header = header,
                Info = info,
                DiaLogService = DialogService
            }).ContinueWith(t =>
            {
                // Cancel leaves the list untouched; OK reloads it through InvokeOnUI.
                if (t.Result)
                {
                    CommonHelper.InvokeOnUI(() => RefreshShowList());
                }
            });
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // Columns are added only once, because ExportMapping is kept between exports.
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, Func<ShowWarehouseModel, object>>("序号", p => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowWarehouseModel, object>>("仓库名称", p => p.Info.warehouseName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowWarehouseModel, object>>("仓库编码", p => p.Info.warehouseCode));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowWarehouseModel, object>>("仓库类型", p => p.IsMain ? "主仓库" : "车辆仓库"));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowWarehouseModel, object>>("车牌号", p => p.Info.carNumber));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowWarehouseModel, object>>("司机", p => p.Info.driverName));
                // Only "0" exports as 不允许; "1", null or any other value exports as 允许.
                ExportMapping.Add(new KeyValuePair<string, Func<ShowWarehouseModel, object>>("负库存", p => p.Info.negativeInventory == "0" ? "不允许" : "允许"));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowWarehouseModel, object>>("状态", p => p.IsOpenDesc));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowWarehouseModel, object>>("创建时间", p => p.Info.created));
            }
            return "仓库列表";
        }
    }
}
