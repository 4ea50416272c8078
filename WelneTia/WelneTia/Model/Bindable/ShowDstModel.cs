/*
 * Data-grid row holding one R1131DstStatisticsInfo record together with the position given to it
 * in SortIndex.
 */
using WelneTia.Logic.ApiClient;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    public class ShowDstModel : BaseDataGridModel
    {
        #region Ctor

        public R1131DstStatisticsInfo DstCouponData { get; set; }

        public ShowDstModel(R1131DstStatisticsInfo info, int sortIndex)
        {
            DstCouponData = info;
            SortIndex = sortIndex;
        }

        #endregion
    }
}
