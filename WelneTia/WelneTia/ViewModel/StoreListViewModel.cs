/*
 * Drives the store list grid, which runs in one of two modes. Exchange mode fetches one server
 * page at a time from OrderManager. The normal mode fetches every store once, keeps them in the
 * shared BaseManager.FullStoreList, and filters that list in memory by channel, name, mobile, tag
 * and whitelist status. Most filter setters re-run QueryByCondition at once. Refresh loads the
 * channel list first, and only once per instance, before LoadStoreList, because each row model is
 * built with those channels. The whitelist commands turn rows into modify requests, and saving
 * sends one changed row per call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Common.Logging;
using QuavoTor.Global.Extension;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Model.Contract;
using QuavoTor.Module.IM.Contact;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;
using WelneTia.Model;
using KeyValuePair = System.Collections.Generic.KeyValuePair<string, string>;
using System.Windows;

namespace WelneTia.ViewModel
{
    public class StoreListViewModel : BaseDataGridViewModel<ShowStoreModel>
    {
        private string _queryName = string.Empty;
        private string _queryMobile = string.Empty;
        /// <summary>
        /// Set only by the one-argument constructor. When true and BaseManager.FullStoreList is
        /// already filled, LoadStoreList reuses that list instead of sending a request.
        /// </summary>
        private bool _selectOnly;
        /// <summary>
        /// Stays null until the first channel fetch in Refresh succeeds, so it also decides whether
        /// that fetch is needed. It is passed into every ShowStoreModel built in normal mode.
        /// </summary>
        private List<Channel> _cacheChannelList = null;
        private ObservableCollection<Channel> _channelList;
        private bool _isExchangeStoreList;
        private RelayCommand<object> _jumpOrderDetailCmd;
        private RelayCommand<object> _popSrListCmd;
        private RelayCommand<object> _popContactSrCmd;
        private RelayCommand _queryCmd;
        private Channel _selectedChannel;
        private string _salerInfo;
        private ObservableCollection<ShowStoreModel> _pageStoreList;
        private bool _isWhiteList;
        private List<KeyValuePair> _storeTagList;
        private KeyValuePair _selectedStoreTag;
        private KeyValuePair _selectedWhiteList;
        private RelayCommand<object> _addToWhiteListCmd;
        private RelayCommand<object> _delFromWhiteListCmd;
        /// <summary>
        /// Builds the tag filter choices. An entry with an empty key, meaning all tags, goes first,
        /// and the dictionary entry with key "0" gets its own label. Selecting the empty key makes
        /// QueryByCondition skip the tag test. Changing SelectedStoreTag does not re-filter on its
        /// own.
        /// </summary>
        public StoreListViewModel()
        {
            #region 门店标签
            var tags = BaseManager.CommonDicts["storeTag"];
            var tagNew = new List<KeyValuePair>();
            tagNew.Add(new KeyValuePair("", "所有标签"));
            foreach (var t in tags)
            {
                if (t.Key == "0")
                    tagNew.Add(new KeyValuePair("0", "无"));
                else
                    tagNew.Add(t);
            }
            StoreTagList = tagNew;
            SelectedStoreTag = tagNew.FirstOrDefault(kv => kv.Key == "");
            #endregion
        }

        /// <summary>
        /// Does not chain to the parameterless constructor, so StoreTagList stays null here.
        /// SelectedStoreTag keeps its default value with a null Key, which QueryByCondition treats
        /// the same as no tag filter.
        /// </summary>
        public StoreListViewModel(bool isSelectOnly)
        {
            _selectOnly = isSelectOnly;
        }

        public bool IsWhiteList
        {
            get { return _isWhiteList; }
            set { Set(() => IsWhiteList, ref _isWhiteList, value); }
        }

        public ObservableCollection<Channel> ChannelList
        {
            get { return _channelList; }
            set
            {
                Set(() => ChannelList, ref _channelList, value);
            }
        }

        public bool IsExchangeStoreList
        {
            get { return _isExchangeStoreList; }
            set
            {
                Set(() => IsExchangeStoreList, ref _isExchangeStoreList, value);
            }
        }

        /// <summary>
        /// Computed on each read from two BaseManager flags and IsWhiteList. It is false in either
        /// of those two modes and in the whitelist view.
        /// </summary>
        public bool IsShowContactStore
        {
            get
            {
                return !BaseManager.IsDst && !BaseManager.IsVtc
                    //不是白名单
                    && !IsWhiteList;
            }
        }

        public ObservableCollection<ShowStoreModel> PageStoreList
        {
            get { return _pageStoreList; }
            set
            {
                Set(() => PageStoreList, ref _pageStoreList, value);
            }
        }

        public string SalerInfo
        {
            get { return _salerInfo; }
            set
            {
                Set(() => SalerInfo, ref _salerInfo, value);
            }
        }

        public List<KeyValuePair> StoreTagList
        {
            get { return _storeTagList; }
            set
            {
                Set(() => StoreTagList, ref _storeTagList, value);
            }
        }

        public KeyValuePair SelectedStoreTag
        {
            get { return _selectedStoreTag; }
            set
            {
                Set(() => SelectedStoreTag, ref _selectedStoreTag, value);
            }
        }

        /// <summary>
        /// Read again from the local dictionary on every access. OnInit picks its first entry as
        /// the default whitelist filter.
        /// </summary>
        public List<KeyValuePair> WhiteListList
        {
            get { return BaseManager.GetLocalCommonDict("StoreWhiteList"); }
        }

        /// <summary>
        /// Every assignment re-filters, even one that does not change the value. With a non-empty
        /// key, only rows whose relationStatus equals that key stay visible.
        /// </summary>
        public KeyValuePair SelectedWhiteList
        {
            get { return _selectedWhiteList; }
            set
            {
                Set(() => SelectedWhiteList, ref _selectedWhiteList, value);
                QueryByCondition();
            }
        }

        public string QueryName
        {
            get { return _queryName; }
            set
            {
                //设置值变化的时候需要重新加载数据
                if (_queryName != value)
                {
                    Set(() => QueryName, ref _queryName, value);
                    QueryByCondition();
                }
            }
        }

        public string QueryMobile
        {
            get { return _queryMobile; }
            set
            {
                Set(() => QueryMobile, ref _queryMobile, value);
                QueryByCondition();
            }
        }

        public Channel SelectedChannel
        {
            get { return _selectedChannel; }
            set
            {
                Set(() => SelectedChannel, ref _selectedChannel, value);
                QueryByCondition();
            }
        }

        //移至白名单
        public RelayCommand<object> AddToWhiteListCmd
        {
            get
            {
                // Created once on first access. A row passed as the parameter is the only store
                // acted on; a null parameter falls back to the checked rows. "1" is the target
                // relationStatus for adding.
                return _addToWhiteListCmd ?? (_addToWhiteListCmd = new RelayCommand<object>(
                    (obj) =>
                    {
                        var modifyList = GetWhiteListModifyList(obj as ShowStoreModel, "1");
                        if (modifyList.Count > 0)
                        {
                            //3.批量发送网络请求。
                            EmployeeManager.ModifyWhiteList(modifyList.ToArray(), result =>
                            {
                                // Success needs both the transport flag and a true data value,
                                // since the data is cast straight to bool. A full Refresh then
                                // clears the grid and reloads it so that relationStatus is
                                // current.
                                if (result.Ok && (bool)result.data)
                                {
                                    DialogService.ShowMessage("添加白名单成功", "提示");
                                    Refresh(true);
                                }
                                else
                                {
                                    DialogService.ShowMessage(result.subMessage, "提示");
                                }
                            });
                        }

                    }));
            }
        }
        //从白名单移除
        public RelayCommand<object> DelFromWhiteListCmd
        {
            get
            {
                return _delFromWhiteListCmd ?? (_delFromWhiteListCmd = new RelayCommand<object>(
                    (obj) =>
                    {
                        // Same flow as AddToWhiteListCmd, with "0" as the target relationStatus.
                        var modifyList = GetWhiteListModifyList(obj as ShowStoreModel, "0");
                        if (modifyList.Count > 0)
                        {
                            //3.批量发送网络请求。
                            EmployeeManager.ModifyWhiteList(modifyList.ToArray(), result =>
                            {
                                if (result.Ok && (bool)result.data)
                                {
                                    DialogService.ShowMessage("移除白名单成功", "提示");
                                    Refresh(true);
                                }
                                else
                                {
                                    DialogService.ShowMessage(result.subMessage, "提示");
                                }
                            });
                        }
                    }));
            }
        }

        public RelayCommand<object> JumpOrderDetailtCmd
        {
            get
            {
                return _jumpOrderDetailCmd ?? (_jumpOrderDetailCmd = new RelayCommand<object>(
                    (obj) =>
                    {
                        // Gives the key "OrderSpecialPage-0". The clicked row goes to that page as
                        // DeliverModel.Info.
                        string pageKey = string.Format("{0}-{1}", "OrderSpecialPage", 0);

                        ViewModelLocator.Common.HomeInnerPageService.NavigateBy(pageKey, new DeliverModel
                        {
                            Info = obj,
                            DiaLogService = DialogService
                        });
                    }));
            }
        }

        public RelayCommand<object> PopSrListCmd
        {
            get
            {
                return _popSrListCmd ?? (_popSrListCmd = new RelayCommand<object>(
                    (obj) =>
                    {
                        // Opens the popup with the clicked row as Info and passes on this view's
                        // dialog service.
                        DialogService.ShowPopPage("SrListPage",
                            DialogType.None,
                            new DeliverModel { DiaLogService = DialogService, Info = obj },
                            true, "确定", "取消", true);
                    }));
            }
        }

        public RelayCommand<object> PopContactSrCmd
        {
            get
            {
                return _popContactSrCmd ?? (_popContactSrCmd = new RelayCommand<object>(
                    obj =>
                    {
                        // Only a ShowStoreModel row with a non-empty huiChatId opens a chat. Any
                        // other input does nothing.
                        if (obj is ShowStoreModel)
                        {
                            var salerId = (obj as ShowStoreModel).Info.huiChatId;
                            if (!string.IsNullOrEmpty(salerId))
                            {
                                ViewModelLocator.Common.ToHIM(new P2pContact(salerId), null);
                            }
                        }
                    }));
            }
        }

        public RelayCommand QueryCmd
        {
            get
            {
                return _queryCmd ?? (_queryCmd
                    = new RelayCommand(() =>
                    {
                        RefreshShowList();
                    }));
            }
        }

        /// <summary>
        /// Order matters here. Setting SelectedWhiteList and then SelectedChannel each run
        /// QueryByCondition. If BaseManager.FullStoreList is still filled from an earlier load, the
        /// grid shows filtered cached rows before OnLoaded refreshes it.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            // The opener marks the whitelist view by passing the string "WhiteList" as Info.
            if (DeliverContext != null && "WhiteList".Equals(DeliverContext.Info?.ToString()))
            {
                IsWhiteList = true;
                SelectedWhiteList = WhiteListList.FirstOrDefault();
            }

            //查看订货通用
            if (DeliverContext is DeliverPostBackModel)
            {
                var deliverObj = (DeliverPostBackModel)DeliverContext;
                IsExchangeStoreList = deliverObj.IsExchangeStoreList;
                // In exchange mode, Info carries the saler value that LoadStoreList passes to
                // OrderManager.GetStoreList.
                SalerInfo = IsExchangeStoreList ? deliverObj.Info?.ToString() : "";
            }

            ChannelList = new ObservableCollection<Channel>();
            //默认所有
            ChannelList.Add(new Channel() { pricetypeName = "所有渠道" });
            SelectedChannel = ChannelList[0];
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Each load clears the grid and fetches again.
            Refresh(true);
        }

        /// <summary>
        /// The Count check fills the column list only on the first call, so repeated exports do not
        /// add duplicate columns. Each entry pairs a column header with a getter for the row.
        /// </summary>
        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("序号", r => r.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("门店名称", r => r.Info.salerPoiName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("店主名称", r => r.Info.salerName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("手机号", r => r.Info.salerMobile));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("所属客户组", r => r.Info.priceType));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("自定义收货地址", r => r.DealerSalerAddress));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("默认送货人", r => r.SelectedDriver.nickName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("默认确认天数", r => r.SelectedDaysInterval.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("门店标签", r => r.SelectedStoreTag.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("省", r => r.Info.provinceName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("市", r => r.Info.cityName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("区县", r => r.Info.countyName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("门店地址", r => r.Info.salerAddress));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("经销商门店编码", r => r.Info.salerPoiCode));
            }

            return "门店列表";
        }

        /// <summary>
        /// The break limits each call to the first changed row, so one save request runs at a time.
        /// On success, Refresh(false) reloads without clearing, so the rows stay visible. On
        /// failure, the message is shown and OnResetData runs.
        /// </summary>
        protected override void OnSaveChanges()
        {
            //找到一个需要保存的Item，直接保存。保存成功后，再次触发该事件。
            foreach (ShowStoreModel item in ShowList)
            {
                if (item.DataChanged)
                {
                    //保存
                    var changedModel = item.GetChangedModel();
                    StoreManager.SubmitStoreChanges(changedModel, (result, msg) =>
                    {
                        if (result)
                        {
                            Refresh(false);
                        }
                        else
                        {
                            DialogService.ShowMessage(msg, "提示");
                            OnResetData();
                        }
                    });
                    break;
                }
            }
        }

        /// <summary>
        /// A page change does a clearing Refresh, which only affects the server-paged exchange
        /// mode. The normal mode always reports a single page.
        /// </summary>
        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            Refresh();
        }

        private void LoadStoreList()
        {
            // Exchange mode: the server pages the results by CurrentPagination, and the cached
            // full list is not used.
            if (IsExchangeStoreList)
            {
                OrderManager.GetStoreList(SalerInfo, CurrentPagination, (bSucc, msg, result) =>
                {
                    if (bSucc)
                    {
                        if (result != null && result.data != null)
                        {
                            var list = result.data;
                            int sortIndex = 0;
                            var ob = new ObservableCollection<ShowStoreModel>();
                            foreach (var item in list)
                            {
                                var store = new ShowStoreModel(item);
                                // Numbering restarts at 1 on every page, so a page of three stores
                                // gets 1, 2 and 3.
                                store.SortIndex = ++sortIndex;
                                ob.Add(store);

                                // Keeps selection to a single row. Each handler walks the page
                                // collection it captured, clears IsSelected on every other row,
                                // and copies the chosen store's code, names and mobile into the
                                // DeliverPostBackModel's BackInfo. IsExchangeStoreList is set in
                                // OnInit only from a DeliverPostBackModel context, and this cast
                                // relies on that.
                                store.OnSelectedAction += obj =>
                                {
                                    ob.ForEach(s =>
                                    {
                                        if (obj != s)
                                        {
                                            s.IsSelected = false;
                                        }

                                        if (s.IsSelected)
                                        {
                                            //如果作此实例对应的讯息的容器有设置准备对象，则写值到内容中
                                            var retCrcModel = (DeliverContext as DeliverPostBackModel).BackInfo as ShowStoreModel;
                                            if (retCrcModel != null)
                                            {
                                                retCrcModel.StoreCode = obj.StoreCode;
                                                retCrcModel.StoreName = obj.StoreName;
                                                retCrcModel.SalerName = obj.SalerName;
                                                retCrcModel.StoreMobile = obj.StoreMobile;
                                            }
                                        }
                                    });
                                };
                            }
                            // An empty page sets LoadedAndNoOne and keeps the current ShowList, so
                            // rows remain unless Refresh cleared them first.
                            if (ob != null && ob.Count > 0)
                            {
                                // The totals come from the server's totalRows and totalPages, not
                                // from the size of the page.
                                CurrentPagination.TotalCount = result.totalRows;
                                CurrentPagination.TotalPage = result.totalPages;
                                ShowList = ob;
                            }
                            else
                            {
                                LoadingStatus = LoadingStatusType.LoadedAndNoOne;
                            }
                        }
                        else
                        {
                            LoadingStatus = LoadingStatusType.Error;
                        }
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
                //弹出门店列表时，查看全部门店，且已有数据时，无需再走网络请求加载数据，直接适应过滤条件后返回。
                if (_selectOnly && BaseManager.FullStoreList != null)
                {
                    ReloadStoreListFromCache();
                    return;
                }

                // Fetched before the store request. A null result is replaced with an empty list
                // in the callback, so each ShowStoreModel gets a non-null driver list.
                var deliverManList = EmployeeManager.QueryDeliverManList();

                StoreManager.GetStoreList(null, (JData, msg, IsSucess) =>
                {
                    try
                    {
                        if (IsSucess)
                        {
                            //序号管理
                            int sortIndex = 0;

                            if (deliverManList == null)
                            {
                                deliverManList = new List<Employee>();
                            }

                            // The numbering runs across the whole list. A null JData.list leaves
                            // obList null, which leads to LoadedAndNoOne.
                            var obList = JData.list?.Select(r =>
                            {
                                var s = new ShowStoreModel(r, _cacheChannelList, deliverManList);
                                s.SortIndex = ++sortIndex;
                                return s;
                            }).ToList();

                            if (obList != null && obList.Count > 0)
                            {
                                // Stores the result in shared static state. Later select-only
                                // loads and every QueryByCondition call read it from there.
                                BaseManager.FullStoreList = obList;
                                ShowList = obList.ToObservableCollection();

                                // BackInfo keeps the collection assigned just above.
                                // QueryByCondition then replaces ShowList with a new filtered
                                // collection, but that collection holds the same row objects, so
                                // selection flags set on screen still show through BackInfo.
                                if (_selectOnly && DeliverContext is DeliverPostBackModel)
                                {
                                    ((DeliverPostBackModel)DeliverContext).BackInfo = ShowList;
                                }

                                QueryByCondition();
                            }
                            else
                            {
                                LoadingStatus = LoadingStatusType.LoadedAndNoOne;
                            }
                        }
                        else
                        {
                            DialogService.ShowMessage(msg, "提示");
                            LoadingStatus = LoadingStatusType.Error;
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception in the callback becomes an Error status plus a log entry.
                        // It is not shown in a dialog.
                        LoadingStatus = LoadingStatusType.Error;
                        Logger.Log(LogType.Exception, "LoadStoreList Error:", e);
                    }
                });
            }
        }

        /// <summary>
        /// Changes the shared cached rows in place. It clears IsSelected and sets Visible on each
        /// of them before showing them again.
        /// </summary>
        private void ReloadStoreListFromCache()
        {
            //不需要填暂停，因为是直接从本地缓存中读取。
            var storeList = BaseManager.FullStoreList;
            storeList?.ForEach(s =>
            {
                s.IsSelected = false;           //保证之前选择的东西都被清零。
                s.Visible = true;
            });

            ShowList = storeList?.ToObservableCollection();

            if (_selectOnly && DeliverContext is DeliverPostBackModel)
            {
                ((DeliverPostBackModel)DeliverContext).BackInfo = ShowList;
            }
        }

        /// <summary>
        /// Filters only in normal mode and only once the full list is cached. Each test is skipped
        /// when its filter is empty. The whitelist test comes last and decides the result by
        /// itself. The pagination then reports one page. Example: with 120 cached stores and 7 name
        /// matches, TotalCount is 120, VisibleCount is 7 and TotalPage is 1.
        /// </summary>
        private void QueryByCondition()
        {
            if (!IsExchangeStoreList)
            {
                if (BaseManager.FullStoreList != null)
                {
                    ShowList = BaseManager.FullStoreList
                        .Where(s =>
                        {
                            if (SelectedChannel?.pricetypeId != null && SelectedChannel.pricetypeId != s.Info?.pricetypeId) return false;
                            // string.Contains does an ordinal, case-sensitive substring match, and
                            // a missing name fails whenever a name filter is set.
                            if (!string.IsNullOrEmpty(QueryName) && !(s.Info?.salerPoiName?.Contains(QueryName) == true)) return false;
                            if (!string.IsNullOrEmpty(QueryMobile) && !(s.Info.salerMobile?.Contains(QueryMobile) == true)) return false;
                            // The tag is compared as text. A storeTag of 0 becomes "0", which
                            // matches the relabelled "0" entry built in the constructor.
                            if (!string.IsNullOrEmpty(SelectedStoreTag.Key) && s.Info.storeTag.ToString() != SelectedStoreTag.Key) return false;

                            if (!string.IsNullOrEmpty(SelectedWhiteList.Key))
                            {
                                return s.Info.relationStatus == SelectedWhiteList.Key;
                            }

                            return true;
                        })
                        .ToObservableCollection();

                    CurrentPagination.TotalCount = BaseManager.FullStoreList.Count;
                    CurrentPagination.VisibleCount = ShowList.Count;
                    CurrentPagination.TotalPage = 1;
                }
            }

        }

        /// <summary>
        /// Pass false to keep the current rows on screen while reloading, as is done after a save.
        /// The status is set to Loading before any fetch starts.
        /// </summary>
        private void Refresh(bool withClear = true)
        {
            LoadingStatus = LoadingStatusType.Loading;

            if (withClear)
            {
                ShowList?.Clear();
            }

            // Channels are fetched only once, in normal mode. They are added after the placeholder
            // entry, and the store load then continues inside the callback.
            if (_cacheChannelList == null && !IsExchangeStoreList)
            {
                SalesChannelManager.GetChannelBrands(list =>
                {
                    _cacheChannelList = list;
                    //查询所有渠道
                    if (_cacheChannelList != null)
                    {
                        list.ForEach((c) => { ChannelList.Add(c); });
                        LoadStoreList();
                    }
                }, "saler", null, null);
            }
            else
            {
                LoadStoreList();
            }
        }


        /// <summary>
        /// Turns either the clicked row or the checked rows into modify requests. A row already at
        /// the target status is skipped. For example, adding three checked stores when one already
        /// has relationStatus "1" produces two requests.
        /// </summary>
        private List<WhiteListModifyInfo> GetWhiteListModifyList(ShowStoreModel storeModel, string addOrRemove)
        {
            var list = new List<ShowStoreModel>();
            var modifyList = new List<WhiteListModifyInfo>();

            //1.如果行内点击不为空，则忽略选择的门店，处理该门店。
            if (storeModel != null)
            {
                list.Add(storeModel);
            }
            else
            {
                //2.收集需要转换的门店实体
                var selectedList = GetSelectedList(true, true);
                foreach (var show in selectedList)
                {
                    list.Add(show);
                }
            }


            foreach (var item in list)
            {
                //目标操作为添加名单, 最右为0说是黑名单。目前只有0和1。
                if (item.Info.relationStatus != addOrRemove)
                {
                    // Each request names the store by its salerPoiCode as text, with "saler" as
                    // the partner type.
                    modifyList.Add(ExhcangeToModifyInfo(item.Info.salerPoiCode.ToString(), "saler", addOrRemove));
                }
            }

            if (modifyList.Count == 0)
            {
                // The empty list still goes back to the caller, and both whitelist commands send
                // nothing when it is empty.
                DialogService.ShowMessage("没有需要操作的门店。", "提示");
            }

            return modifyList;
        }

        private WhiteListModifyInfo ExhcangeToModifyInfo(string poiCode, string poiType, string addOrRemove)
        {
            var info = new WhiteListModifyInfo();
            info.partnerPoiCode = poiCode;
            info.partnerPoiType = poiType;
            info.relationStatus = addOrRemove;

            return info;
        }

    }

}
