/*
 * Wraps one order-meeting product SKU as a grid row; ProductSku is a plain property with no Set
 * call.
 */
using WelneTia.Model.Contract;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 订货会提货单中的一个商品
    /// </summary>
    public class ShowOrderMeetingModel : BaseDataGridModel
    {
        public Product991 ProductSku { get; set; }
    }
}
