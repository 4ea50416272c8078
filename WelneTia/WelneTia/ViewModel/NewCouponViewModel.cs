/*
 * Drives the page for creating a coupon or viewing an existing one. OnInit reads the navigation
 * payload: a ShowCouponModel opens read-only, and anything else is taken as a coupon type key, for
 * which a fresh model is built. That key picks which of four input sections is visible. Range,
 * gift and brand choices go out to selection pages through three DeliverPostBackModel objects,
 * whose BackInfo holds the picked items when the pages return. FillDetail rebuilds the numbered
 * description text from the model and those selections after each change, and SaveCmd copies the
 * selections into the model, builds the request and sends it through CouponManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class NewCouponViewModel : BaseViewModel
    {
        /// <summary>
        /// Set before CreateCoupon and cleared in its callback, so SaveCmd ignores further taps
        /// while a create request is pending; it is never set when GetSendData returns null,
        /// because nothing is sent then.
        /// </summary>
        bool isRequesting = false;

        #region Visibile Property
        private bool _isReadOnly;
        /// <summary>
        /// Set only in OnInit when an existing coupon is opened; while true, FillDetail leaves
        /// Detail untouched and OverviewCmd skips InitVisbleCouponType.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { Set(() => IsReadOnly, ref _isReadOnly, value); }
        }
        /// <summary>
        /// Setting this also reruns FillDetail, so switching it on regenerates Detail at once,
        /// while switching it off stops later regeneration but keeps the current text. Setting it
        /// to true requires ShowCouponModel to be assigned, as FillDetail reads it.
        /// </summary>
        public bool IsAutoFillDetail
        {
            get { return _isAutoFillDetail; }
            set
            {
                Set(() => IsAutoFillDetail, ref _isAutoFillDetail, value);
                FillDetail();
            }
        }
        private bool _isAutoFillDetail = true;
        private bool _isShowingFullReduction;
        /// <summary>
        /// The four IsShowing flags are set only in OnInit; at most one becomes true, chosen by
        /// CouponType "1", "2", "4" or "6", and any other key leaves all four false.
        /// </summary>
        public bool IsShowingFullReduction
        {
            get { return _isShowingFullReduction; }
            set { Set(() => IsShowingFullReduction, ref _isShowingFullReduction, value); }
        }
        private bool _isShowingFullPresent;
        public bool IsShowingFullPresent
        {
            get { return _isShowingFullPresent; }
            set { Set(() => IsShowingFullPresent, ref _isShowingFullPresent, value); }
        }
        private bool _isShowingPartReduction;
        public bool IsShowingPartReduction
        {
            get { return _isShowingPartReduction; }
            set { Set(() => IsShowingPartReduction, ref _isShowingPartReduction, value); }
        }
        private bool _isShowingPartPresent;
        public bool IsShowingPartPresent
        {
            get { return _isShowingPartPresent; }
            set { Set(() => IsShowingPartPresent, ref _isShowingPartPresent, value); }
        }
        private bool _isAllProducts;
        /// <summary>
        /// IsAllProducts, IsPartProducts and IsSingleBrand mirror the chosen range; OnRangSelected
        /// sets exactly one of them true for keys "1", "5" and "2".
        /// </summary>
        public bool IsAllProducts
        {
            get { return _isAllProducts; }
            set { Set(() => IsAllProducts, ref _isAllProducts, value); }
        }
        private bool _isPartProducts;
        public bool IsPartProducts
        {
            get { return _isPartProducts; }
            set { Set(() => IsPartProducts, ref _isPartProducts, value); }
        }
        private bool _isSingleBrand;
        public bool IsSingleBrand
        {
            get { return _isSingleBrand; }
            set { Set(() => IsSingleBrand, ref _isSingleBrand, value); }
        }
        #endregion

        /// <summary>
        /// Round-trip object handed to SelectProdListPage when the range is limited to picked
        /// products; SaveCmd reads its BackInfo as an ObservableCollection of ShowProdModel, and
        /// FillDetailFromRangType reads it as an IList.
        /// </summary>
        private DeliverPostBackModel _ProdPost;
        public DeliverPostBackModel ProdPost
        {
            get { return _ProdPost; }
            set { Set(() => ProdPost, ref _ProdPost, value); }
        }

        /// <summary>
        /// Carries gift choices to and from SelectProdListPage; unlike ProdPost it is created with
        /// Info set to Consts.Deliver_Selection_Gift. Coupon types "2" and "6" both read the
        /// selected gifts and their GiftCount from its BackInfo.
        /// </summary>
        private DeliverPostBackModel _giftPost;
        public DeliverPostBackModel GiftPost
        {
            get { return _giftPost; }
            set { Set(() => GiftPost, ref _giftPost, value); }
        }

        /// <summary>
        /// Carries the brand choice to and from SelectBrandListPage; BackInfo is read as a list of
        /// ShowBrandModel, and only the first selected brand is used.
        /// </summary>
        private DeliverPostBackModel _brandPost;
        public DeliverPostBackModel BrandPost
        {
            get { return _brandPost; }
            set { Set(() => BrandPost, ref _brandPost, value); }
        }

        /// <summary>
        /// Holds the values the form edits and is the source for both the Detail text and the
        /// request built by GetSendData.
        /// </summary>
        private ShowCouponModel _showCouponModel;
        public ShowCouponModel ShowCouponModel
        {
            get { return _showCouponModel; }
            set { Set(() => ShowCouponModel, ref _showCouponModel, value); }
        }

        /// <summary>
        /// Key of the coupon type as a string; OnInit uses it to select the visible section.
        /// </summary>
        private string _couponType;
        public string CouponType
        {
            get { return _couponType; }
            set { Set(() => CouponType, ref _couponType, value); }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // The three post objects are created here because the selection pages receive them
            // directly, and SaveCmd and FillDetail read their BackInfo.
            BrandPost = new DeliverPostBackModel();
            ProdPost = new DeliverPostBackModel();
            GiftPost = new DeliverPostBackModel() { Info = Consts.Deliver_Selection_Gift };
            // An existing coupon arrives as a ShowCouponModel and is shown read-only; its type key
            // comes from the model's CouponType pair.
            if (DeliverContext.Info is ShowCouponModel)
            {
                ShowCouponModel = (ShowCouponModel)DeliverContext.Info;
                CouponType = ShowCouponModel.CouponType.Key;
                IsReadOnly = true;
                GetCouponInfo();
            }
            else
            {
                // Otherwise the payload itself is the type key, for example "2"; a null payload
                // gives a null CouponType, and then none of the section flags below is set.
                CouponType = DeliverContext.Info?.ToString();
                // A model that is already assigned is kept rather than replaced.
                if (ShowCouponModel == null) ShowCouponModel = new ShowCouponModel(CouponType);
            }

            if (CouponType == "1")
            {
                IsShowingFullReduction = true;
            }
            else if (CouponType == "2")
            {
                IsShowingFullPresent = true;
            }
            else if (CouponType == "4")
            {
                IsShowingPartReduction = true;
            }
            else if (CouponType == "6")
            {
                IsShowingPartPresent = true;
            }
        }

        private RelayCommand _goBack;
        public RelayCommand GoBack
        {
            get
            {
                // Created on first use and cached, so every binding gets the same command
                // instance.
                return _goBack ?? (_goBack = new RelayCommand(() =>
                {
                    // Navigation goes through InvokeOnUI; SaveCmd also executes this command from
                    // inside the CreateCoupon callback.
                    CommonHelper.InvokeOnUI(() =>
                    {
                        ViewModelLocator.Common.HomeInnerPageService.GoBack();
                    });
                }));
            }
        }

        private RelayCommand _saveCmd;
        public RelayCommand SaveCmd
        {
            get
            {
                return _saveCmd ?? (_saveCmd = new RelayCommand(() =>
                {
                    // The whole save is skipped while a previous one is still waiting for its
                    // callback.
                    if (!isRequesting)
                    {
                        // Detail is refreshed first so the saved coupon carries text that matches
                        // the current selections.
                        FillDetail();

                        // Only items with IsSelected set are kept; if BackInfo is null or of
                        // another type, the ?. yields null rather than an empty list.
                        ShowCouponModel.SelectedProds = (ProdPost.BackInfo as System.Collections.ObjectModel.ObservableCollection<ShowProdModel>)?.Where(s => s.IsSelected).ToList();
                        ShowCouponModel.SelectedGifts = (GiftPost.BackInfo as System.Collections.ObjectModel.ObservableCollection<ShowProdModel>)?.Where(s => s.IsSelected).ToList();
                        // A brand range keeps a single brand: the first selected one, or null when
                        // none is selected.
                        ShowCouponModel.SelectedBrand = (BrandPost.BackInfo as List<ShowBrandModel>)?.Where(s => s.IsSelected).FirstOrDefault();

                        // A null result means no request is made, and isRequesting stays false.
                        Conditions973 c = ShowCouponModel.GetSendData();
                        if (c != null)
                        {
                            isRequesting = true;
                            CouponManager.CreateCoupon(c, (bSucc, str, obj) =>
                            {
                                // Cleared before the result is checked, so another save can be
                                // attempted after a failure.
                                isRequesting = false;
                                // On success a message is shown and the page navigates back; on
                                // failure the returned message str is shown and the form stays
                                // open.
                                if (bSucc)
                                {
                                    DialogService.ShowMessage("新增优惠券成功！", "提示");
                                    GoBack.Execute(null);
                                }
                                else
                                {
                                    DialogService.ShowMessage(str, "提示");
                                }

                            });
                        }
                    }
                }));
            }
        }
        private RelayCommand _addGiftCommand;
        public RelayCommand AddGiftCommand
        {
            get
            {
                return _addGiftCommand ?? (_addGiftCommand = new RelayCommand(() =>
                {
                    // Opens the product picker for gifts; the continuation runs when the returned
                    // task completes and may not be on the UI thread, so FillDetail, which sets a
                    // bound property, is marshalled back through InvokeOnUI.
                    DialogService.ShowSlidePopPage("SelectProdListPage", QuavoTor.Service.Diaglog.DialogType.None, GiftPost, true).ContinueWith(task =>
                    {
                        CommonHelper.InvokeOnUI(() => { FillDetail(); });
                    });
                }));
            }
        }

        private RelayCommand<KeyValuePair<string, string>> _selectRangTypeCmd;
        public RelayCommand<KeyValuePair<string, string>> SelectRangTypeCmd
        {
            get
            {
                // The command passes a non-nullable pair into OnRangSelected's nullable parameter,
                // so the null check there always passes for calls made from here.
                return _selectRangTypeCmd ?? (_selectRangTypeCmd = new RelayCommand<KeyValuePair<string, string>>((type) =>
                {
                    OnRangSelected(type);
                }));
            }
        }

        private RelayCommand<KeyValuePair<string, string>> _selectPayRuleCmd;
        public RelayCommand<KeyValuePair<string, string>> SelectPayRuleCmd
        {
            get
            {
                return _selectPayRuleCmd ?? (_selectPayRuleCmd = new RelayCommand<KeyValuePair<string, string>>((type) =>
                {
                    OnPayRuleSelected(type);
                }));
            }
        }

        private RelayCommand _overviewCmd;
        public RelayCommand OverviewCmd
        {
            get
            {
                return _overviewCmd ?? (_overviewCmd = new RelayCommand(() =>
                {
                    // Detail is refreshed first so the preview gets the current text.
                    FillDetail();
                    if (ShowCouponModel != null)
                    {
                        if (ShowCouponModel.RangType != null)
                        {
                            // For a brand range, the selected brand's name and code are copied
                            // into the model before it is handed to the preview page; if no brand
                            // is selected, the previous values stay.
                            if (ShowCouponModel.RangType.Value.Key == "2")
                            {
                                ShowCouponModel.SelectedBrand = (BrandPost.BackInfo as List<ShowBrandModel>)?.Where(s => s.IsSelected).FirstOrDefault();
                                if (ShowCouponModel.SelectedBrand != null)
                                {
                                    ShowCouponModel.BrandName = ShowCouponModel.SelectedBrand.Info.brandName;
                                    ShowCouponModel.BrandCode = ShowCouponModel.SelectedBrand.Info.brandCode;
                                }
                            }
                        }

                        // Read-only coupons skip InitVisbleCouponType and are passed on as loaded.
                        if (!IsReadOnly)
                        {
                            ShowCouponModel.InitVisbleCouponType();
                        }
                        DialogService.ShowSlidePopPage("OverviewCouponPage", QuavoTor.Service.Diaglog.DialogType.None, new DeliverModel() { Info = ShowCouponModel }, true);
                    }
                }));
            }
        }

        /// <summary>
        /// Records the range on the model and sets the three range flags. Key "1" needs no picking
        /// and refreshes Detail immediately, while keys "5" and "2" open the product or brand
        /// picker with the matching post object and refresh Detail after it closes. Any other key
        /// only stores the range.
        /// </summary>
        private void OnRangSelected(KeyValuePair<string, string>? rang)
        {
            if (rang != null)
            {
                ShowCouponModel.RangType = rang;
                if (rang.Value.Key == "1")
                {
                    IsPartProducts = false;
                    IsAllProducts = true;
                    IsSingleBrand = false;

                    FillDetail();
                }
                else if (rang.Value.Key == "5")
                {
                    IsPartProducts = true;
                    IsAllProducts = false;
                    IsSingleBrand = false;

                    DialogService.ShowSlidePopPage("SelectProdListPage", QuavoTor.Service.Diaglog.DialogType.None, ProdPost, true).ContinueWith(task =>
                    {
                        CommonHelper.InvokeOnUI(() => { FillDetail(); });
                    });
                }
                else if (rang.Value.Key == "2")
                {
                    IsPartProducts = false;
                    IsAllProducts = false;
                    IsSingleBrand = true;

                    DialogService.ShowSlidePopPage("SelectBrandListPage", QuavoTor.Service.Diaglog.DialogType.None, BrandPost, true).ContinueWith(task =>
                    {
                        CommonHelper.InvokeOnUI(() => { FillDetail(); });
                    });
                }
            }
        }

        /// <summary>
        /// Stores the chosen pay rule pair on the model; FillDetail does not read it, so the Detail
        /// text is unchanged.
        /// </summary>
        private void OnPayRuleSelected(KeyValuePair<string, string>? pay)
        {
            if (pay != null)
            {
                ShowCouponModel.RuleCode = pay;
            }
        }

        private void GetCouponInfo()
        {
        }

        /// <summary>
        /// Builds Detail as numbered clauses in this order: the coupon-type clause, the gift
        /// description, the range clause, then a closing clause saying coupons of the same funder
        /// do not stack. Example: type "1" with IsFullReductionAmount true, Price 100 and Score 10,
        /// no GiftDesc and range "1" gives "1. 满100元，减10元", "2. 优惠适用全店商品", then "3." with the
        /// closing clause; each clause ends in a line break except the last.
        /// </summary>
        private void FillDetail()
        {
            StringBuilder sb = new StringBuilder();
            // Read-only coupons, and coupons with auto fill switched off, keep their existing
            // Detail.
            if (!IsReadOnly && IsAutoFillDetail)
            {
                int currCount = 1;

                string type_str = FillDetailFromCouponType();
                if (!string.IsNullOrEmpty(type_str))
                {
                    sb.AppendFormat("{0}. {1}", currCount, type_str);
                    currCount++;
                }
                if (!string.IsNullOrEmpty(ShowCouponModel.GiftDesc))
                {
                    sb.AppendFormat("{0}. {1}", currCount, string.Format("关于赠品：{0}\r\n", ShowCouponModel.GiftDesc));
                    currCount++;
                }
                if (ShowCouponModel.RangType != null)
                {
                    string range_str = FillDetailFromRangType();
                    if (!string.IsNullOrEmpty(range_str))
                    {
                        sb.AppendFormat("{0}. {1}", currCount, range_str);
                    }
                    // The counter advances whenever a range is set, even if its clause came out
                    // empty; for example, a brand range with no brand picked numbers the closing
                    // clause 3 right after clause 1.
                    currCount++;
                }
                // The closing clause is added only when the type clause exists, so an incomplete
                // type setup yields at most the gift and range clauses.
                if (!string.IsNullOrEmpty(type_str))
                {
                    sb.AppendFormat("{0}. {1}", currCount, "此优惠券不与其他同一出资方优惠券叠加使用");
                }

                ShowCouponModel.Detail = sb.ToString();
            }
        }

        /// <summary>
        /// Returns the range clause with a trailing line break, or an empty string for a brand
        /// range with no selection and for keys other than "1", "2" and "5". It reads RangType
        /// through .Value, so callers check RangType for null first.
        /// </summary>
        private string FillDetailFromRangType()
        {
            StringBuilder sb = new StringBuilder();

            var rangKey = ShowCouponModel.RangType.Value.Key;
            switch (rangKey)
            {
                case "1":
                    sb.AppendLine("优惠适用全店商品");
                    break;
                case "2":
                    // Only the first selected brand is named in the clause.
                    var blist = (BrandPost.BackInfo as IList<ShowBrandModel>)?.Where(s => s.IsSelected).ToList();
                    if (blist?.Count > 0)
                    {
                        sb.AppendLine(string.Format("优惠仅限{0}使用", blist.FirstOrDefault().Info.brandName));
                    }
                    break;
                case "5":
                    StringBuilder ssb = new StringBuilder();
                    var plist = (ProdPost.BackInfo as IList<ShowProdModel>)?.Where(s => s.IsSelected).ToList();
                    // icount is null when BackInfo is missing or not an IList; the lifted
                    // comparison i < null is false, so the loop is skipped and the clause ends
                    // without a list.
                    var icount = plist?.Count;
                    for (int i = 0; i < icount; i++)
                    {
                        // At most five names are listed. With seven selected, names 0 to 4 are
                        // each followed by a comma and a line break, then the sixth pass appends
                        // the ellipsis and stops; with exactly five, the last name gets no comma
                        // and no ellipsis follows.
                        if (i == 5)
                        {
                            ssb.Append("   ......");
                            break;
                        }
                        else
                            ssb.AppendFormat("   {0}", plist[i].Info.prodNameZh);
                        if (i + 1 != icount)
                            ssb.AppendLine("，");
                    }
                    // The product list is put on its own line only when it is not empty.
                    sb.AppendLine(string.Format("优惠适用以下商品：{0}", string.IsNullOrEmpty(ssb.ToString()) ? "" : "\r\n" + ssb.ToString()));
                    break;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns the coupon-type clause with a trailing line break, or an empty string for an
        /// unknown key or for a type "1" coupon whose IsFullReductionAmount is unset.
        /// </summary>
        private string FillDetailFromCouponType()
        {
            StringBuilder sb = new StringBuilder();

            var coupon_type_key = ShowCouponModel.CouponType.Key;
            List<ShowProdModel> selectedProds;
            int i;
            switch (coupon_type_key)
            {
                case "2":
                    StringBuilder ssb = new StringBuilder();
                    var plist = (GiftPost.BackInfo as IList<ShowProdModel>)?.Where(s => s.IsSelected).ToList();
                    selectedProds = plist;
                    // Gifts are written as name*GiftCount and separated by a comma and a line
                    // break; two gifts, A with count 1 and B with count 2, give "A*1，" and "B*2"
                    // on separate indented lines.
                    for (i = 0; i < selectedProds?.Count; i++)
                    {
                        ssb.AppendFormat("   {0}*{1}", selectedProds[i].Info.prodNameZh, selectedProds[i].GiftCount);
                        if (i + 1 != selectedProds.Count)
                            ssb.AppendLine("，");
                    }

                    sb.AppendLine(string.Format("满{0}元，赠以下商品：{1}", ShowCouponModel.Price, string.IsNullOrEmpty(ssb.ToString()) ? "" : "\r\n" + ssb.ToString()));
                    break;
                case "1":
                    // IsFullReductionAmount picks between a fixed amount off, built from Price and
                    // Score, and a percentage off capped at MaxBouns, built from PercPrice and
                    // PercScore.
                    if (ShowCouponModel.IsFullReductionAmount != null)
                    {
                        if (ShowCouponModel.IsFullReductionAmount == true)
                            sb.AppendLine(string.Format("满{0}元，减{1}元", ShowCouponModel.Price, ShowCouponModel.Score));
                        else
                            sb.AppendLine(string.Format("满{0}元，优惠{1}%，最大优惠金额{2}元", ShowCouponModel.PercPrice, ShowCouponModel.PercScore, ShowCouponModel.MaxBouns));
                    }
                    break;
                case "6":
                    // Same gift listing as type "2", but the threshold is the item Count instead
                    // of a Price.
                    ssb = new StringBuilder();
                    plist = (GiftPost.BackInfo as IList<ShowProdModel>)?.Where(s => s.IsSelected).ToList();
                    selectedProds = plist;
                    for (i = 0; i < selectedProds?.Count; i++)
                    {
                        ssb.AppendFormat("   {0}*{1}", selectedProds[i].Info.prodNameZh, selectedProds[i].GiftCount);
                        if (i + 1 != selectedProds.Count)
                            ssb.AppendLine("，");
                    }

                    sb.AppendLine(string.Format("每满{0}件，赠以下商品：{1}", ShowCouponModel.Count, string.IsNullOrEmpty(ssb.ToString()) ? "" : "\r\n" + ssb.ToString()));
                    break;
                case "4":
                    sb.AppendLine(string.Format("每满{0}件，减{1}元", ShowCouponModel.Count, ShowCouponModel.Score));
                    break;
            }

            return sb.ToString();
        }

        private void InitCouponInfo()
        {
            if (ShowCouponModel.products != null)
            {
                var giftList = new System.Collections.ObjectModel.ObservableCollection<ShowProdModel>();
                foreach (var p in ShowCouponModel.products)
                {
                    giftList.Add(new ShowProdModel(p));
                }
                GiftPost.BackInfo = giftList;
            }
            if (ShowCouponModel.RangType.Value.Key == "2")
            {
                if (!string.IsNullOrEmpty(ShowCouponModel.BrandCode))
                {
                    IsSingleBrand = true;
                    var bList = BaseManager.BrandList?.Select(b => new ShowBrandModel(b)).ToList();
                    var selectedBrands = bList?.Where(p => p.Info.brandCode == ShowCouponModel.BrandCode).ToList();
                    selectedBrands.ForEach(brand =>
                    {
                        brand.IsSelected = true;
                    });
                    BrandPost.BackInfo = selectedBrands;
                }
            }
            else if (ShowCouponModel.RangType.Value.Key == "5")
            {
                IsPartProducts = true;
                var prodList = new System.Collections.ObjectModel.ObservableCollection<ShowProdModel>();
                if (ShowCouponModel.productsScope != null)
                {
                    foreach (var p in ShowCouponModel.productsScope)
                    {
                        prodList.Add(new ShowProdModel(p));
                    }
                }
                ProdPost.BackInfo = prodList;
            }
            else
                IsAllProducts = true;
        }
    }
}
