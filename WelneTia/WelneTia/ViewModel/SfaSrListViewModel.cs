/*
 * Lists sales reps in a paged grid and runs binding actions on the checked rows. Each load sends
 * the lazily created ShowFilter and the current page to SfaSrManager.QuerySrList, and callback
 * turns the result into rows, pre-checking those whose ids arrive in a DeliverPostBackSrModel
 * context. The switch command needs exactly one checked rep and asks for the replacement in a
 * popup; the unbind command takes any number of checked reps after a confirmation; both refresh
 * the list on success. Two row commands open the rep's visit summary or visit plan pages.
 */
using System;
using GalaSoft.MvvmLight.Command;
using System.Collections.ObjectModel;
using WelneTia.Model.Bindable;
using QuavoTor.ViewModel;
using System.Collections.Generic;
using QuavoTor.Model.Bindable;
using WelneTia.Logic.Manager;
using QuavoTor.Model.Contract;
using WelneTia.Logic.ApiClient;
using QuavoTor.Service.Pagination;
using QuavoTor.Common.Utility;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Navigation;
using System.Linq;
using QuavoTor.Logic.Manager;

namespace WelneTia.ViewModel
{
    public class SfaSrListViewModel : BaseDataGridViewModel<ShowSrModel>
    {
        #region 绑定属性

        private bool _forSelection = false;

        private ShowSrFilterModel _showFilter;

        /// <summary>
        /// The getter creates the filter on first read, so bindings and LoadDataForPagination never
        /// get null from it, even after null has been assigned.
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
            set
            {
                Set(() => ShowFilter, ref _showFilter, value);
            }
        }

        #endregion 绑定属性

        #region 构造函数

        public SfaSrListViewModel() : base()
        {
            if (IsInDesignMode)
            {
                return;
            }
        }

        public SfaSrListViewModel(bool isSelection)
            : base()
        {
            this._forSelection = isSelection;
        }

        #endregion 构造函数

        #region 绑定命令

        private RelayCommand _switchBindingCmd;
        public RelayCommand SwitchBindingCmd
        {
            get
            {
                return _switchBindingCmd ?? (_switchBindingCmd = new RelayCommand(() =>
                {
                    // Exactly one checked row with a non-empty id passes; zero rows, two or more
                    // rows, or a row without an id all end with the same prompt.
                    List<ShowSrModel> selectSrList = ShowList.Where(p => p.IsSelected).ToList();
                    if (selectSrList.Count == 0 || selectSrList.Count > 1 || string.IsNullOrEmpty(selectSrList.FirstOrDefault()?.SfaSrData.id))
                    {
                        DialogService.ShowMessage("请选择要换绑的业代", "提示");
                        return;
                    }

                    // The row is captured before the popup opens, so the old id stays fixed while
                    // the user picks the new rep.
                    ShowSrModel selectSr = selectSrList.FirstOrDefault();

                    // After the dialog closes, the picked rep is read from this object's BackInfo.
                    DeliverPostBackModel deliver = new DeliverPostBackModel();
                    deliver.DiaLogService = DialogService;
                    DialogService.ShowPopPage("SelectSrListPage", DialogType.OkCancle, deliver, true, "确定", "取消", true).ContinueWith(t =>
                    {
                        // Work goes on only on confirm with a ShowSrModel in BackInfo; cancel or
                        // any other back value does nothing.
                        if (t.Result && deliver.BackInfo is ShowSrModel)
                        {
                            string newSrId = (deliver.BackInfo as ShowSrModel).SfaSrData.id;
                            // The continuation is given no UI scheduler, so the manager's result
                            // is marshalled with CommonHelper.InvokeOnUI before it touches the
                            // list or dialogs.
                            SfaSrManager.SrSwitchBinding(selectSr.SfaSrData.id, newSrId, (isSuc, errMsg, data) =>
                            {
                                CommonHelper.InvokeOnUI(() =>
                                {
                                    if (isSuc)
                                    {
                                        // Reload first so the grid reflects the change, then tell
                                        // the user.
                                        RefreshShowList();
                                        DialogService.ShowMessage("换绑成功", "提示");
                                    }
                                    else
                                    {
                                        DialogService.ShowMessage(errMsg, "提示");
                                    }
                                });
                            });
                        }
                    });

                }));
            }
        }

        private RelayCommand _unbindingCmd;
        public RelayCommand UnbindingCmd
        {
            get
            {
                return _unbindingCmd ?? (_unbindingCmd = new RelayCommand(() =>
                {
                    List<ShowSrModel> selectSrList = ShowList.Where(p => p.IsSelected).ToList();
                    // Unlike switching, there is no upper limit: every checked rep is unbound in
                    // one request.
                    if (selectSrList.Count == 0)
                    {
                        DialogService.ShowMessage("请选择要解绑的业代", "提示");
                        return;
                    }

                    // selectSrList is taken before the confirmation, so rows checked or unchecked
                    // while the dialog is open don't change what is sent.
                    DialogService.ShowMessageOkCancel("是否确认将所选业代下的门店全部解除绑定？", "提示", "确认", "取消").ContinueWith(result =>
                    {
                        if (result.Result)
                        {
                            // This callback is wrapped in InvokeOnUI, like the one in
                            // SwitchBindingCmd.
                            SfaSrManager.SrUnBinding(selectSrList.Select(p => p.SfaSrData.id).ToArray(), (isSuc, errMsg, data) =>
                            {
                                CommonHelper.InvokeOnUI(() =>
                                {
                                    if (isSuc)
                                    {
                                        RefreshShowList();
                                        DialogService.ShowMessage("解绑成功", "提示");
                                    }
                                    else
                                    {
                                        DialogService.ShowMessage(errMsg, "提示");
                                    }
                                });
                            });
                        }
                    });

                }));
            }
        }

