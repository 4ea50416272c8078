/*
 * Preview window that loads its markup, then sets a new PrintPreviewViewModel as its DataContext.
 */
using QuavoTor.ViewModel;

namespace QuavoTor.View
{
    /// <summary>
    /// 打印预览窗口（ViewMapping.Window_Print_New）：每份单据一页，按所选纸张打印
    /// </summary>
    public partial class PrintPreview : BaseWindow
    {
        public PrintPreview()
        {
            InitializeComponent();
            DataContext = new PrintPreviewViewModel();
        }
    }
}
