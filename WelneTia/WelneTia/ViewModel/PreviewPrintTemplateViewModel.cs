/*
 * Builds a preview of the print template being designed. A sample document stands in for real
 * data: every field cell shows its property name in brackets, and the column table has two
 * generated rows. The renderer is configured in a fixed order of template, paper size, paging mode
 * and source before Render is called. The finished document arrives through an event and is
 * exposed as PrintDocments. Without a template nothing is rendered.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Documents;
using WelneTia.Model.Bindable;
using QuavoTor;
using QuavoTor.Service.Printer;
using QuavoTor.Service.Printer.Custom;
using QuavoTor.Service.Printer.Render;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 模板预览：按设计中的模板（参数 CurrentTemplate）与所选纸张（参数 Info）排一份示例单据，字段处显示字段名
    /// </summary>
    public class PreviewPrintTemplateViewModel : BasePopViewModel
    {
        private FixedDocumentSequence _printDocments;

        public FixedDocumentSequence PrintDocments
        {
            get { return _printDocments; }
            set { Set(() => PrintDocments, ref _printDocments, value); }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            var template = (DeliverContext as DeliverPrintModel)?.CurrentTemplate;
            if (template == null)
            {
                return;
            }
            var render = new PrintTemplateRender();
            // The handlers are subscribed before Render, so a completion or error raised during
            // rendering is not missed.
            render.OnLoadCompleted += document => PrintDocments = document;
            render.OnError += message => DialogService?.ShowMessage(message, "提示");
            render.SetCustomDataTable(template);
            // Falls back to A4 when Info is not a CustomPaperSize.
            render.SetCustomPaperSize(DeliverContext.Info as CustomPaperSize ?? new CustomPaperSize(Consts.Paper_A4_Name, Consts.Paper_A4_Width_CM, Consts.Paper_A4_Height_CM));
            render.SetPagingMode(PrintPagingMode.Paging);
            render.SetPrintSource(new List<BasePrintData> { new TemplateSampleData(template) });
            render.Render();
        }

        /// <summary>
        /// 示例单据：单元格的值为字段名，商品表两行，值为列名加行号
        /// </summary>
        private class TemplateSampleData : BasePrintData
        {
            public TemplateSampleData(CustomDataTable template)
            {
                // The "Empty" key is seeded first so it exists even when no cell uses it, and a
                // cell bound to "Empty" keeps a null value below.
                KeyItems = new Dictionary<string, PrintCellModel> { { "Empty", new PrintCellModel("空文本", null) } };
                foreach (var cell in template.Rows.SelectMany(p => p.Cells).Where(p => !string.IsNullOrEmpty(p.PropertyName)))
                {
                    // Indexer assignment means duplicate property names overwrite each other, with
                    // the last cell winning instead of throwing; a cell bound to OrderNo shows
                    // "[OrderNo]".
                    KeyItems[cell.PropertyName] = new PrintCellModel(cell.CellTitle, cell.PropertyName == "Empty" ? null : $"[{cell.PropertyName}]");
                }
                printTable = new DataTable();
                // Distinct is needed because DataTable.Columns.Add throws on a duplicate column
                // name.
                var columns = template.Columns.Select(p => p.PropertyName).Distinct().ToList();
                columns.ForEach(p => printTable.Columns.Add(p));
                for (int i = 1; i <= 2; i++)
                {
                    // Each value is the column name plus the row number, so column "Qty" gives
                    // "Qty1" and "Qty2".
                    printTable.Rows.Add(columns.Select(p => (object)(p + i)).ToArray());
                }
            }
        }
    }
}
