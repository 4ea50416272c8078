/*
 * A popup for choosing exchange products, backed by a new SelectExchangeProdListViewModel.
 * OnConfirm always returns true, so confirming never blocks.
 */
using System.Threading.Tasks;
using QuavoTor.View;
using WelneTia.ViewModel;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// 选择换货商品弹出页面
    /// </summary>
    public partial class SelectExchangeProdListPage : BasePopPage
    {
        public SelectExchangeProdListPage()
        {
            InitializeComponent();
            DataContext = new SelectExchangeProdListViewModel();
        }

        /// <summary>
        /// 选择结果已在BackInfo里，确认即关闭
        /// </summary>
        public override Task<bool> OnConfirm()
        {
            return Task.FromResult(true);
        }
    }
}
