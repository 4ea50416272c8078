/*
 * Shared response shapes: R_Base carries only the message text, and R_List<T> wraps one page of
 * items together with the total row and page counts and the page number and size.
 */
namespace QuavoTor.Model.Contract
{
    /// <summary>
    /// 应答基类
    /// </summary>
    public class R_Base
    {
        public string msg { get; set; }
    }

    /// <summary>
    /// 分页列表应答
    /// </summary>
    public class R_List<T>
    {
        public T[] data { get; set; }
        public int totalRows { get; set; }
        public int totalPages { get; set; }
        public int pageNo { get; set; }
        public int pageSize { get; set; }
    }
}
