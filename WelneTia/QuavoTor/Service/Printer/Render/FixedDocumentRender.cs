/*
 * Builds a WPF FixedDocument with one page per print-data item, each page sized to the chosen
 * paper in pixels. Callers supply the data and the paper size through the two-argument constructor
 * or the setters, then call Render. Render reports missing input through OnError, or passes the
 * finished document to OnLoadCompleted. GetDocumentPaginator returns the paginator of that same
 * document. The document is created once per instance, so each further Render call appends its
 * pages after those already added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Windows.Documents;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Service.Printer.Custom;
using Application = System.Windows.Application;
using FrameworkElement = System.Windows.FrameworkElement;
using UIElement = System.Windows.UIElement;

namespace QuavoTor.Service.Printer.Render
{
    public class FixedDocumentRender
    {
        private readonly FixedDocument fixedDocument = new FixedDocument();

        private readonly List<PaginatorComponent> components = new List<PaginatorComponent>();

        private CustomPaperSize PageMediaSize;

        private CustomDataTable CurrentTemplate;

        private IList<BasePrintData> PrintData;

        private bool IsSeries;

        /// <summary>
        /// OnLoadCompleted is invoked without a null check at the end of Render, so it must be
        /// assigned before Render is called.
        /// </summary>
        public FixedDocumentRender.OnLoadCompletedDelegate OnLoadCompleted;
        public FixedDocumentRender.OnErrorDelegate OnError;
        private Package package;
        private Uri DocumentUri;
        private FixedDocumentSequence fixedoc;
        private MemoryStream ms;
        private XpsDocumentWriter xpswriter;
        private DocumentPaginator dp;
        private XpsDocument xpsDocument;

        public FixedDocumentRender(IList<BasePrintData> printDataSource, CustomPaperSize pageMediaSize)
        {
            SetPrintSource(printDataSource);
            SetCustomPaperSize(pageMediaSize);
        }

        public FixedDocumentRender()
        {
        }

        public void SetPrintSource(IList<BasePrintData> printDataSource)
        {
            PrintData = printDataSource;
        }

        public void SetCustomPaperSize(CustomPaperSize pageMediaSize)
        {
            PageMediaSize = pageMediaSize;
        }

        public void SetIsPagination(bool isSeries)
        {
            IsSeries = isSeries;
        }

        public void Render()
        {
            // Render needs both the data and the paper size; if either is missing it stops after
            // OnError, which is skipped when unassigned.
            if (PrintData == null || PageMediaSize == null)
            {
                OnError?.Invoke("打印数据不能为空！");
                return;
            }

            foreach (BasePrintData basePrintData in PrintData)
            {
                UIElement uIElement = basePrintData.GetPrintUIElement();
                // The element gets the paper's pixel size before it is placed on a fixed page of
                // the same size, so content and page match.
                uIElement.SetValue(FrameworkElement.WidthProperty, PageMediaSize.Width_Px);
                uIElement.SetValue(FrameworkElement.HeightProperty, PageMediaSize.Height_Px);

                CustomFixedPage customFixedPage = new CustomFixedPage(PageMediaSize.Width_Px, PageMediaSize.Height_Px);
                PageContent pageContent = customFixedPage.CreateFixedPageContent(uIElement);
                this.fixedDocument.Pages.Add(pageContent);
            }
            // OnLoadCompleted receives the whole accumulated document, including pages from any
            // earlier Render call.
            OnLoadCompleted.Invoke(this.fixedDocument);
        }


        public DocumentPaginator GetDocumentPaginator()
        {
            // Any exception while reading the paginator is logged, and the method then returns
            // null.
            try
            {
                return this.fixedDocument.DocumentPaginator;
            }
            catch (Exception ex)
            {
                Logger.LogException("GetDocumentPaginator执行失败", ex);
                return null;
            }
        }

        /// <summary>
        /// 加载成功
        /// </summary>
        /// <param name="document">文档</param>
        public delegate void OnLoadCompletedDelegate(System.Windows.Documents.FixedDocument document);

        /// <summary>
        /// 出现错误
        /// </summary>
        /// <param name="message"></param>
        public delegate void OnErrorDelegate(string message);
    }
}
