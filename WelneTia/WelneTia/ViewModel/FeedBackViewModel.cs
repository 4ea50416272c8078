/*
 * A pop-up view model whose confirm step does nothing except complete a task with true.
 */
using System.Threading.Tasks;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class FeedBackViewModel : BasePopViewModel
    {
        public override Task<bool> OnConfirm()
        {
            return Task.Factory.StartNew(() =>
            {
                return true;
            });
        }
    }
}