        private RelayCommand<ShowSrModel> _goVisitTaskCmd;
        public RelayCommand<ShowSrModel> GoVisitTaskCmd
        {
            get
            {
                return _goVisitTaskCmd ?? (_goVisitTaskCmd = new RelayCommand<ShowSrModel>(model =>
                {
                    // The visit-record summary receives a fresh filter carrying only the rep's name,
                    // so records are matched by name rather than by id; its rows open SfaVisitRecordListPage.
                    ShowSrFilterModel filter = new ShowSrFilterModel();
                    filter.SrName = model.SfaSrData.srName;
                    ViewModelLocator.Common.HomeInnerPageService.NavigateBy("SfaVisitRecordSummaryListPage", new DeliverModel() { DiaLogService = DialogService, Info = filter });
                }));
            }
        }

        private RelayCommand<ShowSrModel> _goVisitPlanCmd;
        public RelayCommand<ShowSrModel> GoVisitPlanCmd
        {
            get
            {
                return _goVisitPlanCmd ?? (_goVisitPlanCmd = new RelayCommand<ShowSrModel>(model =>
                {
                    // The whole row model goes to the plan page as Info, unlike the visit summary,
                    // which gets only a name filter.
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("SfaVisitPlanListPage", new DeliverModel() { Info = model, DiaLogService = DialogService });
                }));
            }
        }

        private RelayCommand _queryCmd;
        public RelayCommand QueryCmd
        {
            get
            {
                return _queryCmd ?? (_queryCmd = new RelayCommand(() =>
                {
                    // Old rows are cleared before the reload so stale results don't show during
                    // the request; the null check covers a query before the first load.
                    ShowList?.Clear();
                    RefreshShowList();
                }));
            }
        }

        #endregion 绑定命令

        #region 重载

        protected override void OnInit()
        {
            base.OnInit();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // The first page is requested as soon as the view loads.
            LoadDataForPagination();
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();

            // Columns are added once; later exports reuse the filled mapping.
            if (ExportMapping.Count == 0)
            {
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("序号", p => p.SortIndex));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("业代编号", p => p.SfaSrData.id));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("业代姓名", p => p.SfaSrData.srName));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("业代电话", p => p.SfaSrData.mobile));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("绑定门店数", p => p.SfaSrData.salerCount));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("最近拜访时间", p => p.SfaSrData.lastVisit));
            }
            return "人员列表";
        }
        #endregion

        #region 执行查询及结果

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // Results arrive in callback below rather than in a lambda.
            SfaSrManager.QuerySrList(ShowFilter, CurrentPagination, callback);
        }

        private void callback(bool isSuc, string errMsg, R_List<R98029getSfaDealerSrBinding> data)
        {
            // A fresh empty collection is built on every call, so on failure the grid is emptied
            // rather than left with the previous page.
            ObservableCollection<ShowSrModel> returnValue = new ObservableCollection<ShowSrModel>();

            if (isSuc)
            {
                // Page totals are updated only when data is present; otherwise the previous counts
                // stay.
                if (data != null)
                {
                    this.CurrentPagination.TotalCount = data.totalRows;
                    this.CurrentPagination.TotalPage = data.totalPages;
                }
                // When data is null, maxCount is null and index < null is false, so the loop adds
                // no rows.
                int? maxCount = data?.data.Length;
                List<string> srCodeList = new List<string>();
                // When the page was opened with a DeliverPostBackSrModel carrying codes, those ids
                // are pre-checked; otherwise the empty list checks nothing.
                if (DeliverContext is DeliverPostBackSrModel && (DeliverContext as DeliverPostBackSrModel).SrCodeList?.Count > 0)
                {
                    srCodeList = (DeliverContext as DeliverPostBackSrModel).SrCodeList;
                }
                for (int index = 0; index < maxCount; index++)
                {
                    // The second argument is index + 1, a position counted from 1 within this page
                    // only; no page offset is added.
                    ShowSrModel perData = new ShowSrModel(data.data[index], index + 1);
                    if (srCodeList.Contains(data.data[index].id))
                    {
                        perData.IsSelected = true;
                    }
                    returnValue.Add(perData);
                }
            }
            else
            {
                // Marks the grid as failed before showing the server message.
                LoadingStatus = LoadingStatusType.Error;
                DialogService.ShowMessage(errMsg, "提示");
            }
            ShowList = returnValue;
        }
        #endregion
    }
}
