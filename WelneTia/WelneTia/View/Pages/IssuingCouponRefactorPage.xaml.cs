/*
 * Page for issuing coupons: once InitializeComponent has built the XAML tree, it sets a new
 * IssuingCouponRefactorViewModel as the data context for bindings.
 */
using System.Windows;
using System.Windows.Controls;
using WelneTia.ViewModel;
using WelneTia.Model;
using GalaSoft.MvvmLight.Messaging;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// 发出优惠券
    /// </summary>
    public partial class IssuingCouponRefactorPage : BasePage
    {
        public IssuingCouponRefactorPage()
        {
            InitializeComponent();

            DataContext = new IssuingCouponRefactorViewModel();
        }
    }
}
