/*
 * Lists all visit tasks on a single page from SfaSrManager.QuerySrTaskList. It opens
 * SrAddVisitTaskPage to add or edit one. ShowTaskPage passes the row to edit, or null for a new
 * task, in a DeliverModel and reloads afterwards. DelTaskCmd deletes either the row it is given or
 * the selected rows, after checking CanDelete and asking for confirmation. Server and dialog
 * results are handled through CommonHelper.InvokeOnUI, and each successful change ends in
 * RefreshShowList.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Common.Utility;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 拜访任务：列出业代拜访任务，新增、修改、删除
    /// </summary>
    public class SfaVisitTaskListViewModel : BaseDataGridViewModel<ShowVisitTaskModel>
    {
        public SfaVisitTaskListViewModel()
        {
            if (IsInDesignModeStatic) { }
        }

        private RelayCommand _queryCmd;
        public RelayCommand QueryCmd
        {
            get { return _queryCmd ?? (_queryCmd = new RelayCommand(RefreshShowList)); }
        }

        private RelayCommand _addTaskCmd;
        /// <summary>
        /// 新增任务（弹出 SrAddVisitTaskPage，Info 为空即新增）
        /// </summary>
        public RelayCommand AddTaskCmd
        {
            // Passing null makes the popup open empty.
            get { return _addTaskCmd ?? (_addTaskCmd = new RelayCommand(() => ShowTaskPage(null))); }
        }

        private RelayCommand<ShowVisitTaskModel> _editTaskCmd;
        /// <summary>
        /// 修改任务（Info 为该行即修改）
        /// </summary>
        public RelayCommand<ShowVisitTaskModel> EditTaskCmd
        {
            // The command parameter is the grid row, and it is handed to the popup as Info.
            get { return _editTaskCmd ?? (_editTaskCmd = new RelayCommand<ShowVisitTaskModel>(ShowTaskPage)); }
        }

        private RelayCommand<ShowVisitTaskModel> _delTaskCmd;
        /// <summary>
        /// 删除一行，或不带行时删除所选行
        /// </summary>
        public RelayCommand<ShowVisitTaskModel> DelTaskCmd
        {
            get
            {
                return _delTaskCmd ?? (_delTaskCmd = new RelayCommand<ShowVisitTaskModel>(model =>
                {
                    // A row parameter takes precedence over the grid selection; with no parameter
                    // the selected rows are used.
                    var tasks = model == null ? GetSelectedList(true, true).ToList() : new List<ShowVisitTaskModel> { model };
                    if (tasks.Count == 0)
                    {
                        DialogService.ShowMessage("请先选择要删除的任务", "提示");
                        return;
                    }
                    // One undeletable task blocks the whole request. If one of three tasks has
                    // CanDelete false, none are sent.
                    if (tasks.Any(t => !t.CanDelete))
                    {
                        DialogService.ShowMessage("所选任务不可删除", "提示");
                        return;
                    }
                    DialogService.ShowMessageOkCancel("是否删除任务？", "提示", "确认", "取消").ContinueWith(t =>
                    {
                        if (t.Result)
                        {
                            // All ids go in one request. On success the list reloads; on failure
                            // it stays as it is and the message is shown.
                            SfaSrManager.DeleteSrTaskList(tasks.Select(p => p.Info.id).ToArray(), (isSuc, errMsg, data) =>
                            {
                                CommonHelper.InvokeOnUI(() =>
                                {
                                    if (isSuc)
                                    {
                                        RefreshShowList();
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

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Loads straight away; the query takes no filter or page.
            LoadDataForPagination();
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // Columns are added only while the mapping is empty, so later exports reuse them.
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, Func<ShowVisitTaskModel, object>>("序号", p => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowVisitTaskModel, object>>("任务名称", p => p.TaskName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowVisitTaskModel, object>>("任务类型", p => p.TaskType.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowVisitTaskModel, object>>("拍照张数", p => p.SelectedPicNum));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowVisitTaskModel, object>>("是否必做", p => p.Required ? "是" : "否"));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowVisitTaskModel, object>>("执行业代", p => p.Info.srList));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowVisitTaskModel, object>>("创建时间", p => p.Info.created));
            }
            return "拜访任务列表";
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            SfaSrManager.QuerySrTaskList((isSuc, errMsg, data) =>
            {
                // Assigned in both branches, so an error leaves an empty grid.
                var list = new ObservableCollection<ShowVisitTaskModel>();
                if (isSuc)
                {
                    // All tasks arrive at once, so pagination is pinned to one page whose total is
                    // the row count. For example, 7 tasks give TotalCount 7 and TotalPage 1. Rows
                    // are numbered from 1, and null data gives zero rows.
                    for (int i = 0; i < (data?.Count ?? 0); i++)
                    {
                        list.Add(new ShowVisitTaskModel(data[i], i + 1));
                    }
                    CurrentPagination.TotalCount = list.Count;
                    CurrentPagination.TotalPage = 1;
                }
                else
                {
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(errMsg, "提示");
                }
                ShowList = list;
            });
        }

        private void ShowTaskPage(ShowVisitTaskModel task)
        {
            // Info carries the row for an edit, or null for an add.
            var deliver = new DeliverModel { DiaLogService = DialogService, Info = task };
            DialogService.ShowPopPage("SrAddVisitTaskPage", DialogType.OkCancle, deliver, true, "确定", "取消", true).ContinueWith(t =>
            {
                CommonHelper.InvokeOnUI(() =>
                {
                    // 修改时弹窗改的是该行本身，取消也要从服务端重新取
                    if (t.Result || task != null)
                    {
                        // Adding a task and then cancelling is the only case that skips the
                        // reload.
                        RefreshShowList();
                    }
                });
            });
        }
    }
}
