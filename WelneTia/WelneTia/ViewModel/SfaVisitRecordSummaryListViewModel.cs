/*
 * Shows a paged, filterable list of visit-record summaries, fetched through
 * SfaSrManager.QuerySrVisitLog and published to the grid by replacing ShowList. OnInit prepares
 * the filter and the status dictionary, then OnLoaded fetches a page unless the view was reached
 * by a back navigation. Row commands open either the detailed record list for that row or an HTML
 * map page. Before the map page opens, the row's visited stores are pushed into the single JsEvent
 * object that goes with it.
 */
using CefSharp;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Service.CefNotify;
using QuavoTor;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Model.Contract;
using QuavoTor.Service.Navigation;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class SfaVisitRecordSummaryListViewModel : BaseDataGridViewModel<ShowSrModel>
    {
        #region Private Properties

        /// <summary>
        /// Set by OnNavigatedTo and cleared by OnLoaded right after it is checked, so it suppresses
        /// exactly one load.
        /// </summary>
        private bool isGoBack = false;

        private ShowSrFilterModel _showFilter;
        private List<KeyValuePair<string, string>> _statusList;
        private RelayCommand<ShowSrModel> _toDetailsCmd;
        private RelayCommand<ShowSrModel> _showLoctionMap;
        private RelayCommand _queryCmd;
        #endregion

        public SfaVisitRecordSummaryListViewModel()
        {
        }

        #region Public Properties

        /// <summary>
        /// Created lazily so OnInit can assign Status even when no filter was delivered with the
        /// navigation.
        /// </summary>
        public ShowSrFilterModel ShowFilter
        {
            get
            {
                if (_showFilter == null)
                {
                    _showFilter = new ShowSrFilterModel();
                }
                return _showFilter;
            }
            set { Set(() => ShowFilter, ref _showFilter, value); }
        }

        public List<KeyValuePair<string, string>> StatusList
        {
            get { return _statusList; }
            set { Set(() => StatusList, ref _statusList, value); }
        }



        public RelayCommand<ShowSrModel> ToDetailsCmd
        {
            get
            {
                // Built once and cached; the clicked row travels to the target page as Info
                // together with this view model's dialog service.
                return _toDetailsCmd ?? (_toDetailsCmd = new RelayCommand<ShowSrModel>(model =>
                {
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("SfaVisitRecordListPage",
                            new DeliverModel
                            {
                                DiaLogService = DialogService,
                                Info = model
                            });
                }));
            }
        }

        public RelayCommand<ShowSrModel> ShowLoctionMap
        {
            get
            {
                return _showLoctionMap ?? (_showLoctionMap = new RelayCommand<ShowSrModel>(model =>
                {
                    // The stores are set on the same JsEvent instance that the deliver model
                    // carries, so each click overwrites the stores left by the previous row.
                    SetJsStore(model.SrVisitLogSummary.SfaSrVisitLogInfoList);
                    DeliverHtmlModel deliverModel = new DeliverHtmlModel
                    {
                        DiaLogService = DialogService,
                        Url = "{H5_APP_ADDRESS_URL}/SRFieldServiceManagement/?type=visitpath",
                        JsEvent = JsEvent
                    };
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("HtmlWebPage", deliverModel);
                }));
            }
        }

        /// <summary>
        /// One instance lives for the lifetime of the view model and is reused for every map
        /// navigation.
        /// </summary>
        private SFAJsEvent JsEvent = new SFAJsEvent();

        public RelayCommand QueryCmd
        {
            get
            {
                return _queryCmd ?? (_queryCmd = new RelayCommand(
                    () =>
                    {
                        RefreshShowList();
                    }
                ));
            }
        }
        #endregion

        #region Overridden

        protected override void OnInit()
        {
            base.OnInit();
            if (DeliverContext?.Info is ShowSrFilterModel)
            {
                ShowFilter = DeliverContext.Info as ShowSrFilterModel;
            }
            // Status always defaults to the first dictionary entry, overriding any Status the
            // delivered filter held; an empty dictionary gives a default pair with null key and
            // value.
            StatusList = BaseManager.GetLocalCommonDict("SrPlanStatus");
            ShowFilter.Status = StatusList.FirstOrDefault();
        }
        protected override void OnLoaded()
        {
            base.OnLoaded();
            if (!isGoBack)
            {
                LoadDataForPagination();
            }
            isGoBack = false;
        }

        protected override void OnNavigatedTo(object param)
        {
            base.OnNavigatedTo(param);
            if (param != null && ((DeliverModel)param).Info as string == Consts.Deliver_Back)
            {
                // OnLoaded then skips the reload once, so returning from a details page keeps the
                // current page and filter.
                isGoBack = true;
            }
        }

        protected override string ExportFieldMapping()
        {
            // Columns are added only while the mapping is empty, so repeated exports do not
            // duplicate them; the returned string is this export's title.
            base.ExportFieldMapping();
            //不考虑分页时数据导出字段映射
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("序号",
                                    p => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("业代姓名",
                                    p => p.SrVisitLogSummary.SrName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("业代电话",
                                    p => p.SrVisitLogSummary.SrMobile));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("拜访时间",
                                    p => p.SrVisitLogSummary.VisitDate));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("计划拜访门店数",
                                    p => p.SrVisitLogSummary.PlanCount));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("实际拜访门店数",
                                    p => p.SrVisitLogSummary.RealCount));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("拜访计划是否完成",
                                    p => p.CompletedStatus.Value));
            }
            return "拜访计划记录列表";
        }

        /// <summary>
        ///     使用分页加载数据，需要在本函数实现逻辑
        /// </summary>
        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // Each callback builds a fresh collection and assigns it to ShowList, so a failed
            // query leaves the grid empty instead of showing the previous page.
            SfaSrManager.QuerySrVisitLog(ShowFilter, CurrentPagination,
                (isSuc, errMsg, data) =>
                {
                    var list = new ObservableCollection<ShowSrModel>();

                    if (isSuc)
                    {
                        CurrentPagination.TotalCount = data.totalRows;
                        CurrentPagination.TotalPage = data.totalPages;
                        if (data.data != null)
                        {
                            var len = data.data.Length;
                            for (var i = 0; i < len; i++)
                            {
                                // Matches the record's IsComplete code to a status key; without a
                                // match the pair is default, with null key and value.
                                var status = StatusList.FirstOrDefault(p=>p.Key == data.data[i].IsComplete);                              
                                // i + 1 numbers rows within the current page only, so the third
                                // row of any page gets 3.
                                var showSr = new ShowSrModel(data.data[i], i + 1,status);
                                list.Add(showSr);
                            }
                        }
                    }
                    else
                    {
                        // Only the failure path marks the loading state; success leaves
                        // LoadingStatus to the base class.
                        LoadingStatus = LoadingStatusType.Error;
                        DialogService.ShowMessage(errMsg, "提示");
                    }
                    ShowList = list;
                });
        }

        /// <summary>
        /// A null visitLogs still calls SetBindStores, passing an empty list, so the map page gets
        /// no stores from an earlier row.
        /// </summary>
        private void SetJsStore(IEnumerable<R98008findSrVisitLogList> visitLogs)
        {
            var stores = new List<SFAStore>();
            SFAStore store;
            if (visitLogs != null)
            {
                // The s?. accesses mean a null entry yields a store with null name, code and
                // coordinates rather than an exception; every store is sent as checked and bound.
                visitLogs.ToList().ForEach(s =>
                {
                    store = new SFAStore()
                    {
                        isChecked = true,
                        isBinded = true,
                        storeName = s?.storeName,
                        storeCode = s?.storeCode,
                        storeLat = s?.storeLat,
                        storeLon = s?.storeLon
                    };
                    stores.Add(store);
                });
            }
            JsEvent.SetBindStores(stores);
        }
        #endregion
    }
}
