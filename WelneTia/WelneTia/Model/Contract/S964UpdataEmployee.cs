/*
 * Employee update request: S964UpdataEmployee wraps a Conditions964 with the employee id, customer
 * and dealer ids, status, title, mobile, name and edit permission flags.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class Conditions964
    {
        /// <summary>
        /// An int here, while Conditions962 holds custEmpId as a string.
        /// </summary>
        public int custEmpId { get; set; }
        public string customerId { get; set; }

        /// <summary>
        /// Non-nullable, so the status is 0 when the caller does not set it.
        /// </summary>
        public int custStatus { get; set; }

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
        /// 是否可编辑价格1是0否
        /// </summary>
		public string canEditPrice { get; set; }

        /// <summary>
        /// 是否可编辑数量1是0否
        /// </summary>
		public string canEditQuantity { get; set; }
	}

    public class S964UpdataEmployee : S_Base
    {
        public Conditions964 conditions { get; set; }

    }
}
