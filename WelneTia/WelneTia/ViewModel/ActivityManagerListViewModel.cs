/*
 * Backs a paged list of seckill promotion activities that switches between a normal view and a
 * recycle-bin view. The string flag _isDelete selects the view: "1" is the normal list and "0" the
 * trash list, and IsShowTrashList is computed from it. LoadDataForPagination sends the filter
 * properties, that flag, the selected status key and the current page to
 * CouponManager.GetPromotionActivityList, then rebuilds ShowList from the callback. The status and
 * recycle commands call CouponManager and then either reload the list on success or show the
 * returned error message on failure. The new, view and edit commands all navigate to
 * AddSeckillActivityPage and pass an operation key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Navigation;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;


namespace WelneTia.ViewModel
{
    /// <summary>
    /// Each row is a ShowSeckillActivityModel. In the normal view the first row is a placeholder
    /// whose SeckillTemplate is AddActivity, so real activities start at the second row, with
    /// display index 1.
    /// </summary>
    public class ActivityManagerListViewModel : BaseDataGridViewModel<ShowSeckillActivityModel>
    {
        #region  成员变量

        /// <summary>
        ///     是否显示提示信息
        /// </summary>
        private bool _isShowTips;

        /// <summary>
        ///     活动名称
        /// </summary>
        private string _queryActivityName;

        /// <summary>
        ///     活动编号
        /// </summary>
        private string _queryActivityCode;

        /// <summary>
        ///     是否删除
        /// </summary>
        private string _isDelete = "1";

        /// <summary>
        ///     活动分析Url
        /// </summary>
        private string _activityAnalyzeUrl;

        /// <summary>
        ///     活动开始时间
        /// </summary>
        private DateTime? _activityStartTime;

        /// <summary>
        ///     活动结束时间
        /// </summary>
        private DateTime? _activityEndTime;

        /// <summary>
        ///     是否显示操作项
        /// </summary>
        private bool _isShowOpButton;

        /// <summary>
        ///     活动状态
        /// </summary>
        private KeyValuePair<string, string> _activityStatus;

        /// <summary>
        ///     活动状态列表
        /// </summary>
        private List<KeyValuePair<string, string>> _activityStatusList;

        /// <summary>
        ///     查询命令
        /// </summary>
        private RelayCommand _queryCmd;

        /// <summary>
        ///     返回命令
        /// </summary>
        private RelayCommand _backCommand;

        /// <summary>
        ///     关闭活动分析命令
        /// </summary>
        private RelayCommand _closeActivityAnalyzeCmd;

        /// <summary>
        ///     查询回收站命令
        /// </summary>
        private RelayCommand _queryTrashCmd;

        /// <summary>
        ///     活动分析命令
        /// </summary>
        private RelayCommand<object> _activityAnalyzeCmd;

        /// <summary>
        ///     活动操作命令
        /// </summary>
        private RelayCommand<object> _activityOperateCmd;

        /// <summary>
        ///     新建活动命令
        /// </summary>
        private RelayCommand _newActivityCmd;

        /// <summary>
        ///     查看活动
        /// </summary>
        private RelayCommand<ShowSeckillActivityModel> _viewActivityCmd;

        /// <summary>
        ///     编辑活动
        /// </summary>
        private RelayCommand<ShowSeckillActivityModel> _editActivityCmd;

        /// <summary>
        ///     关闭优惠活动命令
        /// </summary>
        private RelayCommand<object> _closePromotionActivityCmd;

        /// <summary>
        ///     开启优惠活动命令
        /// </summary>
        private RelayCommand<object> _openPromotionActivityCmd;

        /// <summary>
        ///     修改活动的回收状态命令
        /// </summary>
        private RelayCommand<object> _modifyActivityRecycleStatusCmd;

        #endregion

        #region  构造函数

        public ActivityManagerListViewModel()
        {
            // Starts with an empty collection so the grid binding has a list before the first
            // server response replaces it in LoadDataForPagination.
            ShowList = new System.Collections.ObjectModel.ObservableCollection<ShowSeckillActivityModel>();
        }

        #endregion

        #region  属性绑定

        /// <summary>
        ///     是否显示提示信息
        /// </summary>
        public bool IsShowTips
        {
            get { return _isShowTips; }
            // MvvmLight's Set stores the value and raises PropertyChanged for the named property
            // only when the value differs. Every bindable property below follows this pattern.
            set { Set(() => IsShowTips, ref _isShowTips, value); }
        }

        /// <summary>
        ///     活动名称
        /// </summary>
        public string QueryActivityName
        {
            get { return _queryActivityName; }
            // Sent as the name filter on each list request. QueryCmd keeps whatever the user
            // typed, while ResetQueryFilter sets it back to null.
            set { Set(() => QueryActivityName, ref _queryActivityName, value); }
        }

        /// <summary>
        ///     活动编号
        /// </summary>
        public string QueryActivityCode
        {
            get { return _queryActivityCode; }
            set { Set(() => QueryActivityCode, ref _queryActivityCode, value); }
        }

        /// <summary>
        ///     活动分析Url
        /// </summary>
        public string ActivityAnalyzeUrl
        {
            get { return _activityAnalyzeUrl; }
            // Cleared by CloseActivityAnalyzeCmd. Because the setter raises PropertyChanged, bound
            // views see it become null.
            set { Set(() => ActivityAnalyzeUrl, ref _activityAnalyzeUrl, value); }
        }

        /// <summary>
        ///     活动开始时间
        /// </summary>
        public DateTime? ActivityStartTime
        {
            get { return _activityStartTime; }
            // Both dates are passed as they are to the list request, and null is passed when no
            // date is set. ResetQueryFilter nulls both.
            set { Set(() => ActivityStartTime, ref _activityStartTime, value); }
        }

        /// <summary>
        ///     活动结束时间
        /// </summary>
        public DateTime? ActivityEndTime
        {
            get { return _activityEndTime; }
            set { Set(() => ActivityEndTime, ref _activityEndTime, value); }
        }

        /// <summary>
        ///     是否显示操作项
        /// </summary>
        public bool IsShowOpButton
        {
            get { return _isShowOpButton; }
            set { Set(() => IsShowOpButton, ref _isShowOpButton, value); }
        }

        /// <summary>
        ///     是否显示回收站列表
        /// </summary>
        public bool IsShowTrashList => _isDelete == "0";

        /// <summary>
        ///     活动状态
        /// </summary>
        public KeyValuePair<string, string> ActivityStatus
        {
            get { return _activityStatus; }
            // Only its Key is sent as the status filter. OnInit and ResetQueryFilter both set it
            // to the first entry of ActivityStatusList.
            set { Set(() => ActivityStatus, ref _activityStatus, value); }
        }

        /// <summary>
        ///     活动状态列表
        /// </summary>
        public List<KeyValuePair<string, string>> ActivityStatusList
        {
            get { return _activityStatusList; }
            // LoadDataForPagination also uses this list to find each row's status entry by key, so
            // OnInit must fill it before the first load runs.
            set { Set(() => ActivityStatusList, ref _activityStatusList, value); }
        }

        #endregion

        #region  命令

        /// <summary>
        ///     查询命令
        /// </summary>
        public RelayCommand QueryCmd
        {
            get
            {
                // The command is created on first access, and the same instance is returned after
                // that. Every command property in this class uses this pattern.
                return _queryCmd ?? (_queryCmd = new RelayCommand(
                    () =>
                    {
                        // 设置删除标识为文档，标识显示文档界面
                        _isDelete = "1";
                        // IsShowTrashList is computed from _isDelete, so writing the field
                        // directly raises no change notification. This call makes bindings read
                        // the value again.
                        RaisePropertyChanged(nameof(IsShowTrashList));

                        // 刷新列表
                        RefreshShowList();
                    }));
            }
        }

        /// <summary>
        ///     返回命令
        /// </summary>
        public RelayCommand BackCommand
        {
            get
            {
                // Does the same as QueryCmd: it returns to the normal list and keeps the current
                // filter values.
                return _backCommand ?? (_backCommand = new RelayCommand(
                    () =>
                    {
                        // 设置删除标识为文档，标识显示文档界面
                        _isDelete = "1";
                        RaisePropertyChanged(nameof(IsShowTrashList));

                        // 刷新列表
                        RefreshShowList();
                    }));
            }
        }

        /// <summary>
        ///     关闭活动分析命令
        /// </summary>
        public RelayCommand CloseActivityAnalyzeCmd
        {
            get
            {
                return _closeActivityAnalyzeCmd ?? (_closeActivityAnalyzeCmd = new RelayCommand(
                    () =>
                    {
                        // 置空活动链接
                        ActivityAnalyzeUrl = null;
                    }));
            }
        }

        /// <summary>
        ///     查询回收站命令
        /// </summary>
        public RelayCommand QueryTrashCmd
        {
            get
            {
                // Unlike QueryCmd, the trash view starts from cleared filters. ResetQueryFilter
                // nulls the name, code and dates, resets the status and sets _isDelete to "0"
                // before the reload.
                return _queryTrashCmd ?? (_queryTrashCmd = new RelayCommand(
                    () =>
                    {
                        // 置空查询条件
                        ResetQueryFilter();
                        // 刷新列表
                        RefreshShowList();
                    }));
            }
        }

        /// <summary>
        ///     活动分析命令
        /// </summary>
        public RelayCommand<object> ActivityAnalyzeCmd
        {
            get
            {
                return _activityAnalyzeCmd ?? (_activityAnalyzeCmd = new RelayCommand<object>(
                    obj =>
                    {
                        // A parameter that is not a ShowSeckillActivityModel, including null, is
                        // ignored. The other object-typed commands use the same check.
                        if (obj is ShowSeckillActivityModel)
                        {
                            // 获取活动数据
                            var activityModel = (ShowSeckillActivityModel)obj;

                            // 拼装活动链接并加载
                            var link = $"{{H5_APP_ADDRESS_URL}}/dealer_seckill_activity/#/?activityId={activityModel.PromotionActivity.activityId}";

                            // 返回新的路径
                            var remakeUrl = BaseManager.RemakeUrl(link);

                            // The doubled braces in the interpolated string produce a literal
                            // {H5_APP_ADDRESS_URL} token, followed by the activity id as a query
                            // parameter. The link goes through BaseManager.RemakeUrl, and the
                            // returned URL is shown in the HtmlPopWebPage popup together with the
                            // dialog service.
                            DialogService.ShowPopPage(
                                "HtmlPopWebPage",
                                new DeliverModel
                                {
                                    Key = "HtmlPopWebPage",
                                    Info = remakeUrl,
                                    DiaLogService = DialogService
                                }, true);
                        }
                    }));
            }
        }

        /// <summary>
        ///     活动操作命令
        /// </summary>
        public RelayCommand<object> ActivityOperateCmd
        {
            get
            {
                return _activityOperateCmd ?? (_activityOperateCmd = new RelayCommand<object>(
                    obj =>
                    {
                        if (obj is ShowSeckillActivityModel)
                        {
                            // 获取活动数据
                            var activityModel = (ShowSeckillActivityModel)obj;
                            // Flips only this row's own IsShowOpButton, so each row's operation
                            // items are shown or hidden on their own. The view model's
                            // IsShowOpButton is not changed.
                            activityModel.IsShowOpButton = !activityModel.IsShowOpButton;
                        }
                    }));
            }
        }

        /// <summary>
        ///     新建活动命令
        /// </summary>
        public RelayCommand NewActivityCmd
        {
            get
            {
                // Navigates with Key "add" and no Info. ViewActivityCmd and EditActivityCmd pass
                // the row as Info with "get" and "modify"; all three go to the same page.
                return _newActivityCmd ?? (_newActivityCmd = new RelayCommand(
                    () =>
                    {
                        // 跳转到活动详情
                        ViewModelLocator.Common.HomeInnerPageService.Navigate(
                            "AddSeckillActivityPage",
                            new DeliverModel
                            {
                                DiaLogService = DialogService,
                                Key = OpType.add.ToString()
                            });
                    }));
            }
        }

        /// <summary>
        ///     查看活动
        /// </summary>
        public RelayCommand<ShowSeckillActivityModel> ViewActivityCmd
        {
            get
            {
                // Opens the row in the shared detail page with Key "get", the read-only
                // counterpart of EditActivityCmd.
                return _viewActivityCmd ?? (_viewActivityCmd = new RelayCommand<ShowSeckillActivityModel>(
                    data =>
                    {
                        // 跳转到活动详情
                        ViewModelLocator.Common.HomeInnerPageService.Navigate(
                            "AddSeckillActivityPage",
                            new DeliverModel
                            {
                                DiaLogService = DialogService,
                                Info = data,
                                Key = OpType.get.ToString()
                            });
                    }));
            }
        }

        /// <summary>
        ///     编辑活动
        /// </summary>
        public RelayCommand<ShowSeckillActivityModel> EditActivityCmd
        {
            get
            {
                // Uses the same target and payload as ViewActivityCmd, but Key is "modify".
                return _editActivityCmd ?? (_editActivityCmd = new RelayCommand<ShowSeckillActivityModel>(
                    data =>
                    {
                        // 跳转到活动详情
                        ViewModelLocator.Common.HomeInnerPageService.Navigate(
                            "AddSeckillActivityPage",
                            new DeliverModel
                            {
                                DiaLogService = DialogService,
                                Info = data,
                                Key = OpType.modify.ToString()
                            });
                    }));
            }
        }

        /// <summary>
        ///     关闭优惠活动命令
        /// </summary>
        public RelayCommand<object> ClosePromotionActivityCmd
        {
            get
            {
                // Closing asks for confirmation first, while OpenPromotionActivityCmd sends its
                // request straight away.
                return _closePromotionActivityCmd ?? (_closePromotionActivityCmd = new RelayCommand<object>(
                    obj =>
                    {
                        // 关闭优惠活动
                        DialogService.ShowMessageOkCancel(@"确定停止活动？停止后不可恢复！", @"提示", "确定", "我再想想").ContinueWith(
                            res =>
                            {
                                // res.Result is the dialog's boolean answer. If the user cancels,
                                // no request is sent and the activity stays unchanged.
                                if (res.Result)
                                {
                                    // The parameter type is checked only after confirmation. A
                                    // parameter that is not a model still shows the dialog, but
                                    // then nothing else happens.
                                    if (obj is ShowSeckillActivityModel)
                                    {
                                        var activityModel = (ShowSeckillActivityModel)obj;

                                        // 请求网络
                                        CouponManager.ModifyActivityStatus(
                                            activityModel.PromotionActivity.activityId, "2",
                                            (isSuc, errorMsg, result) =>
                                            {
                                                // On success, the row's IsShowOpButton is flipped
                                                // again, which undoes the toggle made by
                                                // ActivityOperateCmd, and RefreshShowList is called
                                                // so the row shows the server's new status. On
                                                // failure, the server's message is shown and the
                                                // list is not reloaded.
                                                if (isSuc)
                                                {
                                                    activityModel.IsShowOpButton = !activityModel.IsShowOpButton;
                                                    RefreshShowList();
                                                }
                                                else
                                                {
                                                    DialogService.ShowMessage(errorMsg, @"提示");
                                                }
                                            });
                                    }
                                }
                            });
                    }));
            }
        }

        /// <summary>
        ///     开启优惠活动命令
        /// </summary>
        public RelayCommand<object> OpenPromotionActivityCmd
        {
            get
            {
                return _openPromotionActivityCmd ?? (_openPromotionActivityCmd = new RelayCommand<object>(
                    obj =>
                    {
                        // 开启优惠活动
                        if (obj is ShowSeckillActivityModel)
                        {
                            var activityModel = (ShowSeckillActivityModel)obj;
                            // Sends status "1" for the row's activity id, with no confirmation
                            // dialog.
                            CouponManager.ModifyActivityStatus(
                                activityModel.PromotionActivity.activityId, "1",
                                (isSuc, errorMsg, result) =>
                                {
                                    // Handles success and failure the same way as
                                    // ClosePromotionActivityCmd.
                                    if (isSuc)
                                    {
                                        activityModel.IsShowOpButton = !activityModel.IsShowOpButton;
                                        RefreshShowList();
                                    }
                                    else
                                    {
                                        DialogService.ShowMessage(errorMsg, @"提示");
                                    }
                                });
                        }
                    }));
            }
        }

        /// <summary>
        ///     修改活动的回收状态命令
        /// </summary>
        public RelayCommand<object> ModifyActivityRecycleStatusCmd
        {
            get
            {
                return _modifyActivityRecycleStatusCmd ?? (_modifyActivityRecycleStatusCmd = new RelayCommand<object>(
                    obj =>
                    {
                        // Sends the opposite of the row's isDelete value. A row with "0" is sent
                        // "1", and any other value, including "1" or null, is sent "0". The
                        // request is sent without confirmation.
                        if (obj is ShowSeckillActivityModel)
                        {
                            // 获取数据
                            var activityModel = (ShowSeckillActivityModel)obj;

                            // 当前的删除状态
                            var currentIsDelete = "0";

                            // 判断状态值
                            if (activityModel.PromotionActivity.isDelete == "0")
                            {
                                // 单据状态
                                currentIsDelete = "1";
                            }

                            // 修改回收站标识
                            CouponManager.ModifyActivityRecycleStatus(
                                activityModel.PromotionActivity.activityId, currentIsDelete,
                                (isSuc, errorMsg, result) =>
                                {
                                    // Handles success and failure the same way as the status
                                    // commands: toggle the row's operation flag back and reload,
                                    // or show the error.
                                    if (isSuc)
                                    {
                                        activityModel.IsShowOpButton = !activityModel.IsShowOpButton;
                                        RefreshShowList();
                                    }
                                    else
                                    {
                                        DialogService.ShowMessage(errorMsg, @"提示");
                                    }
                                });
                        }
                    }));
            }
        }

        #endregion

        #region  重写方法

        /// <summary>
        /// Runs the base initialisation first, then loads the "SeckillActivityStatus" dictionary
        /// and selects its first entry. If the list is empty, FirstOrDefault returns a KeyValuePair
        /// with a null key and value, and that null key is later sent as the status filter.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            ActivityStatusList = BaseManager.GetLocalCommonDict("SeckillActivityStatus");
            ActivityStatus = ActivityStatusList.FirstOrDefault();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            // Loads the first data as soon as the view is loaded. It uses the current filters and
            // the initial _isDelete value of "1", which is the normal list.
            LoadDataForPagination();
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();

            // Every call sends all filters together with the current page. The callback replaces
            // ShowList rather than editing it, so rows from an earlier page or view never remain.
            CouponManager.GetPromotionActivityList(
                QueryActivityName, QueryActivityCode, _isDelete, ActivityStartTime, ActivityEndTime,
                ActivityStatus.Key, CurrentPagination, (isSuc, errorMsg, result) =>
                {
                    if (isSuc)
                    {
                        // 设置分页相关数据
                        CurrentPagination.TotalPage = result.totalPages;
                        // The paging totals come from the response, so the pager shows the
                        // server's counts for the current filters.
                        CurrentPagination.TotalCount = result.totalRows;

                        // 存在数据
                        var localShowList = new System.Collections.ObjectModel.ObservableCollection<ShowSeckillActivityModel>();

                        // 判断是否是文档界面
                        if (_isDelete == "1")
                        {
                            // In the normal view, a placeholder row with SeckillTemplate
                            // AddActivity is added first. It does not use up a display index.
                            localShowList.Add(new ShowSeckillActivityModel
                            {
                                SeckillTemplate = SeckillActivityEnum.AddActivity
                            });
                        }

                        #region 展示活动信息列表

                        // Display numbers restart at 1 on every load and go up by one per
                        // activity. For example, three returned activities get 1, 2 and 3, whether
                        // or not the placeholder is present.
                        var index = 1;
                        foreach (var promotionActivityList in result.data)
                        {
                            // Finds the status entry whose Key equals the activity's status. If
                            // there is no match, FirstOrDefault returns the default pair with a
                            // null key and value, and that pair is passed to the row model.
                            var statusList = ActivityStatusList.FirstOrDefault(p => p.Key == promotionActivityList.status);

                            // 构造活动展示的模型
                            var showSeckillActivityModel = new ShowSeckillActivityModel(promotionActivityList, statusList, index++);

                            // 追加数据
                            localShowList.Add(showSeckillActivityModel);
                        }

                        #endregion 展示活动信息列表

                        // IsShowTips is computed right after this from the new list. It is true
                        // only in the trash view with no rows; in the normal view the placeholder
                        // keeps Count at 1 or more.
                        ShowList = localShowList;

                        // 判断是否显示提示
                        IsShowTips = ShowList.Count == 0 && IsShowTrashList;
                    }
                    else
                    {
                        // On failure, ShowList and the paging totals keep their earlier values.
                        // Only the loading status is set to Error and the message is shown.
                        LoadingStatus = LoadingStatusType.Error;
                        DialogService.ShowMessage(errorMsg, @"提示");
                    }
                });
        }

        #endregion

        #region  成员方法

        /// <summary>
        ///     置空查询条件
        /// </summary>
        private void ResetQueryFilter()
        {
            // 置空查询条件
            QueryActivityName = null;
            // The filters are cleared through their property setters, so the bound input fields
            // are emptied as well.
            QueryActivityCode = null;

            // 设置忽略回收站
            _isDelete = "0";
            // Needed for the same reason as in QueryCmd, because _isDelete was just set to "0"
            // directly, which switches the next load to the trash list.
            RaisePropertyChanged(nameof(IsShowTrashList));

            ActivityStartTime = null;
            ActivityEndTime = null;
            // Selects the same default status that OnInit picks, so the trash query starts from
            // the default status with no name, code or dates.
            ActivityStatus = ActivityStatusList.FirstOrDefault();
        }

        #endregion 成员方法
    }
}
