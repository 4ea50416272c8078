/*
 * Page code-behind that builds its layout and then sets a new ContractDriverListViewModel, one per
 * page instance, as its data context.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using QuavoTor.View;
using WelneTia.ViewModel;

namespace WelneTia.View.Pages
{
    public partial class ContractDriverListPage : BasePage
    {
        public ContractDriverListPage()
        {
            InitializeComponent();
            this.DataContext = new ContractDriverListViewModel();
        }
    }
}
