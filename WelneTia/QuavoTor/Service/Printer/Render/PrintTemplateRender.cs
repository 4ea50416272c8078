/*
 * Turns a list of print records into one fixed document. Callers set the data, template, paper
 * size and paging mode through the setters, then call Render. Render rebuilds the whole document
 * and passes it to OnLoadCompleted, or passes an error message to OnError. Each record becomes a
 * flow document paginated at the paper size, and each resulting page is placed on a fixed page. In
 * paging mode, the header visual and page-number text collected for that page are overlaid on it.
 * GetDocumentPaginator returns the most recently built document for printing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Service.Printer.Custom;

namespace QuavoTor.Service.Printer.Render
{
    /// <summary>
    /// 按模板把打印数据排成固定文档：分页时每页加表头与页码（BasePrintData.GetPrintItem），不分页时内容连续排下去
    /// </summary>
    public class PrintTemplateRender : IDisposable
    {
        private IList<BasePrintData> PrintData;

        private CustomDataTable CurrentTemplate;

        private CustomPaperSize PageMediaSize;

        private PrintPagingMode PagingMode;

        /// <summary>
        /// Assigned by Render once all pages are built, and read by GetDocumentPaginator.
        /// </summary>
        private FixedDocumentSequence document;

        public OnLoadCompletedDelegate OnLoadCompleted;

        public OnErrorDelegate OnError;

        public void SetPrintSource(IList<BasePrintData> printDataSource)
        {
            PrintData = printDataSource;
        }

        public void SetCustomDataTable(CustomDataTable template)
        {
            CurrentTemplate = template;
        }

        public void SetCustomPaperSize(CustomPaperSize pageMediaSize)
        {
            PageMediaSize = pageMediaSize;
        }

        public void SetPagingMode(PrintPagingMode pagingMode)
        {
            PagingMode = pagingMode;
        }

        /// <summary>
        /// 重新排版；数据、模板、纸张还没齐时不排
        /// </summary>
        public void Render()
        {
            // If data, template or paper size is missing, Render returns without raising either
            // callback.
            if (PrintData == null || CurrentTemplate == null || PageMediaSize == null)
            {
                return;
            }
            try
            {
                // 表头高度随模板、纸张而变，每次排版重新量
                CurrentTemplate.CurrentPadding.HeaderHeight = 0;
                // One FixedDocument holds the pages of all records in list order, so multi-page
                // records are simply concatenated.
                var fixedDocument = new FixedDocument();
                fixedDocument.DocumentPaginator.PageSize = new Size(PageMediaSize.Width_Px, PageMediaSize.Height_Px);
                foreach (var data in PrintData)
                {
                    AddPages(fixedDocument, data);
                }
                var reference = new DocumentReference();
                reference.SetDocument(fixedDocument);
                document = new FixedDocumentSequence();
                document.References.Add(reference);
                OnLoadCompleted?.Invoke(document);
            }
            catch (Exception ex)
            {
                // An exception from AddPages leaves the previously built document in place. Either
                // way, the message is logged and passed to OnError.
                Logger.LogException("打印排版失败", ex);
                OnError?.Invoke("打印排版失败：" + ex.Message);
            }
        }

        private void AddPages(FixedDocument fixedDocument, BasePrintData data)
        {
            // Only GetPrintItem receives the component list. Without paging the list stays empty,
            // so no page gets a header or a number.
            var components = new List<PaginatorComponent>();
            Block content = PagingMode == PrintPagingMode.Paging
                ? data.GetPrintItem(PageMediaSize, CurrentTemplate, components)
                : data.GetPrintContent(CurrentTemplate, TableFormat.All);
            // A null block adds no pages for this record.
            if (content == null)
            {
                return;
            }
            // 分页计数时内容已放进过一份流文档，先取出
            (content.Parent as FlowDocument)?.Blocks.Remove(content);
            // Page width and column width both equal the paper width, so content flows in a single
            // column per page. The padding comes from the template and is chosen by whether paging
            // is on.
            var doc = new FlowDocument(content)
            {
                FontFamily = new FontFamily(Consts.App_PrintFontFamily),
                FontSize = data.GetFontSize(),
                PageWidth = PageMediaSize.Width_Px,
                PageHeight = PageMediaSize.Height_Px,
                ColumnWidth = PageMediaSize.Width_Px,
                PagePadding = CurrentTemplate.CurrentPadding.GetContentThickness(PagingMode == PrintPagingMode.Paging)
            };
            var paginator = ((IDocumentPaginatorSource)doc).DocumentPaginator;
            // The page count is computed here, before the loop reads PageCount.
            paginator.ComputePageCount();
            for (int i = 0; i < paginator.PageCount; i++)
            {
                var page = new FixedPage { Width = PageMediaSize.Width_Px, Height = PageMediaSize.Height_Px };
                page.Children.Add(new VisualHost(paginator.GetPage(i).Visual));
                // Components are matched to pages by index. Pages beyond the end of the list get
                // no overlay.
                var component = i < components.Count ? components[i] : null;
                if (component?.Header != null)
                {
                    page.Children.Add(new VisualHost(component.Header));
                }
                if (!string.IsNullOrEmpty(component?.PaginationNumber))
                {
                    // The number sits at the right padding, with its top at the paper height minus
                    // the bottom padding minus the footer zone. For example, height 1000, bottom
                    // 40 and a zone of 20 give a top of 940.
                    var number = new TextBlock { Text = component.PaginationNumber, FontSize = 10 };
                    FixedPage.SetRight(number, CurrentTemplate.CurrentPadding.Right);
                    FixedPage.SetTop(number, PageMediaSize.Height_Px - CurrentTemplate.CurrentPadding.Bottom - Consts.Paper_FootZone);
                    page.Children.Add(number);
                }
                var pageContent = new PageContent();
                ((System.Windows.Markup.IAddChild)pageContent).AddChild(page);
                fixedDocument.Pages.Add(pageContent);
            }
        }

        public DocumentPaginator GetDocumentPaginator()
        {
            return document?.DocumentPaginator;
        }

        /// <summary>
        /// Drops the document, data and callbacks, so GetDocumentPaginator returns null afterwards.
        /// The template, paper size and paging mode are kept.
        /// </summary>
        public void Dispose()
        {
            document = null;
            PrintData = null;
            OnLoadCompleted = null;
            OnError = null;
        }

        /// <summary>
        /// 把分页得到的画面放到固定页上
        /// </summary>
        private class VisualHost : FrameworkElement
        {
            private readonly Visual child;

            /// <summary>
            /// Registers the given visual as the host's only visual child so it is drawn inside the
            /// fixed page. The child count is fixed at 1, and GetVisualChild ignores the index.
            /// </summary>
            public VisualHost(Visual visual)
            {
                child = visual;
                AddVisualChild(visual);
            }

            protected override int VisualChildrenCount => 1;

            protected override Visual GetVisualChild(int index)
            {
                return child;
            }
        }

        public delegate void OnLoadCompletedDelegate(FixedDocumentSequence document);

        public delegate void OnErrorDelegate(string message);
    }
}
