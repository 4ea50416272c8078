/*
 * Lists the visit plans of one ShowSrModel page by page, and lets the user delete, view, add or
 * copy plans. OnInit takes the ShowSrModel from DeliverContext and resets the filter, and OnLoaded
 * then triggers the first refresh. LoadDataForPagination asks SfaSrManager for one page using
 * CurrentSr, ShowFilter and CurrentPagination. It then replaces ShowList with a new collection.
 * The delete and copy commands refresh the list after a successful change, and every command
 * relies on CurrentSr having been set in OnInit.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Service;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Global.Extension;
using QuavoTor.Model.Contract;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 拜访计划列表
    /// </summary>
    public class SfaVisitPlanListViewModel : BaseDataGridViewModel<ShowSrVisitPlan>
    {
        /// <summary>
        /// Holds the ShowSrModel whose plans are listed; it is set only when DeliverContext.Info is
        /// a ShowSrModel.
        /// </summary>
        private ShowSrModel _currentSr;
        private ShowSrFilterModel _showFilter;
        public SfaVisitPlanListViewModel() : base()
        {

        }


        #region 显示的数据属性


        public ShowSrModel CurrentSr
        {
            get { return _currentSr; }
            set
            {
                Set(() => CurrentSr, ref _currentSr, value);
            }
        }

        public ShowSrFilterModel ShowFilter
        {
            get
            {
                // Creates a filter lazily so bindings never read null before OnInit assigns one.
                if (_showFilter == null)
                {
                    _showFilter = new ShowSrFilterModel();
                }
                return _showFilter;
            }
            set
            {
                Set(() => ShowFilter, ref _showFilter, value);
            }
        }

        #endregion


        #region 命令

        #region 删除计划

        /// <summary>
        /// Starts true and is recomputed after each successful page load, based on the filter's end
        /// date.
        /// </summary>
        private bool _canDelete=true;

        public bool CanDelete
        {
            get { return _canDelete; }
            set
            {
                Set(() => CanDelete, ref _canDelete, value);
            }
        }

        private RelayCommand<ShowSrVisitPlan> _delPlanCmd;

        public RelayCommand<ShowSrVisitPlan> DelPlanCmd
        {
            get
            {
                return _delPlanCmd ?? (_delPlanCmd = new RelayCommand<ShowSrVisitPlan>((model) =>
                {
                    var dates = new List<string>();
                    var selectedPlans = new List<ShowSrVisitPlan>();
                    // A null parameter means the toolbar delete, which acts on all checked rows; a
                    // row's own button passes that row, so only it is deleted.
                    if (model == null)
                    {
                        selectedPlans = ShowList.Where(s => s.IsSelected == true).ToList();
                        if (selectedPlans.Count==0)
                        {
                            DialogService.ShowMessage("请先选择要删除的任务", "提示");
                            return;
                        }
                    }
                    else
                    {
                        selectedPlans.Add(model);
                    }

                    // Every plan is checked before anything is sent, so one plan that fails the
                    // check cancels the whole batch. For example, with one plan for tomorrow and
                    // one for yesterday, nothing is deleted, whatever their order.
                    foreach (var item in selectedPlans)
                    {
                        DateTime planDate = DateTime.MinValue;
                        if (DateTime.TryParse(item.Info.planTime,out planDate))
                        {
                            // The comparison includes the time of day, so a plan whose time is not
                            // later than the current moment blocks deletion.
                            if (planDate.CompareTo(DateTime.Now) < 1)
                            {
                                DialogService.ShowMessage("不可删除今日及今日之前的计划", "提示");
                                return;
                            }
                            dates.Add(planDate.ToyyyyMMddHHmmss());
                        }
                        else
                        {
                            // An unparseable plan time is only logged; its date is not added, and
                            // the confirmation for the remaining dates still follows.
                            Logger.Log(LogType.Error, "拜访计划时间解析失败：" + item.Info.planTime);
                        }
                    }
                    // The delete request is sent only after the user confirms, and it runs inside
                    // the dialog task's continuation.
                    DialogService.ShowMessageOkCancel("是否删除计划？", "提示").ContinueWith((t) =>
                    {
                        if (t.Result)
                        {
                            // Sends the SR id with the plan times formatted by ToyyyyMMddHHmmss;
                            // on failure, the server's subMessage is shown and the list is left as
                            // it is.
                            SfaSrManager.SrDeleteVisitPlan(CurrentSr.SfaSrData.id, dates.ToArray(), (result) =>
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
                        }
                    });



                }));
            }
        }

        #endregion


        private RelayCommand<object> _showDetailCmd;

        public RelayCommand<object> ShowDetailCmd
        {
            get
            {
                return _showDetailCmd ?? (_showDetailCmd = new RelayCommand<object>((obj) =>
                {
                    // Ignores anything that is not a ShowSrVisitPlan, so a stray binding parameter
                    // does nothing.
                    if (obj is ShowSrVisitPlan)
                    {
                        // The detail page receives both the SR and the chosen plan in one
                        // DeliverSfaSrModel.
                        var delivery = new DeliverSfaSrModel() { Sr = CurrentSr, VisitPlan = obj as ShowSrVisitPlan };

                        var param = new DeliverModel()
                        {
                            DiaLogService = DialogService,
                            Info = delivery
                        };
                        ViewModelLocator.Common.HomeInnerPageService.Navigate("SfaVisitPlanDetailPage", param);
                    }
                }));
            }
        }


        /// <summary>
        /// 新增
        /// </summary>
        private RelayCommand _newPlanCmd;

        public RelayCommand NewPlanCmd
        {
            get
            {
                return _newPlanCmd ?? (_newPlanCmd = new RelayCommand(() =>
                {

                    // The add page receives only the current SR, through the shared dialog
                    // service.
                    var delivery = new DeliverModel()
                    {
                        DiaLogService = DialogService,
                        Info = this.CurrentSr
                    };
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("SfaAddVisitPlanPage", delivery);

                }));
            }
        }

        /// <summary>
        /// 复制计划
        /// </summary>
        private RelayCommand _copyPlanCmd;

        public RelayCommand CopyPlanCmd
        {
            get
            {
                return _copyPlanCmd ?? (_copyPlanCmd = new RelayCommand(() =>
                {
                    // The copy popup receives only the SR id, not the full model.
                    var vp = new DeliverModel()
                    {
                        DiaLogService = DialogService,
                        Info = this.CurrentSr.SfaSrData.id
                    };
                    DialogService.ShowPopPage("SrCopyVisitTaskPage", DialogType.OkCancle, vp).ContinueWith((result) =>
                    {
                        // Refreshes the list on the UI thread because the popup result arrives in
                        // a task continuation; it refreshes only when the user chose OK.
                        CommonHelper.InvokeOnUI(() =>
                        {
                            if (result.Result)
                            {
                                RefreshShowList();
                            }
                        });
                    });

                }));
            }
        }


        #region 不重复的命令

        private RelayCommand _queryCmd;

        public RelayCommand QueryCmd
        {
            get
            {
                return _queryCmd ?? (_queryCmd = new RelayCommand(() =>
                {
                    // Empties the grid at once so old rows do not stay visible while the new query
                    // runs; the null check covers a list that has not been loaded yet.
                    ShowList?.Clear();
                    this.RefreshShowList();
                }));
            }
        }

        public RelayCommand _goBack;

        public RelayCommand GoBack
        {
            get
            {
                return _goBack ?? (_goBack = new RelayCommand(() =>
                {
                    ViewModelLocator.Common.HomeInnerPageService.GoBack();
                }));
            }
        }

        #endregion


        #endregion

        protected override void OnInit()
        {
            base.OnInit();
            if (DeliverContext.Info is ShowSrModel)
            {
                CurrentSr = DeliverContext.Info as ShowSrModel;
            }
            // Replaces any earlier filter on each init, so an old query does not carry over when
            // the page is opened again.
            this.ShowFilter = new ShowSrFilterModel();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            this.RefreshShowList();
        }


        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // The callback fills a fresh collection instead of editing ShowList, as the comment
            // below explains.
            SfaSrManager.QuerySrVisitPlan(CurrentSr, this.ShowFilter, CurrentPagination, (isSuc, errMsg, data) =>
            {
                var list = new ObservableCollection<ShowSrVisitPlan>();
                if (isSuc)
                {
                    // Copies the server's totals into the pagination state so the pager shows the
                    // correct page count.
                    CurrentPagination.TotalCount = data.totalRows;
                    CurrentPagination.TotalPage = data.totalPages;
                    CanDelete = true;
                    if (ShowFilter.ShowVisitEndDate.HasValue)
                    {
                        // CompareTo returns 1 only when the end date is later than now. For
                        // example, an end date of yesterday or exactly now disables deletion, and
                        // an end date of tomorrow keeps it enabled.
                        if (ShowFilter.ShowVisitEndDate.Value.CompareTo(DateTime.Now)!=1)
                        {
                            CanDelete = false;
                        }
                    }
                    if (data.data != null)
                    {
                        var dataLen = data.data.Length;
                        for (var i = 0; i < dataLen; i++)
                        {
                            // Numbers the rows from 1 within the current page: data.data[0]
                            // becomes row 1.
                            var model = new ShowSrVisitPlan(data.data[i], i + 1);
                            list.Add(model);
                        }
                    }
                }
                else
                {
                    // On failure, the loading state shows an error, and ShowList is still replaced
                    // by the empty collection below, so old rows are cleared.
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(errMsg, "提示");
                }
                // 如果是异步请求，会阻碍控件的更新，因此考虑将绑定的数据源换掉！方式有：
                // 1. 另开一个变量，不绑定到控件，在这数据请求下来后，再赋值，这样控件会通知更新显示
                // 2. 直接换掉ShowList
                ShowList = list;

            });
        }
    }
}
