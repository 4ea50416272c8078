/*
 * Code-behind for a page whose XAML binds to a BillsSummaryViewModel created once per page
 * instance.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// BillsSummaryPage.xaml 的交互逻辑
    /// </summary>
    public partial class BillsSummaryPage : BasePage
    {
        public BillsSummaryPage()
        {
            InitializeComponent();
            DataContext = new BillsSummaryViewModel();
        }
    }
}
