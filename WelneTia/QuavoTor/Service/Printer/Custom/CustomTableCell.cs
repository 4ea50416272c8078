/*
 * Plain data holder for one bound table cell: its position, title, source property name and a
 * temporary width.
 */
namespace QuavoTor.Service.Printer.Custom
{
    /// <summary>
    /// 用于数据绑定的单元格数据
    /// </summary>
    public class CustomTableCell
    {
        public CellPostion CellRect { get; set; }

        public string CellTitle { get; set; }

        public string PropertyName { get; set; }
        public double WidthTemp { get; set; }
    }
}
