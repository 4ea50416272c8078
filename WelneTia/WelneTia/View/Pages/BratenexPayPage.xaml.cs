/*
 * A page whose code-behind only loads the XAML and sets a new BratenexPayViewModel as its
 * DataContext.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// BratenexPayPage.xaml 的交互逻辑
    /// </summary>
    public partial class BratenexPayPage : BasePage
    {
        public BratenexPayPage()
        {
            InitializeComponent();
            DataContext = new BratenexPayViewModel();
        }
    }
}
