/*
 * Coupon-issuing list page that binds to a new IssuingCouponListViewModel;
 * StoreIssuingCouponListPage creates the same view model type, and each page holds its own
 * instance.
 */
using System.Windows;
using System.Windows.Controls;
using WelneTia.Model.Bindable;
using WelneTia.View.Controls;
using WelneTia.ViewModel;
using System.Windows.Threading;
using WelneTia.Model;
using QuavoTor.View;
using GalaSoft.MvvmLight.Messaging;
namespace WelneTia.View.Pages
{
    /// <summary>
    /// DstIssuingCouponListPage.xaml 的交互逻辑
    /// </summary>
    public partial class DstIssuingCouponListPage : BasePage
    {
        public DstIssuingCouponListPage()
        {
            InitializeComponent();

            DataContext = new IssuingCouponListViewModel();
        }

    }
}
