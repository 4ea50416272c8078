/*
 * Builds product-endpoint URLs from a base address and the endpoint tag. The api-hxdproduct
 * segment appears only in GET URLs.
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
    public abstract class BaseBradanexProductRestApiClient<S, R> : BaseRestApiClient<S, R>
        where S : S_Base, new()
        where R : class
    {
        protected override string MicroServiceName => "api-hxdproduct";

        protected override string CombineGetUrl(string apiTag, string info, string baseUrl = "")
        {
            // A null or empty baseUrl falls back to BaseManager.Url_MicroService.
            baseUrl = string.IsNullOrEmpty(baseUrl) ? QuavoTor.Logic.Manager.BaseManager.Url_MicroService : baseUrl;

            // For example, tag /t and info abc give {base}/api-hxdproduct/t?info=abc.
            return $"{baseUrl}/{MicroServiceName}{apiTag}?info={info}";
        }

        protected override string CombinePostUrl(string serviceName, string apiTag, string baseUrl = "")
        {
            baseUrl = string.IsNullOrEmpty(baseUrl) ? QuavoTor.Logic.Manager.BaseManager.Url_MicroService : baseUrl;

            // POST takes its segment from serviceName, not MicroServiceName. serviceName s and tag
            // /t give {base}/s/t.
            return $"{baseUrl}/{serviceName}{apiTag}";
        }
    }
}
