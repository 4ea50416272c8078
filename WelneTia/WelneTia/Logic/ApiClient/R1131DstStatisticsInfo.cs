using WelneTia.Logic;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using Newtonsoft.Json;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// Coupon counts for one distributor; counts are ints, default 0 if absent.
    /// </summary>
    public class R1131DstStatisticsInfo
    {
        /// <summary>
        /// 分销商姓名
        /// </summary>
        public string dstName { get; set; }
        /// <summary>
        /// 门店ID
        /// </summary>
        public string storeId { get; set; }
        /// <summary>
        /// 分销商创建ID
        /// </summary>
        public string dstCustomerId { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string mobile { get; set; }
        /// <summary>
        /// 工号
        /// </summary>
        public string nickName { get; set; }
        /// <summary>
        /// 已作废数量
        /// </summary>
        public int invalid { get; set; }
        /// <summary>
        /// 已领取数量
        /// </summary>
        public int receiveCount { get; set; }
        /// <summary>
        /// 剩余数量
        /// </summary>
        public int surplusCount { get; set; }
    }
}
