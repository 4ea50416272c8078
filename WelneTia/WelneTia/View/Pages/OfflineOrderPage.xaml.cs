/*
 * Builds the page from its XAML, then gives it a new OfflineOrderViewModel as DataContext for its
 * bindings and commands.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// OfflineOrderPage.xaml 的交互逻辑
    /// </summary>
    public partial class OfflineOrderPage : BasePage
    {
        public OfflineOrderPage()
        {
            this.InitializeComponent();
            DataContext = new OfflineOrderViewModel();
        }
    }
}
