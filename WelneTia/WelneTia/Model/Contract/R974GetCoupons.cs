namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 优惠券列表返回数据对象
    /// </summary>
    public class R974GetCoupons
    {
        //列表数据
        public List974[] list { get; set; }

        //总数量
        public int totalCount { get; set; }

        //总页数
        public int totalPage { get; set; }
    }
}
