/*
 * Initializes a page that derives from BasePopPage rather than BasePage, loading its XAML and
 * binding a new RepertoryCouponViewModel.
 */
namespace WelneTia.View.Pages
{
    using WelneTia.ViewModel;

    /// <summary>
    /// RepertoryCouponPage.xaml 的交互逻辑
    /// </summary>
    public partial class RepertoryCouponPage : QuavoTor.View.BasePopPage
    {
        public RepertoryCouponPage()
        {
            InitializeComponent();
            this.DataContext = new RepertoryCouponViewModel();
        }
    }
}
