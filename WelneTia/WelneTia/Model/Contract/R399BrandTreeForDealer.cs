/*
 * Three standalone shapes for a dealer brand-tree call: tree nodes, an error code and description
 * pair, and store price types. None of them references another.
 */
using Newtonsoft.Json;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// A tree node flattened to strings; treecode and commonTreeCode are plain text, and there is
    /// no child list here.
    /// </summary>
    public class BrandTree399
    {
        public string brandCode { get; set; }
        public string commonTreeCode { get; set; }
        public string remark { get; set; }
        public string title { get; set; }
        public string treecode { get; set; }
        public string type { get; set; }
        public string url { get; set; }
    }
    /// <summary>
    /// Error pair; both fields are strings.
    /// </summary>
    public class Error399
    {
        /// <summary>
        /// 异常代码
        /// </summary>
        public string errorcode { get; set; }
        /// <summary>
        /// 异常信息
        /// </summary>
        public string errordesc { get; set; }
    }
    public class PriceType399
    {
        /// <summary>
        /// 店铺名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 店铺id
        /// </summary>
        public string orgId { get; set; }

        /// <summary>
        /// 价格类型
        /// </summary>
        public string priceType { get; set; }    
    }
}
