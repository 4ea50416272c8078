namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 商品列表返回数据对象
    /// </summary>
    public class R931Prod
    {
        //列表数据
        public Prod931[] list { get; set; }
    }
}
