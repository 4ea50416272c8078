/*
 * Backs a home info panel. When the page loads, it asks for current sales and an order overview.
 * It filters the sales list, copies order counts by status into bound counters, and turns any
 * star-grade block into display text and a row of star icons. Commands open order lists with a
 * filter built from a dash-separated key, or open web pages in an HTML window. While the grade
 * section is shown, a star-update event re-runs the whole load until the page is left.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Common.Logging;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Model.Contract;
using QuavoTor.Module.IM;
using QuavoTor.Service.Navigation;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class InfoPanelViewModel : BaseViewModel
    {
        public InfoPanelViewModel()
        {
            if (IsInDesignModeStatic)
            {
            }
        }

        private List<BrandTree399> _allSales;

        public List<BrandTree399> AllSales
        {
            get { return this._allSales; }
            set { Set(() => AllSales, ref _allSales, value); }
        }

        /// <summary>
        /// Filled from the order overview entry whose status is "7". It keeps its old value when a
        /// reply has no such entry.
        /// </summary>
        private int _alreadyCompletedCount;

        public int AlreadyCompletedCount
        {
            get { return this._alreadyCompletedCount; }
            set { Set(() => AlreadyCompletedCount, ref _alreadyCompletedCount, value); }
        }

        /// <summary>
        /// Initial text matches the one ParseMyStar sets for dealer type 1. Dealer type 0 switches
        /// it to the other wording.
        /// </summary>
        private string _upgradeConent = "升级还需：";

        public string UpgradeConent
        {
            get { return this._upgradeConent; }
            set { Set(() => UpgradeConent, ref _upgradeConent, value); }
        }

        private ObservableCollection<ShowOrderOverviewModel> _orderOverview;

        public ObservableCollection<ShowOrderOverviewModel> OrderOverview
        {
            // Created lazily, so bindings never see null even before anything assigns the
            // property.
            get { return this._orderOverview ?? (this._orderOverview = new ObservableCollection<ShowOrderOverviewModel>()); }
            set { Set(() => OrderOverview, ref _orderOverview, value); }
        }

        private RelayCommand<string> _toInfoCmd;

        public RelayCommand<string> ToInfoCmd
        {
            get
            {
                // The command is built once and cached in the field, so every binding shares the
                // same instance.
                return this._toInfoCmd ?? (this._toInfoCmd = new RelayCommand<string>(
                    pKey =>
                    {
                        // A key with three or more dash-separated parts carries a filter. For
                        // example "A-PayStatus-2" sets PayStatus and OrderStatus from the entries
                        // keyed "2", and navigates with key "A-2". A key with fewer parts
                        // navigates with Info left null and the key unchanged.
                        var infoArray = pKey.Split(new[] { '-' });
                        ShowOrderFilterModel infoModel = null;
                        var finalKey = pKey;
                        if (infoArray.Count() > 2)
                        {
                            infoModel = new ShowOrderFilterModel();
                            // An unrecognised second segment sets neither pay nor print status,
                            // but OrderStatus below is still looked up.
                            switch (infoArray[1])
                            {
                                case "PayStatus":
                                    var payDict = BaseManager.GetLocalCommonDict("payStatus");
                                    // FirstOrDefault leaves the status at its default when no
                                    // dictionary entry has the third segment as its key.
                                    infoModel.PayStatus = payDict.Where(p => p.Key == infoArray[2]).FirstOrDefault();
                                    break;
                                case "PrintStatus":
                                    var printDict = BaseManager.GetLocalCommonDict("printStatus");
                                    infoModel.PrintStatus = printDict.Where(p => p.Key == infoArray[2]).FirstOrDefault();
                                    break;
                            }
                            var orderDict = BaseManager.GetCommonDict("orderStatus");
                            // The third segment is also matched against the order status
                            // dictionary, whatever the second segment was. The filter can
                            // therefore carry two statuses from one code.
                            infoModel.OrderStatus = orderDict.Where(p => p.Key == infoArray[2]).FirstOrDefault();
                            // Drops the middle segment, so the target is reached by the first and
                            // third parts alone.
                            finalKey = string.Format("{0}-{1}", infoArray[0], infoArray[2]);
                        }
                        ViewModelLocator.Common.HomeInnerPageService.NavigateBy(finalKey,
                     new DeliverModel()
                     {
                         Info = infoModel,
                         DiaLogService = DialogService,
                         Key = finalKey,
                     });
                    }));
            }
        }


        private RelayCommand _toGradeCmd;

        public RelayCommand ToGradeCmd
        {
            get
            {
                // Cached like the other commands. The Info string is passed as written, braces
                // included, to the HTML window.
                return this._toGradeCmd ?? (_toGradeCmd = new RelayCommand(() =>
                    {
                        WindowNaviService.Current.Navigate("HtmlWebWindow",
                            new DeliverModel()
                            {
                                Key = "HtmlWebPage",
                                Info = "{H5HostDomain}/H5/dealerRatings/dealerRatingsIndex/dealerRatingIndex.html",
                                DiaLogService = DialogService
                            }, true, false);
                    }));
            }
        }

        private RelayCommand _toGradeDetailCmd;

        public RelayCommand ToGradeDetailCmd
        {
            get
            {
                return this._toGradeDetailCmd ?? (_toGradeDetailCmd = new RelayCommand(() =>
                {
                    WindowNaviService.Current.Navigate("HtmlWebWindow",
                        new DeliverModel()
                        {
                            Key = "HtmlWebPage",
                            Info = "{H5HostDomain}/H5/dealerRatings/rewardDetails/rebate.html",
                            DiaLogService = DialogService
                        }, true, false);
                }));
            }
        }

        private RelayCommand _goHuiStoreCmd;

        public RelayCommand GoHuiStoreCmd
        {
            get
            {
                // Unlike the two grade pages, this one passes false, true as the last two
                // navigation arguments, and its address comes from BaseManager.Url_HStore.
                return this._goHuiStoreCmd ?? (_goHuiStoreCmd = new RelayCommand(() =>
                    {
                        WindowNaviService.Current.Navigate("HtmlWebWindow",
                            new DeliverModel()
                            {
                                Key = "HtmlWebPage",
                                Info = BaseManager.Url_HStore,
                                DiaLogService = DialogService,
                            }, false, true);
                    }));
            }
        }

        /// <summary>
        /// Hidden by default. OnInit only sets it when the home menu has at least two items.
        /// </summary>
        private bool _isShowHuiStore = false;

        public bool IsShowHuiStore
        {
            get { return this._isShowHuiStore; }
            set { Set(() => IsShowHuiStore, ref _isShowHuiStore, value); }
        }

        /// <summary>
        /// Starts true. ParseMyStar only changes it for dealer type 0 or 1, so any other type keeps
        /// the last value.
        /// </summary>
        private bool _isMyStarDealer = true;

        public bool IsMyStarDealer
        {
            get { return this._isMyStarDealer; }
            set { Set(() => IsMyStarDealer, ref _isMyStarDealer, value); }
        }

        private bool _isGradeOver;

        public bool IsGradeOver
        {
            get { return this._isGradeOver; }
            set { Set(() => IsGradeOver, ref _isGradeOver, value); }
        }

        private bool _isShowMyGrade;

        public bool IsShowMyGrade
        {
            get { return this._isShowMyGrade; }
            set { Set(() => IsShowMyGrade, ref _isShowMyGrade, value); }
        }

        /// <summary>
        /// Same text as the default case in ParseMyStar, so an unknown grade looks the same as no
        /// data.
        /// </summary>
        private string _myGrade = "无";

        public string MyGrade
        {
            get { return this._myGrade; }
            set { Set(() => MyGrade, ref _myGrade, value); }
        }

        /// <summary>
        /// Three unfilled stars, the same list the default grade case assigns.
        /// </summary>
        private List<ShowStar> _allMyGradeStar = new List<ShowStar>() { new ShowStar(false), new ShowStar(false), new ShowStar(false) };

        public List<ShowStar> AllMyGradeStar
        {
            get { return this._allMyGradeStar; }
            set { Set(() => AllMyGradeStar, ref _allMyGradeStar, value); }
        }

        private string _townPassStatus = "";

        public string TownPassStatus
        {
            get { return this._townPassStatus; }
            set { Set(() => TownPassStatus, ref _townPassStatus, value); }
        }

        private string _saleAmount = "0";

        public string SaleAmount
        {
            get { return this._saleAmount; }
            set { Set(() => SaleAmount, ref _saleAmount, value); }
        }

        private string _activeStore = "0";

        public string ActiveStore
        {
            get { return this._activeStore; }
            set { Set(() => ActiveStore, ref _activeStore, value); }
        }

        private string _upgradeSaleAmount = "0";

        public string UpgradeSaleAmount
        {
            get { return this._upgradeSaleAmount; }
            set { Set(() => UpgradeSaleAmount, ref _upgradeSaleAmount, value); }
        }

        private string _upgradeActiveCount = "0";

        public string UpgradeActiveCount
        {
            get { return this._upgradeActiveCount; }
            set { Set(() => UpgradeActiveCount, ref _upgradeActiveCount, value); }
        }

        private int _notPrintCount;

        public int NotPrintCount
        {
            get { return this._notPrintCount; }
            set { Set(() => NotPrintCount, ref _notPrintCount, value); }
        }

        private int _nonPaymentCount;

        public int NonPaymentCount
        {
            get { return this._nonPaymentCount; }
            set { Set(() => NonPaymentCount, ref _nonPaymentCount, value); }
        }

        private int _waitingConfirmCount;

        public int WaitingConfirmCount
        {
            get { return this._waitingConfirmCount; }
            set { Set(() => WaitingConfirmCount, ref _waitingConfirmCount, value); }
        }

        private int _waittingSendCount;

        public int WaittingSendCount
        {
            get { return this._waittingSendCount; }
            set { Set(() => WaittingSendCount, ref _waittingSendCount, value); }
        }


        protected override void OnInit()
        {
            base.OnInit();
            // The panel's store link visibility follows the second item of the menu whose Id is
            // "_home". It needs both access and visibility.
            var menu = ViewModelLocator.Common.MenuList.FirstOrDefault(m => m.Id == "_home");
            if (menu != null && menu.Items.Count >= 2)
            {
                IsShowHuiStore = menu.Items[1].AccessEnable && menu.Items[1].Visible;
            }
        }

        protected override void OnNavigatedFrom(object param)
        {
            base.OnNavigatedFrom(param);
            // ParseMyStar subscribes OnLoaded only when the grade section is shown, so that is the
            // only case that needs unsubscribing here.
            if (IsShowMyGrade)
            {
                HimMsgAdapter.NotifyMyStarUpdateEvent -= OnLoaded;
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            //请求销售额
            HomeManager.GetCurrentSales(
                successStr =>
                {
                    // Only entries of type "5" are kept before the duplicate filtering.
                    var sales = successStr.list.Where(s => s.type == "5").ToList();
                    //筛选掉重复的
                    for (int i = 0; i < sales.Count; i++)
                    {
                        var item = sales[i];
                        // With a null url, lastindex is null and the lifted comparison below is
                        // false, so the item is kept. An 'x' at position 0 is also skipped.
                        var lastindex = item.url?.LastIndexOf('x');
                        // Requires at least three characters after the 'x'. For "abx012",
                        // lastindex is 2 and the length is 6, which is at least 2 + 4.
                        if (lastindex > 0 && item.url.Length >= lastindex.Value + 4)
                        {
                            int index;
                            // Reads exactly three characters after the last 'x'. An item with
                            // fewer than three characters after it is kept.
                            // For example "...x012" gives 12, and "...x250" gives 250, so that
                            // item is kept.
                            if (int.TryParse(item.url.Substring(lastindex.Value + 1, 3), out index))
                            {
                                if (index > 0 && index < 250)
                                {
                                    //去掉重复渠道
                                    sales.Remove(item);
                                    // Stepping back after Remove keeps the item that shifted into
                                    // slot i from being skipped.
                                    i--;
                                }
                            }

                        }
                    }
                    // Assigns a new list each time, so the setter raises a change even when the
                    // contents match.
                    AllSales = sales;
                },
                failedStr => DialogService.ShowMessage(failedStr, "提示")
                );

            //请求订单概况
            OrderManager.GetOrderOverview(
                successAction: orderQuery =>
                {
                    try
                    {
                        foreach (var item in orderQuery.subtotal)
                        {
                            var cnt = 0;
                            // A count that fails to parse stays 0, because TryParse writes 0 to
                            // its out argument on failure.
                            int.TryParse(item.cnt, out cnt);
                            // Status codes not listed here are ignored. A counter whose status is
                            // missing from the reply keeps its earlier value.
                            switch (item.status)
                            {
                                case "1":
                                    WaitingConfirmCount = cnt;
                                    break;

                                case "6":
                                    WaittingSendCount = cnt;
                                    break;

                                case "7":
                                    AlreadyCompletedCount = cnt;
                                    break;

                                case "81":
                                    NotPrintCount = cnt;
                                    break;

                                case "82":
                                    NonPaymentCount = cnt;
                                    break;
                            }
                        }
                        // The grade block is optional. Without it, the grade fields stay as they
                        // were.
                        if (orderQuery.myStarGrade != null)
                        {
                            ParseMyStar(orderQuery.myStarGrade);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception while reading the reply is only logged. Counters set
                        // before the failure keep their new values.
                        Logger.Log(LogType.Error, "数据面板数量解析异常", ex);
                    }
                },
                onFailed: onFailed => { }
                );
        }


        /// <summary>
        /// Maps the grade reply onto the panel. A negative poiId hides the section, zero marks the
        /// grade as over, and a positive value fills in amounts and the dealer-specific display.
        /// </summary>
        private void ParseMyStar(MyStarGrade myStarGrade)
        {
            if (myStarGrade.poiId < 0)
            {
                IsShowMyGrade = false;
                return;
            }
            IsShowMyGrade = true;
            // Removing before adding keeps exactly one subscription. This matters because each
            // update event re-runs OnLoaded, which calls this method again.
            HimMsgAdapter.NotifyMyStarUpdateEvent -= OnLoaded;
            HimMsgAdapter.NotifyMyStarUpdateEvent += OnLoaded;
            IsGradeOver = myStarGrade.poiId == 0;
            // When poiId is 0, the amounts, grade and status text are left unchanged from any
            // earlier load.
            if (!IsGradeOver)
            {
                SaleAmount = myStarGrade.monthSales;
                UpgradeSaleAmount = myStarGrade.differenceAmount;
                ActiveStore = myStarGrade.activeStore;
                // differenceActive is converted with ToString, while the other three amounts are
                // assigned as strings.
                UpgradeActiveCount = myStarGrade.differenceActive.ToString();
                // Dealer types other than 0 and 1 only get the four amounts above.
                if (myStarGrade.dealerType == 1)
                {
                    IsMyStarDealer = true;
                    UpgradeConent = "升级还需：";
                    // Grades 3 to 7 each give that many filled stars, so grade 5 shows five. Any
                    // other grade falls to the default.
                    switch (myStarGrade.starGrade)
                    {
                        case 3:
                            this.MyGrade = "三星";
                            AllMyGradeStar = new List<ShowStar>() { new ShowStar(true), new ShowStar(true), new ShowStar(true) };
                            break;
                        case 4:
                            this.MyGrade = "四星";
                            AllMyGradeStar = new List<ShowStar>() { new ShowStar(true), new ShowStar(true), new ShowStar(true), new ShowStar(true) };
                            break;
                        case 5:
                            this.MyGrade = "五星";
                            AllMyGradeStar = new List<ShowStar>() { new ShowStar(true), new ShowStar(true), new ShowStar(true), new ShowStar(true), new ShowStar(true) };
                            break;
                        case 6:
                            this.MyGrade = "六星";
                            AllMyGradeStar = new List<ShowStar>() { new ShowStar(true), new ShowStar(true), new ShowStar(true), new ShowStar(true), new ShowStar(true), new ShowStar(true) };
                            break;
                        case 7:
                            this.MyGrade = "七星";
                            AllMyGradeStar = new List<ShowStar>() { new ShowStar(true), new ShowStar(true), new ShowStar(true), new ShowStar(true), new ShowStar(true), new ShowStar(true), new ShowStar(true) };
                            break;
                        default:
                            this.MyGrade = "无";
                            AllMyGradeStar = new List<ShowStar>() { new ShowStar(false), new ShowStar(false), new ShowStar(false) };
                            break;
                    }
                }
                else if (myStarGrade.dealerType == 0)
                {
                    IsMyStarDealer = false;
                    UpgradeConent = "达成还需：";
                    // The sign of starGrade picks the status text: zero, positive and negative
                    // each map to a different message.
                    if (myStarGrade.starGrade == 0)
                        this.TownPassStatus = "活动进行中……";
                    else if (myStarGrade.starGrade > 0)
                        this.TownPassStatus = "恭喜完成任务";
                    else
                        this.TownPassStatus = "活动未开启";
                }
            }

        }

    }
}
