namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 在线支付对账明细列表返回数据对象
    /// </summary>
    public class R904QueryOnlineCheckSheet
    {
        //列表数据
        public List904[] list { get; set; }

        //总数量
        public int totalCount { get; set; }

        //总页数
        public int totalPage { get; set; }
    }
}
