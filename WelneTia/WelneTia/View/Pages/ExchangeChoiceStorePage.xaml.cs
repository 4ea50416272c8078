/*
 * A popup store picker backed by a new StoreListViewModel. OnConfirm always completes with true,
 * so confirming never runs a check or a request here.
 */
using System.Threading.Tasks;
using QuavoTor.View;
using WelneTia.ViewModel;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// 换货单选择门店：门店列表的换货模式，选中的门店写回BackInfo
    /// </summary>
    public partial class ExchangeChoiceStorePage : BasePopPage
    {
        public ExchangeChoiceStorePage()
        {
            InitializeComponent();
            DataContext = new StoreListViewModel();
        }

        public override Task<bool> OnConfirm()
        {
            return Task.FromResult(true);
        }
    }
}
