/*
 * A page whose code-behind only loads the XAML and sets a new DistributorReturnViewModel as its
 * DataContext, one per page instance.
 */
using QuavoTor.View;
using WelneTia.ViewModel;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// DistributorReturnPage.xaml 的交互逻辑
    /// </summary>
    public partial class DistributorReturnPage : BasePage
    {
        public DistributorReturnPage()
        {
            InitializeComponent();
            this.DataContext = new DistributorReturnViewModel();
        }
    }
}
