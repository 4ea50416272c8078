/*
 * Shows a paged list of payment write-off rows for one bill cycle, identified by an id handed in
 * through DeliverContext.Info and filtered by a receipt type. OnInit stores that id as a string
 * and selects the receipt type whose key is "0". OnLoaded then requests the first page. A
 * successful reply updates the pagination totals and replaces ShowList with numbered rows; a
 * failed one sets the error state and shows the message. Export columns are registered only while
 * ExportMapping is empty.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class BradanexBillsDetailViewModel : BaseDataGridViewModel<ShowPayDetailModel>
    {
        #region 数据属性
        private string _pageTitle;

        /// <summary>
        /// 标题
        /// </summary>
        public string PageTitle {
            get { return _pageTitle; }
            set { Set(() => PageTitle, ref _pageTitle, value); }
        }

        /// <summary>
        /// Starts empty and stays empty if no Info was delivered. In that case an empty id is sent
        /// to the query.
        /// </summary>
        private string _weekId = "";

        #endregion

        #region 命令属性

        private RelayCommand _queryCmd;
        public RelayCommand QueryCmd
        {
            get
            {
                if (_queryCmd == null)
                    _queryCmd = new RelayCommand(() =>
                                                     {
                                                         // Filter properties such as ReceiptType are read
                                                         // only in LoadDataForPagination, and their setters
                                                         // do not trigger a load.
                                                         RefreshShowList();
                                                     });
                return _queryCmd;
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
                // Created on first access and cached for reuse.
                if (_goBack == null)
                    _goBack = new RelayCommand(() =>
                    {
                        ViewModelLocator.Common.HomeInnerPageService.GoBack();
                    });
                return _goBack;
            }
        }
        private string _queryContent;
        public string QueryContent
        {
            get { return _queryContent; }
            set { Set(() => QueryContent, ref _queryContent, value); }
        }
        private ShowPayDetailModel _payDetailModel;

        public ShowPayDetailModel PayDetailModel
        {
            get { return _payDetailModel; }
            set { Set(() => PayDetailModel, ref _payDetailModel, value); }
        }

        private List<KeyValuePair<string, string>> _receiptTypeList;

        public List<KeyValuePair<string, string>> ReceiptTypeList
        {
            get
            {
                // Fetched from the dictionary on the first read and cached, so OnInit's lookup and
                // any bound list share one instance.
                if (_receiptTypeList == null) { _receiptTypeList = BaseManager.GetCommonDict("receiptType"); }
                return _receiptTypeList;
            }
            set { Set(() => ReceiptTypeList, ref _receiptTypeList, value); }
        }
        private KeyValuePair<string, string> _receiptType;

        public KeyValuePair<string, string> ReceiptType
        {
            get { return _receiptType; }
            set { Set(() => ReceiptType, ref _receiptType, value); }
        }
        #endregion
        #region 生命周期
        public BradanexBillsDetailViewModel()
        {
            // The title is fixed at construction and is not changed elsewhere in this class.
            PageTitle = "对账单核销详情"; 
        }
        protected override void OnInit()
        {
            base.OnInit();
            if (DeliverContext.Info != null)
            {
                // Uses ToString on whatever object the caller delivered, so the id is only as
                // meaningful as that object's string form.
                _weekId = DeliverContext.Info.ToString();
            }
            // Selects the entry with key "0". If no entry has that key, the default pair with a
            // null Key becomes the filter.
            Set(() => ReceiptType, ref _receiptType, ReceiptTypeList.FirstOrDefault(r => r.Key == "0"));
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Runs after OnInit, so _weekId and ReceiptType are already set when the first page is
            // requested.
            LoadDataForPagination();
        }

        #endregion

        #region 数据读取

        /// <summary>
        /// 读取分页数据
        /// </summary>
        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // The cycle id, the receipt type key and the current pagination are captured at call
            // time, and the reply arrives in the callback.
            CheckSheetManager.GetBillsDetailCheckSheet(_weekId, ReceiptType.Key, CurrentPagination,
                                                      (isSucc, message, result) =>
                    {
                        if (isSucc)
                        {
                            // Totals are taken from the reply so that the pager spans the whole
                            // result set, not just this page.
                            CurrentPagination.TotalCount = result.totalCount;
                            CurrentPagination.TotalPage = result.totalPage;
                            ObservableCollection<ShowPayDetailModel> list = new ObservableCollection<ShowPayDetailModel>();
                            // Rows are numbered 1 to len within each reply, so every page starts
                            // again at 1.
                            for (int index = 0, len = result.list.Length; index < len; index++)
                            {
                                list.Add(new ShowPayDetailModel(result.list[index], index + 1));
                            }
                            ShowList = list;
                        }
                        else
                        {
                            // Previously loaded rows stay in ShowList when the request fails.
                            LoadingStatus = LoadingStatusType.Error;
                            DialogService.ShowMessage(message, "提示");
                        }
                    });
        }
        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // The columns are built once and reused on later exports. Their order follows the Add
            // calls.
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, Func<ShowPayDetailModel, object>>("序号", (p) => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowPayDetailModel, object>>("流水号", (p) => p.ShowData.serialNumber));
                // Exports display Values from the row's own dictionary pairs rather than raw keys.
                ExportMapping.Add(new KeyValuePair<string, Func<ShowPayDetailModel, object>>("账单状态", (p) => p.WeekStatus.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowPayDetailModel, object>>("经销商名称", (p) => p.ShowData.dealerName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowPayDetailModel, object>>("经销商编码", (p) => p.ShowData.dealerCode));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowPayDetailModel, object>>("省份", (p) => p.ShowData.province));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowPayDetailModel, object>>("城市", (p) => p.ShowData.city));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowPayDetailModel, object>>("区县", (p) => p.ShowData.county));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowPayDetailModel, object>>("账单周期", (p) => p.ShowData.cycleName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowPayDetailModel, object>>("应付总金额", (p) => p.ShowData.orderTotalMoney));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowPayDetailModel, object>>("实付金额", (p) => p.ShowData.paymentDeductMoney));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowPayDetailModel, object>>("实付总金额", (p) => p.ShowData.realReceiveTotal));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowPayDetailModel, object>>("欠款金额", (p) => p.ShowData.debtsMoney));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowPayDetailModel, object>>("支付类型", (p) => p.ReceiptType.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowPayDetailModel, object>>("支付时间", (p) => p.ShowData.receiptTime));
            }
            // Returns a fixed list name that is the same for every cycle id.
            return "对账单核销详情列表";
        }
        #endregion
    }
}
