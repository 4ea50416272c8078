/*
 * A page whose code-behind only loads the XAML and sets a new BradanexBillsDetailViewModel as its
 * DataContext, one per page instance.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// BradanexBillsDetailPage.xaml 的交互逻辑
    /// </summary>
    public partial class BradanexBillsDetailPage : BasePage
    {
        public BradanexBillsDetailPage()
        {
            InitializeComponent();
            DataContext = new BradanexBillsDetailViewModel();
        }
    }
}
