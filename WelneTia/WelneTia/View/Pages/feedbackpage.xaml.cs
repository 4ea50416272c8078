/*
 * Pop-up page that builds its XAML layout and binds it to a new FeedBackViewModel instance.
 */
using WelneTia.ViewModel;
using QuavoTor.View;



namespace WelneTia.View.Pages
{
    /// <summary>
    /// FeedBackPage.xaml 的交互逻辑
    /// </summary>
    public partial class FeedBackPage : BasePopPage
    {
        public FeedBackPage()
        {
            InitializeComponent();
            DataContext = new FeedBackViewModel();
        }

    }
}
