/*
 * Backs a paged grid of combination products that can be filtered by name, SKU and shelf status.
 * OnInit loads the shelf-status choices, OnLoaded asks for the first page, and
 * LoadDataForPagination sends the current filters with CurrentPagination and rebuilds ShowList
 * from the reply. The create, view and edit commands all open one page and tell it the mode
 * through the Header. Joining a shelf and deleting both call ProdManager, refresh the list on
 * success and show a message either way.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;


using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.View.Pages;

using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Model.Contract;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Navigation;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;


namespace WelneTia.ViewModel.Pages
{
    public class ProductGroupViewModel : BaseDataGridViewModel<ShowCombinProdModel>
    {
        public ProductGroupViewModel() : base()
        {
            // Starting with an empty collection gives the grid something to bind to before the
            // first page arrives.
            ShowList = new ObservableCollection<ShowCombinProdModel>();
        }

        private string _queryProdName;
        public string QueryProdName
        {
            get { return _queryProdName; }
            set { Set(() => this.QueryProdName, ref _queryProdName, value); }
        }

        private string _queryProdSku;
        public string QueryProdSku
        {
            get { return _queryProdSku; }
            set { Set(() => this.QueryProdSku, ref _queryProdSku, value); }
        }

        private List<KeyValuePair<string, string>> _shelfStatusList;
        public List<KeyValuePair<string, string>> ShelfStatusList
        {
            get { return _shelfStatusList; }
            set { Set(() => ShelfStatusList, ref _shelfStatusList, value); }
        }

        /// <summary>
        /// This is a struct, so with nothing selected it is the default pair, whose Key is null;
        /// that Key is sent as the shelf-status filter.
        /// </summary>
        private KeyValuePair<string, string> _selectedShelfStatus;
        public KeyValuePair<string, string> SelectedShelfStatus
        {
            get { return _selectedShelfStatus; }
            set { Set(() => SelectedShelfStatus, ref _selectedShelfStatus, value); }
        }


        #region 查询按钮


        private RelayCommand _queryCmd;
        public RelayCommand QueryCmd
        {
            get
            {
                return _queryCmd ?? (_queryCmd = new RelayCommand(() =>
                {
                    RefreshShowList();
                }));
            }
        }
        #endregion

        #region 创建组
        private RelayCommand _createCombinProdCmd;
        public RelayCommand CreateCombinProdCmd
        {
            get
            {
                return _createCombinProdCmd ?? (_createCombinProdCmd = new RelayCommand(() =>
                {
                    // Create, view and edit all open CreateProductGroupPage, and the OpType name
                    // in Header (add, get or modify) tells them apart. Only view and edit pass the
                    // row as Info.
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("CreateProductGroupPage", new DeliverModel()
                    {
                        Header = OpType.add.ToString(),
                        DiaLogService = DialogService
                    });
                }));
            }
        }
        #endregion

        #region 查看
        private RelayCommand<ShowCombinProdModel> _viewCombinProdCmd;
        public RelayCommand<ShowCombinProdModel> ViewCombinProdCmd
        {
            get
            {
                return _viewCombinProdCmd ?? (_viewCombinProdCmd = new RelayCommand<ShowCombinProdModel>((model) =>
                {
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("CreateProductGroupPage", new DeliverModel()
                    {
                        Info = model,
                        Header = OpType.get.ToString(),
                        DiaLogService = DialogService
                    });
                }));
            }
        }
        #endregion

        #region 修改
        private RelayCommand<ShowCombinProdModel> _editCombinProdCmd;
        public RelayCommand<ShowCombinProdModel> EditCombinProdCmd
        {
            get
            {
                return _editCombinProdCmd ?? (_editCombinProdCmd = new RelayCommand<ShowCombinProdModel>((model) =>
                {
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("CreateProductGroupPage", new DeliverModel()
                    {
                        Info = model,
                        Header = OpType.modify.ToString(),
                        DiaLogService = DialogService
                    });
                }));
            }
        }
        #endregion

        #region 加入货架
        private RelayCommand<ShowCombinProdModel> _joinToShelfCmd;
        public RelayCommand<ShowCombinProdModel> JoinToShelfCmd
        {
            get
            {
                return _joinToShelfCmd ?? (_joinToShelfCmd = new RelayCommand<ShowCombinProdModel>((model) =>
                {
                    // Sends the row's ProdId. The list is refreshed only on success, but a message
                    // box appears in both cases: it names the product on success and shows
                    // errorMsg on failure.
                    ProdManager.CombinProdJoinToShelf(model.Info.ProdId, (isSuc, errorMsg, data) =>
                      {
                          if (isSuc)
                          {
                              RefreshShowList();
                          }
                          var msg = isSuc ? string.Format("[{0}]已加入货架", model.Info.ProdNameZh) : errorMsg;
                          DialogService.ShowMessage(msg, "提示");
                      });
                }));
            }
        }
        #endregion

        #region 删除
        private RelayCommand<ShowCombinProdModel> _deleteCombinProdCmd;
        public RelayCommand<ShowCombinProdModel> DeleteCombinProdCmd
        {
            get
            {
                return _deleteCombinProdCmd ?? (_deleteCombinProdCmd = new RelayCommand<ShowCombinProdModel>((model) =>
                {
                    // Follows the same flow as joining a shelf: delete by ProdId, refresh on
                    // success, then report the outcome.
                    ProdManager.DeleteCombinProd(model.Info.ProdId, (isSuc, errorMsg, data) =>
                       {
                           if (isSuc)
                           {
                               RefreshShowList();
                           }
                           var msg = isSuc ? string.Format("[{0}]已被删除", model.Info.ProdNameZh) : errorMsg;
                           DialogService.ShowMessage(msg, "提示");
                       });
                }));
            }
        }
        #endregion

        protected override void OnInit()
        {
            base.OnInit();

            // The first entry is preselected so the first query already has a filter key. An empty
            // dictionary leaves the default pair with a null Key.
            ShelfStatusList = BaseManager.GetLocalCommonDict("CombinProdShelfStatus");
            SelectedShelfStatus = ShelfStatusList.FirstOrDefault();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            LoadDataForPagination();
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();

            // The filters are read as they stand when this runs. TotalCount and TotalPage on
            // CurrentPagination are then overwritten from the reply.
            ProdManager.GetCombinProdList(QueryProdName, QueryProdSku, SelectedShelfStatus.Key, CurrentPagination, (isSuc, errorMsg, result) =>
            {
                if (isSuc)
                {
                    CurrentPagination.TotalCount = result.totalRows;
                    CurrentPagination.TotalPage = result.totalPages;

                    var list = new ObservableCollection<ShowCombinProdModel>();
                    // When data is null, the test i < null is false, so the loop is skipped and
                    // ShowList becomes empty. Row numbers restart at 1 on every page, so the third
                    // row of any page gets 3.
                    for (var i = 0; i < result.data?.Length; i++)
                    {
                        // Pairs the row with the shelf-status entry whose Key matches its
                        // ShelfStatus; an unknown status gives the default pair.
                        var sItem = ShelfStatusList.FirstOrDefault(p => p.Key == result.data[i].ShelfStatus);
                        var model = new ShowCombinProdModel(result.data[i], i + 1, sItem);
                        list.Add(model);
                    }

                    // The list is replaced as a whole rather than edited in place.
                    ShowList = list;
                }
                else
                {
                    // On failure ShowList keeps its previous rows; only the loading status changes
                    // and a message is shown.
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(errorMsg, "提示");
                }
            });
        }
    }
}
