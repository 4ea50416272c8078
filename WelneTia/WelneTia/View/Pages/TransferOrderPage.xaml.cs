/*
 * Builds the page from its XAML and sets a new TransferOrderViewModel as the DataContext for its
 * bindings and commands.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// TransferOrderPage.xaml 的交互逻辑
    /// </summary>
    public partial class TransferOrderPage : BasePage
    {
        public TransferOrderPage()
        {
            this.InitializeComponent();
            DataContext = new TransferOrderViewModel();
        }
    }
}
