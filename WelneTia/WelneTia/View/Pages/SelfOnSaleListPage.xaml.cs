/*
 * A page whose code-behind only loads the XAML and sets a new SelfOnSaleListViewModel as its
 * DataContext.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// SelfOnSaleListPage.xaml 的交互逻辑
    /// </summary>
    public partial class SelfOnSaleListPage : BasePage
    {
        public SelfOnSaleListPage()
        {
            InitializeComponent();
            DataContext = new SelfOnSaleListViewModel();
        }
    }
}
