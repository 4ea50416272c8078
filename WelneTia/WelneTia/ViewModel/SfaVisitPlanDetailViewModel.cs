/*
 * Shows the detail rows of one SR visit plan and lets the user filter them by status, reorder
 * them, delete them, or open a page to add stores. OnInit takes the SR and the plan from the
 * delivered context and loads the status list. OnLoaded calls RefreshShowList, and
 * LoadDataForPagination rebuilds ShowList from the server response and reapplies the status
 * filter. Each edit (reorder, delete, add) first passes CheckDateIsFuture on a plan date, and each
 * server change ends with RefreshShowList so the grid follows the server's order and contents.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.OleDb;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GMap.NET;
using GMap.NET.WindowsPresentation;
using Newtonsoft.Json;
using WelneTia.Logic;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Service.CefNotify;
using QuavoTor.Common.Utility;
using QuavoTor.Global.Extension;
using QuavoTor.Logic.Manager;
using QuavoTor.Model;
using QuavoTor.Model.Bindable;
using QuavoTor.Model.Contract;
using QuavoTor.Service;
using QuavoTor.Service.Navigation;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class SfaVisitPlanDetailViewModel : BaseDataGridViewModel<ShowSrVisitPlanDetail>
    {
        /// <summary>
        /// Visit counts from the detail query; both are overwritten on every successful load.
        /// </summary>
        private string _unfinishedVisit;

        public string UnfinishedVisit
        {
            get { return _unfinishedVisit; }
            set { Set(() => UnfinishedVisit, ref _unfinishedVisit, value); }
        }

        private string _finishedVisit;

        public string FinishedVisit
        {
            get { return _finishedVisit; }
            set { Set(() => FinishedVisit, ref _finishedVisit, value); }
        }

        /// <summary>
        /// Starts true and is turned off only in OnInit, when the plan date is today or earlier.
        /// </summary>
        private bool _canEdit = true;

        public bool CanEdit
        {
            get { return _canEdit; }
            set { Set(() => CanEdit, ref _canEdit, value); }
        }

        private DeliverSfaSrModel _sfaDeliverInfo;

        public DeliverSfaSrModel SfaDeliverInfo
        {
            get { return _sfaDeliverInfo; }
            set { Set(() => SfaDeliverInfo, ref _sfaDeliverInfo, value); }
        }

        private ShowSrVisitPlan _currentSrVisitCollect;

        public ShowSrVisitPlan CurrentSrVisitCollect
        {
            get { return _currentSrVisitCollect; }
            set { Set(() => CurrentSrVisitCollect, ref _currentSrVisitCollect, value); }
        }

        private List<KeyValuePair<string, string>> _statusList;

        public List<KeyValuePair<string, string>> StatusList
        {
            get { return _statusList; }
            set { Set(() => StatusList, ref _statusList, value); }
        }

        private KeyValuePair<string, string> _selectedStatus;

        public KeyValuePair<string, string> SelectedStatus
        {
            get { return _selectedStatus; }
            set
            {
                Set(() => SelectedStatus, ref _selectedStatus, value);
                // Every assignment reapplies the filter to the rows already in ShowList, and
                // LoadDataForPagination reuses the stored value after each reload.
                OnStatusChange(value);
            }
        }

        private SFAJsEvent _jsEvent;

        public SFAJsEvent JsEvent
        {
            get { return _jsEvent; }
            set { Set(() => JsEvent, ref _jsEvent, value); }
        }

        #region Life

        public SfaVisitPlanDetailViewModel()
        {
            if (IsInDesignModeStatic) { }
        }

        #region OnAppearingAsync
        protected override void OnInit()
        {
            base.OnInit();

            // Only a DeliverSfaSrModel carries the SR and the plan; with any other context
            // SfaDeliverInfo and CurrentSrVisitCollect stay null.
            if (DeliverContext?.Info is DeliverSfaSrModel)
            {
                SfaDeliverInfo = DeliverContext?.Info as DeliverSfaSrModel;
                CurrentSrVisitCollect = SfaDeliverInfo.VisitPlan;

                // The plan date is compared as text with today's string, so a plan dated today or
                // earlier is made read-only; this relies on both strings sorting like dates.
                if (CurrentSrVisitCollect?.Info?.planTime != null && CurrentSrVisitCollect.Info.planTime.CompareTo(DateTime.Today.ToTodayString()) <= 0)
                {
                    CanEdit = false;
                }
            }

            // Setting SelectedStatus to the first dictionary entry runs OnStatusChange
            // immediately; if that entry's key is empty, every row is shown.
            StatusList = BaseManager.GetLocalCommonDict("SrPlanStatus");
            SelectedStatus = StatusList.FirstOrDefault();
        }
        #endregion

        #region OnAppearedAsync
        protected override void OnLoaded()
        {
            base.OnLoaded();
            RefreshShowList();
        }
        #endregion
        #endregion

        #region 功能

        #region 排序
        /// <summary>
        /// Receives a 1-based target position for a moved row, clamps it into 1..ShowList.Count,
        /// then asks the server to swap the row with the row at that position.
        /// </summary>
        protected override void ReSortIndex(object sender, int targetIndex)
        {
            var currentItem = sender as ShowSrVisitPlanDetail;
            var currentIndex = ShowList.IndexOf(currentItem) + 1;

            // With 5 rows, a target of 0 becomes 1 and a target of 9 becomes 5.
            if (targetIndex < 1)
            {
                targetIndex = 1;
            }
            else if (targetIndex > ShowList.Count)
            {
                targetIndex = ShowList.Count;
            }

            // Dropping a row on its own position needs no server call; its _sortIndex is set back
            // to its current 1-based position, which undoes any edited value.
            if (targetIndex == currentIndex)
            {
                currentItem._sortIndex = currentIndex;
                return;
            }
            // Today's and past plans cannot be reordered; CheckDateIsFuture has already shown the
            // message when the date parses.
            if (!CheckDateIsFuture(currentItem.Info.planTime))
            {
                return;
            }

            var currentModel = ShowList[currentIndex - 1];
            var targetModel = ShowList[targetIndex - 1];
            // targetDirect marks an end position: "0" for the first row, "1" for the last, and
            // null for a middle row. With 5 rows, target 1 gives "0", target 5 gives "1" and
            // target 3 gives null.
            string targetDirect = null;
            if (targetIndex == 1)
            {
                targetDirect = "0";
            }
            else if (targetIndex == ShowList.Count)
            {
                targetDirect = "1";
            }

            // The swap is keyed by the SR id plus both rows' Info. Success and failure each show a
            // message, and the list reloads either way so the local order matches the server.
            SfaSrManager.SrExchangeVisitPlan(SfaDeliverInfo.Sr.SfaSrData.id, currentModel.Info, targetModel.Info, targetDirect, result =>
            {
                if (result.GotData())
                {
                    DialogService.ShowMessage("互换成功", "提示");
                }
                else
                {
                    DialogService.ShowMessage(result.subMessage, "提示");
                }
                RefreshShowList();
            });
        }
        #endregion
        #endregion

        #region 删除计划

        private RelayCommand<ShowSrVisitPlanDetail> _delPlanCmd;

        public RelayCommand<ShowSrVisitPlanDetail> DelPlanCmd
        {
            get
            {
                // A null parameter deletes every row with IsSelected set; a row parameter deletes
                // only that row.
                return this._delPlanCmd ?? (this._delPlanCmd = new RelayCommand<ShowSrVisitPlanDetail>(delegate (ShowSrVisitPlanDetail model)
                 {
                     List<int> ids = new List<int>();
                     List<ShowSrVisitPlanDetail> waitDeleteShow = new List<ShowSrVisitPlanDetail>();
                     if (model == null)
                     {
                         waitDeleteShow = ShowList.Where(s => s.IsSelected).ToList();
                         if (waitDeleteShow.Count == 0)
                         {
                             DialogService.ShowMessage("请先选择要删除的任务", "提示");
                             return;
                         }
                     }
                     else
                     {
                         waitDeleteShow.Add(model);
                     }
                     // Every row must be a future plan; the first row that fails ends the command
                     // before the confirmation, so nothing is deleted.
                     foreach (var showItem in waitDeleteShow)
                     {
                         if (!CheckDateIsFuture(showItem.Info.planTime))
                         {
                             return;
                         }
                         ids.Add(showItem.Info.id);
                     }

                     // The ids are collected before the prompt and sent in one call, and only
                     // after the user confirms.
                     DialogService.ShowMessageOkCancel("是否删除计划？", "提示", "确认", "取消").ContinueWith(result =>
                     {
                         if (result.Result)
                         {
                             // 确认删除
                             SfaSrManager.DeleteSrVisitPlan(ids.ToArray(), (isSuc, errMsg, data) =>
                             {
                                 // Only a successful delete reloads the list; on failure the list
                                 // stays as it was and the error text is shown.
                                 if (isSuc)
                                 {
                                     // 删除成功 刷新
                                     RefreshShowList();
                                 }
                                 else
                                 {
                                     DialogService.ShowMessage(errMsg, "提示");
                                 }

                             });
                         }
                     });

                 }));
            }
        }

        #region FilterStatus

        /// <summary>
        /// Returns true only when planDate parses to a moment after the start of today, so
        /// tomorrow's date passes and a date-only string for today fails. A null or unparsable
        /// string returns false with no message; a parsed date that is not in the future returns
        /// false and shows a message.
        /// </summary>
        private bool CheckDateIsFuture(string planDate)
        {
            bool canEdit = false;
            DateTime selectDate = DateTime.Now;
            if (planDate != null && DateTime.TryParse(planDate, out selectDate))
            {
                if (selectDate.CompareTo(DateTime.Today) > 0)
                {
                    canEdit = true;
                }
                else
                {
                    DialogService.ShowMessage("只能编辑明天及以后的拜访计划", "提示");
                }
            }

            return canEdit;
        }

        /// <summary>
        /// 状态切换
        /// </summary>
        /// <param name="value"></param>
        private void OnStatusChange(KeyValuePair<string, string> value)
        {
            // An empty key shows every row. Any other key shows only rows whose Info.status equals
            // it and hides the rest without removing them, so switching the filter back needs no
            // reload.
            foreach (var show in ShowList)
            {
                if (string.IsNullOrEmpty(value.Key))
                {
                    // 显示所有
                    show.Visible = true;
                }
                else
                {
                    if (show.Info.status == value.Key)
                    {
                        show.Visible = true;
                    }
                    else
                    {
                        show.Visible = false;
                    }
                }
            }
        }

        #endregion
        #endregion
        #region 添加门店

        private RelayCommand _addStoreCmd;

        public RelayCommand AddStoreCmd
        {
            get
            {
                return this._addStoreCmd ?? (this._addStoreCmd = new RelayCommand(delegate
                 {
                     // The check uses the plan-level date, not the date of any row.
                     if (!CheckDateIsFuture(CurrentSrVisitCollect.Info.planTime))
                     {
                         return;
                     }
                     // The current rows reach the add page through SfaDeliverInfo, which is passed
                     // as the DeliverModel's Info.
                     SfaDeliverInfo.VisitStoreList = ShowList.ToList();

                     ViewModelLocator.Common.HomeInnerPageService.Navigate("SfaAddVisitPlanPage", new DeliverModel
                     {
                         DiaLogService = DialogService,
                         Info = SfaDeliverInfo
                     });
                 }));
            }
        }

        #endregion

        #region 查询按钮

        private RelayCommand _queryCmd;

        public RelayCommand QueryCmd
        {
            get
            {
                return this._queryCmd ?? (this._queryCmd = new RelayCommand(delegate
                {
                    // The list is emptied first so the old rows disappear while the reload runs.
                    ShowList?.Clear();
                    RefreshShowList();
                }));
            }
        }
        #endregion

        #region Then

        /// <summary>
        /// 返回。。。
        /// </summary>
        public RelayCommand _goBack;

        public RelayCommand GoBack
        {
            get
            {
                return this._goBack ?? (this._goBack = new RelayCommand(delegate
                {
                    ViewModelLocator.Common.HomeInnerPageService.GoBack();
                }));
            }
        }

        #endregion


        #region LoadDataForPagination

        /// <summary>
        /// Fetches one page of detail rows for CurrentSrVisitCollect using CurrentPagination. The
        /// callback always replaces ShowList, with an empty collection on failure.
        /// </summary>
        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();

            SfaSrManager.QuerySrVisitPlanDetail(CurrentSrVisitCollect, CurrentPagination,
                (isSuc, errMsg, data) =>
                {
                    ObservableCollection<ShowSrVisitPlanDetail> temp = new ObservableCollection<ShowSrVisitPlanDetail>();
                    if (isSuc)
                    {
                        CurrentPagination.TotalCount = data.totalRows;
                        CurrentPagination.TotalPage = data.totalPages;
                        FinishedVisit = data.finishedVisit;
                        UnfinishedVisit = data.unfinishedVisit;

                        if (data.data != null)
                        {
                            // Rows are ordered by their sort field and numbered from 1 in that
                            // order; for example, sorts 7, 3, 5 become rows 1, 2 and 3 for sorts
                            // 3, 5 and 7.
                            var sortData = data.data.OrderBy(s => s.sort).ToArray();
                            for (int i = 0; i < data.data.Length; i++)
                            {
                                // Each row gets the StatusList entry whose key matches its status;
                                // an unknown status gives a default pair with a null key and
                                // value.
                                var status = StatusList.FirstOrDefault(s => s.Key == sortData[i].status);
                                var item = new ShowSrVisitPlanDetail(sortData[i], i + 1)
                                {
                                    VisitStatus = status
                                };
                                temp.Add(item);
                            }
                        }
                    }
                    else
                    {
                        // Marks the load as failed; ShowList below is still replaced with the
                        // empty collection.
                        LoadingStatus = LoadingStatusType.Error;
                        DialogService.ShowMessage(errMsg, "提示");
                    }

                    ShowList = temp;
                    // Reapplies the selected status so the new rows follow the current filter.
                    OnStatusChange(SelectedStatus);
                });
        }

        #endregion
    }
}
