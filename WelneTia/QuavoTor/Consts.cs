/*
 * Collects the application's shared named values in one class: service and setting key names,
 * dictionary keys, status, role and rule codes, validation regular expressions, paper sizes, font
 * lists, and per-run message tokens. Most members are const or static readonly strings and numbers
 * that other code reads by name. None of them depend on each other, so they can be read in any
 * order. The only member that touches live state is Current_FontFamily, which reads the running
 * WPF application's resources each time it is accessed.
 */
using System;
using System.Windows.Media;

namespace QuavoTor
{
    /// <summary>
    /// The compiler copies const members into every assembly that uses them, so changing a const
    /// needs those assemblies rebuilt. The static readonly and static fields further down are read
    /// at run time instead.
    /// </summary>
    public class Consts
    {
        #region IConsts

        /// <summary>
        /// This text is the same as the assembly name written literally into MainMenu's pack icon
        /// URIs, which do not read this constant, so changing one does not change the other.
        /// </summary>
        public const string SharedProject = "QuavoTor";
        public const string MainProject = "WelneTia";
        public const string COMPANY_ADDR = "1 Example Road, Example District, Example City";
        public const string HIMModule = "QuavoTor.Module.IM";

        public const string NAVIHELPER = "http://www.navihelper.example";

        #endregion IConsts

        #region Env
        /// <summary>
        /// These are the names of settings to look up, not the URLs or mode values themselves.
        /// </summary>
        public const string TAG_HostServerUrl = "HOST_SERVER_URL";
        public const string TAG_NaviServerUrl = "NAVI_SERVER_URL";
        public const string TAG_DrpServerUrl = "DRP_HOST_SERVER_URL";
        public const string TAG_ServerModel = "SERVER_MODE";
         

     

        #endregion

        #region Env
        public const string SendMailAccount = "sender@mail.example";
        public const string SendMailPassword = "<MAIL_PASSWORD>";
        public const string ReceiveMailAccount = "receiver@mail.example";

        public const string HUI_WALLET = "惠钱包";

      
        #endregion

        #region MicroService


        /// <summary>
        /// Service name strings. The constant name and its text can differ
        /// (MicroService_BradanexProduct is "api-hxdproduct"), so search by the text when tracing
        /// where a service is named.
        /// </summary>
        public const string MicroService_Ms = "api-ms";
        public const string MicroService_Order = "api-order";
        public const string MicroService_BradanexProduct = "api-hxdproduct";
        public const string MicroService_Customer = "api-customer";
        public const string MicroService_Coupon = "api-coupons";
        public const string MicroService_SFADealer = "api-sfa";
        public const string MicroService_Activity = "api-activity";
        public const string MicroService_Dealer = "api-dealer";
        public const string MicroService_Sr = "api-sr";

        #endregion

        #region KeyName
        /// <summary>
        /// Key names. Changing the text of one changes which entry is addressed, while renaming the
        /// constant does not.
        /// </summary>
        public const string UPDATE_ID = "UpdateID";
        public const string AUTO_LOGIN = "AutoLogin";

        public const string ISREMEMBER_PWD = "IsRememberPwd";

        public const string LOGIN_NAME = "LoginName";
        public const string LOGIN_PWD = "LoginPwd";
        public const string USER_ID = "UserId";

        /// <summary>
        /// Print option keys. The key is the text, which need not follow the constant name
        /// (PRINT_DECLARATION is "HasDealerDeclaration").
        /// </summary>
        public const string PRINT_PADDING = "PrintPadding";

        public const string PRINT_DECLARATION = "HasDealerDeclaration";

        public const string PRINT_HASHEADER = "HasHeader";
        public const string PRINT_HASSRINFO = "HasSrInfo";
        public const string PRINT_CHECKDETAIL = "IsCheckOrderDetail";
        public const string PRINT_CHECKSUMMARY = "IsCheckOrderSummary";
        /// <summary>
        /// A three-valued flag kept as text: "0" for No, "1" for Yes and "2" for None. Because
        /// these are strings, compare them with string equality, not as numbers.
        /// </summary>
        public const string No = "0";
        public const string Yes = "1";
        public const string None = "2";

        /// <summary>
        /// Operation verbs kept as lowercase text.
        /// </summary>
        public const string Add = "add";
        public const string Remove = "remove";
        public const string Query = "query";
        #endregion

        #region DictKey

