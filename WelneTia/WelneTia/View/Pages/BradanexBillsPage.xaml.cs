/*
 * A page whose code-behind only loads the XAML and sets a new BradanexBillsViewModel as its
 * DataContext, one per page instance.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// BradanexBillsPage.xaml 的交互逻辑
    /// </summary>
    public partial class BradanexBillsPage : BasePage
    {
        public BradanexBillsPage()
        {
            InitializeComponent();
            DataContext = new BradanexBillsViewModel();
        }
    }
}
