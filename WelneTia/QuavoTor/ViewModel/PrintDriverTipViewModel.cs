/*
 * Holds only the printer name for display. Confirm and cancel keep the base behaviour of closing
 * with true.
 */
namespace QuavoTor.ViewModel
{
    /// <summary>
    /// 打印驱动提示：打印机的可打印范围与所选纸张不符，确定则不分页打印
    /// </summary>
    public class PrintDriverTipViewModel : BasePopViewModel
    {
        private string _printerName;

        /// <summary>
        /// 当前打印机（参数 Info）
        /// </summary>
        public string PrinterName
        {
            get { return _printerName; }
            set { Set(() => PrinterName, ref _printerName, value); }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // Null when no context was passed or when Info is not a string.
            PrinterName = DeliverContext?.Info as string;
        }
    }
}
