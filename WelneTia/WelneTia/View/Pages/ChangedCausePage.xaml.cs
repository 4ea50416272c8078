/*
 * Pop-up page code-behind that builds the XAML layout, then binds it to a new
 * ChangedCauseViewModel for each instance.
 */
using WelneTia.ViewModel;
using QuavoTor.View;


namespace WelneTia.View.Pages
{
    /// <summary>
    /// ChangedCausePage.xaml 的交互逻辑
    /// </summary>
    public partial class ChangedCausePage : BasePopPage
    {
        public ChangedCausePage()
        {
            InitializeComponent();
            DataContext = new ChangedCauseViewModel();
        }

    }
}
