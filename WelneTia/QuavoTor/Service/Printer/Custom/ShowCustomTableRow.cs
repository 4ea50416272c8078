using QuavoTor.Model;

namespace QuavoTor.Service.Printer.Custom
{
    /// <summary>
    /// 模板设计中待添加的行：是否带边框、所属分组（表头 Header 或表尾 Footer）
    /// </summary>
    public class ShowCustomTableRow : BaseModel
    {
        private bool _isBorder;
        /// <summary>
        /// New rows start in the header group; only rows set to the footer group are drawn after
        /// the goods table.
        /// </summary>
        private string _group = CustomDataTable.Group_Header;

        public bool IsBorder
        {
            get => _isBorder;
            set => Set(() => IsBorder, ref _isBorder, value);
        }

        public string Group
        {
            get => _group;
            set => Set(() => Group, ref _group, value);
        }
    }
}
