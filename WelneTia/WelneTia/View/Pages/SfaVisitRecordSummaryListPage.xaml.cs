/*
 * A page whose code-behind only loads the XAML and sets a new SfaVisitRecordSummaryListViewModel
 * as its DataContext, one per page instance.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// 业代拜访记录汇总（按天），详情进入 SfaVisitRecordListPage
    /// </summary>
    public partial class SfaVisitRecordSummaryListPage : BasePage
    {
        public SfaVisitRecordSummaryListPage()
        {
            InitializeComponent();
            DataContext = new SfaVisitRecordSummaryListViewModel();
        }
    }
}
