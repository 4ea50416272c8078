/*
 * Full page whose XAML binds to a new SfaVisitTaskListViewModel, set as DataContext after
 * InitializeComponent.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// SfaVisitTaskListPage.xaml 的交互逻辑
    /// </summary>
    public partial class SfaVisitTaskListPage : BasePage
    {
        public SfaVisitTaskListPage()
        {
            InitializeComponent();
            this.DataContext = new SfaVisitTaskListViewModel();

        }
    }
}
