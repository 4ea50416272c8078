/*
 * Lets the user pick products from a grid. The context key sets the pick type (Gift,
 * AlternativeProd, RequiredProd or GroupProd), and the context info supplies a
 * ShowSelectProdFilterModel with the request filter, the title and the pick limit. On load the
 * product list comes either from the server or from the list cached in BaseManager.FullProdList.
 * fullProdList keeps that whole list, while ShowList holds what the grid shows. Each query setter
 * re-filters fullProdList into ShowList. When the context is a DeliverPostBackModel, the shown
 * list is handed back through BackInfo and ticking is capped at SelectMaxCount.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Global.Extension;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;
using BaseManager = QuavoTor.Logic.Manager.BaseManager;

namespace WelneTia.ViewModel
{
    public class SelectProdListViewModel : BaseDataGridViewModel<ShowProdModel>
    {
        public SelectProdListViewModel()
        {
        }

        public string QueryProdCode
        {
            get
            {
                return _queryProdCode;
            }

            set
            {
                // Every query setter stores its value and then runs QueryByCondition, so the grid
                // is re-filtered on each change.
                Set(() => QueryProdCode, ref _queryProdCode, value);
                QueryByCondition();
            }
        }

        public string QueryProdName
        {
            get
            {
                return _queryProdName;
            }

            set
            {
                Set(() => QueryProdName, ref _queryProdName, value);
                QueryByCondition();
            }
        }

        public string QueryNameOrCode
        {
            get
            {
                return _queryNameOrCode;
            }

            set
            {
                Set(() => QueryNameOrCode, ref _queryNameOrCode, value);
                // Copies the text into both the code query and the name query, and each of their
                // setters filters again, so one change here filters three times; a product then
                // passes when either its name or its code matches.
                QueryProdCode = QueryProdName = value;
                QueryByCondition();
            }
        }

        public string QueryBrandName
        {
            get
            {
                return _queryBrandName;
            }

            set
            {
                Set(() => QueryBrandName, ref _queryBrandName, value);
                QueryByCondition();
            }
        }

        public string DescriptionText
        {
            get
            {
                return _descriptionText;
            }

            set
            {
                Set(() => DescriptionText, ref _descriptionText, value);
            }
        }

        public ShowSelectProdFilterModel FilterData
        {
            get
            {
                return _filterData;
            }

            set
            {
                Set(() => FilterData, ref _filterData, value);
            }
        }

        public bool IsRequiredProd
        {
            get
            {
                return _isRequiredProd;
            }

            set
            {
                Set(() => IsRequiredProd, ref _isRequiredProd, value);
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }

            set
            {
                Set(() => Title, ref _title, value);
            }
        }

        protected override void OnInit()
        {
            base.OnInit();
            if (DeliverContext != null)
            {
                // A key that does not parse leaves _selectProdType at the enum's default value.
                Enum.TryParse<SelectProdType>(DeliverContext.Key, out _selectProdType);
                FilterData = DeliverContext.Info as ShowSelectProdFilterModel;

                switch (_selectProdType)
                {
                    case SelectProdType.Gift:
                        _prodDesc = "赠品";
                        // Gift numbering starts at 1, so products numbered by ++_sortIndex start
                        // at 2 and place 1 stays free for the default gift added in
                        // ReLoadProdListFromCache.
                        _sortIndex = 1;
                        break;

                    case SelectProdType.AlternativeProd:
                        _prodDesc = "备选";
                        break;

                    case SelectProdType.RequiredProd:
                        _prodDesc = "必选";
                        break;
                }

                // Title assumes Info is a ShowSelectProdFilterModel; FilterData here replaces the
                // default filter created with the field.
                Title = FilterData.Title;
            }
            else
            {
                // Without a context the grid starts empty and FilterData keeps its default
                // instance.
                ShowList = new System.Collections.ObjectModel.ObservableCollection<WelneTia.Model.Bindable.ShowProdModel>();
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            FetchList();
        }

        protected override void OnSelectedChanged(QuavoTor.Model.Bindable.BaseDataGridModel data)
        {
            base.OnSelectedChanged(data);
            // The checks run only when a row is being ticked and the context can carry results
            // back.
            if (data.IsSelected && DeliverContext is DeliverPostBackModel)
            {
                // Ticks are counted over fullProdList, so with SelectMaxCount 3 a fourth tick
                // gives 4 > 3 and is undone at once.
                if (fullProdList.Count(p => p.IsSelected) > FilterData.SelectMaxCount)
                {
                    data.IsSelected = false;
                }

                // Alternative and required picks get the label chosen in OnInit written into
                // RequiredProd; gift and group picks leave it unchanged.
                if ((_selectProdType == SelectProdType.AlternativeProd || _selectProdType == SelectProdType.RequiredProd) && data is ShowProdModel)
                {
                    (data as ShowProdModel).RequiredProd = _prodDesc;
                }
            }
        }

        private string _queryProdCode = "";

        private string _queryProdName = "";

        private string _queryBrandName = "";

        private string _descriptionText = "";

        private string _queryNameOrCode = string.Empty;

        private ShowSelectProdFilterModel _filterData = new ShowSelectProdFilterModel();

        private SelectProdType _selectProdType;

        private string _prodDesc;

        private int _sortIndex;

        private bool _isRequiredProd;

        private string _title = "请选择商品";

        /// <summary>
        /// Holds every product the picker knows about; ShowList is always rebuilt from this list.
        /// </summary>
        private List<WelneTia.Model.Bindable.ShowProdModel> fullProdList = new List<WelneTia.Model.Bindable.ShowProdModel>();

        #region 查询操作

        private void QueryByCondition()
        {
            List<WelneTia.Model.Bindable.ShowProdModel> list = new List<WelneTia.Model.Bindable.ShowProdModel>();
            fullProdList.ForEach(p =>
            {
                // The brand filter must match, and an empty filter matches everything. The name
                // and code filters hold the name-or-code text, so either one matching is enough:
                // the name filter matches the Chinese name or the alias, the code filter barcode,
                // SKU or dealer code.
                if ((string.IsNullOrEmpty(QueryBrandName) || (p.Info.brandName).Contains(QueryBrandName) || ((p.Info.brandName)?.Contains(QueryBrandName) ?? false))
                    && ((string.IsNullOrEmpty(QueryProdName) && string.IsNullOrEmpty(QueryProdCode))
                        || (!string.IsNullOrEmpty(QueryProdName) && ((p.Info.prodNameZh).Contains(QueryProdName) || ((p.Info.productAlias)?.Contains(QueryProdName) ?? false)))
                        || (!string.IsNullOrEmpty(QueryProdCode) && ((p.Info.prodBarCode).Contains(QueryProdCode) || (p.Info.prodSku).Contains(QueryProdCode) || ((p.Info.dealerProdCode)?.Contains(QueryProdCode) ?? false)))))
                {
                    list.Add(p);
                }
            });

            // The total uses the full list but the visible count uses the matches: 50 products
            // with 3 matches gives "总共50条记录，显示3条".
            ShowList = list.ToObservableCollection();
            CurrentPagination.TotalCount = fullProdList.Count;
            CurrentPagination.VisibleCount = ShowList.Count;
            DescriptionText = String.Format("总共{0}条记录，显示{1}条", CurrentPagination.TotalCount, CurrentPagination.VisibleCount);
        }

        /// <summary>
        /// 刷新产品数据
        /// </summary>
        private void ReLoadProdList(bool withClear = true)
        {
            // Resets loading, dirty and select-all state before fetching; with withClear false the
            // old rows stay in ShowList until FetchList replaces it.
            LoadingStatus = LoadingStatusType.Loading;

            if (withClear)
            {
                ShowList?.Clear();
            }
            DataChanged = false;
            IsSelectedAll = false;
            FetchList();
        }

        /// <summary>
        /// 请求产品数据
        /// </summary>
        private void FetchList()
        {
            //之前已经选择的产品
            if (FilterData.RetrunShowList != null && FilterData.RetrunShowList.Count > 0)
            {
                fullProdList = FilterData.RetrunShowList.ToList();
            }

            LoadingStatus = LoadingStatusType.Loading;
            // The server is asked when the filter wants live data or nothing has been cached yet.
            if (FilterData.IsOnLineData || BaseManager.FullProdList == null)
            {
                Channel channel = new Channel()
                {
                    pricetypeId = FilterData.PriceTypeId
                };
                Brand brandInfo = new Brand()
                {
                    brandCode = FilterData.BrandCode
                };
                ProdManager.GetProdList(channel, brandInfo, FilterData.OnSale, FilterData.StoreType, (isSucessed, msg, result) =>
                    {
                        if (isSucessed)
                        {
                            R931Prod r931 = result as R931Prod;
                            //如果用的是全量商品接口
                            if (BaseManager.FullProdList == null
                            && FilterData.PriceTypeId == "-1"
                            && String.IsNullOrEmpty(FilterData.OnSale))
                            {
                                BaseManager.FullProdList = r931.list?.ToList();
                            }

                            // The server reply replaces any earlier picks, and SortIndex keeps
                            // counting from its current value. A null list gives an empty list.
                            fullProdList = (r931.list?.Select(d => new ShowProdModel(d, true) { SortIndex = ++_sortIndex }).ToList() ?? new List<WelneTia.Model.Bindable.ShowProdModel>())
                                    .OrderBy(p => p.SortIndex).ToList();

                            ShowList = fullProdList.ToObservableCollection();
                            // The caller receives through BackInfo the same ShowList the grid is
                            // showing.
                            if (DeliverContext is DeliverPostBackModel)
                            {
                                (DeliverContext as DeliverPostBackModel).BackInfo = ShowList;
                            }

                            CurrentPagination.TotalCount = ShowList.Count;
                            // VisibleCount counts only products whose Visible flag is set, while
                            // TotalCount counts them all.
                            CurrentPagination.VisibleCount = ShowList.Count(p => p.Visible);
                        }
                        else
                        {
                            LoadingStatus = LoadingStatusType.Error;
                            DialogService.ShowMessage(msg, "提示");
                        }
                    });
            }
            else
            {
                ReLoadProdListFromCache();
            }
        }

        /// <summary>
        /// 刷新产品数据
        /// </summary>
        private void ReLoadProdListFromCache()
        {
            // With the numbering set in OnInit, the first cached product gets SortIndex 2 for a
            // gift pick and 1 for the other pick types.
            if (fullProdList != null && fullProdList.Count == 0)
            {
                fullProdList = BaseManager.FullProdList.Select(p => new ShowProdModel(p, true) { SortIndex = ++_sortIndex }).ToList();
            }

            switch (_selectProdType)
            {
                case SelectProdType.Gift:
                    // The default gift is put in first place with price 0, unless the list
                    // already holds it.
                    if (!fullProdList.Any(p => p.IsGift && p.SortIndex == 1))
                    {
                        fullProdList.Insert(0, new ShowProdModel(Config.DEFAULT_GIFT, true) { SortIndex = 1, Price = 0, IsGift = true });
                    }
                    break;

                case SelectProdType.GroupProd:
                    // Group picks drop products whose brandCode is "~combin~" or whose
                    // isCombinationSku is "1"; this filter is applied only on the cache path.
                    fullProdList = fullProdList.Where(p => p.Info.brandCode != @"~combin~" && p.Info.isCombinationSku != "1").ToList();
                    break;
            }

            // The grid shows the whole prepared list here; query filtering happens only once a
            // query setter runs.
            ShowList = fullProdList.ToObservableCollection();

            if (DeliverContext is DeliverPostBackModel)
            {
                (DeliverContext as DeliverPostBackModel).BackInfo = ShowList;
            }

            LoadingStatus = LoadingStatusType.Loaded;
            CurrentPagination.TotalCount = ShowList.Count;
            CurrentPagination.VisibleCount = ShowList.Count(p => p.Visible);
        }

        #endregion 查询操作
    }
}
