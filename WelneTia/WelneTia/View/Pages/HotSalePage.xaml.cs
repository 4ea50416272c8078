/*
 * Code-behind for a page that binds its XAML to a HotSaleViewModel; each page instance gets its
 * own view model.
 */
using System.Windows.Controls;
using WelneTia.ViewModel.Pages;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// HotSalePage.xaml 的交互逻辑
    /// </summary>
    public partial class HotSalePage : BasePage
    {
        public HotSalePage()
        {
            InitializeComponent();
            DataContext = new HotSaleViewModel();
        }
    }
}
