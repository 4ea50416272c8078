/*
 * Measures how tall a flow document's content lays out by paginating it with a given page height.
 */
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
        /// 内容在首页排版后的高度（px），不含页边距；量时页高取 maxHeight，量完复原
        /// </summary>
        public static double GetSize(this FlowDocument doc, double maxHeight)
        {
            var pageHeight = doc.PageHeight;
            doc.PageHeight = maxHeight;
            doc.PagePadding = new Thickness(0);
            var paginator = ((IDocumentPaginatorSource)doc).DocumentPaginator;
            // Requesting page 0 forces layout, so the end position has a measured rectangle.
            paginator.GetPage(0);
            // With padding set to zero, the bottom of the last character's box is the content
            // height.
            var height = doc.ContentEnd.GetCharacterRect(LogicalDirection.Backward).Bottom;
            doc.PageHeight = pageHeight;
            return height;
        }
    }
}
