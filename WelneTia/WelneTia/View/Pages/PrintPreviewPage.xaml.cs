/*
 * A popup page that loads its XAML and binds a new PreviewPrintTemplateViewModel created with the
 * page.
 */
using QuavoTor.View;
using WelneTia.ViewModel;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// 打印模板预览页（ViewMapping.Page_PrintPreview），由模板设计页打开
    /// </summary>
    public partial class PrintPreviewPage : BasePopPage
    {
        public PrintPreviewPage()
        {
            InitializeComponent();
            DataContext = new PreviewPrintTemplateViewModel();
        }
    }
}
