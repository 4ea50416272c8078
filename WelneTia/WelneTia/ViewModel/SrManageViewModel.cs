/*
 * Manages the list of sales reps shown in a grid. LoadDataForPagination fetches the whole list in
 * one unfiltered call and treats it as a single page. QueryByCondition then hides or shows rows
 * locally by nick name, mobile, quantity and price permission, and white-list status. Every filter
 * property setter reruns QueryByCondition, so filtering needs no new request. OnInit builds both
 * permission option lists from the "orderLimit" dictionary, each headed by an "all" entry whose
 * Key is null, and preselects a white-list option when the page is opened with "WhiteList".
 * Commands add or remove reps from the white list and open reward, goal, performance and
 * shared-profit pages. OnSaveChanges sends edited permission rows to the server.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using QuavoTor.Common.Logging;
using QuavoTor.Global.Extension;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.ViewModel;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Navigation;
using WelneTia.Model.Bindable;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Service.CefNotify;

namespace WelneTia.ViewModel
{
    public class SrManageViewModel : BaseDataGridViewModel<ShowSrModel>
    {
        /// <summary>
        /// Option lists for the permission filters; OnInit replaces them with lists built from
        /// "orderLimit".
        /// </summary>
        private List<KeyValuePair<string, string>> _modifyPriceOpList;
        private List<KeyValuePair<string, string>> _modifyQtyOpList;
        /// <summary>
        /// Set to true only in OnInit, when the page is opened with "WhiteList".
        /// </summary>
        private bool _isWhiteList;
        private KeyValuePair<string, string> _selectedWhiteList;
        private KeyValuePair<string, string> _modifyQtyOp;
        private KeyValuePair<string, string> _modifyPriceOp;
        private string _mobile;
        private string _nickName;

        public SrManageViewModel()
        {
            if (IsInDesignMode) { }
        }

        #region properties
        public bool IsWhiteList
        {
            get
            {
                return _isWhiteList;
            }

            set
            {
                Set<bool>(() => IsWhiteList, ref _isWhiteList, value);
            }
        }
        public List<KeyValuePair<string, string>> ModifyPriceOpList
        {
            get
            {
                // Loads from the local "OrderModityRole" dictionary only if the list is read
                // before anything has been assigned.
                if (_modifyPriceOpList == null)
                {
                    _modifyPriceOpList = BaseManager.GetLocalCommonDict("OrderModityRole");
                }
                return _modifyPriceOpList;
            }

            set
            {
                Set<List<KeyValuePair<string, string>>>(() => ModifyPriceOpList, ref _modifyPriceOpList, value);
            }
        }

        public List<KeyValuePair<string, string>> ModifyQtyOpList
        {
            get
            {
                if (_modifyQtyOpList == null)
                {
                    _modifyQtyOpList = BaseManager.GetLocalCommonDict("OrderModityRole");
                }
                return _modifyQtyOpList;
            }

            set
            {
                Set<List<KeyValuePair<string, string>>>(() => ModifyQtyOpList, ref _modifyQtyOpList, value);
            }
        }

        /// <summary>
        /// Not cached; every read calls GetLocalCommonDict("SrWhiteList") again.
        /// </summary>
        public List<KeyValuePair<string, string>> WhiteListList
        {
            get
            {
                return BaseManager.GetLocalCommonDict("SrWhiteList");
            }
        }

        public KeyValuePair<string, string> SelectedWhiteList
        {
            get
            {
                return _selectedWhiteList;
            }

            set
            {
                Set<KeyValuePair<string, string>>(() => SelectedWhiteList, ref _selectedWhiteList, value);
                // The filter is reapplied on every assignment, even when Set found the value
                // unchanged. If no rows are loaded yet, QueryByCondition returns at once.
                QueryByCondition();
            }
        }


        public KeyValuePair<string, string> ModifyQtyOp
        {
            get
            {
                return _modifyQtyOp;
            }

            set
            {
                Set<KeyValuePair<string, string>>(() => ModifyQtyOp, ref _modifyQtyOp, value);
                // Same immediate local refiltering as SelectedWhiteList; the same holds for the
                // other filter setters below.
                QueryByCondition();
            }
        }

        public KeyValuePair<string, string> ModifyPriceOp
        {
            get
            {
                return _modifyPriceOp;
            }

            set
            {
                Set<KeyValuePair<string, string>>(() => ModifyPriceOp, ref _modifyPriceOp, value);
                QueryByCondition();
            }
        }

        public string Mobile
        {
            get
            {
                return _mobile;
            }

            set
            {
                Set<string>(() => Mobile, ref _mobile, value);
                QueryByCondition();
            }
        }

        public string NickName
        {
            get
            {
                return _nickName;
            }

            set
            {
                Set<string>(() => NickName, ref _nickName, value);
                QueryByCondition();
            }
        }

        private RelayCommand _queryCmd;
        public RelayCommand QueryCmd
        {
            get
            {
                return _queryCmd ?? (_queryCmd = new RelayCommand(() =>
                {
                    // Reloads from the server; the current local filters are reapplied at the end
                    // of LoadDataForPagination.
                    RefreshShowList();
                }));
            }
        }

        private RelayCommand<Object> _addToWhiteListCmd;
        public RelayCommand<Object> AddToWhiteListCmd
        {
            get
            {
                return _addToWhiteListCmd ?? (_addToWhiteListCmd = new RelayCommand<Object>((obj) =>
                {
                    // A non-row parameter becomes null here, which makes GetWhiteListModifyList
                    // fall back to the grid's selected rows.
                    ShowSrModel srModel = obj as ShowSrModel;
                    // "1" is the target RelationStatus for adding; rows that already have it are
                    // left out of the request.
                    List<WhiteListModifyInfo> modifyList = GetWhiteListModifyList(srModel,"1");
                    if (modifyList.Count > 0)
                    {
                        EmployeeManager.ModifyWhiteList(modifyList.ToArray(), (result)=>{
                            // Success requires both an Ok result and returned data; otherwise the
                            // server's subMessage is shown.
                            if (result.Ok && result.GotData())
                            {
                                DialogService.ShowMessage("添加成功","提示");
                                // Reloads so each row's RelationStatus reflects the change, and
                                // then the filters are reapplied.
                                this.LoadDataForPagination();
                            }
                            else
                            {
                                DialogService.ShowMessage(result.subMessage,"提示");
                            }
                        });
                    }
                }));
            }
        }
        private RelayCommand<Object> _delFromWhiteListCmd;
        public RelayCommand<Object> DelFromWhiteListCmd
        {
            get
            {
                return _delFromWhiteListCmd ?? (_delFromWhiteListCmd = new RelayCommand<Object>((obj) =>
                {
                    ShowSrModel srModel = obj as ShowSrModel;
                    // "0" is the target RelationStatus for removal, so only rows not already at
                    // "0" are sent.
                    List<WhiteListModifyInfo> modifyList = GetWhiteListModifyList(srModel,"0");
                    if (modifyList.Count > 0)
                    {
                        EmployeeManager.ModifyWhiteList(modifyList.ToArray(),(result) => {
                            // Here success is judged by result.data read as a bool, not by GotData
                            // as in the add command.
                            if (result.Ok && (bool)result.data)
                            {
                                DialogService.ShowMessage("移除白名单成功", "提示");
                                this.LoadDataForPagination();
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
        #endregion properties

        #region override methods
        private RelayCommand<ShowSrModel> _toModifyRewardGoalCmd;
        public RelayCommand<ShowSrModel> ToModifyRewardGoalCmd
        {
            get
            {
                return _toModifyRewardGoalCmd ?? (_toModifyRewardGoalCmd = new RelayCommand<ShowSrModel>((data) =>
                {
                    // Both reward commands open EditSrRewardPage with the rep's BusCustomerId and
                    // differ only in Header: "RewardGoal" here, "Reward" in ToModifyRewardCmd.
                    DeliverModel model= new DeliverModel()
                    {
                        Info = data.SrData.BusCustomerId,
                        Header = "RewardGoal",
                        DiaLogService = this.DialogService
                    };
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("EditSrRewardPage", model);
                }));
            }
        }
        private RelayCommand<ShowSrModel> _toModifyRewardCmd;
        public RelayCommand<ShowSrModel> ToModifyRewardCmd
        {
            get
            {
                return _toModifyRewardCmd ?? (_toModifyRewardCmd = new RelayCommand<ShowSrModel>((data) =>
                {
                    DeliverModel model = new DeliverModel()
                    {
                        Info = data.SrData.BusCustomerId,
                        Header = "Reward",
                        DiaLogService = this.DialogService
                    };
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("EditSrRewardPage", model);
                }));
            }
        }

        /// <summary>
        /// One shared event object for every goal window opened from this view; SelectedSr is
        /// overwritten on each open.
        /// </summary>
        private SrGoalJsEvent srGoalJs = new SrGoalJsEvent();

        private RelayCommand<ShowSrModel> _toGoalManagerCmd;
        public RelayCommand<ShowSrModel> ToGoalManagerCmd
        {
            get
            {
                return _toGoalManagerCmd ?? (_toGoalManagerCmd = new RelayCommand<ShowSrModel>((data) =>
                {
                    // Set before navigating, so the window receives an event object that already
                    // holds the chosen rep's id.
                    this.srGoalJs.SelectedSr = data.SrData.BusCustomerId;
                    DeliverHtmlModel model = new DeliverHtmlModel()
                    {
                        Key = "HtmlWebPage",
                        DiaLogService = DialogService,
                        Url = "{H5_APP_ADDRESS_URL}/sr_home_page/#/?role=dealer",
                        JsEvent = this.srGoalJs
                    };
                    // Goes through WindowNaviService rather than HomeInnerPageService, unlike the
                    // other navigation commands here.
                    WindowNaviService.Current.Navigate("HtmlWebWindow", model, true, false);
                }));
            }
        }
        private RelayCommand<ShowSrModel> _toPerformanceStatisticsCmd;
        public RelayCommand<ShowSrModel> ToPerformanceStatisticsCmd
        {
            get
            {
                return _toPerformanceStatisticsCmd ?? (_toPerformanceStatisticsCmd = new RelayCommand<ShowSrModel>((data) =>
                {
                    DeliverModel model = new DeliverModel()
                    { 
                        Info = data.SrData.BusCustomerId,
                        Header = data.SrData.BusName,
                        DiaLogService = DialogService
                    };
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("SrPerformanceStatisticsPage", model);
                }));
            }
        }

        private RelayCommand<ShowSrModel> _toSharedProfitCmd;
        public RelayCommand<ShowSrModel> ToSharedProfitCmd
        {
            get
            {
                return _toSharedProfitCmd ?? (_toSharedProfitCmd = new RelayCommand<ShowSrModel>((data) =>
                {
                    DeliverModel model = new DeliverModel()
                    {
                        Info = data,
                        DiaLogService = DialogService
                    };
                    // The list reloads only when the popup returns true; any other result leaves
                    // the rows as they are.
                    DialogService.ShowPopPage("SrSharedProfitPage", DialogType.OkCancle, model, true, "确定", "取消", true).ContinueOnUI((result) => {
                        if (result)
                        {
                            RefreshShowList();
                        }
                    });
                }));
            }
        }
        #endregion

        #region LifeCycle

        protected override void OnInit()
        {
            base.OnInit();
            if (DeliverContext != null)
            {
                // Info?.ToString() yields null for a missing Info, and "WhiteList".Equals(null) is
                // false, so no exception occurs.
                if ("WhiteList".Equals(DeliverContext.Info?.ToString()))
                {
                    IsWhiteList = true;
                    // On an empty dictionary FirstOrDefault gives a pair with a null Key, which
                    // QueryByCondition treats as no white-list filter.
                    SelectedWhiteList = WhiteListList.FirstOrDefault();
                }
            }

            var orgOpList =BaseManager.GetCommonDict("orderLimit");
            // Two separate lists receive the same items, so inserting the "all" entry into one
            // does not touch the other.
            ModifyPriceOpList = new List<KeyValuePair<string, string>>();
            ModifyQtyOpList = new List<KeyValuePair<string, string>>();
            foreach (var item in orgOpList)
            {
                ModifyPriceOpList.Add(item);
                ModifyQtyOpList.Add(item);
            }
            // The null Key means "any": string.IsNullOrEmpty(null) is true, so every row passes
            // this test in QueryByCondition.
            ModifyPriceOp = new KeyValuePair<string, string>(null,"所有编辑价格权限");
            ModifyQtyOp = new KeyValuePair<string, string>(null, "所有编辑数量权限");
            // Inserted at index 0 so the "all" entry comes first and matches the selected value.
            ModifyPriceOpList.Insert(0,ModifyPriceOp);
            ModifyQtyOpList.Insert(0, ModifyQtyOp);
            return;
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Loads directly through LoadDataForPagination rather than RefreshShowList.
            LoadDataForPagination();
        }
        #endregion

        #region Export

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            if (ExportMapping.Count == 0)
            {

                ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("序号"
                            , (p) => { return p.SortIndex; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("业代手机号"
                           , (p) => { return p.SrData.Mobile; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("业代姓名"
                           , (p) => { return p.SrData.BusName; }));
                // Exports the display Value of each permission option, not its Key.
                ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("是否可修改价格"
                           , (p) => { return p.ModifyPriceOp.Value; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("是否可修改数量"
                          , (p) => { return p.ModifyQtyOp.Value; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("最后登录时间"
                           , (p) => { return p.SrData.CustLastLoginTime; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("本月收益目标" 
                           , (p) => { return p.SrData.RewardGoal; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("本月收益进度" 
                           , (p) => { return p.SrData.Reward; }));
            }
            return "业代列表";
           
        }
        #endregion


        /// <summary>
        /// Saves each row with DataChanged set. On each success the list reloads. On failure the
        /// row's edits are rolled back with ResetData, so the grid does not show a value the server
        /// refused.
        /// </summary>
        protected override void OnSaveChanges()
        {
            try
            {
                // ToList takes a snapshot of the changed rows, so the loop does not enumerate
                // ShowList while a callback replaces it.
                foreach (ShowSrModel itemChanged in ShowList.Where(p => p.DataChanged).ToList())
                {
                    // Sends one request per changed row, and each success calls RefreshShowList,
                    // so three edited rows can cause three reloads.
                    EmployeeManager.ModifySrRole(itemChanged.SrData.BusCustomerId, itemChanged.ModifyPriceOp.Key, itemChanged.ModifyQtyOp.Key
                        , (isSuc, errorMsg, result) =>
                        {
                            if (isSuc)
                            {
                                RefreshShowList();
                            }
                            else
                            {
                                DialogService.ShowMessage(errorMsg, "提示");
                                // itemChanged is a fresh variable in each iteration, so each
                                // callback resets its own row.
                                itemChanged.ResetData();
                            }
                        });
                }
            }
            catch (Exception e)
            {
                // Exceptions are only logged; the loop stops at the first one, so later changed
                // rows are not sent.
                Logger.Log(QuavoTor.Common.Logging.LogType.Exception, "保存业代信息更改失败", e);
            }
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // All four query arguments are null, so the full list comes back and all paging and
            // filtering is done locally.
            EmployeeManager.QuerySrList(null,null,null,null,(isSuc, errMsg, result) =>
            {
                ObservableCollection<ShowSrModel> list = new ObservableCollection<ShowSrModel>();
                if (isSuc && result != null)
                {
                    // Both counts start at the full row count with one page; QueryByCondition then
                    // narrows VisibleCount to the matching rows.
                    CurrentPagination.VisibleCount = CurrentPagination.TotalCount = result.Length;
                    CurrentPagination.TotalPage = 1;
                    for (int i = 0; i < result.Length; i++)
                    {
                        ShowSrModel showSrModel = new ShowSrModel(result[i]);
                        // Numbers are assigned before filtering, so hidden rows keep theirs and
                        // visible numbers can have gaps, e.g. hiding row 2 shows 1 then 3.
                        showSrModel.SortIndex = i + 1;
                        list.Add(showSrModel);
                    }
                }
                else
                {
                    LoadingStatus = QuavoTor.Service.Pagination.LoadingStatusType.Error;
                    DialogService.ShowMessage(errMsg, "提示");
                }
                // ShowList is replaced even on failure, in which case the new list is empty and
                // earlier rows disappear.
                ShowList = list;
                QueryByCondition();
            });
        }

        private void QueryByCondition()
        {
            // With no rows there is nothing to filter, and VisibleCount keeps its earlier value.
            if (ShowList == null || ShowList.Count == 0)
            {
                return;
            }
            this.ShowList.ForEach(p => {
                // A row is visible only if it passes every filter, and an empty filter passes all
                // rows. Name and mobile use Contains, which is a case-sensitive substring test;
                // the three option filters need an exact Key match. Example: NickName "Li" with
                // the other filters empty shows every rep whose BusName contains "Li".
                if ((string.IsNullOrEmpty(NickName) || p.SrData.BusName.Contains(NickName))
                 && (string.IsNullOrEmpty(Mobile) || p.SrData.Mobile.Contains(Mobile))
                 && (string.IsNullOrEmpty(ModifyQtyOp.Key) || ModifyQtyOp.Key == p.ModifyQtyOp.Key)
                 && (string.IsNullOrEmpty(ModifyPriceOp.Key) || ModifyPriceOp.Key == p.ModifyPriceOp.Key)
                 && (string.IsNullOrEmpty(SelectedWhiteList.Key) || SelectedWhiteList.Key == p.SrData.RelationStatus))
                {
                    p.Visible=true;
                }
                else
                {
                    p.Visible = false;
                }
            });
            // Counts the rows that passed, e.g. 10 loaded rows with 3 matches gives 3.
            CurrentPagination.VisibleCount = ShowList.Count(p=>p.Visible);
        }

        /// <summary>
        /// Returns request items for the given row, or for the grid's selected rows when srModel is
        /// null. Rows whose RelationStatus already equals addOrRemove are skipped. Example: of
        /// three selected reps, one already at "1", an add sends two items. An empty result shows a
        /// message, and callers then send nothing.
        /// </summary>
        private List<WhiteListModifyInfo> GetWhiteListModifyList(ShowSrModel srModel,string addOrRemove)
        {
            List<ShowSrModel> toWhiteList = new List<ShowSrModel>();
            List<WhiteListModifyInfo> modifyList = new List<WhiteListModifyInfo>();
            if (srModel!=null)
            {
                toWhiteList.Add(srModel);
            }
            else
            {
                foreach(var item in GetSelectedList(true, true))
                {
                        toWhiteList.Add(item);
                }
            }
            foreach(var item in toWhiteList)
            {
                if(item.SrData.RelationStatus != addOrRemove)
                {
                    // The POI type is fixed to "sr", and the rep's BusPoiCode is sent as a string.
                    modifyList.Add(ExhcangeToModifyInfo(item.SrData.BusPoiCode.ToString(),"sr",addOrRemove));
                }
            }
            if(modifyList.Count == 0 )
            {
                DialogService.ShowMessage("没有需要操作的业代","提示");
            }
            return modifyList;
        }

        /// <summary>
        /// relationStatus carries the target status, "1" to add or "0" to remove.
        /// </summary>
        private WhiteListModifyInfo ExhcangeToModifyInfo(string poiCode, string poiType,string addOrRemove)
        {
            return new WhiteListModifyInfo()
            {
                partnerPoiCode = poiCode,
                partnerPoiType = poiType,
                relationStatus = addOrRemove
            };
        }
    }
}
