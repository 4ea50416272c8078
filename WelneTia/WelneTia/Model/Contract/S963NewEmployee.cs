using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// New employee; custStatus is an int, so 0 is sent when unset.
    /// </summary>
    public class Conditions963
    {
        /// <summary>
        /// Customer scope.
        /// </summary>
        public string customerId { get; set; }

        /// <summary>
        /// Status, 0 when unset.
        /// </summary>
        public int custStatus { get; set; }

        /// <summary>
        /// 采购经理/采购员/销售助理
        /// </summary>
        public string custTitle { get; set; }

        /// <summary>
        /// Dealer scope.
        /// </summary>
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
        /// 登录密码
        /// </summary>
        /// <value>The custom pwd.</value>
        public string password { get; set; }

        /// <summary>
        /// 是否可编辑价格1是0否
        /// </summary>
		public string canEditPrice { get; set; }

        /// <summary>
        /// 是否可编辑数量1是0否
        /// </summary>
		public string canEditQuantity { get; set; }
	}

    /// <summary>
    /// New employee request.
    /// </summary>
    public class S963NewEmployee : S_Base
    {
        public Conditions963 conditions { get; set; }

    }
}
