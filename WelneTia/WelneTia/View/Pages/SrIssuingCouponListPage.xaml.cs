/*
 * Full page whose XAML bindings resolve against a new IssuingCouponListViewModel, set as
 * DataContext once InitializeComponent has built the view.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// SrIssuingCouponListPage.xaml 的交互逻辑
    /// </summary>
    public partial class SrIssuingCouponListPage : BasePage
    {
        public SrIssuingCouponListPage()
        {
            InitializeComponent();
            this.DataContext = new IssuingCouponListViewModel();
        }
    }
}
