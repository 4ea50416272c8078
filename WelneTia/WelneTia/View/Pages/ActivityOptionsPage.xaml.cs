/*
 * Pop-up page for managing activities that binds an ActivityOptionsViewModel. Both close buttons
 * report true through OnInvoke, and OnConfirm performs no checks.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// 活动管理弹窗
    /// </summary>
    public partial class ActivityOptionsPage : BasePopPage
    {
        public ActivityOptionsPage()
        {
            InitializeComponent();
            this.DataContext = new ActivityOptionsViewModel();
        }
        
        private void ClosePageAndRefresh_Click(object sender, RoutedEventArgs e)
        {
            OnInvoke?.Invoke(true);
        }
        private void ClosePageAndUnRefresh_Click(object sender, RoutedEventArgs e)
        {
            OnInvoke?.Invoke(true);
        }

        public override Task<bool> OnConfirm()
        {
            // The returned task runs on the thread pool and always yields true.
            return Task.Factory.StartNew(() => { return true; });
        }
    }
}
