/*
 * Holds the state of a paged, filtered order list for delivery: the filter, current page, a
 * selected index and order id, the bound order rows and the ticked order numbers.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using QuavoTor.Service.Pagination;

namespace WelneTia.Model.Bindable
{
    public class DeliverOrderModel
    {
        public ShowOrderFilterModel Filter { get; set; }
        public PaginationParam CurrentPagination { get; set; }
        public int Index { get; set; }
        public string OrderId { get; set; }
        public ObservableCollection<ShowOrderModel> Orders { get; set; }

        // 待配送订单才用到这个复选框绑定
        public List<string> OrderNoList { get; set; }
    }
}
