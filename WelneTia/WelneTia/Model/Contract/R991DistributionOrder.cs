/*
 * Paged response for delivery orders: R991DistributionOrder<T> wraps page number, page size, total
 * count, total pages and a typed list. Unlike R990OrderMeeting<T>, T has no class constraint.
 * JsonProperty binds list to the JSON key "list".
 */
using Newtonsoft.Json;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 派送单管理返回数据对象
    /// </summary>
    public class R991DistributionOrder<T>
    {
        /// 当前页码
        public int pageNo { get; set; }

        /// 每页数量
        public int pageSize { get; set; }

        /// 总数量 
        public int totalCount { get; set; }

        /// 总页数
        public int totalPage { get; set; }

        /// 类型 
        public string type { get; set; }

        /// 列表数据
        /// Distribution991-列表、Product991-详情
        [JsonProperty("list")]
        public T[] list { get; set; }
    }

    /// <summary>
    /// 派送列表
    /// </summary>
    public class Distribution991
    {
        //活动名称
        public string activeName { get; set; }

        ///订单编号
        public string orderId { get; set; }

        ////是否打印
        public string printStatus { get; set; }

        //下单时间(yyyy/MM/dd HH:mm)
        public string purchaseDate { get; set; }

        //店铺名称 
        public string storeName { get; set; }

        //店铺号码
        public string storeMobile { get; set; }

        //地址--活动地址
        public string address { get; set; }

        /// <summary>
        /// activityId and storeId are strings here, while Store990 types both as int.
        /// </summary>
        public string activityId { get; set; }

        /// <summary>
        /// Shares its name with S990OrderMeeting.storeId, which is also a string.
        /// </summary>
        public string storeId { get; set; }
    }

    /// <summary>
    /// 订单详情
    /// </summary>
    public class Product991
    {
        //商品名称
        public string prodName { get; set; }
      
        ///数量
        public string prodQty { get; set; }
    }
}
