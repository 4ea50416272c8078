/*
 * Shows a paged grid of bill summaries filtered by FilterData, fetched page by page through
 * CheckSheetManager.GetBillsSummary, and exports the rows with a fixed column mapping. QueryCmd
 * and OnLoaded call the base RefreshShowList, and LoadDataForPagination replaces ShowList with the
 * returned page. Three commands open detail pages through the home inner page service, passing a
 * DeliverModel that carries the dialog service and either a fixed marker or the command parameter.
 * OnNavigatedTo sets isGoBack when the incoming Info equals the back marker, and the next OnLoaded
 * then keeps the current list.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using QuavoTor.ViewModel;
using System.Windows.Media.Animation;
using WelneTia.Model.Bindable;
using WelneTia.Logic.Manager;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Pagination;
using WelneTia.Model.Contract;
using QuavoTor.Service.Navigation;

namespace WelneTia.ViewModel
{
    public class BillsSummaryViewModel : BaseDataGridViewModel<ShowBillsSummaryModel>
    {
        /// <summary>
        /// Set only by OnNavigatedTo and cleared by every OnLoaded, so it suppresses at most one
        /// automatic refresh.
        /// </summary>
        bool isGoBack = false;
        private string _pageTitle;
        private RelayCommand _jumpAllSummaryDetailCmd;
        private RelayCommand<object> _jumpSummaryDetailCmd;

        #region 查询条件

        private RelayCommand<object> _jumpOtherFeeDetailCmd;
        private RelayCommand _queryCmd;
        /// <summary>
        /// Passed unchanged to GetBillsSummary on every page load; the constructor creates it, so
        /// it is non-null unless a caller assigns null.
        /// </summary>
        private ShowBillsFilterSummaryModel _filterData;

        #endregion
        public BillsSummaryViewModel()
        {
            FilterData = new ShowBillsFilterSummaryModel();
        }
        public ShowBillsFilterSummaryModel FilterData
        {
            get { return _filterData; }
            set
            {
                Set(() => FilterData, ref _filterData, value);
            }
        }
        public String PageTitle
        {
            get { return _pageTitle; }
            set { Set(() => PageTitle, ref _pageTitle, value); }
        }

        /// <summary>
        /// Read-only pass-through of the global voucher setting with no change notification of its
        /// own. ExportFieldMapping reads the same setting to decide on the voucher column.
        /// </summary>
        public Boolean IsHasVoucher
        {
            get { return BaseManager.IsHasVoucher; }
        }

        #region 委托方法

        #region 查询

        public RelayCommand QueryCmd
        {
            get
            {
                // Created on first access and cached, so every binding shares one command
                // instance.
                return _queryCmd ?? (_queryCmd = new RelayCommand(() =>
                {
                    RefreshShowList();
                }));
            }
        }
        public RelayCommand JumpAllSummaryDetailCmd
        {
            get
            {
                // Info is the fixed string "C" rather than a row, so the detail page receives a
                // string marker instead of a bill object.
                return _jumpAllSummaryDetailCmd ?? (_jumpAllSummaryDetailCmd = new RelayCommand(
                    () =>
                    {
                        ViewModelLocator.Common.HomeInnerPageService.Navigate("BillingSummaryDetailPage",
                            new DeliverModel() { DiaLogService = DialogService, Info = "C" });
                    }));
            }
        }

        public RelayCommand<Object> JumpSummaryDetailCmd
        {
            get
            {
                // The parameter is passed through unchecked as Info, so a null parameter reaches
                // the detail page as null Info.
                return _jumpSummaryDetailCmd ?? (_jumpSummaryDetailCmd = new RelayCommand<object>(
                    (obj) =>
                    {
                        ViewModelLocator.Common.HomeInnerPageService.Navigate("BillingSummaryDetailPage",
                            new DeliverModel() { DiaLogService = DialogService, Info = obj });
                    }));
            }
        }

        public RelayCommand<Object> JumpOtherFeeDetailCmd
        {
            get
            {
                // Same shape as JumpSummaryDetailCmd but opens the other-fee detail page.
                return _jumpOtherFeeDetailCmd ?? (_jumpOtherFeeDetailCmd = new RelayCommand<Object>(
                    (obj) =>
                    {
                        ViewModelLocator.Common.HomeInnerPageService.Navigate("BillingOtherDetailPage",
                            new DeliverModel() { Info = obj, DiaLogService = DialogService });
                    }));
            }
        }

        #endregion

        #endregion
        #region 生命周期方法

        protected override void OnInit()
        {
            base.OnInit();
        }

        /// <summary>
        /// Trace: returning with Info equal to Deliver_Back sets isGoBack, this call skips
        /// RefreshShowList and clears the flag, and the following load refreshes as usual.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            if (!isGoBack)
            {
                RefreshShowList();
            }
            // Cleared unconditionally so that a single back navigation skips only one refresh.
            isGoBack = false;
        }

        protected override void OnNavigatedTo(object param)
        {
            base.OnNavigatedTo(param);
            // Any non-null parameter must be a DeliverModel, or the cast throws
            // InvalidCastException; "as string" makes a non-string Info compare unequal instead of
            // throwing.
            if (param != null && ((DeliverModel)param).Info as string == QuavoTor.Consts.Deliver_Back)
            {
                // OnLoaded then skips the automatic refresh once.
                isGoBack = true;
            }
        }
        #endregion
        #region 其它方法
        /// <summary>
        /// On success the page totals are copied onto CurrentPagination and the rows are rebuilt.
        /// On failure ShowList keeps its previous rows, LoadingStatus becomes Error and the server
        /// message is shown.
        /// </summary>
        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            CheckSheetManager.GetBillsSummary(FilterData, this.CurrentPagination, (isSucc, message, result) =>
            {
                if (isSucc)
                {
                    CurrentPagination.TotalCount = result.totalResult;
                    CurrentPagination.TotalPage = result.totalPage;
                    // Filling a new collection and assigning it once raises a single ShowList
                    // change instead of one per added row.
                    ObservableCollection<ShowBillsSummaryModel> storeList = new ObservableCollection<ShowBillsSummaryModel>();
                    for (int i = 0; i < result.list.Length; i++)
                    {
                        // The index restarts on every page: a second page of 20 rows is numbered 1
                        // to 20 again, not 21 to 40.
                        ShowBillsSummaryModel inModel = new ShowBillsSummaryModel(result.list[i], i + 1);
                        storeList.Add(inModel);
                    }
                    ShowList = storeList;
                }
                else
                {
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(message, "提示");
                }
            });
        }
        /// <summary>
        /// Builds ExportMapping only while it is empty, so the columns are created once per
        /// instance and reused; their order in the list is the export column order. The returned
        /// string is the export title.
        /// </summary>
        protected override String ExportFieldMapping()
        {
            base.ExportFieldMapping();
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryModel, object>>("序号", p => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryModel, object>>("汇总日期", p => p.Bill.summaryPeriod));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryModel, object>>("类型", p => p.Bill.summaryTypeName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryModel, object>>("结算状态", p => p.VerifyStatus.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryModel, object>>("门店实付总额", p => p.Bill.storeRealPay));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryModel, object>>("促销费", p => p.Bill.promotionAmount));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryModel, object>>("服务费", p => p.Bill.serviceFee));
                // Checked only on the first export, so a later change to the voucher setting
                // neither adds nor removes the column for this instance.
                if (BaseManager.IsHasVoucher)
                {
                    ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryModel, object>>("代金券金额", p => p.Bill.cashCoupon));
                }
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryModel, object>>("手续费", p => p.Bill.dealerFee));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryModel, object>>("其他费用", p => p.Bill.otherFee));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryModel, object>>("应收总额", p => p.Bill.shouldReceive));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryModel, object>>("应扣总额", p => p.Bill.shouldDeduct));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryModel, object>>("应结总额", p => p.Bill.shouldVerify));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryModel, object>>("已结总额", p => p.Bill.realReceive));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryModel, object>>("未结总额", p => p.Bill.notReceive));
                // A count of "0" exports as an empty cell; any other string, null included, is
                // written as is.
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryModel, object>>("订单总数", p => p.Bill.orderCount == "0" ? "" : p.Bill.orderCount));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryModel, object>>("非订单费用总数", p => p.Bill.otherFeeCount == "0" ? "" : p.Bill.otherFeeCount));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryModel, object>>("结算周期", p => p.Bill.receivePeriod));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsSummaryModel, object>>("结算日期", p => p.Bill.receiveDate));
            }
            return "惠下单支付对账单";
        }
        #endregion
    }
}
