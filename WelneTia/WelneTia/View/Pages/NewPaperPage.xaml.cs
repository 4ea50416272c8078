/*
 * Pop-up page that loads its XAML, then binds a fresh NewPaperViewModel as its data context.
 */
using WelneTia.ViewModel.Pages;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// NewPaperPage.xaml 的交互逻辑
    /// </summary>
    public partial class NewPaperPage : BasePopPage
    {
        public NewPaperPage()
        {
            InitializeComponent();
            DataContext = new NewPaperViewModel();
        }
    }
}
