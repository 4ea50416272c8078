using System.Collections.ObjectModel;
using System.Xml.Serialization;
using QuavoTor.Model;

namespace QuavoTor.Service.Printer.Custom
{
    /// <summary>
    /// 打印模板（Resource\data 下的模板xml）：表头、表尾的信息行，商品表的列，以及打印选项
    /// </summary>
    public class CustomDataTable : BaseModel
    {
        /// <summary>
        /// 信息行分组：表头（每页重复）与表尾
        /// </summary>
        public const string Group_Header = "Header";
        public const string Group_Footer = "Footer";

        private double _tableWidth;

        public CustomDataTable()
        {
            Columns = new ObservableCollection<CustomTableColumn>();
            Rows = new ObservableCollection<CustomTableRow>();
            CurrentPadding = new CustomPadding();
        }

        /// <summary>
        /// 商品表的列，Postion 与其在列表中的序号一致
        /// </summary>
        public ObservableCollection<CustomTableColumn> Columns { get; set; }

        /// <summary>
        /// 信息行
        /// </summary>
        public ObservableCollection<CustomTableRow> Rows { get; set; }

        public string SelectedPaper { get; set; }

        /// <summary>
        /// 表格宽度（px），随纸张宽度
        /// </summary>
        public double TableWidth
        {
            get => _tableWidth;
            set => Set(() => TableWidth, ref _tableWidth, value);
        }

        /// <summary>
        /// 每页打印表头
        /// </summary>
        [XmlIgnore]
        public bool IsHasHeader { get; set; }

        /// <summary>
        /// 打印业代信息
        /// </summary>
        [XmlIgnore]
        public bool IsHasSrInfo { get; set; }

        /// <summary>
        /// 打印供货者声明
        /// </summary>
        [XmlIgnore]
        public bool IsHasDealerDeclaration { get; set; }

        /// <summary>
        /// 页边距，存于程序设置（Consts.PRINT_PADDING）
        /// </summary>
        [XmlIgnore]
        public CustomPadding CurrentPadding { get; set; }
    }
}
