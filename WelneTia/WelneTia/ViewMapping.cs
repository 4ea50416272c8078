/*
 * Extends the base ViewMapping with page key constants for the dealer pages. Each value is the
 * page name string used to find the page, and a field name does not always match its value.
 */
namespace WelneTia
{
    public class ViewMapping : QuavoTor.ViewMapping
    {
        /// <summary>
        /// The value carries a CDC prefix that the field name lacks, so lookups must use the value
        /// and not the field name.
        /// </summary>
        public const string Page_ConfirmRestock = "CDCConfirmRestockPage";
        public const string Page_BratenexOrderBillPage = "BratenexOrderBillPage";
        public const string Page_BratenexStoreOrderBillPage = "BratenexStoreOrderBillPage";
        public const string Page_BratenexStoreSkuBillPage = "BratenexStoreSkuBillPage";
        public const string Page_SelectSrListPage = "SelectSrListPage";
        public const string Page_SrAddVisitTaskPage = "SrAddVisitTaskPage";
        /// <summary>
        /// The visit record and visit plan keys map to Sfa-prefixed page names, which differ from
        /// their Sr field names.
        /// </summary>
        public const string Page_VisitRecordPage="SfaVisitRecordListPage";
        public const string Page_SrVisitPlanPage = "SfaVisitPlanListPage";
        public const string Page_SrVisitPlanDetailPage = "SfaVisitPlanDetailPage";
        public const string Page_CreateProductGroupPage = "CreateProductGroupPage";
        public const string Page_SrAddVisitPlanPage = "SfaAddVisitPlanPage";
        public const string Page_SrCopyVisitTaskPage = "SrCopyVisitTaskPage";
        public const string Page_EditSrReward = "EditSrRewardPage";
        public const string Page_SrPerformanceStatistics = "SrPerformanceStatisticsPage";
        public const string Page_SrSharedProfit = "SrSharedProfitPage";
        public const string Page_NewWarehousePage = "NewWarehousePage";
        public const string Page_TransferOrderDetailPage = "TransferOrderDetailPage";
        public const string Page_StoreRechargeRecord = "StoreRechargeRecordPage";
        public const string Page_StoreRecharge = "StoreRechargePage";
    }
}
