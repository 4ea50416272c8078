/*
 * Backs a page that issues one coupon to chosen recipients: channels, business sites, or either of
 * two recipient groups ("Sr" and "Dst"), over a chosen date range. Turning a visibility flag on
 * opens a slide-in picker page and hands it a fresh DeliverPostBackModel; the picker fills its
 * BackInfo with a list whose items carry IsSelected. The Selected* properties read those lists
 * back as comma-joined ids. The issue command validates dates, targets and count in
 * CheckIssuingCouponParam, then sends everything to CouponManager.IssuingCoupon, and on success
 * navigates back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GalaSoft.MvvmLight.Command;
using WelneTia.Model.Bindable;
using QuavoTor.ViewModel;
using QuavoTor.Logic.Manager;
using WelneTia.Logic.Manager;
using QuavoTor.Common.Utility;

namespace WelneTia.ViewModel
{ 
    /// <summary>
    /// 发放指定优惠券界面viewmodel
    /// </summary>
    public class IssuingCouponViewModel : BaseViewModel
    {
        #region 构造函数
        /// <summary>
        /// Does no setup; OnInit and OnLoaded do it when the page is shown.
        /// </summary>
        public IssuingCouponViewModel()
        { 
        } 
        #endregion

        #region 参数构造
        private RelayCommand _issuingCouponCmd;

        private DateTime? _issuingTimeBegin;

        private DateTime? _issuingTimeEnd;

        private RelayCommand _goBack;

        /// <summary>
        /// 选择渠道商是否显示
        /// </summary>
        private bool _isChannelVisble = false;

        /// <summary>
        /// 选择营业场所是否显示
        /// </summary>
        private bool _isStoreVisble = false;

        /// <summary>
        /// 是否显示二分商
        /// </summary>
        private bool _isDstVisble = false;

        /// <summary>
        /// 是否显示业代
        /// </summary>
        private bool _isSrVisble = false;

        /// <summary>
        /// 选择渠道商数据
        /// </summary>
        private DeliverPostBackModel _ChannelPost;

        /// <summary>
        /// 选择营业场所数据
        /// </summary>
        private DeliverPostBackModel _storePost;

        /// <summary>
        /// 选择营业代数据（显示选择了优惠券的业代）
        /// </summary>
        private DeliverPostBackModel _srList;

        /// <summary>
        /// 选择二分商数据
        /// </summary>
        private DeliverPostBackModel _dstList;

        /// <summary>
        /// 优惠券信息
        /// </summary>
        private ShowCouponModel _showCoupon;
        /// <summary>
        /// 发放优惠券个数
        /// </summary>
        private string _issueNum;
        #endregion

        #region 属性
        /// <summary>
        /// True only when BaseManager.IsDst is false.
        /// </summary>
        public bool IsShowDstRadio
        {
            get {
                return !BaseManager.IsDst;
            }
        }

        /// <summary>
        /// 选择渠道商是否显示
        /// </summary>
        public bool IsChannelVisble
        {
            get { return _isChannelVisble; }
            // The picker opens before the backing field changes, so ChannelPost is already a
            // fresh, empty model when bindings see the flag turn true. Setting false opens nothing
            // and keeps the last picker result.
            set
            {
                if (value)
                    OnChannelSelected();
                Set(() => IsChannelVisble, ref _isChannelVisble, value);
            }
        }

        /// <summary>
        /// 选择营业场所是否显示
        /// </summary>
        public bool IsStoreVisble
        {
            get { return _isStoreVisble; }
            // Same order as IsChannelVisble: a true value replaces StorePost and opens the site
            // picker before the flag is stored.
            set
            {
                if (value)
                    OnStoreSelected();
                Set(() => IsStoreVisble, ref _isStoreVisble, value);
            }
        }

        /// <summary>
        /// 是否显示二分商
        /// </summary>
        public bool IsDstVisble
        {
            get { return _isDstVisble; }
            // Also raises IsShowIssueNum, because that property has no setter and would not notify
            // on its own.
            set
            {
                if (value)
                    OnDstSelected();
                Set(() => IsDstVisble, ref _isDstVisble, value);
                RaisePropertyChanged("IsShowIssueNum");
            }
        }

        /// <summary>
        /// 是否显示业代
        /// </summary>
        public bool IsSrVisble
        {
            get { return _isSrVisble; }
            // Opens the Sr picker on true and, like IsDstVisble, re-raises IsShowIssueNum.
            set
            {
                if (value)
                    OnSrSelected();
                Set(() => IsSrVisble, ref _isSrVisble, value);
                RaisePropertyChanged("IsShowIssueNum");
            }
        }
        /// <summary>
        /// 是否显示发放优惠券个数
        /// </summary>
        public bool IsShowIssueNum
        {
            // The count field is shown only for the Sr and Dst targets, matching the count
            // requirement in CheckIssuingCouponParam.
            get { return IsDstVisble || IsSrVisble; }
        }

        /// <summary>
        /// 选择渠道商数据
        /// </summary>
        public DeliverPostBackModel ChannelPost
        {
            get { return _ChannelPost; }
            set
            {
                Set(() => ChannelPost, ref _ChannelPost, value);
            }
        }

        /// <summary>
        /// 选择营业场所数据
        /// </summary>
        public DeliverPostBackModel StorePost
        {
            get { return _storePost; }
            set
            {
                Set(() => StorePost, ref _storePost, value);
            }
        }


        /// <summary>
        /// 选择营业代数据（显示选择了优惠券的业代）
        /// </summary>
        public DeliverPostBackModel SrList
        {
            get { return _srList; }
            set
            {
                Set(() => SrList, ref _srList, value);
            }
        }


        /// <summary>
        /// 选择二分商数据
        /// </summary>
        public DeliverPostBackModel DstList
        {
            get { return _dstList; }
            set
            {
                Set(() => DstList, ref _dstList, value);
            }
        }

        /// <summary>
        /// 优惠券数据
        /// </summary>
        public ShowCouponModel ShowCoupon
        {
            get { return _showCoupon; }
            set
            {
                Set(() => ShowCoupon, ref _showCoupon, value);
            }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public string IssuingTimeBeginString
        {
            // Gives an empty string when no date is chosen; CheckIssuingCouponParam treats an
            // empty string as "no date".
            get
            {
                if (!IssuingTimeBegin.HasValue)
                {
                    return string.Empty;
                }
                // Only the date part is kept, formatted as four-digit year, month and day joined
                // by dashes; the time of day is dropped.
                return string.Format("{0:yyyy-MM-dd}", IssuingTimeBegin);
            }
        }


        /// <summary>
        /// 结束时间
        /// </summary>
        public string IssuingTimeEndString
        {
            get
            {
                if (!IssuingTimeEnd.HasValue)
                {
                    return string.Empty;
                }
                return string.Format("{0:yyyy-MM-dd}", IssuingTimeEnd);
            }
        }

        /// <summary>
        /// 所选营业场所id
        /// </summary>
        public string SelectedStores
        {
            // Gives an empty string when StorePost or its BackInfo is null, or when BackInfo is
            // not a list of ShowStoreModel.
            get
            {
                if (this.StorePost != null && this.StorePost.BackInfo != null && this.StorePost.BackInfo is IList<ShowStoreModel>)
                {
                    StringBuilder stIds = new StringBuilder();
                    // Only items with IsSelected set are kept, in list order. If the kept items
                    // have customerId 12 and 15, the result is "12,15"; if none are selected, the
                    // result is "".
                    ShowStoreModel[] stores = (this.StorePost.BackInfo as IList<ShowStoreModel>).Where(p => p.IsSelected).ToArray();
                    int objCount = stores.Length;
                    for (int i = 0; i < objCount; i++)
                    {
                        stIds.Append(stores[i].Info.customerId);
                        if (i < objCount - 1)
                            stIds.Append(",");
                    }
                    // The comma is appended only between items, so there is no trailing comma.
                    return stIds.ToString();
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// 所选渠道商id
        /// </summary>
        public string SelectedChannels
        {
            get
            {
                if (this.ChannelPost != null && this.ChannelPost.BackInfo != null && this.ChannelPost.BackInfo is IList<ShowChannelModel>)
                {
                    StringBuilder channelIds = new StringBuilder();
                    // Joins pricetypeId, not a customer id, from each selected channel, with the
                    // same comma rule as SelectedStores.
                    ShowChannelModel[] channels = (this.ChannelPost.BackInfo as IList<ShowChannelModel>).Where(p => p.IsSelected).ToArray();
                    int objCount = channels.Length;
                    for (int i = 0; i < objCount; i++)
                    {
                        channelIds.Append(channels[i].Info.pricetypeId);
                        if (i < objCount - 1)
                            channelIds.Append(",");
                    }
                    return channelIds.ToString();
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// 所选业代id
        /// </summary>
        public string SelectedSrs
        {
            get
            {
                if (this.SrList != null && this.SrList.BackInfo != null && SrList.BackInfo is IList<ShowSrModel>)
                {
                    StringBuilder srIds = new StringBuilder();
                    // Sr items take their id from SrCouponData.busCustomerId.
                    ShowSrModel[] srs = (this.SrList.BackInfo as IList<ShowSrModel>).Where(p => p.IsSelected).ToArray();
                    int objCount = srs.Length;
                    for (int i = 0; i < objCount; i++)
                    {
                        srIds.Append(srs[i].SrCouponData.busCustomerId);
                        if (i < objCount - 1)
                            srIds.Append(",");
                    }
                    return srIds.ToString();
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// 所选二分商id
        /// </summary>
        public string SelectedDsts
        {
            get
            {
                if (this.DstList != null && this.DstList.BackInfo != null && DstList.BackInfo is IList<ShowDstModel>)
                {
                    StringBuilder dstIds = new StringBuilder();
                    // Dst items take their id from DstCouponData.dstCustomerId.
                    ShowDstModel[] dsts = (this.DstList.BackInfo as IList<ShowDstModel>).Where(p => p.IsSelected).ToArray();
                    int objCount = dsts.Length;
                    for (int i = 0; i < objCount; i++)
                    {
                        dstIds.Append(dsts[i].DstCouponData.dstCustomerId);
                        if (i < objCount - 1)
                            dstIds.Append(",");
                    }
                    return dstIds.ToString();
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// 发放开始时间
        /// </summary>
        public DateTime? IssuingTimeBegin
        {
            get
            {
                return _issuingTimeBegin;
            }
            set
            {
                Set(() => IssuingTimeBegin, ref _issuingTimeBegin, value);                
            }
        }

        /// <summary>
        /// 发放结束时间
        /// </summary>
        public DateTime? IssuingTimeEnd
        {
            get
            {
                return _issuingTimeEnd;
            }
            set
            {
                Set(() => IssuingTimeEnd, ref _issuingTimeEnd, value);                
            }
        }
        /// <summary>
        /// 发放优惠券个数
        /// </summary>
        public string IssueNum
        {
            get
            {
                return _issueNum;
            }
            set
            {
                Set(() => IssueNum, ref _issueNum, value);
            }
        }
        /// <summary>
        /// 发放优惠券
        /// </summary>
        public RelayCommand IssuingCouponCmd
        {
            get
            {
                // Built on first read and cached, so every binding gets the same command instance.
                return _issuingCouponCmd ?? (
                    _issuingCouponCmd = new RelayCommand(
                            () =>
                            {
                                IssuingCoupon();
                            }));
            }
        }

        /// <summary>
        /// 取消操作
        /// </summary>
        public RelayCommand GoBack
        {
            get
            {
                return _goBack ?? (_goBack = new RelayCommand(
                    () =>
                    {
                        // The navigation runs through InvokeOnUI, so it is marshalled to the UI
                        // thread. This matters because the success callback of the issue call also
                        // executes this command.
                        CommonHelper.InvokeOnUI(() => { ViewModelLocator.Common.HomeInnerPageService.GoBack(); });
                    })); ;
            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// 初始化
        /// </summary>
        protected override void OnInit()
        {
            // StorePost and ChannelPost get empty models here, so their Selected* reads are safe
            // before any picker opens. SrList and DstList stay null until their flag is turned on.
            base.OnInit();

            StorePost = new DeliverPostBackModel();
            ChannelPost = new DeliverPostBackModel();
            // ShowCoupon is set only when the navigation context carries a ShowCouponModel.
            // IssuingCoupon reads ShowCoupon.CouponId, so it relies on this assignment.
            if (DeliverContext != null && DeliverContext.Info is ShowCouponModel)
                ShowCoupon = DeliverContext.Info as ShowCouponModel;
        }

        /// <summary>
        /// 页面加载后调用方法执行
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            GetCouponInfo();
        }

        /// <summary>
        /// 获取优惠券使用结果
        /// </summary>
        private void GetCouponInfo()
        {
        }

        /// <summary>
        /// 选择渠道商列表
        /// </summary>
        private void OnChannelSelected()
        {
            // A new model replaces the old one, so earlier channel selections are dropped each
            // time the picker is opened.
            ChannelPost = new DeliverPostBackModel();
            //选择渠道商界面
            DialogService.ShowSlidePopPage("SelectChannelListPage", QuavoTor.Service.Diaglog.DialogType.None, ChannelPost, true);
            // Clears the entered count whenever the channel target is picked again.
            IssueNum = null;
        }

        /// <summary>
        /// 选择营业场所
        /// </summary>
        private void OnStoreSelected()
        {
            StorePost = new DeliverPostBackModel();
            //营业场所列表
            DialogService.ShowSlidePopPage("SelectStoreListPage", QuavoTor.Service.Diaglog.DialogType.None, StorePost, true);
            IssueNum = null;
        }

        /// <summary>
        /// 选择业代
        /// </summary>
        private void OnSrSelected()
        {
            // The Sr and Dst models also carry this page's DialogService, which the picker
            // receives through the model.
            SrList = new DeliverPostBackModel() { DiaLogService = DialogService };
            DialogService.ShowSlidePopPage("SelectSrListCouponPage", QuavoTor.Service.Diaglog.DialogType.None, SrList, true);
        }

        /// <summary>
        /// 选择二分商
        /// </summary>
        private void OnDstSelected()
        {
            // As with Sr, the picker gets a fresh model holding the dialog service, and the
            // entered count is cleared.
            DstList = new DeliverPostBackModel() { DiaLogService = DialogService };
            DialogService.ShowSlidePopPage("SelectDstListCouponPage", QuavoTor.Service.Diaglog.DialogType.None, DstList, true);
            IssueNum = null;
        }

        /// <summary>
        /// 对优惠券进行指定员工指定用户进行发放
        /// </summary>
        private void IssuingCoupon()
        {
            // Nothing is sent unless every check passes; a failing check has already shown its own
            // message.
            if (CheckIssuingCouponParam())
            {
                // Only one group of customer ids is sent, tried in this order: sites, then Sr,
                // then Dst. If more than one flag is on, sites win. If no group applies, null is
                // sent.
                string customerIds = null;
                //当选择场所时优先选择场所Id
                if (this.IsStoreVisble && !string.IsNullOrEmpty(this.SelectedStores))
                {
                    customerIds = this.SelectedStores;
                }
                else if (this.IsSrVisble && !string.IsNullOrEmpty(this.SelectedSrs))
                {
                    customerIds = this.SelectedSrs;
                }
                else if (this.IsDstVisble && !string.IsNullOrEmpty(this.SelectedDsts))
                {
                    customerIds = this.SelectedDsts;
                }
                // SelectedChannels is passed whether or not the channel target is visible. The
                // dates are sent as the formatted strings, not as DateTime values.
                CouponManager.IssuingCoupon(this.ShowCoupon.CouponId, SelectedChannels, customerIds, IssueNum,
                    IssuingTimeBeginString,
                    IssuingTimeEndString,
                    (isSucessed, msg, result) =>
                    {
                        // On success the user sees a confirmation and the page goes back. On
                        // failure the message text from the manager is shown and the page stays
                        // open.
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
        }

        /// <summary>
        /// 发放优惠券是必须的参数验证
        /// </summary>
        /// <returns></returns>
        private bool CheckIssuingCouponParam()
        {
            // Checks run in a fixed order: dates first, then targets, then the count. A date or
            // target failure skips the later checks, so only one message is shown for these.
            bool result = true;
            if (string.IsNullOrEmpty(IssuingTimeBeginString) || string.IsNullOrEmpty(IssuingTimeEndString))
            {
                DialogService.ShowMessage("请选择发放时间！", "提示");
                result = false;
            }
            else if (this.IsStoreVisble && string.IsNullOrEmpty(this.SelectedStores) ||
                     this.IsChannelVisble && string.IsNullOrEmpty(this.SelectedChannels) ||
                     this.IsSrVisble && string.IsNullOrEmpty(this.SelectedSrs) ||
                     this.IsDstVisble && string.IsNullOrEmpty(this.SelectedDsts))
            {
                DialogService.ShowMessage("请选择发放对象！", "提示");
                result = false;
            }
            else
            {
                ///判断是否是业代或二分商，不是就不用输入发放张数
                if ((this.IsDstVisble || this.IsSrVisble) && string.IsNullOrEmpty(IssueNum))
                {
                    DialogService.ShowMessage("请输入发放优惠券张数", "提示");
                    result = false;
                }
                else if (!string.IsNullOrEmpty(IssueNum))
                {
                    int issueNum;
                    //判断发放优惠张数
                    if (int.TryParse(IssueNum, out issueNum))
                    {
                        // The allowed range is 1 to 100. For example, 150 fails here and 0 or -3
                        // fails in the next branch.
                        if (issueNum > 100)
                        {
                            DialogService.ShowMessage("每次最多只能发放100张优惠券", "提示");
                            result = false;
                        }
                        else if (issueNum <= 0)
                        {
                            DialogService.ShowMessage("请输入大于0的优惠券张数", "提示");
                            result = false;
                        }

                        // The as casts yield null when a picker was never opened or returned
                        // another list type; the null checks below then skip that group.
                        IList<ShowSrModel> srlist = SrList?.BackInfo as IList<ShowSrModel>;
                        IList<ShowDstModel> dstlist = DstList?.BackInfo as IList<ShowDstModel>;

                        // This runs even after a range failure, so a second message can follow.
                        // Each selected recipient's receiveCount must be at least the count: with
                        // a count of 5, a selected Sr whose receiveCount is 3 fails this check.
                        if ((srlist != null && srlist.Any(p => p.IsSelected && p.SrCouponData.receiveCount < issueNum)) ||
                            (dstlist != null && dstlist.Any(p => p.IsSelected && p.DstCouponData.receiveCount < issueNum)))
                        {
                            DialogService.ShowMessage("每位业代或二分商最多只能有600张优惠券", "提示");
                            result = false;
                        }

                    }
                    else
                    {
                        DialogService.ShowMessage("请输入大于0的优惠券张数", "提示");
                        result = false;
                    }
                }
            }
            // Stays true only if no branch above set it to false.
            return result;
        }
        #endregion
    }
}
