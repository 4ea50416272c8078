/*
 * Builds the page from its XAML and sets a new DeliverOptionsViewModel as the DataContext, so its
 * bindings and commands resolve against it.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// DeliverOptionsPage.xaml 的交互逻辑
    /// </summary>
    public partial class DeliverOptionsPage : BasePopPage
    {
        public DeliverOptionsPage()
        {
            this.InitializeComponent();
            DataContext = new DeliverOptionsViewModel();
        }
    }
}
