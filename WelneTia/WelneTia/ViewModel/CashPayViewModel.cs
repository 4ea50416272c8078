/*
 * Shows cash-payment check sheets in a paged grid, in either a current-sheet mode or a history
 * query mode chosen by IsCurrent. LoadDataForPagination reads that flag to pick a loader.
 * QueryHistory and GoBack flip it, swap the command behind the single QueryCmd button and its
 * QueryContent label, then reload. Current mode also fills the PredictDate, UnConfirmAmount and
 * Period summary fields and reports all rows as one page. History mode sends the formatted date
 * range, store name and pagination to the manager and takes its totals from the result. The export
 * columns also follow the mode.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using QuavoTor.ViewModel;
using WelneTia.Model.Contract;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Navigation;
using QuavoTor.Service.Pagination;

namespace WelneTia.ViewModel
{
    public class CashPayViewModel : BaseDataGridViewModel<ShowCheckSheetModel>
    {
        /// <summary>
        /// Label held in QueryContent while in current mode, when QueryCmd is QueryHistory.
        /// </summary>
        private const string QUERY_HISTORY_TEXT = "查询历史对账单";
        /// <summary>
        /// Label held in QueryContent while in history mode, when QueryCmd is QueryCurrent.
        /// </summary>
        private const string QUERY_CURRENT_TEXT = "查询";

        private GalaSoft.MvvmLight.Command.RelayCommand _goBack;
        private string _period;

        private string _predictDate;
        private GalaSoft.MvvmLight.Command.RelayCommand _queryCmd;
        private GalaSoft.MvvmLight.Command.RelayCommand _queryCurrent;
        private GalaSoft.MvvmLight.Command.RelayCommand _queryHistory;
        private string _salerPoiName;
        private DateTime? _showBeginDate;
        private DateTime? _showEndDate;
        private RelayCommand<ShowCheckSheetModel> _toProductPage;
        private string _unConfirmAmount;
        /// <summary>
        /// True sends LoadDataForPagination to LoadCurrentCheckSheet. The view starts in current
        /// mode, matching the initial QueryContent and the QueryHistory command set in OnInit.
        /// </summary>
        private bool _isCurrent = true;
        private string _queryContent = QUERY_HISTORY_TEXT;

        public CashPayViewModel()
        {
            if (IsInDesignModeStatic) {

            }
        }

        public string BeginDate
        {
            get
            {
                // An unset date gives an empty string, which LoadAllCheckSheet passes on
                // unchanged. A set date is formatted as four-digit year, two-digit month and
                // two-digit day joined by hyphens.
                if (!ShowBeginDate.HasValue) return string.Empty;
                return string.Format("{0:yyyy-MM-dd}", ShowBeginDate);
            }
        }

        public string EndDate
        {
            get
            {
                // Same rule as BeginDate: empty when unset, otherwise year-month-day with hyphens.
                if (!ShowEndDate.HasValue) return string.Empty;
                return string.Format("{0:yyyy-MM-dd}", ShowEndDate);
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand GoBack
        {
            // Returns to current mode and puts QueryHistory back on the button with its label.
            // IsCurrent is set before RefreshShowList, so the reload takes the current-sheet path.
            get { return _goBack ?? (_goBack = new GalaSoft.MvvmLight.Command.RelayCommand(() =>
            {
                IsCurrent = true;
                QueryCmd = QueryHistory;
                QueryContent = QUERY_HISTORY_TEXT;
                RefreshShowList();
            })); }
        }

        public bool IsCurrent
        {
            get { return _isCurrent; }
            set { Set(() => IsCurrent, ref _isCurrent, value); }
        }
        public string Period
        {
            get
            {
                return _period;
            }
            set
            {
                Set(() => Period, ref _period, value);
            }
        }
        public string PredictDate
        {
            get
            {
                return _predictDate;
            }
            set
            {
                Set(() => PredictDate, ref _predictDate, value);
            }
        }

        /// <summary>
        /// The one command the query button uses. It is swapped between QueryHistory and
        /// QueryCurrent, so the same button first enters history mode and then reruns the history
        /// query. It stays null until OnInit assigns it.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand QueryCmd
        {
            get { return _queryCmd; }
            set { Set(() => QueryCmd, ref _queryCmd, value); }
        }

        public string QueryContent
        {
            get { return _queryContent; }
            set { Set(() => QueryContent, ref _queryContent, value); }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand QueryCurrent
        {
            // Only reloads and leaves the mode alone. While in history mode it is the button's
            // command, so repeated presses rerun the history query with the latest dates and store
            // name.
            get { return _queryCurrent ?? (_queryCurrent = new GalaSoft.MvvmLight.Command.RelayCommand(() =>
            {
                RefreshShowList();
            })); }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand QueryHistory
        {
            // Enters history mode. IsCurrent is cleared before RefreshShowList so the reload goes
            // to LoadAllCheckSheet, and QueryCurrent becomes the button's command for later
            // presses.
            get { return _queryHistory ?? (_queryHistory = new GalaSoft.MvvmLight.Command.RelayCommand(() =>
            {
                IsCurrent = false;
                QueryCmd = QueryCurrent;
                QueryContent = QUERY_CURRENT_TEXT;
                RefreshShowList();
            })); }
        }
        public string SalerPoiName
        {
            get
            {
                return _salerPoiName;
            }
            set
            {
                Set(() => SalerPoiName, ref _salerPoiName, value);
            }
        }

        public DateTime? ShowBeginDate
        {
            get { return _showBeginDate; }
            set { Set(() => ShowBeginDate, ref _showBeginDate, value); }
        }

        public DateTime? ShowEndDate
        {
            get { return _showEndDate; }
            set { Set(() => ShowEndDate, ref _showEndDate, value); }
        }
        public RelayCommand<ShowCheckSheetModel> ToProductPage
        {
            get
            {
                // Opens the order's product page. Only the row's order id is passed on, wrapped in
                // a DeliverOrderModel together with this view's dialog service.
                return _toProductPage ?? (_toProductPage = new RelayCommand<ShowCheckSheetModel>(item =>
                {
                    DeliverOrderModel orderModel = new DeliverOrderModel();
                    orderModel.OrderId = item.OrderId;
                    DeliverModel inModel = new DeliverModel();
                    inModel.Info = orderModel;
                    inModel.DiaLogService = DialogService;
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("OrderProductPage", inModel);
                }));
            }
        }
        public string UnConfirmAmount
        {
            get
            {
                return _unConfirmAmount;
            }
            set
            {
                Set(() => UnConfirmAmount, ref _unConfirmAmount, value);
            }
        }


        protected override void OnInit()
        {
            base.OnInit();
            // Sets the button's first command; without this QueryCmd would stay null.
            QueryCmd = QueryHistory;
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Reloads on every load event, in whichever mode IsCurrent currently holds.
            RefreshShowList();
        }

        private void LoadAllCheckSheet()
        {
            // History query. BeginDate and EndDate may be empty strings when no date is chosen,
            // and the paging totals come from the server result rather than from the rows
            // received.
            CheckSheetManager.GetAllCheckSheet(BeginDate, EndDate, SalerPoiName, CurrentPagination,
                result =>
                {
                    CurrentPagination.TotalCount = result.totalCount;
                    CurrentPagination.TotalPage = result.totalPage;
                    ObservableCollection<ShowCheckSheetModel> list = new ObservableCollection<ShowCheckSheetModel>();
                    // The second constructor argument is i + 1, so it restarts at 1 in every
                    // response: a page of three rows gets 1, 2 and 3 whatever the page number.
                    for (int i = 0, len = result.list.Length; i < len; i++)
                    {
                        ShowCheckSheetModel item = new ShowCheckSheetModel(result.list[i], i + 1);
                        list.Add(item);
                    }
                    // ShowList is replaced with a new collection rather than updated in place.
                    ShowList = list;
                },
                failedMsg =>
                {
                    // On failure the loading status becomes Error and the message is shown;
                    // ShowList keeps its previous rows.
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(failedMsg, "提示");
                });
        }

        private void LoadCurrentCheckSheet()
        {
            CheckSheetManager.GetCurrentCheckSheet(result =>
            {
                ObservableCollection<ShowCheckSheetModel> list = new ObservableCollection<ShowCheckSheetModel>();
                PredictDate = result.predictDate;
                // The total is shown with a yuan sign in front, so a total of 120.5 appears as
                // ¥120.5.
                UnConfirmAmount = string.Format("¥{0}", result.totalAmount);
                Period = result.period;
                for (int i = 0, len = result.list.Length; i < len; i++)
                {
                    ShowCheckSheetModel item = new ShowCheckSheetModel(result.list[i], i + 1);
                    list.Add(item);
                }
                // The current sheet is not paged. Every row counts toward one page, so 7 rows give
                // TotalCount 7 and TotalPage 1.
                CurrentPagination.TotalCount = list.Count;
                CurrentPagination.TotalPage = 1;
                ShowList = list;
            },
                failedMsg =>
                {
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(failedMsg, "提示");
                });
        }

        protected override void LoadDataForPagination()
        {
            // The base step runs first, then the loader is chosen by IsCurrent.
            base.LoadDataForPagination();
            if (IsCurrent)
                LoadCurrentCheckSheet();
            else
                LoadAllCheckSheet();
        }

        protected override string ExportFieldMapping()
        {
            // Cleared on each call so the columns match the mode at the moment of export.
            ExportMapping.Clear();
            ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("序号", (p) => p.SortIndex));
            // The period column is added only in history mode; in current mode Period is shown
            // once in its summary field.
            if (!IsCurrent)
                ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("账单周期", (p) => p.Period));
            ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("订单编码", (p) => p.OrderNo));
            ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("门店名称", (p) => p.SalerPoiName));
            ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("收货人", (p) => p.DeliverContact));
            ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("收货人手机号", (p) => p.DeliverTel));
            ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("司机", (p) => p.DeliverMan));
            ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("业代姓名", (p) => p.SrName));
            ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("订单创建时间", (p) => p.OrderDate));
            ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("确认收货时间", (p) => p.EndDate));
            ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("优惠券名称", (p) => p.CouponTitle));
            ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("核销金额", (p) => p.ShouldAmount));
            return "现金支付对账单列表";
        }
    }
}
