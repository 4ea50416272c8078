/*
 * Generic grid row that pairs any payload T with its SortIndex, both given to the constructor.
 * Info is a plain property with no Set call.
 */
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 订货会列表中的一行（门店、商品或配送单）
    /// </summary>
    public class ShowOrderMeetingRowModel<T> : BaseDataGridModel
    {
        public ShowOrderMeetingRowModel(T info, int sortIndex)
        {
            Info = info;
            SortIndex = sortIndex;
        }

        public T Info { get; set; }
    }
}
