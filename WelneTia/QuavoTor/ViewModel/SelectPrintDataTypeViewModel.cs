/*
 * Pop-up that chooses what to print for the given orders, then starts printing through
 * PrintManager. PrintDataTypes feeds the choice list, and SelectedType defaults to order only.
 * OnConfirm forwards the order IDs and an optional completion callback, and always closes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Printer;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;

namespace QuavoTor.ViewModel
{
    /// <summary>
    /// 选择打印内容：订单、汇总或两者；参数 Info 为订单ID（逗号分隔）
    /// </summary>
    public class SelectPrintDataTypeViewModel : BasePopViewModel
    {
        private PrintDataType _selectedType = PrintDataType.OnlyOrder;

        public List<KeyValuePair<PrintDataType, string>> PrintDataTypes { get; } = new List<KeyValuePair<PrintDataType, string>>
        {
            new KeyValuePair<PrintDataType, string>(PrintDataType.OnlyOrder, "只打印订单"),
            new KeyValuePair<PrintDataType, string>(PrintDataType.OnlySummary, "只打印汇总"),
            new KeyValuePair<PrintDataType, string>(PrintDataType.OrderAndSummary, "打印订单和汇总")
        };

        public PrintDataType SelectedType
        {
            get { return _selectedType; }
            set { Set(() => SelectedType, ref _selectedType, value); }
        }

        /// <summary>
        /// 打开所选内容的打印窗口；调用方登记的 "PrintOnlineOrder" 回调在打印完成时调用
        /// </summary>
        public override Task<bool> OnConfirm()
        {
            var orderIds = DeliverContext?.Info?.ToString();
            BasePrintSource.OnPrintComplatedDelegate load = null;
            // Only a DeliverPrintActionModel context carries callbacks. With any other context,
            // load stays null.
            var actions = (DeliverContext as DeliverPrintActionModel)?.PrinComplatedAction;
            if (actions != null && actions.ContainsKey("PrintOnlineOrder"))
            {
                load = new BasePrintSource.OnPrintComplatedDelegate(actions["PrintOnlineOrder"]);
            }
            // The two checks are not exclusive. OrderAndSummary passes both, so both print jobs
            // start and each receives the same callback; OnlyOrder and OnlySummary pass exactly
            // one.
            if (SelectedType != PrintDataType.OnlySummary)
            {
                PrintManager.PrintOnlineOrder(orderIds, load);
            }
            if (SelectedType != PrintDataType.OnlyOrder)
            {
                PrintManager.PrintOrderSummary(orderIds, null, load);
            }
            return Task.FromResult(true);
        }
    }
}
