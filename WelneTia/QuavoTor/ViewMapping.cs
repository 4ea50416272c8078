/*
 * Supplies the string codes used across the UI (order tab states, coupon types and scopes, menu
 * ids, page, flyout and window names) and builds the main navigation menu from them. CreateMenu
 * loads the menu list from an XML file through LoadFromXml and takes out three optional menus. It
 * then narrows the list with FilterByAccess and FilterByRole and puts menus back or hides items
 * according to flags on BaseManager, falling back to a built-in list when no file can be read.
 * GetViewKey, GetViewPath, GetView and GetViewPathByKey turn a page name or a page-parameter key
 * into a type name and can create that type by reflection. AutoCreateXamlPage walks the unfiltered
 * menu to write page and view-model source files from templates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using QuavoTor.Logic.Manager;

namespace QuavoTor
{
    /// <summary>
    /// All members are static or const, so the class is used without instances; the only shared
    /// state its methods change lives on BaseManager.
    /// </summary>
    public class ViewMapping
    {
        #region 映射文件

        /// <summary>
        /// Relative to the executable folder: CreateMenu combines it with Config.ExeFolder before
        /// checking that the file exists.
        /// </summary>
        public const string Path_View_Xml = @"Resource\ui\view.xml";

        #endregion

        #region 订单tab名称

        /// <summary>
        /// Order tab codes. They are used as SubMenu.Param, and GetViewKey joins them to the page
        /// name, so the fallback menu's confirm tab becomes the key "OrderSpecialPage-1". The codes
        /// are not sequential, so code that uses them must go by value, not by position.
        /// </summary>
        public const string WaittingConfirm = "1";
        public const string WaittingPay = "5";
        public const string WaittingSend = "6";
        public const string AleadySended = "9";
        public const string AleadyComplted = "7";
        public const string UnReceived = "23";
        public const string CANCEL_SALER = "21";

        /// <summary>
        /// More order tab codes from the same code space; every value in this region is distinct.
        /// </summary>
        public const string AllOrder = "0";
        public const string AleadyCancel = "2";
        public const string AleadyColsed = "11";
        public const string NonPay = "82";
        public const string NotPrint = "81"; //待打印

        #endregion

        #region 优惠券类型

        /// <summary>
        /// Coupon type codes, numbered one to six in the order declared.
        /// </summary>
        public const string Coupon_FullReduction = "1";
        public const string Coupon_FullPresent = "2";
        public const string Coupon_PartLadderReduction = "3";
        public const string Coupon_PartDoubleReduction = "4";
        public const string Coupon_PartLadderPresent = "5";
        public const string Coupon_PartDoublePresent = "6";

        #endregion

        #region 是否可用

        public const string Coupon_InValid = "0";
        public const string Coupon_Valid = "1";

        #endregion

        #region 优惠券适用范围

        /// <summary>
        /// The scope codes overlap: Rang_FullProds and Rang_AllStore are both "1", so a scope value
        /// alone cannot be mapped back to a single constant name.
        /// </summary>
        public const string Rang_FullProds = "1";
        public const string Rang_SingleBrand = "2";
        public const string Rang_PartProds = "5";
        public const string Rang_UserGroup = "0";
        public const string Rang_AllStore = "1";

        #endregion

        #region 我的卡券标记

        public const string PayType_CashPay = "1";

        public const string Payment_All = "";
        public const string Payment_Paid = "1";

        #endregion

        #region 主菜单

        /// <summary>
        /// Menu ids compared with MainMenu.Id. FilterByAccess treats Id_Setting and Id_HuiWallet
        /// specially and always hides Id_Home, while CreateMenu uses Id_DDGL to find the orders
        /// menu whose items it hides.
        /// </summary>
        public const string Id_Home = "_home";
        public const string Id_Setting = "_setting";
        public const string Id_HuiWallet = "_huiwallet";
        public const string Id_DDGL = "_ddgl";
        public const string Id_ZCGL = "_zcgl";

        #endregion

        #region 页面跳转映射集合
        //app form Page

        public const string Page_AccountSettings = "AccountSettingsPage";
        /// <summary>
        /// Page names. By default GetViewPath appends a name to "{Consts.MainProject}.View.Pages.",
        /// so each one must match a type name in that namespace unless one of the special rules
        /// below applies.
        /// </summary>
        public const string Page_BillsSummaryPage = "BillsSummaryPage";
        public const string Page_BillingSummaryDetailPage = "BillingSummaryDetailPage";
        public const string Page_BillingServiceFeeDetailPage = "BillingServiceFeeDetailPage";
        public const string Page_BillingOrderFeeDetailPage = "BillingOrderFeeDetailPage";
        public const string Page_BillingOtherDetailPage = "BillingOtherDetailPage";

        public const string Page_CashPay = "CashPayPage";
        public const string Page_ChanelEdite = "ChanelEditePage";
        public const string Page_ChangedCause = "ChangedCausePage";

        public const string Page_CurrentSales = "CurrentSalesPage";

        public const string Page_DeliverOptions = "DeliverOptionsPage";
        public const string Page_ActivityOptions = "ActivityOptionsPage";
        public const string Page_SelectPrintDataType = "SelectPrintDataTypePage";

        public const string Page_LicenseInfo = "LicenseInfoPage";
        public const string Page_EmployeeList = "EmployeeListPage";
        public const string Page_FeedBackPage = "FeedBackPage";
        /// <summary>
        /// 网页
        /// </summary>
        public const string Page_HtmlWebPage = "HtmlWebPage";

        /// <summary>
        /// 弹出窗口分销计划
        /// </summary>
        public const string Page_HtmlPopWebPage = "HtmlPopWebPage";
        /// <summary>
        /// GetViewPath and GetViewPathByKey resolve this name to the HtmlWebPage type; GetView
        /// applies no such mapping and looks for a type with this exact name.
        /// </summary>
        public const string Page_TemplateWebPage = "TemplateWebPage";

        /// <summary>
        /// 钱包
        /// </summary>
        public const string Page_HuiWallet = "HuiWalletPage";

        public const string Page_HtmlWebPopupPage = "HtmlWebPopupPage";
        public const string Page_HuanxinPage = "HuanxinPage";

        public const string Page_ExchangeChoiceStore = "ExchangeChoiceStorePage";

        /// <summary>
        /// 惠下单缴费账单
        /// </summary>
        public const string Page_BradanexPayPage = "BradanexPayPage";
        /// <summary>
        /// 惠下单-缴费账单-账单详情
        /// </summary>
        public const string Page_BradanexPayDetailPage = "BradanexPayDetailPage";
        /// <summary>
        /// 惠下单账单汇总
        /// </summary>
        public const string Page_BradanexBillsPage = "BradanexBillsPage";
        /// <summary>
        /// 惠下单账单汇总-服务费详情
        /// </summary>
        public const string Page_BradanexFeesServiceDetailPage = "BradanexFeesServiceDetailPage";
        /// <summary>
        /// 惠下单-账单汇总-账单详情
        /// </summary>
        public const string Page_BradanexBillsDetailPage = "BradanexBillsDetailPage";
        /// <summary>
        /// 惠下单-账单-账单快照
        /// </summary>
        public const string Page_BradanexBillingRecordPage = "BradanexBillingRecordPage";
        /// <summary>
        /// 惠下单-账单-特殊服务详情
        /// </summary>
        public const string Page_BillingSpecialInfoPage = "BillingSpecialInfoPage";
        /// <summary>
        /// 惠下单 - 账单 - 地址详情
        /// </summary>
        public const string Page_BillingAddressInfoPage = "BillingAddressInfoPage";
        /// <summary>
        /// 惠下单 - 账单 - 商品详情
        /// </summary>
        public const string Page_BillingAmountDetailPage = "BillingAmountDetailPage";
        
        /// <summary>
        /// app form  -- BradanexOrderServicePage
        /// </summary>
        public const string Page_BradanexOrderServicePage = "BradanexOrderServicePage";
        /// <summary>
        /// 惠下单增币服务
        /// </summary>
        public const string Page_BradanexAddValueServicePage = "BradanexAddValueServicePage";
        /// <summary>
        /// 惠下单账单管理
        /// </summary>
        public const string Page_BradanexBillingManagerPage = "BradanexBillingManagerPage";
        
        /// <summary>
        /// These follow the default rule: the constant's value is the class name looked up under
        /// the main project's View.Pages namespace.
        /// </summary>
        public const string Page_InfoPanel = "InfoPanelPage";
        public const string Page_InputPage = "InputPage";
        public const string Page_ModifyPwdPage = "ModifyPwdPage";
        public const string Page_NewAddChannel = "NewAddChannelPage";
        public const string Page_NewEmployee = "NewEmployeePage";
        public const string Page_NewPaperPage = "NewPaperPage";
        public const string Page_CustomPrintTemplate = "CustomPrintTemplatePage";
        public const string Page_AddPrintMsg = "AddPrintMessagePage";
        public const string Page_OrderDetail = "OrderDetailPage";
        public const string Page_DstBusinessStatistics = "DstBusinessStatisticsPage";
        public const string Page_OrderProduct = "OrderProductPage";
        public const string Page_ProductGroupPage = "ProductGroupPage";
        /// <summary>
        /// 订单导入新商品
        /// </summary>
        public const string Page_ImportOrderProduct = "ImportOrderProductPage";
        public const string Page_ExchangeGoodsEdit = "ExchangeGoodsEditPage";
        public const string Page_OrderSpecial = "OrderSpecialPage";
        public const string Page_OrderMeetingProduct = "OrderMeetingProductPage";
        public const string Page_OrderMeetingStore = "OrderMeetingStorePage";

        public const string Page_PrintPreview = "PrintPreviewPage";
        /// <summary>
        /// The product-list names carry a hyphenated suffix. Because GetViewPathByKey keeps only
        /// the text before the first '-', a key such as "ProdListPage-saler-x" resolves to the
        /// ProdListPage type.
        /// </summary>
        public const string Page_StoreProdList = "ProdListPage-saler";
        public const string Page_VtcProdList = "ProdListPage-vtc";
        public const string Page_DstProdList = "ProdListPage-dst";
        public const string Page_CodProdList = "ProdListPage-cod";
        /// <summary>
        /// A format template: string.Format(Page_ProdList, "vtc") yields the same value as
        /// Page_VtcProdList.
        /// </summary>
        public const string Page_ProdList = "ProdListPage-{0}";
        public const string Page_ImportOrder = "ImportOrderPage";
        public const string Page_DistributorList = "DistributorListPage";
        public const string Page_DistributorChannel = "DistributorChannelPage";
        public const string Page_ProductModify = "ProductModifyPage";
        public const string Page_Promotion = "PromotionPage";
        public const string Page_SelfOnSaleList = "SelfOnSaleListPage";
        public const string Page_SrListPage = "SrListPage";
        public const string Page_StoreList = "StoreListPage";
        public const string Page_SrChat = "SrChatPage";
        public const string Page_SystemSettings = "SystemSettingsPage";
        public const string Page_DriverTip = "PrintDriverTipPage";
        public const string Page_NewCoupon = "NewCouponPage";
        public const string Page_NewCouponRefactor = "NewCouponRefactorPage";
        public const string Page_NewSeckillActivity = "NewSeckillActivityPage";
        public const string Page_AddSeckillActivity = "AddSeckillActivityPage";
        public const string Page_SfaAddOrderProduct = "SfaAddOrderProductPage";
        public const string Page_IssuingCoupon = "IssuingCouponPage";
        public const string Page_IssuingCouponRefactor = "IssuingCouponRefactorPage";
        public const string Page_UnAccessible = "UnAccessiblePage";
        public const string Page_ClearCache = "ClearCachePage";
        public const string Page_ChangePrintPadding = "ChangePrintPaddingPage";
        public const string Page_ModifyPromotionPage = "ModifyPromotionPage";
        /// <summary>
        /// The "HIM_" prefix sends this page to Consts.HIMModule in GetViewPath and GetView:
        /// "HIM_HIMChatPage" becomes "{HIMModule}.HIMChatPage" once the prefix is removed.
        /// </summary>
        public const string Page_HIMChat = "HIM_HIMChatPage";
        public const string Page_HIMIssueCoupon = "HIMIssueCouponPage";
        public const string Page_HIMPickCoupon = "HIMPickCouponPage";
        public const string Page_HIMCreateTeam = "HIMCreateTeamPage";
        public const string Page_HIMManagerTeam = "HIMManagerTeamPage";
        public const string Page_ExchangeGoods = "ExchangeGoodsPage";
        public const string Page_DistributorRestock = "DistributorRestockPage";
        public const string Page_DistributorReturn = "DistributorReturnPage";
        public const string Page_DstIssuingCouponList = "DstIssuingCouponListPage";
        public const string Page_WarehouseProdPage = "WarehouseProdPage";


        /// <summary>
        /// Flyout names are resolved by the same rules as page names; only the prefix of the
        /// constant's name sets them apart.
        /// </summary>
        public const string Flyout_ExchangeProdList = "SelectExchangeProdListPage";
        public const string Flyout_ProdList = "SelectProdListPage";
        public const string Flyout_SecKillProd = "SelectSecKillProdPage";
        public const string Flyout_SelectProdPage = "SelectProdPage";
        public const string Flyout_SelectCouponList = "SelectCouponListPage";
        public const string Flyout_BrandList = "SelectBrandListPage";
        public const string Flyout_CouponType = "SelectCouponTypePage";
        public const string Flyout_CouponRefactorType = "SelectCouponRefactorTypePage";
        public const string Flyout_StoreList = "SelectStoreListPage";
        public const string Flyout_SrList = "SelectSrListPage";
        public const string Flyout_DstListCoupon = "SelectDstListCouponPage";
        public const string Flyout_SrListCoupon = "SelectSrListCouponPage";
        public const string Flyout_ChannelList = "SelectChannelListPage";
        public const string Flyout_OverviewCoupon = "OverviewCouponPage";
        public const string Flyout_PaymentVoucher = "PaymentVoucherPage";
        public const string Flyout_AutoGrantCouponPage = "AddAutoGrantCouponPage";
        public const string Flyout_RepertoryCouponPage = "RepertoryCouponPage";

        public const string Page_UpdateDialog = "UpdateDialogPage";

        #endregion

        #region 窗口页面映射

        /// <summary>
        /// Window names. None of the methods in this class resolves them to types.
        /// </summary>
        public const string Window_Home = "HomeWindow";
        public const string Window_Login = "LoginWindow";
        public const string Window_Print = "PrintWindow";
        public const string Window_Print_New = "PrintPreview";
        public const string Window_ShowImage = "ShowImageWindow";
        public const string Window_PrintPreview = "PrintPreviewWindow";
        public const string Window_Test = "TestWindow";
        public const string Window_Chat = "ChatWindow";
        public const string Window_HtmlWeb = "HtmlWebWindow";

        #endregion

        #region 访问许可

        /// <summary>
        /// Each entry has the form "menuId:page,page", with entries separated by semicolons.
        /// </summary>
        private const string AccessIds = @"_home:InfoPannelPage;
            _ddgl:OrderDetailPage,OrderSpecialPage-1,OrderSpecialPage-6,OrderSpecialPage-7;
            _spgl:ProdListPage;
            _khzgl:StoreListPage,ChanelEditePage;
            _rygl:EmployeeListPage;
            _fygl:CashPayPage,BradanexPayPage;
            _cxxx:PromotionPage;
            _syfx:HtmlWebPage;
            _jxc:HtmlWebPage;
            _sz:SystemSettingsPage;
             ";

        /// <summary>
        /// Passed to FilterByRole for the clerk role in CreateMenu. It disables the employee-list
        /// item under "_rygl", and the trailing ';' produces an empty entry that FilterByRole's
        /// split drops.
        /// </summary>
        private const string ClerkUnAccessId = @"_rygl:EmployeeListPage;";

        #endregion

        #region 公共方法

        /// <summary>
        /// The order of the steps matters. FilterByAccess matches its codes to menus by list
        /// position, so the three optional menus are removed first and their positions are not
        /// counted. They are reinserted only after filtering, so the access code never disables
        /// their items.
        /// </summary>
        public static List<MainMenu> CreateMenu(string accessCode = null)
        {

            var xmlpath = new FileInfo(Path.Combine(Config.ExeFolder, Path_View_Xml));
            if (xmlpath.Exists)
            {
                // LoadFromXml returns null when the file is missing, and the 'as' cast yields null
                // if the result is not a List<MainMenu>; in both cases control falls through to
                // the built-in menu.
                var ls = LoadFromXml(xmlpath.FullName, typeof(List<MainMenu>)) as List<MainMenu>;
                if (ls != null)
                {
                    //分销管理菜单
                    var fxs = ls.FirstOrDefault(m => m.Id == "_fxsgl");
                    //平台分销菜单
                    var fxph = ls.FirstOrDefault(m => m.Id == "_zztgl");
                    //进货单菜单
                    var jhd = ls.FirstOrDefault(m => m.Id == "_jhdgl");
                    // The removed menus stay in the locals fxs, jhd and fxph and are inserted
                    // again further down when the platform-dealer or Dst/Vtc flags call for them.
                    if (fxs != null)
                    {
                        ls.Remove(fxs);
                    }

                    if (jhd != null)
                    {
                        ls.Remove(jhd);
                    }

                    if (fxph != null)
                    {
                        ls.Remove(fxph);
                    }

                    // Without an access code every menu keeps the Visible and AccessEnable values
                    // it was loaded with; AutoCreateXamlPage relies on this by calling CreateMenu
                    // with no argument.
                    if (accessCode != null)
                    {
                        ls = FilterByAccess(ls, accessCode);
                    }


                    // The role filter runs after the access filter, so it can only disable further
                    // items; it never re-enables anything the access code turned off.
                    if (BaseManager.UserRole == "收单员")
                    {
                        ls = FilterByRole(ls, ClerkUnAccessId);
                    }
                    // The restock and return items are hidden, not disabled, so they drop out of
                    // the orders menu while staying in its item list.
                    if (!BaseManager.IsBRATENEX)
                    {
                        //隐藏掉第三方订单的退货申请跟补货申请
                        foreach (var item in ls.FirstOrDefault(m => m.Id == Id_DDGL).Items
                            .Where(P => P.Page == Page_DistributorRestock || P.Page == Page_DistributorReturn))
                        {
                            item.Visible = false;
                        }
                    }
                    //是否是平台分销
                    if (BaseManager.IsPlatformDealer)
                    {
                        // If "_spgl" is missing FindIndex returns -1 and the menus land at the
                        // front; a menu the file does not have is left out.
                        var findex = ls.FindIndex(m => m.Id == "_spgl");
                        // Only non-null menus are inserted, in the order fxs then fxph. With
                        // "_spgl" at index 2, fxs lands at index 3 and fxph at index 4.
                        ls.InsertRange(findex + 1, new[] { fxs, fxph }.Where(m => m != null));
                    }

                    // Dst and Vtc users get the stock menu just after the orders menu. The index
                    // is looked up again here, so a platform-dealer insertion made above is
                    // already counted.
                    if (BaseManager.IsDst || BaseManager.IsVtc)
                    {
                        var findex = ls.FindIndex(m => m.Id == Id_DDGL);
                        if (jhd != null)
                        {
                            ls.Insert(findex + 1, jhd);
                        }
                        //隐藏掉第三方订单的进货跟补货跟账户补货申请
                        foreach (var item in ls.FirstOrDefault(m => m.Id == Id_DDGL).Items
                            .Where(P => P.Page == Page_DistributorRestock || P.Page == Page_DistributorReturn
                                || P.Page == Page_ExchangeGoods))
                        {
                            item.Visible = false;
                        }
                        // For these users the "_dhh" menu is hidden outright, and so is the
                        // issued-coupon list item under "_wdyhq".
                        ls.FirstOrDefault(m => m.Id == "_dhh").Visible = false;
                        ls.FirstOrDefault(m => m.Id == "_wdyhq").Items.FirstOrDefault(P => P.Page == Page_DstIssuingCouponList).Visible = false;
                    }

                    // IsHasVoucher is true only when the "_djq" menu is present, visible and has
                    // at least one visible item. Because this runs after all filtering and hiding,
                    // it reflects what the user can actually see.
                    if (ls.Any(m => m.Id == "_djq" && m.Visible && m.Items.Count > 0 && m.Items.Any(mm => mm.Visible)))
                    {
                        BaseManager.IsHasVoucher = true;
                    }
                    else
                    {
                        BaseManager.IsHasVoucher = false;
                    }

                    // Only this path sets IsHasVoucher; the built-in list below returns without
                    // changing it.
                    return ls;
                }
            }

            // Built-in menu used when the file is missing or cannot be read as a menu list. It
            // skips the access and role filtering and the BaseManager adjustments. The home menu
            // and the settings menu are created hidden, and the settings menu has no Id.
            return new List<MainMenu>
            {
                new MainMenu("首页") {Id = Id_Home, Visible=false, Items = new List<SubMenu>
                {
                    new SubMenu("首页") { Page = Page_InfoPanel },
                    new SubMenu("当期促销") { Page = Page_CurrentSales }
                }},
                new MainMenu("订单管理") { Id = Id_DDGL, Items = new List<SubMenu>
                {
                    new SubMenu("订单明细") { Page = Page_OrderDetail },
                   new SubMenu("待确认") { Page = Page_OrderSpecial,Param = ViewMapping.WaittingConfirm },
                    new SubMenu("待发货") { Page = Page_OrderSpecial,Param = ViewMapping.WaittingSend },
                    new SubMenu("已完成") { Page = Page_OrderSpecial,Param = ViewMapping.AleadyComplted }
                }},
                new MainMenu("商品管理") { Id = "_spgl", Items = new List<SubMenu>
                {
                    new SubMenu("货架管理") {Page = Page_StoreProdList,ShowSubHeader = false},
                }},
                new MainMenu("客户组管理") { Id = "_khzgl", Items = new List<SubMenu>
                {
                    new SubMenu("门店管理") { Page = Page_StoreList },
                    new SubMenu("渠道管理") { Page = Page_ChanelEdite }
                }},
                new MainMenu("人员管理") { Id = "_rygl", Items = new List<SubMenu>
                {
                    new SubMenu("人员管理") { Page = Page_EmployeeList },
                }},
                new MainMenu("对账单") { Id = "_fygl", Items = new List<SubMenu>
                {
                    new SubMenu("现金支付对账单") {Page=Page_CashPay},
                    new SubMenu("惠下单移动支付对账单") {Page=Page_BradanexPayPage},
                    new SubMenu("惠下单收费账单汇总") {Page=Page_BradanexBillsPage},
                }},
                new MainMenu("设置") {Visible=false, Items = new List<SubMenu>
                {
					new SubMenu("系统设置") { Page = Page_SystemSettings }
                }},
            };
        }

        /// <summary>
        /// Builds the key that GetViewPathByKey reverses. Page "OrderSpecialPage" with param "6"
        /// gives "OrderSpecialPage-6"; a null param gives "OrderSpecialPage-", because string
        /// concatenation treats a null object as empty.
        /// </summary>
        public static string GetViewKey(string page, object param)
        {
            return page + "-" + param;
        }

        /// <summary>
        /// The checks run in order and the first match wins. An http or https address maps to the
        /// HtmlWebPage type, a "HIM_" name maps into Consts.HIMModule with the prefix removed,
        /// TemplateWebPage maps to HtmlWebPage, and any other name is appended to the main
        /// project's View.Pages namespace. Prefix and name tests ignore case under the current
        /// culture.
        /// </summary>
        public static string GetViewPath(string page)
        {
            if (page.StartsWith("http://", StringComparison.CurrentCultureIgnoreCase) ||
               page.StartsWith("https://", StringComparison.CurrentCultureIgnoreCase))
            {
                return $"{Consts.MainProject}.View.Pages.{Page_HtmlWebPage}";
            }
            else if (page.StartsWith("HIM_", StringComparison.CurrentCultureIgnoreCase) ||
               page.StartsWith("HIM_", StringComparison.CurrentCultureIgnoreCase))
            {
                return $"{Consts.HIMModule}.{page.Replace("HIM_", "")}";
            }
            else if (page.Equals(Page_TemplateWebPage, StringComparison.CurrentCultureIgnoreCase))
            {
                return $"{Consts.MainProject}.View.Pages.{Page_HtmlWebPage}";
            }
            return $"{Consts.MainProject}.View.Pages.{page}";
        }

        /// <summary>
        /// Returns a new instance rather than a type name. It tries the main project's namespace
        /// first and then the shared project's, and for URLs and "HIM_" names it sets both
        /// candidates to the same path, so only one lookup can succeed.
        /// </summary>
        public static object GetView(string page)
        {
            string path1 = $"{Consts.MainProject}.View.Pages.{page}";
            string path2 = $"{Consts.SharedProject}.View.Pages.{page}";
            if (page.StartsWith("http://", StringComparison.CurrentCultureIgnoreCase) ||
                page.StartsWith("https://", StringComparison.CurrentCultureIgnoreCase))
            {
                path1 = path2 = $"{Consts.MainProject}.View.Pages.{Page_HtmlWebPage}";
            }
            else if (page.StartsWith("HIM_", StringComparison.CurrentCultureIgnoreCase) ||
                page.StartsWith("HIM_", StringComparison.CurrentCultureIgnoreCase))
            {
                path1 = path2 = $"{Consts.HIMModule}.{page.Replace("HIM_", "")}";
            }

            // Assembly.CreateInstance returns null when the assembly has no type of that name,
            // which is what lets '??' try the second path. Both lookups use
            // Config.CurrentAssembly, and the result is null if neither type is found there.
            return Config.CurrentAssembly.CreateInstance(path1) ?? Config.CurrentAssembly.CreateInstance(path2);
        }

        /// <summary>
        /// Reverses GetViewKey by keeping the text before the first '-': "OrderSpecialPage-6" gives
        /// "OrderSpecialPage". Apart from TemplateWebPage it has no URL or "HIM_" rules, so such
        /// keys resolve under the main project's View.Pages namespace.
        /// </summary>
        public static string GetViewPathByKey(string key)
        {
            string page = key.Split('-').First();
            if (page.Equals(Page_TemplateWebPage, StringComparison.CurrentCultureIgnoreCase))
            {
                page = Page_HtmlWebPage;
            }
            return $"{Consts.MainProject}.View.Pages.{page}";
        }

        /// <summary>
        /// The template paths are relative, so they resolve against the process's working directory
        /// rather than Config.ExeFolder. Calling CreateMenu without an access code means every
        /// submenu from the XML, or from the built-in list, produces files. For sub.Page
        /// "CashPayPage" it writes CashPayPage.xaml, CashPayPage.xaml.cs and
        /// vm/CashPayViewModel.cs, and adds "public CashPayViewModel CashPay =&gt;
        /// GetViewModel&lt;CashPayViewModel&gt;();" to vm.txt.
        /// </summary>
        public static void AutoCreateXamlPage()
        {
            var Page2Xaml = File.ReadAllText("Resource/data/Page2.xaml");
            var page2cs = File.ReadAllText("Resource/data/Page2.xaml.cs");

            var vm = File.ReadAllText("Resource/data/Page2ViewModel.cs");

            var menus = CreateMenu();

            var baseline = "public Page2ViewModel Page2 => GetViewModel<Page2ViewModel>();";
            var strbd = new System.Text.StringBuilder();
            foreach (var menu in menus)
            {
                foreach (var sub in menu.Items)
                {
                    var page = sub.Page;
                    // Removes every "Page" in the name, not just the suffix, so "BradanexPayPage"
                    // becomes "BradanexPay".
                    var pagename = page.Replace("Page", "");
                    // The second Replace rewrites "Binding CashPayPage" to "Binding CashPay", so
                    // XAML bindings point at the view-model property named by pagename rather than
                    // at the page name.
                    var newpage = Page2Xaml.Replace("Page2", page)
                        .Replace($"Binding {page}", $"Binding {page.Replace("Page", "")}");
                    // "xxx" in the templates is replaced with the submenu's display name.
                    var newpagecs = page2cs.Replace("Page2", page).Replace("xxx", sub.Name);
                    var newvm = vm.Replace("Page2", pagename).Replace("xxx", sub.Name);
                    var line = baseline.Replace("Page2", pagename);
                    strbd.AppendLine(line);

                    // File.WriteAllText overwrites existing files and does not create folders, so
                    // the "Resource/data/vm" folder must already exist. A page listed under
                    // several submenus, such as OrderSpecialPage with different params, is
                    // rewritten each time, and the last submenu's name is the one kept.
                    File.WriteAllText("Resource/data/" + page + ".xaml", newpage);
                    File.WriteAllText("Resource/data/" + page + ".xaml.cs", newpagecs);
                    File.WriteAllText("Resource/data/vm/" + pagename + "ViewModel.cs", newvm);
                }
            }
            // vm.txt gets one property line per submenu, in menu order, so repeated pages give
            // repeated lines.
            File.WriteAllText("Resource/data/vm.txt", strbd.ToString());
        }

        /// <summary>
        /// Returns null only when the file does not exist. XmlSerializer.Deserialize throws an
        /// InvalidOperationException when the content does not match the type, and that exception
        /// is not caught here. The using block closes the reader on both paths.
        /// </summary>
        public static object LoadFromXml(string filePath, Type type)
        {
            object result = null;
            if (File.Exists(filePath))
            {
                using (StreamReader sr = new StreamReader(filePath))
                {
                    var xs = new XmlSerializer(type);
                    result = xs.Deserialize(sr);
                    return result;
                }
            }

            return result;
        }

        //根据用户权限编号过滤菜单
        private static List<MainMenu> FilterByAccess(List<MainMenu> menus, string accessRight)
        {
            // The access code is a comma-separated list with one entry per menu position, so entry
            // i applies to menus[i]. Menus past the end of the list keep their Visible value but
            // have every item disabled. With "1,0,1101", menu 0 is shown, menu 1 has all its items
            // disabled, and menu 2 is handled digit by digit.
            var access = accessRight.Split(',');
            for (int i = 0; i < menus.Count; i++)
            {
                var menu = menus[i];
                if (access.Length > i)
                {
                    // Settings is always hidden; its items stay as loaded only when the entry is
                    // exactly "1", so "11" or "0" disables them all.
                    if (menu.Id == Id_Setting)
                    {
                        menu.Visible = false;
                        if (access[i] != "1")
                        {
                            menu.Items.ForEach(it => it.AccessEnable = false);
                        }
                    }
                    else if (menu.Id == Id_HuiWallet)
                    {
                        // The wallet menu is always hidden. A one-character entry works like the
                        // settings rule. A longer entry first disables every item, then re-enables
                        // them all when the digit for the user type is '1': index 1 for Dst, index
                        // 2 for Vtc, index 0 otherwise. With "01", a Dst user gets the items,
                        // while a Vtc user does not, because there is no third digit. An empty
                        // entry matches neither branch and leaves the items as loaded.
                        menu.Visible = false;
                        if (access[i].Length == 1)
                        {
                            if (access[i] != "1")
                            {
                                menu.Items.ForEach(it => it.AccessEnable = false);
                            }
                        }
                        else if (access[i].Length > 1)
                        {
                            menu.Items.ForEach(it => it.AccessEnable = false);
                            var value = access[i].ToArray();
                            if (BaseManager.IsDst)
                            {
                                if (value.Length >= 2 && value[1].ToString() == "1")
                                {
                                    menu.Items.ForEach(it => it.AccessEnable = true);
                                }
                            }
                            else if (BaseManager.IsVtc)
                            {
                                if (value.Length >= 3 && value[2].ToString() == "1")
                                {
                                    menu.Items.ForEach(it => it.AccessEnable = true);
                                }
                            }
                            else
                            {
                                if (value.Length >= 1 && value[0].ToString() == "1")
                                {
                                    menu.Items.ForEach(it => it.AccessEnable = true);
                                }
                            }
                        }

                    }
                    else
                    {
                        // A one-character entry acts on the whole menu: "1" shows it, "0" disables
                        // every item but leaves Visible as loaded, and any other character hides
                        // the menu.
                        var acc = access[i];
                        if (acc.Length == 1)
                        {
                            if (acc == "1")
                            {
                                menu.Visible = true;
                            }
                            else if (acc == "0")
                            {
                                menu.Items.ForEach(it => it.AccessEnable = false);
                            }
                            else
                            {
                                menu.Visible = false;
                            }
                        }
                        else
                        {
                            menu.Visible = true; // 只要配置了子菜单，都要显示
                            // Any other length, including an empty entry, is read as one character
                            // per item. An empty entry therefore shows the menu and disables every
                            // item.
                            var acc2 = acc.ToArray();
                            // Per item, '1' only sets Visible and never sets AccessEnable back to
                            // true, '0' disables the item, and any other character hides it. For
                            // "1101", items 0, 1 and 3 are shown, item 2 is disabled, and any item
                            // from index 4 on is disabled because it has no digit.
                            for (int j = 0; j < menu.Items.Count; j++)
                            {
                                var submenu = menu.Items[j];
                                if (acc2.Length > j)
                                {
                                    if (acc2[j].ToString() == "1")
                                    {
                                        submenu.Visible = true;
                                    }
                                    else if (acc2[j].ToString() == "0")
                                    {
                                        submenu.AccessEnable = false;
                                    }
                                    else
                                    {
                                        submenu.Visible = false;
                                    }
                                }
                                else
                                {
                                    submenu.AccessEnable = false;
                                }

                            }
                        }

                        // The home menu ends up hidden whatever its entry says; this runs after
                        // the visibility changes above.
                        if (menu.Id == Id_Home)
                        {
                            menu.Visible = false;
                        }
                    }
                }
                else
                {

                    // This menu has no entry in the code, so every item is disabled while the
                    // menu's Visible is left as loaded.
                    menu.Items.ForEach(it => it.AccessEnable = false);
                }
            }
            return menus;
        }
        // 根据用户类型过滤菜单
        private static List<MainMenu> FilterByRole(List<MainMenu> menus, string accessRight)
        {
            // Each entry has the form "menuId:page,page"; pages are matched against SubMenu.Page,
            // and matches are disabled rather than hidden.
            var access = accessRight.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // For each entry, the text before ':' selects the main menu by Id and the text after
            // it lists page names. Every submenu whose Page equals one of those names is disabled,
            // so a page that appears twice in the menu is disabled in both places.
            for (int i = 0; i < access.Length; i++)
            {
                var sIds = access[i].Split(':');
                var mainmenu = menus.Where(p => p.Id == sIds.FirstOrDefault()).FirstOrDefault();
                var sids = sIds[1].Split(',');
                for (int j = 0; j < sids.Length; j++)
                {
                    foreach (var submenu in mainmenu.Items)
                    {
                        if (submenu.Page == sids[j])
                        {
                            submenu.AccessEnable = false;
                        }
                    }
                }
            }

            // The same list instance is changed in place and returned; CreateMenu assigns it back
            // only for symmetry with FilterByAccess.
            return menus;
        }
        #endregion
    }
}
