using QuavoTor.Logic.Manager;
using Newtonsoft.Json;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// One driver row in the paged reply.
    /// </summary>
    public class R13004ContractDriverInfo
    {
        /// <summary>
        /// 是否可以设置 0可 1不可
        /// </summary>
        public string flag { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string mobile { get; set; }

        /// <summary>
        /// 工号
        /// </summary>
        public string nickName { get; set; }

        public string poiCode { get; set; }

        /// <summary>
        /// 订货通价格体系Id
        /// </summary>
        public string pricetypeId { get; set; }

        /// <summary>
        /// 订货通价格体系
        /// </summary>
        public string pricetypeName { get; set; }

        /// <summary>
        /// Together with pricetypeId, this is what S1129 takes to change a price tier.
        /// </summary>
        public string storeId { get; set; }

        /// <summary>
        /// 用户角色('1','经销商'),('2','司机'),('3','分销商'),('4','商户'),('5','客户服务'),('6','投诉人'),('7','快商通'),('8','配送中心(二级商)')'
        /// </summary>
        public string userRole { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        public string customerId { get; set; }
    }
}
