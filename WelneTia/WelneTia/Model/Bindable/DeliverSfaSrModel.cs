/*
 * Page parameters for a staff visit plan: the staff member, the plan, and the stores already in
 * it.
 */
using System.Collections.Generic;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 业务员拜访计划
    /// </summary>
    public class DeliverSfaSrModel : DeliverModel
    {
        public ShowSrModel Sr { get; set; }

        public ShowSrVisitPlan VisitPlan { get; set; }

        /// <summary>
        /// 计划中已有的门店
        /// </summary>
        public List<ShowSrVisitPlanDetail> VisitStoreList { get; set; }
    }
}
