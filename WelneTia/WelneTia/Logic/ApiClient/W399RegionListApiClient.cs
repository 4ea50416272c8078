/*
 * Requests the region list for the Code property through API tag 399 as a GET, with data source
 * CRM_REGION and op 1. Code is copied into the request unchanged, so it should be set before
 * Execute.
 */
using WelneTia.Model.Contract;
using QuavoTor.Model.Contract;
using WelneTia.Model;
using WelneTia.Logic.Manager;


namespace WelneTia.Logic.ApiClient
{
    public class W399RegionListApiClient : BaseApiClient<S399ConfigRegion, R399Config<Region399>>
    {
        protected override short ApiTag
        {
            get
            {
                return 399;
            }
        }

        public string Code { get; set; }

        public override R_InfoResult<R399Config<Region399>> Execute()
        {
            var sender = GetSender();
            sender.datasrc = "CRM_REGION";
            sender.op = "1";
            sender.code = Code;
            return GetInfo(sender);
        }
    }
}
