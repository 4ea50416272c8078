/*
 * Code-behind for a page that constructs its XAML and binds it to a fresh
 * SfaVisitRecordListViewModel per page instance.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// SfaVisitRecordListPage.xaml 的交互逻辑
    /// </summary>
    public partial class SfaVisitRecordListPage : BasePage
    {
        public SfaVisitRecordListPage()
        {
            InitializeComponent();
            DataContext = new SfaVisitRecordListViewModel();
        }
    }
}
