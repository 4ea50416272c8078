/*
 * Order state change request that names the order and the customer. Its dealerType is filled from
 * BaseManager when the object is created: IsDst gives dst, otherwise IsVtc gives vtc, otherwise
 * null.
 */
using QuavoTor.Model.Contract;
using QuavoTor.Logic.Manager;

namespace WelneTia.Model.Contract
{
    public class S762OrderStateModify : S_Base
    {
        /// <summary>
        /// Customer whose order opertype changes.
        /// </summary>
        public string customerid { get; set; }

        /// <summary>
        /// 当前订单状态：reject表示未接单，transport表示配送中
        /// </summary>
        public string opertype { get; set; }


        /// <summary>
        /// 操作订单的类型, dst表示多发型订单，vtc表示自营型订单，不传默认为自营型订单
        /// </summary>
        public string dealerType { get; set; } = BaseManager.IsDst ? "dst" : BaseManager.IsVtc ? "vtc" : null;

        /// <summary>
        /// 订单编号
        /// </summary>
        public string orderno { get; set; }
    }
}
