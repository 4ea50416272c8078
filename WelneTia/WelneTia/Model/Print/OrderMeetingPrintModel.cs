/*
 * Pairs one Distribution991 delivery order with the product rows shown on its order-meeting
 * delivery page.
 */
using WelneTia.Model.Contract;
using System.Collections.ObjectModel;
using WelneTia.Model.Bindable;

namespace WelneTia.Model.Print
{
    public class OrderMeetingPrintModel
    {
        public Distribution991 deliverOrder { get; set; }
        public ObservableCollection<ShowOrderMeetingModel> proList { get; set; }
    }
}
