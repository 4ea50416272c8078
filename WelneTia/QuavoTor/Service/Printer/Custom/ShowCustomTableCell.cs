/*
 * Bindable state for one cell being edited: row, row span, a numeric cell type, content, title, an
 * editable flag and a selected key/value pair. Each setter passes the property expression, the
 * backing field and the new value to BaseModel's Set helper.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using QuavoTor.Model;

namespace QuavoTor.Service.Printer.Custom
{
    public class ShowCustomTableCell : BaseModel
    {
        /// <summary>
        /// Row and row span start at 1 and editing starts allowed; cell type starts at 0, and
        /// content and title start as null.
        /// </summary>
        private int _row = 1;
        private int _rowSpan = 1;
        private int _cellType;
        private string _cellContent;
        private string _cellTitle;
        private bool _contentIsEdit = true;
        /// <summary>
        /// Until a property is selected, this default pair has a null key and a null value.
        /// </summary>
        private KeyValuePair<string, string> _selectProperty;

        public int Row
        {
            get => _row;
            set => Set(() => Row, ref _row, value);
        }

        public int RowSpan
        {
            get => _rowSpan;
            set => Set(() => RowSpan, ref _rowSpan, value);
        }

        public int CellType
        {
            get => _cellType;
            set => Set(() => CellType, ref _cellType, value);
        }

        /// <summary>
        ///     单元格内容
        /// </summary>
        public string CellContent
        {
            get => _cellContent;
            set => Set(() => CellContent, ref _cellContent, value);
        }

        public string CellTitle
        {
            get => _cellTitle;
            set => Set(() => CellTitle, ref _cellTitle, value);
        }

        public bool ContentIsEdit
        {
            get => _contentIsEdit;
            set => Set(() => ContentIsEdit, ref _contentIsEdit, value);
        }

        public KeyValuePair<string, string> SelectProperty
        {
            get => _selectProperty;
            set => Set(() => SelectProperty, ref _selectProperty, value);
        }
    }
}
