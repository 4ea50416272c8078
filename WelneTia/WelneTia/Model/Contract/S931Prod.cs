using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
   /// <summary>
   /// Product query per channel; storeType defaults to "saler", a value not in the listed set.
   /// </summary>
   public class S931Prod:S_Base
    {
       /// <summary>
       /// 品牌编码
       /// </summary>
       /// <value>The brand code.</value>
		public string brandCode { get; set; }

       /// <summary>
       /// 是否出售
       /// </summary>
       /// <value>The issale.</value>
       public string issale { get; set; }

       /// <summary>
       /// Paging as ints, always sent.
       /// </summary>
       public int pageNo { get; set; }

        /// <summary>
        /// Page size, 0 when unset.
        /// </summary>
        public int pageSize { get; set; }

        /// <value>The pricetype identifier.</value>
        public string pricetypeId { get; set; }

        /// <summary>
        /// 商品编码
        /// </summary>
        public string prodBarCode { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string prodNameZh { get; set; }

        /// <summary>
        /// 对方是接收商家还是服务商 
        /// dealerSaler经销商对接接收商家," dealerCustomer经销商对接服务商, " dstSaler多发型服务商对接接收商家, dstDealer多发型服务商对接经销商
        /// </summary>
		public string storeType { get; set; } = "saler";
    }
}
