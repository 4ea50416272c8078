namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 订单服务费账单列表返回数据对象
    /// </summary>
    public class R982OrderServiceBills
    {
        //列表数据
        public List982[] list { get; set; }

        //总数量
        public int totalCount { get; set; }

        //总页数
        public int totalPage { get; set; }
    }
}
