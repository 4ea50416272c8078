/*
 * Page parameters for editing an order's products: order id, address and the product rows.
 */
using System.Collections.ObjectModel;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 订单商品修改：订单、地址与商品行
    /// </summary>
    public class DeliverProductsModel : DeliverModel
    {
        public string OrderId { get; set; }

        public string Address { get; set; }

        /// <summary>
        /// An observable collection, so rows added or removed while editing update bound views.
        /// </summary>
        public ObservableCollection<ShowOrderProductModel> ShowList { get; set; }
    }
}
