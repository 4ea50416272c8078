/*
 * A grid screen for viewing and saving either a reward entry or a monthly reward goal for one id,
 * chosen by IsRewardGoal. OnInit reads the id and the mode from DeliverContext, sets the labels,
 * and fills the year and month pickers. OnLoaded and any change of SelectedYear or SelectedMonth
 * call LoadList, which queries the matching list for that month and replaces ShowList. SaveCmd
 * validates Remark and Reward, calls the matching EmployeeManager save, shows the outcome, and
 * navigates back on success.
 */
using System;
using System.Collections.Generic;
using WelneTia.Logic.Manager;
using QuavoTor.ViewModel;
using GalaSoft.MvvmLight.Command;
using WelneTia.Model.Bindable;
using QuavoTor.Common;
using QuavoTor.Common.Utility;

namespace WelneTia.ViewModel
{
    public class EditSrRewardViewModel : BaseDataGridViewModel<ShowSrModel>
    {
        private string _remark;
        private string _reward;
        private List<int> _years;
        private List<int> _months;
        /// <summary>
        /// These fields seed SelectedDate before any setter runs. Writing them directly skips both
        /// the change notification and the reload.
        /// </summary>
        public int _selectedYear = DateTime.Now.Year;
        public int _selectedMonth = DateTime.Now.Month;
        RelayCommand _goBack;
        RelayCommand _saveCmd;
        public EditSrRewardViewModel()
        {
            if (IsInDesignMode)
            {

            }
        }

        public bool IsRewardGoal { get; set; }

        public int srId { get; set; }

        /// <summary>
        /// The day is fixed at 1, so any month in range builds a valid date. Month 3 formats as
        /// "03", giving text such as "YYYY-03".
        /// </summary>
        public string SelectedDate
        {
            get
            {
                return new DateTime(SelectedYear, SelectedMonth, 1).ToString("yyyy-MM");
            }
        }

        public string Description { get; set; }
        public string RewardTitle { get; set; }
        public string RemarkTitle { get; set; }

        public string Remark
        {
            get { return _remark; }
            set { Set(() => Remark, ref _remark, value); }
        }

        public string Reward
        {
            get { return _reward; }
            set { Set(() => Reward, ref _reward, value); }
        }

        public List<int> Years
        {
            get { return _years; }
            set { Set(() => Years, ref _years, value); }
        }

        public List<int> Months
        {
            get { return _months; }
            set { Set(() => Months, ref _months, value); }
        }

        public int SelectedYear
        {
            get { return _selectedYear; }
            // LoadList runs on every assignment, whether or not Set saw a change.
            set { Set(() => SelectedYear, ref _selectedYear, value); LoadList(); }
        }

        public int SelectedMonth
        {
            get { return _selectedMonth; }
            set { Set(() => SelectedMonth, ref _selectedMonth, value); LoadList(); }
        }

        /// <summary>
        /// The command is created once, on first use. It marshals to the UI thread because the save
        /// callbacks also execute it.
        /// </summary>
        public RelayCommand GoBack => _goBack ?? (_goBack = new RelayCommand(() =>
        {
            CommonHelper.InvokeOnUI(() => { ViewModelLocator.Common.HomeInnerPageService.GoBack(); });
        }));

        public RelayCommand SaveCmd => _saveCmd ?? (_saveCmd = new RelayCommand(() =>
        {
            // CheckInput shows its own message, so a failed check just stops here.
            if (!CheckInput()) return;

            if (IsRewardGoal)
            {
                SaveRewardGoal();
            }
            else
            {
                SaveReward();
            }
        }));

