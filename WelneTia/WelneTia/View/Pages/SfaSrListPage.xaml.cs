/*
 * Full page whose XAML binds to a new SfaSrListViewModel, set as DataContext after
 * InitializeComponent.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// SfaSrListPage.xaml 的交互逻辑
    /// </summary>
    public partial class SfaSrListPage : BasePage
    {
        public SfaSrListPage()
        {
            InitializeComponent();
            this.DataContext = new SfaSrListViewModel();

        }
    }
}
