/*
 * Routes activity endpoints. Both URLs are the base address, then the api-activity segment, then
 * the endpoint's tag. GET URLs also add the info query parameter.
 */
using QuavoTor.Model.Contract;
using Newtonsoft.Json;
using GalaSoft.MvvmLight.Messaging;
using WelneTia.Logic;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using QuavoTor.Logic.ApiClient.RestApi;

namespace WelneTia.Logic.ApiClient
{
    public abstract class BaseActivityRestApiClient<S, R> : BaseRestApiClient<S, R>
        where S : S_Base, new()
        where R : class
    {
        protected override string MicroServiceName => "api-activity";

        protected override string CombineGetUrl(string apiTag, string info, string baseUrl = "")
        {
            // A null or empty baseUrl falls back to BaseManager.Url_MicroService.
            baseUrl = string.IsNullOrEmpty(baseUrl) ? QuavoTor.Logic.Manager.BaseManager.Url_MicroService : baseUrl;

            // info is inserted exactly as given. For example, tag /t and info abc give
            // {base}/api-activity/t?info=abc.
            return $"{baseUrl}/{MicroServiceName}{apiTag}?info={info}";
        }

        protected override string CombinePostUrl(string serviceName, string apiTag, string baseUrl = "")
        {
            baseUrl = string.IsNullOrEmpty(baseUrl) ? QuavoTor.Logic.Manager.BaseManager.Url_MicroService : baseUrl;

            // POST also uses MicroServiceName, so serviceName is ignored. Tag /t gives
            // {base}/api-activity/t.
            return $"{baseUrl}/{MicroServiceName}{apiTag}";
        }
    }
}
