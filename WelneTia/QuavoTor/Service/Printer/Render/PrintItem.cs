/*
 * Builds a flow-document section for one print record from a template. A TableFormat value selects
 * which of the header, column header, data rows and footer are emitted, and each part is appended
 * to Blocks in that fixed order. Header and footer info rows come from the template rows, split by
 * the footer group, and each row becomes its own star-sized table. The item table takes its
 * columns from the template columns ordered by position and its rows from the record's DataTable.
 * Empty text produces no paragraph, and cells get black half-point borders only when grid lines
 * are requested.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using QuavoTor.Service.Printer.Custom;

namespace QuavoTor.Service.Printer.Render
{
    /// <summary>
    /// 一份单据按模板排成的流文档内容：表头（标题、副标题、信息行、业代）、商品表（列头、数据行）、表尾（信息行、供货者声明、结尾语）
    /// </summary>
    public class PrintItem : Section
    {
        public void Render(BasePrintData data, CustomDataTable template, TableFormat format)
        {
            // Flags per format: All emits everything; AllHeader gives the header and column
            // header; NoColumnHeader gives the header without the column header; Content gives
            // data rows only; ContentAndFooter gives data rows and footer; Footer gives the footer
            // only. A value not listed here sets no flag.
            var hasHeader = format == TableFormat.All || format == TableFormat.AllHeader || format == TableFormat.NoColumnHeader;
            var hasColumnHeader = format == TableFormat.All || format == TableFormat.AllHeader;
            var hasContent = format == TableFormat.All || format == TableFormat.Content || format == TableFormat.ContentAndFooter;
            var hasFooter = format == TableFormat.All || format == TableFormat.Footer || format == TableFormat.ContentAndFooter;

            if (hasHeader)
            {
                // The title is bold and six points larger than the record's base font size. The
                // subtitle from local config and the print status follow, and AddText skips each
                // one when it is empty.
                AddText(data.GetTitle(), data.GetFontSize() + 6, true, TextAlignment.Center);
                AddText(Config.LocalConfig.GetConfigValue(Consts.APP_Print_SubTitle), data.GetFontSize(), false, TextAlignment.Center);
                AddText(data.GetPrintStatus(), data.GetFontSize(), true, TextAlignment.Right);
                // Every non-footer template row goes into the header, so rows of any other group
                // render above the item table.
                AddInfoRows(data, template, template.Rows.Where(r => r.Group != CustomDataTable.Group_Footer));
                if (template.IsHasSrInfo)
                {
                    AddText(data.GetSrInfo(), data.GetFontSize(), false, TextAlignment.Left);
                }
            }
            // The column header and data rows share one table so their columns line up. With
            // Content alone, the table holds only data rows.
            if (hasColumnHeader || hasContent)
            {
                AddColumnTable(data, template, hasColumnHeader, hasContent);
            }
            if (hasFooter)
            {
                AddInfoRows(data, template, template.Rows.Where(r => r.Group == CustomDataTable.Group_Footer));
                if (template.IsHasDealerDeclaration)
                {
                    AddText(data.GetDealerDeclaration(), data.GetFontSize(), false, TextAlignment.Left);
                }
                // The end text from local config is added last, after the optional dealer
                // declaration.
                AddText(Config.LocalConfig.GetConfigValue(Consts.APP_Print_EndContent), data.GetFontSize(), false, TextAlignment.Left);
            }
        }

        /// <summary>
        /// 单元格文字：“标题：值”，没有标题时只有值
        /// </summary>
        private static string GetCellText(BasePrintData data, CustomTableCell cell)
        {
            // A cell without a property name is a fixed label and shows only its title.
            if (string.IsNullOrEmpty(cell.PropertyName))
            {
                return cell.CellTitle ?? string.Empty;
            }
            // The value is looked up by property name. For example, title Phone with value 123
            // gives "Phone：123" with a full-width colon. A missing key leaves the value part
            // empty, so the result is "Phone：".
            var value = data.GetKeyItem(cell.PropertyName)?.Value;
            return string.IsNullOrEmpty(cell.CellTitle) ? value ?? string.Empty : $"{cell.CellTitle}：{value}";
        }

        private void AddText(string text, double fontSize, bool isBold, TextAlignment alignment)
        {
            // Null or empty text adds nothing, so an unset optional part leaves no blank
            // paragraph.
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            Blocks.Add(new Paragraph(new Run(text))
            {
                FontSize = fontSize,
                FontWeight = isBold ? FontWeights.Bold : FontWeights.Normal,
                TextAlignment = alignment,
                Margin = new Thickness(0, 2, 0, 2)
            });
        }

        private void AddInfoRows(BasePrintData data, CustomDataTable template, IEnumerable<CustomTableRow> rows)
        {
            foreach (var row in rows)
            {
                // The column count is the rightmost cell edge, X plus Width. For example, cells at
                // X=0 width 2 and X=2 width 1 give 3 columns. A row with no cells, or whose cells
                // end at 0, is skipped.
                var columnCount = row.Cells.Count == 0 ? 0 : row.Cells.Max(c => c.CellRect.X + c.CellRect.Width);
                if (columnCount == 0)
                {
                    continue;
                }
                var table = NewTable(row.IsShowGridLine);
                for (int i = 0; i < columnCount; i++)
                {
                    // Each info column borrows the star width of the item-table column at the same
                    // position, so info rows line up with the item table.
                    table.Columns.Add(new TableColumn { Width = new GridLength(GetColumnWidth(template, i), GridUnitType.Star) });
                }
                var tableRow = new TableRow();
                // Cells are added left to right by X and span their Width. Each cell starts where
                // the previous span ends, so X only decides the order.
                foreach (var cell in row.Cells.OrderBy(c => c.CellRect.X))
                {
                    tableRow.Cells.Add(NewCell(GetCellText(data, cell), row.IsShowGridLine, false, cell.CellRect.Width));
                }
                table.RowGroups[0].Rows.Add(tableRow);
                Blocks.Add(table);
            }
        }

        private void AddColumnTable(BasePrintData data, CustomDataTable template, bool hasColumnHeader, bool hasContent)
        {
            // Columns are sorted by Postion. With no columns, no table is added at all, even if
            // the record has data rows.
            var columns = template.Columns.OrderBy(c => c.Postion).ToList();
            if (columns.Count == 0)
            {
                return;
            }
            var table = NewTable(true);
            columns.ForEach(c => table.Columns.Add(new TableColumn { Width = new GridLength(c.ColumnWidth, GridUnitType.Star) }));
            if (hasColumnHeader)
            {
                var header = new TableRow();
                // Header cells always have grid lines, are bold and span one column.
                columns.ForEach(c => header.Cells.Add(NewCell(c.Header, true, true, 1)));
                table.RowGroups[0].Rows.Add(header);
            }
            DataTable rows = data.GetColumnData();
            // A null DataTable, or a format without content, leaves only the header row in the
            // table.
            if (hasContent && rows != null)
            {
                foreach (DataRow dataRow in rows.Rows)
                {
                    var tableRow = new TableRow();
                    // A template column whose property name is not a column of the DataTable shows
                    // an empty cell.
                    columns.ForEach(c => tableRow.Cells.Add(NewCell(rows.Columns.Contains(c.PropertyName) ? dataRow[c.PropertyName]?.ToString() : string.Empty, true, false, 1)));
                    table.RowGroups[0].Rows.Add(tableRow);
                }
            }
            Blocks.Add(table);
        }

        /// <summary>
        /// 信息行第 index 列的宽度按商品表同一位置的列宽，超出时取 1
        /// </summary>
        private static double GetColumnWidth(CustomDataTable template, int index)
        {
            // Matching is by Postion value, not list index. For example, info column 2 takes the
            // width of the column with Postion 2. A missing or non-positive width gives 1.
            var column = template.Columns.FirstOrDefault(c => c.Postion == index);
            return column != null && column.ColumnWidth > 0 ? column.ColumnWidth : 1;
        }

        private static Table NewTable(bool showGridLine)
        {
            // CellSpacing 0 makes neighbouring borders touch. The single row group added here is
            // what callers fill through RowGroups[0].
            var table = new Table { CellSpacing = 0, Margin = new Thickness(0) };
            if (showGridLine)
            {
                table.BorderBrush = Brushes.Black;
                table.BorderThickness = new Thickness(0.5);
            }
            table.RowGroups.Add(new TableRowGroup());
            return table;
        }

        private static TableCell NewCell(string text, bool showGridLine, bool isBold, int columnSpan)
        {
            var cell = new TableCell(new Paragraph(new Run(text ?? string.Empty)) { Margin = new Thickness(2, 1, 2, 1) })
            {
                // Spans below 1 are raised to 1, so a zero-width template cell still takes one
                // column.
                ColumnSpan = columnSpan < 1 ? 1 : columnSpan,
                FontWeight = isBold ? FontWeights.Bold : FontWeights.Normal
            };
            if (showGridLine)
            {
                cell.BorderBrush = Brushes.Black;
                cell.BorderThickness = new Thickness(0.5);
            }
            return cell;
        }
    }
}
