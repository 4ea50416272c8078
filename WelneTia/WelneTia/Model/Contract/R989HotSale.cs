using Newtonsoft.Json;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 爆款接口结果集
    /// </summary>
    public class R989HotSale
    {
        /// 服务器返回类型,查询"989"
        public string type { get; set; }

        /// 错误编码
        public string errorCode { get; set; }

        /// 剩余爆品数 当返回全量数据时不需要用到该字段
        public int? overage { get; set; }

        /// 返回产品ID列表
        public string[] prodIds { get; set; }
    }
}
