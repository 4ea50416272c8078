/*
 * Pop-up page for picking stores, bound to a StoreListViewModel created with true. Confirming
 * always completes with true, and cancelling keeps the base page's behaviour unchanged.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// SelectStoreListPage.xaml 的交互逻辑
    /// </summary>
    public partial class SelectStoreListPage : BasePopPage
    {
        public SelectStoreListPage()
        {
            InitializeComponent();
            this.DataContext = new StoreListViewModel(true);
        }
        public override Task<bool> OnConfirm()
        {
            return Task.Factory.StartNew(() => {
                return true;
            });
        }
        public override Task<bool> OnCancle()
        {
            return base.OnCancle();
        }
     
    }
}
