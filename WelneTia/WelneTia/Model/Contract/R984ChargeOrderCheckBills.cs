namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 账单核销明细列表返回数据对象
    /// </summary>
    public class R984ChargeOrderCheckBills
    {
        //列表数据
        public List984[] list { get; set; }

        //总数量
        public int totalCount { get; set; }

        //总页数
        public int totalPage { get; set; }
    }
}
