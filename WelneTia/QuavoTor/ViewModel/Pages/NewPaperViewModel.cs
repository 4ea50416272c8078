/*
 * Confirm handler of the new-paper pop-up: it checks the name and sizes, then registers the paper
 * synchronously through LocalPrinter.AddPaper. Each failure shows a message box and yields false,
 * so the pop-up stays open. Only a successful AddPaper yields true.
 */
using System;
using System.Threading.Tasks;
using QuavoTor.Common.Logging;
using QuavoTor.Service.Printer;

namespace QuavoTor.ViewModel.Pages
{
    /// <summary>
    /// 新建纸张：在当前打印机上登记一种自定义纸张（宽、高为厘米），之后它出现在打印窗口的纸张列表中
    /// </summary>
    public class NewPaperViewModel : BasePopViewModel
    {
        private string _paperName;
        private double _paperWidth;
        private double _paperHeight;

        /// <summary>
        /// 纸张名称
        /// </summary>
        public string PaperName
        {
            get { return _paperName; }
            set { Set(() => PaperName, ref _paperName, value); }
        }

        /// <summary>
        /// 纸张宽度 cm
        /// </summary>
        public double PaperWidth
        {
            get { return _paperWidth; }
            set { Set(() => PaperWidth, ref _paperWidth, value); }
        }

        /// <summary>
        /// 纸张高度 cm
        /// </summary>
        public double PaperHeight
        {
            get { return _paperHeight; }
            set { Set(() => PaperHeight, ref _paperHeight, value); }
        }

        public override Task<bool> OnConfirm()
        {
            // Names made only of whitespace are rejected. The name is trimmed before it is stored,
            // so " A4 " is saved as "A4".
            if (string.IsNullOrWhiteSpace(PaperName))
            {
                DialogService?.ShowMessage("请输入纸张名称！", "提示");
                return Task.FromResult(false);
            }
            // Zero or negative sizes are rejected. No upper limit is checked here.
            if (PaperWidth <= 0 || PaperHeight <= 0)
            {
                DialogService?.ShowMessage("纸张的宽度和高度须大于0！", "提示");
                return Task.FromResult(false);
            }
            try
            {
                // Width and height are passed in centimetres as entered. Exceptions from AddPaper
                // are logged and turned into a message instead of reaching the view.
                LocalPrinter.AddPaper(PaperName.Trim(), PaperWidth, PaperHeight);
                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                Logger.Log(LogType.Exception, "用户添加纸张异常", ex);
                DialogService?.ShowMessage("添加纸张失败！", "提示");
                return Task.FromResult(false);
            }
        }
    }
}
