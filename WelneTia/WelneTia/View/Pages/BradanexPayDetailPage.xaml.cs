/*
 * Code-behind for a page whose bindings resolve against a BradanexPayDetailViewModel that each new
 * page instance creates for itself.
 */
using System.Windows;
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// BradanexPayDetailPage.xaml 的交互逻辑
    /// </summary>
    public partial class BradanexPayDetailPage : BasePage
    {
        public BradanexPayDetailPage()
        {
            InitializeComponent();
            DataContext = new BradanexPayDetailViewModel();
        }
    }
}
