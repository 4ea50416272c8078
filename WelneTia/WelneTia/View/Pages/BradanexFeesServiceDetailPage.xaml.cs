/*
 * Code-behind for a page that builds its XAML, then gives it its own new
 * BradanexFeesServiceDetailViewModel as binding source.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// BradanexFeesServiceDetailPage.xaml 的交互逻辑
    /// </summary>
    public partial class BradanexFeesServiceDetailPage : BasePage
    {
        public BradanexFeesServiceDetailPage()
        {
            InitializeComponent();
            DataContext = new BradanexFeesServiceDetailViewModel();
        }
    }
}
