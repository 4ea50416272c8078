namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 员工列表返回数据对象
    /// </summary>
    public class R961QueryEmployeeList
    {
        //列表数据
        public Employee[] list { get; set; }

        //总数量
        public int totalCount { get; set; }

        //总页数
        public int totalPage { get; set; }
    }
}
