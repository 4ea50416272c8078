/*
 * Pop-up for choosing products for a seckill activity. It binds a SelectProdListViewModel, copies
 * that view model's Title onto the page after the base Init has run, and confirms unconditionally.
 */
using System.Threading.Tasks;
using WelneTia.ViewModel;
using QuavoTor.Model.Bindable;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// 商品选择-用于秒杀的
    /// </summary>
    public partial class SelectSecKillProdPage : BasePopPage
    {
        public SelectSecKillProdPage()
        {
            InitializeComponent();
            this.DataContext = new SelectProdListViewModel();
        }

        public override void Init(DeliverModel deliver)
        {
            base.Init(deliver);
            // The cast assumes DataContext is still the view model set in the constructor.
            this.Title = ((SelectProdListViewModel)this.DataContext).Title;
        }

        public override Task<bool> OnConfirm()
        {
            return Task.Factory.StartNew(() => { return true; });
        }
    }
}
