/*
 * Sends request 952 with BaseManager's dealer and customer ids and the SalerPoiCode property
 * written into the conditions object GetSender provides; the reply is read as R952StoreSrList.
 */
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    //门店人员查询
    public class W952StoreSrApiClient : BaseApiClient<S952StoreSrQuery, R952StoreSrList>
    {
        public string SalerPoiCode { get; set; }

        protected override short ApiTag
        {
            get { return 952; }
        }

        public override R_InfoResult<R952StoreSrList> Execute()
        {
            var sender = GetSender();
            sender.conditions.dealerId = BaseManager.DealerId;
            sender.conditions.customerId = BaseManager.CustomerId;
            // An unset SalerPoiCode goes out as null.
            sender.conditions.salerPoiCode = SalerPoiCode;

            return GetInfo(sender);
        }

    }
}
