using Newtonsoft.Json;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 订货会列表返回数据对象
    /// </summary>
    public class R990OrderMeeting<T> where T : class
    {
        //列表数据，活动List990[]，商铺Store990[]，产品Product990[]
        [JsonProperty("list")]
        public T[] list { get; set; }

        //当前页码
        public int pageNo { get; set; }

        //每页数量
        public int pageSize { get; set; }

        //总数量，
        public int totalCount { get; set; }

        //总页数
        public int totalPage { get; set; }

        //服务器返回类型，基础数据-列表："990"
        public string type { get; set; }
    }

    /// <summary>
    /// 活动列表项
    /// </summary>
    public class List990 
    {
        //活动id 
        public string activityId { get; set; }

        //关闭店铺数 
        public int closedStoreNum { get; set; }

        //活动时间 
        public string created { get; set; }

        //活动名称 
        public string name { get; set; }

        //活动总商品数 
        public int quantityTotalNum { get; set; }

        //代提货数量 
        public int theWayQuantity { get; set; }

        //总金额 
        public double totalMoney { get; set; }

        //活动总店铺数 
        public int totalStore { get; set; }

        //关闭店铺数 
        public int unclearStoreNum { get; set; }

        //已下单数量 
        public int useQuantity { get; set; } 

        //banner图
        public string bannerImg { get; set; }
    }

    /// <summary>
    /// 店铺详情项
    /// </summary>
    public class Store990
    {
        //活动id 
        public int activityId { get; set; }

        //未清商品数 
        public int closedProductNum { get; set; }

        //店铺id 
        public int storeId { get; set; }

        //店铺名称 
        public string storeName { get; set; }

        //已下单数量 
        public int totalCount { get; set; }

        //合计金额 
        public double totalPrice { get; set; }

        //未关闭店铺数 
        public int unclearProductNum { get; set; }

        //是否关闭店铺标识1.已兑奖2.兑奖中3.未兑奖
        public string receiptStatus { get; set; }
    }

    /// <summary>
    /// 商品详情项
    /// </summary>
    public class Product990
    {
        //活动id 
        public string activityId { get; set; }

        //未清商品数 
        public int closedProductNum { get; set; }

        //产品名字 
        public string prodName { get; set; }

        //sku
        public string sku { get; set; }

        //店铺id 
        public int storeId { get; set; }

        //已下单数量 
        public int totalCount { get; set; }

        //未清商品数
        public int unclearProductNum { get; set; }
    }
}
