/*
 * Builds this BasePopPage from its XAML and makes a new CDCConfirmRestockViewModel the source for
 * its bindings.
 */
using System.Windows;
using System.Windows.Controls;
using QuavoTor.View;
using WelneTia.ViewModel;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// CDCConfirmRestockPage.xaml 的交互逻辑
    /// </summary>
    public partial class CDCConfirmRestockPage : BasePopPage
    {
        public CDCConfirmRestockPage()
        {
            InitializeComponent();
            // A view model is created for each page instance, so state does not carry over between
            // pages.
            this.DataContext = new CDCConfirmRestockViewModel();
        }
    }
}
