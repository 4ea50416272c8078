/*
 * Grid row for one store in a salesperson's daily visit plan, holding the API store record and its
 * sort index. Only VisitStatus goes through Set, and the constructor leaves it as the default
 * pair, with a null Key and Value, until it is set.
 */
using System.Collections.Generic;
using WelneTia.Logic.ApiClient;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 业代某日拜访计划中的一家门店
    /// </summary>
    public class ShowSrVisitPlanDetail : BaseDataGridModel
    {
        private KeyValuePair<string, string> _visitStatus;

        public SrVisitStore Info { get; set; }

        /// <summary>
        /// 拜访状态
        /// </summary>
        public KeyValuePair<string, string> VisitStatus
        {
            get { return _visitStatus; }
            set { Set(() => VisitStatus, ref _visitStatus, value); }
        }

        public ShowSrVisitPlanDetail(SrVisitStore info, int sortIndex)
        {
            Info = info;
            SortIndex = sortIndex;
        }
    }
}
