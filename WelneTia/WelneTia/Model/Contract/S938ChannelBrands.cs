using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// Customer and dealer ids for brands on a channel.
    /// </summary>
    public class Condition938
    {
        /// <summary>
        /// 服务商id
        /// </summary>
        public string customerId { get; set; }

        /// <summary>
        /// 运营商id
        /// </summary>
        public string dealerId { get; set; }
    }
    /// <summary>
    /// Channel brand query; conditions built in the constructor, and storeType has no default.
    /// </summary>
    public class S938ChannelBrand : S_Base_With_CustomerInfo
    {
        /// <summary>
        /// Conditions created up front so callers can set ids directly.
        /// </summary>
        public S938ChannelBrand()
        {
            // Starts with empty ids.
            conditions = new Condition938();
        }
        /// <summary>
        /// Ids for the query.
        /// </summary>
        public Condition938 conditions { get; set; }

        /// <summary>
        /// 对方是接收商家还是服务商 
        /// storeDealer 渠道对接运营商,storeCustomer 渠道对接服务商, storeSaler 渠道对接接收商家
        /// </summary>
		public string storeType { get; set; }

	}
}
