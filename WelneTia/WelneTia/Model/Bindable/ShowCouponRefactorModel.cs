/*
 * Holds one coupon template for data binding in three roles: a list row filled from an
 * R9908getTemplateList, a new editor seeded from a coupon type key, and an editor or viewer filled
 * from a BradanexCouponTemplate. User choices live in tri-state flags and two ladder collections.
 * The brand, product, gift and excluded-coupon pickers are slide-up pages that receive a
 * DeliverPostBackModel and leave their selection in its BackInfo, after which FillDetail rebuilds
 * the numbered description. GetCouponTemplateData walks that state in a fixed order and throws on
 * the first invalid value; it turns the message into ErrorMsg and returns null.
 * SetCouponTemplateData runs the reverse mapping through the same setters. InitCouponInfo creates
 * the post models and the activity list that those setters and mappers read, so it has to run
 * before them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using GalaSoft.MvvmLight.Command;
using System.Text.RegularExpressions;
using QuavoTor.Model.Bindable;
using QuavoTor.Logic.Manager;
using System.Collections.ObjectModel;

using QuavoTor;
using QuavoTor.Global.Extension;
using WelneTia.Logic.ApiClient;
using WelneTia.ViewModel;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// Bindable coupon template used both as a list row (from R9908getTemplateList) and as an
    /// editor or viewer (from a type key or a BradanexCouponTemplate). Many setters call FillDetail
    /// or touch the post models, so those models must exist first.
    /// </summary>
    public class ShowCouponRefactorModel : BaseDataGridModel
    {
        #region Ctor
        /// <summary>
        /// Starts a blank editor for the given type key. When the key is not in the couponType
        /// dictionary, FirstOrDefault yields a default pair whose Key is null, and none of the
        /// type-specific branches below applies.
        /// </summary>
        public ShowCouponRefactorModel(string couponType)
        {
            var couponTypeSource = BaseManager.GetLocalCommonDict("couponType");
            CouponType = couponTypeSource.FirstOrDefault(p => p.Key == couponType);

            // This first row is added while IsFullReductionAmount is still null. For type "1",
            // AddCouponLadder therefore puts it in FullReductionPercList as a percent row. For the
            // other handled types it lands in CouponLadderList with the grade enum for that type.
            AddCouponLadder();
            InitCouponInfo();

            // Only type "1" reaches here with the flag true, because InitCouponInfo set it, so it
            // also gets an amount row in CouponLadderList. Trace for "1": one percent row with
            // SortIndex 1 and one amount row with SortIndex 1, one in each list.
            if (IsFullReductionAmount == true)
            {
                AddCouponLadder();
            }
        }

        /// <summary>
        /// Builds a list row from a template list entry, using display fields and dictionary
        /// lookups only. It does not call InitCouponInfo, so BrandPost, ProdPost, CouponPost and
        /// ActivityTypeList stay null for rows built this way.
        /// </summary>
        public ShowCouponRefactorModel(R9908getTemplateList r9908, int sortIndex)
        {
            SortIndex = sortIndex;
            ShowData = r9908;
            CouponId = ShowData.id;
            TemplateName = ShowData.exolian;
            // Each lookup matches the stored code against a local dictionary key, and a code
            // missing from the dictionary leaves a default pair with a null Key. Status and
            // activity type are numeric on the row, hence the ToString before comparing.
            CouponStatus = BaseManager.GetLocalCommonDict("couponValidity").FirstOrDefault(p => p.Key == ShowData.status.ToString());
            CouponType = BaseManager.GetLocalCommonDict("couponType").FirstOrDefault(c => c.Key == ShowData.gradeType);
            ApplyRuleType = BaseManager.GetLocalCommonDict("applyRuleTypeType").FirstOrDefault(a => a.Key == ShowData.applyRuleType);
            DamageType = BaseManager.GetLocalCommonDict("couponDamageType").FirstOrDefault(a => a.Key == ShowData.excludeType);
            ActivityType = BaseManager.GetLocalCommonDict("couponActivityType").FirstOrDefault(a => a.Key == ShowData.belonType.ToString());
            // A status missing from the dictionary gives a null Key, which does not equal "1", so
            // the operation buttons are hidden for that row as well.
            IsOperationVisble = this.CouponStatus.Key == "1"; //是否可以编辑或删除，只有启用状态可以，其他状态都不行
            // Written through Set on the backing field, as the IsAutoGrant setter itself does.
            // Rows without an automate config id keep the default false.
            if (!string.IsNullOrEmpty(ShowData.automateConfigId))
            {
                Set(() => IsAutoGrant, ref _isAutoGrant, true);
            }
            // A null receiveCouponConfigId counts as empty here too, so it also marks the row as
            // the store's own coupon.
            IsRepertoryCoupon = string.IsNullOrEmpty(ShowData.receiveCouponConfigId); // 自己的发放券
        }

        /// <summary>
        /// Builds an editor or a viewer from a stored template. _isReadonly is written to the field
        /// before anything else runs. SetCouponTemplateData reads it to decide whether to copy the
        /// name and dates and passes it to every restored grade row. FillDetail checks it and
        /// leaves the stored description alone when it is set.
        /// </summary>
        public ShowCouponRefactorModel(BradanexCouponTemplate couponTemplate, int sortIndex, bool isReadonly = true)
        {
            SortIndex = sortIndex;
            CouponId = couponTemplate.id.ToString();
            CouponStatus = BaseManager.GetLocalCommonDict("couponValidity").FirstOrDefault(p => p.Key == couponTemplate.status.ToString());
            CouponType = BaseManager.GetLocalCommonDict("couponType").FirstOrDefault(c => c.Key == couponTemplate.bradanexCouponGradePJ.type);
            _isReadonly = isReadonly;

            // InitCouponInfo has to come before SetCouponTemplateData. It creates the post models
            // that the restore code writes to and the ActivityTypeList that the activity lookup
            // searches. For type "1" it also sets IsFullReductionAmount to true, and that lets
            // SetCouponGradeData recompute the amount or percent mode from the stored grades.
            InitCouponInfo();
            SetCouponTemplateData(couponTemplate);
        }

        #endregion Ctor

        #region Fields

        /// <summary>
        /// Placeholder text shown until CouponTimeBegin first gets a value. From then on it holds
        /// that date as yyyy-MM-dd, or null once the date is cleared.
        /// </summary>
        private string _couponBegin = "××××/××/××";
        /// <summary>
        /// Same placeholder rule, driven by CouponTimeEnd.
        /// </summary>
        private string _couponEnd = "××××/××/××";
        private KeyValuePair<string, string> _couponType;
        private KeyValuePair<string, string> _couponStatus;
        private string _errorMsg;
        private DateTime? _couponTimeBegin;
        private DateTime? _couponTimeEnd;
        private DateTime? _validityDateEnd;
        /// <summary>
        /// The plan start defaults to the moment the model is constructed. In this class only the
        /// read-only template path overwrites it, using the stored created time.
        /// </summary>
        private DateTime? _validityDateStart = DateTime.Now;
        /// <summary>
        /// False unless the template constructor is called with true, which is its default. It
        /// stops FillDetail from writing Detail and decides whether SetCouponTemplateData copies
        /// the name and the plan dates.
        /// </summary>
        private bool _isReadonly;

        private R9908getTemplateList _showData;
        /// <summary>
        /// The nullable flags below are tri-state, and null means the user has not chosen yet.
        /// GetCouponTemplateData throws a prompt for IsUseRangeUnlimit, IsOrderDiscount and
        /// IsSuperpositionUse while they are null, and for IsFullReductionAmount when the type is
        /// "1".
        /// </summary>
        private bool? _isFullReductionAmount;
        private bool? _isPartReductionUnladder;
        private bool? _isUseRangeUnlimit;
        private bool _isCheckBrand ;
        private bool _isCheckProduct ;
        private bool? _isOrderDiscount;
        private bool? _isPartPresentUnladder;

        private bool? _isSuperpositionUse;
        private bool _isSuperpositionBradanexCoupon ;

        /// <summary>
        /// Each post model is handed to a selection page. Its Key and Info describe the request,
        /// and the page's result comes back in BackInfo, which the mappers and the description
        /// builders read filtered to IsSelected items.
        /// </summary>
        private DeliverPostBackModel _prodPost;
        private List<ShowProdModel> _prodList;
        private DeliverPostBackModel _couponPost;
        private DeliverPostBackModel _brandPost;

        /// <summary>
        /// CouponLadderList holds the amount rows of type "1" and the rows of every other type.
        /// FullReductionPercList holds only the percent rows of type "1". AddCouponLadder caps each
        /// list at ten rows.
        /// </summary>
        private ObservableCollection<ShowCouponGradeModel> _couponLadderList = new ObservableCollection<ShowCouponGradeModel>();
        private ObservableCollection<ShowCouponGradeModel> _fullReductionPercList = new ObservableCollection<ShowCouponGradeModel>();

        /// <summary>
        /// Each command is created on first access and cached in its field.
        /// </summary>
        private RelayCommand _addLadderCmd;
        private RelayCommand<object> _delLadderCmd;
        private RelayCommand<object> _addGiftCommand;
        private RelayCommand _selectBrandCmd;
        private RelayCommand<object> _selectProductCmd;
        private RelayCommand _selectCantUseCouponCmd;
        private RelayCommand<object> _showPositionCmd;

        private KeyValuePair<string, string> _activityType;


        private List<KeyValuePair<string, string>> _activityTypeList;
        private bool _isAutoFillDetail = true; // 自动生成活动描述
        /// <summary>
        /// Starts true, so a blank editor shows edit and delete. The list-row constructor
        /// recomputes it from the status.
        /// </summary>
        private bool _isOperationVisble = true;

        private bool _isAutoGrant;
        private bool _isRepertoryCoupon;

        private string _couponId;
        private string _title;
        private string _templateName;
        /// <summary> 优惠券码标签 </summary>
        public string PayRuleTitle
        {
            // Compares the text of PayType with "2". The mobile-payment label shows for the
            // default pay type 2, and the general label shows for 1, 3 or any other value.
            get { return PayType.ToString() == "2" ? "移动支付劵" : "支付通用劵"; }
        }

        private int _payType = 2;  //支付规则  1所有适用2移动3非移动

        private string _detail;
        private string _visbleCouponType;
        private string _visblePrice;
        private KeyValuePair<string, string> _applyRuleType;
        private KeyValuePair<string, string> _damageType;
        #endregion Fields

        #region Props
        public R9908getTemplateList ShowData
        {
            get { return _showData; }
            set { Set(() => ShowData, ref _showData, value); }
        }
        /// <summary>
        /// For type "1", chooses between the amount ladder (true) and the percent ladder (false).
        /// The setter has no side effects, so neither ladder collection changes when the flag
        /// flips.
        /// </summary>
        public bool? IsFullReductionAmount
        {
            get { return _isFullReductionAmount; }
            set
            {
                Set(() => IsFullReductionAmount, ref _isFullReductionAmount, value);
            }
        }
        public bool? IsPartReductionUnladder
        {
            get { return _isPartReductionUnladder; }
            set
            {
                Set(() => IsPartReductionUnladder, ref _isPartReductionUnladder, value);
            }
        }
        /// <summary>
        /// Chooses between the whole product range and chosen brands or products. Setting it true
        /// unchecks both pickers, and every assignment regenerates the description. BrandPost and
        /// ProdPost must exist before the true branch runs, since it writes to both.
        /// </summary>
        public bool? IsUseRangeUnlimit
        {
            get { return _isUseRangeUnlimit; }
            set
            {
                Set(() => IsUseRangeUnlimit, ref _isUseRangeUnlimit, value);
                if (value == true)
                {
                    // Setting IsCheckProduct false also clears ProdList, and setting IsCheckBrand
                    // false clears BrandPost.BackInfo a second time. Neither setter re-enters this
                    // one, because they only push this flag to false when they themselves are set
                    // true.
                    IsCheckProduct = IsCheckBrand = false;
                    ProdPost.BackInfo = BrandPost.BackInfo = null;
                }
                FillDetail();
            }
        }
        public bool IsAutoFillDetail
        {
            get { return _isAutoFillDetail; }
            set
            {
                Set(() => IsAutoFillDetail, ref _isAutoFillDetail, value);
                // Turning auto-fill back on rebuilds the text at once. Turning it off leaves the
                // current Detail as it stands.
                FillDetail();
            }
        }

        /// <summary>
        /// Brand and product may both be checked (apply rule 4), but either one excludes the
        /// whole-range option. Checking brand forces IsUseRangeUnlimit to false, which also
        /// rebuilds the description. Unchecking it drops the picked brands.
        /// </summary>
        public bool IsCheckBrand
        {
            get { return _isCheckBrand; }
            set
            {
                Set(() => IsCheckBrand, ref _isCheckBrand, value);

                if (IsCheckBrand)
                {
                    this.IsUseRangeUnlimit = false;
                }
                else
                {
                    BrandPost.BackInfo = null;
                }
            }
        }
        /// <summary>
        /// Same pairing as IsCheckBrand, for products. Unchecking clears ProdList but leaves
        /// ProdPost.BackInfo. GetCouponApplyInfoData and FillApplyInfoDetail read ProdPost.BackInfo
        /// only while this flag is true.
        /// </summary>
        public bool IsCheckProduct
        {
            get { return _isCheckProduct; }
            set
            {
                Set(() => IsCheckProduct, ref _isCheckProduct, value);
                if (IsCheckProduct)
                {
                    this.IsUseRangeUnlimit = false;
                }
                else
                {
                    ProdList = null;
                }
            }
        }
        /// <summary>
        /// Chooses whole-order calculation (true) or brand and product calculation (false), sent as
        /// calType 1 or 2. The setter rebuilds the description each time.
        /// </summary>
        public bool? IsOrderDiscount
        {
            get { return _isOrderDiscount; }
            set
            {
                Set(() => IsOrderDiscount, ref _isOrderDiscount, value);
                FillDetail();
            }
        }
        public bool? IsPartPresentUnladder
        {
            get { return _isPartPresentUnladder; }
            set
            {
                Set(() => IsPartPresentUnladder, ref _isPartPresentUnladder, value);
            }
        }

        /// <summary> 是否可与优惠券叠加使用 </summary>
        public bool? IsSuperpositionUse
        {
            get { return _isSuperpositionUse; }
            set
            {
                Set(() => IsSuperpositionUse, ref _isSuperpositionUse, value);
                // IsBradanexCouponChoice is computed from this flag, so its change is raised by
                // hand.
                base.RaisePropertyChanged("IsBradanexCouponChoice");
                // Refusing to stack with own coupons also switches stacking with Bradanex coupons
                // off.
                if (IsSuperpositionUse == false)
                {
                    IsSuperpositionBradanexCoupon = false;
                }
                // These steps run on every assignment, even one that repeats the current value.
                // Each one drops the picked exclusion coupons and then rebuilds the description
                // from the cleared selection. SelectCantUseCouponCmd avoids assigning a value that
                // is already true, and SetCouponExcludeData assigns this before it restores a
                // selection, so both keep their coupon list.
                CouponPost.BackInfo = null;
                FillDetail();
            }
        }
        /// <summary> 是否叠加平台优惠券使用 </summary>
        public bool IsSuperpositionBradanexCoupon
        {
            get { return _isSuperpositionBradanexCoupon; }
            set
            {
                Set(() => IsSuperpositionBradanexCoupon, ref _isSuperpositionBradanexCoupon, value);
                // FillSuperpositionRuleDetail mentions Bradanex stacking only while
                // IsSuperpositionUse is true. GetCouponExcludeData combines the two flags into
                // excludeType.
                FillDetail();
            }
        }
        /// <summary> 可叠加是否显示选择优惠券 </summary>
        public bool IsBradanexCouponChoice
        {
            get
            {
                // True while stacking is unset or allowed, so the coupon picker stays on offer
                // until the user refuses stacking.
                return IsSuperpositionUse != false;
            }
        }

        public ObservableCollection<ShowCouponGradeModel> FullReductionPercList
        {
            get { return _fullReductionPercList; }
            set { Set(() => FullReductionPercList, ref _fullReductionPercList, value); }
        }
        public ObservableCollection<ShowCouponGradeModel> CouponLadderList
        {
            get { return _couponLadderList; }
            set { Set(() => CouponLadderList, ref _couponLadderList, value); }
        }
        public List<KeyValuePair<string, int>> ProdRequiredType
        {
            get
            {
                // Returns a new two-entry list on every get. GetCouponApplyInfoData uses it to map
                // the required or optional label to the flag number written to prodModel.flag (1
                // required, 2 optional), and SetCouponApplyInfoData maps the number back. A label
                // or flag with no match yields the default pair, which gives flag 0 or a null
                // label.
                return new List<KeyValuePair<string, int>>(){
                    new KeyValuePair<string, int>("必选", 1),
                    new KeyValuePair<string, int>("备选", 2)};
            }
        }
        /// <summary>
        /// Given to the product picker by SelectProductCmd. It must exist before the range setters
        /// run.
        /// </summary>
        public DeliverPostBackModel ProdPost
        {
            get { return _prodPost; }
            set { Set(() => ProdPost, ref _prodPost, value); }
        }
        /// <summary>
        /// The selected products from the last product pick. The mappers read ProdPost.BackInfo
        /// instead of this list.
        /// </summary>
        public List<ShowProdModel> ProdList
        {
            get { return _prodList; }
            set { Set(() => ProdList, ref _prodList, value); }
        }
        public DeliverPostBackModel CouponPost
        {
            get { return _couponPost; }
            set { Set(() => CouponPost, ref _couponPost, value); }
        }

        public DeliverPostBackModel BrandPost
        {
            get { return _brandPost; }
            set { Set(() => BrandPost, ref _brandPost, value); }
        }

        #region Command

        /// <summary> 添加满减规则 </summary>
        public RelayCommand AddLadderCmd
        {
            get
            {
                // Adds one row to whichever ladder the current type and mode select. Once that
                // ladder holds ten rows, the call adds nothing.
                return _addLadderCmd ?? (_addLadderCmd = new RelayCommand(
                    () =>
                    {
                        AddCouponLadder();
                    }));
            }
        }
        /// <summary> 删除满减规则 </summary>
        public RelayCommand<object> DelLadderCmd
        {
            get
            {
                // A row found in CouponLadderList is removed from it and the method returns.
                // Otherwise the row is removed from FullReductionPercList if it is there.
                return _delLadderCmd ?? (_delLadderCmd = new RelayCommand<object>(
                    (obj) =>
                    {
                        if (obj is ShowCouponGradeModel)
                        {
                            if (CouponLadderList.Contains(obj))
                            {
                                CouponLadderList.Remove(obj as ShowCouponGradeModel);
                                return;
                            }
                        }
                        if (FullReductionPercList.Contains(obj))
                        {
                            FullReductionPercList.Remove(obj as ShowCouponGradeModel);
                        }
                    }));
            }
        }
        /// <summary> 添加赠品 </summary>
        public RelayCommand<object> AddGiftCommand
        {
            get
            {
                // Opens the product picker in gift mode for one ladder row. The row's GiftPost is
                // reused, so the page receives the earlier BackInfo together with a new Key and an
                // Info that carries the gift cap and the title.
                return _addGiftCommand ?? (_addGiftCommand = new RelayCommand<object>(
                    (obj) =>
                    {
                        if (obj is ShowCouponGradeModel)
                        {
                            var gradeModel = (ShowCouponGradeModel)obj;
                            var giftPost = gradeModel.GiftPost;
                            giftPost.Key = SelectProdType.Gift.ToString();
                            giftPost.Info = new ShowSelectProdFilterModel()
                            {
                                SelectMaxCount = Consts.MaxCount_GiftSelection,
                                Title = $"请选择赠品（最多{Consts.MaxCount_GiftSelection}个）",
                            };
                            // GiftList is cleared before the page opens and refilled only if the
                            // page leaves a BackInfo. The grade mapper reads GiftPost.BackInfo,
                            // not GiftList.
                            gradeModel.GiftList = null;

                            var dialogService = QuavoTor.ViewModel.ViewModelLocator.Common.HomeInnerPageService.GetDialogService();
                            dialogService.ShowSlidePopPage("SelectProdListPage", QuavoTor.Service.Diaglog.DialogType.None, giftPost).ContinueWith(task =>
                            {
                                if (giftPost.BackInfo != null)
                                {
                                    // A BackInfo that is not an IList<ShowProdModel> leaves
                                    // GiftList null. Either way, the description is rebuilt after
                                    // the page closes.
                                    gradeModel.GiftList = (giftPost.BackInfo as IList<ShowProdModel>)?.Where(s => s.IsSelected).ToList();
                                }
                                FillDetail();
                            });

                        }
                    }));
            }
        }
        /// <summary> 添加归属品牌 </summary>
        public RelayCommand SelectBrandCmd
        {
            get
            {
                // Does nothing unless the brand checkbox is already on. The page fills
                // BrandPost.BackInfo, and FillDetail runs after the page closes to reflect the new
                // selection.
                return _selectBrandCmd ?? (_selectBrandCmd = new RelayCommand(
                    () =>
                    {
                        if (this.IsCheckBrand)
                        {
                            // Already false once IsCheckBrand was checked. Assigning it again
                            // still rebuilds the description.
                            IsUseRangeUnlimit = false;
                            var dialogService = QuavoTor.ViewModel.ViewModelLocator.Common.HomeInnerPageService.GetDialogService();
                            dialogService.ShowSlidePopPage("SelectBrandListPage", QuavoTor.Service.Diaglog.DialogType.None, BrandPost).ContinueWith(task =>
                            {
                                FillDetail();
                            });
                        }



                    }));
            }
        }
        /// <summary> 添加归属商品 </summary>
        public RelayCommand<object> SelectProductCmd
        {
            get
            {
                // The parameter is the select type key. RequiredProd picks the required-product
                // title, and any other non-null value picks the optional title. The key is stored
                // in ProdPost.Key for the page, and a null parameter does nothing.
                return _selectProductCmd ?? (_selectProductCmd = new RelayCommand<object>(
                    (obj) =>
                    {
                        if (obj != null)
                        {
                            if (!IsCheckProduct)
                            {
                                IsUseRangeUnlimit = false; //设置为false，会触发其他关于IsCheckProduct的值
                                IsCheckProduct = true;
                            }

                            ProdPost.Key = obj.ToString();
                            var requiredProdText = ProdPost.Key == SelectProdType.RequiredProd.ToString() ? "必选" : "备选";
                            ProdPost.Info = new ShowSelectProdFilterModel()
                            {
                                SelectMaxCount = Consts.MaxCount_CouponRangeSelection,
                                Title = $"请选择{requiredProdText}商品（最多{Consts.MaxCount_CouponRangeSelection}个）",
                            };
                            // ProdList is emptied while the page is open. Once the page closes, it
                            // is rebuilt from the selected items of ProdPost.BackInfo, provided
                            // BackInfo is set.
                            ProdList = null;

                            var dialogService = QuavoTor.ViewModel.ViewModelLocator.Common.HomeInnerPageService.GetDialogService();
                            dialogService.ShowSlidePopPage("SelectProdListPage", QuavoTor.Service.Diaglog.DialogType.None, ProdPost).ContinueWith(task =>
                            {
                                if (ProdPost.BackInfo != null)
                                {
                                    var selectProds = ProdPost.BackInfo as IList<ShowProdModel>;
                                    ProdList = selectProds?.Where(s => s.IsSelected).ToList();
                                }

                                FillDetail();
                            });
                        }

                    }));
            }
        }
        /// <summary> 选择不能和优惠券共同使用的优惠券列表 </summary>
        public RelayCommand SelectCantUseCouponCmd
        {
            get
            {
                // Opens the exclusion coupon picker. IsSuperpositionUse is assigned only when it
                // is not already true, because every assignment clears CouponPost.BackInfo. When
                // it was already true, the earlier selection reaches the page unchanged.
                return _selectCantUseCouponCmd ?? (_selectCantUseCouponCmd = new RelayCommand(
                    () =>
                    {
                        if (IsSuperpositionUse != true)
                        {
                            IsSuperpositionUse = true;
                        }

                        var dialogService = QuavoTor.ViewModel.ViewModelLocator.Common.HomeInnerPageService.GetDialogService();
                        dialogService.ShowSlidePopPage("SelectCouponListPage", QuavoTor.Service.Diaglog.DialogType.None, CouponPost).ContinueWith(task =>
                        {
                            FillDetail();
                        });

                    }));
            }
        }

        /// <summary>
        /// 优惠券首页->物料位页面
        /// </summary>
        public RelayCommand<object> ShowPositionCmd
        {
            get
            {
                // InitVisbleCouponType runs first, so the overview page, which receives this model
                // as Info, finds the badge text and unit already set. A non-null parameter is
                // passed on as its text in Key.
                return _showPositionCmd ?? (_showPositionCmd = new RelayCommand<object>(
                    (obj) =>
                    {
                        InitVisbleCouponType();
                        var dialogService = QuavoTor.ViewModel.ViewModelLocator.Common.HomeInnerPageService.GetDialogService();
                        dialogService.ShowSlidePopPage(
                            "OverviewCouponPage", 
                            QuavoTor.Service.Diaglog.DialogType.None, 
                            new QuavoTor.Model.Bindable.DeliverModel
                            { 
                                Info = this, 
                                Key= obj != null? obj.ToString():null 
                            })
                            .ContinueWith(task =>
                            {
                                FillDetail();
                            });
                    }));
            }
        }

        #endregion Command

        #region Data

        public List<ShowProdModel> SelectedProds { get; set; }
        public List<ShowProdModel> SelectedGifts { get; set; }
        public List<ShowBrandModel> SelectedBrands { get; set; }
        public List<ShowCouponRefactorModel> SelectedCoupons { get; set; }

        public string PoiName { get; set; }

        /// <summary> 优惠券生效日期 </summary>
        public string CouponBegin
        {
            get { return _couponBegin; }
            set { Set(() => CouponBegin, ref _couponBegin, value); }
        }
        /// <summary> 优惠券结束日期 </summary>
        public string CouponEnd
        {
            get { return _couponEnd; }
            set { Set(() => CouponEnd, ref _couponEnd, value); }
        }

        /// <summary> 优惠券生效日期 </summary>
        public DateTime? CouponTimeBegin
        {
            get { return _couponTimeBegin; }
            set
            {
                // The equality check skips the text update when the same date is assigned again.
                if (value != _couponTimeBegin)
                {
                    Set(() => CouponTimeBegin, ref _couponTimeBegin, value);
                    // A cleared date sets the text to null rather than back to the placeholder.
                    CouponBegin = CouponTimeBegin?.ToString("yyyy-MM-dd");
                }

            }
        }

        public KeyValuePair<String, String> ActivityType
        {
            get { return _activityType; }
            set { Set(() => ActivityType, ref _activityType, value); }
        }

        public List<KeyValuePair<string, string>> ActivityTypeList
        {
            get { return _activityTypeList; }
            set { Set(() => ActivityTypeList, ref _activityTypeList, value); }
        }
        /// <summary> 优惠券结束日期 </summary>
        public DateTime? CouponTimeEnd
        {
            get { return _couponTimeEnd; }
            set
            {
                if (value != _couponTimeEnd)
                {
                    Set(() => CouponTimeEnd, ref _couponTimeEnd, value);
                    // Same formatting rule as CouponBegin.
                    CouponEnd = CouponTimeEnd?.ToString("yyyy-MM-dd");
                }
            }
        }

        /// <summary> 计划结束日期 </summary>
        public DateTime? ValidityDateEnd
        {
            get { return _validityDateEnd; }
            // Required by GetCouponTemplateData, which sends it as validTime through
            // ToTodayString.
            set { Set(() => ValidityDateEnd, ref _validityDateEnd, value); }
        }
        /// <summary> 计划开始日期 </summary>
        public DateTime? ValidityDateStart
        {
            get { return _validityDateStart; }
            set { Set(() => ValidityDateStart, ref _validityDateStart, value); }
        }
        public bool IsOperationVisble
        {
            get { return _isOperationVisble; }
            set { Set(() => IsOperationVisble, ref _isOperationVisble, value); }
        }
        /// <summary> 是否自动发放 </summary>
        public bool IsAutoGrant
        {
            get { return _isAutoGrant; }
            set { Set(() => IsAutoGrant, ref _isAutoGrant, value); }
        }

        /// <summary> 是否自建优惠券 </summary>
        public bool IsRepertoryCoupon
        {
            get { return _isRepertoryCoupon; }
            set { Set(() => IsRepertoryCoupon, ref _isRepertoryCoupon, value); }
        }

        /// <summary>
        /// Text id used to match coupons in SetCouponExcludeData and joined into couponListId by
        /// GetCouponExcludeData.
        /// </summary>
        public string CouponId
        {
            get { return _couponId; }
            set { Set(() => CouponId, ref _couponId, value); }
        }
        /// <summary> 优惠券标题 </summary>
        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }
        /// <summary> 模板名称 </summary>
        public string TemplateName
        {
            get { return _templateName; }
            set { Set(() => TemplateName, ref _templateName, value); }
        }


        /// <summary> 支付规则 </summary>
        public int PayType
        {
            get { return _payType; }
            set { Set(() => PayType, ref _payType, value); }
        }
        /// <summary>
        /// Written by FillDetail while the model is editable and auto-fill is on.
        /// GetCouponTemplateData refuses to build a template while it is empty.
        /// </summary>
        public string Detail
        {
            get { return _detail; }
            set { Set(() => Detail, ref _detail, value); }
        }
        /// <summary> 可见的优惠券类型 </summary>
        public string VisbleCouponType
        {
            get { return _visbleCouponType; }
            set { Set(() => VisbleCouponType, ref _visbleCouponType, value); }
        }
        /// <summary> 可见的单位货币符号 </summary>
        public string VisblePrice
        {
            get { return _visblePrice; }
            set { Set(() => VisblePrice, ref _visblePrice, value); }
        }
        /// <summary> 优惠方式 </summary>
        public KeyValuePair<string, string> CouponType
        {
            // Its Key selects every type-specific branch in this class, and the branches handle
            // keys "1" to "6".
            get { return _couponType; }
            set { Set(() => CouponType, ref _couponType, value); }
        }
        /// <summary> 优惠券状态 </summary>
        public KeyValuePair<string, string> CouponStatus
        {
            get { return _couponStatus; }
            set { Set(() => CouponStatus, ref _couponStatus, value); }
        }

        /// <summary> 适用规则 </summary>
        public KeyValuePair<string, string> ApplyRuleType
        {
            get { return _applyRuleType; }
            set { Set(() => ApplyRuleType, ref _applyRuleType, value); }
        }
        /// <summary> 排除活动类型 </summary>
        public KeyValuePair<string, string> DamageType
        {
            get { return _damageType; }
            set { Set(() => DamageType, ref _damageType, value); }
        }
        /// <summary>
        /// Receives the message of the first failed check in GetCouponTemplateData.
        /// </summary>
        public string ErrorMsg
        {
            get { return _errorMsg; }
            set { Set(() => ErrorMsg, ref _errorMsg, value); }
        }

        #endregion Data

        #endregion Props

        /// <summary>
        /// 根据不同优惠券类型，初始化可见的优惠券类型
        /// </summary>
        public void InitVisbleCouponType()
        {
            // Reads the last row of the active ladder, which is the top tier once
            // GetCouponGradeData's increasing-order checks pass. Unknown type keys, and type "1"
            // with no mode chosen, leave both texts unchanged.
            switch (CouponType.Key)
            {
                case "1": // 满减
                    if (IsFullReductionAmount == true)  //元
                    {
                        // An empty ladder gives null text through the null-conditional operator.
                        VisbleCouponType = CouponLadderList.LastOrDefault()?.DiscountedAmt.ToString();
                        VisblePrice = "元";
                    }
                    else if (IsFullReductionAmount == false) // 折扣
                    {
                        // Percent rows store the share taken off as a percentage, and the badge
                        // turns it into tenths with discount = (1000 - d*10)/100. Trace: d = 20
                        // gives (1000 - 200)/100 = 8, and d = 15 gives 8.5. With no rows, or a
                        // null Discounted, the value stays 10.
                        double discount = 10;
                        double discountedAmt = 0;
                        if (FullReductionPercList?.LastOrDefault()?.Discounted != null)
                        {
                            discountedAmt = (double)FullReductionPercList.LastOrDefault().Discounted;
                            discount = (1000 - discountedAmt * 10) / 100;
                        }

                        VisbleCouponType = discount.ToString();
                        VisblePrice = "折";

                    }
                    break;
                case "2": //满赠
                case "5": //阶梯满赠
                case "6": //双品阶梯满赠
                    // The gift types show a fixed badge and leave VisblePrice as it was.
                    VisbleCouponType = "赠";
                    break;
                case "3": //阶梯满减
                case "4": //阶梯双品满减
                    VisbleCouponType = CouponLadderList.LastOrDefault()?.DiscountedAmt.ToString();
                    VisblePrice = "元";
                    break;
            }
        }


        /// <summary> 构建创建优惠券的数据 </summary>
        /// <returns></returns>
        public BradanexCouponTemplate GetCouponTemplateData()
        {
            // Checks run in a fixed order: name, validity end, grade ladder, title, description,
            // calculation type, product range, stacking rules and activity type. The first failure
            // throws, the catch copies its message into ErrorMsg, and the method returns null, so
            // a caller tests the result for null and shows ErrorMsg. The partly built template is
            // dropped on failure.
            BradanexCouponTemplate couponTemplate = new BradanexCouponTemplate();
            try
            {
                //基本信息
                if (string.IsNullOrEmpty(TemplateName))
                {
                    throw new Exception("优惠券模板名称不能为空！");
                }
                couponTemplate.exolian = TemplateName;

                BradanexCouponInvestorDetail bradanexCouponInvestor;
                if (ValidityDateEnd == null)
                {
                    throw new Exception("请选择优惠券有效期");
                }
                else
                {
                    // Only the end date is sent, and ValidityDateStart does not enter the built
                    // template.
                    couponTemplate.validTime = ValidityDateEnd.Value.ToTodayString();
                }

                // Grades are built right after the dates, so ladder errors are reported before a
                // missing title or description.
                GetCouponGradeData(couponTemplate);

                if (string.IsNullOrEmpty(Title))
                {
                    throw new Exception("优惠券标题不能为空！");
                }
                couponTemplate.title = Title;
                if (string.IsNullOrEmpty(Detail))
                {
                    throw new Exception("优惠券详情不能为空！");
                }
                couponTemplate.desc = Detail;
                //活动类型
                couponTemplate.bradanexCouponRangeVo = new BradanexCouponRange()
                {
                    payType = PayType
                };
                // The range list is sent empty, and only payType carries data in this part.
                couponTemplate.bradanexCouponRangeVo.rangeList = new List<BradanexCouponRangeList>();
                couponTemplate.bradanexCouponInvestorAllVO = new BradanexCouponInvestorAll();

                // The investor is always the current dealer with the current store name, sent as a
                // single-entry list.
                bradanexCouponInvestor = new BradanexCouponInvestorDetail()
                {
                    ids = BaseManager.DealerId,
                    names = BaseManager.CurrentUserStoreName
                };
                couponTemplate.bradanexCouponInvestorAllVO.bradanexCouponInvestorDetail = new List<BradanexCouponInvestorDetail>() { bradanexCouponInvestor };

                // calType 1 means whole order and 2 means chosen brands or products. A null flag
                // stops the build here.
                int? calType = null;
                if (IsOrderDiscount == true)
                {
                    calType = 1;
                }
                else if (IsOrderDiscount == false)
                {
                    calType = 2;
                }
                else
                {
                    throw new Exception("请选择优惠计算方式！");
                }
                couponTemplate.calType = calType;
                // Range and stacking are mapped after calType, and the activity type check comes
                // last.
                GetCouponApplyInfoData(couponTemplate);
                GetCouponExcludeData(couponTemplate);
                // A default ActivityType with a null Key fails here. An empty activity dictionary
                // or an unmatched stored code leaves such a pair.
                if (!string.IsNullOrEmpty(ActivityType.Key))
                {
                    couponTemplate.belonType = ActivityType.Key;
                }
                else
                {
                    throw new Exception("请选择优惠券活动类型");
                }
            }
            catch (Exception e)
            {
                ErrorMsg = e.Message;
                return null;
            }


            return couponTemplate;
        }

        /// <summary>
        /// Fills bradanexCouponApplyInfoVo and chooses applyRuleType: 1 for the whole range, 2 for
        /// brands only, 3 for products only, 4 for both. The apply info is attached to the template
        /// before any check, and applyRuleType is written only after both branches pass.
        /// </summary>
        private void GetCouponApplyInfoData(BradanexCouponTemplate couponTemplate)
        {
            int applyRuleType = 1; // 全部商品可用
            BradanexCouponApplyInfo applyInfo = new BradanexCouponApplyInfo();
            couponTemplate.bradanexCouponApplyInfoVo = applyInfo;

            if (this.IsUseRangeUnlimit == null)
            {
                throw new Exception("请选择可用商品范围！");
            }
            else if (this.IsUseRangeUnlimit == true)
            {
                applyRuleType = 1;
            }
            else if (this.IsUseRangeUnlimit == false)
            {
                // Both selections are read up front from the picker results, keeping only
                // IsSelected items. A missing BackInfo, or one of another type, gives null.
                var brandList = (BrandPost?.BackInfo as IEnumerable<ShowBrandModel>)?.Where(s => s.IsSelected).ToList();
                var prodList = (ProdPost.BackInfo as IEnumerable<ShowProdModel>)?.Where(s => s.IsSelected).ToList();

                if (this.IsCheckBrand == false && this.IsCheckProduct == false)
                {
                    throw new Exception("请选择可用商品范围的指定品牌或指定商品");
                }

                // Trace with two selected brands and products unchecked: prod gets one entry with
                // an empty prodlist, brand gets one entry listing both brands, and applyRuleType
                // becomes 2. With both boxes checked, this block sets 4 and the product block
                // below replaces prod.
                if (this.IsCheckBrand == true)
                {
                    if (brandList != null && brandList.Count > 0)
                    {
                        if (this.IsCheckProduct == false)
                        {
                            applyInfo.prod = new List<BradanexCouponApplyProduct>();
                            applyInfo.prod.Add(new BradanexCouponApplyProduct
                            {
                                prodlist = new List<BradanexCouponApplyProductList>()
                            });
                        }
                        applyInfo.brand = new List<BradanexCouponApplyBrand>();
                        applyInfo.brand.Add(new BradanexCouponApplyBrand());

                        applyRuleType = this.IsCheckProduct == true ? 4 : 2;
                        var brand = applyInfo.brand[0];
                        brand.brandlist = new List<BradanexCouponApplyBrandList>();

                        foreach (var item in brandList)
                        {
                            var brandModel = new BradanexCouponApplyBrandList();
                            brandModel.brandCode = item.Info.brandCode;
                            brandModel.brandName = item.Info.brandName;
                            brand.brandlist.Add(brandModel);

                        }
                    }
                    else
                    {
                        throw new Exception("请选择指定品牌");
                    }

                }

                if (this.IsCheckProduct == true)
                {
                    if (prodList != null && prodList.Count > 0)
                    {
                        // The upper bound is Consts.MaxCount_CouponRangeSelection, the same cap
                        // SelectProductCmd passes to the picker.
                        if (prodList.Count > Consts.MaxCount_CouponRangeSelection)
                        {
                            throw new Exception("选择的商品数量最多200个");
                        }
                        // Mirrors the brand branch: an empty brand entry is added when only
                        // products are chosen.
                        if (this.IsCheckBrand == false)
                        {
                            applyInfo.brand = new List<BradanexCouponApplyBrand>();
                            applyInfo.brand.Add(new BradanexCouponApplyBrand
                            {
                                brandlist = new List<BradanexCouponApplyBrandList>()
                            });
                        }
                        applyInfo.prod = new List<BradanexCouponApplyProduct>();
                        applyInfo.prod.Add(new BradanexCouponApplyProduct());

                        applyRuleType = this.IsCheckBrand == true ? 4 : 3;

                        var prod = applyInfo.prod[0];
                        prod.prodlist = new List<BradanexCouponApplyProductList>();

                        foreach (var item in prodList)
                        {
                            var prodModel = new BradanexCouponApplyProductList();
                            prodModel.prodNameZh = item.Info.prodNameZh;
                            prodModel.prodId = item.Info.prodId;
                            prodModel.brandCode = item.Info.brandCode;
                            prodModel.brandName = item.Info.brandName;
                            prodModel.prodBarCode = item.Info.prodBarCode;
                            prodModel.prodSku = item.Info.prodSku;
                            // minNumber carries the row's ProdCount. flag carries the number that
                            // matches its required or optional label, or 0 when the label matches
                            // neither entry.
                            prodModel.minNumber = item.ProdCount;
                            prodModel.flag = ProdRequiredType.FirstOrDefault(p => p.Key == item.RequiredProd).Value;

                            prod.prodlist.Add(prodModel);
                        }

                    }
                    else
                    {
                        throw new Exception("请选择指定商品");
                    }
                }
            }

            applyInfo.applyRuleType = applyRuleType;
        }

        /// <summary>
        /// Builds bradanexCouponGradePJ with the type key and one detail per ladder row, checking
        /// each row against the one before it. The amount and percent block runs first and depends
        /// on IsFullReductionAmount alone. The switch then adds the rows of types "2" to "6", and
        /// type "1" has no case in it.
        /// </summary>
        private void GetCouponGradeData(BradanexCouponTemplate couponTemplate)
        {
            BradanexCouponGradePJ couponGrade = new BradanexCouponGradePJ();
            couponTemplate.bradanexCouponGradePJ = couponGrade;
            couponGrade.type = CouponType.Key;

            couponGrade.couponGradeDetail = new List<BradanexCouponGradeDetailPJ>();

            // 规则满减
            if (IsFullReductionAmount == null && CouponType.Key == "1")
            {
                throw new Exception("请选择满减形式");
            }
            if (IsFullReductionAmount == true)
            {
                // The running maxima start at 0, so the first row only has to be positive and each
                // later row has to be strictly larger. Trace: rows (100, 10) and (200, 25) pass. A
                // second row of (200, 8) fails the discount order, and a row of (50, 50) fails
                // because the spend threshold must exceed the discount.
                double lastReducedAmt = 0;
                double lastDiscounted = 0; //优惠
                foreach (var item in CouponLadderList)
                {
                    BradanexCouponGradeDetailPJ gradeDetail = new BradanexCouponGradeDetailPJ();

                    // The integer check is a regex on the number's text, so 100 passes and 100.5
                    // fails.
                    if (item.ReducedAmt == null || item.ReducedAmt <= 0 || !Regex.IsMatch(item.ReducedAmt.ToString(), @"^[1-9]{1}[0-9]*$"))
                    {
                        throw new Exception("所消费的最低金额不能为空，并且需为大于0的整数");
                    }
                    else if (item.ReducedAmt <= lastReducedAmt)
                    {
                        throw new Exception("消费最低金额高一级的需大于低一级最低金额");
                    }
                    else
                    {
                        gradeDetail.reducedAmt = lastReducedAmt = (double)item.ReducedAmt;
                    }

                    if (item.DiscountedAmt == null || item.DiscountedAmt <= 0)
                    {
                        throw new Exception("优惠金额不能为空，并且需大于0");
                    }
                    else if (item.DiscountedAmt <= lastDiscounted)
                    {
                        throw new Exception("优惠金额高一级的需大于低一级优惠金额");
                    }
                    else
                    {
                        gradeDetail.discountedAmt = lastDiscounted = (double)item.DiscountedAmt;
                    }

                    // For amount rows, cost repeats the discount amount.
                    gradeDetail.cost = (double)item.DiscountedAmt;

                    if (item.ReducedAmt <= item.DiscountedAmt)
                    {
                        throw new Exception("消费最低金额需大于优惠金额");
                    }

                    gradeDetail.reducedType = 1; // 金额

                    couponGrade.couponGradeDetail.Add(gradeDetail);
                }
            }
            else if (IsFullReductionAmount == false)
            {
                // Percent rows need a rising threshold, a rising percentage and a rising cap.
                // Trace: (100, 5, 10) then (300, 10, 40) pass. Repeating 5 in the second row fails
                // the percentage order.
                double lastReducedAmt = 0;
                double lastDiscounted = 0; //优惠折扣
                double lastDiscountedMaxAmt = 0;
                foreach (var item in FullReductionPercList)
                {
                    BradanexCouponGradeDetailPJ gradeDetail = new BradanexCouponGradeDetailPJ();

                    if (item.ReducedAmt == null || item.ReducedAmt <= 0 || !Regex.IsMatch(item.ReducedAmt.ToString(), @"^[1-9]{1}[0-9]*$"))
                    {
                        throw new Exception("所消费的最低金额不能为空，并且需为大于0的整数");
                    }
                    else if (item.ReducedAmt <= lastReducedAmt)
                    {
                        throw new Exception("消费最低金额高一级的需大于低一级最低金额");
                    }
                    else
                    {
                        gradeDetail.reducedAmt = lastReducedAmt = (double)item.ReducedAmt;
                    }

                    // The pattern takes one or two digits with at most one decimal place, so 5, 15
                    // and 15.5 pass while 100 and 15.25 fail. The <= 0 test before it already
                    // rejects zero.
                    if (item.Discounted == null || item.Discounted <= 0 || !Regex.IsMatch(item.Discounted.ToString(), @"(?!^0\.0?0$)^[0-9][0-9]?(\.[0-9])?$|^99$"))
                    {
                        throw new Exception("优惠百分比输入有误，并且只能为整数或一位小数");
                    }
                    else if (item.Discounted <= lastDiscounted)
                    {
                        throw new Exception("优惠折扣高一级的需大于低一级优惠折扣");
                    }
                    else
                    {
                        gradeDetail.discounted = lastDiscounted = (double)item.Discounted;
                    }

                    if (item.DiscountedMaxAmt == null || item.DiscountedMaxAmt <= 0)
                    {
                        throw new Exception("最大优惠金额不能为空,并且需大于0");
                    }
                    else if (item.DiscountedMaxAmt <= lastDiscountedMaxAmt)
                    {
                        throw new Exception("最大优惠金额高一级的需大于低一级最大优惠金额");
                    }
                    else
                    {
                        gradeDetail.discountedMaxAmt = lastDiscountedMaxAmt = (double)item.DiscountedMaxAmt;
                    }

                    gradeDetail.reducedType = 2; // 折扣

                    couponGrade.couponGradeDetail.Add(gradeDetail);
                }
            }

            // Type "2" checks a rising spend threshold in FullGiveAmt and a rising gift cost.
            // Types "3" and "5" check a rising piece count. Types "4" and "6" check each row on
            // its own, without comparing it to the previous one.
            switch (CouponType.Key)
            {
                case "2": // 满赠
                    if (CouponType.Key == "2")
                    {
                        double lastReducedAmt = 0;
                        double lastCost = 0;
                        // Each type "2" row needs at least one selected gift in its
                        // GiftPost.BackInfo, and no more than Consts.MaxCount_GiftSelection. Gift
                        // id, name, SKU and reference price come from the product info, and the
                        // count comes from the gift's GiftCount.
                        foreach (var item in CouponLadderList)
                        {
                            BradanexCouponGradeDetailPJ gradeDetail = new BradanexCouponGradeDetailPJ();

                            if (item.FullGiveAmt == null || item.FullGiveAmt <= 0 || !Regex.IsMatch(item.FullGiveAmt.ToString(), @"^[1-9]{1}[0-9]*$"))
                            {
                                throw new Exception("所消费的最低金额不能为空，并且需为大于0的整数");
                            }
                            else if (item.FullGiveAmt <= lastReducedAmt)
                            {
                                throw new Exception("消费最低金额高一级的需大于低一级最低金额");
                            }
                            else
                            {
                                gradeDetail.fullGiveAmt = lastReducedAmt = (double)item.FullGiveAmt;
                            }

                            if (item.Cost == null || item.Cost <= 0)
                            {
                                throw new Exception("赠品成本不能为空，并且需大于0");
                            }
                            else if (item.Cost <= lastCost)
                            {
                                throw new Exception("赠品成本高一级的需大于低一级赠品成本");
                            }
                            else
                            {
                                gradeDetail.cost = lastCost = (double)item.Cost;
                            }

                            // check
                            var selectedGiftList = (item.GiftPost?.BackInfo as IEnumerable<ShowProdModel>)?.Where(s => s.IsSelected).ToList();
                            if (selectedGiftList == null || selectedGiftList.Count <= 0)
                            {
                                throw new Exception("请添加赠品");
                            }
                            if (selectedGiftList.Count > Consts.MaxCount_GiftSelection)
                            {
                                throw new Exception("赠品最多只能添加5个");
                            }

                            var giftList = new List<BradanexCouponGradeGift>();
                            foreach (var gift in selectedGiftList)
                            {
                                var giftModel = new BradanexCouponGradeGift();
                                giftModel.giftSku = gift.Info.prodSku;
                                giftModel.giftName = gift.Info.prodNameZh;
                                giftModel.giftId = gift.Info.prodId;
                                giftModel.count = gift.GiftCount;
                                giftModel.unitPrice = gift.Info.refPrice;
                                giftList.Add(giftModel);
                            }

                            gradeDetail.gradeGift = giftList;
                            gradeDetail.desc = item.GiftDesc;

                            couponGrade.couponGradeDetail.Add(gradeDetail);
                        }
                    }
                    break;
                case "3": // 满件减现/满件双减
                case "4":
                    // Case "4" shares this label, so the key is tested again. That separates the
                    // rising-count ladder of "3" from the per-row checks of "4".
                    if (CouponType.Key == "3")
                    {
                        int lastCount = 0;
                        double lastDiscounted = 0; //优惠
                        foreach (var item in CouponLadderList)
                        {
                            BradanexCouponGradeDetailPJ gradeDetail = new BradanexCouponGradeDetailPJ();

                            if (item.Count == null || item.Count <= 0 || !Regex.IsMatch(item.Count.ToString(), @"^[1-9]{1}[0-9]*$"))
                            {
                                throw new Exception("所消费的最低数量不能为空，并且需为大于0的整数");
                            }
                            else if (item.Count <= lastCount)
                            {
                                throw new Exception("消费最低数量高一级的需大于低一级最低数量");
                            }
                            else
                            {
                                gradeDetail.count = lastCount = (int)item.Count;
                            }

                            if (item.DiscountedAmt == null || item.DiscountedAmt <= 0)
                            {
                                throw new Exception("优惠金额不能为空，并且需大于0");
                            }
                            else if (item.DiscountedAmt <= lastDiscounted)
                            {
                                throw new Exception("优惠金额高一级的需大于低一级优惠金额");
                            }
                            else
                            {
                                gradeDetail.discountedAmt = lastDiscounted = (double)item.DiscountedAmt;
                            }

                            couponGrade.couponGradeDetail.Add(gradeDetail);
                        }
                    }

                    if (CouponType.Key == "4")
                    {
                        // Type "4" rows also need a positive DiscountedMaxAmt.
                        foreach (var item in CouponLadderList)
                        {
                            BradanexCouponGradeDetailPJ gradeDetail = new BradanexCouponGradeDetailPJ();

                            if (item.Count == null || item.Count <= 0 || !Regex.IsMatch(item.Count.ToString(), @"^[1-9]{1}[0-9]*$"))
                            {
                                throw new Exception("所消费的最低数量不能为空，并且需为大于0的整数");
                            }
                            else
                            {
                                gradeDetail.count = item.Count;
                            }

                            if (item.DiscountedAmt == null || item.DiscountedAmt <= 0)
                            {
                                throw new Exception("优惠金额不能为空，并且需大于0");
                            }
                            else
                            {
                                gradeDetail.discountedAmt = (double)item.DiscountedAmt;
                            }

                            if (item.DiscountedMaxAmt == null || item.DiscountedMaxAmt <= 0)
                            {
                                throw new Exception("最大优惠金额不能为空，并且需大于0");
                            }
                            else
                            {
                                gradeDetail.discountedMaxAmt = (double)item.DiscountedMaxAmt;
                            }

                            couponGrade.couponGradeDetail.Add(gradeDetail);
                        }
                    }
                    break;
                case "5": //  满件赠
                    if (CouponType.Key == "5")
                    {
                        int lastCount = 0;
                        double lastCost = 0;
                        foreach (var item in CouponLadderList)
                        {
                            BradanexCouponGradeDetailPJ gradeDetail = new BradanexCouponGradeDetailPJ();

                            if (item.Count == null || item.Count <= 0 || !Regex.IsMatch(item.Count.ToString(), @"^[1-9]{1}[0-9]*$"))
                            {
                                throw new Exception("所消费的最低数量不能为空，并且需为大于0的整数");
                            }
                            else if (item.Count <= lastCount)
                            {
                                throw new Exception("消费最低数量高一级的需大于低一级最低数量");
                            }
                            else
                            {
                                gradeDetail.count = lastCount = (int)item.Count;
                            }

                            // Only null is rejected explicitly here. Because lastCost starts at 0,
                            // the ordering test also rejects a first cost of 0 or below.
                            if (item.Cost == null)
                            {
                                throw new Exception("赠品成本不能为空，并且需大于0");
                            }
                            else if (item.Cost <= lastCost)
                            {
                                throw new Exception("赠品成本高一级的需大于低一级赠品成本");
                            }
                            else
                            {
                                gradeDetail.cost = lastCost = (double)item.Cost;
                            }

                            // check
                            var selectedGiftList = (item.GiftPost?.BackInfo as IEnumerable<ShowProdModel>)?.Where(s => s.IsSelected).ToList();
                            // Each type "5" row needs at least one selected gift.
                            if (selectedGiftList == null || selectedGiftList.Count <= 0)
                            {
                                throw new Exception("请添加赠品");
                            }

                            var giftList = new List<BradanexCouponGradeGift>();
                            foreach (var gift in selectedGiftList)
                            {
                                var giftModel = new BradanexCouponGradeGift();
                                giftModel.giftSku = gift.Info.prodSku;
                                giftModel.giftName = gift.Info.prodNameZh;
                                giftModel.giftId = gift.Info.prodId;
                                giftModel.count = gift.GiftCount;
                                giftModel.unitPrice = gift.Info.refPrice;
                                giftList.Add(giftModel);
                            }

                            gradeDetail.gradeGift = giftList;
                            gradeDetail.desc = item.GiftDesc;

                            couponGrade.couponGradeDetail.Add(gradeDetail);
                        }
                    }
                    break;
                case "6": //  双品满件赠
                    if (CouponType.Key == "6")
                    {
                        foreach (var item in CouponLadderList)
                        {
                            BradanexCouponGradeDetailPJ gradeDetail = new BradanexCouponGradeDetailPJ();

                            if (item.Count == null || item.Count <= 0 || !Regex.IsMatch(item.Count.ToString(), @"^[1-9]{1}[0-9]*$"))
                            {
                                throw new Exception("所消费的最低数量不能为空，并且需为大于0的整数");
                            }

                            gradeDetail.count = item.Count;

                            // Type "6" rows only need a cost to be present, plus a positive Times
                            // for the most times the gift may be given.
                            if (item.Cost == null)
                            {
                                throw new Exception("赠品成本不能为空");
                            }
                            else
                            {
                                gradeDetail.cost = (double)item.Cost;
                            }

                            if (item.Times == null || item.Times <= 0)
                            {
                                throw new Exception("最多赠送次数需为大于0的整数");
                            }
                            gradeDetail.times = item.Times;

                            // check
                            var selectedGiftList = (item.GiftPost?.BackInfo as IEnumerable<ShowProdModel>)?.Where(s => s.IsSelected).ToList();
                            if (selectedGiftList == null || selectedGiftList.Count <= 0)
                            {
                                throw new Exception("请添加赠品");
                            }
                            if (selectedGiftList.Count > Consts.MaxCount_GiftSelection)
                            {
                                throw new Exception("赠品最多只能添加5个");
                            }

                            var giftList = new List<BradanexCouponGradeGift>();
                            foreach (var gift in selectedGiftList)
                            {
                                var giftModel = new BradanexCouponGradeGift();
                                giftModel.giftSku = gift.Info.prodSku;
                                giftModel.giftName = gift.Info.prodNameZh;
                                giftModel.giftId = gift.Info.prodId;
                                giftModel.count = gift.GiftCount;
                                giftModel.unitPrice = gift.Info.refPrice;
                                giftList.Add(giftModel);
                            }

                            gradeDetail.gradeGift = giftList;
                            gradeDetail.desc = item.GiftDesc;

                            couponGrade.couponGradeDetail.Add(gradeDetail);
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// excludeType packs both stacking flags. Allowing own coupons gives 8 with Bradanex
        /// stacking or 6 without it, and refusing them gives 9 or 7. The IsSuperpositionUse setter
        /// turns IsSuperpositionBradanexCoupon off when set false, so 9 comes out only if that flag
        /// is switched on again afterwards.
        /// </summary>
        private void GetCouponExcludeData(BradanexCouponTemplate couponTemplate)
        {

            if (IsSuperpositionUse == null)
            {
                throw new Exception("请选择可叠加使用规则");
            }
            else
            {
                if (IsSuperpositionUse == true)
                {
                    couponTemplate.excludeType = IsSuperpositionBradanexCoupon ? 8 : 6;
                }
                else if (IsSuperpositionUse == false)
                {
                    couponTemplate.excludeType = IsSuperpositionBradanexCoupon ? 9 : 7;
                }
            }

            // Picked exclusion coupons are sent as their ids joined with commas, with
            // fillExcludeType 1. For example, ids 12 and 15 become "12,15". When none is picked,
            // both fields stay unset.
            var selectedCoupons = (CouponPost?.BackInfo as IEnumerable<ShowCouponRefactorModel>)?.Where(c => c.IsSelected).ToList();
            if (selectedCoupons != null && selectedCoupons.Count > 0)
            {
                couponTemplate.couponListId = string.Join(",", selectedCoupons.Select(s => s.CouponId));
                couponTemplate.fillExcludeType = 1;
            }



        }

        /// <summary>
        /// Restores the editor from a stored template in the order basics, grades, stacking, range,
        /// activity. Each flag setter on the way regenerates the description from whatever has been
        /// restored so far.
        /// </summary>
        public void SetCouponTemplateData(BradanexCouponTemplate couponTemplate)
        {
            // The name and plan dates are copied only for the read-only viewer. An editable copy
            // keeps an empty name, its construction-time start date and an unset ValidityDateEnd.
            if (_isReadonly)
            {
                TemplateName = couponTemplate.exolian;
                // Only the first ten characters of created are handed to GetDateTime.
                ValidityDateStart = couponTemplate.created?.Substring(0, 10).GetDateTime();
                ValidityDateEnd = couponTemplate.validTime.GetDateTime();
            }
            // In an editable copy, the setters after this line call FillDetail. With auto-fill on,
            // the stored desc is therefore replaced by text generated from the restored state.
            Title = couponTemplate.title;
            Detail = couponTemplate.desc;


            // Any calType other than 1, including null, restores as false, which is brand and
            // product calculation.
            IsOrderDiscount = couponTemplate.calType == 1;

            // Assigned again at the start of SetCouponApplyInfoData.
            IsUseRangeUnlimit = couponTemplate.bradanexCouponApplyInfoVo?.applyRuleType == 1;

            SetCouponGradeData(couponTemplate);

            SetCouponExcludeData(couponTemplate);

            SetCouponApplyInfoData(couponTemplate);

            // An unmatched belonType leaves a default pair with a null Key, which
            // GetCouponTemplateData rejects.
            ActivityType = ActivityTypeList.FirstOrDefault(a => a.Key == couponTemplate.belonType);
        }
        /// <summary>
        /// Rebuilds one ShowCouponGradeModel per stored grade, numbered from 1 and carrying the
        /// read-only flag, and routes it through AddCouponLadder. The mode flag is recomputed only
        /// when it is already non-null, which in this class means type "1" after InitCouponInfo.
        /// Any grade with reducedType 1 selects the amount ladder, and otherwise the rows go to
        /// FullReductionPercList.
        /// </summary>
        private void SetCouponGradeData(BradanexCouponTemplate couponTemplate)
        {
            if (couponTemplate.bradanexCouponGradePJ != null)
            {
                var gradeList = couponTemplate.bradanexCouponGradePJ.couponGradeDetail;
                if (IsFullReductionAmount != null)
                {
                    IsFullReductionAmount = gradeList.Any<BradanexCouponGradeDetailPJ>(c => c.reducedType == 1);
                }
                for (int index = 0; index < gradeList.Count; index++)
                {
                    var grade = gradeList[index];
                    var model = new ShowCouponGradeModel(index + 1, _isReadonly);
                    model.Cost = grade.cost;
                    model.Count = grade.count;
                    model.Discounted = grade.discounted;
                    model.DiscountedAmt = grade.discountedAmt;
                    model.DiscountedMaxAmt = grade.discountedMaxAmt;
                    model.FullGiveAmt = grade.fullGiveAmt;
                    model.ReducedAmt = grade.reducedAmt;
                    model.Times = grade.times;
                    model.GiftDesc = grade.desc;

                    var giftList = new List<ShowProdModel>();
                    // A null gradeGift makes the bound null. Comparing an int with null gives
                    // false, so the loop is skipped.
                    for (int j = 0; j < (grade.gradeGift?.Count); j++)
                    {
                        // Gifts are looked up in BaseManager.FullProdList by id, falling back to
                        // Config.DEFAULT_GIFT when the id matches it. Ids found in neither are
                        // left out of the restored list.
                        var gift = BaseManager.FullProdList?.FirstOrDefault(p => p.prodId == grade.gradeGift[j].giftId);
                        if (gift == null && grade.gradeGift[j].giftId == Config.DEFAULT_GIFT.prodId)
                        {
                            gift = Config.DEFAULT_GIFT;
                        }
                        if (gift != null)
                        {
                            ShowProdModel prodModel = new ShowProdModel(gift, true);
                            // A null stored count becomes 0. Every restored gift is marked
                            // selected, so the mappers and FillGradeDetail include it.
                            prodModel.GiftCount = grade.gradeGift[j].count == null ? 0 : (int)grade.gradeGift[j].count;
                            prodModel.IsSelected = true;
                            giftList.Add(prodModel);
                        }
                    }

                    model.GiftPost.BackInfo = giftList;

                    // AddCouponLadder applies the ten-row cap, so stored grades past the tenth are
                    // not restored.
                    AddCouponLadder(model);
                }
            }
        }

        /// <summary>
        /// Restores both stacking flags and the excluded coupon selection from the stored template.
        /// </summary>
        private void SetCouponExcludeData(BradanexCouponTemplate couponTemplate)
        {
            // 8 or 9 restores Bradanex stacking. The next line allows own-coupon stacking for 8 or
            // 6 and refuses it for any other value.
            IsSuperpositionBradanexCoupon = couponTemplate.excludeType == 8 || couponTemplate.excludeType == 9;
            // Assigned before CouponPost.BackInfo below, because this setter clears the coupon
            // selection. The reverse order would wipe the restored list.
            IsSuperpositionUse = couponTemplate.excludeType == 8 || couponTemplate.excludeType == 6;

            if (!string.IsNullOrEmpty(couponTemplate.couponListId))
            {
                string[] couponIdList = couponTemplate.couponListId.Split(',');

                if (couponIdList.Length > 0)
                {
                    // Ids are matched against BaseManager.FullCouponList, and unknown ids are
                    // skipped. The matches are the shared list objects themselves, so IsSelected
                    // becomes true on them inside that list too.
                    var couponSource = BaseManager.FullCouponList?.Where(c => couponIdList.Contains(c.CouponId)).ToList();
                    if (couponSource != null)
                    {
                        couponSource.ForEach(c => c.IsSelected = true);
                        CouponPost.BackInfo = couponSource;
                    }
                }
            }
        }

        /// <summary>
        /// Restores the brand and product pickers from the stored apply info. The check flags come
        /// from whether the stored lists hold entries, and the picker items are rebuilt already
        /// marked selected.
        /// </summary>
        private void SetCouponApplyInfoData(BradanexCouponTemplate couponTemplate)
        {
            // Assigned before the check flags because setting it true clears IsCheckBrand,
            // IsCheckProduct and both selections. The check setters that follow only push it to
            // false. bradanexCouponApplyInfoVo must be non-null here, because from this point on
            // it is read without a null check.
            IsUseRangeUnlimit = couponTemplate.bradanexCouponApplyInfoVo.applyRuleType == 1;

            if (couponTemplate.bradanexCouponApplyInfoVo.brand != null
                && couponTemplate.bradanexCouponApplyInfoVo.brand.Count > 0)
            {
                // Checked when any brand entry lists brands. A product-only template carries one
                // empty brand entry, which leaves the box unchecked. Only brand[0] is turned back
                // into picker items.
                this.IsCheckBrand = couponTemplate.bradanexCouponApplyInfoVo.brand.Any(b => b.brandlist.Count > 0);
                var brandList = couponTemplate.bradanexCouponApplyInfoVo.brand[0].brandlist;

                var brandSource = new ObservableCollection<ShowBrandModel>();
                for (int index = 0; index < brandList.Count; index++)
                {
                    // Codes are looked up in BaseManager.BrandList, and unknown codes are dropped.
                    // BackInfo is replaced only when at least one brand matched.
                    var brand = BaseManager.BrandList?.FirstOrDefault(p => p.brandCode == brandList[index].brandCode);
                    if (brand != null)
                    {
                        ShowBrandModel brandSourceModel = new ShowBrandModel(brand);
                        brandSourceModel.IsSelected = true;
                        brandSource.Add(brandSourceModel);
                    }
                }
                if (brandSource.Count > 0)
                {
                    BrandPost.BackInfo = brandSource;
                }
            }

            if (couponTemplate.bradanexCouponApplyInfoVo.prod != null
                 && couponTemplate.bradanexCouponApplyInfoVo.prod.Count > 0)
            {
                // Same pattern for products. The empty prod entry of a brand-only template leaves
                // the box unchecked, which also clears ProdList.
                this.IsCheckProduct = couponTemplate.bradanexCouponApplyInfoVo.prod.Any(b => b.prodlist.Count > 0);
                var prodList = couponTemplate.bradanexCouponApplyInfoVo.prod[0].prodlist;

                var prodSource = new ObservableCollection<ShowProdModel>();
                for (int index = 0; index < prodList.Count; index++)
                {
                    var prod = BaseManager.FullProdList?.FirstOrDefault(p => p.prodId == prodList[index].prodId);
                    if (prod != null)
                    {
                        ShowProdModel prodSourceModel = new ShowProdModel(prod,true);
                        // The flag number is turned back into its required or optional label. A
                        // flag other than 1 or 2 gives a null label.
                        prodSourceModel.RequiredProd = ProdRequiredType.FirstOrDefault(p => p.Value == prodList[index].flag).Key;
                        prodSourceModel.ProdCount = prodList[index].minNumber;
                        prodSourceModel.IsSelected = true;
                        prodSource.Add(prodSourceModel);
                    }
                }
                if (prodSource.Count > 0)
                {
                    ProdPost.BackInfo = prodSource;
                }
            }
        }

        /// <summary> 添加满减规则 </summary>
        private void AddCouponLadder(ShowCouponGradeModel tempModel = null)
        {
            // Routes a row, new or restored, to the ladder its type uses and stamps the matching
            // CouponGradeEnum. For type "1", anything except amount mode (null included) sends the
            // row to FullReductionPercList and returns early. Every other key, unknown ones
            // included, adds to CouponLadderList. Each list stops accepting rows at ten, and an
            // extra row is dropped without notice.
            if(tempModel == null)
            {
                // A new row is numbered after the list it will join. An explicit false counts the
                // percent list, and anything else counts the amount list.
                tempModel = new ShowCouponGradeModel(IsFullReductionAmount == false ? FullReductionPercList.Count + 1 : CouponLadderList.Count + 1);
            }
            switch (CouponType.Key)
            {
                case "1":
                    if (IsFullReductionAmount == true)
                    {
                        tempModel.CouponGrade = CouponGradeEnum.FullReductionAmount;
                    }
                    else
                    {
                        tempModel.CouponGrade = CouponGradeEnum.FullReductionPercent;
                        if (FullReductionPercList.Count < 10)
                        {
                            // The percent row is renumbered here, so this index also replaces the
                            // one a restored grade arrived with.
                            tempModel.SortIndex = FullReductionPercList.Count + 1;
                            FullReductionPercList.Add(tempModel);
                        }
                        return;
                    }
                    break;
                case "2":
                    tempModel.CouponGrade = CouponGradeEnum.FullPresent;
                    break;
                case "3":
                    tempModel.CouponGrade = CouponGradeEnum.PartLadderReduction;
                    break;
                case "4":
                    tempModel.CouponGrade = CouponGradeEnum.PartDoubleReduction;
                    break;
                case "5":
                    tempModel.CouponGrade = CouponGradeEnum.PartLadderPresent;
                    break;
                case "6":
                    tempModel.CouponGrade = CouponGradeEnum.PartDoublePresent;
                    break;
            }

            if (CouponLadderList.Count < 10)
            {
                CouponLadderList.Add(tempModel);
            }
        }

        /// <summary>
        /// Sets the per-type defaults, then creates the three post models and loads the activity
        /// type list. Type "1" starts in amount mode. "4" and "6" set their unladder flag to true,
        /// "3" and "5" set it to false, and other keys set no flag.
        /// </summary>
        private void InitCouponInfo()
        {
            switch (CouponType.Key)
            {
                case "1":
                    IsFullReductionAmount = true;
                    break;
                case "4":
                    IsPartReductionUnladder = true;
                    break;
                case "3":
                    IsPartReductionUnladder = false;
                    break;
                case "6":
                    IsPartPresentUnladder = true;
                    break;
                case "5":
                    IsPartPresentUnladder = false;
                    break;
            }

            // The post models are created here and nowhere else in this class. Setters such as
            // IsUseRangeUnlimit and IsSuperpositionUse write to them without null checks.
            BrandPost = new DeliverPostBackModel();
            ProdPost = new DeliverPostBackModel();
            CouponPost = new DeliverPostBackModel();

            ActivityTypeList = BaseManager.GetLocalCommonDict("couponActivityType");
            // Defaults to the first entry. An empty dictionary leaves a default pair with a null
            // Key.
            ActivityType = ActivityTypeList.FirstOrDefault();
        }

        #region Methods
        /// <summary> 生成描述 </summary>
        public void FillDetail()
        {
            // Joins up to four sections and numbers only the non-empty ones, so a missing section
            // leaves no gap in the numbering. Trace: grade text and range text present,
            // calculation type and stacking unset, gives "1. " before the grade text and "2. "
            // before the range text. Each section already ends in a line break from AppendLine. In
            // read-only mode, or with auto-fill off, Detail is not touched.
            StringBuilder stringBuilder = new StringBuilder();
            if (IsAutoFillDetail && !_isReadonly)
            {
                var seq = 1;
                var gradeInfo = FillGradeDetail();
                if (!string.IsNullOrEmpty(gradeInfo))
                {
                    stringBuilder.AppendFormat("{0}. {1}", seq, gradeInfo);
                    seq++;
                }
                var calType = FillCalculateType();
                if (!string.IsNullOrEmpty(calType))
                {
                    stringBuilder.AppendFormat("{0}. {1}", seq, calType);
                    seq++;
                }
                var applyInfo = FillApplyInfoDetail();
                if (!string.IsNullOrEmpty(applyInfo))
                {
                    stringBuilder.AppendFormat("{0}. {1}", seq, applyInfo);
                    seq++;
                }
                var superpositionRule = FillSuperpositionRuleDetail();
                if (!string.IsNullOrEmpty(superpositionRule))
                {
                    stringBuilder.AppendFormat("{0}. {1}", seq, superpositionRule);
                    seq++;
                }
                Detail = stringBuilder.ToString();
            }
        }
        /// <summary>
        /// Writes one line per ladder row in the wording of the coupon type. Type "1" with no mode
        /// chosen, and unknown keys, produce an empty string, which FillDetail skips. Gift rows
        /// list each selected gift as name*count, joined by a comma and a line break, and add the
        /// gift note when one is set.
        /// </summary>
        private string FillGradeDetail()
        {
            var stringBuilder = new StringBuilder();
            switch (CouponType.Key)
            {
                case "1": // 优惠 满减
                    if (IsFullReductionAmount == true)
                    {
                        foreach (var item in CouponLadderList)
                        {
                            stringBuilder.AppendLine($"满{item.ReducedAmt}元，减{item.DiscountedAmt}元");
                        }
                    }
                    else if (IsFullReductionAmount == false)
                    {
                        foreach (var item in FullReductionPercList)
                        {
                            stringBuilder.AppendLine($"满{item.ReducedAmt}元，优惠{item.Discounted}%，最大优惠金额{item.DiscountedMaxAmt}元");
                        }
                    }
                    break;
                case "2": //满赠
                    foreach (var item in CouponLadderList)
                    {
                        StringBuilder gifts = new StringBuilder();
                        // Reads the row's GiftPost.BackInfo, not GiftList, filtered to selected
                        // gifts. A missing list gives no gift text.
                        var giftSource = item.GiftPost.BackInfo as IList<ShowProdModel>;
                        var giftList = giftSource?.Where(s => s.IsSelected).ToList();
                        for (int i = 0; i < giftList?.Count; i++)
                        {
                            gifts.AppendFormat("  {0}*{1}", giftList[i].Info.prodNameZh, giftList[i].GiftCount);
                            if (i + 1 != giftList.Count) { gifts.AppendLine("，"); };
                        }
                        string giftFill = string.IsNullOrEmpty(gifts.ToString()) ? "" : $"赠以下商品：\r\n{gifts.ToString()}";
                        string giftDesc = string.IsNullOrEmpty(item.GiftDesc) ? "" : $"\r\n  关于赠品:{item.GiftDesc}";
                        stringBuilder.AppendLine($"满{item.FullGiveAmt}元，{giftFill} {giftDesc}");
                    }
                    break;
                case "3": //阶梯满减
                    foreach (var item in CouponLadderList)
                    {
                        stringBuilder.AppendLine($"满{item.Count}件，减{item.DiscountedAmt}元");
                    }
                    break;
                case "4": //阶梯双品满减
                    foreach (var item in CouponLadderList)
                    {
                        stringBuilder.AppendLine($"每满{item.Count}件，减{item.DiscountedAmt}元，最高优惠{item.DiscountedMaxAmt}元");
                    }
                    break;
                case "5": //阶梯满赠
                    foreach (var item in CouponLadderList)
                    {
                        StringBuilder gifts = new StringBuilder();
                        var giftSource = item.GiftPost.BackInfo as IList<ShowProdModel>;
                        var giftList = giftSource?.Where(s => s.IsSelected).ToList();
                        for (int i = 0; i < giftList?.Count; i++)
                        {
                            gifts.AppendFormat("   {0}*{1}", giftList[i].Info.prodNameZh, giftList[i].GiftCount);
                            if (i + 1 != giftList.Count) { gifts.AppendLine("，"); }
                        }
                        string giftFill = string.IsNullOrEmpty(gifts.ToString()) ? "" : $"赠以下商品：\r\n{gifts.ToString()}";
                        string giftDesc = string.IsNullOrEmpty(item.GiftDesc) ? "" : $"关于赠品:{item.GiftDesc}";
                        stringBuilder.AppendLine($"满{item.Count}件，{giftFill}\r\n  {giftDesc}");
                    }
                    break;
                case "6": //双品阶梯满赠
                    foreach (var item in CouponLadderList)
                    {
                        StringBuilder gifts = new StringBuilder();
                        var giftSource = item.GiftPost.BackInfo as IList<ShowProdModel>;
                        var giftList = giftSource?.Where(s => s.IsSelected).ToList();
                        for (int i = 0; i < giftList?.Count; i++)
                        {
                            gifts.AppendFormat("   {0}*{1}", giftList[i].Info.prodNameZh, giftList[i].GiftCount);
                            if (i + 1 != giftList.Count) { gifts.AppendLine("，"); }
                        }

                        string giftFill = string.IsNullOrEmpty(gifts.ToString()) ? "" : $"赠以下商品：\r\n{gifts.ToString()}";
                        string giftDesc = string.IsNullOrEmpty(item.GiftDesc) ? "" : $"关于赠品:{item.GiftDesc}";

                        // Times shows only when it is set.
                        string times = item.Times == null ? "" : $"最多赠{item.Times}次";
                        stringBuilder.AppendLine($"每满{item.Count}件，{giftFill}\r\n  {giftDesc}\r\n  {times}");
                    }
                    break;
                default:
                    break;
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Empty while IsOrderDiscount is null, so FillDetail leaves this section out.
        /// </summary>
        private string FillCalculateType()
        {
            var stringBuilder = new StringBuilder();
            if (IsOrderDiscount == true)
            {
                stringBuilder.AppendLine("优惠按全单计算");
            }
            else if (IsOrderDiscount == false)
            {
                stringBuilder.AppendLine("优惠按指定品牌或指定商品计算");
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Describes the product range. For a limited range it lists at most five brands and five
        /// products, each followed by a "..." line when more remain. Trace: seven selected brands
        /// print five names and then "...". Each product line joins name, count and required label,
        /// leaving out any piece that is empty.
        /// </summary>
        private string FillApplyInfoDetail()
        {
            var stringBuilder = new StringBuilder();
            if (IsUseRangeUnlimit == true)
            {
                stringBuilder.AppendLine("优惠适用全店商品");
            }
            else if (IsUseRangeUnlimit == false)
            {
                stringBuilder.AppendLine("优惠适用部分品牌和商品");

                var brandList = (BrandPost.BackInfo as IList<ShowBrandModel>)?.Where(s => s.IsSelected).ToList();
                var prodList = (ProdPost.BackInfo as IList<ShowProdModel>)?.Where(s => s.IsSelected).ToList();

                if (IsCheckBrand == true && brandList != null && brandList.Count > 0)
                {
                    stringBuilder.AppendLine("  优惠适用于以下品牌:");
                    int seq = 0;
                    foreach (var brand in brandList)
                    {
                        seq++;
                        if (seq > 5)
                        {
                            stringBuilder.AppendLine($"...");
                            break;
                        }
                        stringBuilder.AppendLine($"  {brand.Info.brandName}");
                    }
                }
                if (IsCheckProduct == true && prodList != null && prodList.Count > 0)
                {
                    stringBuilder.AppendLine("  优惠适用于以下商品:");
                    int seq = 0;
                    foreach (var prod in prodList)
                    {
                        seq++;
                        if (seq > 5)
                        {
                            stringBuilder.AppendLine($"...");
                            break;
                        }

                        string prodName = string.IsNullOrEmpty(prod.Info.prodNameZh) ? "" : $"  商品:{prod.Info.prodNameZh}";
                        string prodCount = string.IsNullOrEmpty(prod.ProdCount) ? "" : $"数量:{prod.ProdCount}";
                        string required = string.IsNullOrEmpty(prod.RequiredProd) ? "" : $"{prod.RequiredProd}商品";

                        stringBuilder.AppendLine($"{prodName} {prodCount} {required}");
                    }
                }
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// States whether stacking with own coupons is allowed, and names up to five excluded
        /// coupons. Bradanex stacking is mentioned only while own-coupon stacking is allowed. A
        /// null IsSuperpositionUse gives an empty string.
        /// </summary>
        private string FillSuperpositionRuleDetail()
        {
            var stringBuilder = new StringBuilder();
            if (IsSuperpositionUse == true)
            {
                stringBuilder.AppendLine("该优惠券可与自建优惠券叠加使用");
                var coupons = (CouponPost?.BackInfo as IList<ShowCouponRefactorModel>)?.Where(c => c.IsSelected).ToList();
                if (coupons != null && coupons.Count > 0)
                {
                    stringBuilder.AppendLine("  但该优惠券不可与以下优惠券叠加使用:");
                    int seq = 0;
                    foreach (var item in coupons)
                    {
                        seq++;
                        if (seq > 5)
                        {
                            stringBuilder.AppendLine($"...");
                            break;
                        }
                        // Uses ShowData.title, which in this class only the R9908getTemplateList
                        // constructor sets.
                        stringBuilder.AppendLine($"  {item.ShowData.title}");
                    }
                }
            }
            else if (IsSuperpositionUse == false)
            {
                stringBuilder.AppendLine("该优惠券不可与任何优惠券叠加使用");
            }

            if (IsSuperpositionUse == true)
            {
                if (IsSuperpositionBradanexCoupon == true)
                {
                    stringBuilder.AppendLine("该优惠券可与优购通优惠券叠加使用");
                }
                else
                {
                    stringBuilder.AppendLine("该优惠券不可与优购通优惠券叠加使用");
                }
            }
            return stringBuilder.ToString();
        }
        #endregion
    }
}
