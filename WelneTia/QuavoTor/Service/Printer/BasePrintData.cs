/*
 * Provides the base class for one printable record and a set of marker attributes for tagging
 * print fields. Subclasses override the virtual hooks to supply the data table, keyed cells,
 * title, font size, icon, dealer declaration and status text. GetPrintItem renders the record into
 * WPF flow-document blocks through PrintItem, paginates them on the given paper size to count
 * pages, and fills the caller's component list with one header visual and one page label per page.
 * If pagination with a header fails, it switches the template to headerless and tries once more.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;
using QuavoTor.Common.Logging;
using QuavoTor.Global.Extension;
using QuavoTor.Logic.Manager;
using QuavoTor.Service.Printer.Custom;
using QuavoTor.Service.Printer.Render;
using System.Collections.Generic;

namespace QuavoTor.Service.Printer
{

    /// <summary>
    /// The base attribute carries the header text, print type, bold flag and a font size that
    /// defaults to 14. The four derived attributes add no members and only mark which section a
    /// field belongs to.
    /// </summary>
    public class PrintDataAttributeAttribute : Attribute
    {
        public string PrintType { get; set; }

        public string Header { get; set; }

        public bool IsBold { get; set; }

        public double FontSize { get; set; } = 14;
    }

    public class PrintHeaderDataAttributeAttribute : PrintDataAttributeAttribute
    {

    }

    public class PrintFooterDataAttributeAttribute : PrintDataAttributeAttribute
    {

    }

    public class PrintTableDataAttributeAttribute : PrintDataAttributeAttribute
    {
    }

    public class PrintTableColunmDataAttributeAttribute : PrintDataAttributeAttribute
    {
    }

    public class BasePrintData
    {
        public DataTable printTable { set; get; }

        /// <summary>
        /// Cells looked up by key. The lookup falls back to an entry stored under "Empty", so
        /// subclasses are expected to add one.
        /// </summary>
        protected Dictionary<string, PrintCellModel> KeyItems { get; set; }

        protected virtual void GenerateOtherData()
        {

        }

        protected virtual void GenerateColumnData()
        {

        }

        public virtual PrintCellModel GetKeyItem(string key)
        {
            PrintCellModel val = null;
            // The lookup counts as failed both when the key is absent and when KeyItems is null.
            if (KeyItems?.TryGetValue(key, out val) != true) {
                val = KeyItems["Empty"];
            }
            return val;
        }

        public virtual DataTable GetColumnData()
        {
            return this.printTable;
        }

        public virtual double GetFontSize()
        {
            return 14;
        }

        public virtual Uri GetIconUri()
        {
            return new Uri("pack://application:,,,/Resource/img/logo@2x.png", UriKind.RelativeOrAbsolute);
        }

        public virtual string GetTitle()
        {
            return BaseManager.CurrentUserStoreName;
        }

        /// <summary>
        /// Empty when either value is missing. Otherwise it returns the qualification, a run of
        /// spaces, then the authority followed by "监制".
        /// </summary>
        public virtual string GetDealerDeclaration()
        {
            if (string.IsNullOrEmpty(BaseManager.QualificationInfo) ||  string.IsNullOrEmpty(BaseManager.Authority))
            {
                return string.Empty;
            }
            return $"{BaseManager.QualificationInfo}                  {BaseManager.Authority}监制";
        }

        public virtual string GetPrintStatus()
        {
            return "";
        }

        public virtual string GetSrInfo()
        {
            return "";
        }

        #region 获取打印数据

        /// <summary>
        /// Renders this record with the template into a PrintItem block in the requested table
        /// format.
        /// </summary>
        public Block GetPrintContent(CustomDataTable currentTemplate, TableFormat format)
        {
            PrintItem currentItem = new PrintItem();
            currentItem.Render(this, currentTemplate, format);
            return currentItem;
        }

        public virtual Block GetPrintItem(CustomPaperSize paperSize, CustomDataTable currentTemplate, List<PaginatorComponent> components)
        {
            try
            {

                // With a header, three renderings are measured. The header alone supplies the
                // header visual, the body alone gives bodyPage, and body plus footer gives
                // bodyAndFooterPage, which is the total shown in every page label.
                if (currentTemplate.IsHasHeader)
                {
                    Block headerItem = GetPrintContent(currentTemplate, TableFormat.AllHeader);
                    Visual headerVisual =
                        this.GetDocumentPaginator(paperSize, currentTemplate, headerItem, true)
                            .GetPage(0)
                            .Visual;
                    Block bodyItem = GetPrintContent(currentTemplate, TableFormat.Content);

                    int bodyPage = this.GetDocumentPaginator(paperSize, currentTemplate, bodyItem, false).PageCount;

                    Block bodyAndFooter = GetPrintContent(currentTemplate, TableFormat.ContentAndFooter);

                    int bodyAndFooterPage = this.GetDocumentPaginator(paperSize, currentTemplate, bodyAndFooter, false).PageCount;

                    Block lastPageItem = null;
                    Visual lastPageVisual = null;
                    // Each body page gets its own header component. Example: a body of 3 pages and
                    // a body plus footer of 4 pages gives labels 第1/4页 to 第3/4页 here, and the
                    // block after the loop adds 第4/4页.
                    for (int i = 1; i <= bodyPage; i++)
                    {
                        PaginatorComponent component = new PaginatorComponent();
                        //第1页直接取表格头信息
                        if (i == 1)
                        {
                            component.Header = headerVisual;
                        }
                        else
                        {
                            //其余页面使用的表格头信息
                            Block item = GetPrintContent(currentTemplate, TableFormat.AllHeader);
                            Visual itemVisual =
                                this.GetDocumentPaginator(paperSize, currentTemplate, item, true)
                                    .GetPage(0)
                                    .Visual;
                            component.Header = itemVisual;
                        }
                        component.PaginationNumber = string.Format("第{0}/{1}页", i, bodyAndFooterPage);
                        components.Add(component);
                    }

                    // Runs when the footer pushes content onto an extra page. That page's header
                    // is rendered without column headers.
                    if (bodyPage < bodyAndFooterPage)
                    {
                        lastPageItem = GetPrintContent(currentTemplate, TableFormat.NoColumnHeader);
                        lastPageVisual =
                            this.GetDocumentPaginator(paperSize, currentTemplate, lastPageItem, true).GetPage(0).Visual;
                        PaginatorComponent component = new PaginatorComponent();
                        component.Header = lastPageVisual;
                        component.PaginationNumber = string.Format("第{0}/{1}页", bodyAndFooterPage, bodyAndFooterPage);
                        components.Add(component);
                    }
                    // The body-plus-footer block is what gets printed; the components only add
                    // headers and labels around its pages.
                    return bodyAndFooter;

                }
                else
                {
                    // Without a header, each page gets a null header and a label. Example: a count
                    // of 2 gives 第1/2页 and 第2/2页.
                    Block item = GetPrintContent(currentTemplate, TableFormat.All);
                    int count = GetDocumentPaginator(paperSize, currentTemplate, item).PageCount;
                    for (int i = 1; i <= count; i++)
                    {
                        PaginatorComponent component = new PaginatorComponent();
                        component.Header = null;
                        component.PaginationNumber = string.Format("第{0}/{1}页", i, count);
                        components.Add(component);
                    }
                    return item;
                }

            }
            catch (Exception ex)
            {
                Logger.LogException("分页添加头出现错误", ex);
                // IsHasHeader is cleared on the template itself, so the retry takes the headerless
                // branch. A second failure then falls through to the null return.
                if (currentTemplate.IsHasHeader)
                {
                    currentTemplate.IsHasHeader = false;
                    return GetPrintItem(paperSize, currentTemplate, components);
                }
            }
            return null;
        }

        public virtual UIElement GetPrintUIElement()
        {
            return null;
        }

        /// <summary>
        /// Builds a document around the block and computes pagination, so PageCount and GetPage are
        /// ready when this returns.
        /// </summary>
        protected virtual DocumentPaginator GetDocumentPaginator(CustomPaperSize paperSize,
            CustomDataTable currentTemplate, Block content, bool isHeader = false)
        {
            FlowDocument doc = this.GetInitDocument(paperSize, currentTemplate, isHeader);
            doc.Blocks.Add(content);

			// The header height is measured only once, from the first header document, and stored
			// on the template's padding, so later header and content paddings use that value.
			if (currentTemplate.CurrentPadding.HeaderHeight == 0 & isHeader)
            {
                currentTemplate.CurrentPadding.HeaderHeight = doc.GetSize(1000);
            }
            // Header documents use the header padding, and all others use the content padding.
            doc.PagePadding = isHeader ? currentTemplate.CurrentPadding.GetHeaderThickness(true) : currentTemplate.CurrentPadding.GetContentThickness(true);
            DocumentPaginator paginator = ((IDocumentPaginatorSource)doc).DocumentPaginator;
            paginator.ComputePageCount();
            return paginator;
        }

        /// <summary>
        /// Sizes the page to the paper in pixels and also writes the paper width into the
        /// template's TableWidth. Setting ColumnWidth to the page width keeps the content in a
        /// single column across the page.
        /// </summary>
        protected virtual FlowDocument GetInitDocument(CustomPaperSize pageSize, CustomDataTable currentTemplate, bool isHeader)
        {
			FlowDocument doc = new FlowDocument();
			doc.FontFamily = new FontFamily("微软雅黑,宋体,黑体,Tahoma,Courier New");
			doc.FontSize = this.GetFontSize();
            doc.PageHeight = pageSize.Height_Px;
			doc.ColumnWidth = doc.PageWidth = currentTemplate.TableWidth = pageSize.Width_Px;
            doc.MaxPageHeight = pageSize.Height_Px;
			return doc;
        }

        #endregion

    }

    /// <summary>
    /// Title and value pair held in KeyItems and returned by GetKeyItem.
    /// </summary>
    public class PrintCellModel
    {
        public PrintCellModel(string title, string value)
        {
            this.Title = title;
            this.Value = value;
        }

        public string Title { get; set; }

        public string Value { get; set; }
    }
}
