/*
 * A popup page that loads its XAML and creates its own view model, which opens or stops a coupon's
 * auto grant.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// 新店自动发券弹窗：开启或停止一个优惠券的新店自动发放
    /// </summary>
    public partial class AddAutoGrantCouponPage : BasePopPage
    {
        public AddAutoGrantCouponPage()
        {
            InitializeComponent();
            DataContext = new AddAutoGrantCouponViewModel();
        }
    }
}
