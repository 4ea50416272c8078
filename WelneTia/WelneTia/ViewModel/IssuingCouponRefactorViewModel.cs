/*
 * View model for a coupon-issuing page. On load it fetches details for the comma-separated coupon
 * ids passed in through DeliverContext, and it fills BaseManager.FullStoreList if that cached list
 * is still null. Setting one of the four visibility flags to true opens a slide-up picker bound to
 * a fresh DeliverPostBackModel, and the Selected* getters read the picks back from its BackInfo.
 * IssuingCouponCmd runs CheckIssuingCouponParam, fills FilterData with a send role, customer ids,
 * phones and coupon ids, and then calls CouponManager.IssuingCoupon. After a successful issue it
 * navigates back.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using WelneTia.Model.Bindable;
using WelneTia.Logic.Manager;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Service.Diaglog;
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 发放优惠券重构
    /// </summary>
    public class IssuingCouponRefactorViewModel : BaseViewModel
    {
        public IssuingCouponRefactorViewModel()
        {
            if (IsInDesignMode) return;
        }
        /// <summary>
        /// Both commands are created on first access and then reused for the life of the view
        /// model.
        /// </summary>
        private RelayCommand _issuingCouponCmd;
        private RelayCommand _goBack;
        /// <summary>
        /// 优惠券id
        /// </summary>
        private string _couponIds;
        /// <summary>
        /// IssuingCoupon sets this flag before validating. It is cleared when validation fails or
        /// when the CouponManager callback arrives, so a second tap while a request is pending does
        /// nothing.
        /// </summary>
        private bool _issuingCoupon; //等待返回值
        /// <summary>
        /// Holds the request. The page supplies the dates and IssueNum, and IssuingCoupon adds
        /// SendRole, CustomerIds, Phones and CouponIds just before sending.
        /// </summary>
        public ShowIssuingCouponFilterModel _filterData;
        /// <summary>
        /// 筛选数据
        /// </summary>
        public ShowIssuingCouponFilterModel FilterData
        {
            get { return _filterData; }
            set { Set(() => FilterData, ref _filterData, value); }
        }
        /// <summary>
        /// IssuingCoupon tests these flags in the order channel, store, Sr, Dst. Only the first
        /// flag that is set and has a non-empty selection decides the recipients.
        /// </summary>
        private bool _isChannelVisble;
        private bool _isStoreVisble;
        private bool _isDstVisble;
        private bool _isSrVisble;
        /// <summary>
        /// Each picker gets a new instance every time it opens, so earlier picks are dropped.
        /// SrList and DstList stay null until their picker first opens, and the Selected* getters
        /// allow for that with null-conditional access.
        /// </summary>
        private DeliverPostBackModel _ChannelPost;
        private DeliverPostBackModel _storePost;
        private DeliverPostBackModel _srList;
        private DeliverPostBackModel _dstList;
        private List<ShowCouponRefactorModel> _couponList;

        //控制二分商单选框显示的绑定
        public bool IsShowDstRadio
        {
            get
            {
                //是二分商返回false，不显示二分商单选
                return !BaseManager.IsDst;
            }
        }

        /// <summary>
        /// 渠道可见性
        /// </summary>
        public bool IsChannelVisble
        {
            get { return _isChannelVisble; }
            set
            {
                // The picker opens only on a change to true, and it opens before the flag is
                // stored. Setting the flag to false keeps the old ChannelPost, but IssuingCoupon
                // ignores it while the flag is false.
                if (value)
                {
                    OnChannelSelected();
                }
                Set(() => IsChannelVisble, ref _isChannelVisble, value);
            }
        }

        /// <summary>
        /// 门店可见性
        /// </summary>
        public bool IsStoreVisble
        {
            get { return _isStoreVisble; }
            set
            {
                if (value)
                {
                    OnStoreSelected();
                }
                Set(() => IsStoreVisble, ref _isStoreVisble, value);
            }
        }

        /// <summary>
        /// 二分商可见性
        /// </summary>
        public bool IsDstVisble
        {
            get { return _isDstVisble; }

            set
            {
                if (value)
                {
                    OnDstSelected();
                }
                Set(() => IsDstVisble, ref _isDstVisble, value);
                // IsShowIssueNum depends only on the Dst and Sr flags, so only these two setters
                // raise its change notification.
                RaisePropertyChanged(() => IsShowIssueNum);
            }
        }

        /// <summary>
        /// 业代可见性
        /// </summary>
        public bool IsSrVisble
        {
            get { return _isSrVisble; }
            set
            {
                if (value)
                {
                    OnSrSelected();
                }
                Set(() => IsSrVisble, ref _isSrVisble, value);
                RaisePropertyChanged(() => IsShowIssueNum);
            }
        }

        /// <summary>
        /// 是否为二分商模式下显示优惠券张数
        /// </summary>
        public bool IsShowIssueNum
        {
            get
            {
                return IsDstVisble || IsSrVisble;
            }
        }

        /// <summary>
        /// 渠道的数据
        /// </summary>
        public DeliverPostBackModel ChannelPost
        {
            get { return _ChannelPost; }
            set { Set(() => ChannelPost, ref _ChannelPost, value); }
        }

        /// <summary>
        /// 渠道门店的数据
        /// </summary>
        public DeliverPostBackModel StorePost
        {
            get { return _storePost; }
            set { Set(() => StorePost, ref _storePost, value); }
        }

        /// <summary>
        /// 业代数据
        /// </summary>
        public DeliverPostBackModel SrList
        {
            get { return _srList; }
            set { Set(() => SrList, ref _srList, value); }
        }

        /// <summary>
        /// 二分商数据
        /// </summary>
        public DeliverPostBackModel DstList
        {
            get { return _dstList; }
            set { Set(() => DstList, ref _dstList, value); }
        }

        /// <summary>
        /// 优惠券列表
        /// </summary>
        public List<ShowCouponRefactorModel> CouponList
        {
            get { return _couponList; }
            set { Set(() => CouponList, ref _couponList, value); }
        }


        /// <summary>
        /// 选中的门店
        /// </summary>
        public List<Tuple<string, string>> SelectedStores
        {
            get
            {
                // The list is rebuilt on every get. It is empty while StorePost is null or
                // BackInfo is not an IList<ShowStoreModel>, for example before the picker returns
                // anything. Each tuple holds the customerId and the salerMobile.
                if (StorePost?.BackInfo is IList<ShowStoreModel>)
                {
                    var stores = new List<Tuple<string, string>>();
                    var list = (((StorePost.BackInfo as IList<ShowStoreModel>)).Where(p => p.IsSelected)).ToArray();
                    for (int i = 0, count = list.Length; i < count; i++)
                    {
                        stores.Add(new Tuple<string, string>(list[i].Info.customerId, list[i].Info.salerMobile));
                    }
                    return stores;
                }
                return new List<Tuple<string, string>>();
            }
        }

        /// <summary>
        /// 选中的渠道
        /// </summary>
        public List<string> SelectedChannels
        {
            get
            {
                // Only the pricetypeId values are returned. IssuingCoupon turns them into stores
                // by matching them against BaseManager.FullStoreList.
                if (ChannelPost?.BackInfo is IList<ShowChannelModel>)
                {
                    var channels = new List<string>();
                    var list = ((ChannelPost.BackInfo as IList<ShowChannelModel>).Where(p => p.IsSelected)).ToArray();
                    for (int i = 0, count = list.Length; i < count; i++)
                    {
                        channels.Add(list[i].Info.pricetypeId);
                    }
                    return channels;
                }
                return new List<string>();
            }
        }

        /// <summary>
        /// 选中的业代
        /// </summary>
        public List<Tuple<string, string>> SelectedSrs
        {
            get
            {
                // Each tuple pairs busCustomerId with mobile. The list is empty while SrList is
                // null or holds no IList<ShowSrModel>.
                if (SrList?.BackInfo is IList<ShowSrModel>)
                {
                    var srs = new List<Tuple<string, string>>();
                    var list = ((SrList.BackInfo as IList<ShowSrModel>).Where(p => p.IsSelected)).ToArray();
                    for (int i = 0, count = list.Length; i < count; i++)
                    {
                        srs.Add(new Tuple<string, string>(list[i].SrCouponData.busCustomerId, list[i].SrCouponData.mobile));
                    }
                    return srs;
                }
                return new List<Tuple<string, string>>();
            }
        }

        /// <summary>
        /// 选中的二分商
        /// </summary>
        public List<Tuple<string, string>> SelectedDsts
        {
            get
            {
                // Each tuple pairs dstCustomerId with mobile. The list is empty while DstList is
                // null or holds no IList<ShowDstModel>.
                if (DstList?.BackInfo is IList<ShowDstModel>)
                {
                    var dsts = new List<Tuple<string, string>>();
                    var list = ((DstList.BackInfo as IList<ShowDstModel>).Where(p => p.IsSelected)).ToArray();
                    for (int i = 0, count = list.Length; i < count; i++)
                    {
                        dsts.Add(new Tuple<string, string>(list[i].DstCouponData.dstCustomerId, list[i].DstCouponData.mobile));
                    }
                    return dsts;
                }
                return new List<Tuple<string, string>>();
            }
        }

        /// <summary>
        /// 发放优惠券
        /// </summary>
        public RelayCommand IssuingCouponCmd => _issuingCouponCmd ?? (_issuingCouponCmd = new RelayCommand(() =>
                                                {
                                                    // No canExecute delegate is given, so the command is
                                                    // always enabled. Repeated taps are held back only
                                                    // by the _issuingCoupon flag.
                                                    IssuingCoupon();
                                                }));

        /// <summary>
        /// 返回
        /// </summary>
        public RelayCommand GoBack => _goBack ?? (_goBack = new RelayCommand(() =>
                                                {
                                                    // GoBack is also executed from the CouponManager
                                                    // callback in IssuingCoupon, so the navigation is
                                                    // wrapped in InvokeOnUI.
                                                    CommonHelper.InvokeOnUI(() =>
                                                    {
                                                        ViewModelLocator.Common.HomeInnerPageService.GoBack();
                                                    });
                                                }));

        protected override void OnInit()
        {
            base.OnInit();
            // Fresh post-back models and an empty CouponList let the Selected* getters and
            // CheckIssuingCouponParam run before any picker or coupon request has returned.
            StorePost = new DeliverPostBackModel();
            ChannelPost = new DeliverPostBackModel();
            CouponList = new List<ShowCouponRefactorModel>();
            FilterData = new ShowIssuingCouponFilterModel();

            if (DeliverContext?.Info != null)
            {
                // Info is expected to be the coupon ids joined by commas, such as "12,34", which
                // GetCouponInfo later splits. If Info is null, _couponIds stays null and nothing
                // is fetched.
                _couponIds = DeliverContext.Info.ToString();
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // This runs on every load, so coming back to the page fetches the coupons again.
            GetCouponInfo();

        }

        /// <summary>
        /// 获取优惠券信息
        /// </summary>
        private void GetCouponInfo()
        {
            // With no coupon ids, neither request is made. CouponList stays empty, and
            // CheckIssuingCouponParam then rejects issuing.
            if (!string.IsNullOrEmpty(_couponIds))
            {
                // The split does no trimming, so "12,34" becomes "12" and "34", and a trailing
                // comma adds an empty id.
                CouponManager.GetCouponsInfo(_couponIds.Split(',').ToList(), (isSuc, errorMsg, result) =>
                 {
                     if (isSuc)
                     {
                         if (result != null)
                         {
                             // This local shadows the field. The built list is assigned through
                             // the CouponList property so that the page receives a change
                             // notification.
                             var _couponList = new List<ShowCouponRefactorModel>();
                             for (int i = 0; i < result.Count; i++)
                             {
                                 // The second argument is a 1-based position, so the first coupon
                                 // in result gets 1.
                                 var va = new ShowCouponRefactorModel(result[i], i + 1, true);
                                 _couponList.Add(va);
                                 va.InitVisbleCouponType();//优惠券
                             }
                             CouponList = _couponList;
                         }
                         else
                         {
                             DialogService.ShowMessage("优惠券数据异常", "提示");
                         }
                     }
                     else
                     {
                         DialogService.ShowMessage(errorMsg, "提示");
                     }
                 });
                // The store list request starts right after the coupon request without waiting for
                // it. The result is cached in BaseManager, so it is fetched only while that shared
                // list is null.
                if (BaseManager.FullStoreList == null)
                {
                    StoreManager.GetStoreList(null, ((JData, msg, IsSucess) =>
                    {
                        try
                        {
                            if (IsSucess)
                            {
                                var i = 0;
                                // The captured counter gives 1-based SortIndex values, so three
                                // stores get 1, 2 and 3. Each store starts with empty channel and
                                // employee lists.
                                var storelist = JData.list?.Select(r => new ShowStoreModel(r, new List<Channel>(), new List<Employee>()) { SortIndex = ++i }).ToList();
                                // A null or empty result is not cached, so FullStoreList stays
                                // null and the next load tries again.
                                if (storelist != null && storelist.Count > 0)
                                {
                                    BaseManager.FullStoreList = storelist;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors are logged and swallowed. FullStoreList then stays null, and
                            // issuing by channel fails the store check in CheckIssuingCouponParam.
                            Logger.Log(LogType.Exception, "LoadStoreList Error:", ex);
                        }
                    }));
                }

            }

        }

        /// <summary>
        /// 选择渠道
        /// </summary>
        private void OnChannelSelected()
        {
            ChannelPost = new DeliverPostBackModel();
            DialogService.ShowSlidePopPage("SelectChannelListPage", DialogType.None, ChannelPost, true);
            // Opening the channel, store or Dst picker resets the issue count to "1".
            FilterData.IssueNum = "1";
        }

        /// <summary>
        /// 选择门店
        /// </summary>
        private void OnStoreSelected()
        {
            StorePost = new DeliverPostBackModel();
            DialogService.ShowSlidePopPage("SelectStoreListPage", DialogType.None, StorePost, true);
            FilterData.IssueNum = "1";
        }

        /// <summary>
        /// 选择业代
        /// </summary>
        private void OnSrSelected()
        {
            // The Sr and Dst post-back models also carry the DialogService, which the channel and
            // store models are not given.
            SrList = new DeliverPostBackModel()
            {
                DiaLogService = DialogService
            };
            DialogService.ShowSlidePopPage("SelectSrListCouponPage", DialogType.None, SrList, true);
        }

        /// <summary>
        /// 选择二分商
        /// </summary>
        private void OnDstSelected()
        {
            DstList = new DeliverPostBackModel()
            {
                DiaLogService = DialogService
            };
            DialogService.ShowSlidePopPage("SelectDstListCouponPage", DialogType.None, DstList, true);
            FilterData.IssueNum = "1";
        }

        /// <summary>
        /// 发放优惠券
        /// </summary>
        private void IssuingCoupon()
        {
            // Reentry guard. While a request is in flight, further calls return at once.
            if (_issuingCoupon == true) return;
            _issuingCoupon = true;
            if (!CheckIssuingCouponParam())
            {
                _issuingCoupon = false;
                return;
            }
            if (IsChannelVisble && SelectedChannels.Count > 0)
            {
                FilterData.SendRole = (int)DataSource.Gui.dealers;
                // This is a deferred query, so it runs once for the ids and once for the phones.
                // Both lists come out in the same store order, so index n in CustomerIds matches
                // index n in Phones. For example, with channel "A" chosen and stores priced A, B
                // and A, both A stores are sent.
                var valList = BaseManager.FullStoreList?.Where(s => SelectedChannels.Contains(s.Info.pricetypeId));
                FilterData.CustomerIds = valList?.Select(s => s.Info.customerId).ToList();
                FilterData.Phones = valList?.Select(s => s.Info.salerMobile).ToList();
            }
            else if (IsStoreVisble && SelectedStores.Count > 0)
            {
                FilterData.SendRole = (int)DataSource.Gui.dealers;
                // Stores, Srs and Dsts are sent as they were picked. Item1 becomes the customer id
                // and Item2 the phone.
                FilterData.CustomerIds = SelectedStores.Select(s => s.Item1).ToList();
                FilterData.Phones = SelectedStores.Select(s => s.Item2).ToList();
            }
            else if (IsSrVisble && SelectedSrs.Count > 0)
            {
                FilterData.SendRole = (int)DataSource.Gui.sales; //业代
                FilterData.CustomerIds = SelectedSrs.Select(s => s.Item1).ToList();
                FilterData.Phones = SelectedSrs.Select(s => s.Item2).ToList();
            }
            else if (IsDstVisble && SelectedDsts.Count > 0)
            {
                FilterData.SendRole = (int)DataSource.Gui.provider; //二分商
                FilterData.CustomerIds = SelectedDsts.Select(s => s.Item1).ToList();
                FilterData.Phones = SelectedDsts.Select(s => s.Item2).ToList();
            }
            // Every coupon loaded in GetCouponInfo is issued, not just a subset.
            FilterData.CouponIds = CouponList.Select(c => c.CouponId).ToList();
            CouponManager.IssuingCoupon(FilterData, (isSucessed, msg, result) =>
            {
                // The flag is cleared before the result message is shown, so a failed request can
                // be retried at once.
                _issuingCoupon = false;
                if (isSucessed)
                {
                    DialogService.ShowMessage("发放优惠券成功！", "提示");
                    GoBack.Execute(null);
                }
                else
                {
                    DialogService.ShowMessage(msg, "提示");
                }
            });
        }

        /// <summary>
        ///检查发放的优惠券参数
        /// </summary>
        /// <returns></returns>
        private bool CheckIssuingCouponParam()
        {
            bool result = true;
            // The value is true when no recipient kind is chosen, and it then triggers the
            // recipient message.
            var isAdmin = !IsStoreVisble && !IsChannelVisble && !IsSrVisble && !IsDstVisble;
            //检查优惠券
            if (CouponList.Count <= 0)
            {
                DialogService.ShowMessage("请重新选择要发放的优惠券！", "提示");
                result = false;
            }
            //检查发放时间
            else if (FilterData.StartDate == null || FilterData.EndDate == null)
            {
                DialogService.ShowMessage("请选择发放时间！", "提示");
                result = false;
            }
            else if (FilterData.StartDate != null && FilterData.EndDate != null)
            {
                // The issue window must sit inside every coupon's validity, with StartDate not
                // before ValidityDateStart and EndDate not after ValidityDateEnd. A coupon valid
                // from day 1 to day 30 accepts day 5 to day 20 but rejects day 5 to day 31. The
                // loop stops at the first coupon that fails.
                foreach (var item in CouponList)
                {
                    if (FilterData.StartDate < item.ValidityDateStart || FilterData.EndDate > item.ValidityDateEnd)
                    {
                        DialogService.ShowMessage("优惠券起始时间不能小于模板有效起始日期 且 优惠券截止日期不能大于模板截止日期", "提示");
                        result = false;
                        break;
                    }
                }
            }

            //检查接收对象
            if (result)
            {
                // Any kind whose flag is set but whose picker returned nothing fails here, and so
                // does having no kind chosen at all.
                if (isAdmin || (IsStoreVisble && SelectedStores.Count <= 0) || (IsChannelVisble && SelectedChannels.Count <= 0)
                   || (IsSrVisble && SelectedSrs.Count <= 0) || (IsDstVisble && SelectedDsts.Count <= 0))
                {
                    DialogService.ShowMessage("请选择发放对象！", "提示");
                    result = false;
                }
                else
                {
                    if (IsChannelVisble && SelectedChannels.Count > 0)
                    {
                        // Channel issuing needs the cached store list, with at least one store
                        // whose pricetypeId is among the chosen channels. If that is missing, the
                        // method returns at once.
                        if (BaseManager.FullStoreList == null || !BaseManager.FullStoreList.Any(s => SelectedChannels.Contains(s.Info.pricetypeId)))
                        {
                            DialogService.ShowMessage("您选择的渠道没有门店，不能发放优惠券！", "提示");
                            result = false;
                            return result;
                        }
                    }
                    // Sr and Dst issuing require a count. For channel and store issuing, an empty
                    // count skips the count checks below.
                    if (IsDstVisble || IsSrVisble) //二分商模式和业代模式都检查
                    {
                        if (String.IsNullOrEmpty(FilterData.IssueNum))
                        {
                            DialogService.ShowMessage("请输入发放优惠券张数", "提示");
                            result = false;
                        }
                    }
                    //检查发放优惠券张数
                    if (!String.IsNullOrEmpty(FilterData.IssueNum))
                    {
                        if (int.TryParse(FilterData.IssueNum, out int issueNum))
                        {
                            var srList = SrList?.BackInfo as IList<ShowSrModel>;
                            var dstList = DstList?.BackInfo as IList<ShowDstModel>;
                            // The total is the per-coupon count times the number of coupons, so
                            // IssueNum "5" with 3 coupons gives 15. Any selected Sr or Dst whose
                            // receiveCount is below 15 fails the last check. The 100 limit applies
                            // to the per-coupon count, not to the total.
                            int allIssueNum = issueNum * CouponList.Count;
                            if (issueNum > 100)
                            {
                                DialogService.ShowMessage($"每次最多只能发放100张优惠券", "提示");
                                result = false;
                            }
                            else if (allIssueNum <= 0)
                            {
                                // A count of 0 or a negative count gives a total of 0 or less and
                                // lands here.
                                DialogService.ShowMessage("请输入大于0的优惠券张数", "提示");
                                result = false;
                            }
                            else if ((IsSrVisble && srList != null && srList.Any(p => p.IsSelected && p.SrCouponData.receiveCount < allIssueNum)) || (IsDstVisble && dstList != null && dstList.Any(p => p.IsSelected && p.DstCouponData.receiveCount < allIssueNum)))
                            {
                                DialogService.ShowMessage("每位业代或二分商最多只能有600张优惠券", "提示");
                                result = false;
                            }
                        }
                        else
                        {
                            // Text that does not parse as an integer, such as "abc", shows the
                            // same message as a count of zero.
                            DialogService.ShowMessage("请输入大于0的优惠券张数", "提示");
                            result = false;
                        }
                    }
                }
            }
            return result;
        }
    }
}
