/*
 * Builds the page from its XAML and sets a new WarehouseListViewModel as the DataContext for its
 * bindings and commands.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// WarehouseListPage.xaml 的交互逻辑
    /// </summary>
    public partial class WarehouseListPage : BasePage
    {
        public WarehouseListPage()
        {
            this.InitializeComponent();
            DataContext = new WarehouseListViewModel();
        }
    }
}