        /// <summary>
        /// Dictionary keys. Several constant names differ from their text (Dict_licenseType is
        /// "quatificationTypes", Dict_PaymentStatus is "verifyStatus", Dict_SourceChannel is
        /// "offline"), and only the text is the key.
        /// </summary>
        public const string Dict_customerStatus = "customerStatus";
        public const string Dict_orderLimit = "orderLimit";
        public const string Dict_custTitle4Edit = "custTitle4Edit";
        public const string Dict_custTitle4Select = "custTitle4Select";

        public const string Dict_orderStatus = "orderStatus";


        public const string Dict_payStatus = "payStatus";

        public const string Dict_payType = "payType";

        public const string Dict_subPayType = "subPayType";

        public const string Dict_licenseType = "quatificationTypes";

        public const string Dict_printStatus = "printStatus";
        public const string Dict_pstAccept = "pstAccept";

        public const string Dict_productStatus = "productStatus";

        public const string Dict_stockStatus = "stockStatus";

        public const string Dict_updateReason = "updateReason";

        public const string Dict_couponUseStatus = "couponUseStatus";

        public const string Dict_couponType = "couponType";

        public const string Dict_applyRuleType = "applyRuleTypeType";

        public const string Dict_couponDamageType = "couponDamageType";

        public const string Dict_couponActivityType = "couponActivityType";

        public const string Dict_couponConditionType = "couponConditionType";

        public const string Dict_couponRuleCode = "ruleCode";

        public const string Dict_couponValidity = "couponValidity";

        public const string Dict_couponResourceTypes = "couponResourceTypes";

        public const string Dict_issuingObjects = "issuingObjects";

        public const string Dict_confirmPayStatus = "confirmPayStatus";

        public const string Dict_billingStatus = "billingStatus";

        public const string Dict_billingSchedule = "billingSchedule";

        public const string Dict_weekOrderStatus = "weekOrderStatus";

        public const string Dict_receiptType = "receiptType";

        public const string Dict_waterType = "waterType";

        public const string Dict_tNameService = "tNameService";

        public const string Dict_nameType = "NameType";

        public const string Dict_summaryPeriod = "summaryPeriod";

        public const string Dict_PaymentStatus = "verifyStatus";

        public const string Dict_HotSaleStatus = "hotSale";
        public const string Dict_PeriodType = "periodType";
        //营业汇总的类型
        public const string Dict_SummaryType = "summaryType";

        public const string Dict_VerifyType = "verifyType";

        public const string Dict_VerifyStatus = "detailVerifyStatus";

        public const string Dict_CouponDateType = "couponDateType";

        public const string Dict_AccountDetailType = "accountingDetailType";

        public const string Dict_StoreTag = "storeTag";


        /// <summary>
        /// The text of these keys carries a "CDC" prefix that the constant names do not show
        /// (Dict_SkuType is "CDCSkuType"), so search by the text.
        /// </summary>
        public const string Dict_BRATENEXOrderStatus_In = "CDCOrderStatus_In";
        public const string Dict_BRATENEXOrderStatus_Out = "CDCOrderStatus_Out";
        public const string Dict_SkuType = "CDCSkuType";
        public const string Dict_BratenexBillDetailType = "BillDetailType";
        //换货单状态
        public const string Dict_ExchangeGoodsStatus = "ExchangeGoodsStatus";

        //订单改价标识
        public const string Dict_orderModityStatus = "OrderModityStatus";
        //线下订单-终端商类型
        public const string Dict_OfflineSalerType = "offlineSalerType";

        //券来源渠道
        public const string Dict_SourceChannel = "offline";

        //线下订单类型
        public const string Dict_OfflineOrderType = "offlineOrderType";
        //改价角色
        public const string Dict_orderModityRole = "OrderModityRole";

        /// <summary>
        /// Keys whose text starts with "Sr". Dict_PlanStatus is "SrPlanStatus" although its
        /// constant name lacks the prefix.
        /// </summary>
        public const string Dict_SrStoreBindStatus = "SrStoreBindStatus";

        public const string Dict_SrAllTaskType = "SrAllTaskType";

        public const string Dict_PlanStatus = "SrPlanStatus";

        public const string Dict_VisitPostionStatus = "VisitPostionStatus";

        //秒杀活动
        public const string Dict_SeckillActivityStatus = "SeckillActivityStatus";

