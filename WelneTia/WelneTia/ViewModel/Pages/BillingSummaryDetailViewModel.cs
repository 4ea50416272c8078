/*
 * Shows the orders behind one billing summary row, or every order for a summary type string such
 * as "C", along with totals for that set. OnInit builds FilterData from the navigation payload and
 * sets the completed and settlement flags. OnNavigatedTo sets backFlg, and OnLoaded skips the
 * refresh when it is set, so the existing list stays. LoadDataForPagination asks CheckSheetManager
 * for one page and fills the totals and the numbered rows. The jump commands pass either a single
 * row or the whole filter to the order fee detail page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Common.Utility;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Navigation;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel.Pages
{
    /// <summary>
    /// 账单汇总明细：汇总行（或“C”全部已完成）下的订单明细，可进入订单费用明细
    /// </summary>
    public class BillingSummaryDetailViewModel : BaseDataGridViewModel<ShowBillsSummaryDetailModel>
    {
        /// <summary>
        /// 从订单费用明细返回时保留当前列表
        /// </summary>
        private bool backFlg;

        /// <summary>
        /// Built in OnInit. The same object is used for every page query and is passed to the fee
        /// detail page for the all-orders view.
        /// </summary>
        private ShowBillsFilterDetailModel _filterData;
        public ShowBillsFilterDetailModel FilterData
        {
            get { return _filterData; }
            set { Set(() => FilterData, ref _filterData, value); }
        }

        /// <summary>
        /// Set only when the page is opened from a summary row; it stays null for the type-string
        /// case.
        /// </summary>
        private string _settlePeriod;
        public string SettlePeriod
        {
            get { return _settlePeriod; }
            set { Set(() => SettlePeriod, ref _settlePeriod, value); }
        }

        /// <summary>
        /// The five totals are overwritten on each successful page load. TotalMoney and OrderCount
        /// arrive as strings, while the three receive amounts are converted with ToString.
        /// </summary>
        private string _totalMoney;
        public string TotalMoney
        {
            get { return _totalMoney; }
            set { Set(() => TotalMoney, ref _totalMoney, value); }
        }

        private string _orderCount;
        public string OrderCount
        {
            get { return _orderCount; }
            set { Set(() => OrderCount, ref _orderCount, value); }
        }

        private string _shouldReceive;
        public string ShouldReceive
        {
            get { return _shouldReceive; }
            set { Set(() => ShouldReceive, ref _shouldReceive, value); }
        }

        private string _realReceive;
        public string RealReceive
        {
            get { return _realReceive; }
            set { Set(() => RealReceive, ref _realReceive, value); }
        }

        private string _notReceive;
        public string NotReceive
        {
            get { return _notReceive; }
            set { Set(() => NotReceive, ref _notReceive, value); }
        }

        private RelayCommand _queryCmd;
        public RelayCommand QueryCmd
        {
            // Runs RefreshShowList with whatever FilterData currently holds.
            get { return _queryCmd ?? (_queryCmd = new RelayCommand(() => RefreshShowList())); }
        }

        private RelayCommand _goBack;
        public RelayCommand GoBack
        {
            get
            {
                return _goBack ?? (_goBack = new RelayCommand(() =>
                {
                    // The back navigation is routed through InvokeOnUI.
                    CommonHelper.InvokeOnUI(() =>
                    {
                        ViewModelLocator.Common.HomeInnerPageService.GoBack();
                    });
                }));
            }
        }

        private RelayCommand<object> _jumpOrderFeeDetailCmd;
        /// <summary>
        /// 订单费用明细：行（ShowBillsSummaryDetailModel）
        /// </summary>
        public RelayCommand<object> JumpOrderFeeDetailCmd
        {
            get
            {
                return _jumpOrderFeeDetailCmd ?? (_jumpOrderFeeDetailCmd = new RelayCommand<object>(obj =>
                {
                    // Any argument that is not a ShowBillsSummaryDetailModel is ignored silently.
                    if (obj is ShowBillsSummaryDetailModel)
                    {
                        ViewModelLocator.Common.HomeInnerPageService.Navigate("BillingOrderFeeDetailPage",
                            new DeliverModel { Info = obj, DiaLogService = DialogService });
                    }
                }));
            }
        }

        private RelayCommand _jumpAllOrderFeeDetailCmd;
        /// <summary>
        /// 按当前筛选条件查看全部订单费用明细
        /// </summary>
        public RelayCommand JumpAllOrderFeeDetailCmd
        {
            get
            {
                return _jumpAllOrderFeeDetailCmd ?? (_jumpAllOrderFeeDetailCmd = new RelayCommand(() =>
                {
                    // Passes FilterData instead of a row, so the fee page gets the same criteria
                    // this list uses.
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("BillingOrderFeeDetailPage",
                        new DeliverModel { Info = FilterData, DiaLogService = DialogService });
                }));
            }
        }

        /// <summary>
        /// Info 为汇总行时按其汇总类型和日期查询；为字符串（如“C”）时按该汇总类型查询全部
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            if (DeliverContext.Info is ShowBillsSummaryModel)
            {
                // A summary row supplies its Bill, which seeds the filter and the settlement
                // period label.
                var summary = DeliverContext.Info as ShowBillsSummaryModel;
                FilterData = new ShowBillsFilterDetailModel(summary.Bill);
                SettlePeriod = summary.Bill.summaryPeriod;
            }
            else
            {
                // Otherwise Info is read as a type string. Anything that is not a string leaves
                // SummaryType null, and IsAllOrder is still set to true.
                FilterData = new ShowBillsFilterDetailModel
                {
                    SummaryType = DeliverContext.Info as string,
                    IsAllOrder = true
                };
            }
            // The two flags are always opposites. "C" gives completed true and settlement false;
            // any other type, including null, gives the reverse.
            FilterData.IsComplatedSummary = FilterData.SummaryType == "C";
            FilterData.IsSettlementSummary = !FilterData.IsComplatedSummary;
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Only a back navigation skips the reload; every other arrival reloads from the first
            // page.
            if (!backFlg)
            {
                RefreshShowList();
            }
        }

        protected override void OnNavigatedTo(object param)
        {
            base.OnNavigatedTo(param);
            // Reset on each arrival, so the flag holds only for the navigation that carries
            // Deliver_Back.
            backFlg = false;
            if (param != null && ((DeliverModel)param).Info as string == QuavoTor.Consts.Deliver_Back)
            {
                backFlg = true;
            }
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            CheckSheetManager.GetBillsSummaryDetail(FilterData, CurrentPagination, (isSucc, message, result) =>
            {
                if (isSucc)
                {
                    // The pagination totals come from the server's result, not from the length of
                    // the received list.
                    CurrentPagination.TotalCount = result.totalResult;
                    CurrentPagination.TotalPage = result.totalPage;
                    TotalMoney = result.totalMoney;
                    OrderCount = result.orderCount;
                    ShouldReceive = result.shouldReceive.ToString();
                    RealReceive = result.realReceive.ToString();
                    NotReceive = result.notReceive.ToString();
                    var tempList = new ObservableCollection<ShowBillsSummaryDetailModel>();
                    // A null list yields zero rows. Rows are numbered from 1 within each page, so
                    // a three-row page gets 1, 2 and 3 even when it is not the first page.
                    for (var i = 0; i < (result.list?.Length ?? 0); i++)
                    {
                        // Each row also gets the filter's SummaryType.
                        tempList.Add(new ShowBillsSummaryDetailModel(result.list[i], i + 1, FilterData.SummaryType));
                    }
                    // ShowList is replaced with a new collection, not refilled.
                    ShowList = tempList;
                }
                else
                {
                    // On failure, the totals and rows keep their previous values, and the server
                    // message is shown.
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(message, "提示");
                }
            });
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // Columns are added once, while the mapping is empty, so repeated exports keep a
            // single header set.
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryDetailModel, object>>("序号", p => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryDetailModel, object>>("结算状态", p => p.VerifyStatusName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryDetailModel, object>>("订单编码", p => p.SummaryDetail.orderNo));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryDetailModel, object>>("下单时间", p => p.SummaryDetail.orderDate));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryDetailModel, object>>("完成时间", p => p.SummaryDetail.endTime));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryDetailModel, object>>("结算时间", p => p.SummaryDetail.verifyDate));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryDetailModel, object>>("门店名称", p => p.SummaryDetail.storeName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryDetailModel, object>>("门店手机号", p => p.SummaryDetail.storeMobile));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryDetailModel, object>>("下单方式", p => p.OrderSourceName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryDetailModel, object>>("支付方式", p => p.PayType));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryDetailModel, object>>("订单状态", p => p.OrderStatus));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryDetailModel, object>>("货品金额", p => p.SummaryDetail.totalMoney));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryDetailModel, object>>("应结金额", p => p.SummaryDetail.shouldReceive));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryDetailModel, object>>("已结金额", p => p.SummaryDetail.realReceive));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryDetailModel, object>>("未结金额", p => p.SummaryDetail.notReceive));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryDetailModel, object>>("送货司机", p => p.SummaryDetail.deliverMan));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryDetailModel, object>>("所属业代", p => p.SummaryDetail.srName));
            }
            // Returned as the export's file name.
            return "账单汇总明细";
        }
    }
}
