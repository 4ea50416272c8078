/*
 * Data-grid row type that declares no members beyond those of BaseDataGridModel.
 */
using WelneTia.Logic.ApiClient;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    public class ShowSrRewardModel : BaseDataGridModel
    {
    }
}