        protected override void OnInit()
        {
            base.OnInit();
            // Info must be integer text, because int.Parse throws on anything else.
            srId = int.Parse(DeliverContext.Info.ToString());
            if (DeliverContext?.Header == "Reward")
            {
                Description = "说明：请为业代添加阶段进度汇总，阶段进入可以添加多条， 可以随时添加，业代APP显示最新一条。";
                RewardTitle = "阶段预计收益（人民币）：";
                RemarkTitle = "阶段总结（50字以内）：";
            }
            else if(DeliverContext?.Header == "RewardGoal")
            {
                IsRewardGoal = true;
                Description = "说明：请为业代设置本月工作任务目标及预计收益，本月任务及收益只可展示一条，可多次修改，业代APP会展示最新修改结果";
                RewardTitle = "本月预计收益（人民币）：";
                RemarkTitle = "本月工作目标（50字以内)：";
            }
            else
            {
                DialogService.ShowMessage("出错了", "提示");
            }

            Years = new List<int>();
            Months = new List<int>();
            // Holds every year from 2018 through the current year inclusive, which is the current
            // year minus 2017 entries.
            for (int y = 2018; y <= DateTime.Now.Year; y++)
            {
                Years.Add(y);
            }

            for (int m = 1; m <= 12; m++)
            {
                Months.Add(m);
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            LoadList();
        }

        /// <summary>
        /// The mode flag is set only in OnInit, so both the load and the save follow the same
        /// branch for the life of the page.
        /// </summary>
        private void LoadList()
        {
            if (IsRewardGoal)
            {
                LoadRewardGoalList();
                return;
            }

            LoadRewardList();
        }

        void LoadRewardList()
        {
            // On success a new collection replaces ShowList as a whole, rather than changing the
            // existing one. On failure ShowList keeps its previous contents.
            EmployeeManager.QuerySrRewardList(SelectedDate, srId, (isSuc, errorMsg, result) =>
            {
                if (isSuc)
                {
                    var showList = new System.Collections.ObjectModel.ObservableCollection<ShowSrModel>();
                    // A successful result whose data is null leaves the list empty.
                    if (result?.data != null)
                    foreach (var item in result.data)
                    {
                        var model = new ShowSrModel(item);
                        showList.Add(model);
                    }

                    ShowList = showList;
                }
                else
                {
                    DialogService.ShowMessage(errorMsg, "提示");
                }
            });
        }


        void LoadRewardGoalList()
        {
            EmployeeManager.QuerySrRewardGoalList(SelectedDate, srId, (isSuc, errorMsg, result) =>
            {
                if (isSuc)
                {
                    var showList = new System.Collections.ObjectModel.ObservableCollection<ShowSrModel>();
                    if (result?.data != null)
                    foreach (var item in result.data)
                    {
                        var model = new ShowSrModel(item);
                        showList.Add(model);
                    }

                    ShowList = showList;
                }
                else
                {
                    DialogService.ShowMessage(errorMsg, "提示");
                }
            });
        }

        void SaveRewardGoal()
        {
            // Only srId, Remark and Reward are sent, so the selected year and month don't take
            // part in saving. The message is shown in both outcomes, but navigation back happens
            // only on success.
            EmployeeManager.ModifySrRewardGoal(srId, Remark, Reward, (isSuc, errorMsg, data) =>
            {
                var msg = isSuc ? "保存成功" : errorMsg;
                DialogService.ShowMessage(msg, "提示");
                if (isSuc)
                {
                    GoBack.Execute(null);
                }
            });
        }

        void SaveReward()
        {
            EmployeeManager.ModifySrReward(srId, Remark, Reward, (isSuc, errorMsg, data) =>
            {
                var msg = isSuc ? "保存成功" : errorMsg;
                DialogService.ShowMessage(msg, "提示");
                if (isSuc)
                {
                    GoBack.Execute(null);
                }
            });
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: Remark must be non-blank after
        /// trimming, then Reward must parse as a double under the current culture, then it must
        /// fall within range.
        /// </summary>
        bool CheckInput()
        {
            if (string.IsNullOrEmpty(Remark?.Trim()))
            {
                DialogService.ShowMessage($"请设置{(IsRewardGoal ? "本月工作目标" : "阶段总结") }", "提示");
                return false;
            }

            if (double.TryParse(Reward, out double result) == false)
            {
                DialogService.ShowMessage("收益只能设置为数字", "提示");
                return false;
            }

            // Both bounds are inclusive, so 0 and 9999 pass while 9999.5 and -1 fail.
            if (result > 9999 || result < 0)
            {
                DialogService.ShowMessage("收益设置范围为0-9999元", "提示");
                return false;
            }
            return true;
        }
    }
}
