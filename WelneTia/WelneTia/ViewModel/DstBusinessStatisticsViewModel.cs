/*
 * Shows one of three paged store statistics tables: brand sales, per-product channel prices, or
 * per-product sales. The table is chosen by the key of SelectedDstStatisticsType. Changing the
 * mode raises the three visibility flags, clears the totals and the filter, and reloads. Every
 * load clears the current rows and dispatches on the key to a SalesChannelManager query, whose
 * callback fills ShowList and the pagination totals. OnInit writes the store id from a passed
 * ShowStoreModel into the filter sent with each query. Export uses the same key to choose the
 * column mappings and the title.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Bindable.Filter;
using QuavoTor.Common.Utility;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class DstBusinessStatisticsViewModel : BaseDataGridViewModel<ShowBusinessStatisticsModel>
    {
        private RelayCommand _goBack;
        /// <summary>
        /// The filter is created with the view model, so OnInit can write StoreId into it before
        /// the first load.
        /// </summary>
        private ShowDstStatisticsFilterModel _dstStatisticsFilter = new ShowDstStatisticsFilterModel();
        /// <summary>
        /// The default value has a null Value, which the SelectedDstStatisticsType getter treats as
        /// "nothing selected yet".
        /// </summary>
        private KeyValuePair<int, string> _selectedDstStatisticsType;
        /// <summary>
        /// TotalMoney and TotalVolume are filled only by the product-sales query; after a mode
        /// change they stay null for the other two modes.
        /// </summary>
        private string _totalMoney;
        private string _totalVolume;
        private RelayCommand _queryCmd;

        /// <summary>
        /// The command is created on first access and steps back through the home inner-page
        /// service on the UI thread.
        /// </summary>
        public RelayCommand GoBack => _goBack ?? (_goBack = new RelayCommand(() =>
        {
            CommonHelper.InvokeOnUI(() =>
            {
                ViewModelLocator.Common.HomeInnerPageService.GoBack();
            });
        }));

        /// <summary>
        /// Re-runs the query through the base class's RefreshShowList with the current filter.
        /// </summary>
        public RelayCommand QueryCmd => _queryCmd ?? (_queryCmd = new RelayCommand(() =>
        {
            RefreshShowList();
        }));

        public string TotalMoney
        {
            get { return _totalMoney; }
            set { Set(() => TotalMoney, ref _totalMoney, value); }
        }

        public string TotalVolume
        {
            get { return _totalVolume; }
            set { Set(() => TotalVolume, ref _totalVolume, value); }
        }

        /// <summary>
        /// The three flags are computed from the key and are mutually exclusive, so
        /// OnSelectedStatisticsType has to raise their change notifications by hand.
        /// </summary>
        public bool IsShowBrandStatistics => (SelectedDstStatisticsType.Key == 0);

        public bool IsShowChannelStatistics => (SelectedDstStatisticsType.Key == 1);

        public bool IsShowProdStatistics => (SelectedDstStatisticsType.Key == 2);

        /// <summary>
        /// 门店统计模式列表
        /// </summary>
        public List<KeyValuePair<int, string>> DstStatisticsTypeList => new List<KeyValuePair<int, string>>()
        {
            new KeyValuePair<int, string>(0,"品牌卖出统计"),
            new KeyValuePair<int, string>(1,"单品渠道售价统计"),
            new KeyValuePair<int, string>(2,"单品销售统计")
        };

        /// <summary>
        /// 选中的门店统计模式
        /// </summary>
        public KeyValuePair<int, string> SelectedDstStatisticsType
        {
            get
            {
                // Before any selection the backing field has a null Value, so the first entry (key
                // 0, brand statistics) is stored and returned. DstStatisticsTypeList builds a new
                // list on every access, so this is a fresh pair with the same content.
                if (string.IsNullOrEmpty(_selectedDstStatisticsType.Value))
                    _selectedDstStatisticsType = DstStatisticsTypeList.FirstOrDefault();
                return _selectedDstStatisticsType;
            }
            set
            {
                Set(() => SelectedDstStatisticsType, ref _selectedDstStatisticsType, value);
                // This runs after Set even when the value did not change, so choosing the same
                // mode again still resets the filter and reloads.
                OnSelectedStatisticsType();
            }
        }

        public ShowDstStatisticsFilterModel DstStatisticsFilter
        {
            get { return _dstStatisticsFilter; }
            set { Set(() => DstStatisticsFilter, ref _dstStatisticsFilter, value); }
        }

        public void OnSelectedStatisticsType()
        {
            RaisePropertyChanged(nameof(IsShowBrandStatistics));
            RaisePropertyChanged(nameof(IsShowChannelStatistics));
            RaisePropertyChanged(nameof(IsShowProdStatistics));

            // Totals and filter are reset before the load, so the new mode queries with a clean
            // filter and its totals are not wiped by the reset.
            TotalVolume = null;
            TotalMoney = null;
            DstStatisticsFilter.ResetData();

            LoadDataForPagination();
        }
        protected override void OnInit()
        {
            base.OnInit();
            // The store id is written only when Info is a ShowStoreModel; a null Distributor gives
            // a null StoreId.
            if (DeliverContext?.Info is ShowStoreModel)
            {
                var show = (ShowStoreModel)DeliverContext?.Info;
                DstStatisticsFilter.StoreId = show?.Distributor?.storeId;
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // The first load uses the default mode, key 0, unless a selection was made earlier.
            LoadDataForPagination();
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // The old rows are cleared before the query, so rows from the previous mode do not
            // stay visible while waiting. The callback then replaces ShowList with a new
            // collection.
            if (ShowList != null && ShowList.Count > 0)
                ShowList.Clear();
            switch (SelectedDstStatisticsType.Key)
            {
                case 0:
                    LoadBrandStatistics();
                    break;
                case 1:
                    LoadChannelStatistics();
                    if (DstStatisticsFilter.ChannelList.Count == 1)
                        LoadDstChannels();
                    break;
                case 2:
                    LoadProdStatistics();
                    break;
                default: break;
            }
        }

        protected override string ExportFieldMapping()
        {
            // The base runs first. Each case adds five columns to ExportMapping and returns the
            // mode's title; an unknown key adds nothing and returns the brand title. For example,
            // key 1 adds five columns reading ChannelPriceList and returns "单品渠道售价统计".
            base.ExportFieldMapping();
            var type = "品牌卖出统计";
            switch (SelectedDstStatisticsType.Key)
            {
                case 0:
                    type = "品牌卖出统计";
                    // SortIndex is the row number given by the load callback. Each mode's columns
                    // read a different part of the row model, matching the constructor overload
                    // used when that mode loads.
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowBusinessStatisticsModel, object>>("序号", p => p.SortIndex));
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowBusinessStatisticsModel, object>>("品牌名称", p => p.BrandList.brandName));
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowBusinessStatisticsModel, object>>("绑定门店数", p => p.BrandList.boundStoreNum));
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowBusinessStatisticsModel, object>>("总下单数", p => p.BrandList.totalOrderNum));
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowBusinessStatisticsModel, object>>("成交总金额（元）", p => p.BrandList.tradTotalMoney));
                    break;
                case 1:
                    type = "单品渠道售价统计";
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowBusinessStatisticsModel, object>>("序号", p => p.SortIndex));
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowBusinessStatisticsModel, object>>("品牌名称", p => p.ChannelPriceList.brandName));
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowBusinessStatisticsModel, object>>("商品名称", p => p.ChannelPriceList.productName));
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowBusinessStatisticsModel, object>>("商品渠道", p => p.ChannelPriceList.priceType));
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowBusinessStatisticsModel, object>>("商品售价（元）", p => p.ChannelPriceList.price));
                    break;
                case 2:
                    type = "单品销售统计";
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowBusinessStatisticsModel, object>>("序号", p => p.SortIndex));
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowBusinessStatisticsModel, object>>("品牌名称", p => p.ProdSaleList.brandName));
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowBusinessStatisticsModel, object>>("商品名称", p => p.ProdSaleList.productName));
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowBusinessStatisticsModel, object>>("成交量", p => p.ProdSaleList.tradVolume));
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowBusinessStatisticsModel, object>>("成交总金额（元）", p => p.ProdSaleList.tradTotalMoney));
                    break;
                default:
                    break;
            }
            return type;
        }

        private void LoadDstChannels()
        {
        }

        private void LoadBrandStatistics()
        {
            // A failed call sets Error and shows the message. A successful call with a null
            // response or null data sets Error without a dialog.
            SalesChannelManager.GetDstBrandStatistics(CurrentPagination, DstStatisticsFilter, (isSuc, res, msg) =>
            {
                var showList = new ObservableCollection<ShowBusinessStatisticsModel>();
                if (isSuc)
                {
                    if (res != null && res.data != null)
                    {
                        // Pagination totals are copied from the response before the rows are
                        // built.
                        CurrentPagination.TotalCount = res.totalRows;
                        CurrentPagination.TotalPage = res.totalPages;
                        // Numbering starts at 1 for each response, so it restarts on every page:
                        // three records become SortIndex 1, 2 and 3.
                        int index = 1;
                        foreach (var brandSaleStatistic in res.data)
                        {
                            var show = new ShowBusinessStatisticsModel(index++, brandSaleStatistic);
                            showList.Add(show);
                        }
                        // The whole collection is replaced rather than filled in place, so the
                        // grid receives one change for the new page.
                        ShowList = showList;
                    }
                    else
                        LoadingStatus = LoadingStatusType.Error;
                }
                else
                {
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(msg, "提示");
                }
            });
        }

        private void LoadChannelStatistics()
        {
            // Handled the same way as the brand query, except that each row wraps a channel price
            // record.
            SalesChannelManager.GetDstChannelStatistics(CurrentPagination, DstStatisticsFilter, (isSuc, res, msg) =>
            {
                var showList = new ObservableCollection<ShowBusinessStatisticsModel>();
                if (isSuc)
                {
                    if (res != null && res.data != null)
                    {
                        CurrentPagination.TotalCount = res.totalRows;
                        CurrentPagination.TotalPage = res.totalPages;
                        int index = 1;
                        foreach (var singlePriceType in res.data)
                        {
                            var show = new ShowBusinessStatisticsModel(index++, singlePriceType);
                            showList.Add(show);
                        }
                        ShowList = showList;
                    }
                    else
                        LoadingStatus = LoadingStatusType.Error;
                }
                else
                {
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(msg, "提示");
                }
            });
        }

        private void LoadProdStatistics()
        {
            SalesChannelManager.GetDstProdStatistics(CurrentPagination, DstStatisticsFilter, (isSuc, res, msg) =>
            {
                var showList = new ObservableCollection<ShowBusinessStatisticsModel>();
                if (isSuc)
                {
                    // This response nests the paged rows under singleSale and keeps the totals at
                    // the top level. All three levels must be non-null, otherwise the status is
                    // set to Error.
                    if (res != null && res.singleSale != null && res.singleSale.data != null)
                    {
                        CurrentPagination.TotalCount = res.singleSale.totalRows;
                        CurrentPagination.TotalPage = res.singleSale.totalPages;
                        // Only this mode sets the totals, and it does so from the same response as
                        // the rows.
                        TotalMoney = res.totalMoney;
                        TotalVolume = res.totalVolume;
                        int index = 1;
                        foreach (var singleSaleStatistic in res.singleSale.data)
                        {
                            var show = new ShowBusinessStatisticsModel(index++, singleSaleStatistic);
                            showList.Add(show);
                        }
                        ShowList = showList;
                    }
                    else
                        LoadingStatus = LoadingStatusType.Error;
                }
                else
                {
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(msg, "提示");
                }
            });
        }
    }
}
