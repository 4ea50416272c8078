/*
 * Edits a custom print template table handed in through DeliverContext. OnInit takes the
 * CustomTable from a DeliverPrintModel and builds the header and field lookup maps from its
 * existing columns and cells; OnLoaded then loads the paper sizes. Choosing a paper writes its
 * name and pixel width into CustomTable, so the table must be assigned before any non-null paper
 * is set. The commands add, move, resize and remove columns, add and remove rows, place cells in a
 * row and open a print preview. Adding or removing a column calls RefreshTable, which pads or
 * trims every row's cells so their right edge matches the column count.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using WelneTia.Model.Bindable;
using QuavoTor;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Global.Extension;
using QuavoTor.Service;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Printer;
using QuavoTor.Service.Printer.Custom;
using QuavoTor.View;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class CustomPrintTemplateViewModel : BaseViewModel
    {
        /// <summary>
        /// Sample data source: CellChangedCmd reads the property whose name a cell selects and
        /// shows that value as the cell's content.
        /// </summary>
        public ShowPrintModel PrintModel = new ShowPrintModel();
        /// <summary>
        /// GetPapers reads the saved paper name from here, under the selected-paper config key.
        /// </summary>
        protected CustomConfig LocalConfig { get; } = Config.LocalConfig;
        public CustomPrintTemplateViewModel()
        {
            if (IsInDesignMode) { }
        }

        private CustomDataTable _customTable;
        public CustomDataTable CustomTable
        {
            get { return _customTable; }
            set { Set(() => CustomTable, ref _customTable, value); }
        }


        /// <summary>
        /// Maps a column header to the property name it prints. NewAColumn looks up the chosen
        /// header here, so a header that is not in the map throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, string> _contentkeyMap;
        /// <summary>
        /// 打印单据详情键值对
        /// </summary>
        public Dictionary<string, string> ContentkeyMap
        {
            get { return _contentkeyMap; }
            set { Set(() => ContentkeyMap, ref _contentkeyMap, value); }
        }

        /// <summary>
        /// Maps a cell's display title to its property name. OnInit puts the 空文本 entry first, and
        /// CellChangedCmd treats that key as an empty cell.
        /// </summary>
        private Dictionary<string, string> _otherKeyMap;
        /// <summary>
        /// 筛选框字典
        /// </summary>
        public Dictionary<string, string> OtherKeyMap
        {
            get { return _otherKeyMap; }
            set { Set(() => OtherKeyMap, ref _otherKeyMap, value); }
        }

        /// <summary>
        /// The Key becomes the new column's header. Before NewColumnCmd adds it, the Value is
        /// checked against the existing columns' property names.
        /// </summary>
        private KeyValuePair<string, string> _selectContentkey;
        /// <summary>
        /// 选择的键
        /// </summary>
        public KeyValuePair<string, string> SelectContentkey
        {
            get { return _selectContentkey; }
            set { Set(() => SelectContentkey, ref _selectContentkey, value); }
        }


        private CustomPaperSize _pageMediaSize;
        /// <summary>
        /// 选中的纸张大小
        /// </summary>
        public CustomPaperSize PageMediaSize
        {
            get { return _pageMediaSize; }
            set
            {
                Set(() => PageMediaSize, ref _pageMediaSize, value);
                // A null paper is stored, but the table's paper name and width stay as they were.
                if (value != null)
                {
                    CustomTable.SelectedPaper = value.PaperName;
                    CustomTable.TableWidth = value.Width_Px;
                }
            }
        }

        private ObservableCollection<CustomPaperSize> _pageMediaSizes;
        /// <summary>
        /// 打印纸张大小
        /// </summary>
        public ObservableCollection<CustomPaperSize> PageMediaSizes
        {
            get
            {
                // Created on first read, so bindings get an empty list rather than null before
                // GetPapers runs.
                if (_pageMediaSizes == null)
                {
                    this._pageMediaSizes = new ObservableCollection<CustomPaperSize>();
                }
                return _pageMediaSizes;
            }
            set
            {
                Set(() => PageMediaSizes, ref _pageMediaSizes, value);
            }
        }


        private RelayCommand _previewTemplateCmd;
        /// <summary>
        /// 模拟打印预览
        /// </summary>
        public RelayCommand PreviewTemplateCmd
        {
            get
            {
                return _previewTemplateCmd ?? (_previewTemplateCmd = new RelayCommand(() =>
                {
                    // The dialog service is built on the main window. It is also passed inside the
                    // model to the preview page, together with the current template and paper.
                    BaseWindow mainWindow = Application.Current.MainWindow as BaseWindow;
                    WindowDialogService wds = new WindowDialogService(mainWindow);
                    wds.ShowPopPage("PrintPreviewPage", DialogType.OkCancle, new DeliverPrintModel { DiaLogService = wds, CurrentTemplate = CustomTable, Info = PageMediaSize });
                }));
            }
        }

        private RelayCommand<ShowCustomTableCell> _cellChangedCmd;
        /// <summary>
        /// 修改列的数据字段
        /// </summary>
        public RelayCommand<ShowCustomTableCell> CellChangedCmd
        {
            get
            {
                return _cellChangedCmd ?? (_cellChangedCmd = new RelayCommand<ShowCustomTableCell>((NewCell) =>
                {
                    // Content, edit flag and title are cleared first, so picking 空文本 leaves the
                    // cell blank and a changed field never keeps the old text.
                    NewCell.CellContent = string.Empty;
                    NewCell.ContentIsEdit = false;
                    NewCell.CellTitle = string.Empty;
                    if (NewCell.SelectProperty.Key != "空文本")
                    {

                        // Finds the PrintModel property named by the selection's Value. If none
                        // matches, the cell still gets a title but stays non-editable with empty
                        // content.
                        var pInfo = PrintModel.GetType().GetProperties().FirstOrDefault(p => p.Name == NewCell.SelectProperty.Value);
                        if (pInfo != null)
                        {
                            NewCell.CellContent = pInfo.GetValue(PrintModel, null)?.ToString();
                            NewCell.ContentIsEdit = true;
                        }
                        NewCell.CellTitle = NewCell.SelectProperty.Key;
                    }
                }));
            }
        }

        private RelayCommand<CustomTableRow> _newCellCmd;
        /// <summary>
        /// 添加单元格
        /// </summary>
        public RelayCommand<CustomTableRow> NewCellCmd
        {
            get
            {
                return _newCellCmd ?? (_newCellCmd = new RelayCommand<CustomTableRow>((item) =>
                {
                    #region 验证
                    // NewCell.Row is used as a 1-based starting column (X = Row - 1) and RowSpan
                    // as the number of columns covered. A Row of 0 would start at -1.
                    if (item.NewCell.Row == 0)
                    {
                        MessageBox.Show("超出范围！");
                        return;
                    }
                    int emptyLeftX = 0;
                    int emptyLeftWidth = 0;

                    // Blank cells (no property and no title) count as free space. If every cell is
                    // blank, the whole width from column 0 is free.
                    if (item.Cells.All(p => string.IsNullOrEmpty(p.PropertyName) && string.IsNullOrEmpty(p.CellTitle)))
                    {
                        emptyLeftWidth = CustomTable.Columns.Count;
                    }
                    else
                    {
                        // Otherwise the free space begins at the right edge of the rightmost
                        // non-blank cell.
                        emptyLeftX = item.Cells.Where(p => !string.IsNullOrEmpty(p.PropertyName) || !string.IsNullOrEmpty(p.CellTitle)).Max(p => p.CellRect.X + p.CellRect.Width);
                        emptyLeftWidth = CustomTable.Columns.Count - emptyLeftX;
                    }

                    // Rejects a span that is wider than the free space, starts left of it, or ends
                    // past the last column. Example with 5 columns and filled cells ending at 2:
                    // the free width is 3, so Row 3 with RowSpan 2 passes, giving X 2 and width 2,
                    // ending at 4.
                    if (item.NewCell.RowSpan > emptyLeftWidth || item.NewCell.Row - 1 < emptyLeftX || item.NewCell.Row - 1 + item.NewCell.RowSpan > CustomTable.Columns.Count)
                    {
                        MessageBox.Show("超出范围！");
                        return;
                    }

                    #endregion
                    CustomTableCell cell = new CustomTableCell();
                    // The arguments are X, Y, Width, Height, matching their use in RefreshRow.
                    cell.CellRect = new CellPostion(item.NewCell.Row - 1, 0, item.NewCell.RowSpan, 0);
                    cell.PropertyName = item.NewCell.SelectProperty.Value;
                    cell.CellTitle = item.NewCell.CellTitle;
                    // Removes every cell whose right edge falls inside the new span; in the
                    // example above, that is the single-width cells at X 2 and X 3. ToList is
                    // needed because the loop removes from the collection it filters.
                    foreach (var olditem in item.Cells.Where(p => p.CellRect.X + p.CellRect.Width > cell.CellRect.X && p.CellRect.X + p.CellRect.Width <= cell.CellRect.X + cell.CellRect.Width).ToList())
                    {
                        item.Cells.Remove(olditem);
                    }
                    // The number of cells that start left of the new cell is its insert index, so
                    // Cells stays ordered by X if it was ordered before.
                    var last = item.Cells.Where(p => p.CellRect.X < cell.CellRect.X);
                    if (last == null)
                        item.Cells.Insert(0, cell);
                    else
                    {
                        int index = last.Count();
                        item.Cells.Insert(index, cell);
                    }

                }));
            }
        }

        private RelayCommand<ShowCustomTableRow> _newRowCmd;
        /// <summary>
        /// 添加行
        /// </summary>
        public RelayCommand<ShowCustomTableRow> NewRowCmd
        {
            get
            {
                return _newRowCmd ?? (_newRowCmd = new RelayCommand<ShowCustomTableRow>((NewRow) =>
                {
                    // The new row gets one single-width cell per current column, with its
                    // grid-line flag and group copied from the dialog model.
                    CustomTableRow row = new CustomTableRow();
                    row.IsShowGridLine = NewRow.IsBorder;
                    row.Group = NewRow.Group;
                    row.Cells = new ObservableCollection<CustomTableCell>();
                    var column = CustomTable.Columns.Count;
                    for (int i = 0; i < column; i++)
                    {
                        row.Cells.Add(new CustomTableCell()
                        {
                            CellRect = new CellPostion(i, 0, 1, 1)
                        });
                    }

                    CustomTable.Rows.Add(row);
                }));
            }
        }
        private RelayCommand _newColumnCmd;
        /// <summary>
        /// 添加新列
        /// </summary>
        public RelayCommand NewColumnCmd
        {
            get
            {
                return _newColumnCmd ?? (_newColumnCmd = new RelayCommand(() =>
                {
                    // Columns are kept unique by property name, not by header.
                    if (CustomTable.Columns.Any(p => p.PropertyName == SelectContentkey.Value))
                    {
                        MessageBox.Show("已存在该列！");
                        return;
                    }
                    // The column is appended at the end: its position equals the current column
                    // count, which keeps positions aligned with list indices.
                    NewAColumn(SelectContentkey.Key, CustomTable.Columns.Count);
                }));
            }
        }
        /// <summary>
        /// 新建列
        /// </summary>
        /// <param name="header"></param>
        /// <param name="postion"></param>
        private void NewAColumn(string header, int postion)
        {
            // Every new column starts 80 wide. RefreshTable then adds a blank cell for it to each
            // row.
            CustomTableColumn col = new CustomTableColumn();
            col.Postion = postion;
            col.ColumnWidth = 80;
            col.Header = header;
            col.PropertyName = ContentkeyMap[header];
            CustomTable.Columns.Add(col);
            RefreshTable();
        }

        private RelayCommand<CustomTableColumn> _moveLeftColumnCmd;
        /// <summary>
        /// 左移
        /// </summary>
        public RelayCommand<CustomTableColumn> MoveLeftColumnCmd
        {
            get
            {
                return _moveLeftColumnCmd ?? (_moveLeftColumnCmd = new RelayCommand<CustomTableColumn>((item) =>
                {
                    // Swaps Postion values with the neighbour, then swaps the two list entries
                    // using those positions as indices, so the Columns order must match Postion (0
                    // to n-1). Example: an item at 2 and its neighbour at 1 end up at 1 and 2, and
                    // list slots 1 and 2 are exchanged.
                    var target = CustomTable.Columns.FirstOrDefault(p => p.Postion == item.Postion - 1);
                    if (target == null)
                    {
                        MessageBox.Show("不能左移！");
                        return;
                    }
                    target.Postion = item.Postion;
                    item.Postion -= 1;
                    ExchangeIndex(CustomTable.Columns, item.Postion, target.Postion);
                }));
            }
        }
        private RelayCommand<CustomTableColumn> _moveRightColumnCmd;
        /// <summary>
        /// 右移
        /// </summary>
        public RelayCommand<CustomTableColumn> MoveRightColumnCmd
        {
            get
            {
                return _moveRightColumnCmd ?? (_moveRightColumnCmd = new RelayCommand<CustomTableColumn>((item) =>
                {
                    // Mirror of MoveLeftColumnCmd. The rightmost column has no right neighbour, so
                    // the move is refused.
                    var target = CustomTable.Columns.FirstOrDefault(p => p.Postion == item.Postion + 1);
                    if (target == null)
                    {
                        MessageBox.Show("不能右移！");
                        return;
                    }
                    target.Postion = item.Postion;
                    item.Postion += 1;
                    ExchangeIndex(CustomTable.Columns, item.Postion, target.Postion);
                }));
            }
        }
        private RelayCommand<CustomTableColumn> _increaseWidthCmd;
        /// <summary>
        /// 增加列宽
        /// </summary>
        public RelayCommand<CustomTableColumn> IncreaseWidthCmd
        {
            get
            {
                return _increaseWidthCmd ?? (_increaseWidthCmd = new RelayCommand<CustomTableColumn>((item) =>
                {
                    // Each click widens the column by 10.
                    item.ColumnWidth += 10;
                }));
            }
        }
        private RelayCommand<CustomTableColumn> _decreaseWidthCmd;
        /// <summary>
        /// 减少列宽
        /// </summary>
        public RelayCommand<CustomTableColumn> DecreaseWidthCmd
        {
            get
            {
                return _decreaseWidthCmd ?? (_decreaseWidthCmd = new RelayCommand<CustomTableColumn>((item) =>
                {
                    // Each click narrows the column by 10.
                    item.ColumnWidth -= 10;
                }));
            }
        }
        private RelayCommand<CustomTableColumn> _removeColumnCmd;
        /// <summary>
        /// 删除列
        /// </summary>
        public RelayCommand<CustomTableColumn> RemoveColumnCmd
        {
            get
            {
                return _removeColumnCmd ?? (_removeColumnCmd = new RelayCommand<CustomTableColumn>((item) =>
                {
                    CustomTable.Columns.Remove(item);
                    // Closes the gap so positions stay contiguous for the move commands.
                    // RefreshTable then trims each row to the smaller column count.
                    foreach (var col in CustomTable.Columns.Where(p => p.Postion > item.Postion))
                    {
                        col.Postion -= 1;
                    }
                    RefreshTable();
                }));
            }
        }

        private RelayCommand<CustomTableRow> _removeRowCmd;
        /// <summary>
        /// 删除行
        /// </summary>
        public RelayCommand<CustomTableRow> RemoveRowCmd
        {
            get
            {
                return _removeRowCmd ?? (_removeRowCmd = new RelayCommand<CustomTableRow>((item) =>
                {
                    // An item that is not in the table is ignored.
                    if (CustomTable.Rows.Contains(item))
                    {
                        CustomTable.Rows.Remove(item);
                    }
                }));
            }
        }

        /// <summary>
        /// 刷新表格——横向
        /// </summary>
        private void RefreshTable()
        {
            // Runs RefreshRow on every row. It is called after each change to the column count.
            foreach (var row in CustomTable.Rows)
            {
                RefreshRow(row);
            }
        }

        /// <summary>
        /// 刷新行——纵向
        /// </summary>
        /// <param name="row"></param>
        private void RefreshRow(CustomTableRow row)
        {
            // A row with no cells counts as ending at column 0.
            int maxColumn = row.Cells.Select(p => p.CellRect.X + p.CellRect.Width).DefaultIfEmpty(0).Max();
            // Pads or trims one row until its rightmost cell edge equals the column count. A short
            // row gets single-width cells appended from that edge onward. In a long row, each
            // overhanging cell shrinks by one column, or is dropped when it is one column wide,
            // and then the method recurses. Example with 3 columns: a cell at X 1 with width 3
            // ends at 4, shrinks to width 2 ending at 3, and the recursive call stops.
            if (maxColumn < CustomTable.Columns.Count)
            {
                for (int i = maxColumn; i < CustomTable.Columns.Count; i++)
                {
                    row.Cells.Add(new CustomTableCell()
                    {
                        CellRect = new CellPostion(i, 0, 1, 1)
                    });
                }
            }
            else if (maxColumn > CustomTable.Columns.Count)
            {
                foreach (var cell in row.Cells.Where(p => p.CellRect.X + p.CellRect.Width > CustomTable.Columns.Count).ToList())
                {
                    if (cell.CellRect.Width > 1)
                    {
                        cell.CellRect = new CellPostion(cell.CellRect.X, cell.CellRect.Y, cell.CellRect.Width - 1, cell.CellRect.Height);
                    }
                    else
                    {
                        row.Cells.Remove(cell);
                    }
                }
                RefreshRow(row);
            }
        }


        /// <summary>
        /// 交换索引
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="index1"></param>
        /// <param name="index2"></param>
        private void ExchangeIndex<T>(IList<T> list, int index1, int index2)
        {
            // A plain swap through the indexer; both indices must be valid for the list.
            T tmp = list[index1];
            list[index1] = list[index2];
            list[index2] = tmp;
        }
        /// <summary>
        /// 获取打印纸张列表和默认纸张
        /// </summary>
        private void GetPapers()
        {
            // Builds the paper list: two fixed sizes from Consts first, then the printer's A4 and
            // custom sizes, with duplicates removed by name. The saved paper is selected if it is
            // present, otherwise the first entry.
            List<CustomPaperSize> customPaperSizes = new List<CustomPaperSize>();
            try
            {
                //自定义惠下单打印纸张
                customPaperSizes.Add(new CustomPaperSize(Consts.Paper_Half2_Name, Consts.Paper_Half2_Width_CM, Consts.Paper_Half2_Height_CM));
                customPaperSizes.Add(new CustomPaperSize(Consts.Paper_Half3_Name, Consts.Paper_Half3_Width_CM, Consts.Paper_Half3_Height_CM));
                //获取打印机的纸张大小列表
                foreach (var paper in LocalPrinter.PaperSizeList)
                {
                    var p = paper as System.Drawing.Printing.PaperSize;
                    if (p.Kind == System.Drawing.Printing.PaperKind.A4 || p.Kind == System.Drawing.Printing.PaperKind.Custom)
                    {
                        customPaperSizes.Add(new CustomPaperSize(p));
                    }
                }
                customPaperSizes = customPaperSizes.DistinctBy(p => p.PaperName).ToList();
                string selectPaper = LocalConfig.GetConfigValue(Consts.APP_SelectPrintPaper);
                // Setting PageMediaSize also writes the paper's name and width into CustomTable
                // through the setter.
                PageMediaSize = customPaperSizes.FirstOrDefault(p => p.PaperName == selectPaper);
                if (PageMediaSize == null)
                {
                    PageMediaSize = customPaperSizes.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, and PageMediaSize may stay unset.
                Logger.Log(LogType.Exception, "获取打印纸张列表和默认纸张失败", ex);
            }
            // This line is outside the try, so the list is published even after a failure, holding
            // whatever sizes were added before it.
            PageMediaSizes = customPaperSizes.ToObservableCollection();
        }

        protected override void OnInit()
        {
            base.OnInit();
            // Only a DeliverPrintModel context supplies a template; otherwise CustomTable and both
            // maps are left as they were.
            if (DeliverContext is DeliverPrintModel)
            {
                var model = DeliverContext as DeliverPrintModel;
                // When headers repeat, ContentkeyMap below keeps the first column's property name.
                this.CustomTable = model.CurrentTemplate;
                // 可选的列与字段取自模板已有的列与单元格
                ContentkeyMap = CustomTable.Columns.GroupBy(p => p.Header).ToDictionary(p => p.Key, p => p.First().PropertyName);
                // Keys are the cell's title, or its property name when the cell has no title.
                // Grouping keeps the first value per key, so the 空文本 entry is never overridden.
                // Example: an untitled cell with property Amount and a cell titled 金额 with
                // property Amount give the keys Amount and 金额, both mapping to Amount.
                OtherKeyMap = new[] { new KeyValuePair<string, string>("空文本", "Empty") }
                    .Concat(CustomTable.Rows.SelectMany(p => p.Cells).Where(p => !string.IsNullOrEmpty(p.PropertyName))
                        .Select(p => new KeyValuePair<string, string>(string.IsNullOrEmpty(p.CellTitle) ? p.PropertyName : p.CellTitle, p.PropertyName)))
                    .GroupBy(p => p.Key).ToDictionary(p => p.Key, p => p.First().Value);
            }
        }

        /// <summary>
        /// GetPapers needs CustomTable, which OnInit assigns, because choosing a paper writes into
        /// the table.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            GetPapers();
        }
    }
}
