/*
 * Base class for grid rows. SortIndex, IsSelected, DataChanged and Visible raise change
 * notification through ObservableObject.Set, and the three empty virtual methods are hooks where
 * subclasses track edits, restore original data and react to selection.
 */
namespace QuavoTor.Model.Bindable
{
    /// <summary>
    /// DataGrid 行数据基类：序号、选中、可见、是否被修改
    /// </summary>
    public class BaseDataGridModel : BaseModel
    {
        public int _sortIndex;
        private bool _isSelected;
        private bool _dataChanged;
        /// <summary>
        /// Rows start visible, and local filtering hides a row by setting this to false.
        /// </summary>
        private bool _visible = true;

        /// <summary>
        /// 序号
        /// </summary>
        public int SortIndex
        {
            get { return _sortIndex; }
            set { Set(() => SortIndex, ref _sortIndex, value); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Set returns true only when the value actually differs, so OnSelected fires once
                // per real change and not when the same value is assigned again.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnSelected(value);
                }
            }
        }

        /// <summary>
        /// 与原数据相比是否被修改
        /// </summary>
        public bool DataChanged
        {
            get { return _dataChanged; }
            set { Set(() => DataChanged, ref _dataChanged, value); }
        }

        /// <summary>
        /// 是否在列表中显示（本地筛选）
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set { Set(() => Visible, ref _visible, value); }
        }

        /// <summary>
        /// 判断并设置DataChanged，fromVm判断是来自Setter还是Resetter
        /// </summary>
        public virtual void CheckChanged(bool fromVm = false)
        {
        }

        /// <summary>
        /// 还原为原数据
        /// </summary>
        public virtual void ResetData()
        {
        }

        /// <summary>
        /// 选中状态改变后调用
        /// </summary>
        public virtual void OnSelected(bool value)
        {
        }
    }
}
