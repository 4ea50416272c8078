/*
 * A billing page view model that loads the user's invoice-application details, lists billing
 * records page by page, and submits an invoice application for the rows the user selects. On load,
 * LoadBillingInfo fetches the details into BillingInfo and, only if that succeeds, calls
 * LoadDataForPagination to fill ShowList and the pagination totals. BillingInfo is shared state:
 * the commands, popup pages and the apply request all read and write the one object. To apply,
 * ApplyBillingCmd copies the selected rows' ids into BillingInfo.Ids and calls ApplyBilling, which
 * asks for confirmation, sends the request and then reloads the list.
 */
using System;
using System.Collections.Generic;
using QuavoTor.Global.Extension;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Service.Navigation;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// Each grid row is a ShowBillingModel; ShowList, CurrentPagination, LoadingStatus and
    /// DialogService are used here but not declared in this class.
    /// </summary>
    public class BradanexBillingManagerViewModel : BaseDataGridViewModel<ShowBillingModel>
    {
        private string _pageTitle;
        private string _queryContent;
        private string _serialNumber;

        public BradanexBillingManagerViewModel()
        {
        }

        private ShowBillinginfoModel _billingInfo;

        /// <summary>
        /// The getter creates the model on first read, and again if it was set to null, so the
        /// commands below can use BillingInfo.Ids, CityList and the other members without a null
        /// check.
        /// </summary>
        public ShowBillinginfoModel BillingInfo
        {
            get
            {
                if (_billingInfo == null)
                {
                    _billingInfo = new ShowBillinginfoModel();
                }

                return _billingInfo;
            }
            set { Set(() => BillingInfo, ref _billingInfo, value); }
        }

        private bool _isShowBillingType;

        /// <summary>
        /// Set by SetBillingTypeCmd and turned into the billingType value "1" or "0" when
        /// ApplyBilling builds its request.
        /// </summary>
        public bool IsShowBillingType
        {
            get { return _isShowBillingType; }
            set { Set(() => IsShowBillingType, ref _isShowBillingType, value); }
        }


        private bool _isCanCheckSpecialBill;

        /// <summary>
        /// Set from the loaded info: true only when the server's billingType is "1".
        /// </summary>
        public bool IsCanCheckSpecialBill
        {
            get { return _isCanCheckSpecialBill; }
            set { Set(() => IsCanCheckSpecialBill, ref _isCanCheckSpecialBill, value); }
        }

        private List<KeyValuePair<string, string>> _billingStatusList;
        /// <summary>
        /// Fetched from the common dictionary under the key "billingStatus" on first read and
        /// cached after that; a later set replaces the cache.
        /// </summary>
        public List<KeyValuePair<string, string>> BillingStatusList
        {
            get
            {
                if (_billingStatusList == null)
                {
                    _billingStatusList = BaseManager.GetCommonDict("billingStatus");
                }
                return _billingStatusList;
            }
            set { Set(() => BillingStatusList, ref _billingStatusList, value); }
        }

        /// <summary>
        /// 页面标题
        /// </summary>
        public string PageTitle
        {
            set { Set(() => PageTitle, ref _pageTitle, value); }
            get { return _pageTitle; }
        }

        /// <summary>
        /// 流水号
        /// </summary>
        public string SerialNumber
        {
            set { Set(() => SerialNumber, ref _serialNumber, value); }
            get { return _serialNumber; }
        }

        /// <summary>
        /// 账单周期
        /// </summary>
        private DateTime? _billTimeBegin;
        /// <summary>
        /// Passed with SerialNumber as a filter to the billing order query in
        /// LoadDataForPagination.
        /// </summary>
        public DateTime? BillTimeBegin
        {
            set { Set(() => BillTimeBegin, ref _billTimeBegin, value); }
            get { return _billTimeBegin; }
        }


        /// <summary>
        /// 查询按钮
        /// </summary>
        private RelayCommand _queryCmd;

        /// <summary>
        /// Created once on first access and reused; running it calls RefreshShowList.
        /// </summary>
        public RelayCommand QueryCmd
        {
            get
            {
                return _queryCmd
                    ?? (_queryCmd = new RelayCommand(
                                          () =>
                                          {
                                              RefreshShowList();
                                          }));
            }
        }

        /// <summary>
        /// 返回
        /// </summary>
        private RelayCommand _goBack ;

        /// <summary>
        /// Goes back through the shared home inner page navigation service rather than this view
        /// model's dialog service.
        /// </summary>
        public RelayCommand GoBack
        {
            get
            {
                return _goBack ?? (_goBack = new RelayCommand(() => { ViewModelLocator.Common.HomeInnerPageService.GoBack(); }));
            }
        }

        /// <summary>
        /// 设置开票类型
        /// </summary>
        private RelayCommand<object> _setBillingTypeCmd;

        public RelayCommand<object> SetBillingTypeCmd
        {
            get
            {
                return _setBillingTypeCmd
                       ?? (_setBillingTypeCmd = new RelayCommand<object>(
                           (obj) =>
                           {
                               // The parameter's text becomes BillingType; for example "1" sets
                               // BillingType "1" and IsShowBillingType true, while "0" sets "0"
                               // and false.
                               if (BillingInfo != null)
                               {
                                   BillingInfo.BillingType = obj.ToString();
                                   if (obj.ToString() == "1")
                                   {
                                       IsShowBillingType = true;
                                   }
                                   else
                                   {
                                       IsShowBillingType = false;
                                   }
                               }
                           }));
            }
        }

        /// <summary>
        /// 显示开票类型
        /// </summary>
        private RelayCommand _showBillingTypeCmd;

        public RelayCommand ShowBillingTypeCmd
        {
            get
            {
                return _showBillingTypeCmd
                       ?? (_showBillingTypeCmd = new RelayCommand(
                           () =>
                           {
                               // Opens the special-invoice popup and hands it the current
                               // BillingInfo with the dialog service.
                               DialogService.ShowPopPage("BillingSpecialInfoPage",
                                   QuavoTor.Service.Diaglog.DialogType.None,
                                   new DeliverModel()
                                   {
                                       DiaLogService = DialogService,
                                       Info = BillingInfo
                                   });
                           }));
            }
        }

        /// <summary>
        /// 编辑默认地址
        /// </summary>
        private RelayCommand<object> _editAddressInfoCmd;

        public RelayCommand<object> EditAddressInfoCmd
        {
            get
            {
                return _editAddressInfoCmd
                       ?? (_editAddressInfoCmd = new RelayCommand<object>(
                           (obj) =>
                           {
                               // Empties the city and county lists and reloads the provinces with
                               // an empty code, so the address picker starts again at province
                               // level.
                               BillingInfo.CityList.Clear();
                               BillingInfo.CountyList.Clear();
                               BillingInfo.GetAllRegionByCode("", RegionType.Province);
                               DialogService.ShowPopPage("BillingAddressInfoPage",
                                   QuavoTor.Service.Diaglog.DialogType.OK,
                                   new DeliverModel()
                                   {
                                       DiaLogService = DialogService,
                                       Info = BillingInfo
                                   }).ContinueWith(arg =>
                                   {
                                       // Runs when the popup's task finishes; MailingArea changes
                                       // only on OK and only when province, city and county are
                                       // all chosen.
                                       if (arg.Result == true)
                                       {
                                           // A key of "-1" or an empty key means no real choice,
                                           // and then MailingArea keeps its old text.
                                           if (BillingInfo.Province.HasValue && BillingInfo.Province.Value.Key != "-1" &&
                                               !string.IsNullOrEmpty(BillingInfo.Province.Value.Key)
                                               && BillingInfo.City.HasValue && BillingInfo.City.Value.Key != "-1" &&
                                               !string.IsNullOrEmpty(BillingInfo.City.Value.Key)
                                               && BillingInfo.County.HasValue && BillingInfo.County.Value.Key != "-1" &&
                                               !string.IsNullOrEmpty(BillingInfo.County.Value.Key)
                                               )
                                           {
                                               // The three region names are joined with no
                                               // separator; for example "A", "B" and "C" give
                                               // "ABC".
                                               BillingInfo.MailingArea = string.Format("{0}{1}{2}",
                                                   BillingInfo.Province.Value.Value,
                                                   BillingInfo.City.Value.Value, BillingInfo.County.Value.Value);
                                           }
                                       }
                                   });

                           }));
            }
        }
        
        /// <summary>
        /// 账单明细
        /// </summary>
        private RelayCommand _billingRecordCmd;

        public RelayCommand BillingRecordCmd
        {
            get
            {
                return _billingRecordCmd
                    ?? (_billingRecordCmd = new RelayCommand(() =>
                                                             {
                                                                 // Opens the billing record page inside the home
                                                                 // frame and passes the dialog service along.
                                                                 ViewModelLocator.Common.HomeInnerPageService.Navigate("BradanexBillingRecordPage",new DeliverModel() {DiaLogService =  DialogService });
                                                             }));
            }
        }

        /// <summary>
        /// 开发票
        /// </summary>
        private RelayCommand<object> _applyBillingCmd;

        public RelayCommand<object> ApplyBillingCmd
        {
            get
            {
                return _applyBillingCmd
                    ?? (_applyBillingCmd = new RelayCommand<object>(
                                          (obj) =>
                                          {
                                              // The Where query is lazy, so the selection is read
                                              // when Count() runs and again in the loop below.
                                              var selectList = ShowList.Where(p => p.IsSelected);
                                              // With no row selected the user is told to pick one,
                                              // and Ids is left untouched.
                                              if (selectList == null || selectList.Count() == 0)
                                              {
                                                  DialogService.ShowMessage("请选中需要开票的账单", "提示");
                                                  return;
                                              }
                                              // Ids is cleared before it is refilled, so the
                                              // request carries only the bid of each row selected
                                              // now.
                                              BillingInfo.Ids.Clear();
                                              foreach (var billing in selectList)
                                              {
                                                  BillingInfo.Ids.Add(billing.ShowData.bid);
                                              }
                                              ApplyBilling();
                                              // ApplyBilling returns as soon as the confirmation
                                              // dialog is shown, so this line runs before the user
                                              // answers; the ids are already in BillingInfo.Ids by
                                              // then.
                                              IsSelectedAll = false;
                                          }
                                      ));
            }
        }

        /// <summary>
        /// 试算核销金额
        /// </summary>
        private RelayCommand _checkBillRecordCmd;

        public RelayCommand CheckBillRecordCmd
        {
            get
            {
                return _checkBillRecordCmd
                    ?? (_checkBillRecordCmd = new RelayCommand(
                                          () =>
                                          {
                                              // With nothing selected, the trial sum covers every
                                              // row in ShowList.
                                              var selectList = ShowList.Where(p => p.IsSelected);
                                              if (selectList == null || selectList.Count() == 0)
                                              {
                                                  selectList = ShowList;
                                              }
                                              double totalAmount = 0;
                                              foreach (var billing in selectList)
                                              {
                                                  double tempAmount = 0;
                                                  // Amounts that cannot be parsed as a double are
                                                  // skipped; for example "10.5", "abc" and "4" give
                                                  // 14.5, stored as "14.5".
                                                  if (double.TryParse(billing.ShowData.serviceAmount, out tempAmount))
                                                  {
                                                      totalAmount += tempAmount;
                                                  }
                                              }
                                              BillingInfo.BillingAmount = totalAmount.ToString();
                                          }
                                      ));
            }
        }

        public string QueryContent
        {
            get { return _queryContent; }
            set { Set(() => QueryContent, ref _queryContent, value); }
        }

        protected override void OnInit()
        {
            base.OnInit();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // LoadBillingInfo starts the list load itself once the info arrives, so the grid is
            // filled only after the info call succeeds.
            LoadBillingInfo();
        }


        /// <summary>
        /// 加载申请开票额信息
        /// </summary>
        public void LoadBillingInfo()
        {
            // The callback fills BillingInfo from the result; on failure it sets the Error status,
            // shows the server message and does not load the list.
            CheckSheetManager.GetBillingInfoCheckSheet(
                 (isSucc, message, result) =>
                 {
                     if (isSucc)
                     {
                         BillingInfo.SetBillinginfo(result);
                         IsCanCheckSpecialBill = result.billingType == "1";

                         LoadDataForPagination();
                         LoadingStatus = LoadingStatusType.Loaded;
                     }
                     else
                     {
                         LoadingStatus = LoadingStatusType.Error;
                         DialogService.ShowMessage(message, "提示");
                     }
                 }
                );
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();

            // The query uses the current SerialNumber, BillTimeBegin and CurrentPagination, so a
            // query or page change reads whatever is set at that moment.
            CheckSheetManager.GetBillingOrderCheckSheet(
                SerialNumber,BillTimeBegin,
                    CurrentPagination,
                    (isSucc, message, result) =>
                    {
                        if (isSucc)
                        {
                            // The total count and page count come from the server for each page
                            // that loads.
                            CurrentPagination.TotalCount = result.totalCount;
                            CurrentPagination.TotalPage = result.totalPage;

                            ObservableCollection<ShowBillingModel> newList = new ObservableCollection<ShowBillingModel>();
                            // The old rows are cleared before the new collection is assigned, so a
                            // reply with no list leaves the grid empty.
                            ShowList.Clear();

                            if (result.list != null)
                            {
                                // Each successful load with a list replaces BillingAmount with the
                                // server's invoiceAmount, overwriting any trial sum from
                                // CheckBillRecordCmd.
                                BillingInfo.BillingAmount = result.invoiceAmount;
                                int length = result.list.Length;
                                for (int i = 0; i < length; i++)
                                {
                                    // The second argument is i + 1, a 1-based position within this
                                    // page; the first row on every page gets 1.
                                    newList.Add(new ShowBillingModel(result.list[i], i + 1));
                                }

                                ShowList = newList;
                            }
                            else
                            {
                                // LoadingStatus is set to Loaded here only when the reply has no
                                // list.
                                LoadingStatus = LoadingStatusType.Loaded;
                            }
                        }
                        else
                        {
                            LoadingStatus = LoadingStatusType.Error;
                            DialogService.ShowMessage(message, "提示");
                        }
                    }
                );
        }

        /// <summary>
        /// 申请开票
        /// </summary>
        public void ApplyBilling()
        {
            // The request is built only when the user confirms, and it reads the BillingInfo
            // fields at that moment, including any address edits.
            DialogService.ShowMessageOkCancel("每月只能申请一次开票，次月10 - 15号出票，请确认是否继续申请！", "提示","确认","取消").ContinueWith(
                (t) =>
                {
                    if (t.Result == true)
                    {
                        // billingType comes from IsShowBillingType, not from
                        // BillingInfo.BillingType; ids carries the list that ApplyBillingCmd
                        // filled.
                        CheckSheetManager.ApplyBillingCheckSheet(
                            new S1004BillingApply()
                            {
                                billingAmount = BillingInfo.BillingAmount,
                                addresser = BillingInfo.Addresser,
                                addresserPhone = BillingInfo.AddresserPhone,
                                mailingArea = BillingInfo.MailingArea,
                                mailingAddress = BillingInfo.MailingAddress,
                                regionCode = BillingInfo.RegionCode,
                                billingItem = BillingInfo.BillingItem,
                                billingType = (IsShowBillingType ? "1":"0"),
                                auditId = BillingInfo.AuditId,
                                ids = BillingInfo.Ids
                            },
                            (isSucc, message, result) =>
                            {
                                if (isSucc)
                                {
                                    DialogService.ShowMessage("申请开票成功！", "提示");
                                    // After a successful application the current page reloads, and
                                    // that reload also resets BillingAmount from the server.
                                    LoadDataForPagination();
                                }
                                else
                                {
                                    LoadingStatus = LoadingStatusType.Error;
                                    DialogService.ShowMessage(message, "提示");
                                }
                            }
                            );
                    }
                }
                );
            
        }

        /// <summary>
        /// 依据条件进行模糊查询
        /// </summary>
        private void QueryByCondition()
        {
            // Works on the rows already loaded in ShowList; nothing is fetched from the server.
            ObservableCollection<ShowBillingModel> tempData = ShowList;

            if (tempData == null) return;

            tempData.ForEach(s =>
            {
                // Every row is shown only when both filters are empty; if either BillTimeBegin or
                // SerialNumber is set, every row is hidden.
                if (!BillTimeBegin.HasValue && string.IsNullOrEmpty(SerialNumber))
                    s.Visible = true;
                else
                    s.Visible = false;
            });

            // The pagination counts are set to the full row count on a single page; VisibleCount
            // also counts every row, not only the visible ones.
            CurrentPagination.TotalCount = ShowList.Count;
            CurrentPagination.VisibleCount = tempData.Count();
            CurrentPagination.TotalPage = 1;
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // Columns are added only while the mapping is empty, so repeated exports do not add
            // duplicate columns; they appear in the order listed.
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillingModel, object>>("序号", p => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillingModel, object>>("流水号", p => p.ShowData.serialNumber));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillingModel, object>>("账单状态", p => p.OrderStatus.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillingModel, object>>("账单周期", p => p.ShowData.billingCycle));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillingModel, object>>("服务总金额", p => p.ShowData.serviceAmount));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillingModel, object>>("核销时间", p => p.ShowData.verificationTime));
            }
            // The returned text is the title for the exported billing summary list.
            return "惠下单收费服务对账单汇总列表";
        }
    }
}
