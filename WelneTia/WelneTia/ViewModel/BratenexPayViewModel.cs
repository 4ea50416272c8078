/*
 * Backs a paged grid of payment summary rows fetched through
 * CheckSheetManager.GetBratenexPayBillsCheckSheet for an optional start and end date. OnLoaded
 * requests the first page, and QueryCmd reloads through the base class's RefreshShowList. The
 * callback fills ShowList and the page totals, and any exception thrown while handling the
 * response is logged and marks the status as an error. Five row commands open detail pages, each
 * passing the row's SelectedDate as VerifyDate together with this view model's dialog service.
 * ExportFieldMapping defines the export columns.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using WelneTia.Logic.Manager;
using QuavoTor.Common;
using System.Windows;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using QuavoTor.Logic.Manager;
using Newtonsoft.Json;
using QuavoTor.ViewModel;
using WelneTia.Logic.ApiClient;

namespace WelneTia.ViewModel
{
    public class BratenexPayViewModel : BaseDataGridViewModel<ShowBratenexPayModel>
    {
        #region 属性

        public BratenexPayViewModel()
        {
        }


        /// <summary>
        /// Each command is created on first read and cached in its field, so bindings always get
        /// the same instance.
        /// </summary>
        private RelayCommand _queryCmd;
        private RelayCommand<ShowBratenexPayModel> _toRestockBillCmd;
        private RelayCommand<ShowBratenexPayModel> _toConsignLoanCmd;
        private RelayCommand<ShowBratenexPayModel> _toRefundBillCmd;
        private RelayCommand<ShowBratenexPayModel> _toPremiumCmd;
        private RelayCommand<ShowBratenexPayModel> _toDiscountLoanCmd;


        #region CommandName
        public RelayCommand QueryCmd
        {
            get
            {
                return _queryCmd ?? (_queryCmd = new RelayCommand(() =>
                {
                    this.RefreshShowList();
                }));
            }
        }

        /// <summary>
        /// Restock details and refund details share one page. BratenexBill_IsRestock selects which of
        /// the two it shows.
        /// </summary>
        public RelayCommand<ShowBratenexPayModel> ToRestockBillCmd
        {
            get
            {
                // The parameter is the grid row the command was invoked for, and it and its
                // ShowData must be non-null because SelectedDate is read from them.
                return _toRestockBillCmd ?? (_toRestockBillCmd = new RelayCommand<ShowBratenexPayModel>((model) =>
                {
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("BratenexOrderBillPage", new DeliverBratenexBillModel
                    {
                        BratenexBill_IsRestock = true,
                        VerifyDate = model.ShowData.SelectedDate,
                        DiaLogService = this.DialogService
                    });
                }));
            }

        }

        public RelayCommand<ShowBratenexPayModel> ToConsignLoanCmd
        {
            get
            {
                return _toConsignLoanCmd ?? (_toConsignLoanCmd = new RelayCommand<ShowBratenexPayModel>((model) =>
                {
                    // ToConsignLoanCmd, ToPremiumCmd and ToDiscountLoanCmd open the same page and
                    // differ only in the BillDetailType string they pass: "0" here, "16" and "17"
                    // in the other two.
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("BratenexStoreOrderBillPage",new DeliverBratenexBillModel {
                        BillDetailType = "0",
                        DiaLogService = this.DialogService, 
                        VerifyDate = model.ShowData.SelectedDate,
                    });
                }));
            }
        }

        public RelayCommand<ShowBratenexPayModel> ToRefundBillCmd
        {
            get
            {
                return _toRefundBillCmd ?? (_toRefundBillCmd = new RelayCommand<ShowBratenexPayModel>((model) =>
                {
                    // Same page and payload as ToRestockBillCmd, except that
                    // BratenexBill_IsRestock is false.
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("BratenexOrderBillPage", new DeliverBratenexBillModel
                    {
                        BratenexBill_IsRestock = false,
                        VerifyDate = model.ShowData.SelectedDate,
                        DiaLogService = this.DialogService
                    });
                }));
            }

        }

        public RelayCommand<ShowBratenexPayModel> ToPremiumCmd
        {
            get
            {
                return _toPremiumCmd ?? (_toPremiumCmd = new RelayCommand<ShowBratenexPayModel>((model) =>
                {
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("BratenexStoreOrderBillPage", new DeliverBratenexBillModel
                    {
                        BillDetailType = "16",
                        DiaLogService = this.DialogService,
                        VerifyDate = model.ShowData.SelectedDate,
                    });
                }));
            }
        }

        public RelayCommand<ShowBratenexPayModel> ToDiscountLoanCmd
        {
            get
            {
                return _toDiscountLoanCmd ?? (_toDiscountLoanCmd = new RelayCommand<ShowBratenexPayModel>((model) =>
                {
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("BratenexStoreOrderBillPage", new DeliverBratenexBillModel
                    {
                        BillDetailType = "17",
                        DiaLogService = this.DialogService,
                        VerifyDate = model.ShowData.SelectedDate,
                    });
                }));
            }
        }
        #endregion

        /// <summary>
        /// Nullable so either bound can be left empty, and both are passed to the manager
        /// unchanged, null included.
        /// </summary>
        DateTime? _startDate;
        public DateTime? StartDate
        {
            get { return _startDate; }
            set { Set(() => StartDate, ref _startDate, value); }
        }
        DateTime? _endDate;
        public DateTime? EndDate
        {
            get { return _endDate; }
            set { Set(() => EndDate, ref _endDate, value); }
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
            // The first page is requested as soon as the view loads, with whatever dates are set
            // then, which is null for both unless assigned earlier.
            LoadDataForPagination();
        }


        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // Only the two dates and the pagination are sent, so this page has no other filters.
            CheckSheetManager.GetBratenexPayBillsCheckSheet(StartDate, EndDate,
                this.CurrentPagination, (isSucc, message, result) =>
                {
                    // The try covers the whole callback, so an exception raised while reading the
                    // response is logged instead of propagating. In that case no dialog is shown
                    // and only the Error status is set.
                    try
                    {
                        if (isSucc)
                        {

                            this.CurrentPagination.TotalCount = result.totalCount;
                            // On this result type the page count is read from totalPages.
                            this.CurrentPagination.TotalPage = result.totalPages;

                            ObservableCollection<ShowBratenexPayModel> dataList =
                                new ObservableCollection<ShowBratenexPayModel>();
                            // Rows are numbered from 1 within this response, so five records get
                            // positions 1 to 5, and numbering restarts on every load.
                            for (int i = 0, size = result.list.Length; i < size; i++)
                            {
                                dataList.Add(new ShowBratenexPayModel(result.list[i], i + 1));
                            }
                            // Replacing ShowList as a whole drops the previous page's rows.
                            this.ShowList = dataList;
                        }
                        else
                        {
                            // On failure ShowList and the totals keep their previous values, and
                            // the message returned by the manager is shown in a dialog.
                            this.LoadingStatus = QuavoTor.Service.Pagination.LoadingStatusType.Error;
                            this.DialogService.ShowMessage(message, "提示");
                        }
                    }
                    catch (Exception ex)
                    {
                        // If the exception is thrown while rows are being built, TotalCount and
                        // TotalPage have already been overwritten, but ShowList still holds the
                        // previous rows.
                        this.LoadingStatus = QuavoTor.Service.Pagination.LoadingStatusType.Error;
                        QuavoTor.Common.Logging.Logger.LogException("BratenexPayViewModel LoadDataForPagination Error:", ex);
                    }
                });
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // Entries are added only while ExportMapping is empty, so a repeated export does not
            // duplicate columns that are still present.
            if (ExportMapping.Count == 0)
            {
                // Each pair is a header and a selector applied to one row: the first column reads
                // SortIndex and the others read ShowData fields.
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBratenexPayModel, object>>("序号", p => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBratenexPayModel, object>>("核销日期", p => p.ShowData.SelectedDate));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBratenexPayModel, object>>("账期货款", p => p.ShowData.PeriodPayment));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBratenexPayModel, object>>("寄售货款", p => p.ShowData.OrderPayment));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBratenexPayModel, object>>("退货货款", p => p.ShowData.RejectPayment));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBratenexPayModel, object>>("溢价分摊费用", p => p.ShowData.AddAmount));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBratenexPayModel, object>>("折扣承担费用", p => p.ShowData.ReduceAmount));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBratenexPayModel, object>>("应收费用", p => p.ShowData.ShouldReceive));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBratenexPayModel, object>>("应扣费用", p => p.ShowData.ShouldDeduct));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBratenexPayModel, object>>("应结总额", p => p.ShowData.SumAmount));
            }
            return "惠配货对账单";
        }
        #endregion

    }
}
