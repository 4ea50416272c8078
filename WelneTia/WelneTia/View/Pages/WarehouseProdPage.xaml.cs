/*
 * Builds the page from its XAML and sets a new WarehouseProdViewModel as the DataContext for its
 * bindings and commands.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// WarehouseProdPage.xaml 的交互逻辑
    /// </summary>
    public partial class WarehouseProdPage : BasePage
    {
        public WarehouseProdPage()
        {
            this.InitializeComponent();
            DataContext = new WarehouseProdViewModel();
        }
    }
}
