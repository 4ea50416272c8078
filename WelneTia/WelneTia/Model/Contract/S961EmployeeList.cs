/*
 * Employee list query: S961EmployeeList wraps a Conditions961 with status, title, dealer, mobile
 * and name filters and paging, plus an isEffectiveCod string.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class Conditions961
    {
        /// <summary>
        /// Nullable, so the status filter can be left unset rather than sent as 0.
        /// </summary>
        public int? custStatus { get; set; }

        /// <summary>
        /// 采购经理/采购员/销售助理
        /// </summary>
        public string custTitle { get; set; }

        public string dealerId { get; set; }

        /// <summary>
        /// 注册手机号
        /// </summary>
        public string mobile { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string nickName { get; set; }

        /// <summary>
        /// Nullable paging, where leaving it null is different from sending 0.
        /// </summary>
        public int? pageNo { get; set; }

        /// <summary>
        /// 页数默认为15
        /// </summary>
        public int? pageSize { get; set; }
    }
    public class S961EmployeeList : S_Base
    {
        public Conditions961 conditions { get; set; }

        /// <summary>
        /// 是否有效而且显示
        /// </summary>
        public string isEffectiveCod { get; set; }
    }
}
