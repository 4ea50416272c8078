using QuavoTor.Model.Contract;
using QuavoTor.Logic.ApiClient.RestApi;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// Base for Bratenex bill-service calls: their tags carry the whole path under
    /// BRATENEX_HOST_SERVER_URL, so no service name is put in front.
    /// </summary>
    public abstract class BaseBratenexRestApiClient<S, R> : BaseRestApiClient<S, R>
        where S : S_Base, new()
        where R : class
    {
        protected override string CombineGetUrl(string apiTag, string info, string baseUrl = "")
        {
            baseUrl = string.IsNullOrEmpty(baseUrl) ? Config.BRATENEXServerUrl : baseUrl;
            return $"{baseUrl}{apiTag}?info={info}";
        }

        protected override string CombinePostUrl(string serviceName, string apiTag, string baseUrl = "")
        {
            baseUrl = string.IsNullOrEmpty(baseUrl) ? Config.BRATENEXServerUrl : baseUrl;
            return $"{baseUrl}{apiTag}";
        }
    }
}
