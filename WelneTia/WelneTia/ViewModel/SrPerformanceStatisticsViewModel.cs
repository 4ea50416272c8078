/*
 * Loads one sales representative's finished orders and performance totals for a chosen month and
 * order source into a paged grid. OnInit reads the representative's name and code from
 * DeliverContext, fills the order-source choices from a local dictionary and builds the year and
 * month pickers. OnLoaded runs the first load, and QueryCmd loads again after the filters change.
 * LoadDataForPagination sends the "yyyy-MM" month, the numeric code, the source key and
 * CurrentPagination to EmployeeManager.QuerySrPerformanceStatistics. Its callback stores the
 * totals, copies the row and page counts into CurrentPagination and replaces ShowList with wrapped
 * rows. ExportFieldMapping supplies the export columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelneTia.Logic.ApiClient;
using QuavoTor.Model.Bindable;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using QuavoTor.Logic.Manager;
using WelneTia.Model.Bindable;
using System.Collections.ObjectModel;
using WelneTia.Logic.Manager;
using QuavoTor.Common.Utility;
using WelneTia.Model;
using QuavoTor.Model.Contract;
using QuavoTor.Model;
using QuavoTor.Service.Navigation;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 业代业绩统计
    /// </summary>
    public class SrPerformanceStatisticsViewModel : BaseDataGridViewModel<ShowOrderModel>
    {
        private List<int> _years;
        private List<int> _months;
        private string _srName;
        private KeyValuePair<string, string> _selectedOrderSource;
        private List<KeyValuePair<string, string>> _orderSource;
        private R98052PerformanceStatistics _performanceStatistics;
        /// <summary>
        /// Holds the text form of the code taken from DeliverContext.Info in OnInit. It must parse
        /// as an int, or LoadDataForPagination shows an error instead of querying.
        /// </summary>
        private string CurrentSrCode = string.Empty;

        /// <summary>
        /// These start at the current year and month, so the first load in OnLoaded covers the
        /// current month.
        /// </summary>
        public int _selectedYear = DateTime.Now.Year;
        public int _selectedMonth = DateTime.Now.Month;

        /// <summary>
        /// 选择的月份
        /// </summary>
        public string SelectedDate
        {
            get
            {
                // The day is fixed at 1 because only year and month are sent, so year 2019 and
                // month 3 give "2019-03". The month picker offers only 1 to 12, which keeps the
                // DateTime constructor in range.
                return new DateTime(SelectedYear, SelectedMonth, 1).ToString("yyyy-MM");
            }
        }

        /// <summary>
        /// 选择的年份
        /// </summary>
        public int SelectedYear
        {
            get
            {
                return _selectedYear;
            }
            set
            {
                // The setter only stores the value and notifies. The new year takes effect at the
                // next query.
                Set(() => SelectedYear, ref _selectedYear, value);
            }
        }
        /// <summary>
        /// 选择的月份
        /// </summary>
        public int SelectedMonth
        {
            get
            {
                return _selectedMonth;
            }
            set
            {
                Set(() => SelectedMonth, ref _selectedMonth, value);
            }
        }

        /// <summary>
        /// 年份
        /// </summary>
        public List<int> Years
        {
            get
            {
                return _years;
            }
            set
            {
                Set(() => Years, ref _years, value);
            }
        }

        /// <summary>
        /// 月份
        /// </summary>
        public List<int> Months
        {
            get
            {
                return _months;
            }
            set
            {
                Set(() => Months, ref _months, value);
            }
        }

        /// <summary>
        /// 业代姓名
        /// </summary>
        public string SrName
        {
            get { return _srName; }
            set { Set(() => SrName, ref _srName, value); }
        }

        /// <summary>
        /// 选择的订单来源
        /// </summary>
        public KeyValuePair<string, string> SelectedOrderSource
        {
            get { return _selectedOrderSource; }
            set { Set(() => SelectedOrderSource, ref _selectedOrderSource, value); }
        }
        /// <summary>
        /// 订单来源
        /// </summary>
        public List<KeyValuePair<string, string>> OrderSource
        {
            get { return _orderSource; }
            set { Set(() => OrderSource, ref _orderSource, value); }
        }
        /// <summary>
        /// 订单统计
        /// </summary>
        public R98052PerformanceStatistics PerformanceStatistics
        {
            get { return _performanceStatistics; }
            set { Set(() => PerformanceStatistics, ref _performanceStatistics, value); }
        }

        private RelayCommand _queryCmd;
        /// <summary>
        /// 查询
        /// </summary>
        public RelayCommand QueryCmd
        {
            get
            {
                // The command is created on first access and then cached, so every binding gets
                // the same instance.
                return _queryCmd ?? (_queryCmd = new RelayCommand(() =>
                {
                    RefreshShowList();
                }));
            }
        }

        private RelayCommand _goBack;
        /// <summary>
        /// 返回
        /// </summary>
        public RelayCommand GoBack
        {
            get
            {
                return _goBack ?? (_goBack = new RelayCommand(() =>
                {
                    // The navigation is run through InvokeOnUI so that the page change happens on
                    // the UI thread.
                    CommonHelper.InvokeOnUI(() =>
                    {                        
                        ViewModelLocator.Common.HomeInnerPageService.GoBack();
                    });
                }));
            }
        }

        private RelayCommand<ShowOrderModel> _toProductPage;
        /// <summary>
        /// 跳转送货详情
        /// </summary>
        public RelayCommand<ShowOrderModel> ToProductPage
        {
            get
            {
                return _toProductPage ?? (_toProductPage = new RelayCommand<ShowOrderModel>(
                    item =>
                    {
                        // Opens the page named "OrderProductPage". The clicked row's order number
                        // goes in Info, and this page's DialogService is passed on so the target
                        // can show messages.
                        ViewModelLocator.Common.HomeInnerPageService.Navigate(
                            "OrderProductPage",
                            new DeliverModel() { Info = item.SrOrder.OrderNo, DiaLogService = DialogService });
                    }));
            }
        }

        /// <summary>
        /// 业代业绩统计
        /// </summary>
        public SrPerformanceStatisticsViewModel()
        {
        }

        /// <summary>
        /// 页面初始化
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();            
           
            // Header supplies the displayed name, and Info supplies the code that is later parsed
            // for the query.
            SrName = DeliverContext.Header;
            CurrentSrCode = DeliverContext.Info.ToString();
            OrderSource = BaseManager.GetLocalCommonDict("orderSource_Sr");
            //默认选中全部
            SelectedOrderSource = OrderSource.FirstOrDefault((p) => p.Key == null);
            Years = new List<int>();
            Months = new List<int>();
            // The year list runs from 2018 to the current year inclusive. For example, when the
            // current year is 2020, it holds 2018, 2019 and 2020.
            int initYear = 2018;
            int lastYear = DateTime.Now.Year;
            for (int i = initYear; i <= lastYear; i++)
            {
                Years.Add(i);
            }
            for (int i = 1; i <= 12; i++)
            {
                Months.Add(i);
            }
        }
        /// <summary>
        /// 页面跳转之后
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Fetches the first page using the defaults set in OnInit: the current month and the
            // all-sources entry.
            LoadDataForPagination();
        }

        /// <summary>
        /// 导出列
        /// </summary>
        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
          
            // Columns are added only while the mapping is empty, so repeated exports do not add
            // duplicate columns.
            if (ExportMapping.Count == 0)
            {
                // Each entry pairs a column header with a selector applied to one row. Most
                // selectors read the wrapped SrOrder, while order source and pay type read the
                // Value of the row's display pairs.
                ExportMapping.Add(new KeyValuePair<string, Func<WelneTia.Model.Bindable.ShowOrderModel, object>>("订单编码", (p) => p.SrOrder.OrderNo));
                ExportMapping.Add(new KeyValuePair<string, Func<WelneTia.Model.Bindable.ShowOrderModel, object>>("买家名称", (p) => p.SrOrder.StoreName));
                ExportMapping.Add(new KeyValuePair<string, Func<WelneTia.Model.Bindable.ShowOrderModel, object>>("买家姓名", (p) => p.SrOrder.ShopkeeperName));
                ExportMapping.Add(new KeyValuePair<string, Func<WelneTia.Model.Bindable.ShowOrderModel, object>>("送货司机", (p) => p.SrOrder.DeliveryMan));
                ExportMapping.Add(new KeyValuePair<string, Func<WelneTia.Model.Bindable.ShowOrderModel, object>>("实际送货时间", (p) => p.SrOrder.RealDeliveryTime));
                ExportMapping.Add(new KeyValuePair<string, Func<WelneTia.Model.Bindable.ShowOrderModel, object>>("邮差商", (p) => p.SrOrder.PstName));
                ExportMapping.Add(new KeyValuePair<string, Func<WelneTia.Model.Bindable.ShowOrderModel, object>>("订单来源", (p) => p.OrderSource.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<WelneTia.Model.Bindable.ShowOrderModel, object>>("订单金额", (p) => p.SrOrder.TotalMoney));
                ExportMapping.Add(new KeyValuePair<string, Func<WelneTia.Model.Bindable.ShowOrderModel, object>>("优惠金额", (p) => p.SrOrder.Discount));
                ExportMapping.Add(new KeyValuePair<string, Func<WelneTia.Model.Bindable.ShowOrderModel, object>>("立减金额", (p) => p.SrOrder.PayDiscount));
                ExportMapping.Add(new KeyValuePair<string, Func<WelneTia.Model.Bindable.ShowOrderModel, object>>("订货会惠下单出资费用", (p) => p.SrOrder.WinSalerPrice));
                ExportMapping.Add(new KeyValuePair<string, Func<WelneTia.Model.Bindable.ShowOrderModel, object>>("优惠券名称", (p) => p.SrOrder.CouponTitle));
                ExportMapping.Add(new KeyValuePair<string, Func<WelneTia.Model.Bindable.ShowOrderModel, object>>("实付款", (p) => p.SrOrder.OtherTotal));
                ExportMapping.Add(new KeyValuePair<string, Func<WelneTia.Model.Bindable.ShowOrderModel, object>>("支付方式", (p) => p.PayType.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<WelneTia.Model.Bindable.ShowOrderModel, object>>("订单日期", (p) => p.SrOrder.OrderDate));
                ExportMapping.Add(new KeyValuePair<string, Func<WelneTia.Model.Bindable.ShowOrderModel, object>>("完成时间", (p) => p.SrOrder.OrderEndDate));
                ExportMapping.Add(new KeyValuePair<string, Func<WelneTia.Model.Bindable.ShowOrderModel, object>>("买家手机", (p) => p.SrOrder.ShopkeeperMobile));
            }
            return "业代业绩订单统计列表";
        }

        /// <summary>
        /// 分页加载
        /// </summary>
        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // If the code is not numeric, a message is shown, no request is made, and the current
            // list and totals stay as they are.
            int tmpSrCode = 0;
            if (int.TryParse(CurrentSrCode, out tmpSrCode))
            {
                // The callback receives the server result. The query carries the month text, the
                // parsed code, the selected source key (null for all) and the current pagination.
                EmployeeManager.QuerySrPerformanceStatistics(SelectedDate, tmpSrCode, SelectedOrderSource.Key, CurrentPagination, result =>
                    {
                        if (result.GotData())
                        {
                            // A new collection is built and then assigned whole, so the grid gets
                            // a single replacement instead of one change per row.
                            ObservableCollection<ShowOrderModel> tmp = new ObservableCollection<ShowOrderModel>();
                            PerformanceStatistics = result.data;
                            // When the page of rows is null, the totals are still shown, ShowList
                            // becomes empty, and the page counts keep their previous values.
                            if (PerformanceStatistics.FinishOrderDetailVOList != null)
                            {
                                CurrentPagination.TotalCount = PerformanceStatistics.FinishOrderDetailVOList.totalRows;
                                CurrentPagination.TotalPage = PerformanceStatistics.FinishOrderDetailVOList.totalPages;
                                foreach (R98052SrOrder item in PerformanceStatistics.FinishOrderDetailVOList.data)
                                {                                    
                                    ShowOrderModel model = new ShowOrderModel(item);
                                    tmp.Add(model);
                                }
                            }
                            ShowList = tmp;
                        }
                        else
                        {
                            // On failure, only the server's message is shown; the previous rows
                            // and totals stay on screen.
                            DialogService.ShowMessage(result.subMessage, "提示");
                        }
                    });
            }
            else            
            {
                DialogService.ShowMessage("业代信息错误", "提示");
            }
        }
    }
}
