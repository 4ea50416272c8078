/*
 * On-sale request: S932OnSale wraps a Condition932 of brand, dealer, id, sale flag, owner type and
 * price type values. It also carries its own storeType, which starts as saler when not set.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class Condition932
    {
        /// <summary>
        /// 品牌编码
        /// </summary>
        /// <value>The brand code.</value>
		public string brandCode { get; set; }

        public string dealerId { get; set; }

        /// <summary>
        /// ids and prodIds are single strings, so any list of ids is packed into them by the
        /// caller.
        /// </summary>
        public string ids { get; set; }

        public string issale { get; set; }

        public string ownerType { get; set; }

        public string pricetypeId { get; set; }

        public string prodIds { get; set; }
    }

    public class S932OnSale : S_Base
    {
        /// <summary>
        /// Null until a Condition932 is assigned.
        /// </summary>
        public Condition932 conditions { get; set; }

        /// <summary>
        /// 对方是接收商家还是服务商 
        /// dealerSaler经销商对接接收商家," dealerCustomer经销商对接服务商, " dstSaler多发型服务商对接接收商家, dstDealer多发型服务商对接经销商
        /// </summary>
		public string storeType { get; set; } = "saler";
   }
}
