/*
 * Sends request 971 using the public proConditions filter, after stamping BaseManager's dealer and
 * customer ids and fixed paging onto it.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W971PromotionQueryApiClient : BaseApiClient<S971PromotionList, R971PromotionList>
    {
        public PromotionList proConditions = new PromotionList();
        protected override short ApiTag
        {
            get { return 971; }
        }

        public override R_InfoResult<R971PromotionList> Execute()
        {
            var sender = GetSender();

            proConditions.dealerId = BaseManager.DealerId;
            proConditions.customerId = BaseManager.CustomerId;
            // Paging is forced on every call: page 1 at Consts.MaxPageSize_ListQuery, overriding
            // any values a caller set on proConditions.
            proConditions.pageNo = 1;
            proConditions.pageSize = Consts.MaxPageSize_ListQuery;
            proConditions.brandName = proConditions.brandName;
            sender.conditions = proConditions;
            
            return GetInfo(sender);
        }

    }
}
