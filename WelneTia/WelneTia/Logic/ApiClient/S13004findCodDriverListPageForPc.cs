using WelneTia.Logic;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using Newtonsoft.Json;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// Driver page query; nickName is matched fuzzily.
    /// </summary>
    public class S13004findCodDriverListPageForPc : QuavoTor.Model.Contract.S_Base
    {
        /// <summary>
        /// 工号（模糊匹配）
        /// </summary>
        public string nickName { get; set; }

        /// <summary>
        /// 页码
        /// </summary>
        public int pageNo { get; set; }

        /// <summary>
        /// 每页数据条数
        /// </summary>
        public int pageSize { get; set; }

        /// <summary>
        /// 订货通价格体系Id
        /// </summary>
        public string pricetypeId { get; set; }

        /// <summary>
        /// 用户角色 ('1','经销商'),('2','司机'),('3','分销商'),('4','商户'),('5','客户服务'),('6','投诉人'),('7','快商通'),('8','配送中心(二级商)')
        /// </summary>
        public string userRole { get; set; }
    }
}
