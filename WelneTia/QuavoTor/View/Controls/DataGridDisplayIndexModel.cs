/*
 * Holds a single column position, ColumnIndex, whose setter stores the value through the base
 * class Set helper.
 */
using QuavoTor.Model;

namespace QuavoTor.View.Controls
{
    public class DataGridDisplayIndexModel : BaseModel
    {
        private int _columnIndex;

        public int ColumnIndex
        {
            get { return _columnIndex; }
            set { Set(() => ColumnIndex, ref _columnIndex, value); }
        }
    }
}
