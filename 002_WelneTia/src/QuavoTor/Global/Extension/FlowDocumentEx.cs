using System.Windows;
using System.Windows.Documents;

namespace QuavoTor.Global.Extension
{
    /// <summary>
    /// 流文档扩展
    /// </summary>
    public static class FlowDocumentEx
    {
        /// <summary>
        /// 内容在首页排版后的高度（px），不含页边距；排版时页高取 maxHeight
        /// </summary>
        public static double GetSize(this FlowDocument doc, double maxHeight)
        {
            doc.PageHeight = maxHeight;
            doc.PagePadding = new Thickness(0);
            var paginator = ((IDocumentPaginatorSource)doc).DocumentPaginator;
            paginator.GetPage(0);
            return doc.ContentEnd.GetCharacterRect(LogicalDirection.Backward).Bottom;
        }
    }
}