        //组合产品上架状态
        public const string Dict_CombinProdShelfStatus = "CombinProdShelfStatus";
        //负库存上下架状态status
        public const string Dict_NegativeStatus = "WarehouseNegativeStatus";
        //调拨单审核状态
        public const string Dict_TransferReviewStatus = "WarehouseTransforReviewStatus";
        //调拨类型
        public const string Dict_WarehouseTransferType = "WarehouseTransforType";
        //线下订单状态
        public const string Dict_OfflineOrderStatus = "OfflineOrderStatus";
        public const string Dict_OfflineOrderPayType = "OfflineOrderPayType";
        //白名单
        public const string Dict_StoreWhiteList = "StoreWhiteList";
        public const string Dict_SrWhiteList = "SrWhiteList";
        #endregion

        #region 系统参数

        /// <summary>
        /// 轮播
        /// </summary>
        public const string Param_Baner = "5";

        /// <summary>
        /// 惠赢
        /// </summary>
        public const string Param_HuiYing = "0";
        /// <summary>
        /// These three describe one default channel: id "-1", a display name and flag 0. The id is
        /// a string while the flag is an int.
        /// </summary>
        public const string Param_ID_DefaultChannel = "-1";
        public const string Param_Name_DefaultChannel = "默认渠道";
        public const int Param_Flag_DefaultChannel = 0;


        /// <summary>
        /// 货品不在销售状态
        /// </summary>
        public const string Param_NotSale = "0";

        /// <summary>
        /// 货品不在销售状态
        /// </summary>
        public const string Param_OffSale = "2";


        /// <summary>
        /// 在销售状态
        /// </summary>
        public const string Param_OnSale = "1";

        /// <summary>
        /// 需要开票的
        /// </summary>
        public const string Param_HasReceipt = "2";

        /// <summary>
        /// 自营
        /// </summary>
        public const string Param_ZiYing = "1";

        /// <summary>
        /// 智能配货单有效状态
        /// </summary>
        public const string Param_EffectiveCod = "1";

        /// <summary>
        /// The role values are literal display text rather than codes, so anything compared with
        /// them depends on the exact characters.
        /// </summary>
        public const string Param_Role_Dealer = "经销商";

        public const string Param_Role_Clerk = "收单员";

        public const string Param_Role_Warehouse = "库管";
        public const string Param_Role_Cod = "承包司机";
        public const string Param_Role_DeliveryDealer = "配送商";
        public const string Param_Role_CarSaleDriver = "车销司机";
        public const string Param_Role_DeliveryDriver = "送货司机";

        public const string Param_RoleType_BRATENEXDealer = "bratenex";

        public const string Param_RoleType_DstDealer = "二分商";
        public const string Param_RoleType_VtcDealer = "镇镇通经销商新版";
        /// <summary>
        /// Unlike the role types above, which are text, this one is the code "1".
        /// </summary>
        public const string Param_RoleType_PlatformDealer="1";

        /// <summary>
        /// Each rule code ("1" cash, "2" mobile, "3" all) pairs with the _Title constant of the
        /// same prefix below. When adding a code, add its title with it.
        /// </summary>
        public const string Param_RuleCode_Cash = "1";

        public const string Param_RuleCode_Mobile = "2";

        public const string Param_RuleCode_All = "3";

        public const string Param_RuleCode_Cash_Title="现金支付";

        public const string Param_RuleCode_Mobile_Title="移动支付劵";

        public const string Param_RuleCode_All_Title="支付通用劵";

        //优惠券发送角色 0所有角色 1,店铺 2,销售 3,配送
        public const int Param_SendRole_Store = 1;
        /// <summary>
        /// These are ints, unlike the string role and rule codes around them.
        /// </summary>
        public const int Param_SendRole_Sr = 2;
        public const int Param_SendRole_Dst = 3;

        /// <summary>
        /// 在线支付中
        /// </summary>
        public const string Status_PaymentOrder = "0";

        /// <summary>
        /// Summary filter values as camel-case text.
        /// </summary>
        public const string Param_SummaryType_All = "all";
        public const string Param_SummaryType_OnlyVerified = "onlyVerified";
        public const string Param_SummaryType_OnlyClosed = "onlyClosed";


        //开票单的操作
        public const int Param_ReceiptOptype_query = 1;
        /// <summary>
        /// Receipt operation types are ints (query 1, modify 2), not strings like most codes here.
        /// </summary>
        public const int Param_ReceiptOptype_modify = 2;
        public const string DefaultBrand = "/Resource/img/brand_default.png";
        public const string Param_CombinProd_BrandCode = "~combin~";
        #endregion

