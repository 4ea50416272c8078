/*
 * Shows a paged grid of per-order fee rows for a billing summary and lets the user open the
 * service-fee detail of one order. OnInit reads the navigation payload: a summary detail builds a
 * new filter and seeds the period and three totals, while a filter model is cloned into
 * FilterData. OnLoaded then fetches page data through CheckSheetManager, except when the page was
 * reached by going back. Each successful response replaces the totals, the period and ShowList. A
 * row command passes the order number to the service-fee detail page, and ExportFieldMapping fills
 * the export columns only while the mapping is empty.
 */
#region

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using WelneTia.Logic.Manager;
using WelneTia.Model;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using WelneTia.Service;
using QuavoTor.Common.Utility;
using QuavoTor.Model;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Navigation;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

#endregion

namespace WelneTia.ViewModel.Pages
{
    public class BillingOrderFeeDetailViewModel : BaseDataGridViewModel<ShowBillsOrderFeeModel>
    {
        #region Data

        /// <summary>
        /// Set in OnNavigatedTo when the navigation payload is the back marker, and read by
        /// OnLoaded to skip the automatic refresh on a return visit.
        /// </summary>
        private bool backFlg;

        /// <summary>
        /// Query criteria handed to CheckSheetManager on every page load. It is built in OnInit and
        /// stays null if the payload is neither of the two handled types.
        /// </summary>
        private ShowBillsFilterDetailModel _filterData;

        /// <summary>
        /// Becomes true only when the page is opened from a summary detail, and stays false for a
        /// filter payload.
        /// </summary>
        private bool _isOrderDetail;

        private string _settlePeriod;

        /// <summary>
        /// ShouldReceive, RealReceive and NotReceive hold totals as text. OnInit seeds them from a
        /// summary detail, and each successful load overwrites them with the response totals.
        /// </summary>
        private string _shouldReceive;

        private string _realReceive;

        private string _notReceive;

        #endregion

        #region Prop

        public ShowBillsFilterDetailModel FilterData
        {
            get { return _filterData; }
            set { Set(() => FilterData, ref _filterData, value); }
        }

        public bool IsOrderDetail
        {
            get { return _isOrderDetail; }

            set { Set(() => IsOrderDetail, ref _isOrderDetail, value); }
        }

        public string SettlePeriod
        {
            get { return _settlePeriod; }

            set { Set(() => SettlePeriod, ref _settlePeriod, value); }
        }

        public string ShouldReceive
        {
            get { return _shouldReceive; }

            set { Set(() => ShouldReceive, ref _shouldReceive, value); }
        }

        public string RealReceive
        {
            get { return _realReceive; }

            set { Set(() => RealReceive, ref _realReceive, value); }
        }

        public string NotReceive
        {
            get { return _notReceive; }

            set { Set(() => NotReceive, ref _notReceive, value); }
        }

        #endregion

        #region Override

