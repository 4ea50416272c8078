/*
 * Fetches channel brand data under tag 938 for a target customer and dealer, which default to the
 * ones already on the request from GetSender.
 */
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;

namespace WelneTia.Logic.ApiClient
{
    public class W938ChannelBrandApiClient : BaseApiClient<S938ChannelBrand, R938ChannelBrand>
    {
        protected override short ApiTag
        {
            get { return 938; }
        }

        public string StoreType { get; set; }

        public string DstCustomerId { get; set; }
        public string DstDealerId { get; set; }

        public override QuavoTor.Model.Contract.R_InfoResult<R938ChannelBrand> Execute()
        {
            S938ChannelBrand sender = this.GetSender();
            // Example: DstCustomerId null or "" sends sender.customerId, while "C1" sends "C1";
            // the dealer id follows the same rule.
            sender.conditions.customerId = !string.IsNullOrEmpty(DstCustomerId) ? DstCustomerId : sender.customerId;
            sender.conditions.dealerId = !string.IsNullOrEmpty(DstDealerId) ? DstDealerId : sender.dealerId;
            sender.storeType = StoreType;
            return this.GetInfo(sender);
        }
    }
}
