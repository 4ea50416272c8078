/*
 * Contracts for the 399 configuration query, plus the navigation reply. S399Config adds source,
 * operation, customer, paging and update fields to the common fields of S_Base, and
 * S399ConfigRegion adds the parent region code. R399Config<T> returns the list alongside the base
 * message, and R_Navi lists the service addresses and salt.
 */
using System.Collections.Generic;

namespace QuavoTor.Model.Contract
{
    /// <summary>
    /// 399 配置查询：datasrc 选择数据源
    /// </summary>
    public class S399Config : S_Base
    {
        public string datasrc { get; set; }
        public string op { get; set; }
        public string customer_id { get; set; }
        public string page { get; set; }
        public string pagesize { get; set; }
        public string updated { get; set; }
    }

    /// <summary>
    /// 399 区域查询：code 为上级区域
    /// </summary>
    public class S399ConfigRegion : S399Config
    {
        public string code { get; set; }
    }

    /// <summary>
    /// 399 配置列表应答
    /// </summary>
    public class R399Config<T> : R_Base
    {
        public List<T> list { get; set; }
    }

    /// <summary>
    /// 导航应答：各服务地址与盐值
    /// </summary>
    public class R_Navi
    {
        public string url_query { get; set; }
        public string url_login { get; set; }
        public string url_upload { get; set; }
        public string url_microservice { get; set; }
        public string url_hstore { get; set; }
        public string salt { get; set; }
    }
}
