namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 门店列表返回数据对象
    /// </summary>
    public class R950Store
    {
        //列表数据
        public Store950[] list { get; set; }
    }
}
