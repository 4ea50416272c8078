/*
 * Pop-up page showing a print driver tip: loads its XAML, then binds a new
 * PrintDriverTipViewModel.
 */
using WelneTia.ViewModel;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// PrintDriverTipPage.xaml 的交互逻辑
    /// </summary>
    public partial class PrintDriverTipPage : BasePopPage
    {
        public PrintDriverTipPage()
        {
            InitializeComponent();
            DataContext = new PrintDriverTipViewModel();
        }
    }
}
