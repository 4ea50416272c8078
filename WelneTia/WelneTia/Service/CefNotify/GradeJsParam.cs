/*
 * Parameter for script calls that captures the current user name and dealer telephone when each
 * instance is constructed.
 */
using WelneTia.ViewModel;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Service.CefNotify
{
    public class GradeJsParam : S_Base
    {
        public string dealerName { get; set; } = QuavoTor.ViewModel.ViewModelLocator.Common.CurrentUserName;
        public string dealerMobile { get; set; } = BaseManager.DealerTelephone;
    }
}
