/*
 * Pop-up page that builds its XAML layout, then binds it to a newly created
 * NewAddChannelViewModel.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

 

namespace WelneTia.View.Pages
{
    /// <summary>
    /// NewAddChannelPage.xaml 的交互逻辑
    /// </summary>
    public partial class NewAddChannelPage : BasePopPage
    {
        public NewAddChannelPage()
        {
            InitializeComponent();

            DataContext = new NewAddChannelViewModel();
        }

    }
}
