/*
 * Code-behind for a page whose XAML binds to its own new ProductModifyViewModel.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    public partial class ProductModifyPage : BasePage
    {
        public ProductModifyPage()
        {
            InitializeComponent();
            DataContext = new ProductModifyViewModel();
        }
    }
}