        protected override void OnInit()
        {
            base.OnInit();
            // The payload type decides where the filter comes from: a summary detail builds a new
            // filter and a filter model is copied. Any other payload leaves FilterData and the
            // displayed totals unset.
            if (DeliverContext.Info is ShowBillsSummaryDetailModel)
            {
                var summaryDetail = DeliverContext.Info as ShowBillsSummaryDetailModel;

                FilterData = new ShowBillsFilterDetailModel(summaryDetail.SummaryDetail, summaryDetail.SummaryType);
                IsOrderDetail = true;

                // Exactly one of the two summary flags ends up true. Type "C" marks a completed
                // summary, and any other value, including null, marks a settlement summary.
                if (summaryDetail.SummaryType == "C")
                {
                    FilterData.IsComplatedSummary = true;
                    FilterData.IsSettlementSummary = false;
                }
                else
                {
                    FilterData.IsComplatedSummary = false;
                    FilterData.IsSettlementSummary = true;
                }

                SettlePeriod = summaryDetail.SummaryDetail.orderDate;
                ShouldReceive = summaryDetail.SummaryDetail.shouldReceive.ToString();
                RealReceive = summaryDetail.SummaryDetail.realReceive.ToString();
                NotReceive = summaryDetail.SummaryDetail.notReceive.ToString();
            }
            else if (DeliverContext.Info is ShowBillsFilterDetailModel)
            {
                // Stores the object returned by Clone rather than the payload instance itself.
                FilterData = (DeliverContext.Info as ShowBillsFilterDetailModel).Clone();

                // The period text is built only when both bounds exist. With either bound missing
                // it stays null until a load returns summaryPeriod.
                if (FilterData.SettleBegin != null && FilterData.SettleEnd != null)
                {
                    SettlePeriod = string.Format("{0}~{1}", FilterData.SettleBegin?.ToString(""), FilterData.SettleEnd);
                }
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // The refresh is skipped after a back navigation. First visits and forward visits load
            // page data.
            if (!backFlg)
            {
                RefreshShowList();
            }
        }

        /// <summary>
        ///     视图模型被导航到的时候的回调函数
        /// </summary>
        /// <param name="param"></param>
        protected override void OnNavigatedTo(object param)
        {
            base.OnNavigatedTo(param);
            backFlg = false;
            // The flag is cleared on every navigation and set again only when Info is the
            // back-marker string. A non-null param must be a DeliverModel, because the cast throws
            // otherwise.
            if (param != null && ((DeliverModel)param).Info as string == QuavoTor.Consts.Deliver_Back)
            {
                backFlg = true;
            }
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // Sends the current filter and pagination. The callback either fills the grid and
            // totals, or marks the status as an error and shows the message.
            CheckSheetManager.GetBillsOrderDetail(FilterData, CurrentPagination, (isSucc, message, result) =>
            {
                if (isSucc)
                {
                    CurrentPagination.TotalCount = result.totalResult;
                    var realPageSize = result.pageSize == 0 ? CurrentPagination.PageCount : result.pageSize;
                    // A non-zero totalPage is used as is. For example, totalPage 0 with pageSize
                    // 20 sets TotalPage to 20. With totalPage 0, pageSize 0 and PageCount 0,
                    // TotalPage becomes 1.
                    if (result.totalPage != 0)
                    {
                        CurrentPagination.TotalPage = result.totalPage;
                    }
                    else
                    {
                        if (realPageSize != 0)
                        {
                            CurrentPagination.TotalPage = realPageSize;
                        }
                        else
                        {
                            CurrentPagination.TotalPage = 1;
                        }
                    }

                    // The totals and period from the response replace any values seeded in OnInit.
                    ShouldReceive = result.shouldReceive.ToString();
                    RealReceive = result.realReceive.ToString();
                    NotReceive = result.notReceive.ToString();

                    SettlePeriod = result.summaryPeriod;

                    var tempList = new ObservableCollection<ShowBillsOrderFeeModel>();
                    // Rows are numbered from 1 within the returned page, so the third item gets
                    // index 3. result.list must be non-null here.
                    var len = result.list.Length;
                    for (var i = 0; i < len; i++)
                    {
                        tempList.Add(new ShowBillsOrderFeeModel(result.list[i], i + 1));
                    }

                    // Assigning a new collection replaces the grid content in one step instead of
                    // changing the existing collection item by item.
                    ShowList = tempList;
                }
                else
                {
                    // On failure ShowList is left untouched, and the server message is shown with
                    // a prompt caption.
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(message, "提示");
                }
            });
        }

        private RelayCommand _nextPage;

        public RelayCommand NextPage
        {
            get
            {
                return _nextPage ?? (_nextPage = new RelayCommand(() =>
                {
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
                    // Moves the back navigation onto the UI thread before it calls the inner page
                    // service.
                    CommonHelper.InvokeOnUI(() =>
                    {
                        ViewModelLocator.Common.HomeInnerPageService.GoBack();
                    });
                }));
            }
        }

        /// <summary>
        ///     查询
        /// </summary>
        private RelayCommand _queryCmd;
        public RelayCommand QueryCmd
        {
            get
            {
                return _queryCmd ?? (_queryCmd = new RelayCommand(() =>
                {
                    // Reloads with whatever FilterData holds at that moment.
                    RefreshShowList();
                }));
            }
        }

        private RelayCommand<object> _jumpServiceFeeDetailCmd;
        public RelayCommand<object> JumpServiceFeeDetailCmd
        {
            get
            {
                return _jumpServiceFeeDetailCmd ?? (_jumpServiceFeeDetailCmd = new RelayCommand<object>(obj =>
                {
                    // Parameters that are not order-fee rows are ignored. Only the order number is
                    // passed on, and the service-fee page reads it as a string from Info.
                    if (obj is ShowBillsOrderFeeModel)
                    {
                        var orderNo = (obj as ShowBillsOrderFeeModel).OrderFee.orderNo;

                        ViewModelLocator.Common.HomeInnerPageService.Navigate("BillingServiceFeeDetailPage", new DeliverModel
                        {
                            Info = orderNo,
                            DiaLogService = DialogService
                        });
                    }
                }));
            }
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();

            #region 导出映射处理代码

            // Columns are added only when the mapping is empty, so repeated exports do not add
            // duplicates. The order of the Add calls fixes the order of the pairs in the list.
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsOrderFeeModel, object>>("序号",
                    p => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsOrderFeeModel, object>>("结算状态",
                    p => p.OrderFee.verifyStatusName));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsOrderFeeModel, object>>("完成日期",
                    p => p.OrderFee.endDate));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsOrderFeeModel, object>>("结算日期",
                    p => p.OrderFee.verifyDate));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsOrderFeeModel, object>>("费用类型",
                    p => p.OrderFee.detailTypeName));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsOrderFeeModel, object>>("应结金额",
                    p => p.OrderFee.shouldReceive));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsOrderFeeModel, object>>("已结金额",
                    p => p.OrderFee.realReceive));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsOrderFeeModel, object>>("订单编码",
                    p => p.OrderFee.orderNo));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsOrderFeeModel, object>>("门店名称",
                    p => p.OrderFee.storeName));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsOrderFeeModel, object>>("支付方式",
                    p => p.PayTypeName));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsOrderFeeModel, object>>("完成时间",
                    p => p.OrderFee.endTime));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsOrderFeeModel, object>>(
                    "惠下单优惠券", p => p.OrderFee.couponTitle));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsOrderFeeModel, object>>("终结或暂缓原因",
                    p => p.OrderFee.reason));
            }
            // The returned text names the export as the order fee detail.
            return "订单费用明细";

            #endregion
        }

        #endregion
    }
}
