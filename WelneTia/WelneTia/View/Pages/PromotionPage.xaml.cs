/*
 * Builds the page's XAML layout and binds it to a new PromotionViewModel from the ViewModel.Pages
 * namespace.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// PromotionPage.xaml 的交互逻辑
    /// </summary>
    public partial class PromotionPage : BasePage
    {
        public PromotionPage()
        { 
            InitializeComponent();
            DataContext = new ViewModel.Pages.PromotionViewModel();
        }
      
    }
}
