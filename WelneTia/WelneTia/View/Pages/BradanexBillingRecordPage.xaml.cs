/*
 * A page whose code-behind only loads the XAML and sets a new BradanexBillingRecordViewModel as
 * its DataContext, one per page instance.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// BradanexBillingRecordPage.xaml 的交互逻辑
    /// </summary>
    public partial class BradanexBillingRecordPage : BasePage
    {
        public BradanexBillingRecordPage()
        {
            InitializeComponent();
            DataContext = new BradanexBillingRecordViewModel();
        }
    }
}
