/*
 * A view model for a paged, filterable list of bill records. On load it requests one page from
 * CheckSheetManager.GetChargeOrderCheckSheet, sending FilterData and CurrentPagination. A
 * successful callback copies the totals into the pagination and rebuilds ShowList with numbered
 * rows. A failed one marks the load as Error and shows the message. The commands open other inner
 * pages through HomeInnerPageService, each passing DialogService in a DeliverModel, and the two
 * status lists are fetched lazily from BaseManager.GetCommonDict.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Navigation;
using QuavoTor.ViewModel;
using QuavoTor.Global.Extension;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 账单记录
    /// </summary>
    public class BradanexBillsViewModel : BaseDataGridViewModel<ShowBillsModel>
    {
        #region 字段

        /// <summary>
        /// Each command field stays null until its property is first read, then caches the created
        /// RelayCommand so bindings keep getting the same instance.
        /// </summary>
        private RelayCommand<object> _jumpBillsDetailCmd;
        private RelayCommand<object> _jumpOrderServiceCmd;
        private RelayCommand<object> _jumpAddValueServiceCmd;
        private string _pageTitle;

        private RelayCommand _queryCmd;
        private string _queryContent;
        private ShowBillsFilterModel _filterData;
        private List<KeyValuePair<string, string>> _billingStatusList;
        private List<KeyValuePair<string, string>> _weekOrderStatusList;
        private RelayCommand _billingManagerCmd;

        #endregion

        #region 构造

        public BradanexBillsViewModel()
        {
            // Created here so the first load, which OnLoaded starts, has a filter object to send
            // rather than null.
            FilterData = new ShowBillsFilterModel();
        }

        #endregion

        #region 属性

        public ShowBillsFilterModel FilterData
        {
            get { return _filterData; }
            set { Set(() => FilterData, ref _filterData, value); }
        }

        /// <summary>
        /// 开票状态
        /// </summary>
        public List<KeyValuePair<string, string>> BillingStatusList
        {
            get
            {
                // Fetched on first read only; the dictionary key is the enum member's name passed
                // through FirstLower. If GetCommonDict returns null, the next read fetches again.
                if (_billingStatusList == null)
                {
                    _billingStatusList = BaseManager.GetCommonDict(CommonDict.BillingStatus.ToString().FirstLower());
                }
                return _billingStatusList;
            }
            // Assigning replaces the cached list and raises change notification; assigning null
            // makes the next read fetch from BaseManager again.
            set { Set(() => BillingStatusList, ref _billingStatusList, value); }
        }

        /// <summary>
        /// 账单状态
        /// </summary>
        public List<KeyValuePair<string, string>> WeekOrderStatusList
        {
            get
            {
                if (_weekOrderStatusList == null)
                {
                    // Same lazy pattern as BillingStatusList, keyed by the WeekOrderStatus member
                    // name.
                    _weekOrderStatusList = BaseManager.GetCommonDict(CommonDict.WeekOrderStatus.ToString().FirstLower());
                }
                return _weekOrderStatusList;
            }
            set { Set(() => WeekOrderStatusList, ref _weekOrderStatusList, value); }
        }

        public string PageTitle
        {
            get { return _pageTitle; }
            set
            {
                Set(() => PageTitle, ref _pageTitle, value);
            }
        }

        public RelayCommand QueryCmd
        {
            get
            {
                // Query has no logic of its own and hands off to the base class's RefreshShowList.
                return _queryCmd ?? (_queryCmd = new RelayCommand(() =>
                {
                    RefreshShowList();
                }));
            }
        }

        public RelayCommand BillingManagerCmd
        {
            get
            {
                // Opens the billing management page with no Info, so only the dialog service
                // travels with the navigation.
                return _billingManagerCmd ?? (_billingManagerCmd =
                  new RelayCommand(() =>
                   {
                        //账单生成管理
                        ViewModelLocator.Common.HomeInnerPageService.Navigate("BradanexBillingManagerPage",
                        new DeliverModel
                        {
                            DiaLogService = DialogService
                        });
                    }));
            }
        }

        /// <summary>
        /// 跳转账单明细
        /// </summary>
        public RelayCommand<object> JumpBillsDetailCmd
        {
            get
            {
                return _jumpBillsDetailCmd ?? (_jumpBillsDetailCmd = new RelayCommand<object>((obj) =>
                {
                    // A parameter that is not a ShowBillsModel, including null, makes the command
                    // do nothing. Only the row's ID string is sent, so the detail page receives an
                    // identifier rather than the row object.
                    if (obj is ShowBillsModel)
                    {
                        string id = ((ShowBillsModel)obj).ID;
                        ViewModelLocator.Common.HomeInnerPageService.Navigate("BradanexBillsDetailPage",
                        new DeliverModel
                        {
                            Info = id,
                            DiaLogService = DialogService
                        });
                    }
                }));
            }
        }

        /// <summary>
        /// 跳转订单服务费账单
        /// </summary>
        public RelayCommand<object> JumpOrderServiceCmd
        {
            get
            {
                return _jumpOrderServiceCmd ?? (_jumpOrderServiceCmd = new RelayCommand<object>((obj) =>
                {
                    // The raw command parameter is forwarded as Info without a type check.
                    // BradanexOrderServiceViewModel.OnInit reads a serial number from it only when
                    // it is a ShowBillsModel or a ShowBillsOtherModel.
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("BradanexOrderServicePage",
                    new DeliverModel
                    {
                        Info = obj,
                        DiaLogService = DialogService
                    });
                }));
            }
        }

        /// <summary>
        /// 跳转增值服务账单
        /// </summary>
        public RelayCommand<object> JumpAddValueServiceCmd
        {
            get
            {
                return _jumpAddValueServiceCmd ?? (_jumpAddValueServiceCmd = new RelayCommand<object>((obj) =>
                {
                    // Like JumpOrderServiceCmd, this forwards the parameter unchanged as Info.
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("BradanexAddValueServicePage",
                    new DeliverModel
                    {
                        Info = obj,
                        DiaLogService = DialogService
                    });
                }));
            }
        }

        public string QueryContent
        {
            get { return _queryContent; }
            set { Set(() => QueryContent, ref _queryContent, value); }
        }

        #endregion

        #region 方法

        protected override void OnInit()
        {
            base.OnInit();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // The first page is requested only after the base class has finished its own loaded
            // handling.
            LoadDataForPagination();
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // The request sends the whole FilterData object and the current pagination. The result
            // arrives through this callback rather than as a return value.
            CheckSheetManager.GetChargeOrderCheckSheet(FilterData, CurrentPagination, (isSucc, message, result) =>
            {
                if (isSucc)
                {
                    // Totals come from the server response, not from the row count, so the pager
                    // reflects every matching bill and not just this page.
                    CurrentPagination.TotalCount = result.totalCount;
                    CurrentPagination.TotalPage = result.totalPage;
                    // Row numbers are index plus one within the returned page. For example, the
                    // third item in result.list gets SortIndex 3, and numbering restarts at 1 on
                    // every page.
                    ShowList = result.list.Select((p, i) => new ShowBillsModel(p, i + 1)).ToObservableCollection();
                }
                else
                {
                    // On failure ShowList is not cleared, so rows from the previous successful
                    // load stay visible beside the Error status.
                    LoadingStatus = QuavoTor.Service.Pagination.LoadingStatusType.Error;
                    DialogService.ShowMessage(message, "提示");
                }
            });
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // The list is filled only while empty, so repeated export calls do not append
            // duplicate columns. The order of the Add calls is the column order.
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsModel, object>>("序号", p => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsModel, object>>("流水号", p => p.SerialNumber));
                // Status columns export the pair's Value, the display text, rather than its Key.
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsModel, object>>("账单状态", p => p.WeekOrderStatus.Value));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsModel, object>>("经销商名称", p => p.DealerName));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsModel, object>>("经销商编码", p => p.DealerCode));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsModel, object>>("账单周期", p => p.CycleName));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsModel, object>>("订单服务费", p => p.OrderTotalMoney));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsModel, object>>("增值服务费", p => p.AddedServiceMoney));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsModel, object>>("服务总金额", p => p.ServiceTotalMoney));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsModel, object>>("增值服务预付金额", p => p.AddedServiceHaveFees));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsModel, object>>("核销款抵扣金额", p => p.PaymentDeductMoney));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsModel, object>>("回款金额", p => p.DealerBackMoney));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsModel, object>>("实付总金额", p => p.RealReceiveTotal));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsModel, object>>("欠款总金额", p => p.DebtsMoney));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsModel, object>>("开票状态", p => p.BillingStatus.Value));
            }
            return "";
        }

        #endregion
    }
}
