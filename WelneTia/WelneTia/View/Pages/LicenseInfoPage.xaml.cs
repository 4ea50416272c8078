/*
 * Creates the pop-up page and sets a new LicenseInfoViewModel as its DataContext, which supplies
 * everything its XAML binds to.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// LicenseInfoPage.xaml 的交互逻辑
    /// </summary>
    public partial class LicenseInfoPage : BasePopPage
    {
        public LicenseInfoPage()
        {
            InitializeComponent();
            this.DataContext = new LicenseInfoViewModel();
        }
    }
}
