/*
 * Extends the base Config with page address templates and a fixed default gift product record. The
 * braced parts of each address are placeholders that are left unfilled here.
 */
using WelneTia.Model.Contract;
namespace WelneTia
{
    public class Config : QuavoTor.Config
    {
        /// <summary>
        /// These two templates use the H5HostDomain placeholder, while the constants below use the
        /// H5 app or PC address placeholders.
        /// </summary>
        public const string MYGRADE_URL = "{H5HostDomain}/H5/dealerRatings/dealerRatingsIndex/dealerRatingIndex.html";
        public const string MYGRADE_DETAIL_URL = "{H5HostDomain}/H5/dealerRatings/rewardDetails/rebate.html";
        //秒杀活动分析页
        public const string ACTIVITY_ANALYZE_URL = "{H5_APP_ADDRESS_URL}/dealer_seckill_activity/#/?activityId=";
        //SR目标管理页面
        public const string SRGOAL_MANAGER_URL = "{H5_APP_ADDRESS_URL}/sr_home_page/#/?role=dealer";
        //SR绑定门店
        public const string SFA_BINDSTORE = "{H5_APP_ADDRESS_URL}/SRFieldServiceManagement/?type=bindstore";
        //添加拜访计划
        public const string SFA_ADDVISITPLAN = "{H5_APP_ADDRESS_URL}/SRFieldServiceManagement/?type=addvisitplan";
        //拜访记录
        public const string SFA_VISITRECORD = "{H5_APP_ADDRESS_URL}/SRFieldServiceManagement/?type=visitpath";
        //拜访排期
        public const string SFA_CURRMONSCHEDULE = "{H5_APP_ADDRESS_URL}/sr_home_page/#/?role=dealer";
        /// <summary>
        /// The query flags hasTitle=false and hasMenu=false are part of the constant, so callers
        /// append nothing.
        /// </summary>
        public const string SFA_ADD_OFFLINE_STORE = "{H5_PC_ADDRESS_URL}/#/inputInfor/index?hasTitle=false&hasMenu=false";
        /// <summary>
        /// This is a single shared, mutable static instance, so changing any of its properties
        /// changes the default gift for every reader in the process.
        /// </summary>
        public static Prod931 DEFAULT_GIFT = new Prod931
        {
            prodId = "724fe9f76f1d4711b16ef3459c0b6ea3",
            brandCode = "zengpin",
            brandName = "赠品",
            prodNameZh = "线下赠品",
            prodBarCode = "1111111111111",
            prodSku = "xianxiazengpin"
        };
    }
}
