/*
 * Store channel change: S954StoreChannelModify passes StoreChannelModify as its conditions type.
 * It sets a store's price type, delivery address, default driver, delivery interval and storeTag.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class StoreChannelModify
    {
        /// <summary>
        /// 服务商id
        /// </summary>
        public string customerId { get; set; }

        /// <summary>
        /// 经销商id
        /// </summary>
        public string dealerId { get; set; }

        /// <summary>
        /// String paging, as in StoreDetail.
        /// </summary>
        public string pageNo { get; set; }

        public string pageSize { get; set; }

        public string pricetypeId { get; set; }

        public string salerPoiCode { get; set; }

        /// <summary>
        /// 配送地址
        /// </summary>
        public string dealerSalerAddress { get; set; }

        /// <summary>
        /// 配送人
        /// </summary>
        public string orderDeliverDefaultDriver { get; set; }

        /// <summary>
        /// 配送周期
        /// </summary>
        public string orderDeliverDefaultDaysInterval { get; set; }

        /// <summary>
        /// A plain int, so it goes out as 0 when it is not set.
        /// </summary>
        public int storeTag { get; set; }
    }
    public class S954StoreChannelModify : S_Base_With_Conditions<StoreChannelModify>
    {


    }
}
