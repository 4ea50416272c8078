/*
 * A page whose code-behind only loads the XAML and sets a new BradanexAddValueServiceViewModel as
 * its DataContext, one per page instance.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// BradanexAddValueServicePage.xaml 的交互逻辑
    /// </summary>
    public partial class BradanexAddValueServicePage : BasePage
    {
        public BradanexAddValueServicePage()
        {
            InitializeComponent();
            DataContext = new BradanexAddValueServiceViewModel();
        }
    }
}
