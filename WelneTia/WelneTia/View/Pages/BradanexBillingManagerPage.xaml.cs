/*
 * A page whose code-behind only loads the XAML and sets a new BradanexBillingManagerViewModel as
 * its DataContext, one per page instance.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// BradanexBillingManagerPage.xaml 的交互逻辑
    /// </summary>
    public partial class BradanexBillingManagerPage : BasePage
    {
        public BradanexBillingManagerPage()
        {
            InitializeComponent();
            DataContext = new BradanexBillingManagerViewModel();
        }
    }
}
