namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 服务费明细列表返回数据对象
    /// </summary>
    public class R907FeeServieAmount
    {
        //列表数据
        public List907[] list { get; set; }

        //总数量
        public int totalCount { get; set; }

        //总页数
        public int totalPage { get; set; }
    }
}