        #region 文件名

        /// <summary>
        /// These are bare file names with no folder. A full path needs a directory joined in front.
        /// </summary>
        public const string AppName = "WelneTia.exe";

        public const string OpenPrintServiceName = "OpenSprintService.exe";

        public const string PrintManager = "PrintManager.exe";

        /// <summary>
        /// This is a folder name, not a path.
        /// </summary>
        public const string TEMPFOLDERNAME = "TempFolder";

        public const string UpdateName = "Updater.exe";

        public const string UpdatePackage = "UpdateApp.exe";

        #endregion

        #region 正则表达式
        /// <summary>
        /// 员工姓名表达式
        /// </summary>
        public const string Regex_EmployeeName = "^[a-zA-Z0-9\\u4e00-\\u9fa5]+$";

        /// <summary>
        /// 手机号表达式
        /// </summary>
        public const string Regex_PhoneNumber = "^[1]\\d{10}$";

        /// <summary>
        /// 积分或者折扣表达式
        /// </summary>
        public const string Regex_Discounts = "(?!^0\\.0?0$)^[0-9][0-9]?(\\.[0-9])?$|^99$";

        /// <summary>
        /// 积分或者折扣表达式
        /// </summary>
        public const string Regex_Score = "^[0-9]+([.]{1}[0-9]{1})?$";

        /// <summary>
        /// 正整数
        /// </summary>
        public const string Regex_UInt = "^[1-9]{1}[0-9]*$";
        #endregion

        #region 纸张设置

        /// <summary>
        /// 惠下单二等分护理产品面单
        /// </summary>
        public const string Paper_Half2_Name = "惠下单二等分纸";

        /// <summary>
        /// 纸的实际宽度
        /// </summary>
        public const double Paper_Half2_Width_CM = 21;

        /// <summary>
        /// 纸的实际高度
        /// </summary>
        public const double Paper_Half2_Height_CM = 13.97;

        /// <summary>
        /// 惠下单三等分护理产品面单
        /// </summary>
        public const string Paper_Half3_Name = "惠下单三等分纸";

        /// <summary>
        /// 纸的实际宽度
        /// </summary>
        public const double Paper_Half3_Width_CM = 21;

        /// <summary>
        /// 纸的实际高度
        /// </summary>
        public const double Paper_Half3_Height_CM = 9.31;

        /// <summary>
        /// A4纸
        /// </summary>
        public const string Paper_A4_Name = "A4";

        /// <summary>
        /// 纸的实际宽度
        /// </summary>
        public const double Paper_A4_Width_CM = 21;

        /// <summary>
        /// 纸的实际高度
        /// </summary>
        public const double Paper_A4_Height_CM = 29.7;


        /// <summary>
        /// 惠配货箱标面单
        /// </summary>
        public const string Paper_BratenexSheet_Name = "惠配货标箱面单";

        /// <summary>
        /// 纸的实际宽度
        /// </summary>
        public const double Paper_BratenexSheet_Width_CM = 9.75;

        /// <summary>
        /// 纸的实际高度
        /// </summary>
        public const double Paper_BratenexSheet_Height_CM = 14.00;

        /// <summary>
        /// 每张纸留白
        /// </summary>
        public const double Paper_DeadZone = 15.0;
        /// <summary>
        /// Holds the same 15.0 as Paper_DeadZone but is a separate constant, so changing one leaves
        /// the other as it was.
        /// </summary>
        public const double Paper_FootZone = 15.0;

        #endregion

        #region App
        /// <summary>
        /// 程序打印的字体
        /// </summary>
        public const string App_PrintFontFamily = "微软雅黑,宋体,黑体,Tahoma,Courier New";

        /// <summary>
        /// 程序字体
        /// </summary>
        public const string App_FontFamily = "微软雅黑,宋体,黑体,Tahoma,Courier New";

        #endregion


        #region 账户明细明细状态
        /// <summary>
        /// Account detail statuses are ints 0, 1 and 2, unlike most status codes in this class,
        /// which are strings.
        /// </summary>
        public const int DetailStatus_IsCurrent = 0;
        public const int DetailStatus_Verify = 1;
        public const int DetailStatus_NotVerify = 2;
        #endregion
        
