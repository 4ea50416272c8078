namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 订单商品明细列表返回数据对象
    /// </summary>
    public class R913QueryOrderChild
    {
        //列表数据
        public List913[] list { get; set; }
    }
}
