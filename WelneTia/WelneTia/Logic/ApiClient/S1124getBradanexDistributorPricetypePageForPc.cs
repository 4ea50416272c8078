namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 2.3.2-使用订货通策略(经销商)
    /// </summary>
    public class S1124getBradanexDistributorPricetypePageForPc : QuavoTor.Model.Contract.S_Base
    {
        /// <summary>
        /// 用户类型,1使用策略分销商;2平台分销商
        /// </summary>
        public int flag { get; set; }

        /// <summary>
        /// 页码
        /// </summary>
        public int pageNo { get; set; }

        /// <summary>
        /// 每页数据条数
        /// </summary>
        public int pageSize { get; set; }

        /// <summary>
        /// 查询条件：订货通价格体系Id
        /// </summary>
        public string priceTypeId { get; set; }

        /// <summary>
        /// 查询条件：订货通价格体系名称(支持模糊查询)
        /// </summary>
        public string priceTypeName { get; set; }

        /// <summary>
        /// 查询条件：用户角色
        /// </summary>
        public string userRole { get; set; }
    }
}
