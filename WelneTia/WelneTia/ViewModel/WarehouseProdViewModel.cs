/*
 * Pages through per-product stock, narrowed by an optional warehouse and a product name. OnLoaded
 * fills the warehouse choices and loads the first page, and QueryCmd reloads with the current
 * choices. LoadDataForPagination sends the selected warehouse's type and id together with ProdName
 * and CurrentPagination. It then takes the page counts from the reply and rebuilds ShowList.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 库存商品：按仓库和商品名称分页查询库存
    /// </summary>
    public class WarehouseProdViewModel : BaseDataGridViewModel<ShowWarehouseProdModel>
    {
        private List<R1500findWarehouseList> _warehouseList;
        /// <summary>
        /// 仓库（未选时查询全部仓库）
        /// </summary>
        public List<R1500findWarehouseList> WarehouseList
        {
            get { return _warehouseList; }
            set { Set(() => WarehouseList, ref _warehouseList, value); }
        }

        /// <summary>
        /// Null means no warehouse is chosen; then both the type and the id go to the server as
        /// null.
        /// </summary>
        private R1500findWarehouseList _selectedWarehouse;
        public R1500findWarehouseList SelectedWarehouse
        {
            get { return _selectedWarehouse; }
            set { Set(() => SelectedWarehouse, ref _selectedWarehouse, value); }
        }

        private string _prodName;
        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProdName
        {
            get { return _prodName; }
            set { Set(() => ProdName, ref _prodName, value); }
        }

        private RelayCommand _queryCmd;
        public RelayCommand QueryCmd
        {
            get { return _queryCmd ?? (_queryCmd = new RelayCommand(() => RefreshShowList())); }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // A failed warehouse fetch is ignored, so WarehouseList stays null on the first load
            // or keeps its earlier value.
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
            // Both the type and the id of the chosen warehouse are sent. ProdName is passed
            // exactly as typed, including null or empty.
            WarehouseManager.FetchWarehouseProdList(SelectedWarehouse?.warehouseType, SelectedWarehouse?.id, ProdName, CurrentPagination, result =>
            {
                if (result.GotData() && result.data != null)
                {
                    CurrentPagination.TotalCount = result.data.totalRows;
                    CurrentPagination.TotalPage = result.data.totalPages;
                    var list = new ObservableCollection<ShowWarehouseProdModel>();
                    // Rows are numbered from 1 on every page, and a null data array yields an
                    // empty grid.
                    for (int i = 0; i < (result.data.data?.Length ?? 0); i++)
                    {
                        list.Add(new ShowWarehouseProdModel(i + 1, result.data.data[i]));
                    }
                    ShowList = list;
                }
                else
                {
                    // Shown both when the call fails and when it returns no data; ShowList keeps
                    // its old rows.
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(result.subMessage, "提示");
                }
            });
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // The mapping is built only once, because ExportMapping outlives each export.
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, Func<ShowWarehouseProdModel, object>>("序号", p => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowWarehouseProdModel, object>>("商品名称", p => p.Info.prodName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowWarehouseProdModel, object>>("商品条码", p => p.Info.prodBarcode));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowWarehouseProdModel, object>>("SKU", p => p.Info.prodSku));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowWarehouseProdModel, object>>("可用库存", p => p.Info.prodAvailableInventory));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowWarehouseProdModel, object>>("占用库存", p => p.Info.prodOccupancyInventory));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowWarehouseProdModel, object>>("盘点库存", p => p.Info.prodTakingInventory));
            }
            return "库存商品列表";
        }
    }
}
