/*
 * Loads this WPF page from its XAML and binds its controls to a new OrderMeetingProductViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using QuavoTor.View;
using WelneTia.ViewModel;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// OrderMeetingProductPage.xaml 的交互逻辑
    /// </summary>
    public partial class OrderMeetingProductPage : BasePage
    {
        public OrderMeetingProductPage()
        {
            InitializeComponent();
            // Each page instance gets its own view model, so two pages never share its state.
            this.DataContext = new OrderMeetingProductViewModel();
        }
    }
}
