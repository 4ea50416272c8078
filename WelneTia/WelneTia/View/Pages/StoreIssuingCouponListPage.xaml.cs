/*
 * Store coupon-issuing list page that, like DstIssuingCouponListPage, creates a new
 * IssuingCouponListViewModel as its data context, so the two share a view model type but not an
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
    /// StoreIssuingCouponListPage.xaml 的交互逻辑
    /// </summary>
    public partial class StoreIssuingCouponListPage : BasePage
    {
        public StoreIssuingCouponListPage()
        {
            InitializeComponent();

            DataContext = new IssuingCouponListViewModel();
        }

    }
}
