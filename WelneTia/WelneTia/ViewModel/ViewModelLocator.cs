/*
 * Points CommonServiceLocator at SimpleIoc.Default and registers dealer subclasses under the
 * shared base view model types, so anything that resolves CommonViewModel, LoginViewModel,
 * HomeViewModel, PrintViewModel or SystemSettingsViewModel gets the dealer variant. The rest of
 * the class exposes one property per view model for XAML bindings. Most properties go through
 * GetViewModel, three go through GetDesignViewModel, and Print builds a new instance on every
 * read. Dealer properties cast the base registration with as, so they yield null if the registered
 * instance is not the dealer type.
 */
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;

using WelneTia.ViewModel.Pages;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class ViewModelLocator : QuavoTor.ViewModel.ViewModelLocator
    {
        public ViewModelLocator()
        {
            // The registrations below go into SimpleIoc.Default, the same container this provider
            // hands to CommonServiceLocator lookups.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            // Each entry registers a factory under the base type rather than the dealer type. A
            // caller asking for the base type therefore gets the dealer object, and the dealer
            // properties below cast it back.
            SimpleIoc.Default.Register<CommonViewModel>(() => new DealerCommonViewModel());
            SimpleIoc.Default.Register<LoginViewModel>(() => new DealerLoginViewModel());
            SimpleIoc.Default.Register<HomeViewModel>(() => new DealerHomeViewModel());
            SimpleIoc.Default.Register<PrintViewModel>(() => new DealerPrintViewModel());
            SimpleIoc.Default.Register<SystemSettingsViewModel>(() => new DealerSystemSettingsViewModel());
        }

        #region Get
        public ShowImageViewModel ShowImage
        {
            get
            {
                return GetViewModel<ShowImageViewModel>();
            }
        }

        /// <summary>
        /// Static, unlike the other properties, so view models such as DealerCommonViewModel and
        /// ProductGroupViewModel reach it without a locator instance.
        /// </summary>
        public static DealerCommonViewModel Common
        {
            get
            {
                return GetViewModel<CommonViewModel>() as DealerCommonViewModel;
            }
        }
        /// <summary>
        /// Resolves the HomeViewModel registration and casts it; the result is null if that
        /// registration does not produce a DealerHomeViewModel.
        /// </summary>
        public DealerHomeViewModel Home
        {
            get
            {
                return GetViewModel<HomeViewModel>() as DealerHomeViewModel;
            }
        }
        public DealerLoginViewModel Login
        {
            get
            {
                return GetViewModel<LoginViewModel>() as DealerLoginViewModel;
            }
        }
        /// <summary>
        /// Builds a new object on every read instead of using the PrintViewModel registration
        /// above, so each binding gets its own instance and no state is shared between them.
        /// </summary>
        public DealerPrintViewModel Print
        {
            get
            {
                return new DealerPrintViewModel();
            }
        }
        public DealerSystemSettingsViewModel SystemSettings
        {
            get
            {
                return GetViewModel<SystemSettingsViewModel>() as DealerSystemSettingsViewModel;
            }
        }

        /// <summary>
        /// Non-dealer view models from here on are resolved by their own concrete type and returned
        /// without a cast.
        /// </summary>
        public AccountSettingsViewModel AccountSettings
        {
            get
            {
                return GetViewModel<AccountSettingsViewModel>();
            }
        }

        public CashPayViewModel CashPay
        {
            get
            {
                return GetViewModel<CashPayViewModel>();
            }
        }

        public ChangedCauseViewModel ChangedCause
        {
            get
            {
                return GetViewModel<ChangedCauseViewModel>();
            }
        }

        public CurrentSalesViewModel CurrentSales
        {
            get
            {
                return GetViewModel<CurrentSalesViewModel>();
            }
        }

        public DeliverOptionsViewModel DeliverOptions
        {
            get
            {
                return GetViewModel<DeliverOptionsViewModel>();
            }
        }

        public EmployeeListViewModel EmployeeList
        {
            get
            {
                return GetViewModel<EmployeeListViewModel>();
            }
        }

        public BradanexPayViewModel BradanexPay
        {
            get
            {
                return GetViewModel<BradanexPayViewModel>();
            }
        }

        public BradanexBillsViewModel BradanexBills
        {
            get
            {
                return GetViewModel<BradanexBillsViewModel>();
            }
        }

        public InfoPanelViewModel InfoPanel
        {
            get
            {
                return GetViewModel<InfoPanelViewModel>();
            }
        }

        public HtmlWebViewModel HtmlWeb
        {
            get
            {
                return GetViewModel<HtmlWebViewModel>();
            }
        }

        /// <summary>
        /// The binding name Messagelist maps to ChatViewModel.
        /// </summary>
        public ChatViewModel Messagelist
        {
            get
            {
                return GetViewModel<ChatViewModel>();
            }
        }

        public NewEmployeeViewModel NewEmployee
        {
            get
            {
                return GetViewModel<NewEmployeeViewModel>();
            }
        }

        public OrderDetailViewModel OrderDetail
        {
            get
            {
                return GetViewModel<OrderDetailViewModel>();
            }
        }

        public OrderProductViewModel OrderProduct
        {
            get
            {
                return GetViewModel<OrderProductViewModel>();
            }
        }

        /// <summary>
        /// One of three properties, along with ProdList and CouponList, resolved through
        /// GetDesignViewModel instead of GetViewModel.
        /// </summary>
        public OrderSpecialViewModel OrderSpecial
        {
            get
            {
                return GetDesignViewModel<OrderSpecialViewModel>();
            }
        }

        public SelectPrintDataTypeViewModel SelectPrintData
        {
            get
            {
                return GetViewModel<SelectPrintDataTypeViewModel>();
            }
        }

        public ProdListViewModel ProdList
        {
            get
            {
                return GetDesignViewModel<ProdListViewModel>();
            }
        }

        public PromotionViewModel Promotion
        {
            get
            {
                return GetViewModel<PromotionViewModel>();
            }
        }

        public SelfOnSaleListViewModel SelfOnSaleList
        {
            get
            {
                return GetViewModel<SelfOnSaleListViewModel>();
            }
        }

        /// <summary>
        /// The binding name StoreList maps to SfaSrListViewModel.
        /// </summary>
        public SfaSrListViewModel StoreList
        {
            get
            {
                return GetViewModel<SfaSrListViewModel>();
            }
        }

        public WarnMsgViewModel WarnMsg
        {
            get
            {
                return GetViewModel<WarnMsgViewModel>();
            }
        }
        public CustomPrintTemplateViewModel CustomPrint
        {
            get
            {
                return GetViewModel<CustomPrintTemplateViewModel>();
            }
        }
        /// <summary>
        /// The binding name is spelled PreViewPrintTemplate, so XAML must use that exact casing.
        /// </summary>
        public PreviewPrintTemplateViewModel PreViewPrintTemplate
        {
            get
            {
                return GetViewModel<PreviewPrintTemplateViewModel>();
            }
        }

        public CouponListViewModel CouponList
        {
            get
            {
                return GetDesignViewModel<CouponListViewModel>();
            }
        }

        public NewCouponViewModel NewCoupon
        {
            get
            {
                return GetViewModel<NewCouponViewModel>();
            }
        }

        public IssuingCouponListViewModel IssuingCouponList
        {
            get
            {
                return GetViewModel<IssuingCouponListViewModel>();
            }
        }

        /// <summary>
        /// The binding name CouponStatistList maps to CouponUseStatistViewModel.
        /// </summary>
        public CouponUseStatistViewModel CouponStatistList
        {
            get
            {
                return GetViewModel<CouponUseStatistViewModel>();
            }
        }
        public IssuingCouponViewModel IssuingCoupon
        {
            get
            {
                return GetViewModel<IssuingCouponViewModel>();
            }
        }

        //非优惠推荐的优惠到编辑页
        public ModifyPromotionViewModel ModifyPromotion
        {
            get
            {
                return GetViewModel<ModifyPromotionViewModel>();
            }
        }

        /// <summary>
        /// Resolved like the other non-dealer view models, by concrete type through GetViewModel.
        /// </summary>
        public OrderMeetingListViewModel OrderMeetingList
        {
            get
            {
                return GetViewModel<OrderMeetingListViewModel>();
            }
        }
        #endregion
    }
}
