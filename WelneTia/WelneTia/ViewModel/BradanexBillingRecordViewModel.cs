/*
 * Drives a paged grid of billing records filtered by apply code, a date range and a billing status
 * picked from a dictionary list. OnInit defaults the status to the first dictionary entry, and
 * OnLoaded requests the first page. A successful reply copies the page totals into
 * CurrentPagination and replaces ShowList with newly numbered row models; a failed one sets the
 * error loading state and shows the message. Two row commands open popups: one shows a record's
 * invoice info, the other first fetches that record's detail lines into BillDetailList and then
 * hands the whole view model to the popup. Export columns are registered into ExportMapping only
 * while it is empty.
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
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class BradanexBillingRecordViewModel : BaseDataGridViewModel<ShowBillingRecordModel>
    {
        #region 数据属性
        private string _pageTitle;
        private string _queryContent;
        private string _applyCode;
        private List<KeyValuePair<string, string>> _billStatusList;
        private List<ShowBillingDetailModel> _billDetailList;
        private KeyValuePair<string, string> _billStatus;
        private DateTime? _billTimeBegin;
        private DateTime? _billTimeEnd;

        /// <summary>
        /// 开票进度
        /// </summary>
        public List<KeyValuePair<string, string>> BillStatusList
        {
            get
            {
                // The dictionary is fetched on the first read and cached in the field, so later
                // reads reuse it. OnInit reads it, so the lookup has happened by the time the
                // status default is set. Assigning a list through the setter replaces the cached
                // one.
                if (_billStatusList == null) 
                { _billStatusList = BaseManager.GetCommonDict("billingSchedule");}
                return _billStatusList; 
            }
            set { Set(() => BillStatusList, ref _billStatusList, value); }
        }
        /// <summary>
        /// 开票进度
        /// </summary>
        public KeyValuePair<string, string> BillStatus
        {
            // Only the Key is sent as the status filter when a page loads. If the dictionary was
            // empty, this is a default pair whose Key is null.
            get { return _billStatus; }
            set { Set(() => BillStatus, ref _billStatus, value); }
        }

        /// <summary>
        /// 搜索申请时间起
        /// </summary>
        public DateTime? BillTimeBegin
        {
            // Passed to the query as a nullable value, so leaving it unset sends null for the
            // start of the range.
            get { return _billTimeBegin; }
            set { Set(() => BillTimeBegin, ref _billTimeBegin, value); }
        }

        /// <summary>
        /// 搜索申请时间终
        /// </summary>
        public DateTime? BillTimeEnd
        {
            get { return _billTimeEnd; }
            set { Set(() => BillTimeEnd, ref _billTimeEnd, value); }
        }
        /// <summary>
        /// 跳转入口传回的申请编码
        /// </summary>
        public string ApplyCode
        {
            // Sent unchanged as the apply code filter when a page loads.
            get { return _applyCode; }
            set { Set(() => ApplyCode, ref _applyCode, value); }
        }
        /// <summary>
        /// 标题
        /// </summary>
        public string PageTitle
        {
            get { return _pageTitle; }
            set { Set(() => PageTitle, ref _pageTitle, value); }
        }

        /// <summary>
        /// 明细列表
        /// </summary>
        public List<ShowBillingDetailModel> BillDetailList
        {
            get
            {
                // Created lazily so that the Clear and Add calls in PopBillDetailCmd never run on
                // null. As a plain List it raises no per-item change events, which is why it is
                // filled completely before the detail popup opens.
                if (_billDetailList == null)
                    _billDetailList = new List<ShowBillingDetailModel>();
                return _billDetailList;
            }
            set { Set(() => BillDetailList, ref _billDetailList, value); }
        }
        #endregion

        #region 命令属性
        private RelayCommand _goBack;
        /// <summary>
        /// 返回
        /// </summary>
        public RelayCommand GoBack
        {
            get
            {
                // Built on first access and cached, so every binding shares one command instance.
                if (_goBack == null)
                    _goBack = new RelayCommand(() =>
                    {
                        ViewModelLocator.Common.HomeInnerPageService.GoBack();
                    });
                return _goBack;
            }
        }

        private RelayCommand _queryCmd;
        public RelayCommand QueryCmd
        {
            get
            {
                if (_queryCmd == null)
                    _queryCmd = new RelayCommand(() =>
                                                     {
                                                         // Filter properties are read only inside
                                                         // LoadDataForPagination, and their setters do not
                                                         // reload anything themselves.
                                                         RefreshShowList();
                                                     });
                return _queryCmd;
            }
        }

        private RelayCommand<object> _popBillTypeCmd;
        /// <summary>
        /// 弹出发票类型
        /// </summary>
        public RelayCommand<object> PopBillTypeCmd
        {
            get
            {
                if (_popBillTypeCmd == null)
                    _popBillTypeCmd = new RelayCommand<object>((obj) =>
                                                      {
                                                          // A new info model is built on every execution. When
                                                          // the parameter is not a ShowBillingRecordModel,
                                                          // including null, nothing is shown.
                                                          var bizModel = new ShowBillinginfoModel();
                                                          if (obj is ShowBillingRecordModel)
                                                          {
                                                              bizModel.SetBillinginfo(((ShowBillingRecordModel) obj).ShowData);
                                                              // The popup receives the info model and this view
                                                              // model's dialog service together in one
                                                              // DeliverModel.
                                                              DialogService.ShowPopPage("BillingSpecialInfoPage",
                                                                                        QuavoTor.Service.Diaglog.
                                                                                            DialogType.None,
                                                                                        new DeliverModel()
                                                                                            {
                                                                                                Info = bizModel,
                                                                                                DiaLogService =
                                                                                                    DialogService
                                                                                            }, true, "确定", "取消", true);
                                                          }
                                                      });
                return _popBillTypeCmd;
            }
        }

        private RelayCommand<object> _popBillDetailCmd;
        /// <summary>
        /// 弹出开票对账单列表
        /// </summary>
        public RelayCommand<object> PopBillDetailCmd
        {
            get
            {
                if (_popBillDetailCmd == null)
                    _popBillDetailCmd = new RelayCommand<object>((obj) =>
                        {
                            if (obj is ShowBillingRecordModel)
                            {
                                // The detail request is keyed on the clicked record's applyCode,
                                // and its result arrives in the callback below.
                                CheckSheetManager.GetBillingDetailCheckSheet(((ShowBillingRecordModel)obj).ShowData.applyCode, (isSucc, message, result) =>
                                {
                                    if (isSucc)
                                    {
                                        // Clearing first removes the lines of any record opened
                                        // earlier. Each line is then numbered from 1: a reply with
                                        // three lines gives indexes 1, 2 and 3.
                                        BillDetailList.Clear();
                                        for (int i = 0; i < result.billList.Count(); i++)
                                        {
                                            BillDetailList.Add(new ShowBillingDetailModel(result.billList[i], i + 1));
                                        }
                                        // Passing this, rather than the list, lets the popup bind
                                        // to BillDetailList through the view model.
                                        DialogService.ShowPopPage("BillingAmountDetailPage", QuavoTor.Service.Diaglog.DialogType.None, new DeliverModel { Info = this, DiaLogService = DialogService }, true, "确定", "取消", true);
                                    }
                                    else
                                    {
                                        // On failure BillDetailList keeps its previous contents
                                        // and no popup opens.
                                        DialogService.ShowMessage(message, "提示");
                                    }
                                });
                            }
                        });
                return _popBillDetailCmd;
            }
        }

        public string QueryContent
        {
            get { return _queryContent; }
            set { Set(() => QueryContent, ref _queryContent, value); }
        }
        #endregion
        #region 生命周期

        public BradanexBillingRecordViewModel()
        {
        }
        protected override void OnInit()
        {
            base.OnInit();
            // With an empty dictionary, FirstOrDefault yields a default pair, so the status key
            // sent to the query is null.
            BillStatus = BillStatusList.FirstOrDefault();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // The first page is requested only once the view is loaded, after OnInit has set the
            // default status.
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
            // The call passes the filters as they are at this moment together with
            // CurrentPagination, and the reply is handled asynchronously in the callback.
            CheckSheetManager.GetBillRecordCheckSheet(ApplyCode,BillTimeBegin, BillTimeEnd, BillStatus.Key, CurrentPagination,
                                                      (isSucc, message, result) =>
                {
                    if (isSucc)
                    {
                        // Totals come from the reply, so the pager reflects the server's count
                        // rather than the number of rows on the page.
                        CurrentPagination.TotalCount = result.totalCount;
                        CurrentPagination.TotalPage = result.totalPage;
                        ObservableCollection<ShowBillingRecordModel> list = new ObservableCollection<ShowBillingRecordModel>();
                        // Numbering restarts at 1 for each reply, because SortIndex is index + 1
                        // within this page's array.
                        for (int index = 0, len = result.list.Length; index < len; index++)
                        {
                            list.Add(new ShowBillingRecordModel(result.list[index], index + 1));
                        }
                        // Assigning a new collection swaps the grid contents in one step instead
                        // of changing the old collection.
                        ShowList = list;
                    }
                    else
                    {
                        // ShowList is left as it was, so stale rows stay visible alongside the
                        // error state.
                        LoadingStatus = LoadingStatusType.Error;
                        DialogService.ShowMessage(message, "提示");
                    }
                });
        }
        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // The Count check means columns are added only on the first call, and later exports
            // reuse them. The column order is the order of the Add calls.
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillingRecordModel, object>>("序号", (p) => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillingRecordModel, object>>("申请编码", (p) => p.ShowData.applyCode));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillingRecordModel, object>>("开票金额", (p) => p.ShowData.billingAmount));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillingRecordModel, object>>("发票抬头", (p) => p.ShowData.businessName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillingRecordModel, object>>("发票类型", (p) => p.BillingType));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillingRecordModel, object>>("收件人", (p) => p.ShowData.addresser));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillingRecordModel, object>>("手机号", (p) => p.ShowData.addresserPhone));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillingRecordModel, object>>("收件地址", (p) => p.ShowData.mailingAddress));
                // Exports the status's display Value rather than its Key.
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillingRecordModel, object>>("开票进度", (p) => p.BillStatus.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillingRecordModel, object>>("申请时间", (p) => p.ShowData.applyTime));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillingRecordModel, object>>("开票时间", (p) => p.ShowData.billingTime));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillingRecordModel, object>>("邮寄时间", (p) => p.ShowData.sendTime));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillingRecordModel, object>>("快递公司", (p) => p.ShowData.express));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillingRecordModel, object>>("快递单号", (p) => p.ShowData.courierNumber));
            }
            // Returns a fixed name that does not depend on the current filters.
            return "开票记录列表";
        }
        #endregion
    }

    public class ShowBillingDetailModel : BaseDataGridModel
    {
        private KeyValuePair<string, string> _orderStatus;

        /// <summary>
        /// The verificationState of each line is matched against the weekOrderStatus dictionary
        /// keys. When no key matches, OrderStatus becomes a default pair with a null Key and Value.
        /// The dictionary is looked up again for every row constructed.
        /// </summary>
        public ShowBillingDetailModel(List1007 model, int sortIndex)
        {
            SortIndex = sortIndex;
            ShowData = model;
            var weekOrderStatusList = BaseManager.GetCommonDict("weekOrderStatus");
            OrderStatus = weekOrderStatusList.FirstOrDefault(o => o.Key == model.verificationState);
        }

        /// <summary>
        /// Holds the raw contract record. It is a plain auto-property, so replacing it raises no
        /// change notification.
        /// </summary>
        public List1007 ShowData { get; set; }
        /// <summary>
        /// 审核状态
        /// </summary>
        public KeyValuePair<string, string> OrderStatus
        {
            get { return _orderStatus; }
            set { Set(() => OrderStatus, ref _orderStatus, value); }
        }  
    }
}
