/*
 * Lists the service-fee lines of a single order in a paged grid. OnInit takes the order number
 * from the navigation payload, and OnLoaded triggers a refresh. LoadDataForPagination then asks
 * CheckSheetManager for the page and, on success, numbers the rows and replaces ShowList;
 * otherwise it shows the error. ExportFieldMapping supplies the column labels and value selectors
 * used when the grid is exported.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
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
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel.Pages
{
    public class BillingServiceFeeDetailViewModel : BaseDataGridViewModel<ShowBillsServiceFeeModel>
    {
        /// <summary>
        /// Order number taken from the navigation payload. It stays null when Info is not a string,
        /// and it is passed to the fee query as is.
        /// </summary>
        private string _orderNo;

        private string _pageTitle;

        public string PageTitle
        {
            get { return _pageTitle; }

            set { Set(() => PageTitle, ref _pageTitle, value); }
        }
        private RelayCommand _goBack;

        public RelayCommand GoBack
        {
            get
            {
                // Calls GoBack directly on the thread that runs the command, without marshalling
                // to the UI thread.
                return _goBack ?? (_goBack = new RelayCommand(() =>
                {
                        ViewModelLocator.Common.HomeInnerPageService.GoBack();
                }));
            }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // The is check already rejects null. Any payload that is not a string leaves _orderNo
            // unset.
            if (DeliverContext.Info != null && DeliverContext.Info is string)
            {
                _orderNo = DeliverContext.Info.ToString();
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Refreshes on every load, with no back-navigation check, so a return visit fetches
            // the page again.
            RefreshShowList();
        }

        /// <summary>
        ///     Summary:
        ///     加载数据，当加载完成时切换加载状态
        /// </summary>
        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // Queries by order number and the current pagination. The callback runs the success or
            // error branch below.
            CheckSheetManager.GetBillingServiceFee(_orderNo, CurrentPagination, (isSucc, message, result) =>
            {
                if (isSucc)
                {
                    var tempList = new ObservableCollection<ShowBillsServiceFeeModel>();

                        // Page counts are copied straight from the response, without the zero
                        // fallbacks used on the order fee page.
                        CurrentPagination.TotalCount = result.totalResult;
                    CurrentPagination.TotalPage = result.totalPage;
                        var len = result.list.Length;
                        for (var i = 0; i < len; i++)
                        {
                            // Row numbers start at 1 for each returned page. result.list must be
                            // non-null.
                            tempList.Add(new ShowBillsServiceFeeModel(result.list[i], i + 1));
                        }

                    ShowList = tempList;
                }
                else
                {
                    // On failure ShowList keeps its previous rows, and the message is shown with a
                    // prompt caption.
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(message, "提示");
                }
            });
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();

            #region 导出映射处理代码

            // The columns are filled only while the mapping is empty, so repeated exports do not
            // duplicate them.
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsServiceFeeModel, object>>("序号", p => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsServiceFeeModel, object>>("计费时间", p => p.ShowData.addTime));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsServiceFeeModel, object>>("结算时间", p => p.ShowData.verifyDate));
                // The service category, order status and pay type columns export the Value of
                // properties on the row model rather than raw ShowData fields.
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsServiceFeeModel, object>>("服务分类", p => p.WaterType.Value));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsServiceFeeModel, object>>("类型", p => p.ShowData.typeName));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsServiceFeeModel, object>>("订单编码", p => p.ShowData.orderNo));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsServiceFeeModel, object>>("品牌", p => p.ShowData.brandName));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsServiceFeeModel, object>>("商品名称", p => p.ShowData.prodName));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsServiceFeeModel, object>>("商品金额", p => p.ShowData.itemMoney));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsServiceFeeModel, object>>("商品数量", p => p.ShowData.itemNum));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsServiceFeeModel, object>>("收费价格（费率）", p => p.Charge));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsServiceFeeModel, object>>("服务费", p => p.ShowData.serviceFee));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsServiceFeeModel, object>>("门店名称", p => p.ShowData.storeName));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsServiceFeeModel, object>>("订单状态", p => p.OrderStatus.Value));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsServiceFeeModel, object>>("支付方式", p => p.PayType.Value));
                ExportMapping.Add(new KeyValuePair<string, System.Func<ShowBillsServiceFeeModel, object>>("闭环时间", p => p.ShowData.endTime));
            }
            // The returned text names the export as the statement's service-fee detail.
            return "对账单--服务费明细";

            #endregion
        }

    }
}
