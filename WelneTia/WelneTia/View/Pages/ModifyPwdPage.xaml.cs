/*
 * Pop-up page for changing the password: loads its XAML, then binds a new ModifyPwdViewModel as
 * data context.
 */
using WelneTia.ViewModel;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// ModifyPwdPage.xaml 的交互逻辑
    /// </summary>
    public partial class ModifyPwdPage : BasePopPage
    {
        public ModifyPwdPage()
        {
            InitializeComponent();
            DataContext = new ModifyPwdViewModel();
        }
    }
}
