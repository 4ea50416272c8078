/*
 * Builds the page from its XAML and gives it its own OrderDetailViewModel, created once per page,
 * which every binding on the page resolves against.
 */
using System.Windows.Controls;
using WelneTia.ViewModel;
using System.Windows;
using QuavoTor.View;
using QuavoTor.Common.Utility;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// OrderDetailPage.xaml 的交互逻辑
    /// </summary>
    public partial class OrderDetailPage : BasePage
    {
        public OrderDetailPage()
        {
            this.InitializeComponent();
            DataContext = new OrderDetailViewModel();
        }
    }
}
