/*
 * A page whose code-behind only loads the XAML and sets a new BradanexOrderServiceViewModel as its
 * DataContext, one per page instance.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// BradanexOrderServicePage.xaml 的交互逻辑
    /// </summary>
    public partial class BradanexOrderServicePage : BasePage
    {
        public BradanexOrderServicePage()
        {
            InitializeComponent();
            DataContext = new BradanexOrderServiceViewModel();
        }
    }
}
