/*
 * Extends DeliverModel with plain auto-properties holding a bills filter, the current pagination,
 * an optional index, an order id and a collection of bill detail rows.
 */
using System;
using System.Collections.ObjectModel;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Pagination;

namespace WelneTia.Model.Bindable.Deliver
{
    public class DeliverSummaryDetailModel : DeliverModel
    {
        public ShowBillsFilterSummaryModel Filter { get; set; } 

        public PaginationParam CurrentPagination { get; set; }

        public int? Index { get; set; }

        public string OrderId { get; set; }

        public ObservableCollection<ShowBillsSummaryDetailModel> Billls { get; set; }
    }
}
