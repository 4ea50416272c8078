/*
 * Collects filter inputs shared by the salesperson, visit-plan and visit-record lists: name,
 * mobile, store, task, a status pair and a visit date range. The dates are bound as nullable
 * DateTime values and exposed again as strings by VisitBeginDate and VisitEndDate. Those two call
 * ToTodayString on every read and have no setters or Set calls of their own.
 */
using System;
using System.Collections.Generic;
using QuavoTor.Global.Extension;
using QuavoTor.Model;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 业务员、拜访计划与拜访记录列表的筛选条件
    /// </summary>
    public class ShowSrFilterModel : BaseModel
    {
        private string _srName;
        public string SrName { get { return _srName; } set { Set(() => SrName, ref _srName, value); } }

        private string _mobile;
        public string Mobile { get { return _mobile; } set { Set(() => Mobile, ref _mobile, value); } }

        private string _storeName;
        public string StoreName { get { return _storeName; } set { Set(() => StoreName, ref _storeName, value); } }

        private string _taskName;
        public string TaskName { get { return _taskName; } set { Set(() => TaskName, ref _taskName, value); } }

        private KeyValuePair<string, string> _status;
        /// <summary>
        /// An unpicked status is the default pair with a null Key and Value.
        /// </summary>
        public KeyValuePair<string, string> Status { get { return _status; } set { Set(() => Status, ref _status, value); } }

        private DateTime? _showVisitBeginDate;
        /// <summary>
        /// 拜访开始日期
        /// </summary>
        public DateTime? ShowVisitBeginDate { get { return _showVisitBeginDate; } set { Set(() => ShowVisitBeginDate, ref _showVisitBeginDate, value); } }

        private DateTime? _showVisitEndDate;
        /// <summary>
        /// 拜访结束日期
        /// </summary>
        public DateTime? ShowVisitEndDate { get { return _showVisitEndDate; } set { Set(() => ShowVisitEndDate, ref _showVisitEndDate, value); } }

        /// <summary>
        /// 拜访开始日期 yyyy-MM-dd，未选为null
        /// </summary>
        public string VisitBeginDate { get { return ShowVisitBeginDate.ToTodayString(); } }

        /// <summary>
        /// 拜访结束日期 yyyy-MM-dd，未选为null
        /// </summary>
        public string VisitEndDate { get { return ShowVisitEndDate.ToTodayString(); } }
    }
}
