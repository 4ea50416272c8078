/*
 * A page whose code-behind only loads the XAML and sets a new DistributorRestockViewModel as its
 * DataContext, one per page instance.
 */
using QuavoTor.View;
using WelneTia.ViewModel;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// DistributorRestockPage.xaml 的交互逻辑
    /// </summary>
    public partial class DistributorRestockPage : BasePage
    {
        public DistributorRestockPage()
        {
            InitializeComponent();
            this.DataContext = new DistributorRestockViewModel();
        }
    }
}
