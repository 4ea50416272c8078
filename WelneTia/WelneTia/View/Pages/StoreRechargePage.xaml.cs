/*
 * Pop-up page for store recharges. Its code-behind only loads the XAML and binds a new
 * StoreRechargeViewModel.
 */
using System.Windows;
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    public partial class StoreRechargePage : BasePopPage
    {
        public StoreRechargePage()
        {
            InitializeComponent();
            this.DataContext = new StoreRechargeViewModel();
        }
    }
}
