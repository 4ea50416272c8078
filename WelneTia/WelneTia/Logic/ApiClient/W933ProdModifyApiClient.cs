/*
 * Posts a batch of product changes under tag 933 through PostInfo, sending ModifyList together
 * with the brand, price channel and store type the caller set.
 */
using System.Collections.Generic;
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W933ProdModifyApiClient : BaseApiClient<S933ModifyProd, R_Base> 
    {
        public string BrandCode { get; set; }
        public string ChannelId { get; set; }
        public string StoreType { get; set; }
        public List<ProdModify> ModifyList { get; set; }

        protected override short ApiTag
        {
            get { return 933; }
        }

        public override R_InfoResult<R_Base> Execute()
        {
            S933ModifyProd sender = this.GetSender();
            // ChannelId travels as pricetypeId on the request.
            sender.pricetypeId = ChannelId;
            sender.brandCode = BrandCode;
            // The caller's list object itself is assigned to the request, so both refer to the
            // same list.
            sender.list = ModifyList;
            sender.storeType = StoreType;
            return this.PostInfo(sender);
        }
    }
}
