/*
 * Builds the page from its XAML and binds it to a new StoreListViewModel created with the page.
 */
using QuavoTor.View;
using WelneTia.ViewModel;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// StoreListPage.xaml 的交互逻辑
    /// </summary>
    public partial class StoreListPage : BasePage
    {
        public StoreListPage()
        {
            InitializeComponent();
            DataContext = new StoreListViewModel();
        }
    }
}
