namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 历史对账单列表返回数据对象
    /// </summary>
    public class R903QueryAllCheckSheet
    {
        //列表数据
        public List903[] list { get; set; }

        //总数量
        public int totalCount { get; set; }

        //总页数
        public int totalPage { get; set; }
    }
}
