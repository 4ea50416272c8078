/*
 * Lists the stores bound to a given SrCode and saves a visit plan for the rows the user selects.
 * OnInit takes SrCode from DeliverContext.Info, which may be a string, a ShowSrModel, or a
 * DeliverSfaSrModel that also presets SelectedPlanDate. OnLoaded fetches the store list on a
 * background task and swaps ShowList on the UI thread. SaveSrVisitPlanCmd checks the selection and
 * the date, then saves. It reports each outcome through a TaskCompletionSource supplied by the
 * caller, so the view can await the result.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuavoTor.Model.Bindable;
using WelneTia.Model.Bindable;
using QuavoTor.ViewModel;
using QuavoTor.Service.Pagination;
using WelneTia.Logic.Manager;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using WelneTia.Model.Comparer;
using QuavoTor.Logic.Manager;
using QuavoTor;
using QuavoTor.Global.Extension;
using QuavoTor.Service.Navigation;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service;
using QuavoTor.Common;
using QuavoTor.View;

namespace WelneTia.ViewModel
{
    public class NewSrPlanViewModel : BaseDataGridViewModel<ShowStoreModel>
    {
        public NewSrPlanViewModel()
        {
        }

        private DateTime? _selectedPlanDate;
        public DateTime? SelectedPlanDate
        {
            get { return _selectedPlanDate; }
            set { Set(() => SelectedPlanDate, ref _selectedPlanDate, value); }
        }

        /// <summary>
        /// Defaults to one day after the moment the view model is created, keeping the time of day.
        /// For example, creation at 15:00 gives 15:00 on the next day.
        /// </summary>
        private DateTime? _startPlanDate = DateTime.Now.AddDays(1);
        public DateTime? StartPlanDate
        {
            get { return _startPlanDate; }
            set { Set(() => StartPlanDate, ref _startPlanDate, value); }
        }

        /// <summary>
        /// Stays null if Info is none of the handled types or if the nested ids are null. That null
        /// value is then passed to both the query and the save.
        /// </summary>
        private string SrCode { get; set; }
        protected override void OnLoaded()
        {
            base.OnLoaded();
            LoadDataForPagination();
        }

        protected override void OnInit()
        {
            base.OnInit();
            // 计划列表传来业代（ShowSrModel），计划详情传来业代和当天计划（DeliverSfaSrModel）
            if (DeliverContext.Info is string)
            {
                SrCode = DeliverContext.Info.ToString();
            }
            else if (DeliverContext.Info is ShowSrModel)
            {
                SrCode = (DeliverContext.Info as ShowSrModel).SfaSrData?.id;
            }
            else if (DeliverContext.Info is DeliverSfaSrModel)
            {
                var sfa = DeliverContext.Info as DeliverSfaSrModel;
                // Prefers the id on the Sr data and falls back to the visit plan's srCode.
                SrCode = sfa.Sr?.SfaSrData?.id ?? sfa.VisitPlan?.Info?.srCode;
                DateTime planDate;
                // If planTime is missing or unparsable, SelectedPlanDate stays unset and the user
                // must pick a date before saving.
                if (DateTime.TryParse(sfa.VisitPlan?.Info?.planTime, out planDate))
                {
                    SelectedPlanDate = planDate;
                }
            }
        }

        /// <summary>
        /// A new command is built on every read, unlike the cached commands elsewhere. Every
        /// validation failure or server error completes the source with false, and success
        /// completes it with true. TrySetResult does not throw if the source is already completed.
        /// </summary>
        public RelayCommand<TaskCompletionSource<bool>> SaveSrVisitPlanCmd
        {
            get
            {
                return new RelayCommand<TaskCompletionSource<bool>>(source =>
                {
                    if (ShowList.All(p => !p.IsSelected))
                    {
                        DialogService.ShowMessage("请选择要拜访的门店", "提示");
                        source.TrySetResult(false);
                        return;
                    }

                    if (!SelectedPlanDate.HasValue)
                    {
                        DialogService.ShowMessage("请选择计划拜访日期", "提示");
                        source.TrySetResult(false);
                        return;
                    }

                    // Compared against today's midnight, so any value at or before 00:00 today is
                    // rejected. For example, tomorrow at 00:00 compares greater than today and
                    // passes.
                    if (SelectedPlanDate.Value.CompareTo(DateTime.Today) <= 0)
                    {
                        DialogService.ShowMessage("不可添加或删除今日及今日之前的计划", "提示");
                        source.TrySetResult(false);
                        return;
                    }

                    var storeCodes = ShowList.Where(p => p.IsSelected).Select(P => P.BindingStore.storeCode.ToString());

                    // The date is sent as yyyy-MM-dd, so any time-of-day part is dropped.
                    SfaSrManager.SaveSrVisitPlan(SelectedPlanDate.Value.ToString("yyyy-MM-dd"), SrCode, storeCodes.ToArray(), (isSuc, errMsg, data) =>
                    {
                        if (isSuc)
                        {
                            DialogService.ShowMessage("新增成功", "提示");
                            source.TrySetResult(true);
                        }
                        else
                        {
                            DialogService.ShowMessage(errMsg, "提示");
                            source.TrySetResult(false);
                        }
                    });

                });
            }
        }

        /// <summary>
        /// 业代绑定的门店（98006）
        /// </summary>
        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // Runs the query on a background task. If it faults or is cancelled, the empty list is
            // still assigned, which clears the grid rather than leaving old rows visible. Row
            // numbers start at 1, and TotalCount is set to the full list size because all rows are
            // loaded at once.
            Task.Run(() => SfaSrManager.QuerySrBindingStoreList(SrCode)).ContinueWith(t =>
            {
                var list = new System.Collections.ObjectModel.ObservableCollection<ShowStoreModel>();
                if (t.Status == TaskStatus.RanToCompletion)
                {
                    for (int i = 0; i < t.Result.Count; i++)
                    {
                        list.Add(new ShowStoreModel(t.Result[i], i + 1));
                    }
                }
                QuavoTor.Common.Utility.CommonHelper.InvokeOnUI(() =>
                {
                    CurrentPagination.TotalCount = list.Count;
                    ShowList = list;
                });
            });
        }

    }
}
