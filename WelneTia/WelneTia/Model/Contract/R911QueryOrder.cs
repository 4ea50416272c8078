namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 订单列表返回数据对象
    /// </summary>
    public class R911QueryOrder
    {
        //列表数据
        public Result911[] list { get; set; }
    }
}
