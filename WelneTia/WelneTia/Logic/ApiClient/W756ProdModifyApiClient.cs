/*
 * Sends a product change under tag 756 through PostInfo: the dealer code comes from Prod, the
 * price list from PriceChannels, the user from BaseManager.CustomerId, and isSelected, stockStatus
 * and isNew get fixed values.
 */
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;

namespace WelneTia.Logic.ApiClient
{
    public class W756ProdModifyApiClient : BaseApiClient<S756Prod, QuavoTor.Model.Contract.S_Base>
    {
        protected override short ApiTag
        {
            get { return 756; }
        }
        public Pricetype2[] PriceChannels { get; set; }

        public ShowProdModel Prod { get; set; }

        public override QuavoTor.Model.Contract.R_InfoResult<QuavoTor.Model.Contract.S_Base> Execute()
        {
            S756Prod sender = this.GetSender();
            sender.userid = BaseManager.CustomerId;
            // Prod must be set before Execute; if it is null this line throws a
            // NullReferenceException.
            sender.dealerProdCode = this.Prod.ProdDealerCode;
            sender.isSelected = "1";
            sender.stockStatus = "2";
            sender.isNew = "1";

            sender.pricetypeList = this.PriceChannels;

            return this.PostInfo(sender);
        }
    }
}
