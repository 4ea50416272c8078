/*
 * Holds one table row as a cell collection with a grid-line flag and a group, plus an editing cell
 * kept out of serialization.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using QuavoTor.Model;

namespace QuavoTor.Service.Printer.Custom
{
    public class CustomTableRow : BaseModel
    {
        /// <summary>
        /// NonSerialized keeps this field out of binary serialization, and XmlIgnore on the
        /// property keeps it out of XML.
        /// </summary>
        [NonSerialized] private ShowCustomTableCell _newCell;

        public CustomTableRow()
        {
            // A new row starts with an empty cell list and a fresh editing cell, so neither is
            // null.
            Cells = new ObservableCollection<CustomTableCell>();
            NewCell = new ShowCustomTableCell();
        }

        public bool IsShowGridLine { get; set; }
        public string Group { get; set; }
        public ObservableCollection<CustomTableCell> Cells { get; set; }

        [XmlIgnore]
        public ShowCustomTableCell NewCell
        {
            get => _newCell;
            set => Set(() => NewCell, ref _newCell, value);
        }
    }
}
