/*
 * Shows a paged, filterable list of seckill activities and routes row actions to the detail page.
 * OnInit loads the SeckillActivityStatus dictionary, which supplies the status filter choices and
 * the labels for each row, and selects its first entry. LoadDataForPagination sends the filter
 * values and CurrentPagination to CouponManager and rebuilds ShowList from the returned page.
 * View, edit and new commands navigate with an OpType name as DeliverModel.Key, so the receiving
 * page can parse the mode. TerminateActivityCmd asks for confirmation, closes the activity by id,
 * and then calls RefreshShowList.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using QuavoTor;
using WelneTia.Model.Bindable;
using WelneTia.Logic.Manager;

using QuavoTor.Service;
using QuavoTor.Common;
using QuavoTor.Logic.Manager;
using QuavoTor.Model;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Navigation;
using QuavoTor.Service.Pagination;
using QuavoTor.Global.Extension;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class SeckillActivityListViewModel : BaseDataGridViewModel<ShowSeckillActivityModel>
    {
        public SeckillActivityListViewModel()
        {
            // Starts with an empty collection so the grid has something to bind to before the
            // first load finishes.
            ShowList = new ObservableCollection<ShowSeckillActivityModel>();
        }

        #region Property

        private string _queryActivityName;
        public string QueryActivityName
        {
            get { return _queryActivityName; }
            set { Set(() => QueryActivityName, ref _queryActivityName, value); }
        }

        private string _queryActivityCode;
        public string QueryActivityCode
        {
            get { return _queryActivityCode; }
            set { Set(() => QueryActivityCode, ref _queryActivityCode, value); }
        }


        private DateTime? _activityStartTime;
        public DateTime? ActivityStartTime
        {
            get { return _activityStartTime; }
            set { Set(() => ActivityStartTime, ref _activityStartTime, value); }
        }


        private DateTime? _activityEndTime;
        public DateTime? ActivityEndTime
        {
            get { return _activityEndTime; }
            set { Set(() => ActivityEndTime, ref _activityEndTime, value); }
        }


        /// <summary>
        /// A struct, so an empty dictionary leaves a default pair with a null Key. Its Key is sent
        /// as the status filter.
        /// </summary>
        private KeyValuePair<string, string> _activityStatus;

        public KeyValuePair<string, string> ActivityStatus
        {
            get { return _activityStatus; }
            set { Set(() => ActivityStatus, ref _activityStatus, value); }

        }

        private List<KeyValuePair<string, string>> _activityStatusList;

        public List<KeyValuePair<string, string>> ActivityStatusList
        {
            get { return _activityStatusList; }
            set { Set(() => ActivityStatusList, ref _activityStatusList, value); }
        }

        #endregion
        #region Command
        private RelayCommand _queryCmd;
        public RelayCommand QueryCmd
        {
            get
            {
                return _queryCmd ?? (_queryCmd = new RelayCommand(() =>
                {
                    // QueryCmd hands the current filter values to the base class's
                    // RefreshShowList.
                    RefreshShowList();
                }));
            }
        }

        private RelayCommand _newActivityCmd;
        public RelayCommand NewActivityCmd
        {
            get
            {
                return _newActivityCmd ?? (_newActivityCmd = new RelayCommand(() =>
                {
                    // The key is written as the enum name so the target page can parse it with
                    // Enum.TryParse. No Info is passed for a new activity.
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("AddSeckillActivityPage", new DeliverModel { DiaLogService = DialogService, Key = OpType.add.ToString() });
                }));
            }
        }


        private RelayCommand<ShowSeckillActivityModel> _viewActivityCmd;
        public RelayCommand<ShowSeckillActivityModel> ViewActivityCmd
        {
            get
            {
                return _viewActivityCmd ?? (_viewActivityCmd = new RelayCommand<ShowSeckillActivityModel>(data =>
                {
                    // Passes the row model itself as Info. The detail page casts it back and uses
                    // its SeckillActivity.Id to reload the details.
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("NewSeckillActivityPage", new DeliverModel { DiaLogService = DialogService, Info = data, Key = OpType.get.ToString() });
                }));
            }
        }

        private RelayCommand<ShowSeckillActivityModel> _editActivityCmd;
        public RelayCommand<ShowSeckillActivityModel> EditActivityCmd
        {
            get
            {
                return _editActivityCmd ?? (_editActivityCmd = new RelayCommand<ShowSeckillActivityModel>(data =>
                {
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("NewSeckillActivityPage", new DeliverModel { DiaLogService = DialogService, Info = data, Key = OpType.modify.ToString() });
                }));
            }
        }



        private RelayCommand<ShowSeckillActivityModel> _terminateActivityCmd;
        public RelayCommand<ShowSeckillActivityModel> TerminateActivityCmd
        {
            get
            {
                return _terminateActivityCmd ?? (_terminateActivityCmd = new RelayCommand<ShowSeckillActivityModel>(data =>
                {
                    // Closing is irreversible, so it is confirmed first. The result message shows
                    // only success or a fixed failure text, not the server's error. The list is
                    // refreshed in both cases.
                    DialogService.ShowMessageOkCancel("秒杀活动一旦结束就无法再次开启，请确认后再操作关闭。活动关闭后会立即结束，所有的秒杀商品都会恢复成原有状态，请知悉。", "提示", "确认结束", "我再想想").ContinueOnUI<bool>(result =>
                    {
                        if (result)
                        {
                            CouponManager.CloseSeckillActivity(data.SeckillActivity.Id.ToString(), (isSuc, errorMsg, resultData) =>
                            {
                                string msg = isSuc ? "关闭成功" : "关闭失败";
                                DialogService.ShowMessage(msg, "提示");
                                RefreshShowList();
                            });
                        }
                    });

                }));
            }
        }
        #endregion

        protected override void OnInit()
        {
            base.OnInit();
            // The same list is reused in LoadDataForPagination to turn each row's status key into
            // a label.
            ActivityStatusList = BaseManager.GetLocalCommonDict("SeckillActivityStatus");
            // Defaults the filter to the dictionary's first entry. An empty dictionary gives the
            // default pair.
            ActivityStatus = ActivityStatusList.FirstOrDefault();

        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            LoadDataForPagination();
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // The server's page totals update CurrentPagination before the rows are rebuilt.
            CouponManager.GetSeckillActivityList(QueryActivityName, QueryActivityCode, ActivityStartTime, ActivityEndTime, ActivityStatus.Key, CurrentPagination, (isSuc, errorMsg, result) =>
            {
                if (isSuc)
                {
                    CurrentPagination.TotalPage = result.totalPages;
                    CurrentPagination.TotalCount = result.totalRows;
                    ObservableCollection<ShowSeckillActivityModel> tmpList = new ObservableCollection<ShowSeckillActivityModel>();
                    // Row numbers restart at 1 on each load, so rows on page 2 are also numbered
                    // from 1.
                    int order = 1;
                    foreach (var item in result.data)
                    {
                        // A status key that is not in the dictionary gives a default pair for that
                        // row.
                        var status = ActivityStatusList.FirstOrDefault(p => p.Key == item.ActivityStatus);
                        ShowSeckillActivityModel showModel = new ShowSeckillActivityModel(item, status, order++);
                        tmpList.Add(showModel);
                    }
                    // The collection is replaced as a whole rather than updated in place, so the
                    // grid rebinds once.
                    ShowList = tmpList;
                }
                else
                {
                    // On failure the previous rows stay visible, the loading state is set to
                    // Error, and the server message is shown.
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(errorMsg, "提示");
                }
            });
        }

    }
}
