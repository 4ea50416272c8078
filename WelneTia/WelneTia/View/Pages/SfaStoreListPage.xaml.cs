/*
 * Full page whose XAML binds to a new SfaStoreListViewModel, set as DataContext after
 * InitializeComponent.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// SfaStoreListPage.xaml 的交互逻辑
    /// </summary>
    public partial class SfaStoreListPage : BasePage
    {
        public SfaStoreListPage()
        {
            InitializeComponent();
            this.DataContext = new SfaStoreListViewModel();

        }
    }
}
