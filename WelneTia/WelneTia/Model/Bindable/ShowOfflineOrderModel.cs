/*
 * Data-grid row for one offline order list entry, storing the record and its sort position.
 * OrderStatus and PayType are display strings that the constructor does not fill from Info. They
 * stay null until a caller sets them, and each setter goes through the base Set helper.
 */
using WelneTia.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    public class ShowOfflineOrderModel : BaseDataGridModel
    {
        public R1532getOfflineOrderList Info { get; set; }

        private string _orderStatus;

        private string _payType;

        public ShowOfflineOrderModel(int index, R1532getOfflineOrderList info)
        {
            SortIndex = index;
            Info = info;
        }

        public string OrderStatus
        {
            get { return _orderStatus; }
            set
            {
                Set(() => OrderStatus, ref _orderStatus, value);
            }
        }

        public string PayType
        {
            get { return _payType; }
            set
            {
                Set(() => PayType, ref _payType, value);
            }
        }
    }
}
