/*
 * An empty view model for a sale list, relying entirely on BaseViewModel.
 */
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class SelfOnSaleListViewModel : BaseViewModel
    {
        public SelfOnSaleListViewModel()
        {
        }
    }
}
