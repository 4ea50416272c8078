/*
 * Reuses DealerListViewModel's list, but fills its rows from SalesChannelManager.GetVctList,
 * wrapping each item as a ShowStoreModel with its sort index and null.
 */
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 平台分销的终端（微淘初）列表
    /// </summary>
    public class VtcListViewModel : DealerListViewModel
    {
        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            SalesChannelManager.GetVctList((isSuc, result, msg) => ShowRows(isSuc, result, msg, (d, sortIndex) => new ShowStoreModel(d, sortIndex, null)));
        }
    }
}
