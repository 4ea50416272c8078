/*
 * Product change request: S933ModifyProd carries a brand code, a price type id, a storeType that
 * starts as saler, and a list of ProdModify entries with one entry for each product change.
 */
using System.Collections.Generic;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// One product change. Most numeric fields are nullable, so a value left unset stays null
    /// rather than becoming 0.
    /// </summary>
    public class ProdModify
    {
        public string dealerProdCode { get; set; }

        public string productAlias { get; set; }

        public string linkId { get; set; }

        public int? minOrderNum { get; set; }

        public int? minOrderRatio { get; set; }

        /// <summary>
        /// 供应商类型，默认为自营，处获取数据专用 自营:vtc,服务商:dst 
        /// </summary>
        public string ownerType { get; set; }

        /// <summary>
        /// A nullable double, separate from the pricetypeId string on the request.
        /// </summary>
        public double? pricetype { get; set; }

        public double? refPrice { get; set; }

        public int? sort { get; set; }

        public int? stockStatus { get; set; }

        public string promotion { get; set; }

        public int? maxOrderQuantity { get; set; }

        public string dealerProdImgLargeUrl { get; set; }

        public string dealerProdDetailDesc { get; set; }

        public string prodId { get; set; }

        /// <summary>
        /// A plain string; no date format is checked here.
        /// </summary>
        public string expirationDate { get; set; }
    }
    public class S933ModifyProd : S_Base
    {
        /// <summary>
        /// 品牌编码
        /// </summary>
        /// <value>The brand code.</value>
		public string brandCode { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null until the caller assigns a list.
        /// </summary>
        public List<ProdModify> list { get; set; }

        /// <value>The pricetype identifier.</value>
        public string pricetypeId { get; set; }

        /// <summary>
        /// 对方是接收商家还是服务商 
        /// dealerSaler经销商对接接收商家," dealerCustomer经销商对接服务商, " dstSaler多发型服务商对接接收商家, dstDealer多发型服务商对接经销商
        /// </summary>
		public string storeType { get; set; } = "saler";
    }
}
