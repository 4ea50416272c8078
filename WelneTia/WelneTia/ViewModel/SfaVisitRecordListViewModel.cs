/*
 * A view model for a list of visit records that come from one summary object passed in through the
 * navigation context. OnInit stores that summary and loads the status dictionary. OnLoaded then
 * calls LoadDataForPagination, which turns each record into a numbered row whose status is looked
 * up in that dictionary, so OnInit must run first. QueryCmd filters the rows in memory by toggling
 * their Visible flags. Other commands query one task's photos or feedback, open the store image or
 * a map page, and go back. ExportFieldMapping defines the export columns.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.ViewModel;
using QuavoTor.Common.Utility;
using QuavoTor.Global.Extension;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Module.IM;
using QuavoTor.Module.IM.Msg;
using QuavoTor.Service.Navigation;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class SfaVisitRecordListViewModel : BaseDataGridViewModel<ShowSrModel>
    {
        /// <summary>
        /// Set in OnInit only when the context info is a ShowSrModel; its summary list is the only
        /// source of rows, so when it is null the list stays empty.
        /// </summary>
        private ShowSrModel ShowSrData;
        private ShowSrFilterModel _showFilter;
        /// <summary>
        /// Key/value pairs from the local "VisitPostionStatus" dictionary; the key is compared with
        /// each record's unusual code.
        /// </summary>
        private List<KeyValuePair<string, string>> _statusList;
        public ShowSrFilterModel ShowFilter
        {
            // Created lazily, so OnInit and QueryCmd can read and write filter fields without a
            // null check.
            get { if (_showFilter == null) _showFilter = new ShowSrFilterModel(); return _showFilter; }
            set { Set(() => ShowFilter, ref _showFilter, value); }
        }
        public List<KeyValuePair<string, string>> StatusList
        {
            get { return _statusList; }
            set { Set(() => StatusList, ref _statusList, value); }
        }

        public SfaVisitRecordListViewModel()
        {
            if (IsInDesignModeStatic)
            {
                //设计时实例化的办法
            }
        }
        private RelayCommand<SrVisitLog> _checkExhibitCmd;
        public RelayCommand<SrVisitLog> CheckExhibitCmd
        {
            get
            {
                return _checkExhibitCmd ?? (_checkExhibitCmd = new RelayCommand<SrVisitLog>((model) =>
                {
                    // Finds the row whose template list holds the clicked task, using Contains on
                    // the array. The row supplies the salesperson, store and visit ids, and the
                    // task supplies its own id.
                    var showSrModel = ShowList.FirstOrDefault(p => p.SrVisitLog.sfaTaskTemplateInfoList != null && p.SrVisitLog.sfaTaskTemplateInfoList.Contains(model));
                    SfaSrManager.QueryVisitTask(showSrModel.SrVisitLog.srCode,
                        showSrModel.SrVisitLog.storeCode,
                        showSrModel.SrVisitLog.id,
                        model.id,
                        (isSuc, errMsg, result) =>
                        {
                            if (isSuc)
                            {
                                // A null data array shows the no-data message. Data whose type is
                                // not 1 falls through, and nothing is shown.
                                if (result?.data != null)
                                {
                                    if (result?.type == 1) // 1图片类型
                                    {
                                        // Each returned entry becomes one WebImageData with its
                                        // name and URL, so three entries give a viewer with three
                                        // images.
                                        var list = new List<WebImageData>();
                                        Console.WriteLine(result?.data.Length);
                                        foreach (var urls in result?.data)
                                        {
                                            list.Add(new WebImageData()
                                            {
                                                ImageName = urls.imgName,
                                                HttpUri = urls.imgUrl
                                            });
                                        }
                                        var para = new DeliverModel
                                        {
                                            DiaLogService = this.DialogService,
                                            Info = list
                                        };
                                        WindowNaviService.Current.Navigate("ShowImageWindow", para, false, false);
                                    }
                                }
                                else
                                {
                                    DialogService.ShowMessage("暂无数据", "提示");
                                }

                            }
                            else
                            {
                                DialogService.ShowMessage(errMsg, "提示");
                            }
                        });

                }));
            }
        }

        private RelayCommand<ShowSrModel> _showStoreImg;
        /// <summary>
        /// 客户头像点击
        /// </summary>
        public RelayCommand<ShowSrModel> ShowStoreImg
        {
            get
            {
                return _showStoreImg ?? (_showStoreImg = new RelayCommand<ShowSrModel>((model) =>
                {
                    // Closes every open HIMImgWindow, matched by its type name, before opening a
                    // fresh one. Repeated clicks therefore leave a single viewer showing the
                    // latest store image.
                    foreach (Window w in Application.Current.Windows)
                    {
                        if (w.GetType().ToString() == (typeof(HIMImgWindow)).ToString())
                        {
                            w.Close();
                        }
                    }
                    HIMImgWindow win = new HIMImgWindow();
                    win.SetSource(model.SrVisitLog.storeImg, "", false);
                    win.Show();
                }));
            }
        }

        private RelayCommand<ShowSrModel> _showLoctionMap;
        public RelayCommand<ShowSrModel> ShowLoctionMap
        {
            get
            {
                return _showLoctionMap ?? (_showLoctionMap = new RelayCommand<ShowSrModel>((model) =>
                {
                    // The page is written to a fixed file in the data folder and overwritten on
                    // each click.
                    string map_marker = System.IO.Path.Combine(HIMConfig.DataFolder, @"map_marker.html");
                    string startPoint = string.Format(@"开始拜访位置:{0},{1}", model.SrVisitLog.startLon, model.SrVisitLog.startLat);
                    string storePoint = string.Format(@"门店位置:{0},{1}", model.SrVisitLog.storeLon, model.SrVisitLog.storeLat);
                    // Both points are formatted as longitude,latitude and joined with "&". For
                    // example, a start of 120.1/30.2 and a store of 120.3/30.4 give
                    // "…:120.1,30.2&…:120.3,30.4".
                    string strDesc = string.Format(@"{0}&{1}", startPoint, storePoint);
                    string strHTML = HIMConfig.WebMapHTML;
                    
                    // string.Replace substitutes only the literal "{0}" token, so other braces in
                    // the HTML template are left untouched, which string.Format would not allow.
                    strHTML = strHTML.Replace("{0}", strDesc);
                    System.IO.File.WriteAllText(map_marker, strHTML);
                    DeliverModel para = new DeliverModel();
                    para.Info = map_marker;
                    WindowNaviService.Current.Navigate("HtmlWebWindow", para, true, false);
                }));
            }
        }
        private RelayCommand<SrVisitLog> _showFeedbackCmd;
        /// <summary>
        /// 任务反馈点击事件
        /// </summary>
        public RelayCommand<SrVisitLog> ShowFeedbackCmd
        {
            get
            {
                return _showFeedbackCmd ?? (_showFeedbackCmd = new RelayCommand<SrVisitLog>((visitLog) =>
                {
                    // While a query is in flight, a further click shows a notice for 1000 ms and
                    // sends no request.
                    if (IsBusy)
                    {
                        this.DialogService.ShowMessageOnTime("正在查询,请稍后", "提示", 1000);
                        return;
                    }

                    // Finds the row whose feedback list holds the clicked entry. If no row
                    // matches, the command does nothing and IsBusy stays false.
                    R98008findSrVisitLogList visitPlanLog = ShowList.FirstOrDefault(p => p.SrVisitLog.sfaTaskFeedbackList != null && p.SrVisitLog.sfaTaskFeedbackList.Contains(visitLog))?.SrVisitLog;
                    if (visitPlanLog != null)
                    {
                        this.IsBusy = true;
                        SfaSrManager.QueryVisitTask(visitPlanLog.srCode, 
                            visitPlanLog.storeCode, 
                            visitPlanLog.id, 
                            visitLog.id, (isSuc, errMsg, result) =>
                            {
                                // IsBusy is cleared before branching, so it is reset on both the
                                // success and the error path.
                                this.IsBusy = false;
                                if (isSuc)
                                {
                                    // The task name becomes the dialog title, with a default title
                                    // when the name is null.
                                    DialogService.ShowMessage(result.feedback, result.taskName ?? "问题反馈");

                                }
                                else
                                {
                                    DialogService.ShowMessage(errMsg, "提示");
                                }
                            });
                    }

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
                    // Rows are never removed; each row's Visible flag is set, and the first test
                    // that fails hides it. An exception in any test, such as a null storeName,
                    // also hides the row.
                    ShowList.ForEach(p =>
                    {
                        try
                        {
                            var beginDateFilter = !this.ShowFilter.ShowVisitBeginDate.HasValue ? DateTime.MinValue : this.ShowFilter.ShowVisitBeginDate.Value.AddHours(0);
                            // Adding 24 hours moves the end bound to the next midnight, so a visit
                            // at 18:00 on the chosen end day stays visible.
                            var endDateFilter = !this.ShowFilter.ShowVisitEndDate.HasValue ? DateTime.MaxValue : this.ShowFilter.ShowVisitEndDate.Value.AddHours(24);
                            DateTime showDate = DateTime.MinValue;
                            // Because the comparison includes equality, a visit that starts
                            // exactly at the begin bound is hidden. A startTime that does not
                            // parse skips both date tests.
                            if (DateTime.TryParse(p.SrVisitLog.startTime, out showDate) && beginDateFilter.CompareTo(showDate) >= 0)
                            {
                                p.Visible = false;
                            }
                            else if (DateTime.TryParse(p.SrVisitLog.startTime, out showDate) && endDateFilter.CompareTo(showDate) <= 0)
                            {
                                p.Visible = false;
                            }
                            else if (!p.SrVisitLog.storeName.Contains(this.ShowFilter.StoreName ?? string.Empty))
                            {
                                p.Visible = false;
                            }
                            else if (!string.IsNullOrEmpty(this.ShowFilter.Status.Key) && p.SrVisitLog.unusual != this.ShowFilter.Status.Key)
                            {
                                p.Visible = false;
                            }
                            else if (!string.IsNullOrEmpty(this.ShowFilter.TaskName)
                            && p.SrVisitLog.sfaTaskTemplateInfoList != null
                            && p.SrVisitLog.sfaTaskTemplateInfoList.All(task => task.taskName != this.ShowFilter.TaskName))
                            {
                                p.Visible = false;
                            }
                            else
                            {
                                p.Visible = true;
                            }

                        }
                        catch (Exception)
                        {
                            p.Visible = false;
                        }
                    });
                    // TotalCount counts all rows and VisibleCount counts only those left visible,
                    // which keeps the pager in step with the filter.
                    this.CurrentPagination.TotalCount = ShowList.Count;
                    this.CurrentPagination.VisibleCount = ShowList.Count(p => p.Visible);
                }));
            }
        }
        private RelayCommand _goBack;
        public RelayCommand GoBack
        {
            get
            {
                return _goBack ?? (_goBack = new RelayCommand(() =>
                {
                    // The back navigation is marshalled onto the UI thread.
                    CommonHelper.InvokeOnUI(() =>
                    {
                        ViewModelLocator.Common.HomeInnerPageService.GoBack();
                    }
                    );
                }));
            }
        }
        protected override void OnInit()
        {
            base.OnInit();
            // If the info is missing or of another type, ShowSrData stays null and
            // LoadDataForPagination builds no rows.
            if (this.DeliverContext?.Info is ShowSrModel)
            {
                ShowSrData = this.DeliverContext.Info as ShowSrModel;
            }

            StatusList = BaseManager.GetLocalCommonDict("VisitPostionStatus");
            // The first dictionary entry becomes the default status. On an empty dictionary,
            // FirstOrDefault gives a pair with a null key, which QueryCmd treats as no status
            // filter.
            ShowFilter.Status = StatusList.FirstOrDefault();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Loads the rows only after OnInit has set ShowSrData and StatusList.
            LoadDataForPagination();
        }
        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // The columns are added only while the mapping is empty, so later exports reuse the
            // same list instead of adding duplicate columns. The method returns a fixed title.
            if (this.ExportMapping.Count == 0)
            {
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("序号", (p) => { return p.SortIndex; }));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("业代姓名", (p) => { return p.SrVisitLog.srName; }));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("业代电话", (p) => { return p.SrVisitLog.srMobile; }));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("开始拜访时间", (p) => { return p.SrVisitLog.startTime; }));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("拜访门店", (p) => { return p.SrVisitLog.storeName; }));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("门店编码", (p) => { return p.SrVisitLog.storeCode; }));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("陈列任务", (p) =>
                {
                    string strTaskName = null;
                    // Task names are joined with spaces, so tasks "A" and "B" export as "A B". A
                    // null or empty list exports null.
                    if (p.SrVisitLog.sfaTaskTemplateInfoList != null && p.SrVisitLog.sfaTaskTemplateInfoList.Length > 0)
                    {
                        var strList = new List<string>();
                        p.SrVisitLog.sfaTaskTemplateInfoList.ToList().ForEach(s => strList.Add(s.taskName));
                        strTaskName = string.Join(" ", strList.ToArray());
                    }
                    return strTaskName;
                }));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("问题反馈", (p) =>
                {
                    string strTaskName = null;
                    // Same joining rule, applied to the feedback entries.
                    if (p.SrVisitLog.sfaTaskFeedbackList != null && p.SrVisitLog.sfaTaskFeedbackList.Length > 0)
                    {
                        var strList = new List<string>();
                        p.SrVisitLog.sfaTaskFeedbackList.ToList().ForEach(s => strList.Add(s.taskName));
                        strTaskName = string.Join(" ", strList.ToArray());
                    }
                    return strTaskName;
                }));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("结束拜访时间", (p) => { return p.SrVisitLog.endTime; }));

                // Exports the value half of the status pair that LoadDataForPagination matched for
                // the row.
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowSrModel, object>>("定位异常", (p) => { return p.PostionStatus.Value; }));
            }
            return "拜访计划记录详情列表";
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // A new collection replaces ShowList as a whole, and SortIndex numbering starts at 1.
            ObservableCollection<ShowSrModel> list = new ObservableCollection<ShowSrModel>();
            int index = 1;
            if (ShowSrData?.SrVisitLogSummary?.SfaSrVisitLogInfoList != null)
            {
                foreach (var item in ShowSrData?.SrVisitLogSummary?.SfaSrVisitLogInfoList)
                {
                    // A record whose unusual code has no match in StatusList gets the default
                    // pair, with a null key and null value.
                    var state = StatusList.FirstOrDefault(p => p.Key == item.unusual);

                    ShowSrModel mode = new ShowSrModel(item, index++, state);
                    list.Add(mode);
                }
                this.CurrentPagination.TotalCount = list.Count;
                this.CurrentPagination.VisibleCount = list.Count;
                // When the summary list is null, this branch is skipped, and the previous ShowList
                // and counts stay as they were.
                ShowList = list;
            }
        }
    }
}
