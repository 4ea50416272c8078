/*
 * Coupon list page whose only code makes a fresh CouponRefactorListViewModel the data context
 * after the XAML loads, so its bindings resolve against that view model.
 */
using System.Windows;
using System.Windows.Controls;
using WelneTia.Model.Bindable;
using WelneTia.ViewModel;
using WelneTia.Model;
using System.Windows.Threading;
using QuavoTor.View;
using GalaSoft.MvvmLight.Messaging;
namespace WelneTia.View.Pages
{
    /// <summary>
    /// 优惠券列表视图
    /// </summary>
    public partial class CouponRefactorListPage : BasePage
    {
        public CouponRefactorListPage()
        {
            InitializeComponent();

            DataContext = new CouponRefactorListViewModel();
        }


    }
}