        /// <summary>
        /// Setting key names, each beginning with an underscore. They are static readonly rather
        /// than const, so they are read at run time and are not copied into other assemblies.
        /// </summary>
        public static readonly string App_DefaultExportFolder = "_DefaultExportFolder";
        public static readonly string App_FullyExit = "_FullyExit";
        public static readonly string App_MsgHintPop = "_MsgHintPop";
        public static readonly string App_MsgHintSound = "_MsgHintSound";
        public static readonly string APP_SelectPrintQueue = "_SelectPrintQueue";
        public static readonly string APP_SelectPrintPaper = "_SelectPrintPaper";
        public static readonly string APP_SelectPrintTempalte = "_SelectPrintTempalte";
        public static readonly string APP_Print_SubTitle = "_Print_Sub_Title";
        public static readonly string APP_Print_EndContent = "_Print_End_Content";

        public static readonly string APP_DealerSrList = "_DealerSrList";

        /// <summary>
        /// Server mode values as uppercase text.
        /// </summary>
        public static readonly string SERVER_MODE_HOST = "HOST";
        public static readonly string SERVER_MODE_NAVI = "NAVI";
        /// <summary>
        /// Count limits for selections: 5 gifts, 200 coupon-range entries and 30 combined products.
        /// </summary>
        public static readonly int MaxCount_GiftSelection = 5;
        public static readonly int MaxCount_CouponRangeSelection = 200;
        public static readonly int MaxCount_CombinProdSelection = 30;
        public static readonly int XpSystemVersionMajor = 5;
        
        //ListQuery参数中的pageSize的最大值
        public static readonly int MaxPageSize_ListQuery = 30000;
        /// <summary>
        /// Each process makes a new random Guid string here when the type's statics are
        /// initialized. The values are unique within one run but change on every launch, so they
        /// serve only as in-process tokens and are not fit to save or to compare across processes.
        /// </summary>
        public static readonly String Deliver_Back = Guid.NewGuid().ToString();
        public static readonly String Deliver_Logout = Guid.NewGuid().ToString();
        public static readonly String Deliver_PwdModify = Guid.NewGuid().ToString();

        /// <summary>
        /// Unlike the Guid tokens around it, this is fixed text, so it has the same value in every
        /// process and launch.
        /// </summary>
        public static readonly String Pipe_WakeUp = "__wake_up";
        /// <summary>
        /// These are typed as object although each holds a string. An == between two object-typed
        /// operands compares references, and each field holds its own string instance.
        /// </summary>
        public static readonly object Deliver_Selection_Gift = Guid.NewGuid().ToString();
        public static readonly object Deliver_Selection_Combin = Guid.NewGuid().ToString();
        public static readonly object Deliver_Selection_SeckillProd = Guid.NewGuid().ToString();
        /// <summary>
        /// Plain static fields, neither const nor readonly, so any code can reassign them at run
        /// time and later readers see the new value.
        /// </summary>
        public static String ID_COMMAND_PRINT_FROM_ORDER = "COMMAND_PRINT_FROM_ORDER";

        public static String ID_COMMAND_PRINT_FROM_PREVIEW = "COMMAND_PRINT_FROM_PREVIEW";

        public static String ID_COMMAND_LOGIN_FROM_WINDOWS = "COMMAND_LOGIN_FROM_WINDOWS";
        public static String ID_COMMAND_FIRST_LUANCH_PC = "COMMAND_FIRST_LUANCH_PC";

        #region For Process Defend

        public static String ID_COMMAND_RUNNING_PROCESS = "COMMAND_RUNNING_PROCESS";

        public static String ID_COMMAND_INSTALLED_APPS = "COMMAND_INSTALLED_APPS";
        #endregion




        /// <summary>
        /// The identifier is the string value, which does not follow the constant name letter for
        /// letter. Compare through the constant rather than retyping the text.
        /// </summary>
        public static String ID_EVENT_LOST_PRINT_DRIVER = "EVENT_LOST_PRINT_DRAIVER";
        public static String ID_EVENT_PRINT_PAGINATION_ERROR = "EVENT_PRINT_PAGINATION_ERROR";

        /// <summary>
        /// Read from Application.Current's ContentFontFamily resource when asked for, so the
        /// other constants can be read before the application (or without WPF).
        /// </summary>
        public static FontFamily Current_FontFamily => System.Windows.Application.Current.Resources["ContentFontFamily"] as FontFamily;

    }
}
