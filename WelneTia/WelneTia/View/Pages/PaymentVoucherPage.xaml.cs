using System.Windows;
using System.Windows.Controls;
using QuavoTor.View;
using WelneTia.ViewModel.Pages;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// PaymentVoucherPage.xaml 的交互逻辑
    /// </summary>
    public partial class PaymentVoucherPage : BasePopPage
    {
        public PaymentVoucherPage()
        {
            InitializeComponent();
            // This view model comes from WelneTia.ViewModel.Pages, unlike the other pages, whose
            // view models are in WelneTia.ViewModel.
            this.DataContext = new PaymentVoucherViewModel();
        }
    }
}
