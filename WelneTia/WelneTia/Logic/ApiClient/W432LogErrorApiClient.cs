/*
 * Sends error reports in a batch under API tag 432. Callers add ErrorInfo entries to infos.
 * Execute copies the list into the request's items and sends it with PostInfo rather than GetInfo.
 */
using QuavoTor.Logic.ApiClient;
using WelneTia.Model.Contract;
using QuavoTor.Model.Contract;
using System.Collections.Generic;

namespace WelneTia.Logic.ApiClient
{
    public class W432LogErrorApiClient : BaseApiClient<S432ErrorInfo, R_Base>
    {
        protected override short ApiTag => 432;

        public List<ErrorInfo> infos = new List<ErrorInfo>();

        public override R_InfoResult<R_Base> Execute()
        {
            var result = GetSender();
            // ToArray takes a copy at send time, so entries added later are not in this request;
            // an empty list sends an empty array.
            result.items = infos.ToArray();

            return PostInfo(result);
        }
    }
}
