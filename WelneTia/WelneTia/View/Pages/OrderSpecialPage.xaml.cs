/*
 * Builds the page from its XAML and binds it to a new OrderSpecialViewModel created with the page.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// OrderSpecialPage.xaml 的交互逻辑
    /// </summary>
    public partial class OrderSpecialPage : BasePage
    {
        public OrderSpecialPage()
        {
            InitializeComponent();
            DataContext = new OrderSpecialViewModel();
        }
    }
}
