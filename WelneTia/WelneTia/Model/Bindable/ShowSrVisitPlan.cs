/*
 * Grid row that wraps one per-day visit-plan summary from the API together with its SortIndex;
 * Info is a plain settable property.
 */
using WelneTia.Logic.ApiClient;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 业代拜访计划（按日汇总）行
    /// </summary>
    public class ShowSrVisitPlan : BaseDataGridModel
    {
        public R98065findSrVisitPlanCollect Info { get; set; }

        public ShowSrVisitPlan(R98065findSrVisitPlanCollect info, int sortIndex)
        {
            Info = info;
            SortIndex = sortIndex;
        }
    }
}
