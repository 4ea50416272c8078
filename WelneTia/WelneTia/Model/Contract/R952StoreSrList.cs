namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 门店业代列表返回数据对象
    /// </summary>
    public class R952StoreSrList
    {
        //列表数据
        public StoreSr[] list { get; set; }
    }
}
