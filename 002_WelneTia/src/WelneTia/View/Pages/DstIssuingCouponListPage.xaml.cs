using System.Windows;
using System.Windows.Controls;
using WelneTia.Model.Bindable;
using WelneTia.Model.Constant;
using WelneTia.Model.Request;
using WelneTia.View.Controls;
using WelneTia.ViewModel;
using System.Windows.Threading;
using WelneTia.Model;
using QuavoTor.View;
using GalaSoft.MvvmLight.Messaging;
using WelneTia.Model.Response;
namespace WelneTia.View.Pages
{
    /// <summary>
    /// DstIssuingCouponListPage.xaml 的交互逻辑
    /// </summary>
    public partial class DstIssuingCouponListPage : BasePage
    {
        /// <summary>
        /// Shares IssuingCouponListViewModel with the store list page; each page gets its own
        /// instance.
        /// </summary>
        public DstIssuingCouponListPage()
        {
            InitializeComponent();

            DataContext = new IssuingCouponListViewModel();
        }

    }
}
