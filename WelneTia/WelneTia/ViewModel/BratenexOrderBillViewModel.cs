/*
 * Loads one page of platform bills for a single settlement date into the grid, and chooses between
 * restock bills and refund bills using flags set when the page opens. OnInit copies the
 * DeliverBratenexBillModel passed in as DeliverContext into IsStockOrderBill, IsRefundBill and
 * VerifyDate. OnLoaded then calls LoadDataForPagination, which asks CheckSheetManager for the
 * current page. Each callback builds a fresh collection and either updates the page totals or
 * marks an error, then replaces ShowList. The load depends on OnInit having set the flag and the
 * date, because they pick the request and its date argument.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Bindable;
using QuavoTor.ViewModel;
using QuavoTor.Service.Pagination;
using System.Collections.ObjectModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// Shows the platform's restock or refund bills for one settlement date. Which kind is shown
    /// and the date both come from the DeliverBratenexBillModel handed to this page.
    /// </summary>
    public class BratenexOrderBillViewModel : BaseDataGridViewModel<ShowBratenexPayModel>
    {
        public BratenexOrderBillViewModel()
        {
        }
        /// <summary>
        /// 是否是入库的单据
        /// </summary>
        private bool _isStockOrderBill;
        /// <summary>
        /// Only this flag is read when loading: true loads restock bills and anything else loads
        /// refund bills. IsRefundBill is set as its opposite but nothing here reads it.
        /// </summary>
        public bool IsStockOrderBill
        {
            get { return _isStockOrderBill; }
            set
            {
                Set(() => IsStockOrderBill, ref _isStockOrderBill, value);
            }
        }
        /// <summary>
        /// 是否是退款单据
        /// </summary>
        private bool _isRefundBill;
        public bool IsRefundBill
        {
            get { return _isRefundBill; }
            set
            {
                Set(() => IsRefundBill, ref _isRefundBill, value);
            }
        }
        /// <summary>
        /// 调单日
        /// </summary>
        private string _verifyDate;
        public string VerifyDate
        {
            get { return _verifyDate; }
            set
            {
                Set(() => VerifyDate, ref _verifyDate, value);
            }
        }
        private RelayCommand _goBack;
        public RelayCommand GoBack
        {
            get
            {
                // The command is created on the first get and reused after that. It returns to the
                // previous page in the home inner-page navigation.
                return _goBack ?? (_goBack = new RelayCommand(() =>
                {
                    ViewModelLocator.Common.HomeInnerPageService.GoBack();
                }));
            }
        }
        protected override void OnInit()
        {
            base.OnInit();
            // If the page is opened without a DeliverBratenexBillModel, both flags stay false and
            // VerifyDate stays null. Loading then falls through to refund bills with a null date.
            if (DeliverContext is DeliverBratenexBillModel)
            {
                DeliverBratenexBillModel bill = (DeliverBratenexBillModel)DeliverContext;
                // Both flags come from the one BratenexBill_IsRestock value, so exactly one of
                // them is true whenever a bill model was passed.
                IsStockOrderBill = bill.BratenexBill_IsRestock;
                IsRefundBill = !bill.BratenexBill_IsRestock;
                VerifyDate = bill.VerifyDate;
            }
        }
        protected override void OnLoaded()
        {
            base.OnLoaded();
            LoadDataForPagination();
        }
        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            if (IsStockOrderBill)
            {
                // Requests the current page of restock bills for VerifyDate. The callback receives
                // a success flag, an error message and the paged result.
                CheckSheetManager.GetBratenexRestockBills(VerifyDate, CurrentPagination, (isSuc, errorMsg, result) =>
                 {
                     // A new collection is built on every call, so the grid gets a full
                     // replacement rather than rows added to the previous page.
                     ObservableCollection<ShowBratenexPayModel> showList = new ObservableCollection<ShowBratenexPayModel>();
                     if (isSuc)
                     {
                         CurrentPagination.TotalCount = result.totalRows;
                         CurrentPagination.TotalPage = result.totalPages;
                         // When data is null, result.data?.Length is null and the comparison with
                         // i is false, so the loop adds no rows and raises no exception.
                         for (int i = 0; i < result.data?.Length; i++)
                         {
                             // The row number i + 1 counts from 1 within the current page, because
                             // i starts again at 0 on each load. For example, the third item of
                             // page two gets 3.
                             ShowBratenexPayModel orderModel = new ShowBratenexPayModel(result?.data[i], i + 1);
                             showList.Add(orderModel);
                         }
                     }
                     else
                     {
                         // On failure the grid is marked as errored and the server message is
                         // shown. ShowList is still replaced below with the empty collection,
                         // which clears the rows from the previous load.
                         LoadingStatus = LoadingStatusType.Error;
                         DialogService.ShowMessage(errorMsg, "提示");
                     }
                     ShowList = showList;
                 });
            }
            else
            {
                // Refund branch. It also runs when no bill model was passed, with a null date.
                // Result handling is the same as in the restock branch.
                CheckSheetManager.GetBratenexReturnBills(VerifyDate, CurrentPagination, (isSuc, errorMsg, result) =>
                 {
                     ObservableCollection<ShowBratenexPayModel> showList = new ObservableCollection<ShowBratenexPayModel>();
                     if (isSuc)
                     {
                         CurrentPagination.TotalCount = result.totalRows;
                         CurrentPagination.TotalPage = result.totalPages;
                         for (int i = 0; i < result.data?.Length; i++)
                         {
                             ShowBratenexPayModel orderModel = new ShowBratenexPayModel(result?.data[i], i + 1);
                             showList.Add(orderModel);
                         }
                     }
                     else
                     {
                         LoadingStatus = LoadingStatusType.Error;
                         DialogService.ShowMessage(errorMsg, "提示");
                     }
                     ShowList = showList;
                 });
            }

        }
    }
}
