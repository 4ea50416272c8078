/*
 * Pop-up page bound to a new SelectProdListViewModel. Init runs the base setup, then copies the
 * view model's title onto the page. Confirming always completes with true.
 */
using System.Windows.Controls;
using WelneTia.ViewModel;
using QuavoTor.Model.Bindable;
using QuavoTor.View;
using System.Threading.Tasks;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// 选择货品弹出页面
    /// </summary>
    public partial class SelectProdListPage : BasePopPage
    {
        public SelectProdListPage()
        {
            InitializeComponent();
            DataContext = new SelectProdListViewModel();
        }

        public override void Init(DeliverModel deliver)
        {
            base.Init(deliver);
            // Read after base.Init, so the page shows the title the view model holds at that
            // point. The cast relies on DataContext still being the view model set in the
            // constructor.
            Title = ((SelectProdListViewModel)this.DataContext).Title;
        }

        public override Task<bool> OnConfirm()
        {
            return Task<bool>.Factory.StartNew(() =>
            {
                return true;
            });
        }
    }
}
