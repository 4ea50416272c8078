
/*
 * Pop-up page code-behind: after the XAML layout is built, a new SrListViewModel becomes the
 * DataContext that its bindings read from.
 */
using WelneTia.View;
using WelneTia.ViewModel;
using QuavoTor.Common.Utility;
using WelneTia.ViewModel.Pages;
using QuavoTor.View;


namespace WelneTia.View.Pages
{
    /// <summary>
    /// SrListPage.xaml 的交互逻辑
    /// </summary>
    public partial class SrListPage : BasePopPage
    {
        public SrListPage()
        {
            InitializeComponent(); 
            DataContext = new SrListViewModel();
        }
    }
}
