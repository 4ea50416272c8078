/*
 * Describes one table column by position, bound property name and header; only the width goes
 * through BaseModel's Set helper.
 */
using QuavoTor.Model;

namespace QuavoTor.Service.Printer.Custom
{
    public class CustomTableColumn : BaseModel
    {
        public int Postion { get; set; }
        private double _columnWidth;

        public double ColumnWidth
        {
            get => _columnWidth;
            set => Set(() => ColumnWidth, ref _columnWidth, value);
        }

        public string PropertyName { get; set; }
        public string Header { get; set; }
    }
}
