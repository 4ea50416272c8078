/*
 * Holds one page's optional header visual and page-number text, matched to pages by list index.
 */
using System.Windows.Media;

namespace QuavoTor.Service.Printer.Render
{
    /// <summary>
    /// 一页的附加内容：页首的表头画面（可为空）与页码文字
    /// </summary>
    public class PaginatorComponent
    {
        public Visual Header { get; set; }

        public string PaginationNumber { get; set; }
    }
}
