/*
 * Edits the CustomPadding passed as the deliver Info in place. Cancelling reloads it from file,
 * which drops the edits.
 */
using System.Threading.Tasks;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Printer.Custom;

namespace QuavoTor.View.Pages
{
    /// <summary>
    /// 修改页边距：直接编辑打印窗口传来的页边距（参数 Info），确定后由打印窗口保存，取消则恢复为已保存的值
    /// </summary>
    public partial class ChangePrintPaddingPage : BasePopPage
    {
        public ChangePrintPaddingPage()
        {
            InitializeComponent();
        }

        public override void Init(DeliverModel deliver)
        {
            // DataContext is set before base Init runs. An Info that is not a CustomPadding leaves
            // DataContext null.
            DataContext = deliver?.Info as CustomPadding;
            base.Init(deliver);
        }

        public override Task<bool> OnCancle()
        {
            (DataContext as CustomPadding)?.LoadPaddingFromFile();
            // Cancelling always allows the page to close.
            return Task.FromResult(true);
        }
    }
}
