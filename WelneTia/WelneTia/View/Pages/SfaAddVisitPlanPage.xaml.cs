/*
 * A page for adding a visit plan. Save runs the view model's save command with a completion source
 * and goes back to the previous inner page only when the source reports true. The back button
 * returns without saving.
 */
using System.Threading.Tasks;
using System.Windows;
using QuavoTor.Common.Utility;
using QuavoTor.View;
using WelneTia.ViewModel;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// 新增拜访计划：选择业代绑定的门店和计划日期
    /// </summary>
    public partial class SfaAddVisitPlanPage : BasePage
    {
        public SfaAddVisitPlanPage()
        {
            InitializeComponent();
            DataContext = new NewSrPlanViewModel();
        }

        /// <summary>
        /// 保存成功后回到上一页
        /// </summary>
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // The page waits on this source's result; until the command sets it, nothing further
            // happens.
            var source = new TaskCompletionSource<bool>();
            ((NewSrPlanViewModel)DataContext).SaveSrVisitPlanCmd.Execute(source);
            source.Task.ContinueWith(t =>
            {
                if (t.Result)
                {
                    // The continuation may run off the UI thread, so going back is marshalled to
                    // it. A false result leaves the page open.
                    CommonHelper.InvokeOnUI(() => QuavoTor.ViewModel.ViewModelLocator.Common.HomeInnerPageService.GoBack());
                }
            });
        }

        private void GoBack_Click(object sender, RoutedEventArgs e)
        {
            QuavoTor.ViewModel.ViewModelLocator.Common.HomeInnerPageService.GoBack();
        }
    }
}
