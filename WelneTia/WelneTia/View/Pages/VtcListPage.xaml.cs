/*
 * Builds the page and binds it to a new VtcListViewModel of its own.
 */
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    public partial class VtcListPage : BasePage
    {
        public VtcListPage()
        {
            InitializeComponent();
            this.DataContext = new VtcListViewModel();
        }
    }
}
